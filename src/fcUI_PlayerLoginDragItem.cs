/*
 * Displays one login-player row in the selection list. SetData stores the player record and writes
 * a "Lv.{level} {nickname}" label. It also checks the row's toggle when the record's player number
 * matches the currently selected one. IsOn and SetToggleGroup let the owning scroll list group the
 * rows and read back which one is checked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_PlayerLoginDragItem : MonoBehaviour
{
    [SerializeField]
    Text _player_name = null;
    [SerializeField]
    fcUIToggle _select_toggle = null;

    LoginPlayerInfo _login_player_info = null;


    #region << Property >>

    public LoginPlayerInfo p_login_player_info
    { get { return _login_player_info; } }

    #endregion


    #region << Public Methods >>

    public void SetData(LoginPlayerInfo player_info)
    {
        _login_player_info = player_info;
        if (_player_name != null)
        {
            // A converted nickname that is exactly 20 characters long is shown as "-----" instead
            // of the name.
            string _nick_name = fcNetManager.ConvertString(_login_player_info._nick_name);
            _player_name.text = string.Format("Lv.{0} {1}", _login_player_info._level.ToString(), _nick_name.Length == 20 ? "-----" : _nick_name);
        }

        // SetData only ever turns the toggle on; a row that doesn't match keeps whatever state the
        // instance already had.
        if (_select_toggle != null && fcSingleton<fcPlayerInfo>.Instance.p_game_server_info._select_player_no == _login_player_info._player_no)
        {
            _select_toggle.isOn = true;
        }
    }

    public bool IsOn()
    {
        if (_select_toggle == null)
            return false;

        return _select_toggle.isOn;
    }

    public void SetToggleGroup(ToggleGroup toggle_group)
    {
        if (_select_toggle == null)
            return;

        _select_toggle.group = toggle_group;
    }

    #endregion
}
