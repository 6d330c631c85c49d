/*
 * Drives the battle speed button. Each click picks the next speed, starts a cooldown fill over the
 * button and sends the choice as a request through the battle packet handler. The button sprite
 * and the on-screen step message are not changed by the click. _OnNotify_SpeedChange changes them;
 * it is bound to the Battle_Speed_Change sync event and is also called once on awake to show the
 * current speed. Update fades the button in or out depending on whether the current stage allows
 * speed changes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcBattleUI_GameSpeedButton : fcMonoSync
{
    #region Var
    private CanvasGroup _canvasGroup;
    private Image _buttonImage;

    // 재사용 대기시간 영역
    private Image _coolTimeBG;          // 쿨타임 BG
    private fcUIButton _speedSetBtn;
    private Coroutine _CoolTime_BG_Co = null;
    #endregion    
    protected override void Inner_Bind()
    {
        this.Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Speed_Change       , this._OnNotify_SpeedChange     );
    }

    protected override void Inner_UnBind()
    {
        this.UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_Speed_Change     , this._OnNotify_SpeedChange     );
    }
    #region Method
    /// 컴포넌트 연결
    protected override void _OnAwake()
    {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (!_canvasGroup)
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();

        // Clicks stay blocked until Update has faded the button fully in.
        _canvasGroup.blocksRaycasts = false;
        _speedSetBtn = gameObject.GetComponent<fcUIButton>();

        if (_speedSetBtn)
        {
            // 재사용 대기시간 설정
            _speedSetBtn.p_inputSkipInterval = 1.0f;

            // The one-second skip interval set just above is also passed as the time argument of
            // the cooldown coroutine.
            _speedSetBtn.onClick.AddListener(_OnHandle_ChangeBattleSpeed);
            // _buttonImage is assigned only when the button component exists, and
            // _OnNotify_SpeedChange writes its sprite.
            _buttonImage = gameObject.GetComponent<Image>();
        }
        _coolTimeBG = fcUIUtil.FindComponent<Image>(gameobject: gameObject, p_name: "CoolTimeBG");

        // Called with null to show the sprite for the current speed at start; the handler does not
        // read its argument.
        _OnNotify_SpeedChange(sendinfo: null);
    }

    void Update()
    {
        // 게임 멈춘상태이면 끄기.
        if (fcSingleton<fcBattleManager>.Instance == null ||
            fcBattleUIManager.instance == null ||
            fcBattleUIManager.instance.IsBattleFinish ||
            fcSingleton<fcBattleManager>.Instance.IsBattleSpeedBuff_AvailableStage(fcSingleton<fcBattleManager>.Instance.currentStageType) == false )
        {
            _canvasGroup.blocksRaycasts = false;
            _canvasGroup.alpha = Mathf.Max( 0f, _canvasGroup.alpha - Time.deltaTime );
        }
        else
        {
			// As with the pause button, clicks are accepted only once alpha has reached 1.
			_canvasGroup.blocksRaycasts = _canvasGroup.alpha == 1f;
			_canvasGroup.alpha = Mathf.Min( 1f, _canvasGroup.alpha + Time.deltaTime );
        }
    }

    /// <summary>
    /// 배속 버튼 호출
    /// </summary>
    void _OnHandle_ChangeBattleSpeed()
    {
        /// 시간 배속 수치 조절
        BATTLE_SPEED_TYPE type = fcSingleton<fcBattleManager>.Instance.p_Current_Battle_Speed_Type;
        BATTLE_SPEED_TYPE next_type = BATTLE_SPEED_TYPE.BS_1_0X;
        // Speeds cycle from 1.0x to 1.5x and then to 2.0x, but only when
        // GetBattleSpeedBuff_Available is true; otherwise 1.5x goes back to 1.0x. Any other
        // current speed, 2.0x included, returns to 1.0x.
        switch (type)
        {
            case BATTLE_SPEED_TYPE.BS_1_0X:
                next_type = BATTLE_SPEED_TYPE.BS_1_5X;

                break;
            case BATTLE_SPEED_TYPE.BS_1_5X:
              
                // 배속 상자를 구매한 상태라면 배속 2.0 제공
                if (fcSingleton<fcPlayerInfo>.Instance.GetBattleSpeedBuff_Available() == true)
                    next_type = BATTLE_SPEED_TYPE.BS_2_0X;
                else
                    next_type = BATTLE_SPEED_TYPE.BS_1_0X;

                break;
            default:
                next_type = BATTLE_SPEED_TYPE.BS_1_0X;
                break;
        }

        if ( _coolTimeBG != null)
        {
            // A running fill is stopped first so that a new click restarts it from full.
            if (_CoolTime_BG_Co != null)
            {
                StopCoroutine(_CoolTime_BG_Co);
                _CoolTime_BG_Co = null;
            }
            _CoolTime_BG_Co = StartCoroutine(_coolTimeBG_Ani(time : _speedSetBtn.p_inputSkipInterval));
        }

            // Only a request is sent here; this class reads the current speed from fcBattleManager
            // but never sets it.
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.SetBattleSpeedReq(next_type);
	}

    /// <summary>
    /// 배속 처리 이전에 배속변경 사용불가능 상태로 만들기.
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator _coolTimeBG_Ani(float time)
    {
        _coolTimeBG.gameObject.SetActive(value: true);
        _coolTimeBG.fillAmount = 1f;
        fcSimpleTimer timer = new fcSimpleTimer();
        float element = 1.0f;

        while (true)
        {
            // The fill is 1 minus the timer's elapsed value, so the overlay empties and hides once
            // that value reaches 1.
            element = 1f - (float)timer.Get_Elapse();
            _coolTimeBG.fillAmount = element;

            if(element <= 0f)
            {
                _coolTimeBG.fillAmount = 0f;
                _coolTimeBG.gameObject.SetActive(false);
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// 배속 변경 경고 메세지 출력
    /// </summary>
    /// <param name="sendinfo"></param>
    private void _OnNotify_SpeedChange(fcSyncSendInfo_Basic sendinfo)
    {
        BATTLE_SPEED_TYPE type = fcSingleton<fcBattleManager>.Instance.p_Current_Battle_Speed_Type;

        string texName = string.Empty;
        int step = 1;
        // Each speed maps to a sprite and to the step number shown in the message, so BS_1_5X
        // gives step 2 and the text's {Value} becomes "2". A type outside these three leaves
        // texName empty, so the sprite is kept and step stays 1.
        switch (type)
        {
            case BATTLE_SPEED_TYPE.BS_1_0X:
                texName = AssetName.Ui_Battle.TEXTURE_NAME_BATTLE_SPEED1;
                step = 1;
                break;
            case BATTLE_SPEED_TYPE.BS_1_5X:
                texName = AssetName.Ui_Battle.TEXTURE_NAME_BATTLE_SPEED2;
                step = 2;
                break;
            case BATTLE_SPEED_TYPE.BS_2_0X:
                texName = AssetName.Ui_Battle.TEXTURE_NAME_BATTLE_SPEED3;
                step = 3;
                break;
        }
        if ( texName != string.Empty)
        {
            _buttonImage.sprite = fcResourceManager.Load<Sprite>( texName, fcE_Preload_Type.None, true );
        }


        // The message is shown only while the battle is in the Fighting state and that state's
        // p_Fighting flag is true.
        if (fcSingleton<fcBattleManager>.Instance.p_current_state != null &&
            fcSingleton<fcBattleManager>.Instance.p_current_state.p_state == fcE_Battle_State.Fighting)
        {
            fcBattleStateFighting state = fcSingleton<fcBattleManager>.Instance.p_current_state as fcBattleStateFighting;
            if(state != null && state.p_Fighting == true)
            {
                string showText = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Speed_Step");
                showText = showText.Replace(oldValue: "{Value}", newValue: step.ToString());
                StartCoroutine(_ShowMessage(showText));
            }
        }
    }
    private IEnumerator _ShowMessage(string showText)
    {
        // 전투 상단에 출력하므로 UI를 로드 시키고 몇 틱 뒤에 출력
        if (fcUI_PlayerStatus.instance == null)
        {
            // If the top status UI is not loaded yet, it is loaded here and made transparent, and
            // one frame passes before the text is shown.
            fcSingleton<fcUIManager>.Instance.LoadUI("UX_Global_Top", fcE_Canvas_SortOrder.TopUI, true, false);

            // OnUpdate 처리가 이루어질때까지 기다림. fcUI_Playerstatus instance 생성될 때 까지
            fcUI_PlayerStatus.instance.canvasGroupMain.alpha = 0f;
            yield return null;
        }

        // The text goes a quarter of the button's height below its world position; a height of 80
        // moves it down by 20.
        Vector3 textpos = _buttonImage.transform.position;
        textpos.y -= (_buttonImage.GetComponent<RectTransform>().sizeDelta.y / 4.0f);

        fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(showText, 25,  textpos, TextAnchor.MiddleCenter);
    }

    #endregion
}
