/// <summary>
/// Holds the data that a reward-source row renders. fcUI_RewardPlaceInfo pairs a place type with an
/// untyped value whose expected runtime type depends on that place type.
/// fcUI_RewardPlaceInfo_RegionReward wraps a stage region so it can serve as the value of a
/// RegionReward row.
/// </summary>
public class fcUI_RewardPlaceInfo_RegionReward {

    protected fcDataInfoStageRegion _stage_region;

    public fcUI_RewardPlaceInfo_RegionReward(fcDataInfoStageRegion stage_region) {
        _stage_region = stage_region;
    }

    //==================================================
    public fcDataInfoStageRegion p_stage_region { get { return _stage_region; } }
}

public class fcUI_RewardPlaceInfo {

    protected object _rewardPlaceValue;

    /// <summary>
    /// Starts at Count, but the constructor always overwrites it with the given place type.
    /// </summary>
    protected fcUI_Define.UI_RewardPlace.RewardPlaceType _rewardPlaceType = fcUI_Define.UI_RewardPlace.RewardPlaceType.Count;

    public fcUI_RewardPlaceInfo(fcUI_Define.UI_RewardPlace.RewardPlaceType rewardPlaceType, object value ) {
        _rewardPlaceType = rewardPlaceType;
        _rewardPlaceValue = value;
        
    }
    //==================================================
    public fcUI_Define.UI_RewardPlace.RewardPlaceType rewardPlaceType { get { return _rewardPlaceType; } }
    public object rewardPlaceValue { get { return _rewardPlaceValue; } }
    //==================================================
}
