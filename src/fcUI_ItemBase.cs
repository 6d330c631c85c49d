/*
 * Serves as the base for item slots in drag lists. On Awake it instantiates the shared item info
 * prefab under its position object, then forwards data, key, serial number and effect calls to
 * that component. Selection is a plain flag set through UpdateSelectStatus. The empty virtual
 * methods are hooks for derived slots.
 */
using System;
using UnityEngine;

public class fcUI_ItemBase : fcUI_DragItem, fcUI_IDataInfo
{
	//------------------
	// Serialize Field
	//------------------
	[SerializeField] private GameObject _goItemPosition;

	//------------------
	// Private Field
	//------------------
	protected fcUI_ItemCommonInfo _itemCommonInfo;
	
	private bool _isSelected = false;
	/// <summary>
	/// Defaults to 15 and is exposed through p_InstantiateItemCountMax.
	/// </summary>
	private int _instantiateItemCountMax = 15;

	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}

		set
		{
			_isSelected = value;
		}
	}

	public UInt64 serial_no
	{
		// These read 0 and ignore writes when no common info component exists.
		get { return (_itemCommonInfo == null) ? 0 : _itemCommonInfo.serial_no; }
		set { if (_itemCommonInfo != null) _itemCommonInfo.serial_no = value; }
	}

	public int key
	{
		get { return (_itemCommonInfo == null) ? 0 : _itemCommonInfo.key; }
		set { if (_itemCommonInfo != null) _itemCommonInfo.key = value; }
	}
	
	public int p_InstantiateItemCountMax
	{
		get { return _instantiateItemCountMax; }
		set { _instantiateItemCountMax = value; }
	}
	
	public virtual bool p_IsEffectOn
	{
		get
		{
			if (_itemCommonInfo != null)
			{
				return _itemCommonInfo.IsEffectOn;
			}
			
			return false;
		}
	}

	public int p_data_key
	{
		get { return key; }
	}

	protected override void _OnAwake()
	{
		base._OnAwake();
		CreateItemCommonInfo();
	}

	//------------------
	// Private Method
	//------------------
	private void CreateItemCommonInfo()
	{
		// The prefab is added only if the position object exists and has no children. Otherwise
		// _itemCommonInfo stays null and the forwarding members do nothing.
		if (_goItemPosition && _goItemPosition.transform.childCount == 0)
		{
			GameObject goPrefab = fcResourceManager.LoadPrefabAndInstantiate(AssetName.Prefab.ITEM_COMMON_INFO);
			if (goPrefab != null)
			{
				goPrefab.transform.SetParent(_goItemPosition.transform);
				goPrefab.transform.localScale = Vector3.one;
				goPrefab.transform.localPosition = Vector3.zero;

				_itemCommonInfo = goPrefab.GetComponent<fcUI_ItemCommonInfo>();
			}
		}
	}
	
	//------------------
	public virtual void SetData(UInt64 serial_no, fcE_DATAINFO_TYPE type)
	{
		if (_itemCommonInfo)
		{
			_itemCommonInfo.SetData(serial_no, type);
		}
	}
	
	public virtual void SetData(int key, fcE_DATAINFO_TYPE type)
	{
		if (_itemCommonInfo)
		{
			_itemCommonInfo.SetData(key, type);
		}
	}
	
	public virtual void UpdateSelectStatus(bool isSelect)
	{
		IsSelected = isSelect;
	}
	
	public virtual void SetData_Equipment(EquipmentInfo equipment_info, bool isNotify)
	{
	}

	public virtual void SetData_Jewel(fcJewelInfo jewel_info, bool isNotify)
	{

	}
	
	/// <summary>
	/// The inventory panel calls this to activate or deactivate slots. Derived slots supply the
	/// behaviour.
	/// </summary>
	public virtual void Notify_Active(bool active)
	{
	}
	
	public void SetEffect()
	{
		if (_itemCommonInfo)
		{
			_itemCommonInfo.SetEffect();
		}
	}
	
	public void DestroyEffect()
	{
		if (_itemCommonInfo)
		{
			_itemCommonInfo.DestroyEffect();
		}
	}
}
