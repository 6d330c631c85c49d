/// <summary>
/// Extension that sets a UI Text to the game text found for key.
/// </summary>
static public class fcUI_TextExtend
{
    static public void SetTextKey(this UnityEngine.UI.Text info, string key)
    {
        info.text = fcSingleton<fcGameText>.Instance.GetText(key, true);
    }
}
