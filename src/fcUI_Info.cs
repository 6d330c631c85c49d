/*
 * Holds UI data: a fixed record of difficulty, region key and next-difficulty flag for a
 * stage-open animation, and a reward container that keeps rewards of three tracked reasons grouped
 * at the front of its list. Per-reason counts locate each group, and removing the tracked rewards
 * or clearing the list resets those counts so grouping restarts.
 */
using System.Collections.Generic;

public class fcUI_StageOpenAnimationInfo
{
    bool _is_next_difficulty = false; //다음 난이도인지
    int _difficult = 1;
    int _regionKey = 1;

    public fcUI_StageOpenAnimationInfo(int difficult, int regionKey, bool is_next_difficulty)
    {
        _difficult = difficult;
        _regionKey = regionKey;
        _is_next_difficulty = is_next_difficulty;
    }

    public int difficult { get { return _difficult; } }

    public int regionKey { get { return _regionKey; } }

    public bool p_is_next_difficulty { get { return _is_next_difficulty; } }
}




public class fcContentRewardInfo
{
    public int _int_param = 0;
    public long _int64_param = 0; //선택 보상일경우 선택된 보상 번호가있다.
	public ContentsRewardType _contents_reward_type = ContentsRewardType.Max; //콘텐츠 타입
    public List<int> _reward_no_list = new List<int>();
    public List<fcUI_RewardInfo> _reward_info_list = new List<fcUI_RewardInfo>();
    /// <summary>
    /// Only the three reasons added in the constructor are counted; rewards with any other reason
    /// go to the end of the list.
    /// </summary>
    Dictionary<REWARD_REASON, int> _other_reward_check_list = new Dictionary<REWARD_REASON, int>();//각각의 리스트에 몇개 들어가있는지 체크  

    public fcContentRewardInfo()
    {
        _other_reward_check_list.Add(REWARD_REASON.EventContents, 0);
        _other_reward_check_list.Add(REWARD_REASON.Normal_GoldenFrog, 0);
        _other_reward_check_list.Add(REWARD_REASON.RegionBoss_Finder, 0);
    }


    public void AddContentRewardInfo( fcUI_RewardInfo rewardInfo)
    {
        if (_other_reward_check_list.ContainsKey(rewardInfo.p_reward_reason))
        {
            int insertIndex = 0;
            
            // Sums the counts of this reason and of every reason enumerated before it, so the
            // reward lands at the end of its own group. Example: with counts 2, 1, 0, a
            // Normal_GoldenFrog reward gets index 2 + 1 = 3, and its count becomes 2.
            foreach (REWARD_REASON ReasonType in _other_reward_check_list.Keys)
            {
                insertIndex += _other_reward_check_list[ReasonType];
                if (ReasonType == rewardInfo.p_reward_reason)
                {
                    _other_reward_check_list[ReasonType] += 1;
                    break;
                }
                
            }
            
            _reward_info_list.Insert(insertIndex, rewardInfo);
        }
        else
        {
            _reward_info_list.Add(rewardInfo);  
        }
    }


    //해당 Reason에 맞는 EventReward를 지우고 리스트를 반환 
    public List<fcUI_RewardInfo> GetEventRewardAndRemoveList()
    {
        List<fcUI_RewardInfo> eventReward = new List<fcUI_RewardInfo>(); 
        // Results come out grouped by reason in key order, matching the layout built by
        // AddContentRewardInfo.
        foreach (REWARD_REASON key in _other_reward_check_list.Keys)
        {
            eventReward.AddRange(_reward_info_list.FindAll(item => item.p_reward_reason == key)); 
        }
        for (int n = 0; n < eventReward.Count; n++)
        {
            _reward_info_list.Remove(eventReward[n]); 
        }
        // Counts drop to zero because the tracked rewards have just left the list; looping over a
        // copy of the keys lets the dictionary be written inside the loop.
        foreach (REWARD_REASON key in new List<REWARD_REASON>(_other_reward_check_list.Keys))
            _other_reward_check_list[key] = 0;
        return eventReward; 
    }

    public void ClearList()
    {
        _reward_info_list.Clear();
        // The per-reason counts are reset so later rewards are grouped again from the front.
        foreach (REWARD_REASON key in new List<REWARD_REASON>(_other_reward_check_list.Keys))
            _other_reward_check_list[key] = 0;
    }
}
