/*
 * Reads a tutorial's script name from the TutorialInfotName column and its reward group key. Any
 * missing column fails the row, and no translation or after-load step is defined here.
 */
using UnityEngine;

public class fcDataInfoTutorial : fcDataInfoBase
{
	public int _reward_group_key;
	public string _tutorial_script = string.Empty;

	public fcDataInfoTutorial() {}
	
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		if( false == dataSheet.GetData<string>( "TutorialInfotName", ref _tutorial_script ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "RewardGroupKey", ref _reward_group_key ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}// end Load()
}
