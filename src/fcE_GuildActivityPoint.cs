/// <summary>
/// Two activity point sources with explicit values: Attendance 0 and NotoriousBoss 1.
/// </summary>
public enum fcE_GuildActivityPoint {
    Attendance = 0,
    NotoriousBoss = 1,
}
