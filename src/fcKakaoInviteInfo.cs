/// <summary>
/// Holds an invite event ID and template ID. The constructor arguments always replace the field
/// initializers.
/// </summary>
public class fcKakaoInviteInfo
{
    public fcKakaoInviteInfo ( int eventID, string eventTempleteID )
    {
        _eventID = eventID;
        _eventTempleteID = eventTempleteID;
    }

    public readonly int _eventID = 165;
    public readonly string _eventTempleteID = "9388";
}
