/*
 * Loads one row of base combat values for a group and grade, and registers it with the data
 * manager in DoSubAfterLoad. Every value after the two integer keys is read as float, and any
 * missing or mistyped column fails the whole row.
 */
using UnityEngine;

// 몬스터, 캐릭터, 보스 등평균 수치를 사용하는 정보
// 평균 수치 설정은 데이터 시트에서 관리
public class fcDataInfoStat : fcDataInfoBase
{
	public int _groupKey;
	public int _grade;

  // basic
  public float _baseAttack;			// 물리공격력
  public float _baseMagicAttack;		// 마법공격력
  public float _baseDefense;		// 물리방어력
  public float _baseResMagic;			// 마법저항력 
  public float _baseHp;			// 생명력
  public float _baseAttackSpeed;		// 공격속도
  public float _baseMoveSpeed;		// 이동속도
  // addtional
  public float _baseCriticalRate;		// 치명타 비율
  public float _baseDodgeRate;		// 회피율
  public float _baseBlockRate;		// 차단율 
  public float _baseCoolDownSpeedRate;	// 쿨타임 회복 속도
  // cc
  public float _baseResCCRate ;			// CC 저항
  public float _baseResDebuffRate ;		// 디버프 저항
  // poison, fire ice
  public float _baseResPoisonRate ;		// 독저항 
  public float _baseResFireRate ;			// 화염 저항
  public float _baseResIceRate ;			// 냉기 저항
  public float _baseResLightningRate ;	        // 번개 저항
  public float _baseRecoveryRate;		// 회복력

	public fcDataInfoStat() {}
	
	public override fcE_DATA_LOAD_RESULT Load( fcDataSheet dataSheet )
	{
		fcE_DATA_LOAD_RESULT result = base.Load( dataSheet );
		// A failing base load is passed on unchanged, before any of this class's columns are read.
		if( fcE_DATA_LOAD_RESULT.OK != result )
			return result;
		
		// 기본정보
		if( false == dataSheet.GetData<int>( "GroupKey", ref _groupKey ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<int>( "Grade", ref _grade ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// GetData unboxes the stored object, so each column must hold a boxed float. A column
		// stored as int makes the cast throw and fails the row, even for whole numbers.
		if( false == dataSheet.GetData<float>( "BaseAttack", ref _baseAttack ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		if( false == dataSheet.GetData<float>( "BaseMagicAttack", ref _baseMagicAttack ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<float>( "BaseDefense", ref _baseDefense ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if ( false == dataSheet.GetData<float>( "BaseResMagic", ref _baseResMagic) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// The column name is BaseHP, with a capital P, unlike the field.
		if( false == dataSheet.GetData<float>( "BaseHP", ref _baseHp ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<float>( "BaseAttackSpeed", ref _baseAttackSpeed ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<float>( "BaseMoveSpeed", ref _baseMoveSpeed ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<float>( "BaseCriticalRate", ref _baseCriticalRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<float>( "BaseDodgeRate", ref _baseDodgeRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		if( false == dataSheet.GetData<float>( "BaseBlockRate", ref _baseBlockRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// From here the order is cooldown, CC, debuff, then the elemental resistances. The
		// elemental columns are named without the Rate suffix their fields carry (BaseResPoison
		// fills _baseResPoisonRate).
		if( false == dataSheet.GetData<float>( "BaseCoolDownSpeedRate", ref _baseCoolDownSpeedRate ) )
		    return fcE_DATA_LOAD_RESULT.FAIL;

		// CC
		if( false == dataSheet.GetData<float>( "BaseResCCRate", ref _baseResCCRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// Debuff
		if( false == dataSheet.GetData<float>( "BaseResDebuffRate" , ref _baseResDebuffRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		

		// Poison
		if( false == dataSheet.GetData<float>( "BaseResPoison", ref _baseResPoisonRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// Fire
		if( false == dataSheet.GetData<float>( "BaseResFire", ref _baseResFireRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// Ice
		if( false == dataSheet.GetData<float>( "BaseResIce", ref _baseResIceRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;
		
		// Lightning
		if( false == dataSheet.GetData<float>( "BaseResLightning", ref _baseResLightningRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		// Recovery is the last column read; only after it succeeds does Load report OK.
		if( false == dataSheet.GetData<float>( "BaseRecoveryRate", ref _baseRecoveryRate ) )
			return fcE_DATA_LOAD_RESULT.FAIL;

		return fcE_DATA_LOAD_RESULT.OK;
	}
	
	/// <summary>
	/// This override returns true whatever SetStatData does.
	/// </summary>
	public override bool DoSubAfterLoad()
	{
		fcSingleton<fcDataManager>.Instance.SetStatData( this );
		return true;
	}
}// end fcDataInfoStat
