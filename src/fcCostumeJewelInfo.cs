using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class fcCostumeJewelInfo
{
	
	#region 

	int										_hero_key					= 0;				//@ 영웅 key
	int										_jewel_level_group_key= 0;				//@ 장비 옵션 그룹 key
	float 								   _optionValue			= 0f;				//@ 최종 스텟 수치
	int											_currentLevel			= 0;				//@ 현재 보석 레벨
	int											_slot_no					= 0;				//@ 보석 부착 패널 Index
	
	fcDataInfoHero		 		 _herodata			= null;		//@ 영웅 DataInfo
	fcDataInfoCostume		 _costumeData	= null;		//@ 코스튬 DataInfo
	fcDataInfoCostumeJewelLevel		_costumeJewelLevelData		= null;		//@ 코스튬 보석 레벨 DataInfo
	fcDataInfoCostumeJewelLevel		_nextcostumeJewelLevelData= null;		//@	 다음 보석 레벨 DataInfo	
	fcDataInfoCostumeJewel				_costumeJewelData			= null;		//@ 장착 보석 DataInfo	

	#endregion


	#region Character Info

	//@ 보석 등급 배경
	public Sprite p_JewelGradeSprite
	{
		get
		{			
			return	null;
		}
	}

	//@	현재 영웅 key
	public int p_Hero_key
	{
		get{ return _hero_key; }
	}

	//@ 현재 코스튬 Key
	public int p_CurrentCostumeKey
	{
		get{ return _currentCostumeKey; }
	}

	//@ 최종 스텟 수치
	public float p_OptionValue
	{
		get{ return _optionValue; }
	}

	//@ 현재 장착 보석 레벨
	public int p_CurrentLevel
	{
		get{ return _currentLevel; }
	}


	//@ 영웅 DataInfo
	public fcDataInfoHero p_Herodata
	{
		get{ return _herodata; }
	}

	//@ 코스튬 DataInfo
	public fcDataInfoCostume p_CostumeData
	{
		get{ return _costumeData; }
	}

	//@ 보석 DataInfo
	public fcDataInfoCostumeJewel p_CostumeJewelData
	{
		get{ return _costumeJewelData; }
	}

	//@ 보석 레벨 DataInfo
	public fcDataInfoCostumeJewelLevel p_CostumeJewelLevelData
	{
		get{ return _costumeJewelLevelData; }
	}

	//@ 다음 보석 레벨 DataInfo
	public fcDataInfoCostumeJewelLevel p_NextJewelLevelData
	{
		get{ return _nextcostumeJewelLevelData; }
	}

	//@	지금 장착되어있는 Stat type
	public HERO_STAT_TYPE	p_StatType
	{
		// A NONE stat type on the level row means the jewel takes the hero's own attack kind,
		// physical or magic.
		get
		{ 
			//	Attack type
			if( _costumeJewelLevelData._statType == EquipmentStatType.Attack )
			{
				//	물리
				if( _herodata._attackType == HERO_ATTACK_TYPE.Attack )
					return	HERO_STAT_TYPE.Attack;		
				else	//	마법
					return	HERO_STAT_TYPE.MagicAttack;						
			}
	
			//	Jewel 갖고 있는 Stat type
			return fcUIUtil.GetHeroStatTypeByEquipmentStatType(_costumeJewelLevelData._statType);
		}
	}

	public Sprite p_JewelSprite
	{
		get
		{
			if( _costumeJewelData == null )
				return	null;

			return	fcResourceManager.Load<Sprite>( _costumeJewelData._jewelItemData._icon );
		}
	}

	//@	장착 보석 옵션 type에 대한 text
	public string	p_JewelOptionTypeString
	{
		// Builds the text key "UI_Stat_" plus the stat name, e.g. "UI_Stat_Attack"; stat 0 falls
		// back to the hero's attack type.
		get
		{
			//	0 인 경우 영웅 기본 Stat type을 리턴
			if( _costumeJewelLevelData._statType == 0 )
				return	fcSingleton<fcGameText>.Instance.GetText("UI_Stat_"+_herodata._attackType.ToString());

			return	fcSingleton<fcGameText>.Instance.GetText("UI_Stat_"+fcUIUtil.GetHeroStatTypeByEquipmentStatType( _costumeJewelLevelData._statType).ToString());
		}
	}

	//@	다음 보석 옵션 type에 대한 text
	public string	p_NextJewelOptionTypeString
	{
		get
		{
			// Returns an empty string when there is no next level, so callers need no null check.
			if( _nextcostumeJewelLevelData != null )
			{
				//	0 인 경우 영웅 기본 Stat type을 리턴
				if( _costumeJewelLevelData._statType == 0 )
					return	fcSingleton<fcGameText>.Instance.GetText("UI_Stat_"+_herodata._attackType.ToString());

				return	fcSingleton<fcGameText>.Instance.GetText("UI_Stat_"+fcUIUtil.GetHeroStatTypeByEquipmentStatType( _nextcostumeJewelLevelData._statType).ToString());
			}
			return	string.Empty;
		}
	}


	#endregion



	#region Private

	/// <summary>
	/// Stays -1 until Update runs.
	/// </summary>
	int					_currentCostumeKey = -1;


	#endregion



	#region Public Methods

	//@ 생성자
	public	fcCostumeJewelInfo( CostumeInfo info, int level, int jewel_level_group_key )
	{
		Update( info, level, jewel_level_group_key );
	}

	/// <summary>
	/// Copies the key fields from info, then looks up every table row for them; the constructor
	/// calls this too, so an instance is only ever filled from here.
	/// </summary>
	public void	Update( CostumeInfo info, int level, int jewel_level_group_key )
	{
		_hero_key				= info._hero_key;
		_currentCostumeKey		= info._costume_key;
		_currentLevel			= level;
		_jewel_level_group_key = jewel_level_group_key;
		_slot_no				= info._slot_no;

		List<fcDataInfoCostumeJewelLevel> datalist = null;

		//	보석 정보 DataInfo 찾기
		if( fcSingleton<fcDataManager>.Instance.TryGetCostumeJewelLevelDataByGroupKey(_jewel_level_group_key, out datalist) )
		{	
			//	만약 정보가 있으면 정보 Update
			_costumeJewelLevelData			= datalist.Find(x => x._groupkey == _jewel_level_group_key && x._jewellevel == _currentLevel );			
			// Null when no row exists for level+1, which the next-level text reads as having no
			// next level.
			_nextcostumeJewelLevelData		= datalist.Find(x => x._groupkey == _jewel_level_group_key && x._jewellevel == _currentLevel+1 );			
		}		
	

		//	영웅 정보 찾기
		_herodata				= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( _hero_key, fcE_DATAINFO_TYPE.Hero );		


		//	지금 장착하고 있는 Slot에
		_costumeJewelData		= fcSingleton<fcDataManager>.Instance._dataCostumeJewel.Find( x => x._jewellevel_groupkey == _jewel_level_group_key );
		_costumeData			= fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>( _currentCostumeKey, fcE_DATAINFO_TYPE.Costume );

		// Reads _costumeJewelLevelData without a null check, so the group key and level must match
		// a row or this throws.
		_optionValue			= _costumeJewelLevelData._statValue;
	}

	#endregion


}
