/*
 * Loads one world boss entry with its monster, stage, three state images, camera index and berserk
 * time. CheckData then looks up the monster in the data manager. It accepts the row only when that
 * monster exists and is typed as a world boss.
 */
using UnityEngine;

public class fcDataInfoWorldBossData : fcDataInfoBase
{
	public int _monsterKey;
	public int _stageKey;
	public string _waitingImage = string.Empty;
	public string _startedImage = string.Empty;
	public string _finishedImage = string.Empty;
	public int _battleCameraIndex;
	/// <summary>
	/// Read as float from AnimationBerserkTime, so the column must hold a boxed float.
	/// </summary>
	public float _berserkTime;

	public fcDataInfoWorldBossData(){}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		// 몬스터키 값
		if( false == dataSheet.GetData<int>( "MonsterKey", ref _monsterKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 스테이지 키 값
		if( false == dataSheet.GetData<int>( "StageKey", ref _stageKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 이미지 데이터

		// 월드보스 스테이지 대기중 이미지
		if( false == dataSheet.GetData<string>( "WaitingImage", ref _waitingImage ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		// 월드보스 스테이지 시작 이미지
		if( false == dataSheet.GetData<string>( "StartedImage", ref _startedImage ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		// 월드보스 스테이지 종료 이미지
		if( false == dataSheet.GetData<string>( "FinishedImage", ref _finishedImage ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 카메라 인덱스
		if( false == dataSheet.GetData<int>( "BattleCameraIndex", ref _battleCameraIndex ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// 버서크 시간
		if( false == dataSheet.GetData<float>( "AnimationBerserkTime", ref _berserkTime) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}// end Load()
	
	/// <summary>
	/// Returns true without registering the entry anywhere.
	/// </summary>
	public override bool DoSubAfterLoad ()
	{
		return true;
	}

	public override bool CheckData()
	{
		fcDataInfoMonster infoMonster = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>( _monsterKey, fcE_DATAINFO_TYPE.Monster );
		if( null == infoMonster )
		{
			// False is returned here whatever PrintError returns.
			PrintError( "Not found fcDataInfoMonster - " + _monsterKey.ToString(), true);
			return false;
		}
		
		// Only a monster whose _monsterType is WorldBoss passes. Any other type fails, with its
		// key in the message.
		if( infoMonster._monsterType != MonsterType.WorldBoss )
		{
			PrintError( "fcDataInfoMonster monsterType is not WorldBoss - " + _monsterKey.ToString(), true);
			return false;
		}

		return true;
	}
}
