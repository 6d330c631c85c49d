/*
 * Builds a list of voice-type choices, marks the one in use when the popup opens, and on closing
 * asks the player to confirm any change. OnAwake creates three items, stacks them downward with
 * _start_position, gives each the ToggleGroup on the scroll content and keeps them in _voice_list.
 * _OpenUI and _CloseWindow both compare those items with the global fcGameServiceType.VOICE_TYPE.
 * Confirming a different type writes it, saves options, resets the game and loads the start scene.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class fcUI_GameOptionVoicePopup : fcUI_PopupBase
{
    [SerializeField]
    private fcUI_ScrollRect		_scroll_rect = null;
    [SerializeField]
    private fcUIButton			_button_close = null;

    // Voice Type 생성을 위한 좌표
    private float _start_position;

    // Voice Type
    private List<fcUI_GameOptionVoiceItem> _voice_list = new List<fcUI_GameOptionVoiceItem>();

    #region Base_Method
    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_Option_Voice; } }

    protected override void OnAwake()
    {
        _button_close.onClick.AddListener(_CloseWindow);

        // Casts 0, 1 and 2 to fcE_VOICE_TYPE, one item per value.
        for (int i = 0; i < 3; ++i)
        {
            fcE_VOICE_TYPE eVoiceType = (fcE_VOICE_TYPE)i;
            _CreateVoice(eVoiceType);
        }

        _scroll_rect.UpdateContentObjectSize();
    }

    private void _CreateVoice(fcE_VOICE_TYPE voice_type)
    {
        GameObject cPrefab = fcResourceManager.LoadPrefab("UIG_GameOptionVoiceItem");
        if (cPrefab != null)
        {
            GameObject cInstance = null;
            fcUIUtil.CreateUIInstanceObject(out cInstance, cPrefab, _scroll_rect.content.gameObject);

            RectTransform cRectTransform = cInstance.GetComponent<RectTransform>();
            cRectTransform.anchoredPosition3D = new Vector3(cRectTransform.anchoredPosition3D.x, _start_position, cRectTransform.anchoredPosition3D.z);
            fcUI_GameOptionVoiceItem voice_item = cInstance.GetComponent<fcUI_GameOptionVoiceItem>();
            voice_item.SetVoice(voice_type, _scroll_rect.content.GetComponent<ToggleGroup>());
            _voice_list.Add(voice_item);       

            _start_position -= cRectTransform.sizeDelta.y + 10;
        }
    }

    protected override void _OpenUI(object param = null)
    {
        base._OpenUI(param);

        // 현재 설정된 보이스 타입 선택시키기
        for (int i = 0; i < _voice_list.Count; ++i)
        {
            // If no item matches the current type, nothing is selected or focused.
            if (_voice_list[i].p_voice_type == fcGameServiceType.VOICE_TYPE)
            {
                _voice_list[i].Select();
                _scroll_rect.SetFocusChildObject(_voice_list[i].gameObject, false);
                break;
            }
        }
    }

    protected override void _CloseWindow()
    {
        base._CloseWindow();

        // 변경된 보이스 적용
        for (int i = 0; i < _voice_list.Count; ++i)
        {
            if (_voice_list[i].IsSelect() == false)
                continue;

            // A selected item that matches the current type applies nothing, so the window just
            // closes.
            if (_voice_list[i].p_voice_type != fcGameServiceType.VOICE_TYPE)
            {
                // 리셋 메세지 박스
                fcSingleton<fcUIManager>.Instance.ShowMessageBoxFromGameText(
                    "UI_GameOption_Voice_Reset",
                    fcE_MESSAGEBOX_TYPE.OKCANCEL,
                    (fcE_MESSAGEBOX_CONFIRM_TYPE type) =>
                    {
                        // The callback runs later but still reads _voice_list[i]; the break below
                        // leaves i at the selected index. Cancel keeps the old voice type.
                        if (type == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
                        {
                            fcGameServiceType.VOICE_TYPE = _voice_list[i].p_voice_type;
                            fcSingleton<fcUserConfig>.Instance.SaveOption();
                            fcSingleton<fcGameManager>.Instance.ResetGame();
                            fcSingleton<fcGameManager>.Instance.ChangeScene(fcE_GAME_SCENE_TYPE.StartScene);
                        }
                    },
                    default(float),
                    string.Empty
                    );
                break;
            }
        }
    }
    #endregion Base_Method
}
