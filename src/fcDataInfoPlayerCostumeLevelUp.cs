using DG.Tweening;

/// <summary>
/// One costume level row: the exp needed for this level, the running total, and the reward group
/// granted.
/// </summary>
public class fcDataInfoPlayerCostumeLevelUp : fcDataInfoBase
{
    // 해당 경험치가 되었을 경우 레벨업
    public int _costumeExp;
    // 누적 경험치 값
    public int _costumeAccExp;
    // 레벨업 했을 때 그룹 키로 RewardData 의 _groupKey 와 대응한다. 
    public int _rewardGroupKey;

    public fcDataInfoPlayerCostumeLevelUp()
    { }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }
        // 의상 경험치
        if (!dataSheet.GetData("CostumeExp", ref _costumeExp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 의상 경험치 누적
        if (!dataSheet.GetData("CostumeAccExp", ref _costumeAccExp))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }
        // 레벨업 보상
        if (!dataSheet.GetData("RewardGroupKey", ref _rewardGroupKey))
        {
            return fcE_DATA_LOAD_RESULT.FAIL;
        }

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool DoAfterLoad()
    {
        // Registered in the after-load pass; order of rows as passed to the data manager decides
        // the level sequence there.
        fcSingleton<fcDataManager>.Instance.AddPlayerCostumeLevelUpData(this);
        return true;
    }
}
