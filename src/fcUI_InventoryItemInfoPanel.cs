/*
 * Shows a detail panel for one owned item: name, description, a count line and a display copy of
 * the inventory item view placed in a slot. Awake finds any unassigned parts by child name, builds
 * that copy and clears the panel. SetData fills it from an ItemInfo and its item data, and
 * RefreshInfo redraws it, clearing it once the player no longer owns the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_InventoryItemInfoPanel : MonoBehaviour
{
    [SerializeField] private Text _txtItemName;
    [SerializeField] private Text _txtDescription;
    [SerializeField] private GameObject _goItemSlot;
    [SerializeField] private Text _txtItemCount;

    // prefab
    private fcUI_InventoryItem _InventoryItem;

    private ItemInfo _itemInfo;

    private void Awake()
    {
        if (_txtItemName == null)
        {
            fcUIUtil.FindComponent<Text>(gameObject, "ItemName", ref _txtItemName, false);
        }

        if (_txtDescription == null)
        {
            fcUIUtil.FindComponent<Text>(gameObject, "ItemDesc", ref _txtDescription, false);
        }

        if (_goItemSlot == null)
        {
            _goItemSlot = fcUIUtil.FindChild(gameObject, "ItemSlot");
        }

        if (_goItemSlot)
        {
            GameObject goInstance;
            fcUIUtil.CreateUIInstanceObject(out goInstance, fcResourceManager.LoadPrefab(AssetName.Prefab.INVENTORY_ITEM, fcE_Preload_Type.None), _goItemSlot, string.Empty);

            if (goInstance)
            {
                RectTransform parentSize = _goItemSlot.transform as RectTransform;
                RectTransform goInstanceRect = goInstance.transform as RectTransform;
                goInstanceRect.anchoredPosition = Vector2.zero;
                // Scale is set to the slot-to-prefab ratio. Example: a 200 slot and 100 prefab give
                // a localScale of 2.
                goInstanceRect.localScale = new Vector3((parentSize.sizeDelta.x / goInstanceRect.sizeDelta.x), (parentSize.sizeDelta.y / goInstanceRect.sizeDelta.y), 1f);

                _InventoryItem = goInstance.GetComponent<fcUI_InventoryItem>();
                fcUIButton btn = goInstance.GetComponent<fcUIButton>();

                // The copy's button and click-wave components are removed, leaving it for display.
                if (btn != null)
                {
                    Destroy(btn);
                }

                fcUI_ClickAction_Wave clickActionWave = goInstance.GetComponent<fcUI_ClickAction_Wave>();
                if (clickActionWave != null)
                {
                    Destroy(clickActionWave);
                }
            }
        }

        Reset();
    }

    public void Reset()
    {
        if (_txtItemName)
        {
            _txtItemName.text = string.Empty;
        }

        if (_txtDescription)
        {
            _txtDescription.text = string.Empty;
        }

        // The count text is not cleared here; only the name, the description and the item copy
        // are.
        fcUIUtil.SetActive(_InventoryItem, false);
    }

    public void SetData(ItemInfo item_info)
    {
        _itemInfo = item_info;
        // A null info, or a key with no item data, resets the panel.
        var item_data = _itemInfo == null ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>((int)_itemInfo._key, fcE_DATAINFO_TYPE.Item);

        if (item_data == null)
        {
            Reset();
            return;
        }

        if (_txtItemName)
        {
            _txtItemName.text = item_data._name;
        }

        if (_txtDescription)
        {
            _txtDescription.text = item_data._description;
        }

        if (_txtItemCount)
        {
            string header = fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_MyTimeLeapAmountDesc", true);
            string txtItemCount = fcSingleton<fcGameText>.Instance.GetText("UI_CraftItemAmount", true);
            // The count line is the header text, a space, then the amount text with {value}
            // replaced by the item's _value.
            txtItemCount = txtItemCount.Replace("{value}", fcUIUtil.ConvertNumberToString(_itemInfo._value));

            _txtItemCount.text = header + " " + txtItemCount;
        }
        
        if (_InventoryItem)
        {
            fcUIUtil.SetActive(_InventoryItem, true);
            _InventoryItem.SetData(_itemInfo);
        }
    }

    public void RefreshInfo()
    {
        // If the player no longer has an item with this serial, the stored info is dropped so
        // SetData resets the panel; otherwise the stored info is drawn again as it is.
        if (_itemInfo != null && fcSingleton<fcPlayerInfo>.Instance.GetItemInfo(_itemInfo._serial_no) == null)
        {
            _itemInfo = null;
        }

        SetData(_itemInfo);
    }
}
