/*
 * Small holders for package and invite reward state. Each one pairs a data row looked up through
 * fcDataManager with counts, completion flags or lock flags set from outside. Completion flags
 * default to true until SetData or UpdateComplete sets them. fcKakaoInviteUserInfo instead tracks
 * an expiry time and reports a friend as invitable once that time has passed.
 */
using System;
using UnityEngine;

//{= 패키지 그룹 정보 rev.150113
public class fc_MyPackageInfo
{
    private int _productKey;        //상품 key
    private int _remainCount;       //남은수량
    private int _rewardCountMax;    //최대 수량

    /// <summary>
    /// remainCountMax is the total and rewardCount the number already received: rewardCount 2 with
    /// remainCountMax 5 shows "3/5".
    /// </summary>
    public fc_MyPackageInfo(int productKey , int rewardCount , int remainCountMax)
    {
        _productKey = productKey;
        _remainCount =  remainCountMax - rewardCount;
        _rewardCountMax = remainCountMax;
    }

    public int p_Productkey
    {
        get { return _productKey; }
    }

    public string p_strRemainCount
    {
        get {return string.Format("{0}/{1}" , _remainCount , _rewardCountMax ); }
    }
}
//}= 패키지 그룹 정보 rev.150113

//{=== 스팸 초대하기
public class fcSpamInviteInfo
{
    private fcDataInfoSpamInvite _data;
    private int _inviteCount;
    private bool _rewardComplete = true;    //보상 완료여부<외부에서 받아짐>
    /// <summary>
    /// Starts locked; SetData unlocks it only when a stage record shows progress reaching the
    /// required stage.
    /// </summary>
    private bool _isLock = true;

    public fcSpamInviteInfo()
    {
    }

    public fcDataInfoSpamInvite p_Data{
        get{return _data;}
    }

    public int p_InviteCount {
        get { return _inviteCount;}
    }

    public bool p_RewardComplete
    {
        get { return _rewardComplete; }
    }

    public bool p_IsLock {
        get { return _isLock; }
    }

    /// <summary>
    /// A missing data row returns before the lock is evaluated, leaving _isLock at its previous
    /// value.
    /// </summary>
    public void SetData(int dataKey , int inviteCount , bool rewardComplete)
    {
        _data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoSpamInvite>(dataKey , fcE_DATAINFO_TYPE.SpamInvite );
        _inviteCount = inviteCount;
        _rewardComplete = rewardComplete;
        if (_data == null)
        {
            return;
        }

        //스테이지가 아직 오픈되지 않았으면  잠김상태로 셋팅
        StageRecordInfo stageRecord = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(_data._continet );
        if (stageRecord == null)
        {
            _isLock = true; //오픈되지 않았음
            return;
        }
        // Unlocked when the record's continent is past the required one, or its difficulty is
        // higher, or at equal difficulty its region is further, or region and difficulty are equal
        // and its stage is at least the required one. For a requirement of difficulty 1, region 2,
        // stage 3, a record at 1/2/3 unlocks and one at 1/2/2 stays locked.
        _isLock = !((stageRecord._continent  > _data._continet ) || (stageRecord._difficulty > _data._difficulty ) ||
            (stageRecord._difficulty == _data._difficulty && stageRecord._region > _data._region ) ||
            (stageRecord._difficulty == _data._difficulty && stageRecord._region == _data._region && stageRecord._stage >= _data._stage));
    }

    public void UpdateComplete(bool complete)
    {
        _rewardComplete = complete;
    }

}
//}=== 스팸 초대하기

//{=== 추천인 보상받기
public class fcRecommendPlayerInfo
{
    private fcInviteRecommendReward _recommendReward;   //데이터
    private bool _complete = true;    //보상 완료여부<외부에서 받아짐>
    public fcRecommendPlayerInfo(int dataindex)
    {
        // Matches by _recommendIndex; p_Data is null when no entry has that index.
        _recommendReward = fcSingleton<fcDataManager>.Instance._other_data.p_InviteRecommendRewardinfo.Find(x=> x._recommendIndex == dataindex);
    }

    public fcInviteRecommendReward p_Data {
        get { return _recommendReward; }
    }

    public bool p_Complete {
        get {return _complete;}
    }


    public void UpdateComplete(bool complete)
    {
        _complete = complete;
    }

}
//}=== 추천인 보상받기

//{=== 카카오톡 초대에 의해 앱설치후 보상받기
public class fcKaKaoInviteAcceptInfo
{
    private fcKaKaoInviteReward _data;
    private bool _complete = true;    //보상 완료여부<외부에서 받아짐>

    public fcKaKaoInviteAcceptInfo()
    {
    }

    public bool p_Complete {
        get { return _complete; }
    }

    public fcKaKaoInviteReward p_Data {
        get { return _data; }
    }

    public void SetData(int dataindex , bool rewardComplete)
    {
        _data = fcSingleton<fcDataManager>.Instance._other_data.p_KakaoInviteRewardInfo.Find(x => x._stepindex == dataindex);
        _complete = rewardComplete;
    }

    public void UpdateComplete(bool complete)
    {
        _complete = complete;
    }

}
//}=== 카카오톡 초대에 의해 앱설치후 보상받기

//{=== 초대 가능한 친구정보
public class fcKakaoInviteUserInfo
{
    private DateTime _expireDate;
    private string _userId = string.Empty;
    public fcKakaoInviteUserInfo(KakaoInviteEventInfo info)
    {
        _userId = fcNetManager.ConvertString(info._provider_id);
        // The expiry is now plus the given seconds; a value of 3600 makes the friend invitable an
        // hour later.
        _expireDate = DateTime.Now.AddSeconds(info._expire_time);
    }
    public void UpdateExpire(long remainTime)
    {
        _expireDate = DateTime.Now.AddSeconds(remainTime);
    }

    public string p_UserId {
        get { return _userId; }
    }
    public bool p_CanInvite {
        // True only once the expiry has passed; at the exact instant the difference is 0, so it is
        // still false.
        get {return (_expireDate - DateTime.Now).TotalSeconds < 0;}
    }
}
//}=== 초대 가능한 친구정보
