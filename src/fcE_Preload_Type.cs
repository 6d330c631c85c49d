/// <summary>
/// None is zero. Battle1 to Battle3 are 3 to 5.
/// </summary>
public enum fcE_Preload_Type {
    None,
    Global,
    Main,

    //Adventure는 사용하지 않겠다
    Battle1,
    Battle2,
    Battle3,
    Sector,
    Skip,
}
