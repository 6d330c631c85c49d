/*
 * Package display data: normal and premium keys, a ribbon colour and a character image name.
 */
using UnityEngine;

public class fcShopSPPackageInfo
{
    public int _normalkey;
    public int _premiumkey;
    public string _ribboncolor = string.Empty;

    public string _characterImage = string.Empty;
}
