/*
 * Displays one world-server row in the server list. SetData labels the row with the localized
 * world name or its number and picks a status or congestion text with a background color. It
 * deactivates Hidden worlds and checks the toggle when the world matches the last chosen world
 * number. Colors come from a static hex table that the first Awake parses into _status_colors,
 * which every row shares. IsOn and SetToggleGroup let the scroll list group the rows and read back
 * the checked one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class fcUI_ServerDragItem : MonoBehaviour {
    [SerializeField]
    Text _server_name = null;
    [SerializeField]
    fcUIToggle _select_toggle = null;
    [SerializeField]
    Text _condition_text = null;
    [SerializeField]
    GameObject _condition_object = null;
    Image _condition_bg = null;

    WebApiPacket_WorldList.WorldInfo _server_info = null;


    #region << Property >>

    public WebApiPacket_WorldList.WorldInfo p_server_info
    { get { return _server_info; } }

    #endregion


    #region << Override Methods >>

    static Color _clr_green = new Color(0.43529412f, 0.91372549f, 0.31372549f, 1.0f);
    static Color _clr_yellow = new Color(1.0f, 0.91372549f, 0.16862745f, 1.0f);
    static Color _clr_red = new Color(1.0f, 0.28235294f, 0.20392157f, 1.0f);
    /// <summary>
    /// SetData addresses the parsed colors by index 0 to 6, so the order of this table decides
    /// which status or congestion gets which color.
    /// </summary>
    static List<string> _colors_table = new List<string>()
    { "#F04A4AFF"
    , "#FF892FFF"
    , "#FFDB45FF"
    , "#66FF49FF"
    , "#3894FFFF"
    , "#8B4FD6FF"
    , "#90ee90ff"
    };
    /// <summary>
    /// Filled only by the first instance's Awake, since later instances see a non-empty list. A
    /// string that fails to parse is skipped, which moves every later entry down one index.
    /// </summary>
    static List<Color> _status_colors = new List<Color>();

    void Awake()
    {
        if (_condition_object != null)
        {
            // The background Image comes from the condition object; when there is no such object,
            // only the text is updated.
            _condition_bg = _condition_object.GetComponent<Image>();
        }

        if(_status_colors.Count == 0)
        {
            for (int i = 0; i < _colors_table.Count; i++)
            {
                Color temp_color;
                if (ColorUtility.TryParseHtmlString(_colors_table[i], out temp_color))
                {
                    _status_colors.Add(temp_color);
                }
            }
        }
    }

    #endregion


    #region << Public Methods >>

    public void SetData(WebApiPacket_WorldList.WorldInfo server_info)
    {
        _server_info = server_info;

        // The name falls back to the world number when the localized "World_Name_<no>" text is
        // empty.
        string _server_name_string = fcSingleton<fcGameText>.Instance.GetText("World_Name_" + server_info._no.ToString(), false);
        if( _server_name_string.Length == 0)
        {
            _server_name_string = server_info._no.ToString();
        }
        if(_server_name != null)
        {
            _server_name.text = _server_name_string;
        }

        string _condition_string = string.Empty;
        // Hidden worlds, and any status or congestion value not matched below, keep empty text and
        // white.
        Color _condition_color = Color.white;
        switch (server_info._status)
        {
            case WebApiPacket_WorldList.Status.Normal:
                // The key is built from the congestion enum's name; for example, Busy gives
                // "UI_ServerCongestion_Busy".
                _condition_string = fcSingleton<fcGameText>.Instance.GetText("UI_ServerCongestion_" + server_info._congestion.ToString());
                // Congestion maps to color indices 3, 2, 1 and 0, going from Light to Full.
                switch (server_info._congestion)
                {
                    case WebApiPacket_WorldList.Congestion.Light:
                        _condition_color = _status_colors[3];
                        break;
                    case WebApiPacket_WorldList.Congestion.Good:
                        _condition_color = _status_colors[2];
                        break;
                    case WebApiPacket_WorldList.Congestion.Busy:
                        _condition_color = _status_colors[1];
                        break;
                    case WebApiPacket_WorldList.Congestion.Full:
                        _condition_color = _status_colors[0];
                        break;
                }
                break;
            case WebApiPacket_WorldList.Status.New:
                _condition_string = fcSingleton<fcGameText>.Instance.GetText("UI_ServerStatus_New");
                _condition_color = _status_colors[6];
                break;
            case WebApiPacket_WorldList.Status.Recommend:
                _condition_string = fcSingleton<fcGameText>.Instance.GetText("UI_ServerStatus_Recommend");
                _condition_color = _status_colors[4];
                break;
            case WebApiPacket_WorldList.Status.Hidden:
                // Hidden worlds deactivate the row; it stays in the grid but is skipped when the
                // selection is read back, even if its toggle is on.
                gameObject.SetActive(false);
                break;
            case WebApiPacket_WorldList.Status.Maintenance:
                _condition_string = fcSingleton<fcGameText>.Instance.GetText("UI_Server_Maintenance");
                _condition_color = _status_colors[5];
                break;
        }

        if (_condition_text != null)
        {
            _condition_text.text = _condition_string;
        }
        if (_condition_bg != null)
        {
            _condition_bg.color = _condition_color;
        }

        // The toggle is only ever switched on here; rows for other worlds keep their existing
        // state.
        if (_select_toggle != null && fcSingleton<fcPlayerInfo>.Instance.p_game_server_info.p_last_world_no == server_info._no)
        {
            _select_toggle.isOn = true;
        }
    }

    public bool IsOn()
    {
        if (_select_toggle == null)
            return false;

        return _select_toggle.isOn;
    }

    public void SetToggleGroup(ToggleGroup toggle_group)
    {
        if (_select_toggle == null)
            return;

        _select_toggle.group = toggle_group;
    }

    #endregion
}
