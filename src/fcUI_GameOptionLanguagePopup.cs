/*
 * Builds a scrollable list with one item for each language the build supports, and switches the
 * game language on close when the player picked a different one. OnAwake creates the items once
 * and stacks them downward in the scroll content, where they share that content's ToggleGroup.
 * _OpenUI selects the item for the current language, and _CloseWindow reads the selected item
 * back. A change is confirmed in a message box; on OK the option is saved, the game is reset and
 * the start scene is loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUI_GameOptionLanguagePopup : fcUI_PopupBase
{
    [SerializeField]
    fcUI_ScrollRect _scroll_rect;
    [SerializeField]
    fcUIButton _button_close;

    /// <summary>
    /// Y offset for the next item. It starts at 0 and moves down by each item's height plus a
    /// 10-unit gap, so items 80 high sit at 0, -90 and -180.
    /// </summary>
    float _start_position = 0f;
    List<fcUI_GameOptionLanguageItem> _language_list = new List<fcUI_GameOptionLanguageItem>();

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Popup_Hero_Lobby_Option_Language;
		}
	}


	protected override void OnAwake()
	{
        _button_close.onClick.AddListener(_CloseWindow);

        // Only enum values 0 through 15 are tried, and each is kept only if the version info lists
        // it, so the items follow enum order.
        for (int i = 0; i < 16; i++)
        {
            fcE_LANGUAGE_TYPE language_type = (fcE_LANGUAGE_TYPE)i;

            if (false == fcVersionInfo.s_language_list.Contains(language_type))
                continue;

            _CreateLanguage(language_type);
        }

        _scroll_rect.UpdateContentObjectSize();
	}

    void _CreateLanguage(fcE_LANGUAGE_TYPE language_type)
    {
        GameObject prefab = fcResourceManager.LoadPrefab("UIG_GameOptionLanguageItem", fcE_Preload_Type.None);

        if (prefab != null)
        {
            GameObject instanceObject = null;

            fcUIUtil.CreateUIInstanceObject(out instanceObject, prefab, _scroll_rect.content.gameObject);

            RectTransform rectTransform = instanceObject.GetComponent<RectTransform>();

            rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition3D.x, _start_position, rectTransform.anchoredPosition3D.z);

            fcUI_GameOptionLanguageItem option_language = instanceObject.GetComponent<fcUI_GameOptionLanguageItem>();

            option_language.SetLanguage(language_type, _scroll_rect.content.GetComponent<UnityEngine.UI.ToggleGroup>());

            _language_list.Add(option_language);

            _start_position -= rectTransform.sizeDelta.y + 10f;
        }
    }
    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        for (int i = 0; i < _language_list.Count; i++)
        {
            // The first item that matches the current language is selected and scrolled into view;
            // if none matches, nothing is selected.
            if (_language_list[i].p_language_type == fcGameServiceType.LANGUAGE_TYPE)
            {
                _language_list[i].Select();

                _scroll_rect.SetFocusChildObject(_language_list[i].gameObject, false);
                break;
            }
        }
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        for (int i = 0; i < _language_list.Count; i++)
        {
            if (false == _language_list[i].IsSelect())
                continue;

            // Picking the language already in use closes the popup with no prompt.
            if (_language_list[i].p_language_type != fcGameServiceType.LANGUAGE_TYPE)
            {
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText(
                       "UI_GameOption_Language_Reset"
                       , fcE_MESSAGEBOX_TYPE.OKCANCEL
                       , (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
                       {
                           if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                           {
                               fcGameServiceType.LANGUAGE_TYPE = _language_list[i].p_language_type;

                               fcSingleton<fcUserConfig>.Instance.SaveOption();

                               fcSingleton<fcGameManager>.Instance.ResetGame();

                               fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.StartScene);
                           }
                       });
                // The break keeps i fixed at the selected item, and the callback captures i and
                // reads that item when OK is pressed.
                break;
            }
        }

    }
}
