/*
 * Pause menu for a battle. It registers with the battle UI manager, labels its resume and exit
 * buttons with localized text, and closes the pause when either is pressed. The exit button also
 * sends an exit request and records that it was sent. ShowMenu marks the menu as open. Disabling
 * the object while it is marked open also closes the pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_BattleMenu : fcMono
{
    [SerializeField] fcUIButton             _btnResumeBattle; //다시시작
    Text _resumeButtonText;
    [SerializeField] fcUIButton             _btnExitBattle; //퇴장

    Text _exitbuttonText;

    [SerializeField] Text _StageName;

    private bool _isShowMenu;

    private bool _isRequestExitBattle; // 중도퇴장 요청 확인

    /// <summary>
    /// Lets other code check whether an exit request was sent from this menu.
    /// </summary>
    public bool p_isRequestExitBattle
    {
        get { return _isRequestExitBattle; }
    }

    void Awake()
    {
        // Registration lets the battle UI manager reach this menu. OnDestroy clears it again.
        if (fcBattleUIManager.instance != null)
            fcBattleUIManager.instance.scBattleMenu = this;

        // Buttons and their labels are found by child object name. A label is only set when its
        // button was found.
        fcUIUtil.FindComponent(gameObject, "Btn_Play", ref _btnResumeBattle, false);
        if( _btnResumeBattle )
        {
            _btnResumeBattle.onClick.AddListener(_OnHandle_ResumeBattle);
            _resumeButtonText = fcUIUtil.FindComponent<Text>(_btnResumeBattle.gameObject, "Next_Text");
            _resumeButtonText.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_Continue");
        }
        fcUIUtil.FindComponent(gameObject, "Btn_WorldMap", ref _btnExitBattle, false);
        if( _btnExitBattle )
        {
            _btnExitBattle.onClick.AddListener(_OnHandle_ExitBattle);
            _exitbuttonText = fcUIUtil.FindComponent<Text>(_btnExitBattle.gameObject, "WorldMap_Text");
            _exitbuttonText.text = fcSingleton<fcGameText>.Instance.GetText("UI_BATTLE_RESULT_MoveWorldMapBtn");
        }
    }

    private void OnDestroy()
    {
        if (fcBattleUIManager.instance != null)
            fcBattleUIManager.instance.scBattleMenu = null;

    }

    //------------------------------------------------------------
    public void ShowMenu()
    {
        _isShowMenu = true;

        // Fills in the stage name each time the menu opens.
        _StageName.text = fcSingleton<fcBattleManager>.Instance.selectStageData._stageName;
    }
    private void _OnClosePause()
    {
        fcBattleUIManager.instance.CloseGamePause();
    }

    public void CloseMenu()
    {
        _isShowMenu = false;
    }

    /// <summary>
    /// If the menu is hidden without going through CloseMenu, for example by deactivating its
    /// object, the game pause is still closed.
    /// </summary>
    public  void OnDisable()
    {
        if ( _isShowMenu)
        {
            _OnClosePause();
        }

        _isShowMenu = false;
    }

    //------------------------------------------------------------
    private void _OnHandle_ResumeBattle()
    {
        _OnClosePause();
    }

    /// <summary>
    /// The pause is closed before the exit request is sent. The flag is set afterwards and is never
    /// cleared by this class.
    /// </summary>
    private void _OnHandle_ExitBattle()
    {
        _OnClosePause();

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.ExitBattleReq();

        _isRequestExitBattle = true;
    }

}
