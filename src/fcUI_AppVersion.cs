/*
 * Shows fcVersionInfo's bundle version string in the assigned Text on Awake; SetVersion can be
 * called again and does nothing when no Text is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_AppVersion : MonoBehaviour
{
    [SerializeField] private Text _version_text = null;

    private void Awake()
    {
        SetVersion();
    }

    public void SetVersion()
    {
        if (_version_text != null)
        {
            _version_text.text = fcVersionInfo.s_bundle_version;
        }
    }
}
