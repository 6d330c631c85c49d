/*
 * Describes one stage row. Load reads its columns from the current sheet row, and files Test,
 * Tutorial, Training and cutscene stages with the data manager. DoSubAfterLoad then adds every
 * stage to the world map and to at most one per-type list. IsEnableStage, IsClearedStage and
 * IsEnableRegion compare this stage with the player's record for its continent, ordering first by
 * difficulty, then region, then sector. CheckData rejects rows with a hero count of 0 or less, an
 * empty info or navi name, or a key above 32767.
 */
using UnityEngine;

public class fcDataInfoStage : fcDataInfoBase
{
	public StageType _stageType;
	public int _continentGroupKey;
	public int _regionGroupKey;
	public int _difficulty;
	public int _heroJoinNumber;
	
	public string _stageName = string.Empty;
	public string _stageInfoName = string.Empty;		// 튜토리얼 대사 파일 이름
	public string _naviName = string.Empty;				// 네비 파일 이름
	public string _stageSceneName = string.Empty;		// 실제 플레이되는 배틀씬 이름
	public int _sectorIndex;
	public int _rewardGroupKey;
	public int _nextStageKey;
	public int _adventureStep;

	public int _reward_point = 0;						// 스테이지 리워드 복구 포인트

    public int _rewardExp = 0;                          // 유저 exp
    public int _rewardCardExp = 0;                      // 카드 exp

	public string _startCutscene = string.Empty;		// 컷씬 파일 이름
	public string _appearCutscene = string.Empty;
	public string _endCutscene = string.Empty;

	public int _ticketItemKey;                          // 티켓KEY
	public int _ticketItemNum;                          // 소모 티켓 수

    public int _staminaValue;                         // 스테미너 개수
    public int _unlockConditionStageKey;                  // 해방 조건 스테이지KEY

    public fcDataInfoStage() {}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;

		// Each required column aborts the load with FAIL on its first miss or type mismatch.
		// Fields read before that point keep their new values.
		if( false == dataSheet.GetData<int>( "ContinentGroupKey", ref _continentGroupKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		string type_string = string.Empty;

		// StageType is optional: if the column is missing, _stageType keeps its current value and
		// loading continues.
		if( dataSheet.GetData<string>( "StageType", ref type_string ) )
		{
			_stageType = fcDataType.GetStageType( type_string );
		}
		
		if( false == dataSheet.GetData<int>( "RegionGroupKey", ref _regionGroupKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "Difficulty", ref _difficulty ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "HeroJoinNum", ref _heroJoinNumber ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<string>( "StageInfoName", ref _stageInfoName ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<string>( "NaviName", ref _naviName ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<string>( "SceneName", ref _stageSceneName ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "SectorIndex", ref _sectorIndex ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "RewardGroupKey", ref _rewardGroupKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "NextStageKey", ref _nextStageKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "AdventureStep", ref _adventureStep ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "RewardPoint", ref _reward_point ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

        if (false == dataSheet.GetData<int>("RewardExp", ref _rewardExp))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (false == dataSheet.GetData<int>("RewardCardExp", ref _rewardCardExp))
            return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<string>( "StartCutscene", ref _startCutscene ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<string>( "AppearCutscene", ref _appearCutscene ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<string>( "EndCutscene", ref _endCutscene ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "TicketItemKey", ref _ticketItemKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "TicketItemNum", ref _ticketItemNum ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

        if (false == dataSheet.GetData<int>("StaminaValue", ref _staminaValue))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (false == dataSheet.GetData<int>("UnlockConditionStageKey", ref _unlockConditionStageKey))
            return fcE_DATA_LOAD_RESULT.FAIL;

		// Test and Tutorial stages are stored apart and skip the cutscene registration. Any other
		// type, Training included, is registered there when it has a start or end cutscene.
		if( StageType.Test == _stageType || StageType.Tutorial == _stageType )
		{	// 예외적으로 별도로 보관 필요(별도로 사용되는 데이터임...)
			fcSingleton<fcDataManager>.Instance.SetTestStageData( this );
		}
		else if( _startCutscene != string.Empty || _endCutscene != string.Empty )
		{
			fcSingleton<fcDataManager>.Instance.SetExistCurSceneStageData( this );
		}
		
		// This check is separate, so a Training stage is stored here even if it was also
		// registered for cutscenes. A later Training stage replaces an earlier one.
		if( StageType.Training == _stageType )
		{
			fcSingleton<fcDataManager>.Instance._dataTrainingStage = this;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{
		// Fills _name_key and _stageName from the translated Name column. The call's result is
		// ignored, and true is always returned.
		Load_Trans_String( dataSheet, "Name", ref _name_key, ref _stageName, load_text );
		
		return true;
	}

	public override bool DoSubAfterLoad()
	{
		// Every stage goes to the world map. At most one of the per-type lists below also gets it,
		// and other types get no list.
		fcSingleton<fcDataManager>.Instance.SetWorldMapStageData( this );
		
		if( StageType.Arena == _stageType )
		{	// WorldMapString 데이터에 넣어서 정렬 후 사용할 PvP용 스테이지
			fcSingleton<fcDataManager>.Instance._dataArenaStage.Add( this );
		}
		else if( StageType.Outpost == _stageType )
		{	// Outpost
			fcSingleton<fcDataManager>.Instance._dataOutpostStage.Add( this );
		}
		else if( StageType.WorldBoss == _stageType )
		{
			fcSingleton<fcDataManager>.Instance._dataWorldBossStage.Add( this );
		}
		else if (StageType.Adventure == _stageType)
		{
			fcSingleton<fcDataManager>.Instance._dataAdventureStages.Add(this);
		}
		else if (StageType.GuildBattle == _stageType)
		{
			fcSingleton<fcDataManager>.Instance._dataGuildBattleStages.Add(this);
		}
		
		return true;
	}	// end DoSubAfterLoad()
	
	public bool IsEnableStage()
	{
		switch( _stageType )
		{
		// Normal: enabled when the record is a full clear or has reached at least this stage.
		// Example: a record of difficulty 2, region 3, stage 5 against a stage of difficulty 2,
		// region 3, sector 5 passes the third test (5 >= 5), so the stage is playable.
		case StageType.Normal:
			// 대륙 해방에 필요한 가이드 보스 승리 조건을 확인합니다.
			if( false == fcUIUtil.EnableContinent( _continentGroupKey ) )
				return false;
			
			StageRecordInfo rec = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord( _continentGroupKey );
			if( null == rec )
				return false; // 기록이 없다면 첫 시작 스테이지.
			
			if( true == rec._is_clear )
				return true; // 전체 클리어
			
			if( rec._difficulty > _difficulty || 
				(rec._difficulty == _difficulty && rec._region > _regionGroupKey) || 
				(rec._difficulty == _difficulty && rec._region == _regionGroupKey && rec._stage >= _sectorIndex) )
				return true; // 상위 난이도, 상위 리젼, 상위 스테이지.
			return false;

		case StageType.Adventure:
			// Key 0 means no prerequisite. Otherwise the stage opens only once the prerequisite
			// stage counts as cleared, and an unknown key keeps it locked.
			if( _unlockConditionStageKey == 0 )
				return true;

			fcDataInfoStage infoStage = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(_unlockConditionStageKey, fcE_DATAINFO_TYPE.Stage);
			if( infoStage != null )
			{
				return infoStage.IsClearedStage();
			}
			else
				return false;

		case StageType.RegionBoss:
			// 대륙 해방에 필요한 가이드 보스 승리 조건을 확인합니다.
			if (false == fcUIUtil.EnableContinent(_continentGroupKey))
				return false;

			StageRecordInfo recordInfo = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(_continentGroupKey);
			if (null == recordInfo)
				return false; // 기록이 없다면 첫 시작 스테이지.

			if (true == recordInfo._is_clear)
				return true; // 전체 클리어

			// Any record past difficulty 1 opens every region boss of the continent. Otherwise the
			// boss opens up to and including the recorded region.
			if( recordInfo._difficulty > 1 )
				return true;

			if ( _regionGroupKey <= recordInfo._region  )
				return true;

			return false;

		default:
			return true;
		}
	}

	/// <summary>
	/// Uses the same ordering as IsEnableStage but with a strict sector test, so a stage counts as
	/// cleared only once the record has moved past it. For example, record stage 5 against sector 5
	/// is enabled but not cleared. Types other than Normal, Test, Tutorial and Training count as
	/// cleared whenever a record exists.
	/// </summary>
	public bool IsClearedStage()
	{
		if( StageType.Test == _stageType || StageType.Tutorial == _stageType || StageType.Training == _stageType ) 
			return true; 

		StageRecordInfo rec = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord( (byte)_continentGroupKey ); 
		if( null == rec ) 
			return false; // 기록이 없다면 첫 시작 스테이지. 
		if( true == rec._is_clear ) 
			return true; // 전체 클리어

		if( StageType.Normal == _stageType ) 
		{ // 클리어 판정 
			if( rec._difficulty > _difficulty || 
				(rec._difficulty == _difficulty && rec._region > _regionGroupKey) || 
				(rec._difficulty == _difficulty && rec._region == _regionGroupKey && rec._stage > _sectorIndex) ) 
				return true; // 상위 난이도, 상위 리젼, 상위 스테이지. 
			return false; 
		} 
		return true; // default 
	}

	// 해당 리젼이 해방되었는 확인
	public bool IsEnableRegion()
	{
		if( StageType.Test == _stageType || StageType.Tutorial == _stageType || StageType.Training == _stageType ) 
			return true; 
		
		StageRecordInfo rec = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord( (byte)_continentGroupKey ); 
		if( null == rec ) return false; // 기록이 없다면 첫 시작 스테이지. 
		if( true == rec._is_clear ) return true; // 전체 클리어 
		// Works at region granularity only. A higher difficulty, or the same difficulty with the
		// recorded region at or beyond this one, opens the region.
		if( rec._difficulty > _difficulty || 
			(rec._difficulty == _difficulty && rec._region >= _regionGroupKey) ) 
			return true; // 상위 난이도, 상위 리젼
		return false; 
	}

	public override bool CheckData()
	{
		// Each failed check returns whatever PrintError returns.
		if( 0 >= _heroJoinNumber )
		{
			return PrintError( "hero join number is 0 !!! ", true );
		}
		
		if( string.Empty == _stageInfoName )
		{
			return PrintError( "stage info name is empty !!! ", true );
		}

		if( string.Empty == _naviName )
		{
			return PrintError( "navi data is empty !!! ", true );
		}

		// Keeps the key within the signed 16-bit range, whose largest value is 32767.
		if( 32767 < _key )
		{
			return PrintError( "stage key maxvalue over!!! ", true );
		}

		return true;
	}
}// end fcDataInfoStage
