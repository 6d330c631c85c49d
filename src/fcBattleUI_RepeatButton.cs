/*
 * Drives the repeat-battle toggle button in battle. ActiveButton runs at awake and on the
 * Battle_UI_RepeatActive sync signal. It shows the button only for repeat stage types that have an
 * auto-replay type set, and for normal stages only once the stage is cleared. It then draws the
 * state from the player's repeat battle info. OnClick sends a repeat battle request that either
 * stops a running repeat or starts one from the user's auto-replay config.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_RepeatButton : fcMonoSync
{
    [SerializeField] private fcUIButton     _btn_repeat          = null;
    [SerializeField] private Image          _repeat_image        = null;
    [SerializeField] private Image          _active_image        = null;
    [SerializeField] private Text           _repeat_text         = null;
    [SerializeField] private Text           _repeat_off_text     = null;
    [SerializeField] private Image          _infinity_image      = null;

    protected override void _OnAwake()
    {
        if( _btn_repeat	!= null )
        {
            _btn_repeat.onClick.AddListener(OnClick);
        }

        if( _repeat_off_text != null )
        {
            _repeat_off_text.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Repeat_Button");
        }

		// 초기 설정.
		ActiveButton(null);
	}

    #region SYNC

    protected override void Inner_Bind()
    {
        Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_RepeatActive,         ActiveButton);
    }
    protected override void Inner_UnBind()
    {	
        UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_RepeatActive,       ActiveButton);
    }

	public void OnClick()
	{
        REPEATE_BATTLE_TYPE repeat_type = REPEATE_BATTLE_TYPE.None;
        
        // A visible active image first suggests Loop, but the player's repeat battle info, when
        // present, overrides it.
        if( _active_image != null && _active_image.gameObject.activeSelf == true )
        {
            repeat_type = REPEATE_BATTLE_TYPE.Loop;
        }

        if (fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null)
        {
            repeat_type = (REPEATE_BATTLE_TYPE)fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type;
        }
        
        int repeat_count = 0;

        // Any running repeat type toggles off to None with count 0. Otherwise the type and count
        // come from the auto-replay config for the current stage type.
        if ( repeat_type > REPEATE_BATTLE_TYPE.None )
        {   
            repeat_type = REPEATE_BATTLE_TYPE.None;
        }
        else
        {
            fcUserConfig.AutoReplayInfo info = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(fcSingleton<fcBattleManager>.Instance.currentStageType);
            repeat_type = info._auto_battle_type;
            repeat_count = info._repeat_count;
        }

        fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.RepeatBattleReq(repeat_type, repeat_count, fcSingleton<fcBattleManager>.Instance.SelectStageKey);
    }
    
    /// <summary>
    /// Reads the type and remaining count from the player's repeat info; without that info the
    /// button shows the off state.
    /// </summary>
    void _SetRepeatButton()
    {
        REPEATE_BATTLE_TYPE repeat_type     = REPEATE_BATTLE_TYPE.None;
        int                 repeat_count    = 0;

        if( fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info != null )
        {
            repeat_type     = (REPEATE_BATTLE_TYPE)fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._repeat_battle_type;
            repeat_count    = fcSingleton<fcPlayerInfo>.Instance._repeat_battle_info._remain_cnt;
        }


        // The infinity icon is hidden first, so only the Loop case turns it back on.
        if ( _infinity_image != null )
		{
			_infinity_image.gameObject.SetActive(false);
		}
			
		if( repeat_type > REPEATE_BATTLE_TYPE.None )
        {
            if ( _repeat_image != null )
            {
                _repeat_image.overrideSprite = fcResourceManager.Load<Sprite>("UIB_Btn_AutoReplaySelect");
            }

            if( _active_image != null )
            {
                _active_image.gameObject.SetActive(true);
            }
            	
			// Loop shows the infinity icon, RegionPoint shows a fixed "100%", and CustomCount
			// shows the remaining count. Any other type leaves the text as it was.
			switch( repeat_type )
			{
			case REPEATE_BATTLE_TYPE.Loop:
				if (_repeat_text != null)
				{
					_repeat_text.gameObject.SetActive(false);
				}

				if (_infinity_image != null)
				{
					_infinity_image.gameObject.SetActive(true);
				}
			break;
			
			case REPEATE_BATTLE_TYPE.RegionPoint:
				if (_repeat_text != null)
				{
					_repeat_text.gameObject.SetActive(true);
					_repeat_text.text = "100%";
				}
			break;
			
			case REPEATE_BATTLE_TYPE.CustomCount:
				if (_repeat_text != null)
				{
					_repeat_text.gameObject.SetActive(true);
					_repeat_text.text = repeat_count.ToString();
				}
			break;
			}

            if ( _repeat_off_text != null )
            {
                _repeat_off_text.gameObject.SetActive(false); 
            }
        }
        else
        {
            if ( _repeat_image  != null)
            {
                _repeat_image.overrideSprite = null;
            }

            if( _active_image != null )
            {
                _active_image.gameObject.SetActive(false);
            }

            if( _repeat_text != null )
            {
                _repeat_text.gameObject.SetActive(false);
            }

            if ( _repeat_off_text != null )
            {
                _repeat_off_text.gameObject.SetActive(true); 
            }
        }
    }

	public void ActiveButton(fcSyncSendInfo_Basic send_info)
	{
		bool is_active = false;
		
		// The auto-replay config is consulted only for repeat stage types; any other type keeps
		// the button hidden.
		if (fcSingleton<fcBattleManager>.Instance.IsRepeatStageType())
		{
			fcUserConfig.AutoReplayInfo info = fcSingleton<fcUserConfig>.Instance.GetAutoReplayInfo(fcSingleton<fcBattleManager>.Instance.currentStageType);

			if( info._auto_battle_type > REPEATE_BATTLE_TYPE.None )
			{
				is_active = true;
			}
		}

		// 일반 맵의 경우 스테이지 클리어하지 않았으면 비활성화.
		if( fcSingleton<fcBattleManager>.Instance.selectStageData._stageType == StageType.Normal && fcSingleton<fcBattleManager>.Instance.CheckStageClear(fcSingleton<fcBattleManager>.Instance.selectStageData) == false )
		{
			is_active = false;
		}
			
		// The visual state is refreshed only when the button is shown.
		gameObject.SetActive(is_active);
        if (is_active == true)
        {
            _SetRepeatButton();
        }
    }   
    #endregion
}
