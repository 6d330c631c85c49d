/*
 * Links a grade number to the name of a UI list effect resource.
 */
using UnityEngine;

public class fcUIListEffectInfo
{
    public int _grade;
    public string _resEff = string.Empty;
}
