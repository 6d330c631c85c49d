/*
 * Draws a status bar that follows one fcCharacter on screen, with health, shield and skill-gauge
 * fills, abnormal-status icons, a casting or spawn progress bar and an enemy-targeting marker.
 * SetData binds the character, and Update does nothing while no character is bound; ResetData
 * unbinds it again. Each frame Update refreshes the sprite, screen position, throttled fill rates,
 * target marker, icon layout and casting bar, in that order. Icons are added and removed through
 * sync notifications bound in Inner_Bind, kept in _lstAbnormalIcons, and also removed once they
 * report IsEffectDone. Bars that both follow and sort register with fcBattleUIManager in Start and
 * unregister on destroy, and PositionRect and SortObject are used to stack overlapping bars.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcBattleUI_HeroStatusBar : fcMonoSync
{

	protected override void Inner_Bind() 
	{
		// Both notifications use fcSyncSendInfo_Basic. Removal carries the character id in
		// _data_int1 and the abnormal UID in _data_object. Addition carries a
		// fcBattleUIMessage_AddAbnormal whose target is checked inside _AddAbnormalStatus.
		this.Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Battle_UI_AddAbnormalInfo , _OnNotify_AddAbnormal );
		this.Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Battle_UI_RemoveAbnormalInfo , _OnNotify_RemoveAbrnomal );
	}

	protected override void Inner_UnBind() 
	{
		// Unbinds the same pair bound in Inner_Bind, so this bar stops receiving those
		// notifications.
		this.UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Battle_UI_AddAbnormalInfo , _OnNotify_AddAbnormal );
		this.UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Battle_UI_RemoveAbnormalInfo , _OnNotify_RemoveAbrnomal );
	}

	/// <summary>
	/// Every bar receives every removal notice, so it acts only when the notice's id matches its
	/// own character's battleId. The cast unboxes _data_object as a ulong UID.
	/// </summary>
	void _OnNotify_RemoveAbrnomal( fcSyncSendInfo_Basic sendinfo )
	{
		//리모브 시킬 영웅인가?
		if( this._targetCharacter == null || this._targetCharacter.battleId != sendinfo._data_int1 )
			return;

		//리모브 하자 (UID)
		this._RemoveAbnormalStatus( (ulong)sendinfo._data_object );
	}

	/// <summary>
	/// No filtering happens here. _AddAbnormalStatus checks the bound character and the message's
	/// target UID.
	/// </summary>
	void _OnNotify_AddAbnormal( fcSyncSendInfo_Basic sendinfo )
	{
		//추가하자
		this._AddAbnormalStatus( sendinfo._data_object as fcBattleUIMessage_AddAbnormal );
	}

	fcCharacter _targetCharacter;
	public fcCharacter TargetCharacter
	{
		get { return this._targetCharacter; }
	}


	/// <summary>
	/// Minimum number of seconds between health-bar refreshes driven by Update.
	/// </summary>
	[SerializeField]
	float _healthBarUpdateDelay = 0.1f;
	[SerializeField]
	Sprite _enemeyHealhBarSprite;
	[SerializeField]
	Sprite _allyHealthBarSprite; // 아군색
	[SerializeField]
	Sprite _selectAllyHealthBarSprite; // 강조색

	[SerializeField]
	fcBattleUI_SkillButtonProgressbar _imgHealthBar = null;
	[SerializeField]
	fcBattleUI_SkillButtonProgressbar _imgShieldBar = null;
	[SerializeField]
	fcBattleUI_SkillButtonProgressbar _imgGaugedBar = null;
	[SerializeField]
	bool _isShieldBarRound = false; //<! 실드바의 출력 방식 true : 원형 실드바, false:체력바안쪽 실드바
	/// <summary>
	/// Captured in _OnAwake from the shield bar's initial anchored x. Inline shield mode shifts the
	/// shield left from this base as health drops.
	/// </summary>
	float _shieldPositionX = 0.0f; //!< 실드 x포지션
	[SerializeField]
	UnityEngine.UI.Image _imageSkillCastingBg = null;
	[SerializeField]
	UnityEngine.UI.Image _imageSkillCastingBar = null;
	[SerializeField]
	UnityEngine.UI.Text _txtLevel = null;
	/// <summary>
	/// Looked up by child name in _OnAwake rather than serialized. When it is null, no low-health
	/// warning is shown.
	/// </summary>
	GameObject _goHpLowWarning = null;
	[SerializeField]
	fcUI_ActionShakePosition _damageActionShake = null;

	/// <summary>
	/// Starts at 1.0, above the default 0.1 delay, so the first refresh after SetData runs at once
	/// instead of waiting.
	/// </summary>
	float _healthBarUpdateElapsedTime = 1.0f;
	[SerializeField]
	bool _isUpdatePosition = true;

	[SerializeField]
	float _addPositionY = 0; // 반드시 캔버스 기준으로 값을 입력해줄 것

	/// <summary>
	/// When true, the bar deactivates its own GameObject once the character is dead.
	/// </summary>
	[SerializeField]
	bool _isVisibleControlHeroLive = true;

	/// <summary>
	/// Only together with _isUpdatePosition does this make the bar register with fcBattleUIManager
	/// for overlap sorting.
	/// </summary>
	[SerializeField]
	bool _isSortPostion = true;
	[SerializeField]
	GameObject _goSelectTargetBG = null;
	[SerializeField]
	GameObject _goSelectTarget = null;
	/// <summary>
	/// Unscaled width and height of the bar. PositionRect and SortObject multiply it by the
	/// transform's localScale.
	/// </summary>
	[SerializeField]
	UnityEngine.Vector2 _sortObjectSize = new Vector2(1.0f, 1.0f);	

	/// <summary>
	/// Overwritten on every PositionRect read. Callers receive a copy, since Rect is a struct.
	/// </summary>
	Rect _PositionRect = new Rect(0,0,0,0);
	
	public Vector2 SortObjectSize
	{
		get { return _sortObjectSize; }
	}

	//! 본인의 rect을 반환합니다.
	public Rect PositionRect
	{
		get 
		{
			// The rect is centred on the world position. For example, position (100, 50), size (2,
			// 1) and scale 1 give x 99, y 49.5, width 2 and height 1.
			_PositionRect.Set(this.gameObject.transform.position.x - ((_sortObjectSize.x * this.gameObject.transform.localScale.x)/2) , 
					         this.gameObject.transform.position.y - ((_sortObjectSize.y * this.gameObject.transform.localScale.y)/2),
					         _sortObjectSize.x * this.gameObject.transform.localScale.x,
					         _sortObjectSize.y * this.gameObject.transform.localScale.y);

			//버프 갯수가 있으면 사이즈 계산에는 버프 높이도 포함해야합니다.
			if( _lstAbnormalIcons.Count > 0 && this._goAbnormalAnchor )
			{
				// The anchor's height is added unscaled here, whereas BuffIconSize multiplies it
				// by localScale.
				_PositionRect.height += this._goAbnormalAnchor.GetComponent<RectTransform>().sizeDelta.y;
			}
			
			return _PositionRect;
		}
	}

	//! 버프 갯수 입니다. 스트레이드 타입으로 오더링 시에 사용합니다.
	public int AbnormalCount
	{
		get { return this._lstAbnormalIcons.Count; }
	}

	//! 버프 아이콘의 사이즈로 자동으로 계산하여 반환합니다.
	public Vector2 BuffIconSize
	{
		get 
		{
			if( this._goAbnormalAnchor != null )
			{
				// Each icon is sized to the anchor in _AddAbnormalStatus, so this is one icon's
				// size scaled by the bar's localScale.
				return new Vector2(this._goAbnormalAnchor.GetComponent<RectTransform>().sizeDelta.x * this.gameObject.transform.localScale.x, this._goAbnormalAnchor.GetComponent<RectTransform>().sizeDelta.y * this.gameObject.transform.localScale.y );			
			}

			return Vector2.zero;
		}
	}

	/// <summary> 생성 시.</summary>
	protected override void _OnAwake()
	{
		base._OnAwake();

		// The target marker and its background start hidden; _UpdateSelectTargetObject decides the
		// marker's visibility every frame.
		fcUIUtil.SetActive( _goSelectTarget , false );
		fcUIUtil.SetActive( _goSelectTargetBG , false );
		if( _damageActionShake != null )
		{
			// The shake starts disabled, so it only runs when UpdateDamageAction enables it.
			_damageActionShake.enabled = false;
		}

		_goHpLowWarning = fcUIUtil.FindChild( gameObject , "HealthLowWarning" );

		_goLevelBG = fcUIUtil.FindChild( gameObject , "Level_BG" );
		// The level background starts hidden. The stored variant keeps the original y and z but
		// sets x to -5.
		fcUIUtil.SetActive( _goLevelBG , false );
		
		if( _goLevelBG != null )
		{
			this._originalLevelBGPosition = _goLevelBG.GetComponent< RectTransform >().anchoredPosition3D;
			this._updateLevelBGPosition.Set( -5 , this._originalLevelBGPosition.y , this._originalLevelBGPosition.z );
		}

		// Requires _imgShieldBar to be assigned. It records the base x used by inline shield mode.
		_shieldPositionX = _imgShieldBar.p_rect_transform.anchoredPosition3D.x;
	}

	protected override void _OnDestroy()
	{
		base._OnDestroy();

		// Uses the same condition as Start, so only bars that registered try to unregister. The
		// null check covers a manager that is already gone.
		if (this._isUpdatePosition && this._isSortPostion && fcBattleUIManager.instance != null)
		{
			fcBattleUIManager.instance.RemoveSortHealthBarGameObject(this.gameObject);
		}
	}


	private void Start()
	{
		if ( this._isUpdatePosition && this._isSortPostion)
		{
			// Registration happens in Start, after every Awake has run.
			fcBattleUIManager.instance.AddSortHealthBarGameObject(this.gameObject);
		}
	}

	private void Update()
	{
		// Nothing updates until SetData assigns a character, and ResetData stops updates again.
		if (null == this._targetCharacter)
			return;

		this._updateHealthBarImageType();
		this._updatePosition();
		this._updateHealthBarFillRate();
		this._UpdateSelectTargetObject();

		//UI - Abnormal
		this._UpdateBuffIcons();
		this._UpdteSkillCastringBar();
	}
	
	/// <summary> 체력바 갱신.</summary>
	void _updateHealthBarFillRate()
	{
		if (null == this._imgHealthBar)
			return;

		// With the default 0.1 s delay at 60 fps, about six frames accumulate before each refresh.
		this._healthBarUpdateElapsedTime += Time.deltaTime;
		if (this._healthBarUpdateElapsedTime < this._healthBarUpdateDelay)
			return;

		this._healthBarUpdateElapsedTime = 0.0f;
		// UpdateHealthBar is also public so callers can force an immediate refresh outside the
		// throttle.
		this.UpdateHealthBar();
	}

	/// <summary> 체력바 갱신 강제 갱신 호출될 타이밍이 있을때 호출</summary>
	public void UpdateHealthBar()
	{
		if (null == this._imgHealthBar)
			return;

		// The denominator is max HP plus the current shield, so the whole bar rescales while a
		// shield is up. If the sum is zero, the bar deactivates itself, which also stops its
		// Update.
		float max_hp = this._targetCharacter.characterInfo.p_Max_hp + this._targetCharacter.characterInfo.p_Shield;
		if (max_hp == 0)
		{
			this.gameObject.SetActive(false);
			return;
		}

		// The health image is drawn only while the character is alive.
		this._imgHealthBar.p_enabled = this._targetCharacter.isLive;
		if (this._targetCharacter.isLive)
		{
			if (_isShieldBarRound)
			{
				float max_hp2 = this._targetCharacter.characterInfo.p_Max_hp + this._targetCharacter.characterInfo.p_Shield;
				// In round mode, health fill is HP / (max + shield) and shield fill is (HP +
				// shield) / (max + shield). For example, max 100, HP 60 and shield 20 give 0.5 and
				// about 0.667, so the shield extends past the health fill.
				float remainBarRate = this._targetCharacter.characterInfo.p_Hp / max_hp2;
				float remainShieldBarRate = 0f;
				if( this._targetCharacter.characterInfo.p_Shield > 0.0f )
					remainShieldBarRate = (this._targetCharacter.characterInfo.p_Hp + this._targetCharacter.characterInfo.p_Shield) / max_hp2;
				this._imgHealthBar.p_progress = Mathf.Clamp(remainBarRate, 0f, 1f);
				this._imgShieldBar.p_progress = Mathf.Clamp(remainShieldBarRate, 0f, 1f);
			}
			else
			{
				float totalBarSize = this._targetCharacter.characterInfo.p_Max_hp + this._targetCharacter.characterInfo.p_Shield;
				// In inline mode, shield fill is shield / total, and the shield is shifted left by
				// the health width times the missing fraction. For example, max 100, HP 60, shield
				// 20 and width 200 give health 0.5, shield 0.25 and a 100-unit shift.
				float barRate = this._targetCharacter.characterInfo.p_Hp / totalBarSize;
				float shieldBarRate = this._targetCharacter.characterInfo.p_Shield / totalBarSize;
				this._imgHealthBar.p_progress = Mathf.Clamp(barRate, 0f, 1f);
				this._imgShieldBar.p_progress = Mathf.Min(1f, shieldBarRate);

				Vector3 shieldCenterPos = _imgShieldBar.p_rect_transform.anchoredPosition3D;
				_imgShieldBar.p_rect_transform.anchoredPosition3D = new Vector3(_shieldPositionX - _imgHealthBar.p_rect_transform.sizeDelta.x * (1 - _imgHealthBar.p_progress), shieldCenterPos.y, shieldCenterPos.z);
			}

			//위험 상태일때 하단에 UI표시를 합니다.
			if (this._goHpLowWarning)
			{
				// The check compares the displayed fill, which includes the shield in its
				// denominator, rather than raw HP against max HP.
				this._goHpLowWarning.SetActive( this._imgHealthBar.p_progress <= 0.3f/*30%이하라면*/ );
			}

			if( this._imgGaugedBar != null )
			{
				this._imgGaugedBar.p_progress = this._targetCharacter.GetSkillGaugeRate();
			}
		}
		else
		{
			// A dead character shows empty bars, and the warning is turned off.
			this._imgHealthBar.p_progress = 0.0f;
			this._imgShieldBar.p_progress = 0.0f;
			if( this._imgGaugedBar != null )
			{
				this._imgGaugedBar.p_progress = 0.0f;
			}

			if (this._goHpLowWarning && this._goHpLowWarning.activeInHierarchy)
			{
				this._goHpLowWarning.SetActive(false);
			}

			if( this._isVisibleControlHeroLive )
				this.gameObject.SetActive(false);
		}
	}

	void _updatePosition()
	{
		if (!_isUpdatePosition)
			return;

		if (null == Camera.main)
			return;

		// 현재의 출력 상황이 출력할 화면의 해상도보다 작을 경우, 좌표값도 왜곡이 발생하게 되는데 이에 대한
		// 처리가 필요하다.
		float rate = fcUIUtil.ComputeScreenRate(1280f, 720f);

		// The head's world position is converted to screen pixels and written as localPosition.
		// The vertical offset is scaled by the rate computed against the 1280x720 reference.
		Vector3 screenpoint = Camera.main.WorldToScreenPoint(this._targetCharacter.p_position_head);
		screenpoint.y += this._addPositionY * rate;
		this.gameObject.transform.localPosition = screenpoint;
	}

	void _updateHealthBarImageType()
	{
		if (null != this._imgHealthBar && this._targetCharacter != null )
		{
			// 아군의 팀일떄
			if (this._targetCharacter.isOurTeam)
			{
				// 만약 강조 색깔이 있으면서 계속 표시중일 경우 강조색을 출력, 강조 색이 없으면 일반 색을 출력
				if (this._targetCharacter.isLive && null != _selectAllyHealthBarSprite)
				{
					// A living ally gets the highlight sprite when it is set. Otherwise the plain
					// ally sprite is used, and if a sprite is missing the current sprite is kept.
					this._imgHealthBar.p_sprite = _selectAllyHealthBarSprite;
				}
				else if (null != this._allyHealthBarSprite)
				{
					this._imgHealthBar.p_sprite = this._allyHealthBarSprite;
				}
			}
			else if(!this._targetCharacter.isOurTeam) // 적팀일때
			{
				// An enemy gets the enemy sprite only when one is assigned.
				if (null != this._enemeyHealhBarSprite)
					this._imgHealthBar.p_sprite = this._enemeyHealhBarSprite;
			}
		}
	}

	void _updateLevelText()
	{
		if( null != this._txtLevel && this._targetCharacter != null )
		{
			// PlayerInfo 에서 가져온 레벨을 Lv으로 표시합니다.
			HeroInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo( this._targetCharacter.characterInfo.p_Hero_no );
			// Prefers the level in the player's own hero record. If the hero number is not in
			// player info, it falls back to the level in characterInfo.
			if (heroInfo != null)
			{
				this._txtLevel.text = heroInfo.level.ToString();
			}
			else
			{
				this._txtLevel.text = this._targetCharacter.characterInfo.p_Level.ToString();
			}
		}
	}

	public void SetData(fcCharacter character)
	{
		// The target is assigned first because every helper below reads it.
		this._targetCharacter = character;

		this._updateLevelText();
		this._updateHealthBarFillRate();

		this._loadSelectTargetSprite();


		if( this._imgGaugedBar != null && this._targetCharacter != null )
		{
			// The gauge's parent is shown only for characters whose maximum skill-gauge count is
			// above zero.
			this._imgGaugedBar.transform.parent.gameObject.SetActive( this._targetCharacter.p_SkillGaugeCount_Max > 0 );
		}
	}

	public void ResetData()
	{
		// Clearing the target makes Update return early from the next frame on.
		this._targetCharacter = null;
		if( this._txtLevel != null )
		{
			this._txtLevel.text = string.Empty;
		}

		if( this._imgHealthBar != null )
		{
			this._imgHealthBar.p_progress = 0f;
		}
	}

	void _UpdateSelectTargetObject()
	{
		if( this._goSelectTarget == null )
			return;
		
		// Both objects are hidden every frame. The marker is shown again only while the battle is
		// running, targeting is enabled and off cooldown, and the character is a living enemy.
		this._goSelectTarget.SetActive(false);
		fcUIUtil.SetActive( this._goSelectTargetBG , false );

		//만약 용병을 쏠수 있는 상태면 
		if( fcBattleUIManager.instance.IsBattleFinish == false && 
			this._targetCharacter.isOurTeam == false &&
		    fcSingleton<fcBattleManager>.Instance.p_isEnableEnemyTargetting == true &&
		    fcSingleton<fcBattleManager>.Instance.heroControlCoolTime <=0 &&
		    this._targetCharacter.isLive == true )
		{
			this._goSelectTarget.SetActive(true);		
		}
	}


	[SerializeField]
	private GameObject _goAbnormalAnchor;
	[SerializeField]
	private int _showAbnormalLimitNum = 0;
	[SerializeField]
	private int _showAbnormalSortHeightNum = 0;
	/// <summary>
	/// When set, it is placed 0.2 below the character's head each frame and faces the camera's
	/// horizontal direction.
	/// </summary>
	private fcEffectObject	_skillActiveEffect;
	private GameObject _goLevelBG;
	/// <summary>
	/// Accumulates while the character is in Spawn state and is capped at the spawn time.
	/// </summary>
	private float	_heroSpawnElapsedTime = 0f;

	List<fcBattleUI_AbnormalIcon> _lstAbnormalIcons = new List< fcBattleUI_AbnormalIcon >();
	Vector3 _originalLevelBGPosition = Vector3.zero;
	Vector3 _updateLevelBGPosition = Vector3.zero;

	void _loadSelectTargetSprite()
	{
		if( this._goSelectTarget == null )
			return;

		// 타겟의 아이콘을 로딩한다
		Image targetIconImage = this._goSelectTarget.GetComponent<Image>();
		// An empty icon path skips loading, so the previous sprite stays.
		if( 0 < this._targetCharacter.characterData._icon.Length )
		{
			targetIconImage.sprite = fcResourceManager.Load<Sprite>( this._targetCharacter.characterData._icon );
		}

		//BG 색상을 선택합니다.
		if( this._goSelectTargetBG != null )
		{
			Image targetIconBGImage = this._goSelectTargetBG.GetComponent<Image>();
			if( targetIconBGImage != null )
			{
				if( this._targetCharacter.isOurTeam == true )
				{
					// Green background for allies, red for enemies.
					targetIconBGImage.color = Color.green;
				}
				else
				{
					targetIconBGImage.color = Color.red;
				}
			}
		}
	}

	/// <summary>
	/// Uses the same cooldown, targeting and enemy checks as the marker. It sends the request,
	/// starts the shared cooldown and disables enemy targeting, so there is one use each time
	/// targeting is re-enabled.
	/// </summary>
	public void RequestUseSkillSelectTarget()
	{
		//쿨타임에 선택한것이 아니면서 , 타겟이 적팀일 경우만 수행합니다.
		if (fcSingleton<fcBattleManager>.Instance.heroControlCoolTime <= 0
			&& fcSingleton<fcBattleManager>.Instance.p_isEnableEnemyTargetting == true
			&& this._targetCharacter.isOurTeam == false)
		{
			//선택 스킬 페킷 전송
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Battle.SelectAllTargetReq(this._targetCharacter.battleId);

			//쿨타임 셋팅
			fcSingleton<fcBattleManager>.Instance.heroControlCoolTime = fcSingleton<fcDataManager>.Instance._other_data._heroContorlTime;

			//사용한 이후에 bandit을 쏠수 없도록 합니다.
			fcSingleton<fcBattleManager>.Instance.p_isEnableEnemyTargetting = false;
		}
	}

	void _AddAbnormalStatus( fcBattleUIMessage_AddAbnormal abnormalMessage )
	{
		if( this._targetCharacter == null )
			return;

		// Matches against characterInfo.p_Battle_id, while removal compares battleId.
		if( abnormalMessage._targetUID != this._targetCharacter.characterInfo.p_Battle_id )
			return;

		// Abnormal types without effect info get no icon.
		fcAbnormalEffectInfo effectInfo = fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo( abnormalMessage._abnormalData._abnormal_type , abnormalMessage._abnormalData._effect_index );
		if( effectInfo == null )
			return;

		fcBattleUI_AbnormalIcon abnormalIcon = this._FindBuffAbnormalIcon( abnormalMessage._abnormalUID );
		if( abnormalIcon != null )
		{
			// A UID that is already shown has its data refreshed instead of a duplicate icon being
			// created.
			abnormalIcon.SetData( abnormalMessage._abnormalData , abnormalMessage._abnormalUID , abnormalMessage._attacker , abnormalMessage._target , abnormalMessage._apply_time );
			return;
		}

		if( this._goAbnormalAnchor == null )
			return;

		// A new icon is parented to the anchor, sized to it and zeroed in position;
		// _UpdateBuffIcons lays it out on the next update.
		GameObject prefab_Abnormal = fcResourceManager.LoadPrefab( "UI_AbnormalBuffIcon" );
		GameObject go = GameObject.Instantiate( prefab_Abnormal );
		abnormalIcon = go.GetComponent< fcBattleUI_AbnormalIcon >();

		fcUIUtil.ChangeParent( go , this._goAbnormalAnchor );
		
		//사이즈 변경
		abnormalIcon.rectTransform.sizeDelta = new Vector2( this._goAbnormalAnchor.GetComponent<RectTransform>().sizeDelta.x , this._goAbnormalAnchor.GetComponent<RectTransform>().sizeDelta.y );
		abnormalIcon.rectTransform.localScale = Vector3.one;
		abnormalIcon.rectTransform.anchoredPosition3D = Vector3.zero;
		
		//데이터 셋팅
		abnormalIcon.SetData( abnormalMessage._abnormalData , abnormalMessage._abnormalUID  , abnormalMessage._attacker , abnormalMessage._target , abnormalMessage._apply_time);

		//리스트에 추가
		this._lstAbnormalIcons.Add( abnormalIcon );
	}

	void _RemoveAbnormalStatus( ulong abnormalUID )
	{
		fcBattleUI_AbnormalIcon abnormalIcon = this._FindBuffAbnormalIcon( abnormalUID );
		if( abnormalIcon != null )
		{
			// Detaching comes first because Destroy is deferred to the end of the frame. This
			// takes the icon out of the anchor's hierarchy immediately.
			abnormalIcon.gameObject.transform.SetParent(null);
			GameObject.Destroy( abnormalIcon.gameObject );
			this._lstAbnormalIcons.Remove( abnormalIcon );
		}
	}

	fcBattleUI_AbnormalIcon _FindBuffAbnormalIcon( ulong abnormalUID )
	{
		// Returns the first icon with a matching UID, or null.
		return this._lstAbnormalIcons.Find( (fcBattleUI_AbnormalIcon abnormal ) => 
		                                          { 
			return ( abnormal._UID == abnormalUID );
		} );
	}

	void _UpdateBuffIcons()
	{
		// 아이콘 업데이트 및 지속종료된 상태이상 리스트 찾기
		List< ulong > abnormalUIDlist = new List<ulong>();
		// Finished UIDs are collected first and removed afterwards, because _RemoveAbnormalStatus
		// changes the list and a foreach cannot run over a list while it changes.
		foreach( fcBattleUI_AbnormalIcon abnormalIcon in this._lstAbnormalIcons )
		{
			if( abnormalIcon.IsEffectDone )
			{
				abnormalUIDlist.Add( abnormalIcon._UID );
			}
		}

		// 지속 종료된 상태이상 제외시키기
		foreach( ulong abnormalUID in abnormalUIDlist )
		{
			this._RemoveAbnormalStatus( abnormalUID );
		}

		// 버프 아이콘들을 위치에 맞게 나열하기
		if( this._lstAbnormalIcons.Count > 0 )
		{
			int sortNo = 0;
			Vector3 vecPos = Vector3.zero;
			foreach( fcBattleUI_AbnormalIcon abnormalIcon in this._lstAbnormalIcons )
			{
				RectTransform rectTransform = abnormalIcon.rectTransform;
				if( sortNo == 0 )
				{
					//0번 부터는 나열해야지요.
					rectTransform.anchoredPosition3D = Vector3.zero;
				}
				else
				{
					if( this._showAbnormalSortHeightNum > 0 )
					{
						// For example, with three per row and 40x40 icons, icon 4 goes to x 40, y
						// 40, so rows grow upward.
						vecPos.x = ( sortNo % this._showAbnormalSortHeightNum ) * rectTransform.sizeDelta.x;
						vecPos.y = ( sortNo / this._showAbnormalSortHeightNum ) * rectTransform.sizeDelta.y;
					}
					else
					{
						vecPos.x = sortNo * rectTransform.sizeDelta.x;
						vecPos.y = 0f;
					}
					rectTransform.anchoredPosition3D =  vecPos;						
				}

				//지정된 출력 갯수만큼 출력하고 나머지는 disable시킵니다.
				if( this._showAbnormalLimitNum > 0 )
				{
					// For example, with a limit of 5, icons 0 to 4 are shown and icon 5 onward are
					// flagged.
					abnormalIcon.isShowDisable = sortNo >= this._showAbnormalLimitNum;
				}
				else
				{
					abnormalIcon.isShowDisable = false;
				}
				
				sortNo += 1;
			}
		}
	}

	/// <summary>
	/// Places this bar directly above or below another bar's PositionRect in world space, keeping
	/// its own x and z.
	/// </summary>
	public void SortObject( fcBattleUI_HeroStatusBar targetHpBar ,  int sortType )
	{
		//type : 1위에 놓인다.
		if( sortType == 1 )
		{
			// This bar's y becomes the target's top plus its own scaled height plus 1.
			this.gameObject.transform.position =  new Vector3( this.gameObject.transform.position.x , targetHpBar.PositionRect.yMax + (this._sortObjectSize.y * this.gameObject.transform.localScale.y) +1 , this.gameObject.transform.position.z);
		} else {//아래에 놓인다.
			float buffIconHeight = 0;
			if (this.AbnormalCount > 0 )
			{
				buffIconHeight = this.BuffIconSize.y;
			}
			// This bar's y becomes the target's bottom minus its own scaled height, minus 1, minus
			// its own icon height when it has icons.
			this.gameObject.transform.position = new Vector3( this.gameObject.transform.position.x , targetHpBar.PositionRect.yMin - (this._sortObjectSize.y * this.gameObject.transform.localScale.y) - 1 - buffIconHeight , this.gameObject.transform.position.z);
		}
	}

	void _UpdteSkillCastringBar()
	{
		// Stays true unless one of the checks below clears it.
		bool isVisibleSkillCastBar = true;
		if ((this._imageSkillCastingBar == null)
			|| (this._imageSkillCastingBg == null))
			return;

		if( this._skillActiveEffect != null )
		{
			Vector3 targetPos = this._targetCharacter.p_position_head;
			// The camera's forward is flattened to the horizontal plane before it is used as the
			// effect's facing.
			Vector3 forward = Camera.main.transform.forward;
			forward.y = 0.0f;
			forward.Normalize();
			targetPos.y -= 0.2f;
			this._skillActiveEffect.transform.position = targetPos;
			this._skillActiveEffect.transform.forward = forward;
		}

		if( this._targetCharacter.isLive == false )
			isVisibleSkillCastBar = false;

		//캐릭터 최초 생성에 대한 UI처리
		if (_targetCharacter.p_state == fcE_Character_State.Spawn)
		{
			//  건물일 경우, 생성 시간 만큼 채워줌
			fcDataInfoHero heroDefenseInfo = this._targetCharacter.characterData as fcDataInfoHero;
			// A hero in Spawn state shows spawn progress and returns. For example, a 2 s spawn
			// time with 0.5 s elapsed fills 0.25. Other data hides the bar.
			if (heroDefenseInfo != null ) {

				this._heroSpawnElapsedTime = Mathf.Min(heroDefenseInfo._heroDefense_SpawnTime, this._heroSpawnElapsedTime + Time.deltaTime);
				this._imageSkillCastingBar.enabled = true;
				this._imageSkillCastingBg.enabled = true;
				this._imageSkillCastingBar.fillAmount = Mathf.Min( 1.0f , _heroSpawnElapsedTime / heroDefenseInfo._heroDefense_SpawnTime );
				return;
			}
			else {
				isVisibleSkillCastBar = false;
			}
		}

		float skillCastingTime = 0.0f;
		fcDataInfoSkill skillDataInfo = null;

		// 캐스팅 중일때
		if( this._targetCharacter.p_state == fcE_Character_State.Casting && this._targetCharacter.useSkillKey != 0 )
		{
			// Only a casting character with a non-zero skill key gets a casting time, taken from
			// its skill data.
			skillDataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo< fcDataInfoSkill >( this._targetCharacter.useSkillKey , fcE_DATAINFO_TYPE.Skill );

			skillCastingTime = skillDataInfo._casting_time;
		}
		else
		{
			isVisibleSkillCastBar = false;
		}


		//스킬 정보가 없다면 종료
		if( skillDataInfo == null )
		{
			isVisibleSkillCastBar = false;
		}
		// SPINE 일때
		else if( this._targetCharacter.animation.p_frameData != null )
		{
			//체킹 : 스킬 시전시간보다 캐스팅 타임이 크다면 탈출
			if( skillCastingTime < this._targetCharacter.skillCastingTime )
			{
				// When the character has frame data, the bar hides once its elapsed casting time
				// exceeds the skill's casting time.
				isVisibleSkillCastBar = false;
			}
		}

		//캐스팅 바를 출력하지 않아야 될경우
		if(isVisibleSkillCastBar == false )
		{
			this._imageSkillCastingBar.enabled = false;
			this._imageSkillCastingBg.enabled = false;
			return;
		}
		//출력일 경우
		else
		{
			//캐스팅바 출력
			this._imageSkillCastingBar.enabled = true;
			this._imageSkillCastingBg.enabled = true;
			// Fill is elapsed time over casting time, capped at 1. For example, 0.5 s of a 2 s
			// cast gives 0.25. The character's skillCastingTime is then advanced here each visible
			// frame.
			this._imageSkillCastingBar.fillAmount = Mathf.Min( 1.0f , (this._targetCharacter.skillCastingTime / skillCastingTime) );
			
			this._targetCharacter.skillCastingTime += Time.deltaTime;
		}
	}

	public void UpdateDamageAction( ushort battld_id )
	{
		if( this._targetCharacter == null || this._targetCharacter.battleId != battld_id )
			return;

		if( this._damageActionShake )
		{
			// The shake is switched off and then on, so a hit while it is already enabled still
			// turns it on afresh.
			this._damageActionShake.enabled = false;
			this._damageActionShake.enabled = true;
		}
	}
}
