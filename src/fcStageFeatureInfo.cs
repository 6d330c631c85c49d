/*
 * Stage feature entry: its type (default Count), an icon name and a description text.
 */
using UnityEngine;

public class fcStageFeatureInfo
{
    public StageFeatureType _type = StageFeatureType.Count;
    public string _iconName = string.Empty;
    public string _description = string.Empty;
}
