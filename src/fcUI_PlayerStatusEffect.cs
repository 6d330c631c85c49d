/*
 * Flies a reward icon with a trail effect from a start point toward the matching counter of the
 * player status UI, then adds the amount to that counter and hides itself. SetData starts a flight
 * and activates the object, Update moves it each frame, and SetPlayerStatus_AddValue adds the
 * value and resets _curType to Count, the idle value. OnDisable adds any value still pending, so
 * it is added once whether the icon arrives or is turned off first.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_PlayerStatusEffect : fcMono {

	[SerializeField]	private	RectTransform	_rectTransform;
	[SerializeField]	private	Image			_imgIcon;

	/// <summary>
	/// One trail effect per wealth type, indexed by the enum value; a slot is filled on first use,
	/// reused on later flights and destroyed in OnDestroy.
	/// </summary>
	fcEffectObject[]								_lstEffectTail		= new fcEffectObject[ (int)fcUI_PlayerStatus.WealthType.Count ];
    fcEffectObject _effectTail = null;

	/// <summary>
	/// Count means nothing is pending; any other type means a flight is under way and _addValue has
	/// not been added yet.
	/// </summary>
	fcUI_PlayerStatus.WealthType					_curType			= fcUI_PlayerStatus.WealthType.Count;
	public fcUI_PlayerStatus.WealthType curType{ get{ return _curType; } }

	int												_addValue			= 0;

	const float DEPLECTION_POWER = 500;
	const float VELOCITY = 30;

	float											_velocity			= VELOCITY;
	Vector3											_startPos			= Vector3.zero;
	Vector3											_targetPos			= Vector3.zero;
	float											_deplectionPower	= DEPLECTION_POWER;
	Vector3											_deplectionDir		= Vector3.down;
	float											_startDelay			= 0f;

	/// <summary>
	/// Adds a pending value when the object is turned off mid-flight; SetPlayerStatus_AddValue
	/// resets _curType to Count, so the value is not added a second time.
	/// </summary>
	void OnDisable()
	{
		if( _curType != fcUI_PlayerStatus.WealthType.Count )
		{
			SetPlayerStatus_AddValue( _curType, _addValue );
			return;
		}
	}

	void OnDestroy()
	{
		for( int i0 = 0; i0 < _lstEffectTail.Length; i0++ )
		{
			if( _lstEffectTail[i0] != null )
			{
				fcSingleton<fcEffectManager>.Instance.DestroyEffect( _lstEffectTail[i0] );
			}
			_lstEffectTail[i0] = null;
		}
	}

	public void SetData( fcUI_PlayerStatus.WealthType type, int value, bool isSetStartPosition, Vector3 startPos )
	{
		_curType = type;

		// A value of zero or below, the Count type or a missing status UI skips the animation: the
		// value goes straight to SetPlayerStatus_AddValue, which also hides the object.
		if( value > 0 && _curType != fcUI_PlayerStatus.WealthType.Count && fcUI_PlayerStatus.instance != null )
		{
			SetActiveEffect( true );

			SetTailEffect( type );
			SetIcon( type );

			_addValue = value;

			if( isSetStartPosition )
			{
				_rectTransform.position = startPos;
			}
			else
			{
				_rectTransform.anchoredPosition3D	= Vector3.zero;
			}

			_startPos					= _rectTransform.position;
			_startPos.z = 0f;

			_targetPos					= fcUI_PlayerStatus.instance.GetEffectTargetPosition( type );
			_targetPos.z = 0f;

			_deplectionPower			= DEPLECTION_POWER;

			_velocity					= VELOCITY;

			// The angle lies between -160 and -20 degrees, so the first push always points partly
			// downward; for example, -90 gives the direction (0, -1).
			float angle = UnityEngine.Random.Range( 20f, 160f ) * -1f;
			_deplectionDir				= new Vector3( Mathf.Cos( angle * Mathf.Deg2Rad ), Mathf.Sin( angle * Mathf.Deg2Rad ) );
			_deplectionDir.Normalize();

			_startDelay					= UnityEngine.Random.Range( 0, 0.2f );
		}
		else
		{
			SetPlayerStatus_AddValue( type, value );
		}
	}

	void Update()
	{
		if( _startDelay > 0f )
		{
			_startDelay = Mathf.Max( _startDelay - Time.deltaTime, 0f );
		}
		else
		{
			if( Vector3.Distance( _targetPos, _startPos ) > 0.3f )
			{
				if( _deplectionPower > 0f )
				{
					// The sideways push starts at 500 units per second and loses 50 per second, so
					// it fades out after ten seconds while the pull toward the target keeps
					// growing.
					_deplectionPower = Mathf.Max( _deplectionPower - Time.deltaTime * 50f, 0f );
					_startPos += _deplectionDir * _deplectionPower * Time.deltaTime;
				}

				// Speed grows by (1500 + current speed) per second and is capped at 3000; from 30
				// with a 0.02 second frame it becomes 30 + 0.02 × 1530 = 60.6.
				_velocity = Mathf.Min( _velocity + Time.deltaTime * ( 1500f + _velocity ), 3000f );
				_startPos = Vector3.MoveTowards( _startPos, _targetPos, Time.deltaTime * _velocity );
				_rectTransform.position = _startPos;
			}
			else
			{
				SetPlayerStatus_AddValue( _curType, _addValue );
				return;
			}
		}
	}

	void SetTailEffect( fcUI_PlayerStatus.WealthType type )
	{
		// A type outside the array gets no trail, but the loop below still runs and turns off
		// every cached trail.
		if( _lstEffectTail.Length > (int)type )
		{
			if( _lstEffectTail[ (int)type ] == null )
			{
				_effectTail					= fcSingleton<fcEffectManager>.Instance.CreateUIEffect( GetEffectType( type ), gameObject, 0 );
				_effectTail.transform.SetParent( transform );
				_effectTail.transform.localScale		= Vector3.zero;
				_effectTail.transform.localPosition		= new Vector3( 0, 0, -2f );

				_lstEffectTail[ (int)type ]	= _effectTail;
			}
		}

		for( int i0 = 0; i0 < _lstEffectTail.Length; i0++ )
		{
			if( _lstEffectTail[i0] != null )
			{
				_lstEffectTail[i0].gameObject.SetActive( i0 == (int)type );
				_lstEffectTail[i0].Play( true );
			}
		}
	}

	void SetIcon( fcUI_PlayerStatus.WealthType type )
	{
		string	name			= string.Empty;

		switch( type )
		{
		// Both experience types share one icon; every other type builds its sprite name from the
		// enum name, so Gold gives "UI_HeroLevelGoldIcon".
		case fcUI_PlayerStatus.WealthType.Exp :
		case fcUI_PlayerStatus.WealthType.CostumeExp :
			name							= "UI_HeroLevelExpIcon";
			break;

		default :
			name							= string.Format( "UI_HeroLevel{0}Icon", type.ToString() );
			break;
		}

		if( _imgIcon )
		{
			_imgIcon.sprite				= fcResourceManager.Load<Sprite>( name, fcE_Preload_Type.None, true );
		}

	}

	void SetPlayerStatus_AddValue( fcUI_PlayerStatus.WealthType type, int value )
	{
		// A type with no case here, such as Count, adds nothing but still resets the state and
		// hides the object.
		switch( type )
		{
		case fcUI_PlayerStatus.WealthType.Gold :
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddGold( value );
			break;

		case fcUI_PlayerStatus.WealthType.Carat :
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCarat( value );
			break;

		case fcUI_PlayerStatus.WealthType.Stamina :
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddStamina( value );
			break;

		case fcUI_PlayerStatus.WealthType.Mileage :
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddMileage( value );
			break;

		case fcUI_PlayerStatus.WealthType.Exp :
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddExp( value );
			break;

		case fcUI_PlayerStatus.WealthType.CostumeExp :
			fcSingleton<fcUIManager>.Instance.SetPlayerStatus_AddCostumeExp( value );
			break;
		}

		_curType = fcUI_PlayerStatus.WealthType.Count;
		SetActiveEffect( false );
	}

	fcE_EFFECT_TYPE GetEffectType( fcUI_PlayerStatus.WealthType type )
	{
		switch( type )
		{
		case fcUI_PlayerStatus.WealthType.Gold :
		case fcUI_PlayerStatus.WealthType.Stamina :
		case fcUI_PlayerStatus.WealthType.Mileage :
			return fcE_EFFECT_TYPE.PlayerGoldTail;

		case fcUI_PlayerStatus.WealthType.Carat : return fcE_EFFECT_TYPE.PlayerCaratTail;
		case fcUI_PlayerStatus.WealthType.Exp :
		case fcUI_PlayerStatus.WealthType.CostumeExp :
			return fcE_EFFECT_TYPE.PlayerExpTail;
		}

		return fcE_EFFECT_TYPE.Count;
	}

	void SetActiveEffect( bool isActive )
	{
		gameObject.SetActive( isActive );
	}
}
