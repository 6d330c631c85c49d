/*
 * Drives the lobby's collapsible activity menu: one button per activity category, a button that
 * slides and fades the list in or out, and per-category badge counts. Awake wires the buttons,
 * labels and tween callbacks. Start then puts the list into its closed state instantly and fills
 * the badges. Fold state lives in _isFold, where true means the list is showing. SetFoldState
 * turns the arrow icon, then either snaps or tweens the list, then updates the summary badge.
 * UpdateQuestNewTag is public and recomputes every category badge and the summary total.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_LobbyActivityList : fcMono
{
    [SerializeField] GameObject _goMenuNewTag;
    [SerializeField] Text _txtMenuNewTag;

    [SerializeField] fcUIButton _btnActivity;
    [SerializeField] RectTransform _rtActivityIcon;
    [SerializeField] RectTransform _rtMenuList;
    [SerializeField] CanvasGroup _canvasGroupMenuList;

    /// <summary>
    /// Indexed by PanelCategory value. Each of these four arrays must be at least as long as
    /// _txtMenu, which bounds the loop in Awake, or indexing throws.
    /// </summary>
    [SerializeField] fcUIButton[] _menuButtons = new fcUIButton[(int)fcUI_Define.UI_ActivityPanel.PanelCategory.Count];
    [SerializeField] Text[] _txtMenu = new Text[(int)fcUI_Define.UI_ActivityPanel.PanelCategory.Count];
    [SerializeField] GameObject[] _menuNewTag = new GameObject[(int)fcUI_Define.UI_ActivityPanel.PanelCategory.Count];
    [SerializeField] Text[] _menuNewTagText = new Text[(int)fcUI_Define.UI_ActivityPanel.PanelCategory.Count];

    [SerializeField] fcTweenUIPosition _tweenPos;
    [SerializeField] fcTweenCanvasGroupFade _tweenFade;

    /// <summary>
    /// True means the menu list is open (at x 0, opaque, active); false means it is slid off to the
    /// left and hidden.
    /// </summary>
    bool _isFold = false;

    /// <summary>
    /// Sum of the category badge counts from the last UpdateQuestNewTag, counting only categories
    /// whose badge text exists; any nonzero value can show the summary badge.
    /// </summary>
    int _menuNewTagCount = 0;

    void Awake()
    {
        for(int i = 0; i < _txtMenu.Length; ++i)
        {
            // Copied into a per-iteration local so each click lambda captures its own category;
            // capturing the loop variable i would give every button the value i has after the loop
            // ends.
            var category = (fcUI_Define.UI_ActivityPanel.PanelCategory)i;

            if (_menuButtons[i])
            {
                _menuButtons[i].onClick.AddListener(() => {
                    OnHandleClickMenu(category);
                });
            }

            if(_txtMenu[i])
            {
                // The label key is built from the enum name, so Friend gives
                // UI_ActivityPanel_Friend.
                _txtMenu[i].text = fcSingleton<fcGameText>.Instance.GetText(string.Format("UI_ActivityPanel_{0}", category));
            }

            // The Figure button is always hidden, and OnHandleClickMenu has no case for it, so
            // that category can never act.
            if(category == fcUI_Define.UI_ActivityPanel.PanelCategory.Figure)
            {
                fcUIUtil.SetActive(_menuButtons[i], false);
            }
        }

        if (_btnActivity)
        {
            _btnActivity.onClick.AddListener(OnHandleFoldMenu);
            fcUIUtil.SetGameTextToChild(_btnActivity.gameObject, "Text", "UI_ActivityPanel_Menu");
        }

        if (_tweenPos)
        {
            // The list is activated when any slide starts so it stays visible while closing, and
            // on finish it is left active only if it ended open.
            _tweenPos.startEvent.AddListener(() => { fcUIUtil.SetActive(_rtMenuList.gameObject, true); });
            _tweenPos.endEvent.AddListener(() => { fcUIUtil.SetActive(_rtMenuList.gameObject, _isFold);});
        }
    }

    void Start()
    {
        // Starts closed with no animation, so the list is hidden and off to the left before the
        // first frame.
        SetFoldState(false, true);
        UpdateQuestNewTag();

    }
    private void SetFoldState(bool fold, bool isSkipAnimation = false)
    {
        _isFold = fold;

        if(_rtActivityIcon)
        {
            // The arrow icon points at -90 degrees when open and 90 when closed.
            _rtActivityIcon.localRotation = Quaternion.Euler(0, 0, _isFold ? -90 : 90);
        }        
        SetFoldAnimation(isSkipAnimation);

        if (_goMenuNewTag)
        {
            // The summary badge shows only while the list is closed and some category has a count.
            _goMenuNewTag.SetActive( _menuNewTagCount != 0 && (_isFold == false) );
        }
    }

    private void SetFoldAnimation(bool isSkip = false)
    {
        if (isSkip)
        {
            // The closed position is the list's own width plus 5 to the left of 0; for example, a
            // 300-wide list snaps to x -305.
            _rtMenuList.anchoredPosition3D = new Vector3(_isFold ? 0 : -(_rtMenuList.sizeDelta.x + 5), 1, 1);
            _canvasGroupMenuList.alpha = _isFold ? 1 : 0;
            fcUIUtil.SetActive(_rtMenuList.gameObject, _isFold);
        }
        else
        {
            _tweenPos._targetValue = new Vector3(_isFold ? 0 : -(_rtMenuList.sizeDelta.x + 5), 0, 1);

            // The fade runs 0 to 1 when opening and 1 to 0 when closing, and both values are set
            // before the fade is played.
            _tweenFade._startValue = _isFold ? 0 : 1;
            _tweenFade._targetValue = _isFold ? 1 : 0;

            _tweenFade.SetData();
            _tweenFade.PlayAnimation();


            _tweenPos.PlayAnimation();
        }

    }

    void OnHandleFoldMenu()
    {
        SetFoldState(!_isFold);
    }

    /// <summary>
    /// Each category maps to one action. Present and Ranking send a network request instead of
    /// opening a popup, and Guild goes through the guild manager. Categories with no case, such as
    /// Figure, do nothing.
    /// </summary>
    void OnHandleClickMenu(fcUI_Define.UI_ActivityPanel.PanelCategory category)
    {
        switch (category)
        {
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Friend:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Friend, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Guild:
                {
                    fcSingleton<fcGuildManager>.Instance.OpenGuild();
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Achievement:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Quest, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Option:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Option, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Story:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_MainStory, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Present:
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPresentListReq();
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Talent:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Talent, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Attendance:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Lobby_Attendance, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Ranking:
                {
                    fcSingleton<fcNetManager>.Instance.m_packetHandler_ranking_board.Packet_GetPlayerLevelRankingBoardInfoReq();
                }
                break;
            case fcUI_Define.UI_ActivityPanel.PanelCategory.Guide:
                {
                    fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Battle_GrowthGuide, null, fcE_Canvas_SortOrder.Popup);
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds every category badge and the summary total from the UI manager's per-category
    /// counts. For example, Friend 2 and Present 1 give a Friend badge of 2, a Present star and a
    /// summary of 3.
    /// </summary>
    public void UpdateQuestNewTag()
    {
        _menuNewTagCount = 0;

        // menu newtag
        for (fcUI_Define.UI_ActivityPanel.PanelCategory i = fcUI_Define.UI_ActivityPanel.PanelCategory.Friend; i < fcUI_Define.UI_ActivityPanel.PanelCategory.Count; ++i)
        {
             var count = fcSingleton<fcUIManager>.Instance.GetUpdateHeroTabNewtagCount(i);

            fcUIUtil.SetActive(_menuNewTag[(int)i], count > 0);

            // A category with no badge text component still has its badge object toggled, but adds
            // nothing to the total and gets no text.
            if(count > 0 && _menuNewTagText[(int)i])
            {
                _menuNewTagCount += count;

                switch(i)
                {
                    case fcUI_Define.UI_ActivityPanel.PanelCategory.Present:
                    case fcUI_Define.UI_ActivityPanel.PanelCategory.Talent:
                        _menuNewTagText[(int)i].text = "★";
                        break;
                    // For Guild with a player guild, a boss state of Start shows the count.
                    // Otherwise a claimable completion reward shows a star, and in any other case
                    // the badge is hidden and cleared. The count stays in the total in every case.
                    // Without a guild the text is left as it was.
                    case fcUI_Define.UI_ActivityPanel.PanelCategory.Guild:
                        fcGuildInfo guildInfo = fcSingleton<fcGuildManager>.Instance.p_Player_guild;
                        if(guildInfo != null)
                        {
                            fcE_GuildBoss_State state = fcSingleton<fcGuildManager>.Instance.p_Current_BossTimeInfo.p_State;
                            if(state == fcE_GuildBoss_State.Start)
                            {
                                _menuNewTagText[(int)i].text = count.ToString();
                            }
                            else
                            {
                                if(fcSingleton<fcGuildManager>.Instance.p_Complete_reward == fcE_GuildRewardFlag.Can_Receive)
                                {
                                    _menuNewTagText[(int)i].text = "★";
                                }
                                else
                                {
                                    fcUIUtil.SetActive(_menuNewTag[(int)i], false);
                                    _menuNewTagText[(int)i].text = string.Empty;
                                }
                            }
                        }                        
                        break;
                    default:
                        _menuNewTagText[(int)i].text = count.ToString();
                        break;
                }                
            }
        }

        if(_goMenuNewTag)
        {
            _goMenuNewTag.SetActive(_menuNewTagCount != 0);
        }
        
        // When the total is zero the old number stays in the text, but the badge object has just
        // been hidden.
        if (_txtMenuNewTag && _menuNewTagCount != 0)
        {
                _txtMenuNewTag.text = _menuNewTagCount.ToString();
        }

        // background newtag
        fcSingleton<fcUIManager>.Instance.UpdateNewTag(fcE_UI_Type.None, 0);
    }

    /// <summary>
    /// Closes the list instantly, without the tween.
    /// </summary>
    public void OnHandle_CloseMenu()
    {
        SetFoldState(false, true);
    }
}
