/// <summary>
/// Serializable int choice of effect distance placement: None or Bound.
/// </summary>
[System.Serializable]
public enum EFFECT_DISTANCE_POS_TYPE : int
{ 
    None = 0, 
    Bound = 1, 
}
