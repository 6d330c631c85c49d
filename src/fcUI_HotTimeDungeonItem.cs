/*
 * Shows one star-gate stage as a name and an icon, and opens the hero selection popup for that
 * stage when its start button is clicked. It can be filled with a data row directly or by key, and
 * the key path is how the scrolling group refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class fcUI_HotTimeDungeonItem : ScrollItem
{
    const int MAX_REWARD_COUNT = 3;

    [SerializeField]
    Text _txtStageName;

    [SerializeField]
    Image _stageIcon;

    [SerializeField]
    fcUIButton _btnStageStart;

    private fcDataInfoStarGate _stageData;

    protected override void _OnAwake()
    {
        base._OnAwake();

        if (_btnStageStart)
        {
            fcUIUtil.SetGameTextToChild(_btnStageStart.gameObject, "Text", "UI_StarGate_Ready");
            _btnStageStart.onClick.AddListener(_OnHandleBattleStart);
        }
    }

    public void SetData(fcDataInfoStarGate stageData)
    {
        _stageData = stageData;

        if (_txtStageName)
        {
            _txtStageName.text = _stageData._gateName;
        }

        if (_stageIcon)
        {
            _stageIcon.sprite = fcResourceManager.Load<Sprite>(_stageData._gateIcon);
        }
    }

    /// <summary>
    /// Passes the last bound stage row, which is null until SetData has run.
    /// </summary>
    void _OnHandleBattleStart()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_HotTime_SelectHeroPopup, _stageData);
    }

    public void SetData(int starGateKey)
    {
        SetData(fcDataManager.Instance.GetDataInfo<fcDataInfoStarGate>(starGateKey, fcE_DATAINFO_TYPE.StarGate));
    }

    public override void UpdateItem(ulong key)
    {
        SetData((int)key);
    }

}
