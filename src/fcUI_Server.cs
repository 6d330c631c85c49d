/*
 * Drives the login panel in one of two states taken from the open parameter: picking a world
 * server or picking a player. _ChangeState hides both sections, fills the label for the current
 * state, and shows that state's section only when the fill method returns true. A Refresh message
 * from the selection popups refills the current state's label without changing which section is
 * visible. The start button reads the chosen world or player from the shared server info and
 * advances fcGameManager.loginStep. The select buttons open the matching popup, which writes the
 * choice back to the server info.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_Server : fcUIBase
{
    public enum fcE_State_Type
    {
        SelectServer,
        SelectPlayer
    }

    public enum fcE_Sub_Type
    {
        Refresh = 0,
    }


    #region << Variables >>

    [SerializeField]
    Text _start_text = null;
    [SerializeField]
    fcUIButton _btn_start = null;

    [SerializeField]
    Text _server_text = null;
    [SerializeField]
    fcUIButton _btn_select = null;
    [SerializeField]
    GameObject _server_object = null;

    [SerializeField]
    Text _player_text = null;
    [SerializeField]
    fcUIButton _btn_select_player = null;
    [SerializeField]
    GameObject _player_object = null;

    /// <summary>
    /// Realtime seconds of the last world-list request. It starts at 0, so a click at 4 s after
    /// startup opens the popup, while a click at 12 s sends a request.
    /// </summary>
    float _refresh_list_time = 0.0f;
    /// <summary>
    /// Set only by _ChangeState; it decides which fill method Refresh runs and which branch the
    /// start button takes.
    /// </summary>
    fcE_State_Type _state;

    #endregion


    #region << Property >>

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Panel_Login_Server;  }
    }

    #endregion


    #region << Override Methods >>

    protected override void _OnAwake()
    {
        //버튼/이벤트 세팅
        if (_start_text != null)
        {
            _start_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Server_Start_Text");
        }
        if (_server_text != null)
        {
            _server_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Server_Select_Please");
        }
        if (_btn_select != null)
        {
            fcUIUtil.SetGameTextToChild(_btn_select.gameObject, "Text", "UI_Server_Select_Button");
            _btn_select.onClick.AddListener(_OnShowServerList);
        }
        _btn_start.onClick.AddListener(_OnStartGame);
        _btn_start.p_inputSkipInterval = 5.0f;

        if (_player_text != null)
        {
            _player_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Server_Select_Please_Player");
        }
        if (_btn_select_player != null)
        {
            fcUIUtil.SetGameTextToChild(_btn_select_player.gameObject, "Text", "UI_Server_Select_Player");
            _btn_select_player.onClick.AddListener(_OnShowPlayerList);
        }

        // Both sections start hidden; _ChangeState then shows at most one of them.
        if (_server_object != null)
            _server_object.SetActive(false);
        if (_player_object != null)
            _player_object.SetActive(false);
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        // param must be a boxed fcE_State_Type; the unboxing cast throws for null or any other
        // type.
        fcE_State_Type state = (fcE_State_Type)param;
        _ChangeState(state);
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;

        switch (sub_type)
        {
            case fcE_Sub_Type.Refresh:
            {
                switch (_state)
                {
                    case fcE_State_Type.SelectServer:
                        _SetSelectServerInfo();
                        break;
                    case fcE_State_Type.SelectPlayer:
                        _SetSelectPlayerInfo();
                        break;
                }
                break;
            }
        }
    }

    #endregion


    #region << Private Methods >>

    void _ChangeState( fcE_State_Type state)
    {
        _state = state;

        if (_server_object != null)
            _server_object.SetActive(false);
        if (_player_object != null)
            _player_object.SetActive(false);

        switch (_state)
        {
            case fcE_State_Type.SelectServer:
                // With a single world, _SetSelectServerInfo returns false, so this section stays
                // hidden even though the start button has already been triggered.
                if (_SetSelectServerInfo())
                {
                    if (_server_object != null)
                        _server_object.SetActive(true);
                }
                break;
            case fcE_State_Type.SelectPlayer:
                if (_SetSelectPlayerInfo())
                {
                    if (_player_object != null)
                        _player_object.SetActive(true);
                }
                break;
        }
    }

    bool _SetSelectServerInfo()
    {
        List<WebApiPacket_WorldList.WorldInfo> _lstServer = fcSingleton<fcNetManager>.Instance.GetServerList();
        // An empty list shows the maintenance message and returns false, leaving the server
        // section hidden.
        if (_lstServer.Count == 0)
        {
            fcSingleton<fcGameManager>.Instance.ShowMaintenanceMessage();
            return false;
        }

        bool bOpenServerSelectMessage = false;
        WebApiPacket_WorldList.WorldInfo _select_world = null;
        // With exactly one world, that world is stored as the last world and the start button's
        // click is invoked at once. Because _state is already SelectServer, _OnStartGame finds it.
        // For example, a list holding only world 7 sets p_last_world_no to 7 and moves loginStep
        // to ConnectLoadBalancer.
        if (_lstServer.Count == 1)
        {
            _select_world = _lstServer[0];

            fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no = _select_world._no;
            _btn_start.onClick.Invoke();
        }
        else
        {
            // A positive last world number preselects the matching entry. A value of 0 or less, or
            // a number not in the list, leaves _select_world null, and the server list popup opens
            // below. This branch always returns true.
            if (fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no > 0)
            {
                _select_world = _lstServer.Find(item => item._no == fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no);
            }
            bOpenServerSelectMessage = true;
        }

        if (_select_world == null)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Login_ServerList, null, fcE_Canvas_SortOrder.Popup);
        }
        else
        {
            // The label falls back to the world number when the "World_Name_<no>" text comes back
            // empty; for example, world 12 with no text shows "12".
            string _world_name = fcSingleton<fcGameText>.Instance.GetText("World_Name_" + _select_world._no.ToString(), false);
            if (_world_name.Length > 0)
            {
                _server_text.text = _world_name;
            }
            else
            {
                _server_text.text = _select_world._no.ToString();
            }
        }

        return bOpenServerSelectMessage;
    }

    void _OnShowServerList()
    {
        // Throttles requests. A click more than 10 seconds after the previous request asks for a
        // fresh world list, while clicks inside that window open the popup on the current list.
        // For example, with a request at 30 s, a click at 35 s opens the popup and a click at 41 s
        // requests again.
        if (Time.realtimeSinceStartup - _refresh_list_time > 10.0f)
        {
            _refresh_list_time = Time.realtimeSinceStartup;
            fcSingleton<fcNetManager>.Instance._webHandler_Auth.WebPacket_WorldList();
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Login_ServerList, null, fcE_Canvas_SortOrder.Popup);
        }
    }

    void _OnStartGame()
    {
        switch(_state)
        {
            case fcE_State_Type.SelectServer:
                {
                    List<WebApiPacket_WorldList.WorldInfo> _lstServer = fcSingleton<fcNetManager>.Instance.GetServerList();
                    // Starting relies on p_last_world_no; if no world in the current list has that
                    // number, the click does nothing.
                    WebApiPacket_WorldList.WorldInfo _select_world = _lstServer.Find(item => item._no == fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no);
                    if (_select_world == null)
                        return;

                    // The chosen world's address, port and number are copied into the server info
                    // before loginStep changes.
                    fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_load_balancer_address = _select_world._address;
                    fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_load_balancer_port = _select_world._port;
                    fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_load_balancer_check_world_no = _select_world._no;

                    fcGameManager.loginStep = fcGameManager.LoginStep.ConnectLoadBalancer;
                }
                break;
            case fcE_State_Type.SelectPlayer:
                {
                    // In player state, start proceeds only when _select_player_no matches a login
                    // player in the list.
                    LoginPlayerInfo login_player = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Find(item => item._player_no == fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no);
                    if (login_player == null)
                        return;

                    fcGameManager.loginStep = fcGameManager.LoginStep.GetGameplay;
                }
                break;
        }
    }

    bool _SetSelectPlayerInfo()
    {
        LoginPlayerInfo login_player = fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._lstLoginPlayerInfo.Find(item => item._player_no == fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no);
        // With no matching player, the label is reset to the prompt key and the player popup
        // opens. Otherwise the label uses the same level and nickname format, including the
        // 20-character "-----" rule, as the list rows.
        if( login_player == null)
        {
            //select player UI open
            fcUI_TextExtend.SetTextKey(_player_text, "UI_Server_Select_Please_Player");
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Player_Login_Select, null, fcE_Canvas_SortOrder.Popup);
        }
        else
        {
            string _nick_name = fcNetManager.ConvertString(login_player._nick_name);
            _player_text.text = string.Format("Lv.{0} {1}", login_player._level.ToString(), _nick_name.Length == 20 ? "-----" : _nick_name);
        }

        // The result is true in both branches, so the player section is always shown in this
        // state.
        return true;
    }

    void _OnShowPlayerList()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Player_Login_Select, null, fcE_Canvas_SortOrder.Popup);
    }

    #endregion
}
