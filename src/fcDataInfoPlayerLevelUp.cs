using DG.Tweening;

/// <summary>
/// One player level row: level-up exp, running total, reward group, talent points, repeat stage
/// value, per-content stamina caps and arena reward cap.
/// </summary>
public class fcDataInfoPlayerLevelUp : fcDataInfoBase
{
    // 해당 경험치가 되었을 경우 레벨업
    public int _exp;
    // 누적 경험치 값
    public int _accExp;
    // 레벨업 했을 때 그룹 키로 RewardData 의 _groupKey 와 대응한다. 
    public int _rewardGroupKey;
    // 달성 보상 포인트 
    public int _rewardTalentPoint;
    // 로그인 시 상승시킬 반복 스테이지 값 
    public int _repeatStageValue;
    // 레벨 업 시 올라가게 될 스태미나 수치 
    public int _maxStamina_OutPost;
    public int _maxStamina_Adventure;
    public int _maxStamina_Arena;
    public int _maxStamina_Normal;
    public int _maxStamina_NotoriousBoss;
    public int _maxStamina_RegionBoss;
    public int _maxStamina_WorldBoss;
    // 다음 레벨의 최대 보상 아레나 수치
    public int _maxArenaReward;

    public fcDataInfoPlayerLevelUp()
    { }

    /// <summary>
    /// Every column below is required; one missing column fails the whole row and nothing from it
    /// is registered.
    /// </summary>
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }
        // 레벨업을 하기위한 경험치
        if (!dataSheet.GetData("Exp", ref _exp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 누적 경험치 
        if (!dataSheet.GetData("AccExp", ref _accExp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 레벨업 보상
        if (!dataSheet.GetData("RewardGroupKey", ref _rewardGroupKey))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 레벨업 달성 보상 포인트
        if (!dataSheet.GetData("RewardTalentPoint", ref _rewardTalentPoint))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 레벨업 반복 스테이지 값
        if (!dataSheet.GetData("RepeatStageValue", ref _repeatStageValue))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 아웃포스 스태미나 항목별 수치
        if (!dataSheet.GetData("MaxStamina_Outpost", ref _maxStamina_OutPost))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxStamina_Adventure", ref _maxStamina_Adventure))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxStamina_Arena", ref _maxStamina_Arena))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxStamina_Normal", ref _maxStamina_Normal))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxStamina_NotoriousBoss", ref _maxStamina_NotoriousBoss))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxStamina_RegionBoss", ref _maxStamina_RegionBoss))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxStamina_WorldBoss", ref _maxStamina_WorldBoss))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        if (!dataSheet.GetData("MaxArenaReward", ref _maxArenaReward))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool CheckData()
    {
        return true;
    }

    public override bool DoAfterLoad()
    {
        // Added to the data manager only after Load succeeded, in row order.
        fcSingleton<fcDataManager>.Instance.AddPlayerLevelUpData(this);

        return true;
    }
}
