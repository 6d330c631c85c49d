/// <summary>
/// Five minimap position kinds numbered 0–4, with no Count entry.
/// </summary>
public enum fcE_MiniMap_Position_Type {
    Normal,
    Adventure,
    RegionBoss,
    Test,
    MinimapEvent,
}
