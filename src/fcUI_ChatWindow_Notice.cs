/*
 * Shows up to three recent notices in a scroll panel. Each notice UI message appends the chat
 * manager's first notice item and rebuilds every row. Update counts time while rows exist, and
 * each time _show_massage_time passes it fades the oldest row with fcUI_ChatNoticeFade. The fade's
 * end callback removes that row and rebuilds. The panel's CanvasGroup is hidden whenever no rows
 * remain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class fcUI_ChatWindow_Notice : fcUIBase
{
  [SerializeField] fcUI_ScrollRect _noticeMessageScroll;

  public const int _notice_max = 3;

  float _delta = 0f;
  Canvas _canvas;
  CanvasGroup _canvaseGroup;

  List<string> _noticeMassage = new List<string>();

  [SerializeField]
  float _show_massage_time = 10.0f;

  List<GameObject> _massegeObjs = new List<GameObject>();

  public override fcE_UI_Type p_ui_type
  {
    get { return fcE_UI_Type.Panel_ChatNotice; }
  }

  protected override void _BindFunction(fcUIMessage_Basic ui_info)
  {
    // Only notice-type messages pass, and GetNoticeChatItems is expected to return at least one
    // item.
    if (ui_info._data_int1 != (int)CHAT_TYPE.Notice)
    {
      return;
    }

    var res = fcSingleton<fcChatManager2>.Instance.GetNoticeChatItems();
    AddNotice(res[0].p_Display_Text);
  }

  protected override void _OnAwake()
  {
    base._OnAwake();

		_canvas = this.gameObject.AddComponent<Canvas>();
    // Its own Canvas with overrideSorting lets this panel set its own draw order; a CanvasGroup
    // must already be on the object.
    _canvas.overrideSorting = true;

		_canvaseGroup = this.GetComponent<CanvasGroup>();
		_canvaseGroup.alpha = 0.0f;
  }

  /// <summary>
  /// Rebuilds every row, stacking down from the top-left. For example, heights 30 and 45 place rows
  /// at y 0 and -30 with content height 75, raised to the default size if that is larger.
  /// </summary>
  void Refresh()
  {
    foreach (var z in _massegeObjs)
    {
      Destroy(z);
    }

		_massegeObjs.Clear();

    var go_prefab = fcResourceManager.LoadPrefab("UIG_ChattingMessage_Notice");
		float height = 0.0f;
		foreach (var data in _noticeMassage)
    {
      GameObject goPanel = null;
      fcUIUtil.CreateUIInstanceObject(out goPanel
        , go_prefab
        , _noticeMessageScroll.content.gameObject
        , string.Empty);
 
      var rect = goPanel.GetComponent<RectTransform>();
      var txt = fcUIUtil.FindComponent<Text>(goPanel, "Text");
      var textR = txt.GetComponent<RectTransform>();

      txt.supportRichText = true;
      txt.text = data;
      txt.alignment = TextAnchor.MiddleCenter;

      var size = new Vector2(_noticeMessageScroll.defaultContentSize.x - 10.0f, 30.0f);
      size.y = txt.preferredHeight;

      rect.anchorMin = Vector2.up;
      rect.anchorMax = Vector2.up;
      rect.pivot = Vector2.up;
      rect.anchoredPosition = new Vector2(0.0f, -height);
      rect.sizeDelta = size;


      textR.anchorMin = Vector2.up;
      textR.anchorMax = Vector2.up;
      textR.pivot = Vector2.up;
      textR.sizeDelta = size;

      height += size.y;

			_massegeObjs.Add(goPanel);
    }

    height = Mathf.Max(_noticeMessageScroll.defaultContentSize.y, height);

    _noticeMessageScroll.content.sizeDelta = new Vector2(_noticeMessageScroll.defaultContentSize.x, height);
  }

  void AddNotice(string message)
  {
    _noticeMassage.Add(message);

    // A fourth notice drops the oldest string before the rebuild.
    if (_noticeMassage.Count > _notice_max)
    {
      _noticeMassage.RemoveAt(0);
    }
    Refresh();
    _canvaseGroup.alpha = 1.0f;
  }

  void Update()
  {
    if (_massegeObjs.Count > 0)
    {
      _delta += fcGlobalObject.p_GlobalObject.p_delta_time;
    }

    // _delta grows only while rows exist and resets when each fade starts, so rows leave one per
    // interval.
    if (_delta >= _show_massage_time)
    {
      _delta = 0f;
      _DeleteMessage();
    }

    if (_massegeObjs.Count == 0)
    {
      _canvaseGroup.alpha = 0.0f;
    }

  }

  void _DeleteMessage()
  {
    if (_massegeObjs.Count <= 0) return;

    var goTarget = _massegeObjs[0];
    var fade = goTarget.GetComponent<fcUI_ChatNoticeFade>();
    if (fade == null)
    {
      fade = goTarget.AddComponent<fcUI_ChatNoticeFade>();
    }
    fade.SetDestroyTime(1.0f);
    fade.FadeStart();
    fade._endAction = _DeleteAction;
  }

  /// <summary>
  /// Runs when a fade ends. It removes the oldest row and its string together so both lists stay
  /// aligned, then rebuilds.
  /// </summary>
  void _DeleteAction()
  {
    Destroy(_massegeObjs[0]);
    _massegeObjs.RemoveAt(0);
    _noticeMassage.RemoveAt(0);
    if (_massegeObjs.Count == 0)
    {
      _delta = 0f;
    }

    Refresh();
  }
}
