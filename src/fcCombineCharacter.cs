using UnityEngine;

/// <summary>
/// Builds characters by grafting part prefabs onto a base skeleton; slot bits come from
/// fcEquipSlot.eEquipSlot, where the low four bits (0xF) mark base parts and higher bits mark
/// equipment.
/// </summary>
public class fcCombineCharacter
{
	/// <summary>
	/// Returns null if the prefab is missing, instantiation fails or no animator controller can be
	/// attached; base parts are swapped in before the controller is attached.
	/// </summary>
	public static GameObject LoadCharacterPrefabAndInstantiate(string base_name, fcE_Preload_Type load_type = fcE_Preload_Type.None)
	{
		GameObject prefab = fcResourceManager.LoadPrefab(base_name, load_type, true);
		if (prefab == null)
		{
			return null;
		}
		GameObject instance = Object.Instantiate(prefab);
		if (instance == null)
		{
			return null;
		}
		// Instantiate appends "(Clone)"; the name is restored because the base-parts and
		// controller names are derived from it.
		instance.name = prefab.name;
		Change_BaseParts(instance, load_type);
		if (!AttachAnimatorController(instance, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType))
		{
			return null;
		}
		return instance;
	}

	public static void EquipCharacterParts(GameObject base_character, string parts_name, byte checkView, CostumeType costumeType)
	{
		// Parts whose name contains "NoView" are skipped without loading anything.
		if (parts_name.Contains("NoView"))
		{
			return;
		}
		GameObject gameObject = fcResourceManager.LoadPrefab(parts_name, fcE_Preload_Type.Skip, true);
		EquipCharacterParts(base_character, gameObject, checkView, costumeType);
	}

	public static void Change_BaseParts(GameObject base_character, fcE_Preload_Type load_type = fcE_Preload_Type.None)
	{
		string basePartsName = GetBasePartsName(base_character.name);
		GameObject original = fcResourceManager.LoadPrefab(basePartsName, load_type, true);
		// Base parts are only instantiated when both the part prefab and the character exist.
		if (!(original != null) || !(base_character != null))
		{
			return;
		}
		GameObject go_parts = Object.Instantiate(original);
		Reset_BaseParts(ref base_character, ref go_parts);
		fcShadowTextureRenderer shadowRenderer = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
		if (shadowRenderer != null)
		{
			shadowRenderer.UpdateBuffer();
		}
	}

	/// <summary>
	/// Example: "Hero_Base" becomes "Hero_BaseParts"; a name without "_Base" comes back unchanged.
	/// </summary>
	public static string GetBasePartsName(string base_name)
	{
		return base_name.Replace("_Base", "_BaseParts");
	}

	public static void EquipCharacterParts(GameObject base_character, GameObject parts_character, byte checkView, CostumeType costumeType)
	{
		if (parts_character != null && base_character != null)
		{
			// A checkView of zero skips the costume visibility check entirely.
			if (checkView > 0 && !fcUIUtil.CanShowCostume(checkView, costumeType))
			{
				return;
			}
			GameObject gameObject = Object.Instantiate(parts_character);
			// Keeps the prefab name so the name carries no "(Clone)" suffix.
			gameObject.name = parts_character.name;
			Equip_Parts(ref base_character, ref gameObject);
			fcShadowTextureRenderer shadowRenderer = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (shadowRenderer != null)
			{
				shadowRenderer.UpdateBuffer();
			}
		}
	}

	public static void UnequipCharacterParts(GameObject base_character, GameObject parts_character)
	{
		if (parts_character != null && base_character != null)
		{
			Unequip_Parts(ref base_character, parts_character);
			fcShadowTextureRenderer shadowRenderer = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (shadowRenderer != null)
			{
				shadowRenderer.UpdateBuffer();
			}
		}
	}

	public static void UnequipCharacterParts(GameObject base_character, int slot)
	{
		if (base_character != null)
		{
			Unequip_Parts(ref base_character, slot);
			fcShadowTextureRenderer shadowRenderer = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (shadowRenderer != null)
			{
				shadowRenderer.UpdateBuffer();
			}
		}
	}

	public static bool AttachAnimatorController(GameObject obj, fcE_GAME_SCENE_TYPE scene_type)
	{
		Animator animator = obj.GetComponent<Animator>();
		if (animator == null)
		{
			return false;
		}
		// An existing controller is kept as is and counts as success.
		if (animator.runtimeAnimatorController != null)
		{
			return true;
		}
		string animationControllerName = GetAnimationControllerName(scene_type, obj.name);
		RuntimeAnimatorController runtimeAnimatorController = fcResourceManager.Load<RuntimeAnimatorController>(animationControllerName, fcE_Preload_Type.None, true);
		if (runtimeAnimatorController == null)
		{
			return false;
		}
		animator.applyRootMotion = false;
		animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		animator.runtimeAnimatorController = runtimeAnimatorController;
		return true;
	}

	public static string GetAnimationControllerName(fcE_GAME_SCENE_TYPE scene_type, string object_name)
	{
		// Battle and story scenes share the battle controller; every other scene uses the lobby
		// one. Example: "Hero" in a battle scene loads "Hero_Battle.controller".
		if (scene_type == fcE_GAME_SCENE_TYPE.BattleScene || scene_type == fcE_GAME_SCENE_TYPE.StoryScene)
		{
			return object_name + "_Battle.controller";
		}
		return object_name + "_Lobby.controller";
	}

	public static void ResetEquip(ref GameObject base_character)
	{
		if (!(base_character == null))
		{
			fcEquipSlot[] equipSlots = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
			for (int i = 0; i < equipSlots.Length; i++)
			{
				if (!(equipSlots[i] == null))
				{
					// Base parts (low four slot bits) are reshown; every equipped part is
					// destroyed.
					if ((equipSlots[i].GetSlot() & 0xF) > 0)
					{
						equipSlots[i].gameObject.SetActive(value: true);
					}
					else
					{
						DestoryGameObject(equipSlots[i].gameObject);
					}
				}
			}
			fcShadowTextureRenderer shadowRenderer = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (shadowRenderer != null)
			{
				shadowRenderer.UpdateBuffer();
			}
		}
	}

	private static void Reset_BaseParts(ref GameObject base_character, ref GameObject go_parts)
	{
		// Does nothing unless both objects are active in the hierarchy, and destroys go_parts in
		// that case.
		if (base_character == null || go_parts == null || !base_character.activeInHierarchy || !go_parts.activeInHierarchy)
		{
			if (go_parts != null)
			{
				DestoryGameObject(go_parts);
			}
			return;
		}
		SkinnedMeshRenderer[] partRenderers = go_parts.GetComponentsInChildren<SkinnedMeshRenderer>();
		if (partRenderers == null || partRenderers.Length <= 0)
		{
			DestoryGameObject(go_parts);
			return;
		}
		// All existing slots, base and equipment alike, are destroyed before the new base parts
		// are attached.
		fcEquipSlot[] oldSlots = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
		for (int i = 0; i < oldSlots.Length; i++)
		{
			DestoryGameObject(oldSlots[i].gameObject);
		}
		// Bones and effect anchors are matched by name, so the base skeleton must use the same
		// bone names as the parts prefab; a bone with no match is dropped from the list.
		Transform[] baseTransforms = base_character.GetComponentsInChildren<Transform>();
		fcEquipEffect[] equipEffects = go_parts.GetComponentsInChildren<fcEquipEffect>();
		for (int j = 0; j < equipEffects.Length; j++)
		{
			// Only effects whose root is go_parts itself are moved; the first transform with a
			// matching parent name wins.
			if (!(equipEffects[j].gameObject.transform.root != go_parts.transform))
			{
				GameObject effectObject = equipEffects[j].gameObject;
				string name = effectObject.transform.parent.name;
				for (int k = 0; k < baseTransforms.Length; k++)
				{
					if (baseTransforms[k].name == name)
					{
						effectObject.transform.parent = baseTransforms[k].transform;
						effectObject.transform.localPosition = Vector3.zero;
						effectObject.transform.localRotation = Quaternion.identity;
						effectObject.transform.localScale = Vector3.one;
						break;
					}
				}
			}
		}
		for (int l = 0; l < partRenderers.Length; l++)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = partRenderers[l];
			// Only renderers tagged with "BASE_" are moved; others are destroyed along with
			// go_parts.
			if (!(skinnedMeshRenderer == null) && skinnedMeshRenderer.tag.Contains("BASE_"))
			{
				Transform[] bones = skinnedMeshRenderer.bones;
				var list = new System.Collections.Generic.List<Transform>();
				for (int m = 0; m < bones.Length; m++)
				{
					for (int n = 0; n < baseTransforms.Length; n++)
					{
						if (bones[m].name == baseTransforms[n].name)
						{
							list.Add(baseTransforms[n]);
							break;
						}
					}
				}
				skinnedMeshRenderer.transform.parent = base_character.transform;
				skinnedMeshRenderer.transform.localPosition = Vector3.zero;
				skinnedMeshRenderer.transform.localRotation = Quaternion.identity;
				skinnedMeshRenderer.transform.localScale = Vector3.one;
				skinnedMeshRenderer.bones = list.ToArray();
				if (skinnedMeshRenderer.gameObject.GetComponent<fcEquipSlot>() == null)
				{
					fcEquipSlot newSlot = skinnedMeshRenderer.gameObject.AddComponent<fcEquipSlot>();
					if (skinnedMeshRenderer.tag.Contains("_BODY"))
					{
						// An equipped body also matches this base piece through IsUseSlot.
						newSlot.SetSlot((int)(fcEquipSlot.eEquipSlot.Base_Body | fcEquipSlot.eEquipSlot.Equip_Body));
					}
					else if (skinnedMeshRenderer.tag.Contains("_WEAPON_00"))
					{
						newSlot.SetSlot((int)(fcEquipSlot.eEquipSlot.Base_Weapon_00 | fcEquipSlot.eEquipSlot.Equip_Weapon_00));
					}
					else if (skinnedMeshRenderer.tag.Contains("_WEAPON_01"))
					{
						newSlot.SetSlot((int)(fcEquipSlot.eEquipSlot.Base_Weapon_01 | fcEquipSlot.eEquipSlot.Equip_Weapon_01));
					}
					else if (skinnedMeshRenderer.tag.Contains("_WEAPON_02"))
					{
						newSlot.SetSlot((int)(fcEquipSlot.eEquipSlot.Base_Weapon_02 | fcEquipSlot.eEquipSlot.Equip_Weapon_02));
					}
				}
			}
		}
		DestoryGameObject(go_parts);
	}

	/// <summary>
	/// Removes equipped parts overlapping slot, reshows the parts they hid, then shows base parts
	/// sharing slot when unequipping and hides them when equipping.
	/// </summary>
	private static void ProcessOldParts(fcEquipSlot[] lst_old_slot, int slot, bool unequip)
	{
		if (lst_old_slot == null || lst_old_slot.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < lst_old_slot.Length; i++)
		{
			// Base parts are never destroyed here; only equipment sharing a bit with slot is.
			if (lst_old_slot[i] == null || (lst_old_slot[i].GetSlot() & 0xF) > 0 || !lst_old_slot[i].IsUseSlot(slot))
			{
				continue;
			}
			// Reactivates every part, itself included, sharing a bit with the removed part before
			// it is destroyed.
			for (int j = 0; j < lst_old_slot.Length; j++)
			{
				if (lst_old_slot[j] != null && lst_old_slot[j].IsUseSlot(lst_old_slot[i].GetSlot()))
				{
					lst_old_slot[j].gameObject.SetActive(value: true);
				}
			}
			DestoryGameObject(lst_old_slot[i].gameObject);
		}
		for (int k = 0; k < lst_old_slot.Length; k++)
		{
			if (lst_old_slot[k] != null && (lst_old_slot[k].GetSlot() & 0xF) != 0 && lst_old_slot[k].IsUseSlot(slot))
			{
				lst_old_slot[k].gameObject.SetActive(unequip);
			}
		}
	}

	private static void Equip_Parts(ref GameObject base_character, ref GameObject go_parts)
	{
		if (base_character == null || go_parts == null)
		{
			return;
		}
		fcEquipSlot partSlot = go_parts.GetComponent<fcEquipSlot>();
		if (partSlot == null)
		{
			return;
		}
		int slot = partSlot.GetSlot();
		// Slot zero or any base bit is rejected, so a base part cannot be equipped through this
		// path.
		if (slot == 0 || (slot & 0xF) > 0)
		{
			return;
		}
		fcEquipSlot[] oldSlots = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
		ProcessOldParts(oldSlots, slot, unequip: false);
		Transform[] baseTransforms = base_character.GetComponentsInChildren<Transform>();
		bool destroyParts = true;
		// Parts with an Animation component are parented whole to the first transform with the
		// same tag and kept alive; destroyParts stays true when no tag matches, so the part is then
		// destroyed.
		if ((bool)go_parts.GetComponent<Animation>())
		{
			for (int i = 0; i < baseTransforms.Length; i++)
			{
				if (baseTransforms[i].tag.Equals(go_parts.tag))
				{
					go_parts.transform.parent = baseTransforms[i].transform;
					go_parts.transform.localPosition = Vector3.zero;
					go_parts.transform.localRotation = Quaternion.identity;
					go_parts.transform.localScale = Vector3.one;
					destroyParts = false;
					break;
				}
			}
		}
		else
		{
			fcEquipEffect[] equipEffects = go_parts.GetComponentsInChildren<fcEquipEffect>();
			for (int j = 0; j < equipEffects.Length; j++)
			{
				if (!(equipEffects[j].gameObject.transform.root != go_parts.transform))
				{
					GameObject effectObject = equipEffects[j].gameObject;
					string name = effectObject.transform.parent.name;
					for (int k = 0; k < baseTransforms.Length; k++)
					{
						if (baseTransforms[k].name == name)
						{
							effectObject.transform.parent = baseTransforms[k].transform;
							effectObject.transform.localPosition = Vector3.zero;
							effectObject.transform.localRotation = Quaternion.identity;
							effectObject.transform.localScale = Vector3.one;
							// Effects get the part's slot so a later unequip of that slot removes
							// them too.
							if (effectObject.GetComponent<fcEquipSlot>() == null)
							{
								effectObject.AddComponent<fcEquipSlot>().SetSlot(slot);
							}
							break;
						}
					}
				}
			}
			SkinnedMeshRenderer[] partRenderers = go_parts.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer smr in partRenderers)
			{
				Transform[] bones = smr.bones;
				if (smr.gameObject.GetComponent<fcEquipSlot>() == null)
				{
					smr.gameObject.AddComponent<fcEquipSlot>().SetSlot(slot);
				}
				// A renderer without bones is rigid: it is attached to the transform with the same
				// tag instead of being reskinned.
				if (bones == null || bones.Length <= 0)
				{
					for (int l = 0; l < baseTransforms.Length; l++)
					{
						if (baseTransforms[l].tag.Equals(smr.tag))
						{
							smr.transform.parent = baseTransforms[l].transform;
							smr.transform.localPosition = Vector3.zero;
							smr.transform.localRotation = Quaternion.identity;
							smr.transform.localScale = Vector3.one;
							break;
						}
					}
					continue;
				}
				var list = new System.Collections.Generic.List<Transform>();
				for (int n = 0; n < bones.Length; n++)
				{
					for (int baseIndex = 0; baseIndex < baseTransforms.Length; baseIndex++)
					{
						if (bones[n].name == baseTransforms[baseIndex].name)
						{
							list.Add(baseTransforms[baseIndex]);
							break;
						}
					}
				}
				smr.transform.parent = base_character.transform;
				smr.transform.localPosition = Vector3.zero;
				smr.transform.localRotation = Quaternion.identity;
				smr.transform.localScale = Vector3.one;
				smr.bones = list.ToArray();
			}
		}
		// Skinned meshes and effects have already been moved out, so only the emptied container is
		// destroyed.
		if (destroyParts)
		{
			DestoryGameObject(go_parts);
		}
	}

	private static void Unequip_Parts(ref GameObject base_character, GameObject go_parts)
	{
		if (base_character == null || go_parts == null)
		{
			return;
		}
		fcEquipSlot partSlot = go_parts.GetComponent<fcEquipSlot>();
		fcEquipSlot[] oldSlots = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
		if (partSlot != null)
		{
			ProcessOldParts(oldSlots, partSlot.GetSlot(), unequip: true);
		}
	}

	private static void Unequip_Parts(ref GameObject base_character, int slot)
	{
		if (!(base_character == null))
		{
			fcEquipSlot[] oldSlots = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
			ProcessOldParts(oldSlots, slot, unequip: true);
		}
	}

	private static void DestoryGameObject(GameObject destoryObj)
	{
		// Deactivated and detached at once because Destroy only runs at end of frame, and lookups
		// in that frame should no longer find the object.
		destoryObj.SetActive(value: false);
		destoryObj.transform.parent = null;
		Object.Destroy(destoryObj);
	}
}
