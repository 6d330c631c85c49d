/*
 * One jewel row in the costume jewel grid, showing icon, grade, name, an equipped mark and a
 * toggleable menu with an equip or unequip button. The equipped state compares the jewel's current
 * costume key and hero key with the row's costume and hero. Selecting the row posts a sync
 * notification carrying the jewel. The equip button sends the matching network request and closes
 * the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_JewelItem_Costume : fcMono
{
	[SerializeField] Image _imgIcon = null;
	[SerializeField] Image _imgGrade = null;
	[SerializeField] Text _txtName = null;
	[SerializeField] GameObject _goEquipMark = null;
	[SerializeField] GameObject _goMenu = null;
	[SerializeField] fcUIButton _btnSelect = null;
	[SerializeField] fcUIButton _btnEquip = null;

	fcJewelInfo _jewelInfo = null;
	HeroInfo _heroInfo = null;
	int _costumeKey = 0;
	RectTransform _rectTransform = null;

	public fcJewelInfo p_JewelInfo { get { return _jewelInfo; } }

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	public float preferredHeight
	{
		get
		{
			// While the menu is open, the height grows by the menu's own height.
			float height = rectTransform.rect.height;
			if (_goMenu != null && _goMenu.activeSelf)
			{
				RectTransform rtMenu = _goMenu.GetComponent<RectTransform>();
				if (rtMenu != null)
					height += rtMenu.rect.height;
			}
			return height;
		}
	}

	/// <summary>
	/// When there is no hero, the jewel's hero key is compared with -1.
	/// </summary>
	bool _IsEquippedHere { get { return _jewelInfo != null && _jewelInfo.p_CurrentCostumeKey == _costumeKey && _jewelInfo.p_HeroKey == (_heroInfo != null ? _heroInfo.hero_key : -1); } }

	void Awake()
	{
		if (_btnSelect == null)
			_btnSelect = GetComponent<fcUIButton>();
		if (_btnSelect != null)
			_btnSelect.onClick.AddListener(_OnHandle_Select);
		if (_btnEquip != null)
			_btnEquip.onClick.AddListener(_OnHandle_Equip);
	}

	public void SetData(fcJewelInfo jewelInfo, HeroInfo heroInfo, int costumeKey)
	{
		_jewelInfo = jewelInfo;
		_heroInfo = heroInfo;
		_costumeKey = costumeKey;
		Refresh();
		// Every new data assignment starts with the menu closed.
		Notify_Active(false);
	}

	public void Refresh()
	{
		if (_jewelInfo == null)
			return;
		if (_imgIcon != null)
			_imgIcon.sprite = _jewelInfo.p_JewelIcon;
		if (_imgGrade != null)
			_imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetItemGradeSpriteName(_jewelInfo.p_Grade));
		if (_txtName != null)
			_txtName.text = _jewelInfo.p_JewelName;
		fcUIUtil.SetActive(_goEquipMark, _IsEquippedHere);
		if (_btnEquip != null)
			fcUIUtil.SetGameTextToChild(_btnEquip.gameObject, "Text", _IsEquippedHere ? "UI_CostumeJewel_UnEquip" : "UI_CostumeJewel_Equip");
	}

	public void Notify_Active(bool active)
	{
		// Passing true toggles the menu: it opens if closed and closes if open. Passing false
		// always closes it.
		fcUIUtil.SetActive(_goMenu, active && !(_goMenu != null && _goMenu.activeSelf));
	}

	void _OnHandle_Select()
	{
		if (_jewelInfo != null)
			fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanal_Costume_JewelSelect) { _data_object = _jewelInfo });
	}

	void _OnHandle_Equip()
	{
		if (_jewelInfo == null || _heroInfo == null)
			return;
		// A jewel already on this costume and hero is unequipped; any other jewel is equipped by
		// its serial number.
		if (_IsEquippedHere)
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.UnEquipJewelReq(_costumeKey, _heroInfo.hero_key);
		else
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Hero.EquipJewelReq(_costumeKey, _heroInfo.hero_key, _jewelInfo.p_Jewel_serial_no);
		Notify_Active(false);
	}
}
