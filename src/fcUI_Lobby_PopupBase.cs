/// <summary>
/// A lobby popup base that runs the base open or close, then sends a Hero_Lobby_HeroObjectOnOff
/// sync notice: false after opening, true after closing.
/// </summary>
public abstract class fcUI_Lobby_PopupBase : fcUI_PopupBase
{
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        _SendHeroObjectOnOff(false);
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        _SendHeroObjectOnOff(true);
    }

    private void _SendHeroObjectOnOff(bool is_on)
    {
        fcSyncSendInfo_Basic send_info = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Hero_Lobby_HeroObjectOnOff);
        {
            send_info._data_bool1 = is_on;
        }
        fcSyncSendInfoExtend.Notify(send_info);
    }
}
