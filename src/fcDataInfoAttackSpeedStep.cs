/*
 * Holds one attack speed step row. Load reads the animation time range and the attack stat rate,
 * and Load_Trans reads the localized text key and its text.
 */
using UnityEngine;

public class fcDataInfoAttackSpeedStep : fcDataInfoBase
{
	public float _animationTimeMin;
	public float _animationTimeMax;
	public float _effectAttackStatRate;
	/// <summary>
	/// Key from the StatAttackSpeedText column; _statAttackSpeedText receives the looked-up text
	/// only when load_text is true.
	/// </summary>
	public string _statAttackSpeedText_key = string.Empty;
	public string _statAttackSpeedText = string.Empty;

	public fcDataInfoAttackSpeedStep()
	{
	} 
	
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT data_load_result = base.Load( dataSheet );
		if( data_load_result != fcE_DATA_LOAD_RESULT.OK )
		{
			return data_load_result;
		}

		if ( dataSheet.GetData( "AniTimeMin", ref _animationTimeMin ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "AniTimeMax", ref _animationTimeMax ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}
		
		if ( dataSheet.GetData( "EffectAttackStat", ref _effectAttackStatRate ) == false)
		{
			return fcE_DATA_LOAD_RESULT.FAIL;
		}

		return fcE_DATA_LOAD_RESULT.OK;
	}

	/// <summary>
	/// Ignores the result of Load_Trans_String, so it returns true even when the text key or its
	/// text is missing.
	/// </summary>
	public override bool Load_Trans( fcDataSheet dataSheet , bool load_text = true )
	{
		Load_Trans_String( dataSheet , "StatAttackSpeedText" , ref _statAttackSpeedText_key , ref _statAttackSpeedText , load_text );

		return true;
	}
}
