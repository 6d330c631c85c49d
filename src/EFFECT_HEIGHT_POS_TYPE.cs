/// <summary>
/// Serializable effect height anchor: Center, which is the zero default, or Bottom.
/// </summary>
[System.Serializable]
public enum EFFECT_HEIGHT_POS_TYPE : int
{ 
    Center = 0, 
    Bottom = 1, 
}
