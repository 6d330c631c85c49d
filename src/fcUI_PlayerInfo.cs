/*
 * Drives the top bar level display, which shows either account or costume level and experience
 * depending on the last view message. RefreshUI redraws straight from fcPlayerInfo. UpdateExp and
 * UpdateCostumeExp queue amounts that a coroutine counts up frame by frame, recomputing level and
 * fill from the level-up tables. Animation messages store a pending fcUIMessage_Basic whose
 * position and amount later start an experience effect. Both count-up coroutines share one handle,
 * and RefreshUI clears all pending amounts and flags after redrawing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_PlayerInfo : fcUIBase
{
	public enum fcE_Sub_Type
	{
		ChangeToNormalExp,                      // <summary> 현재 뷰를 계정 경험치로 변경한다. </summary>
		ChangeToCostumeExp,                     // <summary> 현재 뷰를 코스튬 경험치로 변경한다. </summary> 

        SetAnimationExpData,                    // <summary> 경험치 증가 연출 정보를 셋팅한다. </summary>          
        PlayAnimationToNormalExp,               // <summary> Player UI를 켜주고 Exp UI가 변경되면서 수치가 올라간다. ( 스테이지 메인 ) </summary>
        PlayAnimationAnotherPosToNormalExp,     // <summary> 지정된 위치에 Exp UI를 보여주고 수치를 올린다. </summary>
        Refresh,                                // <summary> Player UI 갱신 </summary>
    }

	public override fcE_UI_Type p_ui_type
	{
        get { return fcE_UI_Type.Top_PlayerInfo; }
	}

    /// <summary>
    /// Every sub type except Refresh also becomes the current view, so a Refresh message redraws
    /// whatever view was last chosen.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        fcE_Sub_Type subType = (fcE_Sub_Type)ui_info._sub_type;
        if( subType != fcE_Sub_Type.Refresh )
        {
            _currentViewType = subType;
        }

		switch(subType)
		{
        // Stores the message for a later play message. Its bool flag marks the animation as played
        // at another position, which makes PlayAnimationToNormalExp skip its own display.
        case fcE_Sub_Type.SetAnimationExpData:
            {
                _ui_AnimationInfo = ui_info;
                _isAnotherPosUpdate = ui_info._data_bool1;
            }
            break;

        case fcE_Sub_Type.PlayAnimationToNormalExp:
            {
                if( _ui_AnimationInfo != null )
                {
                    // The play message overrides the two stored ints; the second one is the amount
                    // passed to the experience effect.
                    _ui_AnimationInfo._data_int1 = ui_info._data_int1;
                    _ui_AnimationInfo._data_int2 = ui_info._data_int2;
                }

                // When the stored data was flagged for another position, this message only updates
                // the stored ints and shows nothing.
                if( !_isAnotherPosUpdate )
                {
                    _currentViewType = fcE_Sub_Type.ChangeToNormalExp;
                    if( _ui_AnimationInfo != null )
                    {
                        // A positive amount starts the effect from the stored position, which must
                        // be a boxed Vector3. With no stored data the bar is just redrawn, and
                        // stored data with an amount of zero or less does nothing.
                        if( _ui_AnimationInfo._data_int2 > 0 )
                        {
                            // 득템 연출 표시.
                            fcSingleton<fcUIManager>.Instance.AddPlayerExpEffect( _ui_AnimationInfo._data_int2, (Vector3)_ui_AnimationInfo._data_object, 5 );
                        }
                    }
                    else
                    {
                        RefreshUI();
                    }
                }
            }
            break;

            
		case fcE_Sub_Type.PlayAnimationAnotherPosToNormalExp:
            {
                // Plays the stored effect regardless of the another-position flag and forces the
                // normal experience view.
                _currentViewType = fcE_Sub_Type.ChangeToNormalExp;
                if( _ui_AnimationInfo != null )
                {
                    if( _ui_AnimationInfo._data_int2 > 0 )
                    {
                        // 득템 연출 표시.
                        fcSingleton<fcUIManager>.Instance.AddPlayerExpEffect( _ui_AnimationInfo._data_int2, (Vector3)_ui_AnimationInfo._data_object, 5 );
                    }
                }
                else
                {
                    RefreshUI();
                }
            }
            break;



        case fcE_Sub_Type.Refresh:
            {
                RefreshUI();
            }
            break;

        // ChangeToNormalExp, ChangeToCostumeExp and SetAnimationExpData reach here and redraw at
        // once, using the view set above.
        default:
            {
                RefreshUI();
            }
            break;
		}
    }

    // <summary> 플레이어 레벨 위치 반환. ( 이펙트 사용을 위해. ) </summary>
    public Vector3 PlayerLevelPosition
    {
        // Returns Vector3.zero when no level object is assigned, so callers get the origin instead
        // of an error.
        get { return _goPlayerLevel == null ? Vector3.zero : _goPlayerLevel.transform.position; }
    }


    // Use this for initialization
    void Start()
    {
        RefreshUI();
    }


    /// <summary>
    /// Any view other than costume, including animation sub types stored by _BindFunction, shows
    /// the account experience.
    /// </summary>
    public void RefreshUI()
    {
        switch( _currentViewType )
        {
        case fcE_Sub_Type.ChangeToNormalExp:
            {
                _refreshUI_Exp();
            }
            break;

        case fcE_Sub_Type.ChangeToCostumeExp:
            {
                _refreshUI_CostumeExp();
            }
            break;

        default:
            {
                _refreshUI_Exp();
            }
            break;
        }

        // Clearing the pending amounts also ends a running count-up, because its loop condition
        // fails on the next frame. The stored animation message is dropped as well.
        _activeExp          = 0;
        _activeCostumeExp   = 0;
        _isAnotherPosUpdate = false;
        _ui_AnimationInfo   = null;
        _isPlaySoundExp     = false;
        _isPlaySoundCostumeExp = false;
    }


    /// <summary>
    /// Redraws from the real player data, so any count-up in progress is overwritten with the final
    /// values.
    /// </summary>
    void _refreshUI_Exp()
    {
        int exp     = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.exp;
        int level   = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level;

        _currentExp    = exp;
        _currentLevel  = level;

        if( _txtPlayerLevel )
        {
            _txtPlayerLevel.text = _currentLevel.ToString();
        }

        if( _imgLevelicon && _normaliconResource )
        {
            _imgLevelicon.sprite = _normaliconResource;
        }


        if( _imgExpFill && _normalProgressResource )
        {
            _imgExpFill.sprite = _normalProgressResource;
        }

        fcDataInfoPlayerLevelUp playerData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerLevelUp>( _currentLevel, fcE_DATAINFO_TYPE.PlayerLevelUp );
        if( playerData != null )
        {
            // Fill is progress within the current level. With 1000 accumulated exp for this level
            // and a step of 400, the level starts at 600, so 800 exp gives 200/400 = 0.5 and the
            // text 50%. Clamping keeps out-of-range values between 0 and 1.
            float rate   = Mathf.Clamp((float)( _currentExp - (playerData._accExp - playerData._exp) ) / (float)playerData._exp, 0f, 1f );
            if( _imgExpFill )
            {
                _imgExpFill.fillAmount = rate;
            }
            if( _txtExpRate )
            {
                _txtExpRate.text = ((int)(rate * 100f)).ToString() + "%";
            }
        }
        else
        {
            if( _imgExpFill )
            {
                _imgExpFill.fillAmount = 0f;
            }
            if( _txtExpRate )
            {
                _txtExpRate.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Mirrors _refreshUI_Exp using the costume fields, table and sprites.
    /// </summary>
    void _refreshUI_CostumeExp()
    {
        int costumeExp   = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_exp;
        int costumeLevel = fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_level;

        _currentCostumeExp   = costumeExp;
        _currentCostumeLevel = costumeLevel;

        if( _txtPlayerLevel )
        {
            _txtPlayerLevel.text = _currentCostumeLevel.ToString();
        }

        if( _imgLevelicon && _coustumeiconResource )
        {
            _imgLevelicon.sprite = _coustumeiconResource;
        }

        if( _imgExpFill && _costumeProgressResource )
        {
            _imgExpFill.sprite = _costumeProgressResource;
        }

        fcDataInfoPlayerCostumeLevelUp costumeLevelUpInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoPlayerCostumeLevelUp>( _currentCostumeLevel, fcE_DATAINFO_TYPE.PlayerCostumeLevelUp );
        if( costumeLevelUpInfo != null )
        {
            float rate   = Mathf.Clamp((float)( _currentCostumeExp - (costumeLevelUpInfo._costumeAccExp - costumeLevelUpInfo._costumeExp) ) / (float)costumeLevelUpInfo._costumeExp, 0f, 1f );
            if( _imgExpFill ) {
                _imgExpFill.fillAmount = rate;
            }
            if( _txtExpRate ) {
                _txtExpRate.text = ((int)(rate * 100f)).ToString() + "%";
            }
        }
        else
        {
            if( _imgExpFill ) {
                _imgExpFill.fillAmount = 0f;
            }
            if( _txtExpRate ) {
                _txtExpRate.text = string.Empty;
            }
        }
    }


    /// <summary>
    /// Calls add to the pending amount instead of replacing it, so an interrupted count-up
    /// continues with its remainder plus the new value.
    /// </summary>
    public void UpdateExp( int value )
    {
        // Both update methods share this handle, so starting an account count-up also stops a
        // running costume one, and the reverse.
        if( _updateExp_Co != null ) {
            StopCoroutine( _updateExp_Co );
        }

        _activeExp     += value;
        _updateExp_Co   = StartCoroutine( PlayAddExp() );

        if( _isPlaySoundExp == false )
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.COMMON_REWARD_EXP_2, true, 1f, false );
        }
    }

    public void UpdateCostumeExp( int value )
    {
        if( _updateExp_Co != null ) {
            StopCoroutine( _updateExp_Co );
        }

        _activeCostumeExp   += value;
        _updateExp_Co        = StartCoroutine( PlayAddCostumeExp() );

        // The costume sound plays once per count-up sequence. The flag is set here and cleared
        // when the coroutine's final check passes or when RefreshUI runs.
        if( _isPlaySoundCostumeExp == false )
        {
            _isPlaySoundCostumeExp = true;
            fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.COMMON_REWARD_EXP_2, true, 1f, false );
        }
    }


    /// <summary>
    /// Each frame adds a growing step to the displayed exp until the pending amount is used up,
    /// recomputing level, fill and percentage from the row the new total falls into.
    /// </summary>
    IEnumerator PlayAddExp()
    {
        if( _goPlayerLevel )
        {
            fcEffectObject effect   = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.PlayerExpBlink, _goPlayerLevel );
            effect.transform.localPosition = Vector3.zero;
        }


        float orgValue  = (float)_activeExp;
        float addRate = 1f;

        while( _activeExp > 0 )
        {
            // The step grows by frame time times 30 percent of the starting amount. With 100
            // pending and 0.016 seconds per frame it rises by 0.48 a frame, giving steps of 1, 1,
            // 2, 2, 3 and so on, clamped between 1 and 1,000,000.
            addRate = Mathf.Clamp( addRate + (Time.deltaTime * orgValue * 0.3f), 1f, 1000000f );

            int addValue = (int)addRate;
            // The step never exceeds what is left, so the pending amount reaches exactly zero.
            if( addValue > _activeExp )
            {
                addValue = _activeExp;
            }

            // The displayed exp never passes the real exp, even if the pending amount would push
            // it further.
            _currentExp = Mathf.Min( _currentExp + addValue, fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.exp );

            fcDataInfoPlayerLevelUp playerLevelUpData = fcSingleton<fcDataManager>.Instance.GetPlayerLevelUpDataByAccExp( _currentExp );
            if( playerLevelUpData != null )
            {
                if( _currentLevel != playerLevelUpData._key )
                {
                    // The displayed level follows the table row but never exceeds the real level.
                    _currentLevel = Mathf.Min( playerLevelUpData._key, (int)fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.level );
                }

                float rate   = Mathf.Clamp( (float)( _currentExp - (playerLevelUpData._accExp - playerLevelUpData._exp) ) / (float)playerLevelUpData._exp, 0f, 1f );

                if( _txtPlayerLevel ) {
                    _txtPlayerLevel.text = _currentLevel.ToString();
                }
                if( _imgExpFill )
                {
                    _imgExpFill.fillAmount = rate;
                }
                if( _txtExpRate )
                {
                    _txtExpRate.text = ((int)(rate * 100f)).ToString() + "%";
                }
            }
            else
            {
                if( _txtPlayerLevel ) {
                    _txtPlayerLevel.text = _currentLevel.ToString();
                }
                if( _imgExpFill ) {
                    _imgExpFill.fillAmount = 0f;
                }
                if( _txtExpRate ) {
                    _txtExpRate.text = string.Empty;
                }
            }

            _activeExp -= addValue;
            yield return null;
        }


        // The final redraw to real values is skipped while the status bar still reports an active
        // exp effect, which leaves the counted-up values on screen.
        if( fcUI_PlayerStatus.instance.IsActiveEffect(fcUI_PlayerStatus.WealthType.Exp) == false )
        {
            _isPlaySoundExp     = false;
            _activeExp          = 0;
            RefreshUI();
        }
    }

	/// <summary>
	/// Opens the talent popup only in the main scene; elsewhere nothing happens.
	/// </summary>
	private void OnHandle_OpenTalentPointPopup()
    {
        if( fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.MainScene ) {
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Talent, null, fcE_Canvas_SortOrder.Popup );
        }
	}


    /// <summary>
    /// Runs the same count-up as PlayAddExp, using the costume fields, table lookup and caps.
    /// </summary>
    IEnumerator PlayAddCostumeExp()
    {
        if( _goPlayerLevel )
        {
            fcEffectObject effect   = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.PlayerExpBlink, _goPlayerLevel );
            effect.transform.localPosition = Vector3.zero;
        }


        float orgValue  = (float)_activeCostumeExp;
        float addRate = 1f;

        while( _activeCostumeExp > 0 )
        {
            addRate = Mathf.Clamp( addRate + (Time.deltaTime * orgValue * 0.3f), 1f, 1000000f );

            int addValue = (int)addRate;
            if( addValue > _activeCostumeExp )
            {
                addValue = _activeCostumeExp;
            }

            // Capped by the real costume exp, as the account version is capped by the real exp.
            _currentCostumeExp = Mathf.Min( _currentCostumeExp + addValue, fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_exp );

            fcDataInfoPlayerCostumeLevelUp playerCostumeLevelUpData = fcSingleton<fcDataManager>.Instance.GetPlayerCostumeLevelUpDataByAccExp( _currentCostumeExp );
            if( playerCostumeLevelUpData != null )
            {
                if( _currentCostumeLevel != playerCostumeLevelUpData._key )
                {
                    _currentCostumeLevel = Mathf.Min( playerCostumeLevelUpData._key, (int)fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.costume_level );
                }

                float rate = Mathf.Clamp( (float)( _currentCostumeExp - (playerCostumeLevelUpData._costumeAccExp - playerCostumeLevelUpData._costumeExp) ) / (float)playerCostumeLevelUpData._costumeExp, 0f, 1f );
                if( _txtPlayerLevel ) {
                    _txtPlayerLevel.text = _currentCostumeLevel.ToString();
                }
                if( _imgExpFill ) {
                    _imgExpFill.fillAmount = rate;
                }
                if( _txtExpRate ) {
                    _txtExpRate.text = ((int)(rate * 100f)).ToString() + "%";
                }
            }
            else
            {
                if( _txtPlayerLevel ) {
                    _txtPlayerLevel.text = _currentCostumeLevel.ToString();
                }
                if( _imgExpFill ) {
                    _imgExpFill.fillAmount = 0f;
                }
                if( _txtExpRate ) {
                    _txtExpRate.text = string.Empty;
                }
            }

            _activeCostumeExp -= addValue;
            yield return null;
        }


        // Mirrors the account version's final check, using the costume exp effect.
        if( fcUI_PlayerStatus.instance.IsActiveEffect(fcUI_PlayerStatus.WealthType.CostumeExp) == false )
        {
            _isPlaySoundCostumeExp  = false;
            _activeCostumeExp       = 0;
            RefreshUI();
        }
    }

    // Control.
    [SerializeField] private GameObject _goPlayerLevel;

	// Player Level.
    [SerializeField] private Text _txtPlayerLevel;
    [SerializeField] private Image _imgExpFill;                    // <summary> 경험치 바 </summary>
	[SerializeField] private Text _txtExpRate;

    // TalnetPoint.
    [SerializeField] private fcUIButton _btnPlayerTalentPointPopup;

    [SerializeField] private Image _imgLevelicon;

    [SerializeField] private Sprite _normaliconResource;
    [SerializeField] private Sprite _normalProgressResource;

    [SerializeField] private Sprite _coustumeiconResource;
    [SerializeField] private Sprite _costumeProgressResource;

    /// <summary>
    /// Holds the handle of whichever count-up coroutine was started last.
    /// </summary>
    private Coroutine _updateExp_Co;
    private int _currentExp;                // <summary> 현재 경험치. </summary>
    private int _currentLevel;              // <summary> 현재 레벨 (경험치 변동에따른 레벨 변화는 연출 완료후 반영한다.) </summary>
    private int _activeExp;                 // <summary> 경험치닷홈 숫자 올라가는 연출의 경험치 양. </summary>
    private bool _isPlaySoundExp;           // <summary> 경험치 증가 사운드 중복 방지. </summary>


    // Costume Exp.
    private int _currentCostumeExp;                 // <summary> 현재 코스튬 경험치. </summary>
    private int _currentCostumeLevel;               // <summary> 현재 코스튬 레벨 (경험치 변동에따른 레벨 변화는 연출 완료후 반영한다.) </summary>
    private int _activeCostumeExp;                  // <summary> 코스튬용 경험치닷홈 숫자 올라가는 연출의 경험치 양. </summary>
    private bool _isPlaySoundCostumeExp;            // <summary> 경험치 증가 사운드 중복 방지. </summary>


    bool _isAnotherPosUpdate;                       // <summary> 다른 위치에서 갱신 인가? </summary>
    fcE_Sub_Type _currentViewType;                  // <summary> 현재 보여줄 UI ( 계정 경험치 or 코스튬 경험치 ) </summary>

    fcUIMessage_Basic _ui_AnimationInfo;            // <summary> UI Show시 Message가 windownUI로 지정되면 안되기때문에 예비로 저장한다. </summary>
}
