/// <summary>
/// Names log projects, device type and markets. Total = 5 counts the projects before it.
/// </summary>
public enum fcE_GalvitorLogProject
{
    SAD_TEST_01 = 0,
    SHB,
    SAD_RE,
    SORC,
    PACHAB,
    Total,
    Invalid
};


public enum fcE_GalvitorLogDeviceType
{
    smartphone
}

public enum fcE_GalvitorLogAppMarket
{
    android,
    iphone,
    mobile,
    fb
}
