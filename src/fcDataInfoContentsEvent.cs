/// <summary>
/// Holds one contents-event row: its group key, content type, reward group key and translated name
/// and description. Load reads the keys and converts the content type text; Load_Trans fills the
/// display strings.
/// </summary>
public class fcDataInfoContentsEvent : fcDataInfoBase
{
    public int _groupKey;
    public int _rewardGroupKey;
    /// <summary>
    /// The translation keys stay private; callers read only _eventName and _eventDesc.
    /// </summary>
    private string _eventNameKey = string.Empty;
    private string _eventDescKey = string.Empty;
    public string _eventName = string.Empty;
    public string _eventDesc = string.Empty;

    /// <summary>
    /// Stays Count until Load converts the ContentType column.
    /// </summary>
    public fcE_EventContents eventContentsType = fcE_EventContents.Count;
    public fcDataInfoContentsEvent()
    {
    }

    public override fcE_DATA_LOAD_RESULT Load(fcDataSheet dataSheet)
    {
        fcE_DATA_LOAD_RESULT result = base.Load(dataSheet);
        if (!dataSheet.GetData<int>("GroupKey", ref this._groupKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        string str = string.Empty;
        if (!dataSheet.GetData<string>("ContentType", ref str, false))
            return fcE_DATA_LOAD_RESULT.FAIL;
        this.eventContentsType = fcDataType.GetEventContentsType(str);

        if (!dataSheet.GetData<int>("RewardGroupKey", ref this._rewardGroupKey, false))
            return fcE_DATA_LOAD_RESULT.FAIL;

        return fcE_DATA_LOAD_RESULT.OK;
    }
    public override bool Load_Trans(fcDataSheet dataSheet, bool load_text = true)
    {
        Load_Trans_String(dataSheet, "EventName", ref this._eventNameKey, ref this._eventName, load_text);

        Load_Trans_String(dataSheet, "EventDesc", ref this._eventDescKey, ref this._eventDesc, load_text);
        return true;
    }
}
