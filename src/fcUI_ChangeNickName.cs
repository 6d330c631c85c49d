/*
 * A popup for typing a new player nickname, guild name or talent preset name, chosen by a
 * ChangeType passed when it opens. _OpenUI stores the type, rewires the buttons and has _SetUI
 * pick a ChangTypeBase strategy, which supplies the title and sends the request. _OnClickChange
 * validates the input, asks for confirmation in a message box for every type except talent names,
 * and then hands the text to the strategy. The two OverLap types show a single confirm button,
 * lose their close listener and are refused by _CloseWindow, so they stay open until a Close
 * message arrives. The other types show yes/no buttons and can be dismissed.
 */
using UnityEngine;
using UnityEngine.UI;


public class fcUI_ChangeNickName : fcUI_PopupBase
{
    /// <summary>
    /// Sub-types that arrive through _BindFunction.
    /// </summary>
    public enum fcE_Sub_Type
    {
        Close,
        Refresh,
    }

    /// <summary>
    /// Order matters: _SetUI treats anything at or below None or at or above Count as invalid, and
    /// Count also marks the popup as closed.
    /// </summary>
    public enum ChangeType
    {
        None,
        PlayerNick_OverLap,
        PlayerNick_Change,
        GuildName_OverLap,
        GuildName_Change,
        TalentPointName_Change,
        Count,
    }

    [SerializeField] private fcUIButton _Cover_X;
    [SerializeField] private InputField _input;
    [SerializeField] private fcUIButton _changeNick;
    [SerializeField] private fcUIButton _changeNick_yes;
    [SerializeField] private fcUIButton _changeNick_no;
    [SerializeField] private Text _titleText;
    [SerializeField] private Text _placeholder;
    [SerializeField] private Text _btnConfirmText;
    [SerializeField] private Text _btnYesText;
    [SerializeField] private Text _btnNoText;
    [SerializeField] private Text _descText;

    /// <summary>
    /// Limits typed characters and fills {Value} in the description: 9 for talent preset names, 12
    /// for every other type.
    /// </summary>
    private const int MAX_BASE_CHARACTERLIMIT = 12;
    private const int MAX_TALENTNAME_CHARACTERLIMIT = 9;

    private ChangeType _currentChangeType = ChangeType.None;
    /// <summary>
    /// A new strategy is created on each _SetUI and set back to null on close.
    /// </summary>
    private ChangTypeBase _changeType = null;

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_ChangeNickName; }
    }

    /// <summary>
    /// Localized labels are set once here; the yes button reuses the confirm text.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
        
        _input.text = string.Empty;

        _placeholder.text = fcSingleton<fcGameText>.Instance.GetText("UI_CREATE_NICKNAME_InputTip");
        _btnConfirmText.text = fcSingleton<fcGameText>.Instance.GetText("UI_CREATE_NICKNAME_ConfirmBtn");
        _btnYesText.text = fcSingleton<fcGameText>.Instance.GetText("UI_CREATE_NICKNAME_ConfirmBtn");
        _btnNoText.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Cancel");
        
        _InitButtonListener();
    }

    /// <summary>
    /// Removing listeners before adding them keeps repeated calls from _OpenUI and Refresh from
    /// stacking handlers, and it puts back the X-button listener that _SetUI removes for overlap
    /// types.
    /// </summary>
    void _InitButtonListener()
    {
        _changeNick.onClick.RemoveAllListeners();
        _Cover_X.onClick.RemoveAllListeners();
        _changeNick_yes.onClick.RemoveAllListeners();
        _changeNick_no.onClick.RemoveAllListeners();
        
        _changeNick.onClick.AddListener(_OnClickChange);
        _changeNick_yes.onClick.AddListener(_OnClickChange);
        _Cover_X.onClick.AddListener(_CloseWindow);
        _changeNick_no.onClick.AddListener(_CloseWindow);
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        // param must be a boxed ChangeType; unboxing null throws, and unboxing another type throws
        // InvalidCastException.
        _currentChangeType = (ChangeType) param;
        
        // Listeners are reset before _SetUI so that _SetUI's removal of the X listener for overlap
        // types is not undone.
        _InitButtonListener();
        _SetUI();

        int characterLimit = _currentChangeType == ChangeType.TalentPointName_Change
            ? MAX_TALENTNAME_CHARACTERLIMIT : MAX_BASE_CHARACTERLIMIT;
        
        if(_descText)
        {
            _descText.text = fcSingleton<fcGameText>.Instance.GetText("UI_CREATE_NICKNAME_LengthTip");
            _descText.text = _descText.text.Replace("{Value}", characterLimit.ToString());
        }
        
        if(_input)
            _input.characterLimit = characterLimit;
    }

    /// <summary>
    /// true shows only the single confirm button (overlap types); false shows the yes/no pair.
    /// </summary>
    private void _ButtonActive(bool isOverLap)
    {
        _changeNick_yes.SetActive(!isOverLap);
        _changeNick_no.SetActive(!isOverLap);
        _changeNick.SetActive(isOverLap);
    }

    private void _SetUI()
    {
        // An invalid type closes the popup; since it is not an overlap type, _CloseWindow goes
        // through to the base close.
        if (_currentChangeType >= ChangeType.Count ||
            _currentChangeType <= ChangeType.None)
        {
            _CloseWindow();
            return;
        }
        
        switch (_currentChangeType)
        {
            case ChangeType.PlayerNick_OverLap:
                _changeType = new ChangeType_PlayerNick_OverLap();
                // Without the X listener, the forced rename cannot be dismissed from the cover.
                _Cover_X.onClick.RemoveAllListeners();
                _ButtonActive(true);
                break;

            case ChangeType.PlayerNick_Change:
                _changeType = new ChangeType_PlayerNick_Change();
                _ButtonActive(false);
                break;

            case ChangeType.GuildName_OverLap:
                _changeType = new ChangeType_GuildName_OverLap();
                _Cover_X.onClick.RemoveAllListeners();
                _ButtonActive(true);
                break;

            case ChangeType.GuildName_Change:
                _changeType = new ChangeType_GuildNick_Change();
                _ButtonActive(false);
                break;

            case ChangeType.TalentPointName_Change:
                _changeType = new ChangeType_TalentPointName_Change();
                _ButtonActive(false);
                break;
        }

        // Every valid type assigns a strategy in the switch, so _changeType is set here.
        _titleText.text = _changeType.GetTitelText();
    }
    
    /// <summary>
    /// Returns true only for non-empty text that passes CheckFontStr. Empty input keeps the field
    /// as it is; invalid characters also clear the field.
    /// </summary>
    private bool _CheckFontStr()
    {
        if (_input.text == string.Empty)
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_Empty"),
                fcE_MESSAGEBOX_TYPE.OK, null);
            
            return false;
        }
        
        if (!fcUIUtil.CheckFontStr(_input.textComponent))
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(fcSingleton<fcGameText>.Instance.GetText("SYSTEM_CreateNickNameError_InvalidWord"),
                fcE_MESSAGEBOX_TYPE.OK, null);

            _input.text = string.Empty;
            return false;
        }

        return true;
    }

    private void _OnClickChange()
    {
        if (!_CheckFontStr())
        {
            return;
        }

        // The closure captures this local, so the name that is sent is the one shown in the
        // confirmation text.
        string changeNick = _input.text;

        // Talent preset names are sent at once, with no confirmation box.
        if (_currentChangeType == ChangeType.TalentPointName_Change)
        {
            _changeType.SendChange(changeNick);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.ShowSystemMessageBox(_changeType.GetAskText(changeNick), fcE_MESSAGEBOX_TYPE.OKCANCEL,
                delegate(fcE_MESSAGEBOX_CONFIRM_TYPE callback)
                {
                    if (callback == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                    {
                        _changeType.SendChange(changeNick);
                    }
                    else
                    {
                        _input.text = string.Empty;
                    }
                });
        }
    }

    protected override void _CloseWindow()
    {
        // Overlap types ignore close requests; the Close sub-type sets Count first so that this
        // check passes.
        if (_currentChangeType == ChangeType.PlayerNick_OverLap || _currentChangeType == ChangeType.GuildName_OverLap)
        {
            return;
        }
        
        base._CloseWindow();

        _input.text = string.Empty;

        // Count marks the popup as closed and is out of range for _SetUI.
        _currentChangeType = ChangeType.Count;
        _changeType = null;
    }

    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        switch ((fcUI_ChangeNickName.fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Close:
                // Setting Count before closing lets the overlap guard in _CloseWindow fall
                // through, so even a forced rename closes.
                _currentChangeType = ChangeType.Count;
                _CloseWindow();
                break;
            // Rebuilds the UI for the current type without reopening, for example after the server
            // rejects a name.
            case fcE_Sub_Type.Refresh:
                _input.text = string.Empty;
                _InitButtonListener();
                _SetUI();
                break;
        }
    }

    /// <summary>
    /// Strategy per change type. Subclasses give the title and the request to send, and the base
    /// fills {NewName} into the shared confirmation text.
    /// </summary>
    internal abstract class ChangTypeBase
    {
        abstract internal string GetTitelText();
        abstract internal void SendChange(string changeName);

        internal string GetAskText(string changeName)
        {
            string text = fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_DescToChange");
            text = text.Replace("{NewName}", changeName);
            return text;
        }

    }

    internal class ChangeType_PlayerNick_OverLap : ChangTypeBase
    {
        internal override string GetTitelText()
        {
            return fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Title_PlayerNick_OverLap");
        }

        internal override void SendChange(string changeName)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_ChangeNickNameReq(changeName,
                fcSingleton<fcPlayerInfo>.Instance._user_language);
        }
    }

    internal class ChangeType_GuildName_OverLap : ChangTypeBase
    {
        internal override string GetTitelText()
        {
            return fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Title_GuildNick_OverLap");
        }

        internal override void SendChange(string changeName)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Auth.Packet_ChangeGuildNameReq(changeName,
                fcSingleton<fcPlayerInfo>.Instance._user_language);
        }
    }


    internal class ChangeType_PlayerNick_Change : ChangTypeBase
    {
        internal override string GetTitelText()
        {
            return fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Title_PlayerNick");
        }

        /// <summary>
        /// Sends only when the player holds the rename item with _value above 0; otherwise nothing
        /// is sent and no message is shown.
        /// </summary>
        internal override void SendChange(string changeName)
        {
            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(fcSingleton<fcDataManager>.Instance._other_data._userName_ChangeItemKey);
            if (info != null && info._value > 0)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UseChangeNickNameItemReq(changeName,
                    fcSingleton<fcPlayerInfo>.Instance._user_language, info._serial_no);
            }
        }
    }

    internal class ChangeType_GuildNick_Change : ChangTypeBase
    {
        internal override string GetTitelText()
        {
            return fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Title_GuildNick");
        }

        /// <summary>
        /// Same rule as the nickname change, using the guild rename item key.
        /// </summary>
        internal override void SendChange(string changeName)
        {
            ItemInfo info = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(fcSingleton<fcDataManager>.Instance._other_data._guildName_ChangeItemKey);
            if (info != null && info._value > 0)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Item.Packet_UseChangeGuildNameItemReq(changeName,
                    fcSingleton<fcPlayerInfo>.Instance._user_language, info._serial_no);
            }
        }
    }

    internal class ChangeType_TalentPointName_Change : ChangTypeBase
    {
        /// <summary>
        /// Reuses the player nickname title key.
        /// </summary>
        internal override string GetTitelText()
        {
            return fcSingleton<fcGameText>.Instance.GetText("UI_ChangeName_Title_PlayerNick");
        }

        /// <summary>
        /// Reads the preset index from the talent popup and copies the player's preset at that
        /// index. It then clears the name, writes the new characters in from index 0 and sends the
        /// whole preset. The 9-character input limit bounds how many characters are written.
        /// </summary>
        internal override void SendChange(string changeName)
        {
            fcUI_TalentPointPopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_TalentPointPopup>(fcE_UI_Type.Popup_Hero_Lobby_Talent);
            int presetIndex = ui.p_presetIndex;

            TalentInfoPreset presetData = new TalentInfoPreset();
            presetData.Copy( fcSingleton<fcPlayerInfo>.Instance.playerTalentInfo._player_talent_info_preset[presetIndex] );
            presetData.ClearPresetName();
            changeName.CopyTo(0, presetData._preset_name, 0, changeName.Length);

            fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_UpgradePlayerTalentInfoReq(presetIndex, presetData);
        }
    }
}
