/*
 * One event's costume shop section: a header with the event's remaining time and the player's
 * current event coin count, above a grid of shop item views. SetData loads the item prefab and
 * builds the header text template. It reuses existing item views, instantiates more as needed,
 * hides surplus ones, then sizes the section to fit them. CheckComplete and GroupUpdate refresh
 * the coin count, the time text and every active item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcUI_CostumeShopGroupItem : fcMono
{
  [SerializeField]
  private RectTransform _rt = null;
  public RectTransform rectTransform { get { return _rt; } }

  [SerializeField]
  private RectTransform _rtTop = null;
  [SerializeField]
  private Text _txtTop = null;
  [SerializeField]
  private Text _txtCurrentPoint_Title = null;
  [SerializeField]
  private Text _txtCurrentPoint = null;
  [SerializeField]
  private GridLayoutGroup _grid = null;

  private EventDungeonInfo _eventDungeonInfo = null;
  private List<fcUI_CostumeShopItem> _lstCostumeShopItem = new List<fcUI_CostumeShopItem>();

  private string _desc = string.Empty;



  /// <summary>
  /// Reports the whole section's height as set by SetCellHeight, not the size of a single grid
  /// cell.
  /// </summary>
  public float cellSize { get { return _rt.sizeDelta.y; } }

  private void Awake()
  {
    if (_txtCurrentPoint_Title)
    {
      _txtCurrentPoint_Title.text = fcSingleton<fcGameText>.Instance.GetText("UI_EventCostume_CurrrentPoint_Title");
    }
  }

  public void SetData(EventDungeonInfo eventDungeonInfo, List<fcDataInfoCostumeShop> lstCostumeShopData)
  {
    GameObject goOrigin = fcResourceManager.LoadPrefab("UI_CostumeShopItem");
    // If the prefab cannot load, nothing is changed and the previously shown data stays.
    if (null == goOrigin)
    {
      return;
    }

    _eventDungeonInfo = eventDungeonInfo;

    // _desc keeps its {Date} placeholder, which _UpdateTime fills on every GroupUpdate; only
    // {name} is replaced here.
    _desc = fcSingleton<fcGameText>.Instance.GetText("UI_EventCostume_Date");
    // The first entry's event dungeon key names the whole section, so the list must hold at least
    // one entry.
    fcDataInfoEventDungeon _info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEventDungeon>(lstCostumeShopData[0]._eventDungeonKey, fcE_DATAINFO_TYPE.EventDungeon);
    _desc = _desc.Replace("{name}", _info == null ? string.Empty : _info._name);
    
    if (_txtCurrentPoint)
    {
      // The coin count comes from the detail entry with the same event number; "0" is shown when
      // the player has none.
      EventDungeonDetailInfo _eventDungeonDetail = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(item => { return item._event_no == eventDungeonInfo._event_no; });

      _txtCurrentPoint.text = (null == _eventDungeonDetail ? 0.ToString() : fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, _eventDungeonDetail._coin));
    }

    if (0 < _lstCostumeShopItem.Count)
    {
      if (_lstCostumeShopItem.Count > lstCostumeShopData.Count)
      {
        // Example: with 5 existing views and 3 entries, iStart is 2 and views 2 to 4 are hidden;
        // the loop below then reactivates views 0 to 2.
        int iStart = Mathf.Max(0, lstCostumeShopData.Count - 1);
        for (int i = iStart; i < _lstCostumeShopItem.Count; i++)
        {
          fcUIUtil.SetActive(_lstCostumeShopItem[i], false);
        }
      }
    }


    int nCurrentIndex = 0;
    for (int i = 0; i < lstCostumeShopData.Count; i++)
    {
      fcUI_CostumeShopItem item = null;

      // Indexes below the existing count reuse a view; nCurrentIndex advances with i, so both
      // point at the same slot.
      if (i < _lstCostumeShopItem.Count)
      {
        item = _lstCostumeShopItem[nCurrentIndex];
      }
      else
      {
        GameObject goCloned = Instantiate(goOrigin);
        item = goCloned.GetComponent<fcUI_CostumeShopItem>();
        AddScrollItem(item);
      }
      
      // A clone without the item component ends the loop, leaving the remaining entries unshown.
      if (null == item)
      {
        break;
      }

      fcUIUtil.SetActive(item, true);
      
      item.SetData(eventDungeonInfo._event_no, lstCostumeShopData[nCurrentIndex]);
      nCurrentIndex += 1;
    }
    
    // The height is measured from the item positions, so it is computed after the items are
    // activated and filled.
    SetCellHeight();
  }

  public void CheckComplete()
  {
    if (_txtCurrentPoint)
    {
      // With no stored event, the lookup matches event number 0.
      EventDungeonDetailInfo _eventDungeonDetail = fcSingleton<fcPlayerInfo>.Instance.p_lstEventDungeonDetail.Find(item => { return item._event_no == (_eventDungeonInfo == null ? 0 : _eventDungeonInfo._event_no); });
     
      _txtCurrentPoint.text = (null == _eventDungeonDetail ? 0.ToString() : fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, _eventDungeonDetail._coin));
    }

    for (int i = 0; i < _lstCostumeShopItem.Count; i++)
    {
      if (false == _lstCostumeShopItem[i].IsActiveSelf)
      {
        continue;
      }

      _lstCostumeShopItem[i].CheckComplete();
    }
  }

  public void SetCellHeight()
  {
    float cellHeight = 0.0f;

    for (int i = 0; i < _lstCostumeShopItem.Count; i++)
    {
      if (false == _lstCostumeShopItem[i].IsActiveSelf)
      {
        continue;
      }

      // An item's bottom edge is the absolute value of its y position plus its height. Example: y
      // -320 and height 300 give 620; with a 100-high header the section becomes 720.
      cellHeight = Mathf.Max(cellHeight, 
                            Mathf.Abs(_lstCostumeShopItem[i].rectTransform.anchoredPosition3D.y) +
                            _lstCostumeShopItem[i].rectTransform.sizeDelta.y);
    }
    
    if(_rt)
    {
      _rt.sizeDelta = new Vector2(_rt.sizeDelta.x, _rtTop.sizeDelta.y + cellHeight);
    }
  }

  private void AddScrollItem(fcUI_CostumeShopItem item)
  {
    if (_grid)
    {
      // Parenting under the grid lets the GridLayoutGroup place the new item.
      item.transform.SetParent(_grid.transform);
    }
    item.transform.localPosition = Vector3.zero;
    item.transform.localScale = Vector3.one;

    _lstCostumeShopItem.Add(item);
  }


  public void GroupUpdate()
  {
    _UpdateTime();

    for (int i = 0; i < _lstCostumeShopItem.Count; i++)
    {
      if (!_lstCostumeShopItem[i].IsActiveSelf)
      {
        continue;
      }

      _lstCostumeShopItem[i].GroupUpdate();
    }
  }


  private void _UpdateTime()
  {
    if (null == _eventDungeonInfo)
    { 
      return;
    }

    if (_txtTop)
    {
      // A positive time until start means the event has not begun, so the start text is shown;
      // otherwise the time until the end is shown.
      TimeSpan startRemainTime = _eventDungeonInfo._event_start_time - DateTime.Now;
      TimeSpan endRemainTime = _eventDungeonInfo._event_end_time - DateTime.Now;

      string timeString = string.Empty;
      if (startRemainTime.TotalSeconds > 0)
      {
        string strStartTime = fcSingleton<fcGameText>.Instance.GetText("UI_RemainEvent_StartTime");
        timeString = strStartTime.Replace("{Date}", fcSingleton<fcGameText>.Instance.GetTimeStringMulti(startRemainTime));
      }
      else
      {
        string strEndTime = fcSingleton<fcGameText>.Instance.GetText("UI_RemainEvent_EndTime");
        timeString = strEndTime.Replace("{Date}", fcSingleton<fcGameText>.Instance.GetTimeStringMulti(endRemainTime));

      }

      // The filled time string replaces {Date} in the header template built in SetData.
      _txtTop.text = _desc.Replace("{Date}", timeString);
    }
  }
}
