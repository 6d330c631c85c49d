/// <summary>
/// Describes one guild battle reward band: a rank type, a rank range and the gold paid to ranks in
/// it. Load converts the RankType text with fcDataType.GetGameDataTypeConver and fails when that
/// conversion fails, then reads the minimum rank, the maximum rank and the gold amount.
/// DoSubAfterLoad returns true without calling the base version, while CheckData defers entirely to
/// the base check.
/// </summary>
public class fcDataInfoGuildBattleReward : fcDataInfoBase
{
    #region 변수

    public GuildBattleRankType _rankType; //랭킹 순위 타입
    public int _rank_max = 0;             //랭킹 최대 순위
    public int _rank_min = 0;             //랭킹 최소 순위
    public int _rewardGold = 0;            //보상 골드

    #endregion

    #region 초기화 && 로딩

    // 생성자
    public fcDataInfoGuildBattleReward()
    {

    }

    // 로딩 함수
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;


        string str_RankType = string.Empty;
        if (!dataSheet.GetData("RankType", ref str_RankType, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!fcDataType.GetGameDataTypeConver(str_RankType, out _rankType))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData("Rank_Min", ref _rank_min, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData("Rank_Max", ref _rank_max, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData("Reward_Gold", ref _rewardGold, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }


    public override bool DoSubAfterLoad()
    {
        return true;
    }

    #endregion

    #region 유효성 검사

    public override bool CheckData()
    {
        return base.CheckData();
    }
    #endregion

}
