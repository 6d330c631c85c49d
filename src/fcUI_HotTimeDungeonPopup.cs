/*
 * Lobby popup for hot-time dungeons. On open it reads the star-gate rows for the player's current
 * sequence, keeps the first stage of each group and passes those keys to the group list. It also
 * gathers state for the result screen: a HotTime_SendHero sync notice records the sent stage, and
 * a ReceiveStarGate message records the nonzero hero keys. A ReceiveReward message bundles both
 * into a ReceiveRewardInfo for the result popup. _Inner_Bind and _Inner_UnBind add and remove the
 * same sync handler as a pair.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_HotTimeDungeonPopup : fcUI_Lobby_PopupBase
{
    public enum fcE_Sub_Type
    {
        ReceiveStarGate,
        ReceiveReward,
    }

    /// <summary>
    /// The hero keys are copied at construction, so later clearing of the popup's list does not
    /// change a result popup already opened.
    /// </summary>
    public class ReceiveRewardInfo
    {
        public fcDataInfoStarGate _sendStarGateData;
        public List<ushort> _heroKey_list = new List<ushort>();

        public ReceiveRewardInfo(fcDataInfoStarGate sendStarGateData, List<ushort> heroKey_list)
        {
            _sendStarGateData = sendStarGateData;
            _heroKey_list.AddRange(heroKey_list);
        }
    }

    [SerializeField]
    fcUIButton _X_close;

    [SerializeField]
    fcUIButton _cover_close;

    [SerializeField]
    Text _titleText;

    [SerializeField]
    Text _descText;

    [SerializeField]
    fcUI_HotTimeDungeonGroupItem _groupItems;

    fcDataInfoStarGate _sendStarGateData;

    public List<ushort> _heroKey_list = new List<ushort>();

    public override fcE_UI_Type p_ui_type
    {
        get
        {
            return fcE_UI_Type.Popup_Hero_Lobby_HotTimeDungeonPopup;
        }
    }

    protected override void _Inner_Bind()
    {
        base._Inner_Bind();

        this.Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.HotTime_SendHero, _OnNotifySendHero );
    }

    void _OnNotifySendHero( fcSyncSendInfo_Basic sendinfo )
    {
        _sendStarGateData = fcDataManager.Instance.GetDataInfo<fcDataInfoStarGate>(sendinfo._data_int1, fcE_DATAINFO_TYPE.StarGate);
    }

    protected override void _Inner_UnBind()
    {
        base._Inner_UnBind();
        this.UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.HotTime_SendHero,  _OnNotifySendHero );
    }
    
    protected override void _BindFunction(fcUIMessage_Basic sendinfo)
    {
        switch((fcE_Sub_Type)(sendinfo._sub_type))
        {
            case fcE_Sub_Type.ReceiveStarGate:
                // The old list is cleared first so each message replaces it, and zero keys are
                // dropped.
                ushort[] heroKeyList  = sendinfo._data_object as ushort[];
                _heroKey_list.Clear();

                foreach (ushort _key in heroKeyList)
                { 
                    if(_key != 0) 
                        _heroKey_list.Add(_key);
                }
                break;

            case fcE_Sub_Type.ReceiveReward:
                // Uses whatever stage and heroes were recorded last; the stage is null if no send
                // notice has arrived.
                ReceiveRewardInfo info = new ReceiveRewardInfo(_sendStarGateData, _heroKey_list);
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_HotTime_ResultPopup, info);
                break;
        }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        _X_close.onClick.AddListener(_CloseWindow);
        _cover_close.onClick.AddListener(_CloseWindow);

        _titleText.text = fcSingleton<fcGameText>.Instance.GetText("UI_HotTime_Popup_Title", true);
        _descText.text = fcSingleton<fcGameText>.Instance.GetText("UI_StarGate_Help_Desc", true);
    }

    protected override void _OpenUI(object param = null)
    {
        // param is not passed on; the content comes from player and table data.
        base._OpenUI(null);

        List<fcDataInfoStarGate> lstData = fcDataManager.Instance.GetStarGateData(fcPlayerInfo.Instance.p_StarGateInfo.sequinceIndex);
        // With no rows for the current sequence the popup closes at once.
        if(lstData == null)
        {
            _CloseWindow();
            return;
        }
            
        List<int> lstGroup = new List<int>();
        List<int> lstStagekey = new List<int>();

        // Keeps the first row seen for each group in table order, e.g. rows from groups A, A, B
        // yield the first A key and the B key.
        foreach( fcDataInfoStarGate data in lstData)
        {
            if(lstGroup.Contains(data._groupKey) == false)
            {
                lstGroup.Add(data._groupKey);
                lstStagekey.Add(data._key);
            }
        }

        _groupItems.RefreshItemList(lstStagekey);
    }
      
    protected override void _CloseWindow()
    {
        base._CloseWindow();
    }
}
