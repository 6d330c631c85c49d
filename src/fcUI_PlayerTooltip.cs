/*
 * Shows one tooltip at a time. It creates each TooltipType's prefab the first time under a shared
 * anchor and caches it in _dicTooltip. The public ShowTooltip overloads turn reward types into
 * tooltip types, work out a position, then place and fill the cached tooltip. The position comes
 * either from the tooltip's own RectTransform or from the anchored positions summed up to a given
 * parent. Showing one tooltip closes all other cached ones at once. TooltipType.Count means "no
 * tooltip": unmapped reward types become Count, and each _ShowTooltip returns early on it.
 */
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// 공용으로 사용하는 fcUI_PlayerTooltip 입니다
/// </summary>
public class fcUI_PlayerTooltip : fcMono {

	/// <summary>
	/// Set by the most recent Awake and cleared by OnDestroy, so p_instance is null after the
	/// manager is destroyed.
	/// </summary>
	static	fcUI_PlayerTooltip	_instance	= null;
	public static fcUI_PlayerTooltip p_instance{ get{ return _instance; } }

	[SerializeField]	GameObject					_goTooltipAnchor;

	/// <summary>
	/// Cache of created tooltips; a type gets an entry only when its prefab name resolves, and
	/// entries are never removed.
	/// </summary>
	Dictionary<TooltipType, fcUI_ToolTipBase> _dicTooltip = new Dictionary<TooltipType, fcUI_ToolTipBase>();

	/// <summary>
	/// 툴팁의 타입
	/// </summary>
	public enum TooltipType
	{
		Item = 0,	// 아이템
		Equip,		// 장비
		Hero,		// 영웅
		Normal,		// 기본 
		HeroCardStat, //영웅 카드 스탯
		Jewel,
		Shop,		// 상점
		Hero_Skill,
		/// <summary>
		/// Count stands for no tooltip and has no prefab.
		/// </summary>
		Count,
	}

	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	void _CreateTooltipByTooltipType( TooltipType type )
	{
		// Each type is created once and then reused. A type with no prefab name, such as Count,
		// leaves no entry, so callers check ContainsKey afterwards.
		if( _dicTooltip.ContainsKey( type ) == false )
		{
			string name = GetTooltipPrefabName( type );

			if( name == string.Empty )
			{
				return;
			}
			_dicTooltip.Add( type, _CreateTooltipItem( type, name, _goTooltipAnchor, 1.0f ) );
		}
	}

	/// <summary>
	/// Tooltip 생성
	/// </summary>
	/// <param name="type"> 툴팁 타입 </param>
	/// <param name="name"> 프리팹 이름 </param>
	/// <param name="parent"> 부모 </param>
	/// <param name="closeDelayTime"> 닫힐 때 딜레이 </param>
	fcUI_ToolTipBase _CreateTooltipItem( TooltipType type, string name, GameObject parent, float closeDelayTime = 1f )
	{
		GameObject cachedObject				= null;
		fcUIUtil.CreateUIInstanceObject( out cachedObject, fcResourceManager.LoadPrefab( name, fcE_Preload_Type.None, true ), _goTooltipAnchor, string.Empty );
		var comp							= cachedObject.GetComponent<fcUI_ToolTipBase>();

		comp.close_delayTime = closeDelayTime;
		// Each new tooltip is closed right away, so it stays hidden until a show call.
		comp.DirectCloseTooltip();

		return comp;
	}

	/// <summary>
	/// 툴팁 보여주기
	/// </summary>
	/// <param name="type"> 툴팁 타입 </param>
	/// <param name="pos"> 보여줄 위치 </param>
	/// <param name="serial_no"> 아이템 시리얼 No </param>
	/// <param name="goParent"> 부모 </param>
	public void ShowTooltip( TooltipType type, Vector3 pos, ulong serial_no, GameObject goParent = null )
	{
		_ShowTooltip( type, pos, serial_no );
	}

	public void ShowTooltip( fcE_REWARD_TYPE type, GameObject goPos, Vector3 addLocalPosition, ulong serial_no, GameObject goParent = null )
	{
		_ShowTooltip( ConvertRewardTypeToTooltipType( type ), goPos, addLocalPosition, serial_no, goParent );
	}

	public void ShowTooltip( fcE_REWARD_TYPE type, Vector3 pos, ulong serial_no )
	{
		_ShowTooltip( ConvertRewardTypeToTooltipType( type ), pos, serial_no );
	}

	public void ShowTooltip( fcE_REWARD_TYPE type, GameObject goPos, Vector3 addLocalPosition, int key, GameObject goParent = null )
	{
		// A costume reward shows the Item tooltip filled with the costume's name and description
		// from data, rather than passing the key to the tooltip.
		if( type == fcE_REWARD_TYPE.Costume_Key )
		{
			// 코스튬은 따로 위치 설정하지 않고 원래대로 해준다.
			Vector3 pos = CalcTooltipPosition( ConvertRewardTypeToTooltipType( type ), goPos, addLocalPosition, goParent );
			ShowCostumeTooltip( pos, key );
		}
		else
		{
			_ShowTooltip( ConvertRewardTypeToTooltipType( type ), goPos, addLocalPosition, key, null );
		}
	}

	public void ShowTooltip( fcE_REWARD_TYPE type, Vector3 pos, int key )
	{
		if( type == fcE_REWARD_TYPE.Costume_Key )
		{
			ShowCostumeTooltip( pos, key );
		}
		else
		{
			_ShowTooltip( ConvertRewardTypeToTooltipType( type ), pos, key );
		}
	}

	public void ShowTooltip( fcE_REWARD_TYPE type, Vector3 pos, string name, string desc )
	{
		_ShowTooltip( ConvertRewardTypeToTooltipType( type ), pos, name, desc );
	}

	void _ShowTooltip( TooltipType tooltipType, GameObject goPos, Vector3 addLocalPosition, ulong serial_no, GameObject goParent = null )
	{
		if( tooltipType == TooltipType.Count )
		{
			return;
		}
		Vector3		pos					= CalcTooltipPosition( tooltipType, goPos, addLocalPosition, goParent );
		_ShowTooltip( tooltipType, pos, serial_no );
	}

	void _ShowTooltip( TooltipType tooltipType, Vector3 pos, ulong serial_no )
	{
		if( tooltipType == TooltipType.Count )
		{
			return;
		}

		_CreateTooltipByTooltipType( tooltipType );

		// The tooltip is placed, then filled, then all other cached tooltips are closed, so only
		// this one stays open.
		if( _dicTooltip.ContainsKey( tooltipType ) == true )
		{
			_dicTooltip[tooltipType].rectTransform.anchoredPosition3D = pos;
			_dicTooltip[tooltipType].ShowTooltip( serial_no );
			ThisTooltipIgnoreClose( tooltipType );
		}
	}

	void _ShowTooltip( TooltipType tooltipType, GameObject goPos, Vector3 addLocalPosition, int key, GameObject goParent = null )
	{
		if( tooltipType == TooltipType.Count )
		{
			return;
		}
		Vector3		pos					= CalcTooltipPosition( tooltipType, goPos, addLocalPosition, goParent );
		_ShowTooltip( tooltipType, pos, key );
	}

	void _ShowTooltip( TooltipType tooltipType, Vector3 pos, int key )
	{
		if( tooltipType == TooltipType.Count )
		{
			return;
		}

		_CreateTooltipByTooltipType( tooltipType );

		if( _dicTooltip.ContainsKey( tooltipType ) == true )
		{
			_dicTooltip[tooltipType].rectTransform.anchoredPosition3D		= pos;
			_dicTooltip[tooltipType].ShowTooltip( key );
			ThisTooltipIgnoreClose( tooltipType );
		}
	}

	void _ShowTooltip( TooltipType tooltipType, GameObject goPos, Vector3 addLocalPosition, string name, string desc, GameObject goParent = null )
	{
		if( tooltipType == TooltipType.Count )
		{
			return;
		}
		Vector3		pos					= CalcTooltipPosition( tooltipType, goPos, addLocalPosition, goParent );
		_ShowTooltip( tooltipType, pos, name, desc );
	}

	void _ShowTooltip( TooltipType tooltipType, Vector3 pos, string name, string desc )
	{
		if( tooltipType == TooltipType.Count )
		{
			return;
		}

		_CreateTooltipByTooltipType( tooltipType );

		if( _dicTooltip.ContainsKey( tooltipType ) == true )
		{
			_dicTooltip[tooltipType].rectTransform.anchoredPosition3D = pos;
			_dicTooltip[tooltipType].ShowTooltip( name, desc );
			ThisTooltipIgnoreClose( tooltipType );
		}
	}

	/// <summary>
	/// 일반적인 상황에서 쓴다
	/// </summary>
	public void ShowNormalTooltip( GameObject goTarget, string desc, Vector3 addPos, GameObject goParent = null )
	{
		_ShowTooltip( TooltipType.Normal, goTarget, addPos, string.Empty, desc, goParent );
	}

	/// <summary>
	/// 상점에서만 쓴다
	/// </summary>
	public void ShowShopToolTip( GameObject goTarget, string desc, Vector3 addPos, GameObject goParent = null )
	{
		_ShowTooltip( TooltipType.Shop, goTarget, addPos, string.Empty, desc, goParent );
	}

	public void ShowHeroCardTooltip( GameObject goTarget, HeroInfo hero_info, Vector3 addLocalPosition, GameObject goParent = null )
	{
		_ShowTooltip( TooltipType.HeroCardStat, goTarget, addLocalPosition, hero_info.hero_no, goParent );
	}

	/// <summary>
	/// 이 툴팁을 클로즈 하지 않음
	/// </summary>
	void ThisTooltipIgnoreClose( TooltipType type )
	{
		// Closes every cached tooltip except the given type, using DirectCloseTooltip rather than
		// CloseToolTip.
		foreach( var item in _dicTooltip.Keys )
		{
			if( item != type )
			{
				_dicTooltip[item].DirectCloseTooltip();
			}
		}		
	}

	/// <summary>
	/// 툴팁을 닫는다
	/// </summary>
	public void CloseTooltip( bool isDirect = false )
	{
		// With isDirect false each tooltip closes through CloseToolTip; with true, through
		// DirectCloseTooltip, as in the create and switch paths.
		foreach( var item in _dicTooltip.Values )
		{
			if( isDirect == true )
			{
				item.DirectCloseTooltip();
			}
			else
			{
				item.CloseToolTip();
			}
		}
	}

	/// <summary>
	/// fcE_REWARD_TYPE에서 TooltipType으로 변경
	/// </summary>
	TooltipType ConvertRewardTypeToTooltipType( fcE_REWARD_TYPE rewardType )
	{
		switch( rewardType )
		{
		// Hero rewards open the Hero_Skill tooltip, not Hero. Item and costume rewards share the
		// Item tooltip. Any other reward type becomes Count and shows nothing.
		case fcE_REWARD_TYPE.Hero_Key : return TooltipType.Hero_Skill;
		case fcE_REWARD_TYPE.Equipment_Key : return TooltipType.Equip;
		case fcE_REWARD_TYPE.Item_Key :
		case fcE_REWARD_TYPE.Costume_Key :
			return TooltipType.Item;

		case fcE_REWARD_TYPE.Jewel_Key : return TooltipType.Jewel;
		}

		return TooltipType.Count;
	}

	/// <summary>
	/// TooltipType으로 prefab name 얻기
	/// </summary>
	string GetTooltipPrefabName( TooltipType type )
	{
		switch( type )
		{
		case TooltipType.Hero : return AssetName.Prefab.TOOLTIP_HERO;
		case TooltipType.Equip : return AssetName.Prefab.TOOLTIP_EQUIPMENT;
		case TooltipType.Item : return AssetName.Prefab.TOOLTIP_ITEM;
		case TooltipType.Normal : return AssetName.Prefab.TOOLTIP_NORMAL;
		case TooltipType.HeroCardStat : return AssetName.Prefab.TOOLTIP_CARDSTAT;
		case TooltipType.Jewel : return AssetName.Prefab.TOOLTIP_JEWEL;
		case TooltipType.Shop : return AssetName.Prefab.TOOLTIP_SHOP;
		case TooltipType.Hero_Skill : return AssetName.Prefab.TOOLTIP_HERO_SKILL;
		}


		// A type without a prefab, Count included, returns an empty string, which
		// _CreateTooltipByTooltipType takes as "do not create".
		return string.Empty;
	}

	fcUI_ToolTipBase GetTooltipByType( TooltipType type )
	{
		// Creates the tooltip if needed, so working out a position also creates it.
		_CreateTooltipByTooltipType( type );
        if (_dicTooltip.ContainsKey(type) == true)
        {
            return _dicTooltip[type];
        }
        return null;
	}

	/// <summary>
	/// Tooltip의 위치
	/// </summary>
	public Vector3 CalcTooltipPosition( TooltipType type,
										GameObject goTarget,
										Vector3 addLocalPosition,
										GameObject goParent = null )
	{
		// Tooltip 가져오기
		fcUI_ToolTipBase comp = GetTooltipByType( type );
		// When no tooltip can exist for the type, the offset alone is returned as the position.
		if( comp == null )
			return Vector3.zero + addLocalPosition;

		// The walk up to a parent is used only when both a parent and a target are given;
		// otherwise the tooltip's own RectTransform does the conversion.
		if( goParent != null && goTarget != null )
		{
			// goParent를 찾을 때까지 위로 차곡차곡 계산해준다
			return _CalcTooltipPositionUpToParent( goParent, goTarget, addLocalPosition  );
		}

		// 일반적인 Tooltip 위치 구하기
		return _CalcTooltipPosition( comp.rectTransform, goTarget, addLocalPosition );
	}

	Vector3 _CalcTooltipPosition( RectTransform rtBase, GameObject goTarget, Vector3 addLocalPosition )
	{
		// rtAnchor is the tooltip's own RectTransform, so this calculation moves the tooltip
		// itself; _ShowTooltip later sets the same value again.
		RectTransform	rtAnchor	= rtBase;
		Vector3			pos			= Vector3.zero;

		if( goTarget != null )
		{
			// 기준이 되는 객체 위치를 구한다
			RectTransform rtTarget = goTarget.GetComponent<RectTransform>();
			// Setting the world position of the target turns it into the tooltip's anchored space,
			// where the offset is then added.
			rtAnchor.position				= rtTarget.position;
			rtAnchor.anchoredPosition3D		= rtAnchor.anchoredPosition3D + addLocalPosition;


			// Pivot이 중앙정렬 이므로 Target객체 위치에서 y값으로 절반의 height값을 구한뒤 빼준다
			Vector3 anchorPostion			= rtAnchor.anchoredPosition3D;
			// Lifts the tooltip by half of each height so that, with centred pivots, its bottom
			// edge meets the target's top edge. A target 100 high and a tooltip 60 high give a
			// lift of 50 + 30 = 80.
			anchorPostion.y					+= rtTarget.sizeDelta.y * 0.5f + rtAnchor.sizeDelta.y * 0.5f;
			rtAnchor.anchoredPosition3D		= anchorPostion;

			// 위치 설정
			pos								= rtAnchor.anchoredPosition3D;
		}
		else
		{
			// With no target, the offset is used directly as the local position.
			rtAnchor.localPosition			= addLocalPosition;
			pos								= rtAnchor.localPosition;
		}
		return pos;
	}


	/// <summary>
	/// Builds a position in goParent's space: the target's anchored position plus that of each
	/// ancestor, up to and including goParent.
	/// </summary>
	Vector3 _CalcTooltipPositionUpToParent( GameObject goParent,
											GameObject goTarget,
											Vector3 addLocalPosition )
	{
		// Tooltip 객체에 Parent가 있다면

		// 일단 Target객체의 현재 위치를 구한다
		Vector3			addTooltipPos		= goTarget.GetComponent<RectTransform>().anchoredPosition3D;
		// 객체가 담고 있는 위치를 살펴보기 위해 루트를 찾아간다
		Transform		tranFindParent		= null;
		// The check runs after the add, so goParent's own anchored position is counted; if
		// goParent is not an ancestor, the walk stops at the root. A target at (10, 20) under
		// goParent at (0, 100) gives (10, 120) before height and offset.
		while( tranFindParent != goParent.transform )
		{
			tranFindParent					= ( tranFindParent == null ) ? goTarget.transform.parent : tranFindParent.parent;

			if( tranFindParent != null )
			{
				// 부모의 값을 계속 더함으로써 
				addTooltipPos += tranFindParent.GetComponent<RectTransform>().anchoredPosition3D;
			}
			else
			{
				break;
			}
		}

		// Pivot이 중앙정렬 이므로 Target객체의 위치에서 y값으로 절반의 height값을 구한뒤 더해준다
		RectTransform target = goTarget.GetComponent<RectTransform>();
		// Unlike _CalcTooltipPosition, only half the target's height is added, not the tooltip's;
		// a target 100 high lifts the point by 50.
		addTooltipPos.y += target.sizeDelta.y * 0.5f;
		// 추가 값
		addTooltipPos += addLocalPosition;
		// 위치 설정
		return addTooltipPos;
	}

    /// <summary>
    /// 코스튬 툴팁 보여주기
    /// </summary>
    public void ShowCostumeTooltip(Vector3 pos, int key ) {
        // 코스튬 데이터 가져오기
        var data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>( key, fcE_DATAINFO_TYPE.Costume );
        // An unknown costume key shows nothing.
        if ( data != null ) {
            // 툴팁 보여주기
            _ShowTooltip( ConvertRewardTypeToTooltipType( fcE_REWARD_TYPE.Costume_Key ), pos, data._costumeName, data._description );
        }
    }
}
