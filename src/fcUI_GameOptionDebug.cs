/*
 * Options popup that builds its option panels from prefabs on wake, stacks them down a scroll view
 * and drives them as a group. Opening refreshes every panel from fcUserConfig and reapplies sound
 * and quality settings. Closing saves and applies the config, runs each panel's CloseAction and
 * hides the popup. Reset asks for confirmation, resets and saves the option data, then runs
 * ResetAction and refreshes. _list_option holds the panels in creation order and is the only link
 * from the popup to them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_GameOptionDebug : fcUI_PopupBase 
{
    public enum fcE_Sub_Type
    {
        Close = 0,
        Refresh,
    }

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Option; } }

    [SerializeField]
    fcUI_ScrollRect         _scroll_rect    = null;
    [SerializeField]
    fcUIButton              _btnCloseCover  = null;
    [SerializeField]
    fcUIButton              _btnClose       = null;
    [SerializeField]
    fcUIButton              _btn_reset      = null;
    
    /// <summary>
    /// Y offset for the next panel; it only decreases as panels are added.
    /// </summary>
    private float           _start_position = 0.0f;

    private List<fcUI_GameOptionBase>   _list_option = new List<fcUI_GameOptionBase>();

    protected override void OnAwake()
    {
        if (_btnCloseCover)
        {
            _btnCloseCover.onClick.AddListener(_CloseWindow);
        }

        _btnClose.onClick.AddListener(_CloseWindow);

        if(_btn_reset != null)
        {
            fcUIUtil.SetGameTextToChild(_btn_reset.gameObject, "Text", "UI_GameOption_Button_Initialize");
            _btn_reset.onClick.AddListener(_ResetOption);
        }

        _CreateOption("UIG_GameOptionPlayerInfo");
        _CreateOption("UIG_GameOptionFriendVisit");
        _CreateOption("UIG_GameOptionList");
        _CreateOption("UIG_GameOptionCoupon");

        // The language panel is added only when more than one language is listed.
        if (fcVersionInfo.s_language_list.Count > 1)
        {
            _CreateOption("UIG_GameOptionLanguage");
        }

        _CreateOption("UIG_GameOptionVoice");

        // This panel is created only for one login type.
        if(fcSingleton<fcPlayerInfo>.Instance.p_login_type == eLOGIN_TYPE.Kakao)
        {
            _CreateOption("UIG_GameOptionKaKaoMassageSetup");
        }

        _CreateOption("UIG_GameOptionAlarm");
    }

    private void _CreateOption(string prefab_name)
    {
        GameObject preload_prefab   = fcResourceManager.LoadPrefab(prefab_name);
        // A prefab that fails to load is skipped without moving _start_position, so it leaves no
        // gap.
        if(preload_prefab != null)
        {
            GameObject       option_object  = null;
            fcUIUtil.CreateUIInstanceObject(out option_object, preload_prefab, _scroll_rect.content.gameObject);

            RectTransform    option_rt      = option_object.GetComponent<RectTransform>();

            option_rt.anchoredPosition3D    = new Vector3(option_rt.anchoredPosition3D.x, _start_position, option_rt.anchoredPosition3D.z);
            _list_option.Add(option_object.GetComponent<fcUI_GameOptionBase>());
            // Example: panels 100 and 80 high sit at y 0 and -110, and the next one would start at
            // -200.
            _start_position                 -= option_rt.sizeDelta.y + 10f;
		}
	}

    protected override void OnStart()
    {
        // Runs after OnAwake has added every panel, so the content size covers them all.
        _scroll_rect.UpdateContentObjectSize();
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        _UpdateOption();
    }

    protected override void _CloseWindow()
    {
        // Closing an already hidden popup does nothing, so a button close and a Close message
        // never save twice.
        if (gameObject.activeInHierarchy)
        {
            if (_isFirstOpen)
            {
                // Saving and reapplying sound and quality happen only when the base's _isFirstOpen
                // flag is set.
                fcSingleton<fcUserConfig>.Instance.SaveOption();
                fcSingleton<fcUserConfig>.Instance.UpdateSoundOption();
                fcSingleton<fcUserConfig>.Instance.UpdateGameQuality();
                _PlaySoundClose();
            }

            for(int i = 0; i < _list_option.Count; ++i)
            {
                _list_option[i].CloseAction();
            }

            gameObject.SetActive(false);
        }
    }

    private void _UpdateOption()
    {
        for (int i = 0; i < _list_option.Count; ++i)
        {
            _list_option[i].UpdateOption();
        }

        fcSingleton<fcUserConfig>.Instance.UpdateSoundOption();
        fcSingleton<fcUserConfig>.Instance.UpdateGameQuality();
    }

    private void _ResetOption()
    {
        // Nothing changes unless the player confirms with OK; cancel leaves config and panels as
        // they are.
        fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText("UI_GameOption_Warning_Initialize", fcE_MESSAGEBOX_TYPE.OKCANCEL, (fcE_MESSAGEBOX_CONFIRM_TYPE type) => 
        {
            if(type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
            {
                // Option data is reset and saved first, so the UpdateOption calls that follow read
                // the default values.
                fcSingleton<fcUserConfig>.Instance._optionInfo.Reset();
                fcSingleton<fcUserConfig>.Instance.SaveOption();
                
                for(int i = 0; i < _list_option.Count; ++i)
                {
                    _list_option[i].ResetAction();
                }

                _UpdateOption();
            }
        });
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // Sub type 0 closes the popup and 1 refreshes all panels; other values are ignored.
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Close: _CloseWindow();        break;
            case fcE_Sub_Type.Refresh: _UpdateOption();     break;
        }
    }
}
