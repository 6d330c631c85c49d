/// <summary>
/// Serializable int placement of a model in a frame: None, Center or Bottom.
/// </summary>
[System.Serializable]
public enum FRAME_MODEL_PISITION_TYPE : int
{ 
    None = 0, 
    Center = 1, 
    Bottom = 2, 
}
