/*
 * Loads one star gate entry with its sequence, group, score range, reward group and images. Its
 * display name comes from the translated Name column. After loading, the entry registers itself
 * with the data manager before running the base step.
 */
using UnityEngine;

public class fcDataInfoStarGate : fcDataInfoBase
{
	public int _sequenceNum;
	public int _groupKey;
	public int _scoreMin;
	public int _scoreMax;
	public int _rewardGroupKey;
	
	/// <summary>
	/// Filled by Load_Trans, not by Load.
	/// </summary>
	public string _gateName = string.Empty;
	public string _gateIcon = string.Empty;
	public string _gateResultIcon = string.Empty;
	
	public fcDataInfoStarGate() {}

	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		// Any missing column or non-int value fails the whole row.
		if( false == dataSheet.GetData<int>( "SequenceNum", ref _sequenceNum ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<int>( "GroupKey", ref _groupKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "ScoreMin", ref _scoreMin ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "ScoreMax", ref _scoreMax ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "RewardGroupKey", ref _rewardGroupKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<string>( "ResImg_Select", ref _gateIcon ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<string>( "ResImg_Result", ref _gateResultIcon ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}
	public override bool Load_Trans( fcDataSheet dataSheet, bool load_text = true )
	{
		Load_Trans_String( dataSheet, "Name", ref _name_key, ref _gateName, load_text );

		return true;
	}
	/// <summary>
	/// Registration happens first, and the base result is then returned as this method's result.
	/// </summary>
	public override bool DoAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.SetStarGateData( this );
		return base.DoAfterLoad ();
	}
}
