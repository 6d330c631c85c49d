//유닛 셋팅시 스폰 위치.
public enum fcE_SetPosType
{
    /// <summary>
    /// Terrain is zero, so an unset spawn position type reads as Terrain.
    /// </summary>
    Terrain,
    TerrainMaxHeight,
    Position,
}
