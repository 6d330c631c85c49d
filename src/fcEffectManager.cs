/*
 * Loads three effect data sheets into lookup tables, then creates, tracks and destroys effect
 * instances built from prefabs. LoadDataEffectList resets every table and fills them in turn: the
 * per-type effect list indexed by fcE_EFFECT_TYPE, the abnormal-state effects grouped by abnormal
 * type, and the hero card effects keyed by effect key. Every CreateEffect overload ends up in the
 * prefab version. That version wraps the instance in a new root that carries an fcEffectObject and
 * records it in a tracked list. UI effects are taken out of that list and moved under a UI object.
 * Clear destroys every tracked effect, and DestroyEffect removes one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class fcEffectManager : fcSingleton<fcEffectManager>
{
	/// <summary>
	/// Each value reuses the integer of an fcE_EFFECT_TYPE member, so a cast between the two enums
	/// keeps the same slot.
	/// </summary>
	public enum fcE_Effect
	{
		Target_HaloProjector = (int)fcE_EFFECT_TYPE.AttackTarget,
		Target_MovingArrow = (int)fcE_EFFECT_TYPE.AttackTargetBottom,
		Target_Enermy_MovingArrow = (int)fcE_EFFECT_TYPE.AttackTarget_Enemy,
	}

	/// <summary>
	/// Holds one slot for each fcE_EFFECT_TYPE value below Count, so a type's integer value is its
	/// index; a type with no sheet row keeps a default entry.
	/// </summary>
	List<fcEffectListInfo> _lstEffectListInfos = new List<fcEffectListInfo>();
	Dictionary<fcE_ABNORMAL_TYPE, List<fcAbnormalEffectInfo>> _abnormal_effect_list = new Dictionary<fcE_ABNORMAL_TYPE, List<fcAbnormalEffectInfo>>();
	Dictionary<int, fcHeroCardEffectInfo> _card_effect_infos = new Dictionary<int, fcHeroCardEffectInfo>();
	/// <summary>
	/// Holds effects made through CreateEffect so that Clear can destroy them together.
	/// </summary>
	List<fcEffectObject> _effects = new List<fcEffectObject>();

	/// <summary>
	/// Filling the slots in the constructor means the list has one entry per type even before any
	/// sheet is loaded.
	/// </summary>
	public fcEffectManager()
	{
		_ResetEffectList();
	}

	public List<fcEffectListInfo> p_lstEffectListInfos
	{
		get { return _lstEffectListInfos; }
	}

	public Dictionary<fcE_ABNORMAL_TYPE, List<fcAbnormalEffectInfo>> p_abnormal_effect_list
	{
		get { return _abnormal_effect_list; }
	}

	public Dictionary<int, fcHeroCardEffectInfo> CardEffectInfos
	{
		get { return _card_effect_infos; }
	}

	void _ResetEffectList()
	{
		_lstEffectListInfos.Clear();
		for (int i = 0; i < (int)fcE_EFFECT_TYPE.Count; ++i)
		{
			_lstEffectListInfos.Add(new fcEffectListInfo());
		}
	}

	#region Load
	public bool LoadDataEffectList(ref string err)
	{
		_ResetEffectList();
		_abnormal_effect_list.Clear();
		_card_effect_infos.Clear();

		// All three sheets are always loaded even when one fails, because &= does not
		// short-circuit; err keeps only the message from the last failure.
		bool result = _LoadSheet(AssetName.GameData.EFFECT_LIST, _SetEffectData, ref err);
		result &= _LoadSheet(AssetName.GameData.ABNORMAL_EFFECT_LIST, _SetAbnormalEffectData, ref err);
		result &= _LoadSheet(AssetName.GameData.HEROCARD_EFFECT_LIST, _SetHeroCardEffectData, ref err);
		return result;
	}

	/// <summary>
	/// Returns false when loading throws (err gets the exception message), when the sheet is not
	/// found, or when any row is rejected; a rejected row does not stop the rest from being read.
	/// </summary>
	bool _LoadSheet(string file_name, Func<fcDataSheet, bool> set_row, ref string err)
	{
		fcDataLoader loader = new fcDataLoader();
		fcDataSheet sheet = null;
		try
		{
			if (loader.LoadText(file_name))
				sheet = loader.FindSheet(file_name);
		}
		catch (Exception e)
		{
			err = string.Format("{0} : {1}", file_name, e.Message);
			return false;
		}

		if (sheet == null)
		{
			err = string.Format("{0} : not found", file_name);
			return false;
		}

		bool result = true;
		sheet.Begin();
		while (sheet.Next())
		{
			if (set_row(sheet) == false)
			{
				err = string.Format("{0} : bad row", file_name);
				result = false;
			}
		}
		return result;
	}

	bool _SetEffectData(fcDataSheet sheet)
	{
		int key = -1;
		string name = string.Empty;
		string file_name = string.Empty;
		string load_scene = string.Empty;
		if (!sheet.GetData("Key", ref key) || !sheet.GetData("Name", ref name) || !sheet.GetData("FileName", ref file_name) || !sheet.GetData("LoadScene", ref load_scene))
			return false;

		// A row is accepted only if its key lies in 0..Count-1 and its trimmed Name equals the
		// enum member name for that key, so a sheet that has drifted from the enum is rejected
		// rather than filling the wrong slot.
		if (key < 0 || key >= (int)fcE_EFFECT_TYPE.Count || ((fcE_EFFECT_TYPE)key).ToString() != name.Trim())
			return false;

		fcEffectListInfo info = new fcEffectListInfo();
		info._fileName = file_name.Trim();
		// An unparsable LoadScene rejects the row before the slot is written, so the slot keeps
		// its previous entry.
		if (!Enum.TryParse(load_scene.Trim(), out info._loadScene))
			return false;
		// The results of the Width, Height and LifeTime reads are ignored, so a row is not
		// rejected when these columns fail.
		sheet.GetData("Width", ref info._width);
		sheet.GetData("Height", ref info._height);
		sheet.GetData("LifeTime", ref info._lifeTime);

		// A later row with the same key overwrites the earlier one.
		_lstEffectListInfos[key] = info;
		return true;
	}

	bool _SetAbnormalEffectData(fcDataSheet sheet)
	{
		fcAbnormalEffectInfo info = new fcAbnormalEffectInfo();
		string abnormal_type = string.Empty;
		string marking_position = string.Empty;
		// Key, AbnormalType and Index are required; BuffEffect, Icon and MarkingPosition are read
		// afterwards as optional columns.
		if (!sheet.GetData("Key", ref info._effectKey) || !sheet.GetData("AbnormalType", ref abnormal_type) || !sheet.GetData("Index", ref info._index))
			return false;

		if (!Enum.TryParse(abnormal_type.Trim(), out info._abnormal_type))
			return false;

		if (sheet.GetData("BuffEffect", ref info._buffEffect))
			info._buffEffect = info._buffEffect.Trim();
		if (sheet.GetData("Icon", ref info._icon))
			info._icon = info._icon.Trim();
		// A MarkingPosition that is present but cannot be parsed rejects the row; when the column
		// is missing, pos is left untouched.
		if (sheet.GetData("MarkingPosition", ref marking_position) && !Enum.TryParse(marking_position.Trim(), out info.pos))
			return false;

		List<fcAbnormalEffectInfo> list;
		// Lists are created on first use and rows are appended in sheet order, so duplicate
		// indices are all kept and FindAbnormalEffectInfo returns the first.
		if (!_abnormal_effect_list.TryGetValue(info._abnormal_type, out list))
		{
			list = new List<fcAbnormalEffectInfo>();
			_abnormal_effect_list.Add(info._abnormal_type, list);
		}
		list.Add(info);
		return true;
	}

	bool _SetHeroCardEffectData(fcDataSheet sheet)
	{
		fcHeroCardEffectInfo info = new fcHeroCardEffectInfo();
		if (!sheet.GetData("Key", ref info._effectKey) || !sheet.GetData("FileName", ref info._fileName))
			return false;

		info._fileName = info._fileName.Trim();
		info._uiCameraPosition = _GetVector3(sheet, "CameraPos");
		info._uiCameraRotation = _GetVector3(sheet, "CameraRot");
		sheet.GetData("CameraFOV", ref info._uiCameraFOV);
		sheet.GetData("CardBg", ref info._cardBg);
		sheet.GetData("CardCover", ref info._cardCover);

		// Assigning through the indexer means a repeated key replaces the earlier card entry
		// instead of throwing.
		_card_effect_infos[info._effectKey] = info;
		return true;
	}

	/// <summary>
	/// Reads three columns named by the prefix plus X, Y and Z; for example, "CameraPos" reads
	/// CameraPosX, CameraPosY and CameraPosZ. Each part starts at 0, and the read results are not
	/// checked.
	/// </summary>
	static Vector3 _GetVector3(fcDataSheet sheet, string prefix)
	{
		float x = 0f, y = 0f, z = 0f;
		sheet.GetData(prefix + "X", ref x);
		sheet.GetData(prefix + "Y", ref y);
		sheet.GetData(prefix + "Z", ref z);
		return new Vector3(x, y, z);
	}
	#endregion

	#region Find
	public fcAbnormalEffectInfo FindAbnormalEffectInfo(fcE_ABNORMAL_TYPE abnormal_type, int index)
	{
		List<fcAbnormalEffectInfo> list;
		if (!_abnormal_effect_list.TryGetValue(abnormal_type, out list))
			return null;

		// Returns null when the type has no list or no entry with that index.
		return list.Find(info => info._index == index);
	}

	public fcHeroCardEffectInfo FindHeroCardEffectInfo(int effect_key)
	{
		fcHeroCardEffectInfo info;
		return _card_effect_infos.TryGetValue(effect_key, out info) ? info : null;
	}

	/// <summary>
	/// Out-of-range types, Count included, map to an empty name, which the name-based CreateEffect
	/// turns into a null result.
	/// </summary>
	string _GetFileName(fcE_EFFECT_TYPE type)
	{
		int index = (int)type;
		if (index < 0 || index >= _lstEffectListInfos.Count)
			return string.Empty;

		return _lstEffectListInfos[index]._fileName;
	}
	#endregion

	#region Create
	public fcEffectObject CreateEffect(GameObject prefab, Vector3 position, Quaternion rotation, float scale = 1f, bool is_active = true)
	{
		if (prefab == null)
			return null;

		// The prefab is instantiated under a new root placed at the given pose, so the
		// fcEffectObject lives on the root and can be moved or reparented without changing the
		// prefab's own local transform.
		GameObject root = new GameObject(prefab.name);
		root.transform.position = position;
		root.transform.rotation = rotation;

		// worldPositionStays false keeps the prefab's local offsets relative to the new root.
		GameObject instance = UnityEngine.Object.Instantiate(prefab, root.transform, false);
		instance.name = prefab.name;

		fcEffectObject effect = root.AddComponent<fcEffectObject>();
		effect.Create(instance, scale);
		// Deactivation comes after Create, so an effect created hidden is still fully set up.
		if (!is_active)
			root.SetActive(false);

		_effects.Add(effect);
		return effect;
	}

	public fcEffectObject CreateEffect(string effect_name, Vector3 position, Quaternion rotation, float scale = 1f, bool is_active = true)
	{
		if (string.IsNullOrEmpty(effect_name))
			return null;

		// If the prefab fails to load, the prefab overload's null check returns null.
		return CreateEffect(fcResourceManager.LoadPrefab(effect_name), position, rotation, scale, is_active);
	}

	public fcEffectObject CreateEffect(string effect_name, float scale, bool is_active)
	{
		return CreateEffect(effect_name, Vector3.zero, Quaternion.identity, scale, is_active);
	}

	public fcEffectObject CreateEffect(fcE_EFFECT_TYPE type, Vector3 position, float scale = 1f)
	{
		return CreateEffect(_GetFileName(type), position, Quaternion.identity, scale, true);
	}

	public fcEffectObject CreateEffect(fcE_EFFECT_TYPE type, GameObject target, float scale)
	{
		if (target == null)
			return null;

		// Created at the target's world pose and then parented with worldPositionStays true, so it
		// keeps that pose and moves with the target from then on.
		fcEffectObject effect = CreateEffect(_GetFileName(type), target.transform.position, target.transform.rotation, scale, true);
		if (effect != null)
			effect.transform.SetParent(target.transform, true);

		return effect;
	}

	public fcEffectObject CreateUIEffect(fcE_EFFECT_TYPE type, GameObject parent, int sort_order = 0)
	{
		return CreateUIEffect(_GetFileName(type), parent, sort_order);
	}

	public fcEffectObject CreateUIEffect(string effect_name, GameObject parent, int sort_order = 0)
	{
		if (parent == null)
			return null;

		fcEffectObject effect = CreateEffect(effect_name, parent.transform.position, parent.transform.rotation, 1f, true);
		if (effect == null)
			return null;

		// Taken out of tracking, so Clear leaves UI effects alone; they live under their UI
		// parent, reset to its local origin at unit scale.
		_effects.Remove(effect);
		effect.transform.SetParent(parent.transform, false);
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = Quaternion.identity;
		effect.transform.localScale = Vector3.one;
		// Moves the whole hierarchy onto the UI layer, then sorts it against the parent's canvas.
		fcUIUtil.SetLayerRecursively(effect.gameObject, fcLayer.p_ui);
		SetSortingOrderAndRenderQueue(effect, parent, sort_order);
		return effect;
	}

	public fcEffectObject CreateHeroCardEffect(GameObject parent, int effect_key)
	{
		fcHeroCardEffectInfo info = FindHeroCardEffectInfo(effect_key);
		if (info == null)
			return null;

		return CreateUIEffect(info._fileName, parent, 0);
	}

	public void SetSortingOrderAndRenderQueue(fcEffectObject effect, GameObject parent, int sort_order)
	{
		if (effect == null)
			return;

		// Every renderer gets the enclosing canvas's sortingOrder plus the offset; for example,
		// canvas order 10 and sort_order 2 give 12. With no canvas the base is 0.
		int base_order = 0;
		Canvas canvas = parent != null ? parent.GetComponentInParent<Canvas>() : null;
		if (canvas != null)
			base_order = canvas.sortingOrder;

		Renderer[] renderers = effect.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; ++i)
		{
			renderers[i].sortingOrder = base_order + sort_order;
		}
	}

	public void CreateHitEffect(fcBulletInfo bullet_info, fcCharacter attacker, fcCharacter target)
	{
		if (target == null || target.characterObject == null)
			return;

		// Falls back to the generic Hit effect when there is no bullet info or when it names no
		// hit effect.
		string effect_name = bullet_info != null ? bullet_info._hit_effect_name : string.Empty;
		if (string.IsNullOrEmpty(effect_name))
			effect_name = _GetFileName(fcE_EFFECT_TYPE.Hit);

		fcE_Bullet_Target_Type hit_type = bullet_info != null ? bullet_info._hit_target_type : fcE_Bullet_Target_Type.Center;
		// Bottom and Forward_Bottom hits are placed at the Root marker and all other hits at the
		// Spine marker; with no bullet info the type is Center, so Spine.
		fcEffectMarker.eMarkingPosition marking = (hit_type == fcE_Bullet_Target_Type.Bottom || hit_type == fcE_Bullet_Target_Type.Forward_Bottom) ? fcEffectMarker.eMarkingPosition.Root : fcEffectMarker.eMarkingPosition.Spine;
		Vector3 position = fcEffectMarker.GetMakerPosition(target.characterObject, marking);
		Quaternion rotation = target.p_transform.rotation;

		// Forward types turn the effect toward the attacker on the horizontal plane; when both
		// characters stand on the same spot the direction is zero and the target's rotation is
		// kept.
		if (attacker != null && attacker.characterObject != null && (hit_type == fcE_Bullet_Target_Type.Forward_Center || hit_type == fcE_Bullet_Target_Type.Forward_Bottom))
		{
			Vector3 dir = attacker.p_position - target.p_position;
			dir.y = 0f;
			if (dir.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(dir.normalized);
		}

		CreateEffect(effect_name, position, rotation, 1f, true);
	}

	public bool CreateBloodSuckingEffect(fcDataInfoSkill skill, fcBulletInfo bullet_info, fcCharacter target, fcCharacter attacker)
	{
		if (skill == null || attacker == null || attacker.characterObject == null)
			return false;

		bool created = false;
		for (int i = 0; i < skill._list_skill_abnormal.Count; ++i)
		{
			fcDataInfoAbnormal abnormal = skill._list_skill_abnormal[i];
			// Only the two blood-sucking abnormal types qualify. Each one with matching effect
			// info spawns its buff effect at the attacker's marker, and the method returns true if
			// at least one was created.
			if (abnormal == null || (abnormal._abnormal_type != fcE_ABNORMAL_TYPE.BloodSucking && abnormal._abnormal_type != fcE_ABNORMAL_TYPE.DamageBloodSucking))
				continue;

			fcAbnormalEffectInfo info = FindAbnormalEffectInfo(abnormal._abnormal_type, abnormal._effect_index);
			if (info == null || string.IsNullOrEmpty(info._buffEffect))
				continue;

			created |= CreateEffect(info._buffEffect, fcEffectMarker.GetMakerPosition(attacker.characterObject, info.pos), attacker.p_transform.rotation, 1f, true) != null;
		}
		return created;
	}
	#endregion

	#region Preload
	public void PreloadAsset_CardPluck()
	{
		for (int i = 0; i < _lstEffectListInfos.Count; ++i)
		{
			// Selects types whose enum name starts with CardPluck and that have a file name, and
			// loads them at once under the Main preload type.
			if (((fcE_EFFECT_TYPE)i).ToString().StartsWith("CardPluck") && _lstEffectListInfos[i]._fileName.Length > 0)
				fcResourceManager.LoadPrefab(_lstEffectListInfos[i]._fileName, fcE_Preload_Type.Main);
		}
	}

	public void CollectPreloadAsset_Battle()
	{
		for (int i = 0; i < _lstEffectListInfos.Count; ++i)
		{
			fcEffectListInfo info = _lstEffectListInfos[i];
			// Unlike the card method, this one only queues battle-scene effects for later
			// preloading and does not load them.
			if (info._loadScene == fcE_GAME_SCENE_TYPE.BattleScene && info._fileName.Length > 0)
				fcResourceManager.AddPreloadPrefab(fcE_Preload_Type.None, info._fileName);
		}
	}
	#endregion

	#region Destroy
	public void DestroyEffect(fcEffectObject effect)
	{
		if (effect == null)
			return;

		_effects.Remove(effect);
		UnityEngine.Object.Destroy(effect.gameObject);
	}

	public void Clear()
	{
		// The null check skips entries already destroyed elsewhere, because Unity's null
		// comparison also treats destroyed objects as null.
		for (int i = 0; i < _effects.Count; ++i)
		{
			if (_effects[i] != null)
				UnityEngine.Object.Destroy(_effects[i].gameObject);
		}
		_effects.Clear();
	}
	#endregion
}
