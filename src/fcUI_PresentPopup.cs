/*
 * A popup that lists presents for the tab type chosen from PRESENT_CALL_TYPE, read from the player
 * info cache, with a count, empty text and per-tab new tags. Each tab keeps a freshness deadline
 * set 10 seconds after its last update. Switching to a tab before its deadline uses the cache;
 * switching after it asks the server for the list. Messages handled in _BindFunction refresh
 * lists, clear the open queue or warn about a full inventory. Single presents are opened through a
 * queue, one id per SendOpenPresentReq call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI팝업 : 보상창(포스트)
/// </summary>
public class fcUI_PresentPopup : fcUI_Lobby_PopupBase
{
	#region ENUM, STRUCT

	/// <summary>
	/// Cast from ui_info._sub_type in _BindFunction to pick the action.
	/// </summary>
	public enum fcE_Sub_Type
	{
		RefreshAll = 0,
		RefreshByType,
		RefreshByCurrentTypeReq,			// 현재 보고 있는 타입으로 서버에 리스트 요청
		RefreshByTypeAndReset,
		ResetAllReceive,					// 오픈 요청 모두 리셋
		CheckFullItem,						// 가방 용량 체크
	}

	#endregion // ENUM, STRUCT

	#region SERIALIZABLE MEMBER VARIABLES

	[SerializeField]
	private fcUIButton _btnCloseCover = null;
	[SerializeField]
	private fcUIButton _btnClose = null;
	[SerializeField]
	private fcUIButton _btnReceiveAll = null;
	[SerializeField]
	private UnityEngine.UI.Text _txtTitle = null;
	[SerializeField]
	private UnityEngine.UI.Text _txtPresentDescription = null;  // 상기 수령하지 못한 선물은 L일 후에 삭제됩니다.
	[SerializeField]
	private UnityEngine.UI.Text _txtPresentCount = null;
	[SerializeField]
	private fcUI_PresentScrollRect _scrollRect = null;
	[SerializeField]
	private GameObject _goEmptyText = null;

	/// <summary>
	/// Toggles, tags and tag texts are indexed by PRESENT_CALL_TYPE cast to int, so element n
	/// belongs to (PRESENT_CALL_TYPE)n.
	/// </summary>
	[SerializeField]
	private fcUIToggle[] _togglePreserntType = new fcUIToggle[4];
	[SerializeField]
	private GameObject[] _goNewTag = new GameObject[4];
	[SerializeField]
	private UnityEngine.UI.Text[] _txtNewTag = new UnityEngine.UI.Text[4];
	#endregion // SERIALIZABLE MEMBER VARIABLES

	#region MEMBER VARIABLES

	private PRESENT_CALL_TYPE _currentPresentType;
	/// <summary>
	/// Ids of presents waiting to be opened; exposed through lstOpenPresentQueue and consumed from
	/// the front by SendOpenPresentReq.
	/// </summary>
	private List<ulong> _lstOpenPresentQueue = new List<ulong>();
	/// <summary>
	/// Time until which a type's cached list counts as fresh; before it, a tab switch skips the
	/// server request.
	/// </summary>
	private Dictionary<PRESENT_CALL_TYPE, System.DateTime> _dicUpdateTimePresentType = new Dictionary<PRESENT_CALL_TYPE, System.DateTime>();
	/// <summary>
	/// When true, the CheckFullItem message shows a warning and clears it.
	/// </summary>
	private bool _isCatchFullReceiveItem = false;		// 인벤토리 오버로 수령 못한 아이템이 있는지

	#endregion // MEMBER VARIABLES

	#region PROPERTIES

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Present; } }
	public List<ulong> lstOpenPresentQueue { get { return _lstOpenPresentQueue; } }

	#endregion // PROPERTIES

	#region MEMBER FUNCTIONS - ABOUT PARENT CALLING(상위 부모UI에서 호출하는 함수)

	protected override void OnAwake()
	{
		// name binding;
		if(_btnCloseCover) _btnCloseCover.onClick.AddListener(_CloseWindow);
		if(_btnClose) _btnClose.onClick.AddListener(_CloseWindow);

		if(_txtTitle) _txtTitle.text = fcSingleton<fcGameText>.Instance.GetText("UI_PresentPopup_Title");

		if (_btnReceiveAll)
		{
			_btnReceiveAll.onClick.AddListener( _OnHandle_OpenPresentAll );
			fcUIUtil.SetGameTextToChild(_btnReceiveAll, "Text", "UI_PresentPopup_ReceiveAll" );
		}

		fcUIUtil.SetActive(_btnReceiveAll, true);

		if (_txtPresentDescription) _txtPresentDescription.text = fcSingleton<fcGameText>.Instance.GetText("UI_PresentPopup_PresentDescription");

		for (int nIndex = 0; nIndex < _togglePreserntType.Length; ++nIndex )
		{
			// The text key comes from the enum name; for the type named Goods it is
			// "UI_PreserntPopup_Toggle_Goods".
			fcUIUtil.SetGameTextToChild( _togglePreserntType[nIndex], "Text", "UI_PreserntPopup_Toggle_" + ((PRESENT_CALL_TYPE)nIndex).ToString() );
			// Copied per pass because a for loop variable is shared; a lambda capturing nIndex
			// would see its final value on every toggle.
			PRESENT_CALL_TYPE temptype = (PRESENT_CALL_TYPE)nIndex;
			_dicUpdateTimePresentType.Add(temptype, System.DateTime.Now.AddSeconds(10));

			if (_togglePreserntType[nIndex])
			{
				_togglePreserntType[ nIndex ].onValueChanged.AddListener( ( isOn ) => {
					_OnHandle_TogglePresentType(isOn, temptype);
				} );
			}
		}

		if (_txtPresentCount) _txtPresentCount.text = string.Empty;

		for (int i = 0; i < _goNewTag.Length; i++)
		{
			fcUIUtil.SetActive(_goNewTag[ i ], false);
		}

		fcUIUtil.SetGameTextToChild(gameObject, "EmptyText", "UI_PresentPopup_Empty");
	}

	protected override void _OpenUI( object param )
	{
		base._OpenUI( param );

		// 리스트 초기화
		RefreshAll(true);

		// _currentPresentType starts at the enum's zero value until a tab is chosen. Turning its
		// toggle on fires the handler, which ignores the type it already has.
		int nPresentType = (int)_currentPresentType;
		if (_togglePreserntType[nPresentType]) _togglePreserntType[nPresentType].isOn = true;

		_ResetOpenPresentPacketValues();

		_isCatchFullReceiveItem = false;

		// Clears the present notice counters and the lobby new tag, since the presents are now
		// being viewed.
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.isShowMore = false;
		fcSingleton<fcPlayerInfo>.Instance.p_presentNoticeUpdateInfo.notifyPresentCount = 0;

		fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.Slide_Hero_Lobby, 0);
	}

	#endregion // MEMBER FUNCTIONS - ABOUT PARENT CALLING

	#region MEMBER FUNCTIONS

	private void RefreshAll(bool updateAck)
	{
		RefreshPresentList();

		// Updates the tag of every type from Goods up to Max, not included. With updateAck each
		// type's freshness window restarts too.
		for (PRESENT_CALL_TYPE type = PRESENT_CALL_TYPE.Goods; (int)type < (int)PRESENT_CALL_TYPE.Max; ++type)
		{
			SetNewTagCount((int)type, fcSingleton<fcPlayerInfo>.Instance.GetPresentCount(type));
			if(updateAck) _dicUpdateTimePresentType[type] = System.DateTime.Now.AddSeconds(10);
		}
	}

	public void RefreshByType(bool isUpdateScroll , bool isUpdateTime)
	{
		RefreshPresentList(isUpdateScroll);
		SetNewTagCount((int)_currentPresentType, fcSingleton<fcPlayerInfo>.Instance.GetPresentCount(_currentPresentType));
		// isUpdateTime restarts only the current tab's 10 second window.
		if(isUpdateTime) _dicUpdateTimePresentType[_currentPresentType] = System.DateTime.Now.AddSeconds(10);
	}

	/// <summary>
	/// 선물 리스트 갱신
	/// </summary>
	private void RefreshPresentList(bool isUpdateScroll = true)
	{
		bool isEmpty = true;
		
		if( _scrollRect )
		{
			// Stays empty when the cache has no entry for this type.
			List<PresentInfo> lstPresentInfo = new List<PresentInfo>();

			if(fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo.ContainsKey(_currentPresentType))
				lstPresentInfo = fcSingleton<fcPlayerInfo>.Instance.dicPresentInfo[_currentPresentType];
			
			// 보기 여부 처리..
			bool isViewMore = false;
			if(fcSingleton<fcPlayerInfo>.Instance.dicPresentViewMore.ContainsKey(_currentPresentType))
				isViewMore = fcSingleton<fcPlayerInfo>.Instance.dicPresentViewMore[_currentPresentType] > 0;
				
			// More가 true인데 한개도 없으면 0번째 항목 요청
			if(isViewMore && lstPresentInfo.Count == 0)
			{
				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPresentListByTypeReq((byte)_currentPresentType, 0);
			}
			else
			{
				// 리스트 업데이트
				_scrollRect.RefreshPresentList( _currentPresentType, lstPresentInfo, isViewMore, isUpdateScroll );
			}
			
			// The empty text shows only when there are no items and nothing more to load. Without
			// a scroll rect isEmpty stays true.
			isEmpty = !isViewMore && lstPresentInfo.Count == 0;
		}
		
		int nPresentCount = fcSingleton<fcPlayerInfo>.Instance.GetPresentCount(_currentPresentType);
		if(_txtPresentCount) _txtPresentCount.text = fcUIUtil.ConvertNumberToString(nPresentCount);
		// Receive-all is clickable only when the type has at least one present.
		if(_btnReceiveAll) _btnReceiveAll.interactable = nPresentCount > 0;

		fcUIUtil.SetActive(_goEmptyText, isEmpty);
	}

	private void _SetPresentType( PRESENT_CALL_TYPE type )
	{
		_currentPresentType = type;
		// A tab whose window was set 10 seconds ahead is refreshed from cache if reselected 5 s
		// later, but triggers a server request if reselected 15 s later.
		if(_dicUpdateTimePresentType[type] > System.DateTime.Now)
		{
			RefreshByType(true, false);
		}
		else
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPresentListByTypeReq((byte)_currentPresentType, 0);
		}
	}

	#endregion // MEMBER FUNCTIONS

	#region EVENT HANDLING

	private void _OnHandle_TogglePresentType( bool isOn, PRESENT_CALL_TYPE type )
	{
		// Ignores toggles turning off and the tab that is already current.
		if(isOn && _currentPresentType != type)
		{
			_SetPresentType( type );
		}
	}

	private void _OnHandle_OpenPresentAll()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.OpenPresentGroupReq((byte)_currentPresentType);
	}

	public void SendOpenPresentReq()
	{
		// Sends at most one id per call and removes it from the queue; an empty queue sends
		// nothing.
		if(_lstOpenPresentQueue.Count > 0)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.OpenPresentReq((byte)_currentPresentType, _lstOpenPresentQueue[0]);
			_lstOpenPresentQueue.RemoveAt(0);
		}
	}

	private void _ResetOpenPresentPacketValues()
	{
		_isCatchFullReceiveItem = false;
		_lstOpenPresentQueue.Clear();
	}

	#endregion // EVENT HANDLING

	#region FUNCTIONS
	private void SetNewTagCount(int index, int count)
	{
		// Indexes past the arrays are skipped. The text changes only when count > 0, so a hidden
		// tag keeps its old number.
		if (_goNewTag.Length > index)fcUIUtil.SetActive(_goNewTag[index], count > 0);
		if (_txtNewTag.Length > index && count > 0) _txtNewTag[index].text = count.ToString();
	}
	#endregion // FUNCTIONS

	/// <summary>
	/// 액션 매시지 메소드
	/// </summary>
	protected override void _BindFunction( fcUIMessage_Basic ui_info )
	{
		// For both RefreshByType cases _data_object must hold a boxed bool, or the cast throws.
		switch( (fcE_Sub_Type)ui_info._sub_type )
		{
		// 리스트 전체 갱신(선물 받았을 시)
		case fcE_Sub_Type.RefreshAll:
			RefreshAll(ui_info._data_bool1);
			break;
		// 지금 보고 있는 타입의 리스트 갱신
		case fcE_Sub_Type.RefreshByType:
			RefreshByType((bool)ui_info._data_object, ui_info._data_bool1);
			break;
		case fcE_Sub_Type.RefreshByCurrentTypeReq:
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPresentListByTypeReq((byte)_currentPresentType, 0);
			break;
		case fcE_Sub_Type.RefreshByTypeAndReset:
			RefreshByType((bool)ui_info._data_object, ui_info._data_bool1);
			_ResetOpenPresentPacketValues();
			break;
		case fcE_Sub_Type.ResetAllReceive:
			_ResetOpenPresentPacketValues();
			break;
		case fcE_Sub_Type.CheckFullItem:
			if(_isCatchFullReceiveItem)
			{
				fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcSingleton<fcGameText>.Instance.GetText("UI_PresentPopup_CatchFullCheck_AfterReceive"), fcE_MESSAGEBOX_TYPE.OK);
			}
			_isCatchFullReceiveItem = false;
			break;
		}
	}
}
