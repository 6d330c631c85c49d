/*
 * Runs the chat popup. OnAwake binds the scene widgets, and the tab toggles switch the chat type
 * in the shared chat manager. The window redraws its message, herald and blacklist lists from that
 * manager's data. Updates arrive as UI messages through _BindFunction and as guild sync
 * notifications. The message list and the blacklist reuse pooled objects and are rebuilt by
 * coroutines that wait one frame, while herald rows are destroyed and recreated on every refresh.
 * Window opacity is stored in user config as 0.5–1 and shown on a 0–1 slider.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class fcUI_ChatWindow : fcUI_PopupBase
{
  /// <summary>
  /// Values start at 0 in declaration order and must match the integers senders put in _sub_type.
  /// </summary>
  public enum fcE_Sub_Type
  {
    SetChatRoom = 0,
    Refresh_Chat,
    Refresh_Herald,
    ChatPlayerInfo,
    Refresh_BlackList,
    Count
  }

  public override fcE_UI_Type p_ui_type
  {
    get { return fcE_UI_Type.Popup_Common_Chatting; }
  }

  public bool isActive { get { return this.gameObject.activeInHierarchy; } }
  /// <summary>
  /// Dispatches UI messages by sub-type. For Refresh_Chat, _data_int1 carries the CHAT_TYPE.
  /// Channel, whisper and guild updates redraw only when they match the chat type shown; notices
  /// always redraw, and other chat types are ignored.
  /// </summary>
  protected override void _BindFunction(fcUIMessage_Basic ui_info)
  {
    switch ((fcE_Sub_Type)ui_info._sub_type)
    {
    case fcE_Sub_Type.SetChatRoom:
      _channel_view_text.text = fcSingleton<fcChatManager2>.Instance.GetCurrentChannelFullName();
      break;

    case fcE_Sub_Type.Refresh_Chat:
    {
      var chat_type = (CHAT_TYPE)ui_info._data_int1;
      switch (chat_type)
      {
      case CHAT_TYPE.Channel:
      case CHAT_TYPE.Whisper:
      case CHAT_TYPE.Guild:
        if (chat_type != fcSingleton<fcChatManager2>.Instance.p_Current_chat_type)
        {
          return;
        }
        RefreshChat();
        break;

      case CHAT_TYPE.Notice:
        RefreshChat();
        break;
      }
    }
    break;

    case fcE_Sub_Type.Refresh_Herald:
      RefreshHerald();
      break;

    case fcE_Sub_Type.ChatPlayerInfo:
      // Turning the whisper toggle on fires its listener, which switches the chat type before the
      // target name is shown.
      _whisperChat_toggle.isOn = true;
      _whisper_view_text.text = fcSingleton<fcChatManager2>.Instance.p_Current_to_whisper_name;
      break;

    case fcE_Sub_Type.Refresh_BlackList:
      RefreshBlackList();
      break;
    }
  }

  protected override void _Inner_Bind()
  {
    base._Inner_Bind();

    // Guild info updates re-run the guild check, so the guild tab follows the player's membership;
    // _Inner_UnBind removes the same handler.
    Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Info_Update, _OnNotify_GuildInfoUpdate);
  }

  protected override void _Inner_UnBind()
  {
    base._Inner_UnBind();

    UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Guild_Info_Update, _OnNotify_GuildInfoUpdate);
  }

  /// <summary>
  /// FindComponent lookups may leave a field null when the child object is missing. However,
  /// _btnCoverClose, _scrollRectMessage, the four toggles, _alphaSlider and _sendButton_Text are
  /// used without a check, so they must resolve.
  /// </summary>
  protected override void OnAwake()
  {
    fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Cancel", ref _btnClose, false);   //닫기 버튼
    if (_btnClose) _btnClose.onClick.AddListener(_CloseWindow);
    _btnCoverClose.onClick.AddListener(_CloseWindow);

    fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Send", ref _btnSendChat, false); //전송버튼.
    if (_btnSendChat)
    {
      fcUIUtil.FindComponent<Text>(_btnSendChat.gameObject, "Text", ref _sendButton_Text, false);  //전송버튼 텍스트.
      _sendButton_Text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_SendText");
      // The button sends without checking the input state. The end-edit path passes true, so an
      // edit that was canceled or not finished is not sent.
      _btnSendChat.onClick.AddListener(() => _OnHandleSendChat(false));
    }

    fcUIUtil.FindComponent<fcUIInputField>(gameObject, "Chatting_Input", ref _inputField, false);
    if (_inputField)
    {
      if (_inputField.placeholder)
      {
        _inputField.placeholder.GetComponent<Text>().text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Input_Empty");
      }
      _inputField.onEndEdit.AddListener(arg0 => _OnHandleSendChat(true));
    }

    fcUIUtil.FindComponent<fcUI_ScrollRect>(gameObject, "Scroll_Chatting", ref _scrollRectMessage, false);
    _scrollRectMessage.onValueChanged.AddListener(_MassgeValueChange);

    fcUIUtil.FindComponent<Text>(_normalChat_toggle.gameObject, "Text", ref _normalChat_toggle_text, false);
    _normalChat_toggle.onValueChanged.AddListener(_OnSelect_Normal);

    fcUIUtil.FindComponent<Text>(_guildChat_toggle.gameObject, "Text", ref _guildChat_toggle_text, false);
    _guildChat_toggle.onValueChanged.AddListener(_OnSelect_Guild);

    fcUIUtil.FindComponent<Text>(_whisperChat_toggle.gameObject, "Text", ref _whisperChat_toggle_text, false);
    _whisperChat_toggle.onValueChanged.AddListener(_OnSelect_Whisper);

    fcUIUtil.FindComponent<Text>(_blackList_toggle.gameObject, "Text", ref _blackList_toggle_text, false);
    _blackList_toggle.onValueChanged.AddListener(_OnSelect_BlackList);

    _normalChat_toggle_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Lable_Channel");
    _guildChat_toggle_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Lable_Guild");
    _whisperChat_toggle_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Chat_Lable_Whisper");
    _blackList_toggle_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_ChatMenu_BlackList");

    _whisperWindowButton = _whisperSearchInputObject.GetComponent<fcUIButton>();
    if (_whisperWindowButton != null)
    {
      _whisperWindowButton.onClick.AddListener(() =>
      {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Input, fcUI_ChannelInputWindow.fcE_Input_Type.Whisper,
          fcE_Canvas_SortOrder.Chatting);
      });
    }

    _channelWindowButton = _channelInputObject.GetComponent<fcUIButton>();
    if (_channelWindowButton != null)
    {
      _channelWindowButton.onClick.AddListener(() =>
      {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Input, fcUI_ChannelInputWindow.fcE_Input_Type.Channel,
          fcE_Canvas_SortOrder.Chatting);
      });
    }

    fcUIUtil.FindComponent<Text>(_whisperSearchInputObject, "Text", ref _whisper_view_text);
    fcUIUtil.FindComponent<Text>(_channelInputObject, "Text", ref _channel_view_text);

    _cvGroup = gameObject.AddComponent<CanvasGroup>();                                   //알파값을 주기위해 캔버스그룹 추가.
    // Config holds 0.5–1, and this maps it back onto the 0–1 slider range. For example, 0.75
    // becomes 0.5, and 0.5 or less becomes 0.
    _cvGroup.alpha = (fcSingleton<fcUserConfig>.Instance.p_Chatwindow_alpha - 0.5f) / 0.5f;    //투명도 초기화.
    if (_cvGroup.alpha <= 0) _cvGroup.alpha = 0;

    _alphaSlider.onValueChanged.AddListener(OnValueChangedAlphaSlider); //슬라이더 변경시 호출
    // Setting the slider value raises its listener only when the value changes, so the listener is
    // also called here to apply and save the 0.5–1 alpha.
    _alphaSlider.value = _cvGroup.alpha;
    OnValueChangedAlphaSlider(_alphaSlider.value);
    _chatLatest_Btn.onClick.AddListener(_OnClickLatest);
    _chatLatest_Btn.SetActive(false);
  }

  /// <summary>
  /// Maps the slider's 0–1 onto alpha 0.5–1 and saves the mapped value. For example, 0.5 gives
  /// 0.75, so the window is never fully transparent.
  /// </summary>
  void OnValueChangedAlphaSlider(float value)
  {
    float alpha = value;
    alpha = value * 0.5f + 0.5f;  //투명도 보정하고 대입.
    _cvGroup.alpha = alpha;
    fcSingleton<fcUserConfig>.Instance.Save_ChatWindow_Alpha(alpha);
  }

  /// <summary>
  /// Start runs after OnAwake. Setting isOn fires the listener only when the toggle was off, so
  /// _OnSelect_Normal is also called directly when the manager still holds another chat type.
  /// </summary>
  void Start()
  {
    _channel_view_text.text = fcSingleton<fcChatManager2>.Instance.GetCurrentChannelFullName();
    _whisper_view_text.text = fcSingleton<fcChatManager2>.Instance.p_Current_to_whisper_name;

    // 채팅 창 오픈시 일반 채팅으로 전환
    _normalChat_toggle.isOn = true;
    if (fcSingleton<fcChatManager2>.Instance.p_Current_chat_type != CHAT_TYPE.Channel)
    {
      _OnSelect_Normal(true);
    }

    // Applies the channel tab layout: channel input shown, whisper search hidden, blacklist
    // hidden.
    _whisperSearchInputObject.SetActive(false);
    _channelInputObject.SetActive(true);

    _scrollRectBlackList.gameObject.SetActive(false);
  }

  protected override void _OpenUI(object param)
  {
    base._OpenUI(param);

    OpenChatWindow();
  }

  void OpenChatWindow()
  {
    // Activation comes first because RefreshChat does nothing while the object is inactive in the
    // hierarchy.
    this.gameObject.SetActive(true);
    _Guild_Check();
    RefreshChat();
    if (_btnCoverClose != null)
    {
      // The cover close button is shown only in the main scene.
      _btnCoverClose.gameObject.SetActive(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene);
    }
  }

  /// <summary>
  /// The admin command hook receives the field by ref before anything is sent. Text that starts
  /// with '#' opens the coupon window instead of being sent. The field is cleared either way.
  /// </summary>
  private void _OnHandleSendChat(bool isCheckInput)
  {
    if (isCheckInput == true)
    {
      if (_inputField.isInputDone == false || _inputField.wasCanceled == true)
      {
        return;
      }
    }

    fcSingleton<fcGameAdmin>.Instance.ChatAdminCommand(ref _inputField);
    if (_SystemCouponWindowOpen(_inputField.text) == false)
    {
      fcSingleton<fcChatManager2>.Instance.SendChatMessage(_inputField.text);
    }
    _inputField.text = string.Empty;
  }

  private void _OnSelect_Normal(bool on)
  {
    // Each tab handler ignores the off event, so only the newly selected toggle acts. It then sets
    // the chat type, redraws, and shows the input that matches the tab.
    if (!on) return;

    fcSingleton<fcChatManager2>.Instance.SetChatType(CHAT_TYPE.Channel);
    RefreshChat();
    _whisperSearchInputObject.SetActive(false);
    _channelInputObject.SetActive(true);
  }

  private void _OnSelect_Guild(bool on)
  {
    if (!on) return;

    fcSingleton<fcChatManager2>.Instance.SetChatType(CHAT_TYPE.Guild);
    RefreshChat();
    _whisperSearchInputObject.SetActive(false);
    _channelInputObject.SetActive(false);
  }

  private void _OnSelect_Whisper(bool on)
  {
    if (!on) return;

    fcSingleton<fcChatManager2>.Instance.SetChatType(CHAT_TYPE.Whisper);
    RefreshChat();
    _whisperSearchInputObject.SetActive(true);
    _channelInputObject.SetActive(false);
  }

  /// <summary>
  /// While on, the blacklist scroll replaces the message scroll and input is locked. When turned
  /// off, the latest-message button comes back in its saved _prevLatestmark state, and the method
  /// returns before touching the channel or whisper inputs.
  /// </summary>
  private void _OnSelect_BlackList(bool on)
  {
    _scrollRectBlackList.gameObject.SetActive(on);
    _scrollRectMessage.gameObject.SetActive(!on);
    _chatLatest_Btn.gameObject.SetActive(on == true ? false : _prevLatestmark);
    _btnSendChat.interactable = !on;
    _inputField.interactable = !on;
    if (!on) return;

    _whisperSearchInputObject.SetActive(false);
    _channelInputObject.SetActive(false);
    RefreshBlackList();
  }

  // 블랙리스트 갱신
  private void RefreshBlackList()
  {
    // Cancelling the pending rebuild leaves only the newest request to write the pool.
    if (_refresh_blackList != null)
    {
      StopCoroutine(_refresh_blackList);
    }
    _refresh_blackList = StartCoroutine(UpdateBlackList());
  }

  // 블랙리스트 생성 시도
  private IEnumerator UpdateBlackList()
  {
    // Waiting one frame merges several refreshes in that frame into one rebuild, since each call
    // cancels the one before. The rebuild stops if the window has since been hidden.
    yield return null;

    if (!this.gameObject.activeInHierarchy)
      yield break;

    // 프리팹 불러오기
    var goPrefab = fcResourceManager.LoadPrefab("UIG_ChattingUserBlackListItem");
    if (!goPrefab)
      yield break;

    var count = 0;
    var height = 0.0f;

    var blacklist = fcSingleton<fcChatManager2>.Instance.p_BlackList;
    // Rows stack from y 0 by their height plus spacing. For example, two 40-high rows with spacing
    // 5 sit at 0 and 45, leaving a height of 90.
    foreach (var data in blacklist)
    {
      GameObject goItem = null;
      var createdNow = false;
      // 오브젝트의 수가 부족한 경우 오브젝트 추가 생성
      if (_blackList.Count <= count)
      {
        // 새로운 오브젝트 생성
        fcUIUtil.CreateUIInstanceObject(out goItem, goPrefab, _scrollRectBlackList.content.gameObject, "black_" + count.ToString());
        createdNow = true;
      }
      else
      {
        // 기존 오브젝트 반환
        goItem = _blackList[count].gameObject;
      }

      var rtChatItem = goItem.GetComponent<RectTransform>();
      var chatItem = goItem.GetComponent<fcChatBlackListItem>();
      chatItem.SetData(data);
      rtChatItem.anchoredPosition = new Vector2(0, height);
      height += rtChatItem.sizeDelta.y;
      height += _chatItemSpacing;

      count++;

      // New rows join the pool only after setup, so a pool index always matches a blacklist index.
      if (createdNow)
        _blackList.Add(chatItem);

      chatItem.gameObject.SetActive(true);
    }

    // 남는 오브젝트 비활성화
    for (int i = count; i < _blackList.Count; i++)
    {
      var item = _blackList[i];
      item.gameObject.SetActive(false);
    }

    // The content is never shorter than the scroll's default size, even for an empty list.
    height = Mathf.Max(_scrollRectBlackList.defaultContentSize.y, height);
    _scrollRectBlackList.content.sizeDelta = new Vector2(_scrollRectBlackList.defaultContentSize.x, height);

    _refresh_blackList = null;
  }

  // 채팅 메시지 갱신
  private void RefreshChat()
  {
    // A coroutine needs an active object, so hidden windows skip the message rebuild.
    // RefreshHerald runs immediately rather than one frame later.
    if (!this.gameObject.activeInHierarchy)
      return;

    if (_refresh != null)
    {
      StopCoroutine(_refresh);
    }
    _refresh = StartCoroutine(UpdateMessageList());

    RefreshHerald();
  }

  private void RefreshHerald()
  {
    // Destroy finishes only at the end of the frame, so rows are detached first to drop them from
    // the content at once.
    foreach (var z in _heraldMessageList)
    {
      z.gameObject.transform.SetParent(null);
      Destroy(z.gameObject);
    }
    _heraldMessageList.Clear();                 //채팅 아이템 풀을 클리어 시킴

    _goMessagePrefab = fcResourceManager.LoadPrefab("UIG_ChattingMessage");
    if (!_goMessagePrefab)
      return;

    int count = 0;
    var height = 0.0f;
    foreach (var data in fcSingleton<fcChatManager2>.Instance.p_HeraldMessages)
    {
      GameObject goMessage = null;
      fcUIUtil.CreateUIInstanceObject(out goMessage, _goMessagePrefab, _scrollRectMessage_herald.content.gameObject, "message" + count);
      var rtMessage = goMessage.GetComponent<RectTransform>();
      var message = goMessage.GetComponent<Text>();   //채팅창 Text 취득.
      // Width is the default width minus 10. The starting height of 30 is replaced by
      // preferredHeight, which depends on that width, so the width must be set first.
      var size = new Vector2(_scrollRectMessage_herald.defaultContentSize.x - 10.0f, 30.0f);
      rtMessage.sizeDelta = size;
      message.text = data.p_HeraldMessageString;
      message.supportRichText = true;
      size.y = message.preferredHeight;
      rtMessage.sizeDelta = size;
      rtMessage.anchoredPosition = new Vector2(0, height);
      height += size.y;
      height += _chatItemSpacing;
      count++;

      _heraldMessageList.Add(message);
    }

    height = Mathf.Max(_scrollRectMessage_herald.defaultContentSize.y, height);
    _scrollRectMessage_herald.content.sizeDelta = new Vector2(_scrollRectMessage_herald.defaultContentSize.x, height);
  }

  // 채팅 메시지 생성 시도
  [SerializeField]
  private float _chatItemSpacing = 5.0f;
  List<Text> _lstMessageList = new List<Text>();
  List<Text> _heraldMessageList = new List<Text>();
  /// <summary>
  /// Lays out one item list into the pool, starting at slot startCount and height startHeight, and
  /// returns the height after the last row so calls can be chained. Missing slots are created and
  /// appended, and existing slots are reused. It relies on _goMessagePrefab having been loaded by
  /// the caller.
  /// </summary>
  private float _MakeMessage(List<fcChatItemBase> lst, int startCount = 0, float startHeight = 0.0f)
  {
    int count = startCount;
    float height = startHeight;
    foreach (var data in lst)
    {
      GameObject goMessage = null;
      bool createdNow = false;

      // 오브젝트의 수가 부족한 경우 오브젝트 추가 생성
      if (_lstMessageList.Count <= count)
      {
        fcUIUtil.CreateUIInstanceObject(out goMessage, _goMessagePrefab, _scrollRectMessage.content.gameObject,
                            "message" + count);
        createdNow = true;
      }
      else
      {
        // 기존 오브젝트 반환
        goMessage = _lstMessageList[count].gameObject;
      }

      var rtMessage = goMessage.GetComponent<RectTransform>();
      var message = goMessage.GetComponent<Text>();   //채팅창 Text 취득.
      var msgInfo = goMessage.GetComponent<fcChatMessageInfo>();
      if (msgInfo != null)
      {
        msgInfo.SetData(data);
      }
      var size = new Vector2(_scrollRectMessage.defaultContentSize.x - 10.0f, 30.0f);
      rtMessage.sizeDelta = size;
      message.text = data.p_Display_Text;

      // 길드채팅의 경우, supportRichText를 true로 켜준다
      var gMsg = data as fcChatItem_Guild;
      if (gMsg != null)
      {
        message.supportRichText = true;
      }
      else
      {
        // With rich text off, any markup in other items shows as plain characters.
        message.supportRichText = false;
      }
      message.color = data.GetDisplayColor();
      size.y = message.preferredHeight;
      rtMessage.sizeDelta = size;
      rtMessage.anchoredPosition = new Vector2(0, height);
      height += size.y;
      height += _chatItemSpacing;

      count++;

      if (createdNow)
        _lstMessageList.Add(message);
    }

    return height;
  }

  // 채팅 메시지 생성 시도
  private IEnumerator UpdateMessageList()
  {
    yield return null;

    if (!this.gameObject.activeInHierarchy)
      yield break;

    // 프리팹 불러오기
    _goMessagePrefab = fcResourceManager.LoadPrefab("UIG_ChattingMessage");
    if (!_goMessagePrefab)
      yield break;

    int count = 0;
    var height = 0.0f;

    // Only the first build, with an empty pool, jumps to the bottom; later rebuilds keep the
    // user's scroll position.
    bool toButtom = _lstMessageList.Count == 0;

    var Chatitems = fcSingleton<fcChatManager2>.Instance.GetChatItems();
    if (fcSingleton<fcChatManager2>.Instance.p_Current_chat_type == CHAT_TYPE.Guild)
    {
      height = _MakeMessage(fcSingleton<fcChatManager2>.Instance.p_Chat_guildLog);
      count += fcSingleton<fcChatManager2>.Instance.p_Chat_guildLog.Count;
    }
    height = _MakeMessage(Chatitems, count, height);
    count += Chatitems.Count;

    // 남는 오브젝트 텍스트 비우기
    for (int i = count; i < _lstMessageList.Count; i++)
    {
      var item = _lstMessageList[i];
      var txt = item.GetComponent<Text>();
      txt.text = string.Empty;
    }

    height = Mathf.Max(_scrollRectMessage.defaultContentSize.y, height);
    _scrollRectMessage.content.sizeDelta = new Vector2(_scrollRectMessage.defaultContentSize.x, height);

    if (toButtom)
    {
      // A normalized position of 0 is the bottom of the list.
      _scrollRectMessage.verticalNormalizedPosition = 0.0f;
    }

    _refresh = null;
  }

  private void _Guild_Check()
  {
    // The guild tab is usable only while the player has a guild. If the guild tab is showing when
    // the guild is gone, turning the normal toggle on fires its listener and switches back to
    // channel chat.
    _guildChat_toggle.interactable = fcSingleton<fcGuildManager>.Instance.p_Player_guild != null;
    if (!_guildChat_toggle.interactable && fcSingleton<fcChatManager2>.Instance.p_Current_chat_type == CHAT_TYPE.Guild)
    {
      _normalChat_toggle.isOn = true;
    }
  }

  void _OnNotify_GuildInfoUpdate(fcSyncSendInfo_Basic sendinfo)
  {
    _Guild_Check();
  }

  private bool _SystemCouponWindowOpen(string message)
  {
    // Index 0 means the text starts with '#'. An empty string gives -1 and is sent as normal chat.
    if (message.IndexOf('#') == 0)
    {
      fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_CouponWindow_Type, null, fcE_Canvas_SortOrder.Chatting);
      return true;
    }

    return false;
  }

  private void _OnClickLatest()
  {
    _scrollRectMessage.verticalNormalizedPosition = 0.0f;
  }

  private void _MassgeValueChange(Vector2 pos)
  {
    // The button shows only when the content overflows the viewport and the view is at least 10%
    // above the bottom. The result is stored for the blacklist toggle to restore.
    if (_scrollRectMessage.content.sizeDelta.y > _scrollRectMessage.defaultContentSize.y)
    {
      bool onMark = _scrollRectMessage.verticalNormalizedPosition >= 0.1f;
      _chatLatest_Btn.gameObject.SetActive(onMark);
      _prevLatestmark = onMark;
    }
  }

  // UI 객체
  [SerializeField] private fcUIButton _btnClose;
  [SerializeField] private fcUIButton _btnCoverClose;

  [SerializeField] private fcUIButton _btnSendChat;
  private Text _sendButton_Text;
  [SerializeField] private fcUIInputField _inputField;

  [SerializeField] private fcUI_ScrollRect _scrollRectMessage;
  [SerializeField] private fcUI_ScrollRect _scrollRectMessage_herald;
  [SerializeField] private fcUI_ScrollRect _scrollRectBlackList;

  [SerializeField] private fcUIToggle _normalChat_toggle;
  private Text _normalChat_toggle_text;
  [SerializeField] private fcUIToggle _guildChat_toggle;
  private Text _guildChat_toggle_text;
  [SerializeField] private fcUIToggle _whisperChat_toggle;
  private Text _whisperChat_toggle_text;
  [SerializeField] private fcUIToggle _blackList_toggle;
  private Text _blackList_toggle_text;

  [SerializeField] private Slider _alphaSlider;
  /// <summary>
  /// Created in OnAwake; its alpha is the window opacity.
  /// </summary>
  private CanvasGroup _cvGroup;

  [SerializeField] private GameObject _whisperSearchInputObject;
  private fcUIButton _whisperWindowButton;
  private Text _whisper_view_text;

  [SerializeField] private GameObject _channelInputObject;
  private fcUIButton _channelWindowButton;
  private Text _channel_view_text;
  /// <summary>
  /// Shared by RefreshHerald, _MakeMessage and UpdateMessageList, and loaded again before each
  /// build.
  /// </summary>
  GameObject _goMessagePrefab;

  [SerializeField] private fcUIButton _chatLatest_Btn;
  /// <summary>
  /// Last shown state of the latest button, restored when the blacklist tab closes.
  /// </summary>
  bool _prevLatestmark = false;

  // 리프레시 대기 코루틴
  Coroutine _refresh = null;
  /// <summary>
  /// Each handle is null when no rebuild is pending; it is used to cancel the pending rebuild
  /// before a new one starts.
  /// </summary>
  Coroutine _refresh_blackList = null;

  // [블랙 리스트 포함 구현]
  List<fcChatBlackListItem> _blackList = new List<fcChatBlackListItem>();
}
