/*
 * Wraps one reward-common item inside a pooled grid slot. Awake creates that child once and scales
 * the slot from its size, and each SetData overload forwards the tooltip position and then the
 * data to the child.
 */
using UnityEngine;


public class fcUI_StageRewardDragInfo : fcMono
{
    [SerializeField]
    private RectTransform _rectTransform;

    /// <summary>
    /// Created once in Awake and reused by every SetData call; every overload assumes it exists.
    /// </summary>
    fcUI_RewardCommonItem _rewardItem = null;

    public RectTransform rectTransform
    {
        get
        {
            return _rectTransform;
        }
    }

    void Awake()
    {
        _CreateRewardDragInfo();
    }

    /// <summary>
    /// Count 0 is what the grid layout passes implicitly when a key has no summed count.
    /// </summary>
    public void SetData(fcDataInfoHero heroData, Vector3 tooltipPos, int count = 0)
    {
        _rewardItem.SetPosTooltipPos(tooltipPos);
        _rewardItem.SetData(heroData, count);
    }

    public void SetData(fcDataInfoItem itemData, Vector3 tooltipPos, int count = 0)
    {
        _rewardItem.SetPosTooltipPos(tooltipPos);
        _rewardItem.SetData(itemData, count);
    }

    public void SetData(fcDataInfoEquipment equipmentData, Vector3 tooltipPos, int count = 0)
    {
        _rewardItem.SetPosTooltipPos(tooltipPos);
        _rewardItem.SetData(equipmentData, count);
    }

    public void SetData(fcDataInfoReward rewardData, Vector3 tooltipPos)
    {
        _rewardItem.SetPosTooltipPos(tooltipPos);
        _rewardItem.SetData_RewardData(rewardData);
    }

    public void SetData(fcE_REWARD_TYPE data_type, Vector3 tooltipPos)
    {
        _rewardItem.SetPosTooltipPos(tooltipPos);
        // Plain reward types always get count 0.
        _rewardItem.SetData_Common(data_type, 0);
    }

    void _CreateRewardDragInfo()
    {
        if (_rewardItem == null)
        {
            GameObject obj = null;
            fcUIUtil.CreateUIInstanceObject(out obj, fcResourceManager.LoadPrefab("UI_RewardCommonItem"), gameObject);
            _rewardItem = obj.GetComponent<fcUI_RewardCommonItem>();
            _rewardItem.AttachToolTip();
            _rewardItem.transform.localPosition = Vector3.zero;
        }

        UpdateDragInfoScale();
    }

    public void UpdateDragInfoScale()
    {
        fcUIUtil.SetLocalScale(_rectTransform, _rectTransform.sizeDelta);
    }
}
