/*
 * Holds one guild level row: the experience needed for the next level, the accumulated total and
 * the member cap, read from the Exp, AccExp and MaxMemberNum columns.
 */
using UnityEngine;

public class fcDataInfoGuild : fcDataInfoBase
{
    public int _need_exp = 0;       //레벨업에 필요한 경험치
    public int _acc_exp = 0;       //갖고 있어야할 필요 총 경험치
    public int _max_member = 0;    //최대 가입 인원수

    public fcDataInfoGuild()
    {

    }

    // 로딩 함수

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT data_load_result = base.Load(dataSheet);
        if (data_load_result != fcE_DATA_LOAD_RESULT.OK)
            return data_load_result;

        if (!dataSheet.GetData("Exp", ref _need_exp, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData("AccExp", ref _acc_exp, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        if (!dataSheet.GetData("MaxMemberNum", ref _max_member, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// The after-load, translation and check overrides all return true without calling the base
    /// versions, so this row gets no follow-up work and no base validation.
    /// </summary>
    public override bool DoSubAfterLoad()
    {
        return true;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        return true;
    }

    public override bool CheckData()
    {
        return true;
    }

}
