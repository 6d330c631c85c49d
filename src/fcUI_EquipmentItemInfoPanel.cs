/*
 * Detail panel for one equipment item, showing its name, description, up to seven stat rows and a
 * non-clickable copy of the item view in a slot. Awake fills missing references by child name,
 * instantiates and scales the item view, and strips its click components. It then binds rows named
 * Status_01 to Status_07 and clears everything. SetData fills base stats, then additional stats,
 * skipping zero values and using separate colors, and blanks any rows left over. RefreshInfo
 * re-applies the last record.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_EquipmentItemInfoPanel : MonoBehaviour 
{
	private enum InnerEffect_Canvas_Order
    {
        EquipmentItem                    = 0,

        Count = 1,
    };

    [SerializeField]
    private Text _txtItemName = null;
    [SerializeField]
    private Text _txtDescription = null;
    [SerializeField]
    private GameObject _goItemSlot = null;

    private fcUI_EquipmentItem _equipmentDragInfo = null;
    private EquipmentInfo _equipmentInfo = null;

    [SerializeField]
    private Color _DefaultLabelColor = default(Color);
    [SerializeField]
    private Color _AddLabelColor = default(Color);
    [SerializeField]
    private Color _DefaultStatColor = default(Color);
    [SerializeField]
    private Color _AddStatColor = default(Color);

    /// <summary>
    /// Wraps one stat row: an icon, a name text and a value text, found under the child names
    /// "Icon", "Desc" and "Text".
    /// </summary>
    internal class ItemStatus
    {
        internal GameObject _statusObject;

        internal Image _icon;
        internal Text _status_name;
        internal Text _status_value;
    

	    public ItemStatus(GameObject obj)
        {
            _statusObject = obj;

            fcUIUtil.FindComponent<Image>(_statusObject, "Icon", ref _icon, false);
            fcUIUtil.FindComponent<Text>(_statusObject, "Desc", ref _status_name, false);
            fcUIUtil.FindComponent<Text>(_statusObject, "Text", ref _status_value, false);
        }

		public void SetData(EquipmentStatInfo equipmentStatInfo, Color statColor, Color labelColor)
        {
            var calcType = (EquipmentStatType)equipmentStatInfo.type;

            Sprite sprite = null;
            // The icon is hidden when no sprite exists for the stat type.
            if (fcUIUtil.GetEquipment_StatType_Icon(calcType, out sprite))
            {
                _icon.sprite = sprite;
                _icon.gameObject.SetActive(true);
            }
            else
            {
                _icon.gameObject.SetActive(false);
            }

            // The name text key is "UI_Stat_" plus the hero stat type mapped from the equipment
            // stat type.
            _status_name.text = fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + fcUIUtil.GetHeroStatTypeByEquipmentStatType(calcType));
            _status_value.text = equipmentStatInfo.GetValueString();
            
            _status_name.color = labelColor;
            _status_value.color = statColor;
        }

        public void Reset()
        {
            _icon.gameObject.SetActive(false);
            _status_name.text = string.Empty;
            _status_value.text = string.Empty;
        }
    }

    /// <summary>
    /// Seven row slots; a slot stays null when its matching child is not found.
    /// </summary>
    private ItemStatus[] _itemStatus = new ItemStatus[7];

	void Awake()
	{
        // Serialized references win, and the name lookup only fills those left empty.
        if (!_txtItemName)
		{
			fcUIUtil.FindComponent<Text>(this.gameObject, "ItemName", ref _txtItemName, false);
		}
		if (!_txtDescription)
		{
			fcUIUtil.FindComponent<Text>(this.gameObject, "ItemDesc", ref _txtDescription, false);
		}

		if (!_goItemSlot)
		{
			_goItemSlot = fcUIUtil.FindChild(this.gameObject, "ItemSlot");
		}

		if (_goItemSlot)
		{
            GameObject prefab = fcResourceManager.LoadPrefab(AssetName.Prefab.EQUIPMENT_ITEM);
			
            GameObject goInstance = null;
            fcUIUtil.CreateUIInstanceObject(out goInstance, prefab, _goItemSlot);
			if (goInstance)
			{
				RectTransform prefabRT = _goItemSlot.transform as RectTransform;
				RectTransform instanceRT = goInstance.transform as RectTransform;

				// Centered in the slot. For example, a 120-wide slot with a 160-wide item gives an
				// x scale of 0.75.
				instanceRT.anchoredPosition = Vector2.zero;
				// Scales the copy by the ratio of the slot size to the prefab size, so it fits the
				// slot.
				instanceRT.localScale = new Vector3(prefabRT.sizeDelta.x / instanceRT.sizeDelta.x, prefabRT.sizeDelta.y / instanceRT.sizeDelta.y, 1f);
				_equipmentDragInfo = goInstance.GetComponent<fcUI_EquipmentItem>();

                // 장착 아이템의 이펙트 때문에 버튼이 잘려서 기능을 삭제 한다.
                fcUIButton button = goInstance.GetComponent<fcUIButton>();
                if (button != null)
                    GameObject.Destroy(button);

                fcUI_ClickAction_Wave wave = goInstance.GetComponent<fcUI_ClickAction_Wave>();
                if (wave != null)
                    GameObject.Destroy(wave);
			}
		}

        for (int i = 0; i < _itemStatus.Length; i++)
        {
            // i + 1 with a "0" prefix gives Status_01 through Status_07; for example, i = 6 looks
            // up "Status_07".
            var obj = fcUIUtil.FindChild(this.gameObject, "Status_0" + (i + 1).ToString());
            if (obj != null)
            {
                _itemStatus[i] = new ItemStatus(obj);
            }
        }

        // The panel starts blank until SetData is called.
        Reset();
	}

    public void Reset()
    {
        if (_txtItemName) _txtItemName.text = string.Empty;

        foreach (var status in _itemStatus)
        {
            if (status != null)
            {
                status.Reset();
            }
        }

        if (_txtDescription) _txtDescription.text = string.Empty;

        if (_equipmentDragInfo)
        {
            _equipmentDragInfo.gameObject.SetActive(false);
        }
    }

	public void SetData(EquipmentInfo equipment_info)
	{
        _equipmentInfo = equipment_info;

        // A null record and a missing table entry both lead to Reset.
        var data = ((_equipmentInfo == null) ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment));
        if (data == null)
        {
            Reset();
        }
        else
        {
            if (_txtItemName)
            {
                _txtItemName.text = data._name;
            }

            if (_txtDescription)
            {
                _txtDescription.text = data._description;
            }
            
            int currentStatus = 0;

            // Base stats come first, then additional ones. Zero values are skipped, so filled rows
            // are packed with no gaps.
            foreach (var item in _equipmentInfo._stat_info)
            {
                if (item.value == 0)
                    continue;

                _itemStatus[currentStatus].SetData(item, _DefaultStatColor, _DefaultLabelColor);
                currentStatus++;
            }

            foreach (var item in _equipmentInfo._addstat_info)
            {
                if (item.value == 0)
                    continue;

                _itemStatus[currentStatus].SetData(item, _AddStatColor, _AddLabelColor);
                currentStatus++;
            }

            // Example: three nonzero base stats and one nonzero additional stat fill rows 0–3, and
            // rows 4–6 are blanked.
            for(int i = currentStatus; i < _itemStatus.Length; ++i)
            {
                _itemStatus[i].Reset();
            }

            if (_equipmentDragInfo)
            {
                _equipmentDragInfo.gameObject.SetActive(true);
                // Passing false means no selection notification and no highlight, only the data;
                // the effect is applied afterward.
                _equipmentDragInfo.SetData_Equipment(_equipmentInfo, false);
                _equipmentDragInfo.SetEffect();
            }
        }
	}

    /// <summary>
    /// Re-applies the stored EquipmentInfo reference, so changes made to that same object show up.
    /// </summary>
    public void RefreshInfo()
    {
        SetData(_equipmentInfo);
    }
}
