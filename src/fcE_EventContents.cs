/// <summary>
/// Twelve event content kinds numbered 0–11, with Count at 12.
/// </summary>
public enum fcE_EventContents {
    Normal,
    Adventure,
    Outpost,
    Arena,
    RegionBoss,
    NotoriousBoss,
    CompanyProduct,
    RegionReward,
    EquipmentBreak,
    MinimapEvent,
    InGameTimeReward,
    WorldBoss,
    Count,
}
