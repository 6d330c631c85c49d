/*
 * Shows one equipment slot in the hero panel, covering both the empty state and an item card with
 * up to seven stat rows, and can grow its own height when it lists many stats. Awake builds the
 * draggable item child and the stat rows. SetData, or UpdateItem for scroll views, stores the
 * equipment and its table data, and both routes end in SetStatusUI, which fills the rows and
 * resizes the slot. Clicks on the slot and matching equipment-click events are turned into
 * hero-panel notifications.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_EquipmentSlot : ScrollItem, fcUI_IDataInfo
{
	[SerializeField]
	protected Text					_txtEmptyDescription;

	/// <summary>
	/// When true, SetStatusUI resets the slot height to its Awake value and stretches it for every
	/// stat row past the fourth.
	/// </summary>
	[SerializeField]
	private bool					_use_flexible = true;
	/// <summary>
	/// Shown as the item name while the slot is empty. It is set only by the equipmentType setter,
	/// and only when the empty-description text exists.
	/// </summary>
	private string					_equipmentTypeText;

	[SerializeField]
	protected GameObject			_goItemPosition;
	[SerializeField]
	protected Text					_txtItemName;

	[SerializeField]
	private Color					_defaultStatColor = default(Color);
	[SerializeField]
	private Color					_AddStatColor = default(Color);
	private Color					_defaultItemNameColor = default(Color);

	/// <summary>
	/// Seven stat row slots, filled from "Status_01" to "Status_07" in Awake. A slot stays null if
	/// its child object is not found.
	/// </summary>
	protected ItemStatus[]			_itemStatus = new ItemStatus[7];
	protected EQUIPMENT_TYPE		_equipmentType = EQUIPMENT_TYPE.Count;

	[SerializeField]
	protected GameObject			_goOriginalStat;
	protected RectTransform			_rtOriginalStatBG;
	protected Text					_txtOriginalStat;

	protected bool					_isFlexible;

	private const int				_baseHeightCount = 1;
	/// <summary>
	/// Height per line of the original-stat background, used by SetOriginalStatText.
	/// </summary>
	private float					_addHeightSize = 22f;

	/// <summary>
	/// Slot height recorded in Awake. Every flexible resize starts from this base, so repeated
	/// calls do not add up.
	/// </summary>
	private float					_defaultObjectY;
	private float					_flexibleY;
	public	float					FlexibleY { get { return _flexibleY; } }

	protected EquipmentInfo			_equipmentInfo;
	private bool					_isEquipped;
	protected fcDataInfoEquipment	_equipmentData;
	public GameObject p_GoItemPosition { get { return _goItemPosition; } }

	public bool p_IsEffectOn { get { return _dragInfo.p_IsEffectOn; } }
	public bool p_IsCanAttachEffect {
		get { return _dragInfo != null && _dragInfo.IsCanAttachEffect(); }
	}

	public EquipmentInfo equipmentInfo
	{
		get { return _equipmentInfo; }
	}

	public ulong serial_no
	{
		get { return equipmentInfo != null ? equipmentInfo.serial_no : 0; }
	}

	public ulong hero_no
	{
		get { return equipmentInfo != null ? equipmentInfo.hero_no : 0; }
	}

	protected fcUI_Hero_EquipmentSlotItem		_dragInfo;
	public	fcUI_Hero_EquipmentSlotItem dragInfo
	{
		get { return _dragInfo; }
	}

	public EQUIPMENT_TYPE	equipmentType
	{
		get { return _equipmentType; }
		// Picks the empty-slot hint and the type label for weapon, armor and the first accessory
		// slot. Any other type leaves both texts as they were.
		set
		{
			_equipmentType = value;

			if (_txtEmptyDescription)
			{
				if (_equipmentType == EQUIPMENT_TYPE.Equipment_Weapon)
				{
					_txtEmptyDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_EmptyWeapon");
					_equipmentTypeText = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlotTypeWeapon");
				}
				else if (_equipmentType == EQUIPMENT_TYPE.Equipment_Armor)
				{
					_txtEmptyDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_EmptyArmor");
					_equipmentTypeText = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlotTypeArmor");
				}
				else if (_equipmentType == EQUIPMENT_TYPE.Equipment_Accessory1)
				{
					_txtEmptyDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_EmptyAccessory");
					_equipmentTypeText = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlotTypeAccessory");
				}
			}
		}
	}

	public int p_data_key { get { return (_equipmentData != null) ? _equipmentData._key : 0; } }

	/// <summary>
	/// Runs the setup that later calls depend on: the item child, the stat rows and the default
	/// height must exist before SetData or GetSizeDelta is called.
	/// </summary>
	protected override void _OnAwake()
	{
		fcUIUtil.FindComponent<Text>(gameObject, "EmptySlotDesc", ref _txtEmptyDescription);
		fcUIUtil.FindComponent<Text>(gameObject, "ItemName", ref _txtItemName);

		GameObject	obj_prefab = fcResourceManager.LoadPrefab(AssetName.Prefab.HERO_EQUIPMENT_SLOT_ITEM);
		GameObject	item;
		fcUIUtil.CreateUIInstanceObject(out item, obj_prefab, _goItemPosition, string.Empty);

		RectTransform	parent_rt = _goItemPosition.transform as RectTransform;
		RectTransform	item_rt = item.transform as RectTransform;

		// Centers the new item and scales it to fit the size of the _goItemPosition rect.
		item_rt.localPosition = Vector3.zero;
		fcUIUtil.SetLocalScale(item_rt, parent_rt.sizeDelta);

		_dragInfo = item.GetComponent<fcUI_Hero_EquipmentSlotItem>();
		// The item stays hidden until SetData receives equipment with a non-zero serial number.
		fcUIUtil.SetActive(_dragInfo, false);

		fcUIButton	btn = gameObject.GetComponent<fcUIButton>();
		if (btn)
			btn.onClick.AddListener(_OnHandleClickedSlot);

		_defaultObjectY = GetComponent<RectTransform>().sizeDelta.y;

		for (int i = 0; i < _itemStatus.Length; ++i)
		{
			GameObject status = fcUIUtil.FindChild(gameObject, "Status_0" + (i+1).ToString());
			if (status != null)
				_itemStatus[i] = new ItemStatus(status);
		}

		_dragInfo.SetCallBack(new fcUI_Hero_EquipmentSlotItem.CallBack(_SetStatusUI_CallBack));

		if (_txtItemName)
			_defaultItemNameColor = _txtItemName.color;


		_txtOriginalStat = fcUIUtil.FindComponent<Text>(_goOriginalStat, "Text");
		_rtOriginalStatBG = fcUIUtil.FindComponent<RectTransform>(_goOriginalStat, "BG");
		if (_txtOriginalStat)
		{
			_txtOriginalStat.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentShowOriginalStatus");
		}
	}

	protected virtual void _InitStatusObject()
	{
	}

	protected override void Inner_Bind()
	{
		Bind(fcE_SyncSpecific.HeroPanel_Click_EquipSelect, new Action<fcSyncSendInfo_EquipmentItem_Click>(_OnHandleClickedEquipment));
	}

	protected override void Inner_UnBind()
	{
		UnBind(fcE_SyncSpecific.HeroPanel_Click_EquipSelect, new Action<fcSyncSendInfo_EquipmentItem_Click>(_OnHandleClickedEquipment));
	}

	public void		SetData (EquipmentInfo equipment_info, bool isEquipped = true)
	{
		// This is a reference comparison, so the item's menu is closed only when a different
		// EquipmentInfo object is assigned.
		bool	is_change_item = (_equipmentInfo != equipment_info);

		_equipmentInfo = equipment_info;
		_equipmentData = (_equipmentInfo != null && _equipmentInfo.key != 0) 
						? fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment) 
						: null;

		if (_txtEmptyDescription)
		{
			// The empty hint shows when there is no info or when the serial number is 0. With info
			// present and serial 0, the hint switches to the unequip text.
			fcUIUtil.SetActive(_txtEmptyDescription.gameObject, (_equipmentInfo == null || _equipmentInfo.serial_no == 0));

			if (_equipmentInfo != null && _equipmentInfo.serial_no == 0)
				_txtEmptyDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_Unequip");
		}

		if (_dragInfo)
		{
			fcUIUtil.SetActive(_dragInfo, (_equipmentInfo != null && _equipmentInfo.serial_no != 0));
			if (is_change_item)
				_dragInfo.CloseMenu();
		}

		_isEquipped = isEquipped;

		SetStatusUI(false);
	}


	public void SetOriginalStatText()
	{
		if (_txtOriginalStat == null)
			return;
		if (_rtOriginalStatBG == null)
			return;

		// Divides the text's preferred single-line width by the rect width to estimate how many
		// lines it wraps to. For example, 450 / 200 gives 2.25, which rounds up to 3, so the
		// background becomes 3 * 22 + 8 = 74 high.
		float oneLineHeight = _txtOriginalStat.rectTransform.rect.width;
		int count = Mathf.CeilToInt(_txtOriginalStat.preferredWidth / oneLineHeight);

		count = Mathf.Max(count, 1);

		_rtOriginalStatBG.sizeDelta = new Vector2(_rtOriginalStatBG.sizeDelta.x, count * _addHeightSize + 8);
	}

	//스크롤 뷰에서 쓰이는 초기화 함수
	void	_SetData_Scroll (EquipmentInfo equipment_info, bool isEquipped = true)
	{
		_equipmentInfo = equipment_info;
		_equipmentData = (_equipmentInfo != null && _equipmentInfo.key != 0) 
						? fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment) 
						: null;

		if (_txtEmptyDescription)
		{
			fcUIUtil.SetActive(_txtEmptyDescription.gameObject, (_equipmentInfo == null || _equipmentInfo.serial_no == 0));

			if (_equipmentInfo != null && _equipmentInfo.serial_no == 0)
				_txtEmptyDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_EquipmentSlot_Unequip");
		}

		fcUIUtil.SetActive(_dragInfo, (_equipmentInfo != null && _equipmentInfo.serial_no != 0));

		_isEquipped = isEquipped;

		SetStatusUI(_goOriginalStat == null ? false : _goOriginalStat.activeSelf);
	}



	void _SetStatusUI_CallBack(bool isOriginal)
	{
		SetStatusUI(isOriginal);

		fcSyncSendInfoExtend.Notify(		//해설창을 보여주기 위해. 원초적인 능력치보기.
			new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Click_ShowOriginalStatus)
			{
				_data_bool1 = isOriginal,
				_data_object = this
			}
		);
	}

	/// <summary>
	/// Fills the stat rows in order and hides the rest. Current stats are drawn in the default
	/// color and added stats in the add color. Original stats recolor only the description text.
	/// </summary>
	public void SetStatusUI(bool isOriginal)
	{
		if (this._equipmentInfo != null && this._equipmentData != null)
		{
			fcUIUtil.SetActive(_goOriginalStat, isOriginal);

			if (isOriginal)
			{
				SetOriginalStatText();
				// Original values are listed only for items with a level above 0 or a grade above
				// 1. Otherwise the current stats are listed, although the original-stat panel
				// stays shown.
				isOriginal = (this._equipmentInfo.level > 0 || this._equipmentInfo.grade > 1);
			}

			int	add_stat_count = 0;

			if (!isOriginal)
			{
				foreach (EquipmentStatInfo it in _equipmentInfo._stat_info)
				{
					// Stats with a value of 0 take no row.
					if (it.value == 0)
						continue;

					_itemStatus[add_stat_count].SetData(it);
					_itemStatus[add_stat_count].SetTextColor(_defaultStatColor);
					++add_stat_count;
				}

				foreach (EquipmentStatInfo it in _equipmentInfo._addstat_info)
				{
					if (it.value == 0)
						continue;

					_itemStatus[add_stat_count].SetData(it);
					_itemStatus[add_stat_count].SetTextColor(_AddStatColor);

					++add_stat_count;
				}
			}
			else
			{
				foreach (EquipmentStatInfo it in _equipmentInfo._stat_info_origin)
				{
					if (it.value == 0)
						continue;

					_itemStatus[add_stat_count].SetData(it);
					_itemStatus[add_stat_count].SetTextStatusDescColor(_defaultStatColor);

					++add_stat_count;
				}
			}

			if (_use_flexible)
			{
				RectTransform	rt = GetComponent<RectTransform>();
				Vector2			size = rt.sizeDelta;

				size.y = _defaultObjectY;
				rt.sizeDelta = size;

				_flexibleY = 0;
				// The threshold is 4 rows. For example, with 6 stats and an icon height of 22, the
				// slot grows by 22 * (6 - 4) = 44.
				_isFlexible = (add_stat_count > _baseHeightCount + 3);

				if (_isFlexible)
				{
					_flexibleY = _itemStatus[0].GetY() * (add_stat_count - (1 + 3));

					size.y = _defaultObjectY + _flexibleY;

					rt.sizeDelta = size;
				}
			}

			// Clears any rows left over from a previous item that had more stats.
			for (int i = add_stat_count; i < _itemStatus.Length; ++i)
			{
				_itemStatus[i].Reset();
			}

			if (_txtItemName)
				_txtItemName.text = _equipmentData._name;

			if (_dragInfo != null)
			{
				_dragInfo.SetData_Equipment(_equipmentInfo, _isEquipped);

				SetEffect();
			}
		}
		else
		{
			fcUIUtil.SetActive(_goOriginalStat, false);

			
			if (_txtItemName)
			{
				_txtItemName.text = _equipmentTypeText;
			}


			foreach (ItemStatus it in _itemStatus)
			{
				if (it == null)
					continue;

				it.Reset();
			}
		}


		// An empty slot goes back to its base height. The non-zero check skips this until Awake
		// has recorded that height.
		if (_equipmentInfo == null && _defaultObjectY != 0)
		{
			RectTransform t = GetComponent<RectTransform>();
			Vector2 size = t.sizeDelta;

			size.y = _defaultObjectY;
			t.sizeDelta = size;
		}
	}

	public void SetEffect()
	{
		if (_dragInfo == null)
			return;
		_dragInfo.SetEffect();
	}

	public void DestroyEffect()
	{
		if (_dragInfo == null)
			return;
		_dragInfo.DestroyEffect();
	}

	public bool isUnEquip()
	{
		if (dragInfo)
			return dragInfo.isUnEquip();
		else
			return false;
	}

	/// <summary>
	/// An equipped item sends the slot itself. Otherwise only the serial number is sent, and it is
	/// 0 when the slot has no info.
	/// </summary>
	void _OnHandleClickedSlot()
	{
		if (dragInfo.isEquipped)
		{
			fcSyncSendInfoExtend.Notify(
				new fcSyncSnedInfo_EquipmentSlot_Click(
					fcE_SyncSpecific.HeroPanel_Click_Equipped_Item, 
					this)
				);
		}
		else
		{
			fcSyncSendInfoExtend.Notify(
				new fcSyncSendInfo_SelectItem_SerialNo(
					fcE_SyncSpecific.HeroPanel_Click_Equip_Item, 
					serial_no)
				);
		}
	}

	void _OnHandleClickedEquipment(fcSyncSendInfo_EquipmentItem_Click send_info)
	{
		// Reacts only to the event for this slot's serial number and then behaves as if the slot
		// itself had been clicked.
		if (send_info.equipItem.serial_no == serial_no)
		{
			_OnHandleClickedSlot();
		}
	}

	public void OnHandle_UnEquip()
	{
		if (dragInfo)
			dragInfo.OnHandle_UnEquip();
	}

	//스크롤 뷰에서 쓰이는 초기화 함수
	public override void UpdateItem(ulong key)
	{
		EquipmentInfo info = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo(key);
		_SetData_Scroll(info, false);
	}

	/// <summary>
	/// Works out the height the slot would need for the given info using the same counting rules as
	/// SetStatusUI, without changing the rows or the RectTransform. It still overwrites _flexibleY
	/// and _isFlexible, and it needs Awake to have run because the row height comes from
	/// _itemStatus[0].
	/// </summary>
	public Vector2 GetSizeDelta(EquipmentInfo info, bool isOriginal = false)
	{
		int add_stat_count = 0;

		RectTransform rt = rectTransform;
		Vector2 size = rt.sizeDelta;

		size.y = _defaultObjectY;
		_flexibleY = 0;

		if (info == null)
			return size;

		if (!isOriginal)
		{
			foreach (EquipmentStatInfo it in info._stat_info)
			{
				if (it.value == 0)
					continue;

				++add_stat_count;
			}

			foreach (EquipmentStatInfo it in info._addstat_info)
			{
				if (it.value == 0)
					continue;

				++add_stat_count;
			}
		}
		else
		{
			foreach (EquipmentStatInfo it in info._stat_info_origin)
			{
				if (it.value == 0)
					continue;

				++add_stat_count;
			}
		}


		_isFlexible = (add_stat_count > _baseHeightCount + 3);
		if (_isFlexible)
		{
			_flexibleY = _itemStatus[0].GetY() * (add_stat_count - (1 + 3));

			size.y = _defaultObjectY + _flexibleY;
		}

		return size;
	}

	/// <summary>
	/// Wraps one stat row object with its icon, description text and value text, each found by
	/// child name.
	/// </summary>
	protected class ItemStatus
	{
		internal GameObject	_statusObject;
		internal Image		_icon;
		internal Text		_status_desc;
		internal Text		_status_value;

		public	ItemStatus	(GameObject obj)
		{
			_statusObject = obj;

			fcUIUtil.FindComponent<Image>(_statusObject, "Icon", ref _icon);
			fcUIUtil.FindComponent<Text>(_statusObject, "Text", ref _status_desc);
			fcUIUtil.FindComponent<Text>(_statusObject, "Value", ref _status_value);
		}

		public void SetData(EquipmentStatInfo equipmentStatInfo)
		{
			// If no icon sprite exists for the stat type, the icon is hidden. The description
			// comes from the game text key "UI_Stat_" followed by the matching hero stat enum
			// name.
			EquipmentStatType equipment_stat_type = (EquipmentStatType)(equipmentStatInfo.type);

			Sprite sprite;

			if (fcUIUtil.GetEquipment_StatType_Icon(equipment_stat_type, out sprite))
			{
				_icon.sprite = sprite;
				_icon.gameObject.SetActive(true);
			}
			else
			{
				_icon.gameObject.SetActive(false);
			}


			if (_status_desc)
			{
				HERO_STAT_TYPE hero_stat_type = fcUIUtil.GetHeroStatTypeByEquipmentStatType(equipment_stat_type);

				_status_desc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + hero_stat_type);
			}

			if (_status_value)
			{
				_status_value.text = equipmentStatInfo.GetValueString();
			}
		}

		public void SetTextColor(Color setColor)
		{
			SetTextStatusValueColor(setColor);
			SetTextStatusDescColor(setColor);
		}

		public void SetTextStatusValueColor(Color setColor)
		{
			if (_status_value)
			{
				_status_value.color = setColor;
			}
		}

		public void SetTextStatusDescColor(Color setColor)
		{
			if (_status_desc)
			{
				_status_desc.color = setColor;
			}
		}

		/// <summary>
		/// Hides the icon and clears both texts but leaves the row object active.
		/// </summary>
		public void Reset()
		{
			_icon.gameObject.SetActive(false);

			if (_status_value)
				_status_value.text = string.Empty;

			if (_status_desc)
				_status_desc.text = string.Empty;
		}

		/// <summary>
		/// The icon's height also serves as the height of one stat row when the slot grows.
		/// </summary>
		public float GetY()
		{
			return _icon.rectTransform.sizeDelta.y;
		}
	}
}
