/*
 * Holds the connection and login state for the game server: the load balancer address, port (10001
 * unless overwritten) and world number to check, the access key, the game server IP and port, the
 * play number, the last world number and the selected player number. Most fields are plain get/set
 * properties with no checks, so any caller can overwrite them at any time. The Kakao API server
 * flag is read through p_Use_kakao_api_server and written through SetUseKakaoApi_Server, though
 * the field itself is also public.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 서버 정보
/// </summary>

public class fcGameServerInfo
{
    #region ==== Public Var ==== 
    public ulong _select_player_no = 0;
    #endregion ==== Public Var ==== 

    #region ==== Inner Var ====
    string _load_balancer_address = string.Empty;
    int _load_balancer_port = 10001;
    int _load_balancer_check_world_no = 0;

    // accessKey
    string _accessKey = string.Empty;

    // gameServerIp
    string _gameServerIp = string.Empty;

    // gameServerPort
    ushort _gameServerPort = 0;

    // gamePlayNo
    ushort _gamePlayNo = 0;

    int _last_world_no = 0;

    /// <summary>
    /// Starts as the local time at which this instance was constructed, not a time taken from the
    /// server.
    /// </summary>
    System.DateTime _login_dbTime = DateTime.Now;
    long _login_time = 0;
    public List<LoginPlayerInfo> _lstLoginPlayerInfo = new List<LoginPlayerInfo>();
    public bool _use_kakao_api_server = false;
    fcSimpleTimer _login_gapTimeer = new fcSimpleTimer();
    #endregion ==== Inner Var ====

    #region ==== Public ====




    #endregion ==== Public ====

    #region == Properties ==

    public string p_load_balancer_address { get { return _load_balancer_address; } set { _load_balancer_address = value; } }
    public int p_load_balancer_port { get { return _load_balancer_port; } set { _load_balancer_port = value; } }
    public int p_load_balancer_check_world_no { get { return _load_balancer_check_world_no; } set { _load_balancer_check_world_no = value; } }

    public string accessKey { get { return _accessKey; } set { _accessKey = value; } }
    public string gameServerIp { get { return _gameServerIp; } set { _gameServerIp = value; } }
    public ushort gameServerPort { get { return _gameServerPort; } set { _gameServerPort = value; } }
    public ushort gamePlayNo { get { return _gamePlayNo; } set { _gamePlayNo = value; } }
    public int p_last_world_no { get { return _last_world_no; } set { _last_world_no = value; } }
    public bool p_Use_kakao_api_server { get { return _use_kakao_api_server; } }
    public void SetUseKakaoApi_Server( bool usekakao )
    {
        _use_kakao_api_server = usekakao;
    }
    #endregion
}
