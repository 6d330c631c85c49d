/*
 * Owns the game-server connection and drives it once per frame. Update checks reachability, runs
 * the keep-alive and response timers, calls the client's Dispatch to turn received packets into
 * game messages, and turns any close reason into a disconnect dialog offering reconnect or logout.
 * Send holds back every request except the login ones until login is done, and can show a waiting
 * indicator for the matching reply. Packet types map to messages by asking the registered handlers
 * in order, and the class also tracks ping results per address, orders the world list, and
 * converts between strings and fixed-length char arrays.
 */
using UnityEngine;

//----------------------------------------------------
//
//
//	Implement network communication of Clients and Servers
// 
//
//----------------------------------------------------


using System;
using System.Collections.Generic;
using System.IO;


//----------------------------------------------------
//
//	NetManager
//
//----------------------------------------------------
public class fcNetManager : fcSingleton<fcNetManager>
{
	/// <summary>
	/// FindPacketMessage consults these handlers in the order AddHandler added them, and the first
	/// one that recognises a type wins.
	/// </summary>
	public static List<fcPacketHandler> m_HandlerList = new List<fcPacketHandler>(); // Receive handler list.
	/// <summary>
	/// The single connection this manager drives; fcE_NET_TYPE.Game means it never arms the
	/// 10-second load-balancer connect timeout.
	/// </summary>
	public fcNetClient _net_client = new fcNetClient(fcE_NET_TYPE.Game);
			
	public WebHandler_Auth _webHandler_Auth = new WebHandler_Auth();
	
	// Packet handler.
	public fcPacketHandler_Admin m_packetHandler_Admin = new fcPacketHandler_Admin();
	public fcPacketHandler_Auth m_packetHandler_Auth = new fcPacketHandler_Auth();		
	public fcPacketHandler_Battle m_packetHandler_Battle = new fcPacketHandler_Battle();
	public fcPacketHandler_Arena m_packetHandler_Arena = new fcPacketHandler_Arena();
    public fcPacketHandler_HeroDefense m_packetHandler_HeroDefense = new fcPacketHandler_HeroDefense();
	public fcPacketHandler_Hero m_packetHandler_Hero = new fcPacketHandler_Hero();
	public fcPacketHandler_System m_packetHandler_System = new fcPacketHandler_System();
	public fcPacketHandler_Item m_packetHandler_Item = new fcPacketHandler_Item();
	public fcPacketHandler_Purchase m_packetHandler_Purchase = new fcPacketHandler_Purchase();
	public fcPacketHandler_Company m_packetHanlder_Company = new fcPacketHandler_Company();
	public fcPacketHandler_WorldBoss m_packetHandler_WorldBoss = new fcPacketHandler_WorldBoss();
	public fcPacketHandler_Equipment m_packetHandler_Equipment = new fcPacketHandler_Equipment();
	public fcPacketHandler_Outpost m_packetHandler_Outpost = new fcPacketHandler_Outpost();
    public fcPacketHandler_Quest m_packetHandler_Quest = new fcPacketHandler_Quest();
    public fcPacketHandler_Community m_packetHandler_Community = new fcPacketHandler_Community();
    public fcPacketHandler_Adventure m_packetHandler_Adventure = new fcPacketHandler_Adventure();
    public fcPacketHandler_RegionReward m_packetHandler_RegionReward= new fcPacketHandler_RegionReward();
	public fcPacketHandler_RegionBoss m_packetHandler_RegionBoss= new fcPacketHandler_RegionBoss();
	public fcPacketHandler_Guild m_packetHandler_Guild = new fcPacketHandler_Guild();
	public fcPacketHandler_Event m_packetHandler_Event = new fcPacketHandler_Event();
	public fcPacketHandler_RankingBoard m_packetHandler_ranking_board = new fcPacketHandler_RankingBoard();
	public fcPacketHandler_LoadBalancer m_packetHandler_LoadBalancer = new fcPacketHandler_LoadBalancer();
    public fcPacketHandler_GuildBattle m_packetHandler_GuildBattle = new fcPacketHandler_GuildBattle();

    private List<WebApiPacket_WorldList.WorldInfo> _server_list = new List<WebApiPacket_WorldList.WorldInfo>();

    /// <summary>
    /// Response timer armed by SetCheckSendTime: while _is_check_send_time is set, Update counts
    /// this down from 5 seconds on frames where nothing was dispatched and closes with
    /// CheckSendTimeOut at zero.
    /// </summary>
    private float _check_send_time;
    private bool _is_check_send_time;

    /// <summary>
    /// Written from socket threads under _error_lock and flushed to the log by Update.
    /// </summary>
    public List<string> _error_list = new List<string>();
    public object _error_lock = new object();

    /// <summary>
    /// Per-address ping state, keyed by the address string given to AddPingInfo.
    /// </summary>
    private Dictionary<string, fcPingInfo> m_ping_list = new Dictionary<string, fcPingInfo>();

	public fcE_NetCloseReason p_netCloseReason { get { return _net_client.netCloseReason; } }

    /// <summary>
    /// Last reachability seen; its default is NotReachable, so Update adopts the current value
    /// instead of treating the first check as a change.
    /// </summary>
    private NetworkReachability _network_connect_type;
    /// <summary>
    /// _send_keep_alive_time counts toward the 30-second send and _send_keep_alive_time2 toward the
    /// 3-second send; _is_send_keep_alive is true while a keep-alive is waiting for any packet
    /// back.
    /// </summary>
    private float _send_keep_alive_time;
    private float _send_keep_alive_time2;
    private bool _is_send_keep_alive;
    /// <summary>
    /// Seconds spent waiting for a reply; reaching 15 closes the connection.
    /// </summary>
    private float _receive_keep_alive_time;
    public System.DateTime _pingTime;
    /// <summary>
    /// Counts battle-scene disconnects with no connected frame between them; the first two
    /// reconnect without a dialog.
    /// </summary>
    private int _battle_reconnect_time=0;

    public fcNetManager()
	{

	}

    /// <summary>
    /// Creates the entry on first use, and starts a Unity Ping only when none is running for that
    /// address, posting an alnoDex_Check_Server_Ping message that carries the Ping object.
    /// </summary>
    public void AddPingInfo(string ip)
    {
        fcPingInfo ping_info = null;
        if (!m_ping_list.TryGetValue(ip, out ping_info))
        {
            ping_info = new fcPingInfo();
            m_ping_list.Add(ip, ping_info);
        }

        if (ping_info._ping_info == null)
        {
            ping_info._ping_info = new Ping(ip);
                
            alnoDex_Check_Server_Ping gm_ping = new alnoDex_Check_Server_Ping(ping_info._ping_info);
            fcGameMessageManager.Instance.AddMessage(gm_ping);
        }
    }

    /// <summary>
    /// Stops the running ping and forgets the measured value, so GetPingInfo returns -1 afterwards.
    /// </summary>
    public void DeletePingInfo(string ip)
    {
        fcPingInfo ping_info = null;
        if (m_ping_list.TryGetValue(ip, out ping_info))
        {
            ping_info.Reset();
        }
    }

    public void SetPingInfo(string ip, int value)
    {
        fcPingInfo ping_info = null;
        if (m_ping_list.TryGetValue(ip, out ping_info))
        {
            ping_info._ping_value = value;
        }
    }

    /// <summary>
    /// Once a result is stored, each entry waits 30 seconds, then Reset destroys the Ping but keeps
    /// the value, so the next AddPingInfo for that address starts a fresh measurement. Entries
    /// still waiting for their first result are not counted down.
    /// </summary>
    public void UpdatePingInfo()
    {
        foreach (fcPingInfo ping_info in m_ping_list.Values)
        {
            if (ping_info._ping_info != null && ping_info._ping_value > -1)
            {
                if (ping_info._update_ping_time > 0f)
                {
                    ping_info._update_ping_time -= UnityEngine.Time.deltaTime;
                    if (ping_info._update_ping_time <= 0f)
                    {
                        ping_info.Reset(ping_info._ping_value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns -1 for an unknown address or one with no result yet.
    /// </summary>
    public int GetPingInfo(string ip)
    {
        fcPingInfo ping_info = null;
        if (m_ping_list.TryGetValue(ip, out ping_info))
        {
            return ping_info._ping_value;
        }
        return -1;
    }

    /// <summary>
    /// The client's Dispatch calls this whenever packets arrive: it ends the wait for a keep-alive
    /// reply and restarts the 3-second count to the next keep-alive.
    /// </summary>
    public void ResetReceiveKeepAliveTime()
    {
        _is_send_keep_alive = false;
        _receive_keep_alive_time = 0f;
        _send_keep_alive_time2 = 0f;
    }

    //static function
	public static void AddHandler(fcPacketHandler handler)
	{
		m_HandlerList.Add(handler);
	}

	/// <summary>
	/// Returns null when no handler knows the type; otherwise the message is stamped with the type
	/// it was found for.
	/// </summary>
	public static fcGameMessage FindPacketMessage(fcPacketType eType)
	{
		fcGameMessage msg = null;
		foreach (fcPacketHandler handler in m_HandlerList)
		{
			msg = handler.FindPacketMessage(eType);
			if (msg != null)
			{
				msg.p_PacketType = eType;
				return msg;
			}
		}
		return msg;
	}

	/// <summary>
	/// XORs each character with 18 into strText. The text is padded with '\0' to iLenth + 1 so
	/// short input still fills iLenth slots: for "ab" and iLenth 4 the result holds 'a'^18, 'b'^18
	/// and two padding characters of value 18. Longer text is cut at iLenth, and strText.Length
	/// also bounds the loop.
	/// </summary>
	public static void EncodeString(ref char[] strText, string text, int iLenth)
	{
		char[] chars = text.PadRight(iLenth + 1, '\0').ToCharArray();
		for (int i = 0; i < iLenth && i < strText.Length; i++)
		{
			strText[i] = (char)(chars[i] ^ 18);
		}
	}

	/// <summary>
	/// Unlike the string overload, this has no padding and no length guard, so both arrays need at
	/// least iLenth elements.
	/// </summary>
	public static void EncodeString(ref char[] strText, char[] text, int iLenth)
	{
		for (int i = 0; i < iLenth; i++)
		{
			strText[i] = (char)(text[i] ^ 18);
		}
	}

	/// <summary>
	/// Copies text into strText and fills the remainder up to iLenth with '\0'; strText needs at
	/// least iLenth elements.
	/// </summary>
	public static void ConvertString(ref char[] strText, string text, int iLenth)
	{
		char[] chars = text.PadRight(iLenth + 1, '\0').ToCharArray();
		for (int i = 0; i < iLenth; i++)
		{
			strText[i] = chars[i];
		}
	}

	/// <summary>
	/// Reads up to the first '\0': "ab\0c" gives "ab", an array with no '\0' gives the whole text,
	/// and a leading '\0' gives an empty string.
	/// </summary>
	public static string ConvertString(char[] strString)
	{
		string str = new string(strString);
		int index = str.IndexOf('\0');
		if (index < 0)
		{
			return str;
		}
		if (index > 0)
		{
			return str.Substring(0, str.IndexOf('\0'));
		}
		return string.Empty;
	}
	
	//----------------------------------------------------
	//	Login and Server connection
	//----------------------------------------------------
	public bool Connect(string strIP, int iPort, bool isConnectGameServer)
	{
		if(!_net_client.Open(strIP, iPort, isConnectGameServer))
		{
			_net_client.NetClose(fcE_NetCloseReason.NetOpenFailed);
			return false;
		}
		
		return true;
	}

    /// <summary>
    /// Runs once per frame on the main thread. The connection checks run only while connected;
    /// dispatch, the response timer and error handling run every frame.
    /// </summary>
    public void Update()
	{
        if (_net_client.isConnected == true)
        {
            // A change away from any reachable state, such as Wi-Fi to mobile data, closes the
            // connection; a change out of NotReachable is only recorded.
            if (_network_connect_type != Application.internetReachability)
            {
                if (_network_connect_type != NetworkReachability.NotReachable)
                {
                    _net_client.NetClose(fcE_NetCloseReason.ReachabilityIncorrect);
                    return;
                }

                _network_connect_type = Application.internetReachability;
            }

            // The 15-second reply check is paused during loading and on the login scene.
            if (_is_send_keep_alive)
            {
                if (fcUI_LoadingSceneManager.instance.p_state == fcUI_LoadingSceneManager.State.None &&
                    fcGameManager.Instance.p_eCurrentGameSceneType != fcE_GAME_SCENE_TYPE.LoginScene)
                {
                    _receive_keep_alive_time += fcGlobalObject.p_GlobalObject.p_delta_time;
                    if (_receive_keep_alive_time >= 15f)
                    {
                        _net_client.NetClose(fcE_NetCloseReason.CheckReceiveKeepAlive);
                    }
                }
            }

            // Sends a keep-alive after 30 seconds without one, even if the last is still
            // unanswered. Once a reply clears _is_send_keep_alive, the 3-second timer below sends
            // the next one, so while replies keep coming a keep-alive goes out about 3 seconds
            // after each reply.
            _send_keep_alive_time += fcGlobalObject.p_GlobalObject.p_delta_time;
            if (_send_keep_alive_time >= 30f)
            {
                _send_keep_alive_time = 0f;
                _send_keep_alive_time2 = 0f;

                fcNetManager.Instance.m_packetHandler_Auth.Packet_KeepAliveReq();

                _receive_keep_alive_time = 0f;
                _is_send_keep_alive = true;
            }

            if (_is_send_keep_alive == false)
            {
                _send_keep_alive_time2 += fcGlobalObject.p_GlobalObject.p_delta_time;
                if (_send_keep_alive_time2 >= 3f)
                {
                    _send_keep_alive_time = 0f;
                    _send_keep_alive_time2 = 0f;

                    fcNetManager.Instance.m_packetHandler_Auth.Packet_KeepAliveReq();

                    _receive_keep_alive_time = 0f;
                    _is_send_keep_alive = true;
                }
            }

            // Any frame spent connected resets the battle reconnect count.
            if (_battle_reconnect_time > 0)
            {
                _battle_reconnect_time = 0;
            }
        }

		// A true result, meaning packets were handled or there is no socket, ends the response
		// wait below.
		bool isDispatched = _net_client.Dispatch();
		
		if(_is_check_send_time == true)
		{
			if (isDispatched == true)
			{
        		_is_check_send_time = false;
			}
			else
			{
        		// Counts down only on frames where Dispatch returned false, so the 5 seconds run
        		// out only if no packet at all arrives.
        		_check_send_time -= UnityEngine.Time.deltaTime;

        		if(_check_send_time <= 0f)
				{
        			NetClose(fcE_NetCloseReason.CheckSendTimeOut);
				}
			}
		}

		// Handles any close reason left by the client, then writes and clears the error lines
		// queued from socket threads.
		this._CheckNetError();
        if (_error_list.Count > 0)
        {
            lock (_error_lock)
            {
                for (int i = 0; i < _error_list.Count; i++)
                {
                    fcUtility.Log("[File Data] error = " + _error_list[i]);
                }
                _error_list.Clear();
            }
        }
	}
	
	/// <summary>
	/// Stops the response timer; NetClose calls it so a deliberate close does not also raise
	/// CheckSendTimeOut.
	/// </summary>
	public void ResetCheckSendTime()
	{
		_is_check_send_time = false;
        _check_send_time = 0f;
	}
	
	public void NetClose(fcE_NetCloseReason reason = fcE_NetCloseReason.None)
	{
        ResetCheckSendTime();
		_net_client.NetClose(reason);
	}

	public bool IsConnected()
	{
		return _net_client.isConnected;
	}


	//----------------------------------------------------
	//	Data send and receive processing
	//----------------------------------------------------
	// Send data to server.
	public void Send(fcPacketBase_Req req, bool indicator = false, float update_time=10f)
	{
		// Until the login step reaches Done, only the login, check-login and gameplay requests go
		// out; any other request is dropped silently, with no waiting indicator or timer.
		switch (fcGameManager.loginStep)
		{
		case fcGameManager.LoginStep.Done:
			break;
		default:
			if (req.type != fcPacketType.Packet_LoginReq &&
				req.type != fcPacketType.Packet_GetGameplayReq &&
				req.type != fcPacketType.Packet_CheckLoginReq)
			{ // Can not send packet except login.
				return;
			}
			break;
		}
		Debug.Log("send " + req.type);


		// With indicator set, the reply type is derived from the request name by replacing its
		// last "Req" with "Ack": Packet_LoginReq gives Packet_LoginAck. A name without "Req"
		// returns early, so the request is not sent at all.
		if (indicator == true)
		{
			string strName = req.type.ToString();
			int index = strName.LastIndexOf("Req");
			if (index == -1)
			{
				// Failure due to request character name.
				return;
			}
			
			// Create Ack.
			string requestName = strName.Substring(0, index);
			fcPacketType type = fcPacketType.Packet_None;
			try
			{
				type = (fcPacketType)Enum.Parse(typeof(fcPacketType), requestName + "Ack");
			}
			catch
			{
				// Enum.Parse throws when no such Ack exists. These requests are answered by a
				// differently named Ack, and any other request leaves type at Packet_None.
				switch (req.type)
				{
                case fcPacketType.Packet_ConsumeGooglePlayCashShopReq:
                case fcPacketType.Packet_ConsumeAppStoreCashShopReq:
                case fcPacketType.Packet_ConsumeFacebookCashShopReq:
                    {
                        type = fcPacketType.Packet_ConsumeCashShopAck;
                        break;
                    }
                case fcPacketType.Packet_ReceiveHeroStoryRewardReq:
			    {
			        type = fcPacketType.Packet_UpdateHeroStoryAck;
                    break;
			    }
				case fcPacketType.Packet_GetArenaPointRewardReq:
				{
					type = fcPacketType.Packet_SetArenaPointAck;
					break;
			    }
                case fcPacketType.Packet_ResetShopJewelTotalInfoReq:
                {
                    type = fcPacketType.Packet_GetShopJewelTotalInfoAck;
                    break;
                }
				}
			}
			
			if (type != fcPacketType.Packet_None)
			{ // If failed to find Ack, do not show waiting.
				// Start waiting.
				fcUI_WaitingMessageManager.instance.Show(type, update_time);
				
				// The waiting UI gets update_time, 10 seconds by default, while the response timer
				// armed here closes the connection after 5 seconds without any packet.
				this.SetCheckSendTime();
			}
		}

		// The array from PacketToByte goes to fcNetClient, which writes the length and key into
		// its header before sending.
		_net_client.Send(req.PacketToByte());
	}

    /// <summary>
    /// Arms the 5-second response timer. It does nothing when not connected, so a request sent
    /// before the connect finishes starts no timeout.
    /// </summary>
    public void SetCheckSendTime()
    {
        if (_net_client.isConnected == true)
        {
            _is_check_send_time = true;
            _check_send_time = 5f;
        }
    }
	
	// Network error check.
	private void _CheckNetError()
	{
		// Clearing the client's reason at once means each close is handled only once, even though
		// the dialog stays open afterwards. Keep-alive timers restart from zero, and the current
		// reachability becomes the new baseline for Update.
		if (_net_client.netCloseReason != fcE_NetCloseReason.None)
		{
            _send_keep_alive_time = 0f;
            _send_keep_alive_time2 = 0f;
            ResetReceiveKeepAliveTime();

            fcE_NetCloseReason reason = _net_client.netCloseReason;
			_net_client.netCloseReason = fcE_NetCloseReason.None;

            _network_connect_type = Application.internetReachability;

            // Pending game messages and the waiting indicator are dropped, since their replies
            // will not arrive on this connection.
            fcGameMessageManager.Instance.Clear();
            fcUI_WaitingMessageManager.instance.Close();

            // In battle, the first two consecutive disconnects reconnect at once through the load
            // balancer without a dialog; the third is shown like any other.
            if (fcGameManager.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
			{
                _battle_reconnect_time++;
                if (_battle_reconnect_time <= 2)
                {
                    fcPlayerInfo.Instance.Clear();
                    fcGameManager.loginStep = fcGameManager.LoginStep.ConnectLoadBalancer;
                    return;
                }
            }

            // Only a failed connect gets the not-connected text; every other reason uses the
            // disconnected text, and {Value} is replaced with the reason's number.
            if (reason == fcE_NetCloseReason.SocketEndConnectException)
            {
                fcGameText.SetText("GT_NetError_NotConnect");
            }
            else
            {
                fcGameText.SetText("GT_NetError_DisConnect");
            }

            fcE_MESSAGEBOX_TYPE messageBoxType = fcE_MESSAGEBOX_TYPE.OK;

            fcGameText.Replace("{Value}", ((int)reason).ToString());

            // Login, main, battle and story scenes offer reconnect with OK and Cancel; any other
            // scene gets only OK, which leads to logout.
            switch (fcGameManager.Instance.p_eCurrentGameSceneType)
            {
                case fcE_GAME_SCENE_TYPE.LoginScene:
                    fcGameText.Append(fcGameText.Instance.GetText("GT_NetError_ReConnect", true));
                    messageBoxType = fcE_MESSAGEBOX_TYPE.OKCANCEL;
                    break;
                case (fcE_GAME_SCENE_TYPE.MainScene):
                case (fcE_GAME_SCENE_TYPE.BattleScene):
                case (fcE_GAME_SCENE_TYPE.StoryScene):
                {
                    fcGameText.Append(fcGameText.Instance.GetText("GT_NetError_ReConnect", true));
                    messageBoxType = fcE_MESSAGEBOX_TYPE.OKCANCEL;
                }
                break;
            }

            // OK on a reconnect dialog clears the player data and restarts login at the load
            // balancer; OK on a plain dialog clears the data and logs out; Cancel logs out without
            // clearing here.
            fcUIManager.Instance.ShowSystemMessageBox(fcGameText.p_temp_text, messageBoxType, (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
			{
                if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                {
                    fcPlayerInfo.Instance.Clear();

                    if (messageBoxType == fcE_MESSAGEBOX_TYPE.OKCANCEL)
                    {
                        fcGameManager.loginStep = fcGameManager.LoginStep.ConnectLoadBalancer;
                    }
                    else
                    {
                        fcGameManager.Instance.LogOut(false);
                    }
                }
                else
                {
                    fcGameManager.Instance.LogOut(false);
                }
            }, 0f);
		}
	}
	
	/// <summary>
	/// Returns a new list without Hidden worlds, in the order SetServerList left them.
	/// </summary>
	public List<WebApiPacket_WorldList.WorldInfo> GetServerList()
	{
		return _server_list.FindAll((WebApiPacket_WorldList.WorldInfo item) => 
                                                    {
														    return item._status != WebApiPacket_WorldList.Status.Hidden;
												        });
	}
    
    public void SetServerList(List<WebApiPacket_WorldList.WorldInfo> world_list)
    {
        _server_list.Clear();
        _server_list.AddRange(world_list);

		// Order is the last played world first, then recommended, then new, then the rest by
		// ascending _no. With worlds 1 (new), 2 (recommended) and 3 (neither), and last world 3,
		// the result is 3, 2, 1.
		_server_list.Sort((WebApiPacket_WorldList.WorldInfo x, WebApiPacket_WorldList.WorldInfo y) =>
		                  {
                              int value = x._no.CompareTo(y._no);
                              if (value == 0)
                              {
                                  return value;
                              }

                              if (x._no == fcPlayerInfo.Instance.p_game_server_info.p_last_world_no)
                              {
                                  return -1;
                              }
                              if (y._no == fcPlayerInfo.Instance.p_game_server_info.p_last_world_no)
                              {
                                  return 1;
                              }

                              if (x._status == WebApiPacket_WorldList.Status.Recommend && y._status != WebApiPacket_WorldList.Status.Recommend)
                              {
                                  return -1;
                              }
                              if (y._status == WebApiPacket_WorldList.Status.Recommend && x._status != WebApiPacket_WorldList.Status.Recommend)
                              {
                                  return 1;
                              }

                              if (x._status == WebApiPacket_WorldList.Status.New && y._status != WebApiPacket_WorldList.Status.New)
                              {
                                  return -1;
                              }
                              if (y._status == WebApiPacket_WorldList.Status.New && x._status != WebApiPacket_WorldList.Status.New)
                              {
                                  return 1;
                              }

                              return value;
						      }
		                );
    }

	/// <summary>
	/// Ping state for one address: the running Ping, the last result or -1, and a 30-second
	/// countdown used by UpdatePingInfo.
	/// </summary>
	public class fcPingInfo
	{
		public Ping _ping_info;
		public int _ping_value = -1;

        public float _update_ping_time = fcPingInfo.UPDATE_TIME;
        public const float UPDATE_TIME = 30f;
        /// <summary>
        /// Destroys the current Ping and restarts the countdown. The default -1 forgets the result,
        /// while UpdatePingInfo passes the old value to keep it. A Ping must be running when this
        /// is called.
        /// </summary>
        public void Reset(int value = -1)
        {
            _ping_info.DestroyPing();
            _ping_info = null;

            _ping_value = value;
            _update_ping_time = fcPingInfo.UPDATE_TIME;
        }
	}
}

/// <summary>
/// Lets a request be sent with req.Send(...), forwarding to the singleton manager's Send with the
/// same arguments.
/// </summary>
public static class fcNetManagerExtend
{
	public static void Send(this fcPacketBase_Req req, bool indicator = false, float update_time = 10f)
	{
		fcNetManager.Instance.Send(req, indicator, update_time);
	}
}
