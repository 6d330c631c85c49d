/// <summary>
/// Lists emoticon kinds numbered from zero with no Count entry: chat and notify marks, triangle and
/// arrow shapes, ailments such as burn and poison, and chat channel markers.
/// </summary>
public enum fcE_EMOTICON_TYPE {
    Chat,          // !
    Notify,        // ?
    UpTriangle,
    DownTriangle,
    LeftTriangle,
    RigheTriangle,
    Lozenge,       // 마름모
    Sector_Start,
    Sector_End,
    Star,
    Blood,
    Burn,
    Poison,
    Curse,
    Next_Arrow,
    Back_Arrow,
    Up_Arrow,
    Down_Arrow,
    Chat_All,
    Chat_Whisper,
    Chat_Whisper_To,
    Chat_Whisper_From,
    Chat_Guild,
    Chat_Party,
    Herald,
    EquipScore,
    Change,
    HelpTip,
}
