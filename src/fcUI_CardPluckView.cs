/*
 * Presents one card draw on screen. It creates a reusable fcUI_CardPluck card under the card
 * position and spawns a hero model with costumes during the reveal. It also animates a gauge bar
 * showing owned card count and creates rarity-based effect objects. Callers run InitCardSize and
 * SetData first, then the StartAnimation_ methods, which read the copied TransplantInfo and scale
 * rate. Step order is handed back and forth between the card component and fcUI_CardPluckManager
 * through this view's index. ShowResult animates the count from old to new and then messages the
 * shop popup so the sequence can continue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Inherits fcMono; the card component created in Awake gets this view as its parentView and drives
/// it back through the public step methods.
/// </summary>
public class fcUI_CardPluckView : fcMono
{
	#region PRIVATE_VARIABLE
	/// <summary>
	/// 첫 포카뽑기시 나타나는 타이틀(사용하지 않는다면 널로 처리.)
	/// </summary>
	[SerializeField]
	private GameObject			_goHelloHeroTitle;
	/// <summary>
	/// cardFrame 포지션 오브젝트입니다.
	/// </summary>
	[SerializeField]
	private GameObject			_goCardPosition;
	/// <summary>
	/// _goCardPosition에 붙어있는 액션흔드는 컴포넌트 입니다.
	/// </summary>
	private fcUI_ActionShakePosition	_scActionShakePosition;
	/// <summary>
	/// 카드 프레임의 사이즈입니다.
	/// </summary>
	[SerializeField]
	private Vector2				_sizeCardFrame = Vector2.zero;
	/// <summary>
	/// 캐릭터가 나툴 포지션 오브젝트입니다.
	/// </summary>
	[SerializeField]
	private GameObject			_goHeroPosition;
	/// <summary>
	/// 나타날 캐릭터 오브젝트입니다.
	/// </summary>
	private GameObject			_goHero;
	/// <summary>
	/// 나타날 캐릭터의 에니메이션 변수입니다.
	/// </summary>
	private fcAnimationController	_heroAnimation;
	/// <summary>
	/// 상단의 보유한 카드장 수에 대한 게이지바 입니다.
	/// </summary>
	[SerializeField]
	private GameObject			_goGaugeBar;
	/// <summary>
	/// 게이지바 캔버스 그룹입니다.
	/// </summary>
	private CanvasGroup			_canvasGroupGaugeBar;
	/// <summary>
	/// 게이지바의 게이지 이미지입니다.
	/// </summary>
	private Image				_imgHeroCountGaugeBar;
	/// <summary>
	/// 게이지바에 게이지에 대한 수치입니다.
	/// </summary>
	private Text				_txtHeroCountNum;
	/// <summary>
	/// 게이지채워지는 이펙트입니다.
	/// </summary>
	[SerializeField]
	private GameObject			_goGaugeEffect;
	/// <summary>
	/// 캐릭터 멘트 오브젝트에 붙어있는 액션의 fade 컴포넌트입니다.
	/// </summary>
	[SerializeField]
	private fcUI_FadeAction		_scHeroMentFadeAction;
	/// <summary>
	/// 캐릭터 멘트입니다.
	/// </summary>
	[SerializeField]
	private Text				_txtHeroMent;
	/// <summary>
	/// 캐릭터를 나타낼때 캐릭터 주변 block 이미지의 캔버스 그룹입니다.
	/// </summary>
	[SerializeField]
	private CanvasGroup			_canvasGroupSplashCover;
	/// <summary>
	/// Alpha action taken from the splash cover object in Awake; it stays disabled until the
	/// reveal, where RestartAction runs after the ShowHero step has started.
	/// </summary>
	private fcUI_ActionAlpha		_scActionAlphaSplashCover;
	/// <summary>
	/// 응답대기 상태 텍스트입니다.
	/// </summary>
	[SerializeField]
	private GameObject			_goTouchText;
	/// <summary>
	/// 하단 응답대기 상태 텍스트입니다.
	/// </summary>
	[SerializeField]
	private Text                    _txtTouch;
	/// <summary>
	/// 조커발동시 보유카드에서 jackpot 될때의 뜨는 text
	/// </summary>
	[SerializeField]
	private GameObject              _goJackpot;
	/// <summary>
	/// These three are read from _goJackpot in Awake: the text receives the count, the canvas group
	/// alpha shows or hides it, and the scale tween plays each time it is shown.
	/// </summary>
	private Text				_txtJackpot;
	private CanvasGroup			_cgJackpot;
	private fcTweenScale		_tweenScale;
	/// <summary>
	/// 영웅의 뉴태그 이미지입니다.
	/// </summary>
	[SerializeField]
	private GameObject			_goNewTag;
	/// <summary>
	/// Only exposed through the tweenPos property; this class never plays it itself.
	/// </summary>
	[SerializeField]
	private fcTweenPosition		_tweenPos;
	/// <summary>
	/// Anchor passed to fcUI_PlayerStatus for the added-card status animation at the end of the
	/// result coroutine.
	/// </summary>
	[SerializeField]
	private GameObject			_goCardStatusAnchor;
	/// <summary>
	/// Created once from the CARD_PLUCK prefab in Awake and reused for every draw; it stays null
	/// when no card position object exists, which is why several methods check it first.
	/// </summary>
	private fcUI_CardPluck		_cardPluck;
	/// <summary>
	/// Rarity effect created before the hero reveal; _DestroyEffectShowHero destroys it and clears
	/// the reference, so every reset path can call it repeatedly.
	/// </summary>
	private fcEffectObject		_effectObjShowHero;
	/// <summary>
	/// Created by ShowHelloHeroEffect, repositioned during the result count animation and released
	/// by _DestroyEFfectHelloHero.
	/// </summary>
	private fcEffectObject		_effectObjHelloHero;
	private bool				_isRoyalCardPluck	= false;
	private bool				_isPurchase			= false;
	/// <summary>
	/// When true, the ment fade is not started and the result coroutine waits one frame instead of
	/// one second; StartAnimation_CardUp also jumps straight to CardFlip.
	/// </summary>
	private bool				_isAnimationSkip	= false;
	/// <summary>
	/// Cleared whenever a new card is prepared; only SetInputReady sets it back to true.
	/// </summary>
	private bool				_isInputReady		= false;
	/// <summary>
	/// Own instance filled through Copy in SetData, so this view keeps its values independent of
	/// the caller's object; a null _heroInfo here means no card is set.
	/// </summary>
	private TransplantInfo 		_transplantInfo 	= new TransplantInfo();
	/// <summary>
	/// Deck position of this card; sent to the manager when the next step is requested, and only
	/// index 0 plays the gauge-up sound.
	/// </summary>
	private int					_index;
	[SerializeField]
	private float				_effectScaleRate	= 1f;
	/// <summary>
	/// Forwarded to fcUI_CardPluck.SetData by the start methods; PlayAnimation_Joker passes true
	/// regardless of this value.
	/// </summary>
	private bool 				_isJoker;
	#endregion

	#region PROPERTY
	/// <summary>
	/// 카드 프레임의 사이즈입니다.
	/// </summary>
	public Vector2 sizeCardFrame				{ get { return _sizeCardFrame; } }

	/// <summary>
	/// Read-only access to the serialized position tween.
	/// </summary>
	public fcTweenPosition tweenPos {
		get {
			return this._tweenPos;
		}
	}
	/// <summary>
	/// 카드 비율입니다.
	/// </summary>
	public float effectScaleRate				{ set { _effectScaleRate = value; } }
	/// <summary>
	/// 카드 포카뽑기 활성화 유무입니다.
	/// </summary>
	public bool isEnableCardPlcuk				{ get { return _transplantInfo._heroInfo != null ? true : false; } }
	/// <summary>
	/// 카드 포카뽑기 클래스 입니다.
	/// </summary>
	public fcUI_CardPluck cardPluck				{ get { return _cardPluck; } }
	/// <summary>
	/// 로얄 포카뽑기 여부입니다.
	/// </summary>
	public bool	isRoyalCardPluck				{ get { return _isRoyalCardPluck; } }
	/// <summary>
	/// 구매 포카뽑기 여부입니다.
	/// </summary>
	public bool	isPurchase						{ get { return _isPurchase; } }
	/// <summary>
	/// 에니매이션 스킵 여부입니다.
	/// </summary>
	public bool	isAnimationSkip					{ get { return _isAnimationSkip; } set { _isAnimationSkip = value; } }
	/// <summary>
	/// 에니매이션 플레이가 완료되었는지 여부 입니다.
	/// </summary>
	public bool isAnimationDone					{ get { return animationStep == fcUI_CardPluck.CardPluckAnimationStep.ShowResult; } }
	/// <summary>
	/// 화면 터치가 되는 상태인지 판단하는 변수 입니다.
	/// </summary>
	public bool	isInputReady					{ get { return _isInputReady; } }
	/// <summary>
	/// 에니매이션 단계별 입니다.
	/// </summary>
	public fcUI_CardPluck.CardPluckAnimationStep animationStep { get { return _cardPluck ? _cardPluck.animationStep : fcUI_CardPluck.CardPluckAnimationStep.ShowResult; } }
	#endregion
	#region MONOBEHAVIOUR_CALLBACK
	/// <summary>
	/// 초기화의 용도로 시작점을 같이 쓴다 .
	/// </summary>
	private void Awake()
	{
		// Each unassigned serialized reference falls back to a child found by name, so the prefab
		// works whether or not the inspector fields are filled.
		if( !_goHelloHeroTitle )
		{
			_goHelloHeroTitle = fcUIUtil.FindChild( gameObject, "HelloHeroTitle" );
		}
		// The title stays hidden until ShowHelloHeroEffect turns it on.
		fcUIUtil.SetActive( _goHelloHeroTitle, false );
		if( _txtTouch )
		{
			// The touch prompt text comes from the game text table under this key.
			_txtTouch.text = fcSingleton<fcGameText>.Instance.GetText( "UI_CardPluck_TouchScreen" );
		}
		if( !_goGaugeEffect )
		{
			_goGaugeEffect = fcUIUtil.FindChild( gameObject, "GaugeEffect" );
		}
		if( !_goHeroPosition )
		{
			_goHeroPosition = fcUIUtil.FindChild( gameObject, "HeroPosition" );
		}
		if( !_goCardPosition )
		{
			_goCardPosition = fcUIUtil.FindChild( gameObject, "CardPosition" );
		}
		// The card component is only built when a card position exists; all later draws reuse this
		// one instance.
		if( _goCardPosition )
		{
			GameObject goInstance = null;
			fcUIUtil.CreateUIInstanceObject( out goInstance, fcResourceManager.LoadPrefab( AssetName.Prefab.CARD_PLUCK, fcE_Preload_Type.None ), _goCardPosition );
			_cardPluck = goInstance.GetComponent<fcUI_CardPluck>();
			_cardPluck.parentView = this;
			// Awake runs before InitCardSize, so this passes the serialized rate; the start
			// methods pass the current rate again.
			_cardPluck.effectObjectScale = _effectScaleRate;
			_scActionShakePosition = _goCardPosition.GetComponent<fcUI_ActionShakePosition>();
			if( _scActionShakePosition )
			{
				// The shake component is reset and disabled so the card rests in place until the
				// reveal coroutine enables it.
				_scActionShakePosition.ResetPosition();
				_scActionShakePosition.enabled = false;
			}
		}

		if( !_goGaugeBar )
		{
			_goGaugeBar = fcUIUtil.FindChild( gameObject, "GaugeBar" );
		}
		if( _goGaugeBar )
		{
			// The gauge image and count text are looked up as children named "Cover" and "Text".
			fcUIUtil.FindComponent<Image>( _goGaugeBar, "Cover", ref _imgHeroCountGaugeBar );
			fcUIUtil.FindComponent<Text>( _goGaugeBar, "Text", ref _txtHeroCountNum );

			// A CanvasGroup is added when missing because the result coroutine fades the gauge in
			// through its alpha.
			_canvasGroupGaugeBar = _goGaugeBar.GetComponent<CanvasGroup>();
			if( !_canvasGroupGaugeBar )
			{
				_canvasGroupGaugeBar = _goGaugeBar.AddComponent<CanvasGroup>();
			}
			if( _imgHeroCountGaugeBar )
			{
				_imgHeroCountGaugeBar.fillAmount = 0f;
			}
			if( _txtHeroCountNum )
			{
				_txtHeroCountNum.text = string.Empty;
			}

			// The gauge is shown only during the result coroutine.
			_goGaugeBar.SetActive( false );
		}

		//조커 관련 GameObject가 있는지 여부 체크 
		if(this._goJackpot){
			// The text, scale tween and canvas group are all taken from the same jackpot object.
			this._txtJackpot = this._goJackpot.GetComponent<Text>();

			this._tweenScale = this._goJackpot.GetComponent<fcTweenScale> ();

			this._cgJackpot = this._goJackpot.GetComponent<CanvasGroup> ();

			//처음에 생성시 지워주자..비활성화 할 수도 있지만.. 애니메이션파일이 그대로 있다라는 조건에 비활성화 하는 의미는 없는 것 같음
			this.SetActiveJackpotText( false );
		}

		// After every scale tween ends, ResetTextScale snaps the text to the tween's target scale.
		if(this._tweenScale){
			this._tweenScale.AddEndEventCallback (this.ResetTextScale);
		}

		if(this._txtHeroMent) {
			this._txtHeroMent.text = string.Empty;
		}

		if(this._canvasGroupSplashCover){
			// The splash cover starts fully transparent and its alpha action disabled; the reveal
			// coroutine sets the alpha to 1 and restarts the action.
			this._canvasGroupSplashCover.alpha = 0f;
			this._scActionAlphaSplashCover = this._canvasGroupSplashCover.gameObject.GetComponent<fcUI_ActionAlpha>();
			if(this._scActionAlphaSplashCover){
				this._scActionAlphaSplashCover.enabled = false;
			}
		}

		// The touch prompt is hidden until a caller enables it with SetActiveTouchText.
		this.SetActiveTouchText( false );
		if(this._scHeroMentFadeAction){
			// The ment fade's delay, speed and starting alpha are set once here; the hero reveal
			// coroutine only calls StartAnimation.
			this._scHeroMentFadeAction.startDelay = 1f;
			this._scHeroMentFadeAction.animationSpeedPerSec = 0.5f;
			this._scHeroMentFadeAction.startAlpha = 1f;
		}
	}

	/// <summary>
	/// The effect objects are returned to fcEffectManager when this view is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		this._DestroyEffectShowHero();
		this._DestroyEFfectHelloHero();
	}

	private void OnDisable()
	{
		// On disable the view destroys the effects and the hero model and hides the splash cover,
		// title and gauge, so the next draw starts from a blank state.
		this._DestroyEffectShowHero();
		this._DestroyEFfectHelloHero();

		this.ReleaseHeroObject();

		if(this._canvasGroupSplashCover) {
			this._canvasGroupSplashCover.alpha = 0f;
		}

		if(this._scActionAlphaSplashCover){
			this._scActionAlphaSplashCover.enabled = false;
		}

		fcUIUtil.SetActive( _goHelloHeroTitle, false );

		this._goGaugeBar.SetActive( false );
	}
	#endregion
	#region PUBLIC_METHOD
	/// <summary>
	/// Scales this RectTransform so its powValue-norm size matches the card frame. Example:
	/// powValue 2, frame 300x400 gives 500; sizeDelta 600x800 gives 1000, so every axis scales to
	/// 0.5. A zero sizeDelta leaves the divisor at zero.
	/// </summary>
	public void InitCardSize(float powValue)
	{
		RectTransform scRectTransform = GetComponent<RectTransform>();
		float fRate = Mathf.Sqrt( Mathf.Pow( sizeCardFrame.x, powValue ) + Mathf.Pow( sizeCardFrame.y, powValue ) ) / Mathf.Sqrt( Mathf.Pow( scRectTransform.sizeDelta.x, powValue ) + Mathf.Pow( scRectTransform.sizeDelta.y, powValue ) );
		scRectTransform.localScale = new Vector3( fRate, fRate, fRate );
		// The same rate is kept as the particle scale, which the start methods then pass to the
		// card.
		effectScaleRate = fRate;
	}
	/// <summary>
	/// 포카 뽑기 시작전에 설정이 필요한 데이터들을 세팅합니다.
	/// </summary>
	/// <param name="transplantInfo">영웅 데이타</param>
	/// <param name="isroyalcardpluck">로얄 포카 여부</param>
	/// <param name="isPurchase">구매 여부를 추가하였다. 기존 로얄로비 여부를 직접 판단하여 연출량을 조절해왔으나 추후 구매여부에 따른 연출량 조절이 추가될 수 있으므로 변수를 사용하였다.</param>
	/// <param name="index">deck의 상위 몇번째 카드인지.</param>
	/// <param name="isjoker">Is joker.</param>
	public void	SetData( TransplantInfo transplantInfo, int index, bool isroyalcardpluck, bool ispurchase, bool isanimationskip, bool isJoker = false )
	{
		// Stores this draw's flags; _isPurchase is only exposed through the isPurchase property.
		_index = index;
		_isRoyalCardPluck = isroyalcardpluck;
		_isPurchase = ispurchase;
		_isAnimationSkip = isanimationskip;
		// Copy fills the view's own TransplantInfo; the argument's _heroInfo must be non-null
		// because its hero_key is read on the next line.
		_transplantInfo.Copy( transplantInfo );
		this._isJoker = isJoker;
		fcDataInfoHero dataHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( transplantInfo._heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero );
		if( dataHero != null )
		{
			// Loads the hero prefab before the reveal; the returned object is not kept here.
			fcResourceManager.LoadPrefab( dataHero._hero_prefab, fcE_Preload_Type.None );
		}

		// Clears visuals left over from a previous card: jackpot text, new tag and ment object are
		// hidden, and the gauge colour returns to the non-upgrade colour.
		this.SetActiveJackpotText (false);
		_goNewTag.SetActive( false );
		this._scHeroMentFadeAction.gameObject.SetActive (false);
		SetGuageBarColor( false );
	}
	/// <summary>
	/// 포카 뽑기가 시작됩니다. 초기값 카드 뒤집기 상태로 나타납니다. ( InitCardSize( )와 SetData( ) 함수가 호출된 후에 실행하여야 합니다.)
	/// </summary>
	public void	StartAnimation_Ready()
	{
		// 설정 해놓은 영웅이 있을 때만!!!!! 포카 뽑기 진행
		if( _transplantInfo._heroInfo != null )
		{
			// 포카 뽑기 이펙트 해제
			_DestroyEffectShowHero();
			// Clears effects, splash cover, title and gauge left over from a previous card before
			// the card is shown again.
			_DestroyEFfectHelloHero();
			if(this._canvasGroupSplashCover) {
				this._canvasGroupSplashCover.alpha = 0f;
			}
			if(this._scActionAlphaSplashCover){
				this._scActionAlphaSplashCover.enabled = false;
			}
			fcUIUtil.SetActive( _goHelloHeroTitle, false );
			this._goGaugeBar.SetActive( false );
			// 포카 출력
			_cardPluck.gameObject.SetActive( true );
			// SetData is called on every start because the same card component is reused between
			// draws.
			_cardPluck.SetData( _transplantInfo, _isRoyalCardPluck, this._isJoker );
			// The current scale is passed again because InitCardSize may have changed it after
			// Awake.
			_cardPluck.effectObjectScale = _effectScaleRate;
			// The draw begins at the CardReady step; _isInputReady stays false until SetInputReady
			// is called.
			_cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.CardReady);


			// 입력 상태 변경
			_isInputReady = false;
		}
	}

	/// <summary>
	/// 카드 앞면으로 나오게 한다.
	/// </summary>
	public void	StartAnimation_ShowCardFront()
	{
		// 설정 해놓은 영웅이 있을 때만!!!!! 포카 뽑기 진행
		if( _transplantInfo._heroInfo != null )
		{
			// 포카 뽑기 이펙트 해제
			_DestroyEffectShowHero();
			// Uses the same reset as StartAnimation_Ready, but jumps straight to ShowCardFront and
			// does not change _isInputReady.
			_DestroyEFfectHelloHero();
			if(this._canvasGroupSplashCover) {
				this._canvasGroupSplashCover.alpha = 0f;
			}
			if(this._scActionAlphaSplashCover){
				this._scActionAlphaSplashCover.enabled = false;
			}
			fcUIUtil.SetActive( _goHelloHeroTitle, false );
			this._goGaugeBar.SetActive( false );
			// 포카 출력
			_cardPluck.gameObject.SetActive( true );
			_cardPluck.SetData( _transplantInfo, _isRoyalCardPluck, this._isJoker );
			_cardPluck.effectObjectScale = _effectScaleRate;
			// Plays ShowCardFront directly, skipping the steps before it.
			_cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.ShowCardFront);
		}
	}


	public void StartAnimationSkip() {
	}

	/// <summary>
	/// 카드가 날아 올라옵니다.
	/// </summary>
	public void	StartAnimation_CardUp()
	{
		//에니매이션이 스킵되면 대기시간을 주지 않는다
		if( _cardPluck && _cardPluck.animationStep == fcUI_CardPluck.CardPluckAnimationStep.CardReady )
		{
			// 포카 뽑기 에니매이션 스킵
			if( _isAnimationSkip )
			{
				// Only acts while the card is in CardReady, so calls made in any other step do
				// nothing; skip mode jumps to CardFlip instead of CardUp.
				StartAnimationbyStepType( fcUI_CardPluck.CardPluckAnimationStep.CardFlip );
			}
			else
			{
				_cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.CardUp );
			}
		}
	}
	/// <summary>
	/// Forwards any step to the card component when it exists.
	/// </summary>
	public void	StartAnimationbyStepType( fcUI_CardPluck.CardPluckAnimationStep step )
	{
		if( _cardPluck )
		{
			_cardPluck.PlayAnimatonByType(step);
		}
	}

	/// <summary>
	/// Effects are destroyed before the hero check, so they are cleared even when the sequence
	/// ends.
	/// </summary>
	public void	NextCardPluck()
	{
		// 포카 뽑기 이펙트 해제
		_DestroyEffectShowHero();
		_DestroyEFfectHelloHero();
		// 설정 해놓은 영웅이 있을 때만!!!!! 포카 뽑기 진행
		if( _transplantInfo._heroInfo != null )
		{
			fcUIUtil.SetActive( _goHelloHeroTitle, false );
			if(this._canvasGroupSplashCover) {
				this._canvasGroupSplashCover.alpha = 0f;
			}
			if(this._scActionAlphaSplashCover){
				this._scActionAlphaSplashCover.enabled = false;
			}
			this._goGaugeBar.SetActive( false );
			// 포카 리셋
			_cardPluck.gameObject.SetActive( false );
			_cardPluck.gameObject.SetActive( true );
			_cardPluck.SetData( _transplantInfo, _isRoyalCardPluck, this._isJoker);
			_cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.CardReady );
			// 입력 상태 변경
			_isInputReady = false;
		}
		else
		{
			// With no hero set there is no next card, so the shop card-pluck popup receives
			// ClickExit.
			fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.ClickExit );
		}
	}
	/// <summary>
	/// 뒤집힌 카드(back) 위에 영웅을 나타냅니다.
	/// </summary>
	/// <param name="heroData"></param>
	public void	ShowHeroObject( fcDataInfoHero heroData )
	{
		// The reveal needs both a hero position and hero data; otherwise nothing starts.
		if( !_goHeroPosition || heroData == null )
		{
			return;
		}
		StartCoroutine( _PlayAnimationShowHero( heroData ) );
	}
	
	/// <summary>
	/// Removes any previous hero model and reveal effect, then runs the pre-reveal coroutine.
	/// </summary>
	public void ShowCardEffect( fcDataInfoHero heroData )
	{
		if( heroData == null )
		{
			return;
		}
		ReleaseHeroObject();
		StartCoroutine( _PlayAnimationBeforeShowHeroEffect( heroData ) );
	}

	/// <summary>
	/// Waits one frame, then picks the rarity effect; Count serves as the "no matching rarity"
	/// value, and in that case no effect is created.
	/// </summary>
	private IEnumerator _PlayAnimationBeforeShowHeroEffect( fcDataInfoHero heroData ) {
		yield return null;
		fcE_EFFECT_TYPE effectType = fcE_EFFECT_TYPE.Count;
		switch( heroData._heroRarity )
		{
		case HERO_RARITY_TYPE.Common:
			effectType = fcE_EFFECT_TYPE.CardPluck_ShowHeroBeforeCommon;
			break;
		case HERO_RARITY_TYPE.Magic:
			effectType = fcE_EFFECT_TYPE.CardPluck_ShowHeroBeforeMagic;
			break;
		case HERO_RARITY_TYPE.Rare:
			effectType = fcE_EFFECT_TYPE.CardPluck_ShowHeroBeforeRare;
			break;
		case HERO_RARITY_TYPE.Unique:
			effectType = fcE_EFFECT_TYPE.CardPluck_ShowHeroBeforeUnique;
			break;
		}

		if( effectType != fcE_EFFECT_TYPE.Count )
		{
			// The effect is parented under the card position, moved to z -350 in local space,
			// scaled by _effectScaleRate, restarted and placed on the p_ui layer.
			_effectObjShowHero = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( effectType, _goCardPosition );
			_effectObjShowHero.gameObject.transform.localPosition = new Vector3( 0f, 0f, -350f );
			_effectObjShowHero.SetUIParticleSystemControl();
            _effectObjShowHero.SetParticleScaleRate(_effectScaleRate);
            _effectObjShowHero.SetParticleRestart();
            fcUIUtil.SetLayerRecursively( _effectObjShowHero.gameObject, fcLayer.p_ui );
		}

		// The card shakes while the effect plays; shaking stops after 1.5 seconds and resets the
		// position.
		if(_scActionShakePosition)
		{
			_scActionShakePosition.enabled = true;
			_scActionShakePosition.StartAction();
		}
		// The effect object is switched off and back on one frame later before the timed waits.
		_effectObjShowHero.gameObject.SetActive( false );

		yield return null;
		_effectObjShowHero.gameObject.SetActive( true );
		yield return new WaitForSeconds( 1.5f );

		if( _scActionShakePosition)
		{
			_scActionShakePosition.ResetPosition();
			_scActionShakePosition.enabled = false;
		}

		// After a further 0.3 seconds, about 1.8 seconds in total, the card back and its
		// ready-grade effect are removed.
		yield return new WaitForSeconds( 0.3f );


		_cardPluck.HideCardFrameBack();
		_cardPluck.DestroyEffectReadyGrade();

		// This branch reads the manager's royal flag, not this view's; non-royal skipped draws go
		// straight to CardFlip and skip the hero reveal.
		if( !fcUI_CardPluckManager.instance.isRoyalCardPluck && this._isAnimationSkip )
		{
            _cardPluck.PlayAnimatonByType(fcUI_CardPluck.CardPluckAnimationStep.CardFlip);
        }
		else
		{
			// The splash cover is set to full alpha only when its alpha action exists; 0.2 seconds
			// after ShowHero starts, RestartAction runs on it.
			if( this._canvasGroupSplashCover && this._scActionAlphaSplashCover ) {
				this._canvasGroupSplashCover.alpha = 1f;
			}

            _cardPluck.PlayAnimatonByType(fcUI_CardPluck.CardPluckAnimationStep.ShowHero);
			yield return new WaitForSeconds( 0.2f );
			if( this._scActionAlphaSplashCover ) {
				this._scActionAlphaSplashCover.RestartAction();
			}
		}
	}

	private IEnumerator	_PlayAnimationShowHero( fcDataInfoHero heroData )
	{
		ReleaseHeroObject();
		// In royal or skip mode the prefab is only loaded and no model is created. _goHero and
		// _heroAnimation then stay null, so the pluck animation below is not played.
		if( this._isRoyalCardPluck || this._isAnimationSkip )
		{
			fcResourceManager.LoadPrefab( heroData._hero_prefab, fcE_Preload_Type.None );
		}else
		{
			// Non-royal, non-skip path: the character is loaded and instantiated, then attached
			// under the hero position with base parts, data scale and no rotation.
			_goHero = fcCombineCharacter.LoadCharacterPrefabAndInstantiate( heroData._hero_prefab, fcE_Preload_Type.None );
			fcUIUtil.ChangeParent( _goHero, this._goHeroPosition );
			fcCombineCharacter.Change_BaseParts( _goHero, fcE_Preload_Type.None );
			_goHero.transform.localPosition = Vector3.zero;
			_goHero.transform.localScale	= new Vector3( heroData._scale, heroData._scale, heroData._scale );
			_goHero.transform.localRotation	= Quaternion.identity;
            // The animation controller is added at runtime, so _heroAnimation exists only on this
            // path.
            _heroAnimation = _goHero.AddComponent<fcAnimationController>();

            HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfoByKey(heroData._key);
            if (heroInfo != null) {
                fcHeroEquipCostumeInfo equipInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(heroInfo.hero_no);

                // Each equipped costume key is applied to the model; zero keys and keys without
                // costume data are skipped.
                for(int i = 0; i < equipInfo.costume_key_list.Length; ++i) {
                    if(equipInfo.costume_key_list[i] == 0) {
                        continue;
                    }

                    fcDataInfoCostume costumeData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(equipInfo.costume_key_list[i], fcE_DATAINFO_TYPE.Costume);
                    if (costumeData == null) {
                        continue;
                    }

                    fcCombineCharacter.EquipCharacterParts(_goHero, costumeData._model, heroInfo.costume_view_option, costumeData._costume_type);
                }
            }
            // A shadow is created under the new model.
            fcCharacter.CreateCharacterShadow( _goHero, true );
        }

		// The hero model is put on the p_ui layer.
		fcUIUtil.SetLayerRecursively( _goHero, fcLayer.p_ui );

		// Two seconds is the fallback hold time when no animation length can be read.
		float fDefaultAnimationTime = 2f;
		// An empty _cardPluckAnimation leaves the 2 second fallback in place.
		if( _heroAnimation && heroData._cardPluckAnimation != string.Empty )
		{
			_heroAnimation.PlayPose( heroData._cardPluckAnimation, true, "Idle", 0.05f );
			AnimationClip scAnimClip = _heroAnimation.GetAnimationClip( heroData._cardPluckAnimation );
			if( scAnimClip )
			{
				// When the clip is found, its length becomes the hold time.
				fDefaultAnimationTime = scAnimClip.length;
			}
			else
			{
				// null 뜨는 경우엔 idle 대신 목표 애니메이션 플레이
				yield return new WaitForSeconds( 0.6f );
				// After 0.6 seconds the length of the current animator state is used; these 0.6
				// seconds are not counted in the hold time below.
				AnimatorStateInfo scAnimStateInfo = _heroAnimation.GetCurrentAnimatorStateInfo();
				fDefaultAnimationTime = scAnimStateInfo.length;
			}
		}

		if( heroData._cardPluckVoice != string.Empty )
		{
			// The voice plays only when the hero data names one.
			fcSingleton<fcSoundManager>.Instance.PlaySound( heroData._cardPluckVoice, true, fcE_SOUND_MIXER_GROUP.NPC_Voice );
		}

		if( _txtHeroMent )
		{
			_txtHeroMent.text = heroData._cardPluckMentText;
		}
		// The ment text is always assigned, but its fade only starts outside skip mode.
		if( _scHeroMentFadeAction && !this._isAnimationSkip)
		{
            _scHeroMentFadeAction.gameObject.SetActive(true);
            _scHeroMentFadeAction.StartAnimation();
		}

        AudioClip voiceSound = fcSingleton<fcSoundManager>.Instance.LoadSound(heroData._cardPluckVoice);
        // The hold time is the longer of voice length plus 0.1 and the animation time. Example: a
        // 2.4 s voice and a 1.8 s clip give 2.5 s; with no voice clip the wait is the animation
        // time.
        yield return new WaitForSeconds((voiceSound == null) ? fDefaultAnimationTime : Mathf.Max(voiceSound.length + 0.1f, fDefaultAnimationTime));
		// 나타나는 이펙트 해제
		_DestroyEffectShowHero();

		// After the hold, the reveal effect is removed and the card moves on to CardDown.
		_cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.CardDown );
	}

	public void HideHeroObject() {
		StartCoroutine( _PlayHideHeroObject() );
	}

	/// <summary>
	/// The ment fade is switched to fade-in. The model then moves toward local z 10 at 20 units per
	/// second, so from z 0 it takes half a second.
	/// </summary>
	private IEnumerator _PlayHideHeroObject() {
		if(_scHeroMentFadeAction) {
			_scHeroMentFadeAction.isFadeIn = true;
		}
		yield return null;
		if(_goHero) {
			Vector3 v3Position = _goHero.transform.localPosition;
			while(v3Position.z < 10f) {
				v3Position.z = Mathf.Min( 10f, v3Position.z + Time.deltaTime * 20f );
				// _goHero is checked again each frame because ReleaseHeroObject can clear it while
				// the loop waits.
				if(_goHero) {
					_goHero.transform.localPosition = v3Position;
				}
				yield return null;
			}
		}
		// After the move, the model is released; this also runs when no model was shown.
		ReleaseHeroObject();
	}

	/// <summary>
	/// Detaching before Destroy takes the model out of the hierarchy right away, because Destroy is
	/// only carried out at the end of the frame.
	/// </summary>
	public void ReleaseHeroObject() {
		if(_goHero) {
			_goHero.transform.SetParent( null );
			Destroy( _goHero );
			_goHero = null;
			_heroAnimation = null;
		}
		_DestroyEffectShowHero();
	}

    /// <summary>
    /// Shows the title and replaces any existing hello effect with one for the hero's rarity,
    /// created under this view and set to the p_ui layer.
    /// </summary>
    public void ShowHelloHeroEffect()
	{
        fcUIUtil.SetActive(_goHelloHeroTitle, true );

        _DestroyEFfectHelloHero();
        fcE_EFFECT_TYPE effectType = fcE_EFFECT_TYPE.Count;
		fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( _transplantInfo._heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero );
		switch( heroData._heroRarity )
		{
		case HERO_RARITY_TYPE.Common:
			effectType = fcE_EFFECT_TYPE.CardPluck_HelloHeroGradeCommon;
			break;
		case HERO_RARITY_TYPE.Magic:
			effectType = fcE_EFFECT_TYPE.CardPluck_HelloHeroGradeMagic;
			break;
		case HERO_RARITY_TYPE.Rare:
			effectType = fcE_EFFECT_TYPE.CardPluck_HelloHeroGradeRare;
			break;
		case HERO_RARITY_TYPE.Unique:
			effectType = fcE_EFFECT_TYPE.CardPluck_HelloHeroGradeUnique;
			break;
		}

		if( effectType != fcE_EFFECT_TYPE.Count )
		{
			_effectObjHelloHero = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( effectType, this.gameObject, 1 );
			fcUIUtil.SetLayerRecursively( _effectObjHelloHero.gameObject, fcLayer.p_ui );
		}
	}

	/// <summary>
	/// 연출에 대한 리워드를 지급합니다. ClearAnimationDone_Co
	/// </summary>
	/// <param name="transplantInfo">Transplantenter Info</param>
	public void ShowResult( TransplantInfo transplantInfo, int receiveCount )
	{
		// Runs the result coroutine, which ends by messaging the popup with
		// SetCurrentCardPluckState.
		StartCoroutine( ClearAnimationDone_Co( transplantInfo, receiveCount ) );
	}
	/// <summary>
	/// Uses one colour for a full or upgradeable gauge and another for normal progress; SetData
	/// resets the gauge to the normal colour.
	/// </summary>
	private void SetGuageBarColor(bool isUpgrade)
    {
        if (this._imgHeroCountGaugeBar){
            this._imgHeroCountGaugeBar.color = isUpgrade ? new Color32 (0x24, 0xFB, 0xFF, 0xFF) : new Color32 (0xFF, 0xD8, 0x00, 0xFF);
        }
    }
	/// <summary>
	/// Works on the transplantInfo argument, while the new-tag check near the end reads this view's
	/// own _transplantInfo.
	/// </summary>
	private IEnumerator ClearAnimationDone_Co( TransplantInfo transplantInfo, int receiveCount )//이펙트 완료 이후에 포카뽑기 해제하고 넘겨준다
	{
		// 스킵 모드 활성화 시 빠른 작동을 위해 딜레이 해제
		if( !_isAnimationSkip )
			yield return new WaitForSeconds( 1f );
		else
			yield return null;

		// 조커일시 받은 갯수를 보여준다 
        if(receiveCount > 0)
        {
			// The jackpot count is shown only for a positive receiveCount.
			this.ShowjackpotText(receiveCount);
        }
        // 카드 장수 증가
        fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( transplantInfo._heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero );
		fcDataInfoHeroUpgrade heroUpgradeData = null;
		// Upgrade requirements are only looked up below the maximum grade; at the maximum grade
		// the solo text is used and the bar is sized by the current count.
		if( transplantInfo._heroInfo.grade < fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade )
		{
			heroUpgradeData = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData( heroData._heroRarity, (HERO_GRADE_TYPE)transplantInfo._heroInfo.grade );
		}

		// 보유 카드수 변경 연출
		if( transplantInfo._heroInfo.card_cnt > 0 )
		{
			// fCardNum is the number of cards gained by this draw, animated on top of the old
			// count.
			float fCardNum = transplantInfo._heroInfo.card_cnt - transplantInfo._oldCardCount;
			float fCardCountNum = 0f;
			float fCardCountNumMax = 0f;
			if( heroUpgradeData != null )
			{
				// The bar maximum is the larger of the current count and the upgrade requirement.
				// Example: need 10, old 4, new 6 fills from 0.4 to 0.6; with new 12 the maximum is
				// 12, so the bar ends full.
				fCardCountNumMax = transplantInfo._heroInfo.card_cnt > heroUpgradeData._heroCardNum ? transplantInfo._heroInfo.card_cnt : heroUpgradeData._heroCardNum;
			}else
			{
				fCardCountNumMax = transplantInfo._heroInfo.card_cnt;
			}
            if (this._goGaugeBar){
                this._goGaugeBar.SetActive (true);
                this._canvasGroupGaugeBar.alpha = 0f;
                if( this._imgHeroCountGaugeBar) {
                    // The bar starts at the old count, capped at full.
                    this._imgHeroCountGaugeBar.fillAmount = Mathf.Min(1f, transplantInfo._oldCardCount / fCardCountNumMax);
                }
                if( this._txtHeroCountNum) {
                    if(heroUpgradeData != null) {
                        // Text templates: the normal one fills in current and needed values, the
                        // solo one only the current value.
                        fcGameText.SetText( "UI_HeroAmountNormal" );
                        fcGameText.Replace( "{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, transplantInfo._oldCardCount) );
                        fcGameText.Replace( "{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, heroUpgradeData._heroCardNum) );
                    } else {
                        fcGameText.SetText( "UI_HeroAmountSolo" );
                        fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, transplantInfo._oldCardCount) );
                    }
                    _txtHeroCountNum.text = fcGameText.p_temp_text;
                }

                // 보유 카드수 증감 애니메이션 실행
                float fTimeValue = 0f;
                // The gauge fades in at three times per second, about a third of a second.
                while(fTimeValue < 1f) {
                    this._canvasGroupGaugeBar.alpha = Mathf.Min(1f, fTimeValue);
                    fTimeValue += Time.deltaTime * 3f;
                    yield return null;
                }
            }

            if( _effectObjHelloHero )
			{
				// The hello effect's local transform is reset before the count animation.
				_effectObjHelloHero.transform.localPosition = new Vector3( 0f, 0f, -30f );
				_effectObjHelloHero.transform.localRotation = Quaternion.identity;
				_effectObjHelloHero.transform.localScale = Vector3.one;
			}

			// 13단계 여물통 채워지는 사운드
			if( _cardPluck != null && _index == 0 )
				fcSingleton<fcSoundManager>.Instance.PlaySound( _cardPluck.soundNameCardGaugeUp, true, fcE_SOUND_MIXER_GROUP.UI );

			float fCountAnimationRate = 0f;
			while( fCountAnimationRate < 1f )
			{
				// The count animates over half a second. Example: old 4, gain 2: halfway through
				// the value is 5, and the text shows the truncated integer.
				fCountAnimationRate = Mathf.Min( 1f, fCountAnimationRate + Time.deltaTime * 2f );
				fCardCountNum = transplantInfo._oldCardCount + fCardNum * fCountAnimationRate;
				if( _imgHeroCountGaugeBar )
				{
					_imgHeroCountGaugeBar.fillAmount = Mathf.Min(1f, fCardCountNum / fCardCountNumMax );
				}
				if( _txtHeroCountNum )
				{
					if( heroUpgradeData != null )
					{
						fcGameText.SetText( "UI_HeroAmountNormal" );
                        fcGameText.Replace( "{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, (int)fCardCountNum) );
                        fcGameText.Replace( "{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, heroUpgradeData._heroCardNum) );
					}else
					{
						fcGameText.SetText( "UI_HeroAmountSolo" );
                        fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, (int)fCardCountNum) );
                    }
                    _txtHeroCountNum.text = fcGameText.p_temp_text;
				}
				yield return null;
			}

		}

		// A full bar switches the gauge to the upgrade colour.
		if (_imgHeroCountGaugeBar.fillAmount == 1f)
			SetGuageBarColor(true);


        if ( _goNewTag )
		{
			// The new tag shows only when the stored info marks the hero as new.
			_goNewTag.SetActive( _transplantInfo._isNewHero );
		}

        // Player State Display
        if (_isRoyalCardPluck)
        {
            // The royal draw passes an extra value of 20 to the status animation; otherwise the
            // same anchor is used.
            fcUI_PlayerStatus.instance.ShowHeroAddCardStatusAnimation(transplantInfo._heroInfo, _goCardStatusAnchor, 20, Vector3.zero);
        }
        else
        {
            fcUI_PlayerStatus.instance.ShowHeroAddCardStatusAnimation(transplantInfo._heroInfo, _goCardStatusAnchor, Vector3.zero);
        }

        // 리워드 정리 및 연출 일시정지 해지
        fcUIManager.SendUIMessage( fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.SetCurrentCardPluckState );
	}

	/// <summary>
	/// Clears the reference after destroying it, so the show-hero effect is never destroyed twice.
	/// </summary>
	private void _DestroyEffectShowHero()
	{
		if( _effectObjShowHero )
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect( _effectObjShowHero );
			_effectObjShowHero = null;
		}
	}

	/// <summary>
	/// Same pattern for the hello effect.
	/// </summary>
	private void _DestroyEFfectHelloHero()
	{
		if( _effectObjHelloHero )
		{
			fcSingleton<fcEffectManager>.Instance.DestroyEffect( _effectObjHelloHero );
			_effectObjHelloHero = null;
		}
	}

	/// <summary>
	/// 카드 뽑기 진행후 카드 출력까지의 모든 준비가 완료되면 호출해주어야 하는 콜백입니다.
	/// </summary>
	public void SetInputReady()
	{
		// Only this method sets _isInputReady to true; the start methods clear it.
		_isInputReady = true;
	}

	/// <summary>
	/// 화면 터치 대기 텍스트 교체
	/// </summary>
	/// <param name="isActive"></param>
	public void SetActiveTouchText( bool isActive ) {
		// Shows or hides the touch prompt object.
		fcUIUtil.SetActive( this._goTouchText, isActive );
	}

	public void ShowjackpotText( int count ,string color = "#FFFFFF"){
		// Example: count 3 with the default colour gives "<color=#FFFFFF>x3</color>"; count 0
		// gives empty text, but the group is still shown.
		this._txtJackpot.text = count == 0 ? string.Empty : string.Format ("<color={0}>x{1}</color>", color, count);
		this.SetActiveJackpotText( true );
	}

    /// <summary>
    /// Hiding only sets the alpha to 0; showing also resets the scale tween and plays it from the
    /// start.
    /// </summary>
    private void SetActiveJackpotText(bool active)
    {
        if (this._cgJackpot){
            this._cgJackpot.alpha = active ? 1 : 0;
            if (active){
                this._tweenScale.Reset();
                this._tweenScale.PlayAnimation();
            }
        }
    }

    public bool CheckNextStepPlay(fcUI_CardPluck.CardPluckAnimationStep curStep){
		// The manager decides whether the step after curStep may run.
		return fcUI_CardPluckManager.instance.CheckNextStepPlay (curStep);
	}

    public void PlayNextAnimationStep(fcUI_CardPluck.CardPluckAnimationStep curStep, float delatTime){
		// Requests the next step by adding one to the enum value, so it depends on the declaration
		// order of CardPluckAnimationStep; the index identifies this card and delatTime is passed
		// through.
		fcUI_CardPluckManager.instance.PlayNextAnimationStep ((fcUI_CardPluck.CardPluckAnimationStep)((int)curStep + 1), this._index, delatTime);
	}

	/// <summary>
	/// Re-shows the card as a joker and jumps straight to CardDown, forwarding the stored hero
	/// info.
	/// </summary>
	public void PlayAnimation_Joker(){

		if(this.cardPluck){
			this.cardPluck.gameObject.SetActive (true);
			this.cardPluck.SetData( _transplantInfo, _isRoyalCardPluck, true );
            this.cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.CardDown );
		}
	}

	/// <summary>
	/// adm-2153 포카 중간에 skip을 활성화하면 필두는 카드 뒤집어주고(cardFlip) 두번째부터는 카드 출력까지 보여줘야 한다.
	/// 그것을 처리하기 위해 별도의 처리를 해준다.
	/// </summary>
	/// <param name="isskip">If set to <c>true</c> isskip.</param>
	public void PlaySkipAnimation(bool isskip)
	{
		//체크되면 isAnimationSkip값이 true.
		this._isAnimationSkip = isskip;

		// When skip is turned on, steps before CardFlip jump to CardFlip and steps after it jump
		// to ShowResult; the CardFlip step itself is left running. Turning skip off only clears
		// the flag.
		if(this._isAnimationSkip == true)
		{
			if((int)this.cardPluck.animationStep < (int)fcUI_CardPluck.CardPluckAnimationStep.CardFlip)
			{
				this.cardPluck.PlayAnimatonByType( fcUI_CardPluck.CardPluckAnimationStep.CardFlip );
			}
			else if((int)this.cardPluck.animationStep > (int)fcUI_CardPluck.CardPluckAnimationStep.CardFlip)
			{
				this.cardPluck.PlayAnimatonByType (fcUI_CardPluck.CardPluckAnimationStep.ShowResult);
			}
		}
	}
	//카드에 하단에 jackpot 숫자 나타내기.
	public void PlayAnimationJackPotText(fcUI_CardPluck.CardPluckAnimationStep step)
	{
		
		if(this._cardPluck)
		{
			// Asks the card to play the jackpot text for the given step, passing false as its
			// second argument.
			this._cardPluck.PlayAnimation_JackpotText(step, false);
		}
	}

	public void PlayScaleAnimation()
	{
		if(this._cardPluck)
        {
            // Forwards to the card's scale animation when the card exists.
            this._cardPluck.PlayScaleAnimation();
		}
	}

	public void PlayFadeAnimation()
	{
		if(this._cardPluck)
		{
			// Forwards to the card's fade animation when the card exists.
			this._cardPluck.PlayFadeAnimation ();
		}
	}

	private void ResetTextScale()
	{
		if(this._tweenScale)
		{
			// Called when the scale tween ends; it sets the jackpot text to the tween's target
			// scale so it does not stay at an intermediate size.
			this._tweenScale.transform.localScale = this._tweenScale._targetValue;
		}
	}
	#endregion
}
