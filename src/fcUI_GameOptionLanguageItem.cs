/*
 * One selectable row in a language list: SetLanguage stores the language, shows its enum name and
 * joins a ToggleGroup, while Select and IsSelect set and read the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class fcUI_GameOptionLanguageItem : fcMono
{
    [SerializeField]
    Toggle          _toggle         = null;
    [SerializeField]
    Text            _language       = null;

    /// <summary>
    /// Count stands for no language until SetLanguage is called.
    /// </summary>
    private fcE_LANGUAGE_TYPE _language_type = fcE_LANGUAGE_TYPE.Count;


    void Awake()
    {

    }

    public void SetLanguage(fcE_LANGUAGE_TYPE language_type, ToggleGroup group)
    {
        _language_type  = language_type;
        _toggle.group   = group;
        _language.text  = _language_type.ToString();
    }

    public void Select()
    {
        _toggle.isOn    = true;
    }

    public bool IsSelect()
    {
        return _toggle.isOn;
    }

    public fcE_LANGUAGE_TYPE p_language_type { get { return _language_type; } }
}
