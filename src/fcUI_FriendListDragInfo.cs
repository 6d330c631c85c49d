/*
 * Shows one friend-popup row for a BuddyInfo in one of three modes (friend list, incoming request,
 * recommendation) and turns its button clicks into confirm dialogs followed by community or arena
 * network requests keyed by the stored _player_no. The two-argument SetData must run first to fix
 * the mode, because the one-argument SetData and UpdateItem reuse _current_type to choose the
 * sub-panel and, in UpdateItem, which buddy lists to search. UpdateItem finds the buddy by player
 * number in the player's community info and refills the row through SetData. _Gift sets
 * _isSendingGift and ShowSendingGiftMessage reads and clears it, while the grayscale material is
 * one static instance shared by every row.
 */
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 친구리스트 정보
/// </summary>
public class fcUI_FriendListDragInfo : ScrollItem
{
	/// <summary>
	/// Count acts as "no mode": with it, SetData turns off all three sub-panels, since each
	/// activation test compares against a real category and _is_DoRequest has just been reset to
	/// false.
	/// </summary>
	private fcUI_Define.UI_FriendPopup.PanelCategory _current_type = fcUI_Define.UI_FriendPopup.PanelCategory.Count;

	#region Friend List
	[UnityEngine.SerializeField]
	private Text _level;

	[UnityEngine.SerializeField]
	private Text _user_name;

	[UnityEngine.SerializeField]
	private Text _guild_name;

	[UnityEngine.SerializeField]
	private UnityEngine.GameObject _goFriendList;

	[UnityEngine.SerializeField]
	private Text _last_connect_time;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_visit;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_delete;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_gift;

	[UnityEngine.SerializeField]
	private Image _gift_icon;

	/// <summary>
	/// Not serialized; taken from the gift button in _OnAwake, so it stays null when _btn_gift is
	/// unassigned.
	/// </summary>
	private Image _gift_button_bg;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_Fight;

	/// <summary>
	/// Static, so one material serves every row instance.
	/// </summary>
	private static UnityEngine.Material _gray_scale = null;
	#endregion

	#region Friend Request
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject _goRequestFriend;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_Request_Accept;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_Request_Reject;
	#endregion

	#region Friend Recommend
	[UnityEngine.SerializeField]
	private UnityEngine.GameObject _goRecommendFriend;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_Recommend_Add;

	[UnityEngine.SerializeField]
	private fcUIButton _btn_Recommend_AddCancel;
	#endregion

	/// <summary>
	/// Key for every request this row sends; set only by SetData.
	/// </summary>
	private ulong _player_no;
	private bool _can_send_present;
	private bool _is_DoRequest;
	private bool _isSendingGift;

	/// <summary>
	/// Awake Task
	/// </summary>
	protected override void _OnAwake()
	{
		base._OnAwake();

		if (_btn_visit != null) {
			_btn_visit.onClick.AddListener(_OnHandleVisit);
		}
		if (_btn_delete != null) {
			_btn_delete.onClick.AddListener(_OnHandleDelete);
		}
		if (_btn_gift != null) {
			_btn_gift.onClick.AddListener(_Gift);
			_gift_button_bg = _btn_gift.GetComponent<Image>();
		}
		if (_btn_Fight)
		{
			_btn_Fight.onClick.AddListener(_OnHandle_Fight);
		}

		// Only the first row to wake creates the material; later rows reuse it until a destroy
		// clears it.
		if(_gray_scale == null)
		{
			var shader = fcShaderSerializable._valrelio_ui_grayscale_shader;
			_gray_scale = new UnityEngine.Material(shader);
			_gray_scale.hideFlags = UnityEngine.HideFlags.HideAndDontSave;
		}

		if (_btn_Request_Accept != null) {
			_btn_Request_Accept.onClick.AddListener(_OnHandle_RequestAccept);
		}
		if (_btn_Request_Reject != null) {
			_btn_Request_Reject.onClick.AddListener(_OnHandle_ReqeustReject);
		}
		if (_btn_Recommend_Add != null) {
			_btn_Recommend_Add.onClick.AddListener(_OnHandle_RecommendAdd);
		}
		if (_btn_Recommend_AddCancel != null) {
			_btn_Recommend_AddCancel.onClick.AddListener(_OnHandle_Recommend_AddCancel);
		}
	}
	
	/// <summary>
	/// OnDestroy Task
	/// </summary>
	protected override void _OnDestroy()
	{
		base._OnDestroy();
		// Clears the shared reference whenever any row is destroyed, so the next row to wake
		// builds a new material.
		_gray_scale = null;
	}

	public void SetData(BuddyInfo buddyInfo, fcUI_Define.UI_FriendPopup.PanelCategory type)
	{
		_current_type = type;
		SetData(buddyInfo);
	}

	public void SetData(BuddyInfo buddyInfo)
	{
		_player_no = buddyInfo._player_no;
		// A server value of 0 means a present can still be sent; any other value disables gifting.
		_can_send_present = buddyInfo._can_send_present == 0 ? true : false;
		// Reset before the mode switch because SetRequestFriend may set it, and the panel toggles
		// below depend on its final value.
		_is_DoRequest = false;
		_level.text = buddyInfo._level.ToString();
		_user_name.text = fcNetManager.ConvertString(buddyInfo._nick_name);

		string guild_name = fcNetManager.ConvertString(buddyInfo._guild_name);
		if(guild_name.Length > 0)
		{
			_guild_name.text = guild_name;
		}
		else
		{
			//Guild Info Empty
			_guild_name.text = fcSingleton<fcGameText>.Instance.GetText ("UI_Guild_Not_Join");
		}

		// Modes other than the three listed fill no mode-specific fields.
		switch (_current_type)
		{
		case fcUI_Define.UI_FriendPopup.PanelCategory.FriendList:
			SetFriendListInfo(buddyInfo);
			break;
		case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRequest:
			SetRequestFriend(buddyInfo);
			break;
		case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend:
			SetRecommendFriend(buddyInfo);
			break;
		}
		fcUIUtil.SetActive(_goFriendList, _current_type == fcUI_Define.UI_FriendPopup.PanelCategory.FriendList);
		
		// A request-mode buddy with _do_request true hides accept/reject and instead shows the
		// recommend panel below with its cancel button, because SetRequestFriend configured it
		// that way.
		fcUIUtil.SetActive(_goRequestFriend, _current_type == fcUI_Define.UI_FriendPopup.PanelCategory.FriendRequest && !_is_DoRequest);

		fcUIUtil.SetActive(_goRecommendFriend, _current_type == fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend || _is_DoRequest);
		// Dropping any pending gift flag stops a refilled row from showing an earlier row's gift
		// animation.
		_isSendingGift = false;
	}

	void SetFriendListInfo(BuddyInfo buddyInfo)
	{
		string last_connect_time = string.Empty;
		
		if(buddyInfo._is_login == 1)
		{
			last_connect_time = fcSingleton<fcGameText>.Instance.GetText("UI_FriendPopup_Online");
		}
		else
		{
			// The absolute value is read as seconds since last login and shown in the largest
			// whole unit, truncated: 90000 gives 1 day, 7200 gives 2 hours, 59 gives 0 minutes.
			long diff_tiem = System.Math.Abs(buddyInfo._recent_login_time);
			if (diff_tiem >= 86400L) {
				diff_tiem /= 86400L;
				last_connect_time = fcSingleton<fcGameText>.Instance.GetText ("UI_FriendPopup_Offline_Day");
			} else if (diff_tiem >= 3600L) {
				diff_tiem /= 3600L;
				last_connect_time = fcSingleton<fcGameText>.Instance.GetText ("UI_FriendPopup_Offline_Hour");
			}
			else {
				diff_tiem /= 60L;
				last_connect_time = fcSingleton<fcGameText>.Instance.GetText ("UI_FriendPopup_Offline_Minute");
			}
			
			// Each offline text carries a {Value} placeholder that receives the truncated count.
			last_connect_time = last_connect_time.Replace ("{Value}", diff_tiem.ToString ());
		}
		
		_last_connect_time.text = last_connect_time;
		
		// Uses the _can_send_present value that SetData set just before, so icon tint, background
		// tint and clickability always match.
		if(_can_send_present)
		{
			_gift_icon.color = UnityEngine.Color.white;
			_gift_button_bg.color = UnityEngine.Color.white;
		}
		else
		{
			_gift_icon.color =UnityEngine.Color.gray;
			_gift_button_bg.color = UnityEngine.Color.gray;
		}
		_btn_gift.interactable = _can_send_present;

	}

	void SetRequestFriend(BuddyInfo buddyInfo)
	{
		// Only in request mode does the buddy's own _do_request flag change which sub-panel
		// SetData shows.
		_is_DoRequest = buddyInfo._do_request;
		if (_is_DoRequest) {
			SetRecommendFriend (buddyInfo);
		}
	}

	void SetRecommendFriend(BuddyInfo buddyInfo)
	{
		// Exactly one of add or cancel is visible, depending on whether a request is already
		// pending.
		fcUIUtil.SetActive(_btn_Recommend_Add, !buddyInfo._do_request);
		fcUIUtil.SetActive(_btn_Recommend_AddCancel, buddyInfo._do_request);
	}

	private void _OnHandle_Fight()
	{
		// Locked content shows the unlock description from the open-content table and stops before
		// any deck check.
		bool isOpenBattle = fcSingleton<fcPlayerInfo>.Instance.IsOpenContents(CONTENT_TYPE.Buddy);
		if(!isOpenBattle)
		{
			fcOtherData.fcOpenContentsLevel openContentLevel = fcSingleton<fcDataManager>.Instance._other_data.GetOpenContentLevel(CONTENT_TYPE.Buddy);
			fcSingleton<fcUIManager>.Instance.ShowMessageBox(openContentLevel.GetDesc(), fcE_MESSAGEBOX_TYPE.OK, null);
			return;
		}

		// A failed deck check returns quietly; any message is left to CheckStageEnterDeckCount.
		if (fcSingleton<fcPlayerInfo>.Instance.CheckStageEnterDeckCount(StageType.Buddy, (int)HeroDeckType.Arena, null) == false) {
			return;
		}

		var str = fcSingleton<fcGameText>.Instance.GetText("UI_Friendly_Arena_Success");
		str = str.Replace("{Value}", _user_name.text);
		fcSingleton<fcUIManager>.Instance.ShowMessageBox (str, fcE_MESSAGEBOX_TYPE.OKCANCEL, 
			(fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
				if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					// Name and guild are read from the labels, so a buddy without a guild sends
					// the localized "not joined" text as the guild argument.
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Arena.StartBattleBuddyReq(_player_no, _user_name.text, _guild_name.text);
				}
			});
	}

	private void _OnHandleVisit()
	{
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPlayerDetailInfoReq (_player_no, 0);
	}

	private void _OnHandleDelete()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText ("UI_FriendPopup_Delete_Friend", fcE_MESSAGEBOX_TYPE.OKCANCEL,
		    (fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
				if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.DeleteBuddyReq (_player_no);
				}
			});
	}

	private void _Gift()
	{
		// Set only when a send request actually goes out; ShowSendingGiftMessage consumes it.
		_isSendingGift = _can_send_present;
		if(_can_send_present)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SendPresentBuddyReq (_player_no);
		}
		else
		{
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText ("UI_FriendPopup_Present_OneDay", fcE_MESSAGEBOX_TYPE.OK);
		}
	}

	public bool ShowSendingGiftMessage()
	{
		// Returns whether a gift was pending and clears the flag, so the floating text plays at
		// most once for each send.
		var ret = _isSendingGift;
		if (_isSendingGift) {
			fcUI_PlayerStatus.instance.ShowSimpleTextAnimation (fcSingleton<fcGameText>.Instance.GetText ("UI_FriendPopup_SendPresent"),
				25, _btn_gift.gameObject, new UnityEngine.Vector3(-20, 0, 0), UnityEngine.TextAnchor.MiddleLeft);
		}
		_isSendingGift = false;
		return ret;
	}

	/// <summary>
	/// 친구 요청 수락,거절 핸들링
	/// </summary>
	private void _OnHandle_RequestAccept()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText ("UI_FriendPopup_Accept_Friend", fcE_MESSAGEBOX_TYPE.OKCANCEL, 
		    (fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
				if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.AcceptBuddyReq (_player_no);
				}
			}
			,0f
			,fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.FRIEND_OPENPOPUP1)
		);
	}

	private void _OnHandle_ReqeustReject()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText ("UI_FriendPopup_Reject_Friend", fcE_MESSAGEBOX_TYPE.OKCANCEL, 
		    (fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
				if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.AcceptCancelBuddyReq (_player_no);
				}
			});
	}

	/// <summary>
	/// 친구 추천 리스트에서 친구 추가
	/// </summary>
	private void _OnHandle_RecommendAdd()
	{
		// Requesting yourself only shows a system message and sends nothing.
		if (fcSingleton<fcPlayerInfo>.Instance.p_player_no == _player_no) {
			fcSingleton<fcUIManager>.Instance.ShowSystemMessageBosFromGameText ("UI_FriendPopup_Do_Not_Request_Me");
		}
		else {
			fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText ("UI_FriendPopup_Do_Request_Friend", fcE_MESSAGEBOX_TYPE.OKCANCEL, 
			    (fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
					if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
					{
						fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.DoRequestBuddyReq (_player_no);
					}
				}
				,0f
				,fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.FRIEND_OPENPOPUP2)
			);
		}
	}

	/// <summary>
	/// 친구 요청 취소
	/// </summary>
	private void _OnHandle_Recommend_AddCancel()
	{
		fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText ("UI_FriendPopup_Do_Request_Friend_Cancel", fcE_MESSAGEBOX_TYPE.OKCANCEL, 
		    (fcE_MESSAGEBOX_CONFIRM_TYPE type) => {
				if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
				{
					fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.DoRequestCancelBuddyReq (_player_no);
				}
			});
	}

	public override void UpdateItem (ulong key)
	{
		// Request mode merges Request and DoRequest lists, and recommend mode merges Search and
		// Recommend, matching the entries the two-argument SetData was given for that mode.
		System.Collections.Generic.List<BuddyInfo> list = new System.Collections.Generic.List<BuddyInfo>();
		switch (_current_type)
		{
		case fcUI_Define.UI_FriendPopup.PanelCategory.FriendList:
			list.AddRange (fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList (fcE_Buddy_Type.Friend));
			break;
		case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRequest:
			list.AddRange (fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList (fcE_Buddy_Type.Request));
			list.AddRange (fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList (fcE_Buddy_Type.DoRequest));
			break;
		case fcUI_Define.UI_FriendPopup.PanelCategory.FriendRecommend:
			list.AddRange (fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList (fcE_Buddy_Type.Search));
			list.AddRange (fcSingleton<fcPlayerInfo>.Instance.p_community_info.GetBuddyInfoList (fcE_Buddy_Type.Recommend));
			break;
		}
		// Takes the first entry whose player number equals the key.
		var buddy_info = list.Find (item => item._player_no == key);
		SetData (buddy_info);
	}
}
