/*
 * Growth guide entry: an index, top and bottom text keys, and a tip object name.
 */
using UnityEngine;

public class fcGrowthGuideInfo
{
    public int _index;
    public string _topTextKey = string.Empty;
    public string _bottumTextkey = string.Empty;
    public string _TipObjName = string.Empty;
}
