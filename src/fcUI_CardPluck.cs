/*
 * Runs the staged reveal animation for one drawn hero card, moving through CardPluckAnimationStep
 * in order. SetData copies the draw info, works out how many cards arrived with and without
 * jackpot bonuses, and prepares the hero render and scale tween. Each card click goes through
 * OnHandle_ClickCardOpen into SetCardPluckAnimationStep, which plays Animator clips, effects and
 * sounds. It schedules later steps through Invoke, coroutines and the parent view's
 * PlayNextAnimationStep. The parent view must be assigned before SetData, which reads its royal
 * and purchase flags; its skip flag changes which branches run, and the CanvasGroup's raycast
 * blocking decides when clicks are accepted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One card in the draw popup; it owns its effects and timing and hands result display and step
/// pacing to the assigned fcUI_CardPluckView.
/// </summary>
public class fcUI_CardPluck : fcMono {
    /// <summary>
    /// Steps are advanced by adding one to the int value, so the declared order is the playback
    /// order.
    /// </summary>
    public enum CardPluckAnimationStep : int {
        CardReady = 0,         ///< 영웅 뽑기 시작!
        CardUp,                ///< 영웅 카드 UP 연출.
        CardEffect,            ///< 영웅 카드 뽑을때 이펙트 연출.
        ShowHero,              ///< 영웅 부위별 출력 연출.
        CardDown,              ///< 영웅 카드 한장이 내려옴.
        CardFlip,              ///< 영웅 카드 뒤집기.(일반뽑기는 즉시 영웅이 나옴)
        ShowCardFront,         ///< 영웅 카드 앞면(최종 영웅 출력)
        JackPot,               ///< 보석 몇개가 나왔다.
        ShowResult,            ///< 일반뽑기는 여기까지 하고 닫기.

        /// <summary>
        /// Used as the "no limit" value of _animationStepLimit and as the upper bound when a click
        /// advances the step.
        /// </summary>
        Count,                 ///< 연출 enum 총개수. (비정상일때 사용)
    }

    /// <summary>
    /// When a requested step equals this limit, SetCardPluckAnimationStep plays nothing and instead
    /// notifies the manager (for ShowHero) or closes the popup; Count disables the check.
    /// </summary>
    private CardPluckAnimationStep _animationStepLimit = CardPluckAnimationStep.Count;

    /// <summary>
    /// Recorded after each step that actually plays; ShowCardFront reads it to choose between
    /// replaying the animator clip and swapping frame alphas directly.
    /// </summary>
    private CardPluckAnimationStep _prevAnimationStep;
    private CardPluckAnimationStep _animationStep          = CardPluckAnimationStep.CardReady;
    private Animator               _animator               = null;
    private fcUI_HeroRenderView    _heroRenderView         = null;
    private fcUI_CardPluckView     _parentView             = null;
    private CanvasGroup            _canvasGroup            = null;
    private fcDataInfoHero         _heroData               = null;

    /// <summary>
    /// Ready and grade effects are destroyed and recreated on each CardReady; the two jackpot
    /// effects below are created once and afterwards only toggled.
    /// </summary>
    private fcEffectObject         _scEffectCardReady      = null;
    private fcEffectObject         _scEffectCardReadyGrade = null;
    private fcEffectObject         _scEffectCardJackpot1   = null;
    private fcEffectObject         _scEffectCardJackpot2   = null;

    /// <summary>
    /// SetData fills this object through Copy, and _SendJackPotHerald clears its herald number
    /// after sending, so one data set sends at most one herald request.
    /// </summary>
    private TransplantInfo         _transplantInfo         = new TransplantInfo();

    [SerializeField] private GameObject _goEffectPosition = null;

    [SerializeField] private GameObject _goClickBackground = null;
    [SerializeField] private GameObject _goCardFrame = null;
    private CanvasGroup _canvasGroupCardFrame = null;
    [SerializeField] private GameObject _goCardFrameBack = null;
    private CanvasGroup _canvasGroupCardFrameBack = null;
    [SerializeField] private GameObject _goCardFrameBackRing = null;

    private fcUI_ActionRotate      _scActionRotateRing     = null;

    [SerializeField] private fcTweenScale         _tweenScale  = null;
    [SerializeField] private fcTweenCanvasGroupFade   _tweenFade   = null;

    [SerializeField] private fcUIButton            _btnCardOpen  = null;

    /// <summary>
    /// Passed to SetParticleScaleRate on the ready and card-down particle effects.
    /// </summary>
    [SerializeField] private float               _effectObjectScale = 1f;

    public fcUI_CardPluck.CardPluckAnimationStep animationStep {
        get { return _animationStep; }
    }

    public fcUI_CardPluck.CardPluckAnimationStep p_AnimationStepLimit {
        get { return _animationStepLimit; }
    }

    public fcUI_CardPluckView parentView {
        get { return _parentView; }
        set { _parentView = value; }
    }

    public CanvasGroup canvasGroup {
        get { return _canvasGroup; }
    }

    public float effectObjectScale {
        get { return _effectObjectScale; }
        set { _effectObjectScale = value; }
    }

    //뽑은 카드 값!
    private int _receiveCardCount = 0;
    /// <summary>
    /// Example: card_cnt 10, old count 5, jackpot counts 1 and 2 gives _receiveCardCount 5 and this
    /// value 2.
    /// </summary>
    private int _receiveCardCountNoJackPot = 0;

    //조커인가!
    private bool _isJoker = false;
    private bool _isRoyal = false;

    private string _soundNameCardReady = string.Empty;
    private string _soundNameCardTouch = string.Empty;
    private string _soundNameCardPick = string.Empty;
    private string _soundNameCardDown = string.Empty;
    private string _soundNameCardTurn = string.Empty;
    private string _soundNameCardResult = string.Empty;
    private string _soundNameCardGaugeUp = string.Empty;

    public string soundNameCardGaugeUp {
        get { return _soundNameCardGaugeUp; }
    }

    /// <summary>
    /// The first color is used for the JackPot step's text and the second for the ShowResult step's
    /// text.
    /// </summary>
    private string _firstjackpot_color = "#0090ff";
    private string _secondjackpot_color = "#D090ff";

    /// <summary>
    /// Requires an Animator on the object, since it is dereferenced unchecked; the animator stays
    /// disabled until CardReady plays its first clip.
    /// </summary>
    private void Awake() {
        _canvasGroup = gameObject.GetComponent<CanvasGroup>();
        if (!_canvasGroup) {
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }

        _animator = this.GetComponent<Animator>();
        // A fresh hero render view is added here; SetCharacterObject uses it to load the drawn
        // hero.
        _heroRenderView = gameObject.AddComponent<fcUI_HeroRenderView>();
        _animator.enabled = false;

        // The open button routes to the same handler that advances the animation step.
        if (_btnCardOpen != null) {
            _btnCardOpen.onClick.AddListener(this.OnHandle_ClickCardOpen);
        }

        if (_goCardFrameBack) {
			_canvasGroupCardFrameBack = _goCardFrameBack.GetComponent<CanvasGroup>();
        }

        if ( _goCardFrameBackRing) {
            _scActionRotateRing = _goCardFrameBackRing.GetComponent<fcUI_ActionRotate>();
            if (!_scActionRotateRing ) {
                _scActionRotateRing = _goCardFrameBackRing.AddComponent<fcUI_ActionRotate>();
            }
            // The ring starts motionless; PlayCardUpAnimation_Co later drives its rotation power
            // negative to spin it.
            _scActionRotateRing._rotatePower     = 0f;
            _scActionRotateRing._isUsingFixedTime = false;
        }
        if (_goCardFrame ) {
            _canvasGroupCardFrame = _goCardFrame.GetComponent<CanvasGroup>();
            if (!_canvasGroupCardFrame ) {
                _canvasGroupCardFrame = _goCardFrame.AddComponent<CanvasGroup>();
            }
        }

        // Sound file names are resolved once here and reused by PlaySound for each step.
        _soundNameCardReady        = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_DOWN);
        _soundNameCardTouch        = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_TOUCH);
        _soundNameCardPick         = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_PICK);
        _soundNameCardDown         = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_DOWN);
        _soundNameCardTurn         = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_TURN);
        _soundNameCardResult       = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_RESULT);
        _soundNameCardGaugeUp      = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CARDPLUCK_GAUGEUP);
    }

    /// <summary>
    /// Only the grade effect is released here; the ready effect is released in OnDisable and at
    /// CardReady.
    /// </summary>
    private void OnDestroy() {
        DestroyEffectReadyGrade();
    }

    /// <summary>
    /// 영웅정보 셋팅, 애니메이션 데이터 셋팅.
    /// </summary>
    /// <param name="transplantInfo">Transplant info.</param>
    public void SetData(TransplantInfo transplantInfo, bool isRoyal, bool isJoker = false ) {
        // Everything later in this method reads the copied info, so the copy must come first.
        _transplantInfo.Copy( transplantInfo );
        if (isJoker == false) {
            // For jokers _heroData is not looked up and keeps whatever value it last had, which is
            // then passed to the parent's card and hero effects.
            _heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_transplantInfo._heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);
        }
        // The new card count is read from the parameter while the old count comes from the copy.
        _receiveCardCount = transplantInfo._heroInfo.card_cnt - _transplantInfo._oldCardCount;
		int first_jackpot_card_ctn = _transplantInfo._first_jackpot_card_ctn;
		int second_jackpot_card_ctn = _transplantInfo._second_jackpot_card_ctn;
		// Bonus cards from both jackpot tiers are removed so the result can show the base amount
		// separately.
		_receiveCardCountNoJackPot = _receiveCardCount - (first_jackpot_card_ctn + second_jackpot_card_ctn);

		// The click-through background is shown only for non-royal draws made by purchase.
		SetActiveClickBackground( _parentView.isRoyalCardPluck == false && _parentView.isPurchase == true );

        SetCharacterObject();

        // These flags must be set before SetScaleAnimationData below, which reads them to pick the
        // tween.
        _isRoyal = isRoyal;
        _isJoker = isJoker;

        if (_scEffectCardJackpot1) {
            _scEffectCardJackpot1.SetActiveOff();
        }

        if (_scEffectCardJackpot2) {
            _scEffectCardJackpot2.SetActiveOff();
        }

		// Resetting the fade lets PlayFadeAnimation replay it from the start for the new card.
		if ( _tweenFade ) {
			_tweenFade.Reset();
		}

		SetScaleAnimationData();

        if (_btnCardOpen ) {
            // A joker card cannot be opened by clicking.
            _btnCardOpen.enabled = !_isJoker;
        }
    }

	/// <summary>
	/// Plays the fade tween that SetData reset.
	/// </summary>
	public void PlayFadeAnimation() {
		if ( _tweenFade ) {
			_tweenFade.PlayAnimation();
		}
    }

    private void SetScaleAnimationData()
    {
        if (_tweenScale)
        {
            // The local flag is also true for every non-royal draw. Example: non-royal scales from
            // 6x down to 1x in 0.25 s with InOutBack; a royal non-joker grows from 0.9x to 1x over
            // 0.8 s with OutElastic.
            bool isJoker = _isJoker == true || _isRoyal == false;
            _tweenScale._startValue = Vector3.one * (isJoker ? 6f : 0.9f);
            _tweenScale._targetValue = Vector3.one;           
            _tweenScale.duration   = isJoker ? 0.25f : 0.8f;
            _tweenScale.easeType   = isJoker ? Ease.InOutBack : Ease.OutElastic;
        }
    }

    /// <summary>
    /// Toggles the background object that catches clicks outside the card.
    /// </summary>
    public void SetActiveClickBackground(bool isActive ) {
        fcUIUtil.SetActive(_goClickBackground, isActive);
    }

    /// <summary>
    /// Sets the step at which SetCardPluckAnimationStep stops playing and hands control back to the
    /// popup.
    /// </summary>
    public void SetAnimationStepLimit( CardPluckAnimationStep step ) {
        _animationStepLimit = step;
    }

    /// <summary>
    /// Returns the card to a hidden-front, non-animating state so the next showing starts clean.
    /// </summary>
    public void OnDisable() {
        if (_animator) {
            _animator.enabled = false;
        }

        if (_canvasGroupCardFrame ) {
            _canvasGroupCardFrame.alpha = 0f;
        }

        DestroyEffectReady();
        DestroyEffectReadyGrade();

        //애니메이션 SKip했을때 Invoke가 날았을수 있기 때문에 처리해준다.
        SetBlockRaycast(false);
    }

    //개별처리하기 위해서 호출을 따로 날려준다!
    private void _SendJackPotHerald() {
        // Zero means no herald message; the number is zeroed after sending so later ShowResult
        // calls send nothing.
        if ( _transplantInfo._heraldMessageNo != 0 ) {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.NotifyHeraldMessageReq( _transplantInfo._heraldMessageNo );
            _transplantInfo._heraldMessageNo = 0;
        }
    }

    /// <summary>
    /// Loads the drawn hero by key and grade in a coroutine, with the special card frame effect
    /// suppressed.
    /// </summary>
    private void SetCharacterObject() {
        _heroRenderView.SetIgnoreSpecialCardFrameEffect( true );
        StartCoroutine( _heroRenderView.SetCharacter_Co( _transplantInfo._heroInfo.hero_key, (HERO_GRADE_TYPE) _transplantInfo._heroInfo.grade, _transplantInfo._heroInfo, false ) );
    }

    /// <summary>
    /// Raycast blocking doubles as the input gate: OnHandle_ClickCardOpen ignores clicks while it
    /// is off.
    /// </summary>
    public void SetBlockRaycast( bool isBlock ) {
        if ( _canvasGroup != null ) {
            _canvasGroup.blocksRaycasts = isBlock;
        }
    }

    /// <summary>
    /// blocksRaycasts is turned on only by SetInputReady (for purchases) and at the end of
    /// PlayCardUpAnimation_Co, so clicks during motion are dropped.
    /// </summary>
    public void OnHandle_ClickCardOpen() {
        //IsPlaying 중에 다시 클릭이 되는 현상 방지.
        if ( !_animator || !_canvasGroup.blocksRaycasts ) {
            return;
        }

        // ShowResult is the final step; further clicks do nothing.
        if ( _animationStep == CardPluckAnimationStep.ShowResult ) {
            return;
        }

        // The button stays disabled until the step logic re-enables input.
        _btnCardOpen.enabled = false;

        // Example: a click at CardReady requests CardUp, and a click at CardUp requests
        // CardEffect.
        if ( _animationStep < CardPluckAnimationStep.Count ) {
            _animationStep = ( CardPluckAnimationStep ) ( ( int ) _animationStep + 1 );
        }

        // With skipping on, any click jumps straight to CardFlip.
        if ( _parentView.isAnimationSkip ) {
            _animationStep = fcUI_CardPluck.CardPluckAnimationStep.CardFlip;
        }

        // Jackpot effects are turned on before the step plays so they appear with it.
        SetJackpotEffect();

        SetCardPluckAnimationStep( _animationStep );


        // After a click the popup's skip option is shown and its touch input is turned off.
        fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.ActiveSkipAnimation, true );
        fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.ActiveEnableTouch, false );

    }

    /// <summary>
    /// Royal draws never show jackpot effects; each tier's effect is created on first need and
    /// later just reactivated.
    /// </summary>
    private void SetJackpotEffect() {
        if (_isRoyal == true)
            return;

        if ( _transplantInfo._issecondjackpot ) {
            if ( !_scEffectCardJackpot2 ) {
                _scEffectCardJackpot2 = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.CardPluck_JackPot5, _goEffectPosition, 1 );
                _scEffectCardJackpot2.isNonLifeCycleEffect = true;
            }
            _scEffectCardJackpot2.gameObject.SetActive( true );
        }

        if ( _transplantInfo._isfirstjackpot ) {
            if ( !_scEffectCardJackpot1 ) {
                _scEffectCardJackpot1 = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.CardPluck_JackPot4, _goEffectPosition, 1 );
                _scEffectCardJackpot1.isNonLifeCycleEffect = true;
            }
            _scEffectCardJackpot1.gameObject.SetActive( true );
        }

        // One pick sound plays if either jackpot tier was hit.
        if (_transplantInfo._isfirstjackpot || _transplantInfo._issecondjackpot )  

        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SHOP_HEROPLUCK_PICK_2, true, 1f, false);
            
        }
    }

    /// <summary>
    /// 카드 연출 애니메이션.
    /// </summary>
    private void SetCardPluckAnimationStep( CardPluckAnimationStep step ) {
        //한번이라도 연출을 하지 않았으면 Step을 진행하도록 만들어준다.
        if ( _animationStepLimit != CardPluckAnimationStep.Count && _animationStepLimit == step) {
            if ( _animationStepLimit == fcUI_CardPluck.CardPluckAnimationStep.ShowHero ) {
                fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.SetCurrentCardPluckState );    
            } else {
                // Any limit other than ShowHero ends the sequence by closing the popup.
                fcSingleton<fcUIManager>.Instance.CloseWindow( fcE_UI_Type.Popup_Shop_List_CardPluck );
            }
        } else {
            _animationStep = step;

            switch ( _animationStep ) {
                // Input is blocked while the first clip plays.
                case CardPluckAnimationStep.CardReady:  //카드 준비
                    _ResetCardFrameBack();
                    SetBlockRaycast( false );         //움직일때는 블럭 Input을 날려버린다.
                    
                    _animator.enabled = true;
                    _animator.Play( "UIA_HeroCardAnim1", 0, 0f );

                    DestroyEffectReady();

                    PlaySound( _soundNameCardReady, 0.0f );

                    // Example: with a 2 s clip, the ready effect appears at 0.8 s, the grade
                    // effect at 1.2 s and input opens at 2 s.
                    Invoke( "SetAnimationEffectCardReady", _animator.GetCurrentAnimatorStateInfo(0).length * 0.4f );
                    Invoke( "SetAnimationEffectCardReadyGrade", _animator.GetCurrentAnimatorStateInfo(0).length * 0.6f );
                    Invoke( "SetInputReady", _animator.GetCurrentAnimatorStateInfo(0).length );
                break;
                // The ring spin runs in a coroutine that moves on to CardEffect by itself when
                // done.
                case CardPluckAnimationStep.CardUp:     //카드 UP
                    _btnCardOpen.enabled = false;
                    SetBlockRaycast( false );
                    if ( _canvasGroupCardFrame ) {
                        _canvasGroupCardFrame.alpha = 0f;
                    }

                    StartCoroutine( PlayCardUpAnimation_Co() );
                break;
                case CardPluckAnimationStep.CardEffect: //카드 이펙트
                    if ( _parentView ) {
                        _parentView.ShowCardEffect(_heroData);
                    }
                break;
                // The skip option is hidden once the hero starts being shown.
                case CardPluckAnimationStep.ShowHero:       //카드 꺼내기.
                    if ( _parentView ) {
                        _parentView.ShowHeroObject(_heroData);
                    }
                    fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.ActiveSkipAnimation, false );
                break;
                case CardPluckAnimationStep.CardDown:   //카드 내려볶기.
                    PlaySound( _soundNameCardDown, 0.0f );

                    // After 0.12 s the card drops; a non-joker then flips at once when skipping,
                    // or after 2 s through PlayAnimation_CardFlip.
                    _DelayFuncCall((call) => { 
                        PlayAnimation_JustCardDown(_parentView.isAnimationSkip);

                        //조커이면 카드 뒤집지 않는다.
                        if ( _isJoker == false ) {
                            //카드 뒤집기
                            if (_parentView.isAnimationSkip) {
                                PlayAnimatonByType(fcUI_CardPluck.CardPluckAnimationStep.CardFlip);
                            } else {
                                Invoke("PlayAnimation_CardFlip", 2.0f);
                            }
                        }
                    }, 0.12f );
                break;
                // Flip sounds and the hello-hero effect are used only in non-royal draws, and the
                // effect only for non-jokers.
                case CardPluckAnimationStep.CardFlip:   //뒤집기 사운드 필요.
                    PlayAnimation_JustCardFlip();

                    if ( _parentView && _parentView.isRoyalCardPluck == false ) {
                        PlaySound( _soundNameCardTurn, 0.0f );
                        PlaySound( _soundNameCardResult, 0.0f );
                        if ( _isJoker == false) {
                            _parentView.Invoke("ShowHelloHeroEffect", 0.1f );
                        }
                    }

                    // The parent decides whether to continue; it is given 60% of the current clip
                    // length as delay, and with skipping the next step is fixed to ShowCardFront.
                    if ( _parentView.CheckNextStepPlay( _animationStep )) {
                        if (_parentView.isAnimationSkip) {
                            _parentView.PlayNextAnimationStep(fcUI_CardPluck.CardPluckAnimationStep.ShowCardFront, _animator.GetCurrentAnimatorStateInfo(0).length * 0.6f);
                        } else {
                            _parentView.PlayNextAnimationStep(_animationStep, _animator.GetCurrentAnimatorStateInfo(0).length * 0.6f);
                        }
                    }
                break;
                case CardPluckAnimationStep.ShowCardFront: //카드 뒤집기 끝. 앞면 보여준다.
                        // Arriving directly from CardFlip, the animator is stopped and the front
                        // is revealed by swapping frame alphas; from any other step the front clip
                        // plays.
                        _animator.enabled = _prevAnimationStep != CardPluckAnimationStep.CardFlip;

                    if ( _animator.enabled ) {
                        _animator.Play( "UIA_HeroCardAnim5", 0, 0f );
                    } else {
                        _canvasGroupCardFrame.alpha   = 1f;
                        _canvasGroupCardFrameBack.alpha = 0f;
                    }

                    // The next step waits 30% of the clip length when the clip plays, or not at
                    // all when alphas were swapped.
                    float delayTime = _animator.enabled ? _animator.GetCurrentAnimatorStateInfo(0).length * 0.3f : 0f;
                    _parentView.PlayNextAnimationStep( _animationStep, delayTime );
                break;
                case CardPluckAnimationStep.JackPot:    //잭팟 처리.
                        ResetRotationAnimation();
                        // A jackpot exists when either tier gave bonus cards.
                        bool jack_pot = _transplantInfo._first_jackpot_card_ctn > 0 || _transplantInfo._second_jackpot_card_ctn > 0;
                            
                        if (_parentView.isAnimationSkip == true || jack_pot == false) {
                            //잭팟은 생략!
                            PlayAnimatonByType(fcUI_CardPluck.CardPluckAnimationStep.ShowResult);
                        }
                        else
                            fcUI_CardPluckManager.instance.PlayJokerAnimation(transform.position);
                    break;
                // Sends any pending herald, then hands the copied info to the parent's result
                // display.
                case CardPluckAnimationStep.ShowResult: //결과창
                    if ( _parentView ) {
                        _SendJackPotHerald();

                        ResetRotationAnimation();

                        if ( _parentView.isAnimationSkip == true ) {
                            PlayAnimation_JackpotText(fcUI_CardPluck.CardPluckAnimationStep.ShowResult, false );
                        }
                        // The base count is shown only when CheckShowResultReceiveCountText allows
                        // it; otherwise 0 is passed.
                        _parentView.ShowResult(_transplantInfo, CheckShowResultReceiveCountText() ? _receiveCardCountNoJackPot : 0);
                    }
                break;
            }

            // Only steps that passed the limit check are recorded here.
            _prevAnimationStep = step;
        }
    }

    /// <summary>
    /// Clears any spin left on the ready effects before the jackpot or result step.
    /// </summary>
    private void ResetRotationAnimation() {
        if (_scEffectCardReady) {
            _scEffectCardReady.transform.localRotation = Quaternion.identity;
        }

        if (_scEffectCardReadyGrade) {
            _scEffectCardReadyGrade.transform.localRotation = Quaternion.identity;
        }
    }

    /// <summary>
    /// Returns false only when more than one card arrived and either jackpot tier is positive.
    /// Example: 3 cards with a first-tier jackpot of 1 gives false, so ShowResult passes 0.
    /// </summary>
    private bool CheckShowResultReceiveCountText() {
        if (_receiveCardCount > 1)
        {
            if (_transplantInfo._first_jackpot_card_ctn > 0)
                return false;

            if (_transplantInfo._second_jackpot_card_ctn > 0)
                return false;
        }

        return true;
    }

    /// <summary>
    /// The shown total adds both jackpot counts back to the base, which equals _receiveCardCount;
    /// only a JackPot call without isSkip asks the parent for the next step.
    /// </summary>
    public void PlayAnimation_JackpotText(CardPluckAnimationStep step, bool isSkip = false ) {
        int first_jackpot_card_ctn = _transplantInfo._first_jackpot_card_ctn;
        int second_jackpot_card_ctn = _transplantInfo._second_jackpot_card_ctn;
        switch (step) {
        case CardPluckAnimationStep.JackPot:
            
            _parentView.ShowjackpotText(_receiveCardCountNoJackPot + first_jackpot_card_ctn + second_jackpot_card_ctn, _firstjackpot_color);
            //연출하고 넘김.
            break;
        case CardPluckAnimationStep.ShowResult:
            _parentView.ShowjackpotText(_receiveCardCountNoJackPot + first_jackpot_card_ctn + second_jackpot_card_ctn, _secondjackpot_color);
            break;
        }
        if ( step != CardPluckAnimationStep.ShowResult && isSkip == false ) {
            _parentView.PlayNextAnimationStep( _animationStep, 0f );
        }
    }

    /// <summary>
    /// (Event Func) 
    /// 카드뒤집기 애니메이션 실행.
    /// </summary>
    private void PlayAnimation_CardFlip() {
        // Called by name through Invoke from the CardDown step.
        SetCardPluckAnimationStep(CardPluckAnimationStep.CardFlip);
    }
    /// <summary>
    /// Plays the flip clip from the start without changing the step state.
    /// </summary>
    public void PlayAnimation_JustCardFlip() {
        _animator.enabled = true;
        _animator.Play( "UIA_HeroCardAnim4", 0, 0f );
    }

    /// <summary>
    /// 카드 내려놓는 애니메이션, CardReady 상태에서 애니메이션 실행하시면 앞에 애니메이션과 중복됩니다.
    /// </summary>
    public void PlayAnimation_JustCardDown(bool isSkip = false ) {        
        // The animator is switched off so the scale tween controls the card; this needs
        // _tweenScale and _canvasGroupCardFrameBack to exist.
        _animator.enabled = false;

        _ResetCardFrameBack();
        _canvasGroupCardFrameBack.alpha = 1f;

        PlayScaleAnimation();

        if ( _parentView ) {
            _parentView.ReleaseHeroObject();
        }
        
        if ( isSkip == false ) {
            // The landing effect is timed to the end of the scale tween and is skipped when
            // skipping.
            Invoke("SetAnimationEffectCardDown", _tweenScale.duration);
        }
    }

    /// <summary>
    /// (Event Func) 지정한 단계의 연출을 실행.
    /// </summary>
    /// <param name="step">Animation step.</param>
    public void PlayAnimatonByType( CardPluckAnimationStep step ) {
        // Public entry for moving to any step, used by the parent and by coroutines; it still
        // honors the step limit.
        SetCardPluckAnimationStep( step );
    }

    /// <summary>
    /// Replaces any existing ready effect at the effect anchor, 30 units forward on z, scaled by
    /// effectObjectScale.
    /// </summary>
    private void SetAnimationEffectCardReady() {
        if ( _goEffectPosition ) {
            DestroyEffectReady();
            _scEffectCardReady = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.CardPluck_Ready, _goEffectPosition, 0 );
            _scEffectCardReady.transform.localPosition = new Vector3(0, 0, -30);
            _scEffectCardReady.SetUIParticleSystemControl();
            _scEffectCardReady.SetParticleScaleRate( _effectObjectScale );
            _scEffectCardReady.SetParticleRestart();    //다시 재생해야 동그란게 사라짐.
            fcUIUtil.SetLayerRecursively( _scEffectCardReady.gameObject, fcLayer.p_ui ); //레이어 변경.
        }
    }


    /// <summary>
    /// Royal draws pick the grade effect from the hero's rarity; a rarity outside the four cases
    /// leaves Count, so no effect is created. Other draws always use the shared effect.
    /// </summary>
    private void SetAnimationEffectCardReadyGrade() {
        if ( _goEffectPosition ) {
            DestroyEffectReadyGrade();

            fcE_EFFECT_TYPE effectID = fcE_EFFECT_TYPE.Count;

            if ( _parentView.isRoyalCardPluck ) {
                fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( _transplantInfo._heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero );

                switch ( heroData._heroRarity ) {
                case HERO_RARITY_TYPE.Common:
                    effectID = fcE_EFFECT_TYPE.CardPluck_ReadyGradeCommon;
                break;
                case HERO_RARITY_TYPE.Magic:
                    effectID = fcE_EFFECT_TYPE.CardPluck_ReadyGradeMagic;
                break;
                case HERO_RARITY_TYPE.Rare:
                    effectID = fcE_EFFECT_TYPE.CardPluck_ReadyGradeRare;
                break;
                case HERO_RARITY_TYPE.Unique:
                    effectID = fcE_EFFECT_TYPE.CardPluck_ReadyGradeUnique;
                break;
                }
            } else {
                effectID = fcE_EFFECT_TYPE.CardPluck_ReadyGradeAll;
            }

            if ( effectID != fcE_EFFECT_TYPE.Count ) {
                _scEffectCardReadyGrade = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( effectID, _goEffectPosition, 0 );
                _scEffectCardReadyGrade.transform.localPosition = new Vector3(0, 0, -30);
                _scEffectCardReadyGrade.transform.localScale = Vector3.one;
                fcUIUtil.SetLayerRecursively( _scEffectCardReadyGrade.gameObject, fcLayer.p_ui ); //레이어 변경.
            }
        }
    }

    /// <summary>
    /// Called when the CardReady clip ends; input opens only when the draw was a purchase.
    /// </summary>
    private void SetInputReady() {
        if ( _parentView ) {
            _parentView.SetInputReady();
        }
        SetBlockRaycast( _parentView.isPurchase );
    }

    /// <summary>
    /// The handle is nulled after destroying, so repeated calls are harmless no-ops.
    /// </summary>
    public void DestroyEffectReadyGrade() {
        if ( _scEffectCardReadyGrade ) {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect( _scEffectCardReadyGrade );
            _scEffectCardReadyGrade = null;
        }
    }

    /// <summary>
    /// Same pattern as the grade effect: destroy once, then clear the handle.
    /// </summary>
    public void DestroyEffectReady() {
        if ( _scEffectCardReady ) {
            fcSingleton<fcEffectManager>.Instance.DestroyEffect( _scEffectCardReady );
            _scEffectCardReady = null;
        }
    }

    /// <summary>
    /// A positive delay defers the sound through DOTween's DelayedCall; zero or less plays it at
    /// once, as every call here does.
    /// </summary>
    private void PlaySound(string name, float delay = 0f) {
        if (delay > 0f) {
            DOVirtual.DelayedCall(delay, () => { 
                fcSingleton<fcSoundManager>.Instance.PlaySound(name, true, fcE_SOUND_MIXER_GROUP.UI, 1f, false);
            });
        } else {
            fcSingleton<fcSoundManager>.Instance.PlaySound(name, true, fcE_SOUND_MIXER_GROUP.UI, 1f, false);        
        }
    }

    /// <summary>
    /// The card-down effect is not stored, so nothing here destroys it later.
    /// </summary>
    private void SetAnimationEffectCardDown() {
        if ( _goEffectPosition ) {
            fcEffectObject effectObject = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.CardPluck_CardDown, _goEffectPosition, 0 );
            effectObject.SetUIParticleSystemControl();
            effectObject.SetParticleScaleRate( _effectObjectScale );
            effectObject.gameObject.transform.localPosition = new Vector3(0, 0, -30);
            fcUIUtil.SetLayerRecursively( effectObject.gameObject, fcLayer.p_ui ); //레이어 변경.
        }
    }

    /// <summary>
    /// Waits one frame, then drives the ring's rotation power down by a growing amount each frame
    /// until it reaches -10 or 3 s pass.
    /// </summary>
    private IEnumerator PlayCardUpAnimation_Co() {
        yield return null;

        if ( _scActionRotateRing ) {
            _scActionRotateRing._rotatePower = 0f;        
        }

        PlaySound(_soundNameCardTouch);
        PlaySound(_soundNameCardPick);

        float nextElapsedTime = 0f;
        float updateRate = 0.0f;
        // Example at 60 fps: updateRate grows about 0.0083 per frame, so the summed decrease
        // reaches 10 after about 48 frames, about 0.8 s.
        while ( nextElapsedTime < 3f ) {
            nextElapsedTime += Time.deltaTime;
            updateRate      += Time.deltaTime * 0.5f;
            if ( _scActionRotateRing ) {
                _scActionRotateRing._rotatePower = Mathf.Max( -10f, _scActionRotateRing._rotatePower -  updateRate * 1 );
                if ( _scActionRotateRing._rotatePower <= -10 ) {
                    break;
                }
            }
            yield return null;
        }

        // Moving to CardEffect and reopening input happen only after the spin finishes.
        PlayAnimatonByType( CardPluckAnimationStep.CardEffect );
        SetBlockRaycast( true );
    }

    /// <summary>
    /// Shows the card back with the ring reset to no rotation and no spin.
    /// </summary>
    private void _ResetCardFrameBack() {
        fcUIUtil.SetActive( _goCardFrameBack, true );
        if ( _goCardFrameBackRing ) {
            _goCardFrameBackRing.transform.localRotation = Quaternion.identity;    
        }
        if ( _scActionRotateRing ) {
            _scActionRotateRing._rotatePower = 0f;
        }
    }

    /// <summary>
    /// Stops the animator so it cannot turn the hidden back on again.
    /// </summary>
    public void HideCardFrameBack() {
        if ( _animator ) {
            _animator.enabled = false;
        }
        fcUIUtil.SetActive( _goCardFrameBack, false );
    }

    /// <summary>
    /// Setting the start scale first makes each replay begin from the start value.
    /// </summary>
    public void PlayScaleAnimation() {
        if ( _tweenScale ) {
            _tweenScale.transform.localScale = _tweenScale._startValue;
            _tweenScale.PlayAnimation();
        }
    }

    /// <summary>
    /// Runs the callback after a delay in seconds, measured in scaled time by WaitForSeconds; the
    /// bool argument is always true.
    /// </summary>
    private void _DelayFuncCall(Action<bool> call, float delay ) {
        StartCoroutine( _DelayFuncCall_Co( call, delay ) );
    }

    private IEnumerator _DelayFuncCall_Co(Action<bool> call, float delay ) {
        yield return new WaitForSeconds( delay );
        if ( call != null ) {
            call( true );
        }
    }
}
