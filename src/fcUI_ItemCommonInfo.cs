/*
 * Draws an item card (icon, rarity frame and grade badge) for equipment, jewels or plain items.
 * The card is built either from an owned instance looked up by serial number or straight from a
 * data key. Both entry points end in _SetKey, which records the key and rarity. SetEffect reads
 * that rarity, so it must follow a SetData call.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ItemCommonInfo : fcMono
{
	[SerializeField] Image _imgIcon = null;
	[SerializeField] Image _imgFrame = null;
	[SerializeField] Image _imgGrade = null;

	[System.NonSerialized] public ulong serial_no = 0;
	[System.NonSerialized] public int key = 0;

	ITEM_RARITY_TYPE _rarity = ITEM_RARITY_TYPE.None;
	fcEffectObject _effect = null;
	RectTransform _rectTransform = null;

	public bool IsEffectOn { get { return _effect != null; } }

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	public void SetData(ulong serialNo, fcE_DATAINFO_TYPE type)
	{
		serial_no = serialNo;
		// Each type is looked up in its own player store. An unknown serial leaves both the key
		// and the grade at 0.
		fcPlayerInfo player = fcSingleton<fcPlayerInfo>.Instance;
		int dataKey = 0;
		int grade = 0;
		switch (type)
		{
			case fcE_DATAINFO_TYPE.Equipment:
			{
				EquipmentInfo info = player.GetEquipmentInfo(serialNo);
				if (info != null) { dataKey = info.key; grade = info.grade; }
				break;
			}
			case fcE_DATAINFO_TYPE.Jewel:
			{
				fcJewelInfo info;
				if (player.p_DicJewelInfo.TryGetValue(serialNo, out info)) { dataKey = info.JewelData._key; grade = (int)info.p_Grade; }
				break;
			}
			default:
			{
				ItemInfo info = player.GetItemInfo(serialNo);
				// Plain items carry no grade here, so their badge stays hidden.
				if (info != null) dataKey = (int)info._key;
				break;
			}
		}
		_SetKey(dataKey, type, grade);
	}

	public void SetData(int dataKey, fcE_DATAINFO_TYPE type)
	{
		// A keyed card has no instance, so serial_no is reset and no grade is shown.
		serial_no = 0;
		_SetKey(dataKey, type, 0);
	}

	void _SetKey(int dataKey, fcE_DATAINFO_TYPE type, int grade)
	{
		key = dataKey;
		string icon = string.Empty;
		// Rarity is reset first, so a key without data leaves rarity None and a blank icon.
		_rarity = ITEM_RARITY_TYPE.None;

		fcDataManager dataManager = fcDataManager.Instance;
		switch (type)
		{
			case fcE_DATAINFO_TYPE.Equipment:
			{
				fcDataInfoEquipment data = dataManager.GetDataInfo<fcDataInfoEquipment>(dataKey, type);
				if (data != null) { icon = data._icon; _rarity = data._itemRarity; }
				break;
			}
			case fcE_DATAINFO_TYPE.Jewel:
			{
				fcDataInfoJewel data = dataManager.GetDataInfo<fcDataInfoJewel>(dataKey, type);
				if (data != null) { icon = fcUIUtil.GetJewelTypeIcon(data._jewel_type, data._rarity); _rarity = data._rarity; }
				break;
			}
			default:
			{
				fcDataInfoItem data = dataManager.GetDataInfo<fcDataInfoItem>(dataKey, type);
				if (data != null) { icon = data._icon; _rarity = data._itemRarity; }
				break;
			}
		}

		if (_imgIcon != null)
			_imgIcon.sprite = string.IsNullOrEmpty(icon) ? null : fcResourceManager.Load<Sprite>(icon);
		if (_imgFrame != null)
			_imgFrame.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemRarityCardBackgroundSpriteName(_rarity));
		if (_imgGrade != null)
		{
			fcUIUtil.SetActive(_imgGrade, grade > 0);
			if (grade > 0)
				_imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName((ITEM_GRADE_TYPE)grade));
		}
	}

	public void SetEffect()
	{
		DestroyEffect();
		// Relies on the enum's order: only rarities at or above Rare get an effect, and the effect
		// is named after the rarity.
		if (_rarity >= ITEM_RARITY_TYPE.Rare)
			_effect = fcUIUtil.CreateScrollItemUIEffect("UI_Eff_ItemCard_" + _rarity, gameObject);
	}

	public void DestroyEffect()
	{
		if (_effect != null)
		{
			Destroy(_effect.gameObject);
			_effect = null;
		}
	}
}
