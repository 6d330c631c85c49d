/*
 * Sets up the lobby activity menu. On Awake it labels the activity toggle and each category button
 * from game text, hooks each button to open its popup through the UI manager, enables only six
 * categories and hides every button's new-item badge. Later, one fixed badge slot shows the
 * player's pending achievement reward count, but only while the main slide panel is focused on
 * index 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ActivityPanel : MonoBehaviour {
    [SerializeField]
    private fcUIToggle _toggleActivity = null;

    [SerializeField]
    private fcUIButton[] _menuButtons = new fcUIButton[ (int)fcUI_Define.UI_ActivityPanel.PanelCategory.Max ];

    /// <summary>
    /// Badge objects and their count labels, indexed by category value; Awake fills them from each
    /// button's NewTag and NewAmount children, and they stay null for missing or out-of-range
    /// buttons.
    /// </summary>
    private GameObject[] _menuNewTag = new GameObject[ (int)fcUI_Define.UI_ActivityPanel.PanelCategory.Max ];
    private Text[]   _menuNewTagText = new Text[ (int)fcUI_Define.UI_ActivityPanel.PanelCategory.Max ];


    // ---------------------------------------------------[ get / set ]

    public fcUIButton[]     menuButtons { get { return _menuButtons; } }

    public fcUIToggle toggleActivity {
        get { return _toggleActivity; }
        set { _toggleActivity = value; }
    }

    // ------------------------------------------------[ Initial Setting ]

    private void Awake() {
        if( _toggleActivity ) {
            fcUIUtil.SetGameTextToChild( _toggleActivity.gameObject, "Text", "UI_ActivityPanel_Activity" );
        }

        // Only category values from Friend up to, but not including, Max are set up here.
        for( fcUI_Define.UI_ActivityPanel.PanelCategory category = fcUI_Define.UI_ActivityPanel.PanelCategory.Friend; category < fcUI_Define.UI_ActivityPanel.PanelCategory.Max; ++category ) {
            if( _menuButtons.Length <= (int)category ) {
                continue;
            }

            fcUIButton btn = _menuButtons[ (int)category ];
            // Unity's object comparison also treats unassigned or destroyed buttons in the array
            // as false, so they are skipped.
            if( false == btn ) {
                continue;
            }

            fcUIUtil.SetGameTextToChild( btn.gameObject, "Text", "UI_ActivityPanel_" + category.ToString() );

            // Copied into a local so each lambda captures its own category; the for-loop variable
            // is shared across iterations, so capturing it directly would make every button report
            // the final value, Max.
            fcUI_Define.UI_ActivityPanel.PanelCategory buttonMenu = category;
            btn.onClick.AddListener( () => _OnHandleClickMenu( buttonMenu ) );

            // Any category outside this list keeps its button but cannot be clicked.
            if( category == fcUI_Define.UI_ActivityPanel.PanelCategory.Achievement || category == fcUI_Define.UI_ActivityPanel.PanelCategory.Friend || category == fcUI_Define.UI_ActivityPanel.PanelCategory.Option
                || category == fcUI_Define.UI_ActivityPanel.PanelCategory.Story
                || category == fcUI_Define.UI_ActivityPanel.PanelCategory.Present
                || category == fcUI_Define.UI_ActivityPanel.PanelCategory.Attendance ) {
                btn.interactable = true;
            } else {
                btn.interactable = false;
            }

            _menuNewTag[ (int)category ] = fcUIUtil.FindChild( btn.gameObject, "NewTag" );
            fcUIUtil.FindComponent<Text>( btn.gameObject, "NewAmount", ref _menuNewTagText[(int)category] );
            // The badge starts hidden and is only shown again by the quest badge update below.
            fcUIUtil.SetActive( _menuNewTag[ (int)category ], false );
        }
    }

    private void _OnHandleClickMenu( fcUI_Define.UI_ActivityPanel.PanelCategory category ) {
        switch( category ) {
        case fcUI_Define.UI_ActivityPanel.PanelCategory.Friend:
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Friend );
            break;
        
        case fcUI_Define.UI_ActivityPanel.PanelCategory.Achievement:
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Quest );
            break;
        
        case fcUI_Define.UI_ActivityPanel.PanelCategory.Option:
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Option );
            break;

        case fcUI_Define.UI_ActivityPanel.PanelCategory.Story:
            // Story is enabled in Awake but opens nothing.
            break;
            
        case fcUI_Define.UI_ActivityPanel.PanelCategory.Present:
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_Lobby_Present );
            break;

        case fcUI_Define.UI_ActivityPanel.PanelCategory.Attendance:
            fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Lobby_Attendance );
            break;
        }
    }

    // -----------------------------------------------[ Message Receiver ]

    private void OnMessage_UpdateQuestNewTag() {
        // Unless panel index 1 is focused, the badge keeps whatever state it already had.
        if (fcUI_MainSlidePanelView.instance.focusPanelIndex != 1)
        {
            return;
        }

        // Slot 2 of the badge arrays is used directly, not looked up from the category enum.
        const int achievement_idx = 2;
        int newSignAmount = fcSingleton<fcPlayerInfo>.Instance.rewardOnAchievementCount;

        // A count of zero or less hides the badge and leaves its old text; the text is only
        // written when there is a count to show.
        fcUIUtil.SetActive( _menuNewTag[ achievement_idx ], ( newSignAmount > 0 ) );
        if( newSignAmount > 0 && _menuNewTagText[achievement_idx] ) {
            _menuNewTagText[achievement_idx].text = newSignAmount.ToString();
        }
    }

    private void _OnHandleFocusPanel( fcUI_Define.UI_MainSlidePanel.PanelCategory panelType ) {
        // Only the Hero panel triggers a refresh, and the focus index check inside
        // OnMessage_UpdateQuestNewTag must also pass.
        if( panelType != fcUI_Define.UI_MainSlidePanel.PanelCategory.Hero ) {
            return;
        }

        OnMessage_UpdateQuestNewTag();
    }
}
