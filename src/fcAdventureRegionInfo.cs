/*
 * Describes one region by its number, two resource names and a description text. The constructor
 * copies each argument straight into its field, so a null argument replaces the empty-string
 * default.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcAdventureRegionInfo
{
    public int region;
    public string resName = string.Empty;
    public string resName2 = string.Empty;
    public string txtDesc = string.Empty;

    public fcAdventureRegionInfo ( int region , string res , string res2 , string txt )
    {
        this.region = region;
        this.resName = res;
        this.resName2 = res2;
        this.txtDesc = txt;
    }
}
