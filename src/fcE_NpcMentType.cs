/// <summary>
/// Craft values take 0–3, costume values take 4–7, and Count is 8.
/// </summary>
public enum fcE_NpcMentType {
    NoCraft,
    CraftReady,
    AllCrafting,
    CraftComplete,

    Costume_Normal,
    Costume_NoQuest,
    Costume_QuestComplete,
    Costume_CostumeReady,
    Count
}
