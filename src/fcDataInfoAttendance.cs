/*
 * Reads one attendance reward row and registers it with fcDataManager as soon as its columns load.
 * A row that fails or is skipped returns before registration.
 */
using UnityEngine;

public class fcDataInfoAttendance : fcDataInfoBase
{
	public ATTEND_TYPE _attendanceType;
	public int _day;
	public int _rewardGroupKey;


	public fcDataInfoAttendance()
	{

	}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT data_load_result = base.Load( dataSheet );
		if( data_load_result != fcE_DATA_LOAD_RESULT.OK )
		{
			return data_load_result;
		}

		int atType = 0;
		if ( dataSheet.GetData( "AttendanceType", ref atType ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		// The int passes through byte, which keeps only its low 8 bits: 2 stays 2, while 258
		// becomes 2.
		_attendanceType = (ATTEND_TYPE)(byte)atType;

		if ( dataSheet.GetData( "Day", ref _day ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		if ( dataSheet.GetData( "RewardGroupKey", ref _rewardGroupKey ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		fcDataManager.Instance.SetAttendance(this);
		
		return fcE_DATA_LOAD_RESULT.OK;
	}

}
