/*
 * Describes one company row with up to MAX_SLOT production slots, each with an unlock level, a
 * completion type and a product key. Load fills the slot arrays from zero-suffixed columns, and
 * DoAfterLoad registers the company and indexes its products in the data manager.
 */
using System;


public class fcDataInfoCompany : fcDataInfoBase
{
    public static readonly int MAX_SLOT = 8;

    public int sortOrder; // 정렬 순서
    public string icon = string.Empty; // icon이미지
    public int slotNum; // 해당 노점이 사용할 슬롯 넘버
    public int[] slotOpenRepuLv = new int[MAX_SLOT]; // 슬롯별 레벨 오픈값
    public int npcMentGroupKey;//고용퀘스트 클리어시 멘트

    public CompanyCompleteType[] slotType = new CompanyCompleteType[MAX_SLOT]; // 슬롯의 타입
    public int[] slotProductKey = new int[MAX_SLOT]; // 슬롯 타입에따른 생산품


    public fcDataInfoCompany()
    {
    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (result != fcE_DATA_LOAD_RESULT.OK)
        {
            return result;
        }

        string str = string.Empty;

        if (!dataSheet.GetData<int>("SortOrder", ref this.sortOrder, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("SlotNum", ref this.slotNum, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Slot columns use suffixes 0 to MAX_SLOT-1, e.g. SlotType_0 for the first slot, and all
        // three columns are read for every slot regardless of slotNum.
        for (int i = 0; i < MAX_SLOT; ++i)
        {
            if (!dataSheet.GetData<int>("SlotOpenRepuLv_" + i, ref this.slotOpenRepuLv[i], false))
                return fcE_DATA_LOAD_RESULT.FAIL;

            if (!dataSheet.GetData<string>("SlotType_" + i, ref str, false))
                return fcE_DATA_LOAD_RESULT.FAIL;
            // An empty SlotType cell leaves the slot at its current type; an unknown name sets
            // InstantlyExcute and fails the load.
            if (str.Length > 0)
                try
                {
                    this.slotType[i] = (CompanyCompleteType)Enum.Parse(typeof(CompanyCompleteType), str, true);
                }
                catch (ArgumentException)
                {
                    this.slotType[i] = CompanyCompleteType.InstantlyExcute;
                    return fcE_DATA_LOAD_RESULT.FAIL;
                }

            if (!dataSheet.GetData<int>("SlotProductKey_" + i, ref this.slotProductKey[i], false))
                return fcE_DATA_LOAD_RESULT.FAIL;
        }

        if (!dataSheet.GetData<string>("Icon", ref this.icon, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<int>("NpcMentGroupKey", ref this.npcMentGroupKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }

    /// <summary>
    /// Only the Name column is translated.
    /// </summary>
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "Name", ref this._name_key, ref this._name, load_text);

        return true;
    }

    public override bool DoAfterLoad()
    {
        // If the base step fails, nothing is registered.
        if (!base.DoAfterLoad()) return false;

        fcSingleton<fcDataManager>.Instance._dataCompany.Add(this);
        // For each slot with a nonzero product key, the product is mapped both to this company's
        // key and to that slot's opening level; slots with key 0 are skipped.
        for (int i = 0; i < fcDataInfoCompany.MAX_SLOT; ++i)
        {
            if (this.slotProductKey[i] != 0)
                fcSingleton<fcDataManager>.Instance._companyKeyByProductKey.Add(this.slotProductKey[i], this._key);
            if (this.slotProductKey[i] != 0)
                fcSingleton<fcDataManager>.Instance._productKeyByPlayerLevel.Add(this.slotProductKey[i], this.slotOpenRepuLv[i]);
        }
        return true;
    }


}
