/*
 * Drives one costume cell in a hero's costume list. SetData binds a hero and a costume and draws
 * icon, rarity frame, name, lock and equipped mark, and clears preview and selection. The cell
 * never changes equipment itself: clicks go out as fcSyncSendInfoExtend notifications carrying the
 * cell, and the owning panel answers through OnOffUI_Update, OnOffUI_Update_Preview and SetSelect.
 * Ownership is looked up in fcPlayerInfo each time it is needed.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CostumeDragInfo : fcMono
{
	[SerializeField] Image _imgIcon = null;
	[SerializeField] Image _imgFrame = null;
	[SerializeField] Text _txtName = null;
	[SerializeField] GameObject _goEquipMark = null;
	[SerializeField] GameObject _goPreviewMark = null;
	[SerializeField] GameObject _goSelect = null;
	[SerializeField] GameObject _goLock = null;
	[SerializeField] fcUIButton _btnSelect = null;
	[SerializeField] fcUIButton _btnEquip = null;

	fcDataInfoCostume _costumeData = null;
	HeroInfo _heroInfo = null;
	bool _isPreview = false;
	bool _isEquip = false;

	public fcDataInfoCostume p_Costume_data { get { return _costumeData; } }
	public HeroInfo p_Hero_info { get { return _heroInfo; } }
	public int p_costume_key { get { return _costumeData != null ? _costumeData._key : 0; } }
	/// <summary>
	/// The equip slot is the costume type's enum value plus one, so the first type maps to slot 1
	/// and 0 means no costume.
	/// </summary>
	public int p_Equip_slot { get { return _costumeData != null ? (int)_costumeData._costume_type + 1 : 0; } }
	public string p_Costume_prefer { get { return _costumeData != null ? _costumeData._model : string.Empty; } }
	/// <summary>
	/// Owned only when both hero and costume are set and the player holds that costume for that
	/// hero.
	/// </summary>
	public bool p_IsOwned { get { return _heroInfo != null && _costumeData != null && fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(_heroInfo.hero_key, _costumeData._key) != null; } }

	void Awake()
	{
		// Without an assigned select button, a button on this object itself serves as one.
		if (_btnSelect == null)
			_btnSelect = GetComponent<fcUIButton>();
		if (_btnSelect != null)
			_btnSelect.onClick.AddListener(_OnHandle_Select);
		if (_btnEquip != null)
			_btnEquip.onClick.AddListener(_OnHandle_EquipReq);
	}

	public void SetData(HeroInfo heroInfo, fcDataInfoCostume costumeData)
	{
		_heroInfo = heroInfo;
		_costumeData = costumeData;
		_isPreview = false;

		if (_imgIcon != null)
			_imgIcon.sprite = fcResourceManager.Load<Sprite>(costumeData._icon);
		if (_imgFrame != null)
			_imgFrame.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroCostumeRarityBackgroundSpritename(costumeData._rarity));
		if (_txtName != null)
			_txtName.text = costumeData._costumeName;

		// Without a hero nothing counts as owned and the cell shows locked; an owned costume with
		// a non-zero slot number shows as equipped.
		CostumeInfo own = heroInfo != null ? fcSingleton<fcPlayerInfo>.Instance.GetHeroOwnCostumeInfo(heroInfo.hero_key, costumeData._key) : null;
		fcUIUtil.SetActive(_goLock, own == null);
		OnOffUI_Update(own != null && own._slot_no != 0);
		OnOffUI_Update_Preview(false);
		SetSelect(false);
	}

	public void SetSelect(bool isSelect)
	{
		fcUIUtil.SetActive(_goSelect, isSelect);
		// The equip button appears only on the selected cell, and only for an owned costume.
		fcUIUtil.SetActive(_btnEquip, isSelect && p_IsOwned);
	}

	public void OnOffUI_Update(bool isEquip)
	{
		_isEquip = isEquip;
		fcUIUtil.SetActive(_goEquipMark, isEquip);
	}

	public void OnOffUI_Update_Preview(bool isPreview)
	{
		_isPreview = isPreview;
		fcUIUtil.SetActive(_goPreviewMark, isPreview);
	}

	public void OnHandle_Equip_On()
	{
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_Equip) { _data_bool1 = true, _data_object = this });
	}

	public void OnHandle_Equip_Off()
	{
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_Equip) { _data_bool1 = false, _data_object = this });
	}

	void _OnHandle_Select()
	{
		if (_costumeData == null)
			return;
		// Preview toggles by asking for the opposite of the current preview state; the selection
		// is then reported by costume key.
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_PreviewEquip) { _data_bool1 = !_isPreview, _data_object = this });
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanal_Costume_Select) { _data_int1 = p_costume_key });
	}

	void _OnHandle_EquipReq()
	{
		// No equip request for an unset, unowned or already equipped costume.
		if (_costumeData == null || !p_IsOwned || _isEquip)
			return;
		fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_EquipReq) { _data_object = this });
	}
}
