/*
 * Runs the world boss battle result panel. _OnAwake localizes the fixed labels and wires the page
 * button, tab toggles, scroll view, scroll-down button and hero info slots. _InitializeResult
 * hides the panel and resets it to the reward page. _SetResultPlayFunc then queues the playback
 * coroutines through the base class: fade-in, step and time text, the score count-up, each reward
 * kind and the end animation. The base's _isEnableSkip flag lets each loop finish within one frame
 * instead of yielding. _OnScrollValueChange and _OnClickScrollDown share _scrollToDown, which sets
 * which way the scroll arrow points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class fcBattleUI_Result_WorldBoss : fcBattleUI_Result_Base
{
    [SerializeField]
    private Text _reward_desc_label;
    
    [SerializeField]
    private Text _no_reward_label;
    
    [SerializeField]
    private GameObject _reward_page_obj;

    [SerializeField]
    private GameObject _statistics_page_obj;
    
    [SerializeField]
    private fcUIButton _change_page_button;

    [SerializeField]
    private Text _txtScoreValue;
    [SerializeField]
    private Text _txtScoreLabel;

    [SerializeField]
    private Text _txtStepValue;
    [SerializeField]
    private Text _txtStepLabel;

    [SerializeField]
    private Text _attackLable;
    
    [SerializeField]
    private Text _defenseLable;
    
    [SerializeField]
    private Text _supportLable;

    [SerializeField]
    private fcUIToggle[] _tapToggles = new fcUIToggle[(int)fcE_battle_resultTap.Count];

    [SerializeField]
    private Text _timerText;

    /// <summary>
    /// Created only when _txtScoreLabel is assigned and otherwise stays null, which is why every
    /// use of it is null-checked.
    /// </summary>
    private CanvasGroup _canvasGroupScoreLabel;

    private CanvasGroup _canvasGroupMain;

    [SerializeField]
    private GameObject[] _heroInfo_objects;

    [SerializeField]
    private fcUIButton _scrollDownBtn;

    [SerializeField]
    private fcUI_ScrollRect _scrollRect;

    private Text _change_page_label;

    /// <summary>
    /// True shows the reward page and false shows the statistics page; _InitializeResult resets it
    /// to true.
    /// </summary>
    private bool _isReward_page = true;

    /// <summary>
    /// True while the scroll view sits in its upper half (normalized position above 0.5): the arrow
    /// points down at rotation 0 and a click jumps to the bottom.
    /// </summary>
    private bool _scrollToDown = true;

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Panel_Battle_Result_WorldBoss; } }

    protected override void _OnAwake()
    {
        _reward_desc_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_RewardList");
        _no_reward_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_NO_Reward");
        _no_reward_label.gameObject.SetActive(false);

        _canvasGroupMain = gameObject.CreateComponent<CanvasGroup>();

        if (_txtScoreLabel)
        {
            _txtScoreLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_RegionBoss_Total_Score_Label");
            _canvasGroupScoreLabel = _txtScoreLabel.gameObject.CreateComponent<CanvasGroup>();
        }
        if (_txtStepLabel)
        {
            _txtStepLabel.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Berserk_Step_Final_Label");
        }

        if (_change_page_button)
        {
            _change_page_button.onClick.AddListener(_OnClick_ChangePage);
            _change_page_label= _change_page_button.gameObject.FindComponent<Text>("Text");
            _change_page_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_Statistics");
        }
        
        for (int i = 0; i < (int)fcE_battle_resultTap.Count; i++)
        {
            // Copying the loop counter gives each lambda its own tab value; capturing i directly
            // would make every toggle report the final value of the shared loop variable.
            fcE_battle_resultTap tab_index = (fcE_battle_resultTap)i;
            _tapToggles[i].onValueChanged.AddListener((isOn) => { _ChangeTap(tab_index, isOn); });
        }

        if (_attackLable)
        {
            this._attackLable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_AttackLable");
        }

        if (this._defenseLable)
        {
            this._defenseLable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_DefenseLable");
        }

        if (this._supportLable)
        {
            this._supportLable.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_SupportLable");
        }
        
        // _heroInfos comes from the base class; it gets one Result_HeroInfo per serialized object,
        // in the same order.
        _heroInfos = new fcBattleUI_Result_Base.Result_HeroInfo[_heroInfo_objects.Length];
        for(int i = 0; i < _heroInfo_objects.Length; i++)
        {
            _heroInfos[i] = new Result_HeroInfo(_heroInfo_objects[i]);
        }

        if (_scrollRect)
        {
            _scrollRect.onValueChanged.AddListener(_OnScrollValueChange);
        }

        if (_scrollDownBtn)
        {
            _scrollDownBtn.onClick.AddListener(_OnClickScrollDown);
        }
    }

    protected override void _InitializeResult()
    {
        // Hides the whole panel so that _PlayResult can fade it in from zero.
        _canvasGroupMain.alpha = 0f;

        if(_txtScoreValue )
        {
            _txtScoreValue.text = string.Empty;
        }

        if (_canvasGroupScoreLabel)
        {
            _canvasGroupScoreLabel.alpha = 0f;
        }

        _scrollToDown = true;
        // A normalized position of 1 is the top of the list, which matches _scrollToDown being
        // true.
        _scrollRect.verticalNormalizedPosition = 1f;
        _isReward_page = true;
        _reward_page_obj.SetActive(_isReward_page);
        _statistics_page_obj.SetActive(!_isReward_page);
        _no_reward_label.gameObject.SetActive(false);
        _change_page_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_Statistics");
        
    }

    protected override void _SetResultPlayFunc(fcContentRewardInfo content_reward_info, BattleResult battle_result)
    {
        // Calling _PlayResult() only creates its iterator; none of its body runs until the base
        // advances it.
        _AddResultPlayFunc(_PlayResult());
        _AddResultPlayFunc(_PlayEventReward(content_reward_info));
        _AddResultPlayFunc(_PlayRewardGold(content_reward_info));
        _AddResultPlayFunc(_PlayRewardTalentPoint(content_reward_info));
        // The returned flag records whether hero experience is rewarded, and the no-reward check
        // below needs it.
        bool is_reward_hero_exp = _AddResultPlayFuncByHeroExp();
        _AddResultPlayFunc(_PlayRewardHero(content_reward_info));
        _AddResultPlayFunc(_PlayRewardItem(content_reward_info));
        _AddResultPlayFunc(_PlayRewardJewel(content_reward_info));
        _AddResultPlayFunc(_PlayRewardEquip(content_reward_info));
        _AddResultPlayFunc(_PlayRewardStamina(content_reward_info));
        _AddResultPlayFunc(_PlayRewardGuildPoint((content_reward_info)));
        _AddResultPlayFunc(_PlayRewardEnd());

        _AddResultPlayFunc(_EndAnimation());

        // The label appears only when reward info exists, its list is empty and no hero experience
        // is given; null reward info leaves it hidden.
        if (content_reward_info != null && content_reward_info._reward_info_list.Count <= 0 && !is_reward_hero_exp)
        {
            _no_reward_label.gameObject.SetActive(true);
        }
        _ChangeTap(fcE_battle_resultTap.Attack, true);
    }

    IEnumerator _PlayResult()
    {
        // Waits one frame before the fade starts.
        yield return null;
        // Alpha rises by 3 per second, so the fade takes about a third of a second; at 60 fps that
        // is about +0.05 per frame. While skipping, the loop runs to 1 without yielding.
        while (_canvasGroupMain.alpha < 1f)
        {
            _canvasGroupMain.alpha = Mathf.Clamp(_canvasGroupMain.alpha + Time.deltaTime * 3f, 0f, 1f);
            if (!_isEnableSkip)
            {
                yield return null;
            }
        }
        if (!_isEnableSkip)
        {
            yield return new WaitForSeconds(0.2f);
        }
        if (_canvasGroupScoreLabel)
        {
            _canvasGroupScoreLabel.alpha = 1f;
            if (!_isEnableSkip)
            {
                yield return new WaitForSeconds(0.25f);
            }
        }

        string temp = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Berserk_Step_Final");
        // Fills the {Step} placeholder with the battle manager's berserk step.
        temp = temp.Replace("{Step}", fcSingleton<fcBattleManager>.Instance.p_WorldBoss_berserk_step.ToString());
        _txtStepValue.text = temp;

        // p_BattleTime is treated as seconds, for example 125 becomes a span of 2 minutes 5
        // seconds.
        _timerText.text = fcUIUtil.GetTimeSpanText(System.TimeSpan.FromSeconds(fcSingleton<fcBattleManager>.Instance.p_BattleTime));

        // Accelerating count-up. Each frame, addRate grows by deltaTime × total × 0.2, clamped to
        // at least 1 and at most the total, and is then added to score, with score capped at the
        // total. For total 1000 at deltaTime 0.02, addRate runs 5, 9, 13… and score runs 5, 14,
        // 27…. A total of 0 or less skips the loop and leaves the score text empty.
        float score = 0f;
        float addRate = 1f;
        while (score < fcSingleton<fcBattleManager>.Instance.worldBossScore_Total)
        {
            addRate = Mathf.Clamp(addRate + Time.deltaTime * fcSingleton<fcBattleManager>.Instance.worldBossScore_Total * 0.2f, 1f, (fcSingleton<fcBattleManager>.Instance.worldBossScore_Total));
            score += addRate;
            if (score > fcSingleton<fcBattleManager>.Instance.worldBossScore_Total)
            {
                score = fcSingleton<fcBattleManager>.Instance.worldBossScore_Total;
            }

            // SetText and Replace build into the static fcGameText.p_temp_text, which is read
            // straight after.
            fcGameText.SetText("UI_Battle_WorldBoss_Point");

            fcGameText.Replace("{point}", fcUIUtil.ConvertNumberToString((int)score));

            if (_txtScoreValue)
            {
                _txtScoreValue.text = fcGameText.p_temp_text;
            }
            if (!_isEnableSkip)
            {
                yield return null;
            }
        }
    }

    void _OnScrollValueChange(Vector2 pos)
    {
        bool before_scroll_to_down = _scrollToDown;
        // The arrow is refreshed only when the position crosses 0.5, not on every scroll event.
        _scrollToDown = _scrollRect.verticalNormalizedPosition > 0.5f;
        if (before_scroll_to_down != _scrollToDown)
        {
            _ChangeScrollArrow();
        }
    }

    void _OnClickScrollDown()
    {
        // Jumps to the bottom (0) when the arrow points down and to the top (1) otherwise, then
        // flips the arrow.
        _scrollRect.verticalNormalizedPosition = _scrollToDown ? 0 : 1;
        _scrollToDown = !_scrollToDown;
        _ChangeScrollArrow();
    }

    void _ChangeScrollArrow()
    {
        if (_scrollDownBtn)
        {
            RectTransform _scrollDownBtnRect = _scrollDownBtn.GetComponent<RectTransform>();
            if (_scrollDownBtnRect)
            {
                // 0 degrees keeps the arrow as authored and 180 turns it upside down.
                _scrollDownBtnRect.rotation = Quaternion.Euler(0, 0, _scrollToDown ? 0 : 180);
            }
        }
    }

    void _OnClick_ChangePage()
    {
        // The button label always names the page that a click will switch to.
        _isReward_page = !_isReward_page;
        _reward_page_obj.SetActive(_isReward_page);
        _statistics_page_obj.SetActive(!_isReward_page);
        if (!_isReward_page)
        {
            _change_page_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_Reward");
        }
        else
        {
            _change_page_label.text = fcSingleton<fcGameText>.Instance.GetText("UI_GuildBossResult_Statistics");
        }
    }

    /// <summary>
    /// For the world boss result, next battle and try again are hidden, and return to world map is
    /// shown and enabled.
    /// </summary>
    public override bool IsActiveNextBattle()
    {
        return false;
    }
    public override bool IsActiveTryAgain()
    {
        return false;
    }
    public override bool IsActiveReturnWorldMap()
    {
        return true;
    }
    public override bool IsEnableReturnWorldMap()
    {
        return true;
    }
    public override bool IsUseToolTip()
    {
        return true;
    }
}
