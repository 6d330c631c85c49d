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
		GameObject gameObject = fcResourceManager.LoadPrefab(base_name, load_type, true);
		if (gameObject == null)
		{
			return null;
		}
		GameObject gameObject2 = Object.Instantiate(gameObject);
		if (gameObject2 == null)
		{
			return null;
		}
		// Instantiate appends "(Clone)"; the name is restored because the base-parts and
		// controller names are derived from it.
		gameObject2.name = gameObject.name;
		Change_BaseParts(gameObject2, load_type);
		if (!AttachAnimatorController(gameObject2, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType))
		{
			return null;
		}
		return gameObject2;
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
		fcShadowTextureRenderer componentInChildren = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
		if (componentInChildren != null)
		{
			componentInChildren.UpdateBuffer();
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
			fcShadowTextureRenderer componentInChildren = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (componentInChildren != null)
			{
				componentInChildren.UpdateBuffer();
			}
		}
	}

	public static void UnequipCharacterParts(GameObject base_character, GameObject parts_character)
	{
		if (parts_character != null && base_character != null)
		{
			Unequip_Parts(ref base_character, parts_character);
			fcShadowTextureRenderer componentInChildren = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (componentInChildren != null)
			{
				componentInChildren.UpdateBuffer();
			}
		}
	}

	public static void UnequipCharacterParts(GameObject base_character, int slot)
	{
		if (base_character != null)
		{
			Unequip_Parts(ref base_character, slot);
			fcShadowTextureRenderer componentInChildren = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (componentInChildren != null)
			{
				componentInChildren.UpdateBuffer();
			}
		}
	}

	public static bool AttachAnimatorController(GameObject obj, fcE_GAME_SCENE_TYPE scene_type)
	{
		Animator component = obj.GetComponent<Animator>();
		if (component == null)
		{
			return false;
		}
		// An existing controller is kept as is and counts as success.
		if (component.runtimeAnimatorController != null)
		{
			return true;
		}
		string animationControllerName = GetAnimationControllerName(scene_type, obj.name);
		RuntimeAnimatorController runtimeAnimatorController = fcResourceManager.Load<RuntimeAnimatorController>(animationControllerName, fcE_Preload_Type.None, true);
		if (runtimeAnimatorController == null)
		{
			return false;
		}
		component.applyRootMotion = false;
		component.cullingMode = AnimatorCullingMode.AlwaysAnimate;
		component.runtimeAnimatorController = runtimeAnimatorController;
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
			fcEquipSlot[] componentsInChildren = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (!(componentsInChildren[i] == null))
				{
					// Base parts (low four slot bits) are reshown; every equipped part is
					// destroyed.
					if ((componentsInChildren[i].GetSlot() & 0xF) > 0)
					{
						componentsInChildren[i].gameObject.SetActive(value: true);
					}
					else
					{
						DestoryGameObject(componentsInChildren[i].gameObject);
					}
				}
			}
			fcShadowTextureRenderer componentInChildren = base_character.GetComponentInChildren<fcShadowTextureRenderer>();
			if (componentInChildren != null)
			{
				componentInChildren.UpdateBuffer();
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
		SkinnedMeshRenderer[] componentsInChildren = go_parts.GetComponentsInChildren<SkinnedMeshRenderer>();
		if (componentsInChildren == null || componentsInChildren.Length <= 0)
		{
			DestoryGameObject(go_parts);
			return;
		}
		// All existing slots, base and equipment alike, are destroyed before the new base parts
		// are attached.
		fcEquipSlot[] componentsInChildren2 = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
		for (int i = 0; i < componentsInChildren2.Length; i++)
		{
			DestoryGameObject(componentsInChildren2[i].gameObject);
		}
		// Bones and effect anchors are matched by name, so the base skeleton must use the same
		// bone names as the parts prefab; a bone with no match is dropped from the list.
		Transform[] componentsInChildren3 = base_character.GetComponentsInChildren<Transform>();
		fcEquipEffect[] componentsInChildren4 = go_parts.GetComponentsInChildren<fcEquipEffect>();
		for (int j = 0; j < componentsInChildren4.Length; j++)
		{
			// Only effects whose root is go_parts itself are moved; the first transform with a
			// matching parent name wins.
			if (!(componentsInChildren4[j].gameObject.transform.root != go_parts.transform))
			{
				GameObject gameObject = componentsInChildren4[j].gameObject;
				string name = gameObject.transform.parent.name;
				for (int k = 0; k < componentsInChildren3.Length; k++)
				{
					if (componentsInChildren3[k].name == name)
					{
						gameObject.transform.parent = componentsInChildren3[k].transform;
						gameObject.transform.localPosition = Vector3.zero;
						gameObject.transform.localRotation = Quaternion.identity;
						gameObject.transform.localScale = Vector3.one;
						break;
					}
				}
			}
		}
		for (int l = 0; l < componentsInChildren.Length; l++)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = componentsInChildren[l];
			// Only renderers tagged with "BASE_" are moved; others are destroyed along with
			// go_parts.
			if (!(skinnedMeshRenderer == null) && skinnedMeshRenderer.tag.Contains("BASE_"))
			{
				Transform[] bones = skinnedMeshRenderer.bones;
				var list = new System.Collections.Generic.List<Transform>();
				for (int m = 0; m < bones.Length; m++)
				{
					for (int n = 0; n < componentsInChildren3.Length; n++)
					{
						if (bones[m].name == componentsInChildren3[n].name)
						{
							list.Add(componentsInChildren3[n]);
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
					fcEquipSlot fcEquipSlot2 = skinnedMeshRenderer.gameObject.AddComponent<fcEquipSlot>();
					if (skinnedMeshRenderer.tag.Contains("_BODY"))
					{
						// 17 = Base_Body | Equip_Body, so an equipped body also matches this base
						// piece through IsUseSlot.
						fcEquipSlot2.SetSlot(17);
					}
					else if (skinnedMeshRenderer.tag.Contains("_WEAPON_00"))
					{
						// 34 = Base_Weapon_00 | Equip_Weapon_00.
						fcEquipSlot2.SetSlot(34);
					}
					else if (skinnedMeshRenderer.tag.Contains("_WEAPON_01"))
					{
						// 68 = Base_Weapon_01 | Equip_Weapon_01.
						fcEquipSlot2.SetSlot(68);
					}
					else if (skinnedMeshRenderer.tag.Contains("_WEAPON_02"))
					{
						// 136 = Base_Weapon_02 | Equip_Weapon_02.
						fcEquipSlot2.SetSlot(136);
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
		fcEquipSlot fcEquipSlot2 = go_parts.GetComponent<fcEquipSlot>();
		if (fcEquipSlot2 == null)
		{
			return;
		}
		int num = fcEquipSlot2.GetSlot();
		// Slot zero or any base bit is rejected, so a base part cannot be equipped through this
		// path.
		if (num == 0 || (num & 0xF) > 0)
		{
			return;
		}
		fcEquipSlot[] componentsInChildren = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
		ProcessOldParts(componentsInChildren, num, unequip: false);
		Transform[] componentsInChildren2 = base_character.GetComponentsInChildren<Transform>();
		bool flag = true;
		// Parts with an Animation component are parented whole to the first transform with the
		// same tag and kept alive; flag stays true when no tag matches, so the part is then
		// destroyed.
		if ((bool)go_parts.GetComponent<Animation>())
		{
			for (int i = 0; i < componentsInChildren2.Length; i++)
			{
				if (componentsInChildren2[i].tag.Equals(go_parts.tag))
				{
					go_parts.transform.parent = componentsInChildren2[i].transform;
					go_parts.transform.localPosition = Vector3.zero;
					go_parts.transform.localRotation = Quaternion.identity;
					go_parts.transform.localScale = Vector3.one;
					flag = false;
					break;
				}
			}
		}
		else
		{
			fcEquipEffect[] componentsInChildren3 = go_parts.GetComponentsInChildren<fcEquipEffect>();
			for (int j = 0; j < componentsInChildren3.Length; j++)
			{
				if (!(componentsInChildren3[j].gameObject.transform.root != go_parts.transform))
				{
					GameObject gameObject = componentsInChildren3[j].gameObject;
					string name = gameObject.transform.parent.name;
					for (int k = 0; k < componentsInChildren2.Length; k++)
					{
						if (componentsInChildren2[k].name == name)
						{
							gameObject.transform.parent = componentsInChildren2[k].transform;
							gameObject.transform.localPosition = Vector3.zero;
							gameObject.transform.localRotation = Quaternion.identity;
							gameObject.transform.localScale = Vector3.one;
							// Effects get the part's slot so a later unequip of that slot removes
							// them too.
							if (gameObject.GetComponent<fcEquipSlot>() == null)
							{
								gameObject.AddComponent<fcEquipSlot>().SetSlot(num);
							}
							break;
						}
					}
				}
			}
			SkinnedMeshRenderer[] componentsInChildren4 = go_parts.GetComponentsInChildren<SkinnedMeshRenderer>();
			foreach (SkinnedMeshRenderer smr in componentsInChildren4)
			{
				Transform[] bones = smr.bones;
				if (smr.gameObject.GetComponent<fcEquipSlot>() == null)
				{
					smr.gameObject.AddComponent<fcEquipSlot>().SetSlot(num);
				}
				// A renderer without bones is rigid: it is attached to the transform with the same
				// tag instead of being reskinned.
				if (bones == null || bones.Length <= 0)
				{
					for (int l = 0; l < componentsInChildren2.Length; l++)
					{
						if (componentsInChildren2[l].tag.Equals(smr.tag))
						{
							smr.transform.parent = componentsInChildren2[l].transform;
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
					for (int num2 = 0; num2 < componentsInChildren2.Length; num2++)
					{
						if (bones[n].name == componentsInChildren2[num2].name)
						{
							list.Add(componentsInChildren2[num2]);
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
		if (flag)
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
		fcEquipSlot component = go_parts.GetComponent<fcEquipSlot>();
		fcEquipSlot[] componentsInChildren = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
		if (component != null)
		{
			ProcessOldParts(componentsInChildren, component.GetSlot(), unequip: true);
		}
	}

	private static void Unequip_Parts(ref GameObject base_character, int slot)
	{
		if (!(base_character == null))
		{
			fcEquipSlot[] componentsInChildren = base_character.GetComponentsInChildren<fcEquipSlot>(includeInactive: true);
			ProcessOldParts(componentsInChildren, slot, unequip: true);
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
