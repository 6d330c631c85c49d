/*
 * Runs the server-selection popup. Opening it, or a Refresh message, rebuilds the world list. OK
 * stores the checked world's number as the last world, tells the login server panel to refresh so
 * it relabels the server, and closes the popup. Clicking the cover background, if present, only
 * deactivates the popup and leaves the selection unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ServerSelect : fcUIBase
{
    public enum fcE_Sub_Type
    {
        Refresh = 0,
    }


    #region << Variables >>

    [SerializeField]
    Text _title = null;
    [SerializeField]
    fcUIButton _btn_ok = null;
    [SerializeField]
    Text _btn_ok_text = null;

    [SerializeField]
    fcUI_ServerScrollRect _server_scroll_rect = null;

    #endregion


    #region << Property >>

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Login_ServerList; }
    }

    #endregion


    #region << Override Methods >>

    protected override void _OnAwake()
    {
        //버튼/이벤트 세팅
        if (_title != null)
        {
            _title.text = fcSingleton<fcGameText>.Instance.GetText("UI_Server_Select_Title");
        }
        if(_btn_ok_text != null)
        {
            _btn_ok_text.text = fcSingleton<fcGameText>.Instance.GetText("GT_OK");
        }

        fcUIButton _cover_background = null;
        fcUIUtil.FindComponent(gameObject, "CoverBackground", ref _cover_background, false);
        if (_cover_background != null)
        {
            // Deactivates the GameObject directly, without _CloseWindow or any change to
            // p_last_world_no.
            _cover_background.onClick.AddListener(
                () =>
                {
                    gameObject.SetActive(false);
                });
        }

        // _btn_ok is dereferenced without a check, so it must be assigned in the inspector.
        _btn_ok.onClick.AddListener(_OnOk);
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // Only sub-type 0 (Refresh) is handled; other values fall through and do nothing.
        fcE_Sub_Type sub_type = (fcE_Sub_Type)ui_info._sub_type;

        switch (sub_type)
        {
            case fcE_Sub_Type.Refresh:
                _Refresh();
                break;
        }
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        _Refresh();
    }

    #endregion


    #region << Private Methods >>

    void _Refresh()
    {
        if (_server_scroll_rect == null)
            return;

        _server_scroll_rect.Refresh();
    }

    void _OnOk()
    {
        if (_server_scroll_rect == null)
            return;

        WebApiPacket_WorldList.WorldInfo server_info = _server_scroll_rect.GetSelectServerInfo();
        // With no active checked row, OK returns early and the popup stays open.
        if (server_info == null)
            return;

        // Stored before the message because the panel's refresh looks the world up by
        // p_last_world_no to set its label.
        fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no = server_info._no;

        fcUIManager.SendUIMessage( fcE_UI_Type.Panel_Login_Server, (int)fcUI_Server.fcE_Sub_Type.Refresh);
        _CloseWindow();
    }

    #endregion

}
