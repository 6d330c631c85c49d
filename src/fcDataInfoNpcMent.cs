/*
 * Reads one NPC line: its group key, ment type, NPC image and speech bubble image. It then
 * registers the record with fcDataManager through SetNpcMentData inside Load. Load_Trans later
 * fills the line text and the NPC name, each with its key, through the base helper.
 */
using UnityEngine;

public class fcDataInfoNpcMent : fcDataInfoBase
{
    public int _npcMentGroupKey;
    /// <summary>
    /// Starts at Count and is replaced when the MentType cell is read.
    /// </summary>
    public fcE_NpcMentType _npcMentType = fcE_NpcMentType.Count;
    public string _mentTextKey = string.Empty;
    public string _mentText = string.Empty;
    public string _npcNameKey = string.Empty;
    public string _npcName = string.Empty;
    public string _npcImg = string.Empty;
    public string _speechBubbleImg = string.Empty;
    
    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT ret = base.Load(dataSheet);
        if (ret != fcE_DATA_LOAD_RESULT.OK)
            return ret;

        if (!dataSheet.GetData<int>("NpcMentGroupKey", ref this._npcMentGroupKey))
            return fcE_DATA_LOAD_RESULT.FAIL;

        string strSheetData = string.Empty;
        if (!dataSheet.GetData<string>("MentType", ref strSheetData))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this._npcMentType = fcDataType.GetNpcMentType(strSheetData);

        if (!dataSheet.GetData<string>("NpcImg", ref this._npcImg))
            return fcE_DATA_LOAD_RESULT.FAIL;

        if (!dataSheet.GetData<string>("SpeechBubbleImg", ref this._speechBubbleImg))
            return fcE_DATA_LOAD_RESULT.FAIL;

        // Registration happens only after every column above was read, so rows that fail a column
        // are not registered.
        fcSingleton<fcDataManager>.Instance.SetNpcMentData(this);

        return fcE_DATA_LOAD_RESULT.OK;
    }

    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        base.Load_Trans_String(dataSheet, "MentText", ref this._mentTextKey, ref this._mentText, load_text);
        base.Load_Trans_String(dataSheet, "NpcName", ref this._npcNameKey, ref this._npcName, load_text);
        
        return true;
    }
}
