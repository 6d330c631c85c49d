/*
 * Builds the battle slide panel: it labels its tab buttons, wires lock overlays and a New tag onto
 * them, registers them as tabs and picks the first tab from the current stage type. Lock overlays
 * live in two parallel arrays indexed by CONTENT_TYPE. The unlock coroutine reads those arrays to
 * play an effect and fade a lock out, taking entries one at a time from the UI manager's shared
 * _open_contents_tab_list queue. Other panels drive this panel through _BindFunction messages:
 * refresh the current tab, jump to hero deck setup, play the unlock effect, update the New tag, or
 * switch continent. While the slide view is focused on index 2 and region boss entries exist,
 * Update asks player info to refresh them every 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 전투 패널 슬라이드 UI.
/// </summary>
public class fcUI_BattlePanel : fcUI_MainPanelBase
{
    /// <summary>
    /// Senders pass these as ints through ui_info._sub_type, and _BindFunction casts them back.
    /// Refresh is pinned to 0 and the rest follow in declaration order, so inserting a member
    /// shifts every later value that senders rely on.
    /// </summary>
    public enum fcE_Sub_Type
    {
        /// <summary>
        /// UI 갱신
        /// </summary>
        Refresh = 0,

        /// <summary>
        /// 모험 영웅 덱 설정
        /// </summary>
        AdventureDeckSetting,

        /// <summary>
        /// 아레나 영웅 덱 설정
        /// </summary>
        ArenaDeckSetting,

        /// <summary>
        /// 월드 보스 영웅 덱 설정
        /// </summary>
        WorldBossDeckSetting,        
        /// <summary>
        /// 길드 배틀 영웅 덱 설정
        /// </summary>
        GuildBattleDeckSetting,
        /// <summary>
        /// 컨텐츠 오픈 탭 애니메이션 표시
        /// </summary>
        OpenContentsTab,

        /// <summary>
        ///  New 태그 갱신
        /// </summary>
        UpdateNewTag,

        /// <summary>
        /// Carries the continent in _data_int1 and the mission difficulty in _data_int2.
        /// </summary>
        ChangeContinent,
    }

    /// <summary>
    /// Passed as the last argument to every _AddTabInfo call in _OnAwake.
    /// </summary>
    [SerializeField]
    private GameObject _attach_object = null;

    /// <summary>
    /// 컨텐츠 오픈 탭 연출 재생 중 여부
    /// </summary>
    private bool _is_playing_open_contents_tab = false;

    /// <summary>
    /// UI 컨텐츠 잠금 오브젝트
    /// </summary>
    private GameObject[] _lock_object = new GameObject[(int)CONTENT_TYPE.Count];
    /// <summary>
    /// UI 컨텐츠 캔버스 그룹
    /// </summary>
    private CanvasGroup[] _lock_canvas_group = new CanvasGroup[(int)CONTENT_TYPE.Count];

    /// <summary>
    /// New 태그 리스트
    /// </summary>
    private List<fcNewTagObject>  _lst_TagObj = new List<fcNewTagObject>();

    /// <summary>
    /// 영주의 시련 갱신 시간
    /// </summary>
    float _update_region_boss_time = 10f;

    //==============================
    //	Inherited operation
    //==============================
    //--- Property
    public override fcE_UI_Type p_ui_type
    {
        // _OpenUI compares its parameter against this value, so opening the panel by its own type
        // selects the Minimap tab.
        get { return fcE_UI_Type.Slide_Mission_Panel; }
    }

    /// <summary>
    /// Only Outpost, Arena and WorldBoss go through _ActiveLock and get slots in the lock arrays.
    /// Only WorldBoss gets a New tag entry. The _AddTabInfo calls run whether or not the buttons
    /// were found.
    /// </summary>
    protected override void _OnAwake()
    {
        fcUIUtil.SetGameTextToChild(fcUIUtil.FindChild(gameObject, "Btn_Mission"), "Text", "UI_BattlePanelButton_Mission");

        GameObject obj;
        obj = fcUIUtil.FindChild(gameObject, "Btn_AdventureMission");
        if (obj != null)
        {
            fcUIUtil.SetGameTextToChild(obj, "Text", "UI_StageIcon_StageTypeAdventure");
            // The adventure lock is hidden here and never stored, so the unlock effect can never
            // target it.
            GameObject lockObject = fcUIUtil.FindChild(obj, "Lock");
            if (lockObject != null)
            {
                lockObject.SetActive(false);
            }
        }
        
        obj = fcUIUtil.FindChild(gameObject, "Btn_Outpost");
        if (obj != null)
        {
            fcUIUtil.SetGameTextToChild(obj, "Text", "UI_BattlePanelButton_Outpost");
            _ActiveLock(obj, CONTENT_TYPE.Outpost);
        }

        obj = fcUIUtil.FindChild(gameObject, "Btn_Arena");
        if (obj != null)
        {
            fcUIUtil.SetGameTextToChild(obj, "Text", "UI_BattlePanelButton_Arena");
            _ActiveLock(obj, CONTENT_TYPE.Arena);
        }

        obj = fcUIUtil.FindChild(gameObject, "Btn_WorldBoss");
        if (obj != null)
        {
            fcUIUtil.SetGameTextToChild(obj, "Text", "UI_BattlePanelButton_WorldBoss");
            _ActiveLock(obj, CONTENT_TYPE.WorldBoss);
            // Keyed by Slide_Mission_WorldBoss, which is how GetTagObject finds it later. If the
            // NewTag child is missing, the entry is still added, with a null object.
            _lst_TagObj.Add(new fcNewTagObject(fcUIUtil.FindChild(obj, "NewTag"), fcE_UI_Type.Slide_Mission_WorldBoss));
        }

        _AddTabInfo(fcE_UI_Type.Slide_Mission_Minimap, "Btn_Mission", _attach_object);
        _AddTabInfo(fcE_UI_Type.Slide_Mission_Adventure, "Btn_AdventureMission", _attach_object);
        _AddTabInfo(fcE_UI_Type.Slide_Mission_Outpost, "Btn_Outpost", _attach_object);
        _AddTabInfo(fcE_UI_Type.Slide_Mission_Arena, "Btn_Arena", _attach_object);
        _AddTabInfo(fcE_UI_Type.Slide_Mission_WorldBoss, "Btn_WorldBoss", _attach_object);
    }

    /// <summary>
    /// Stores the button's Lock child in the slot for its content type and adds a CanvasGroup so
    /// the unlock coroutine can fade its alpha. If there is no Lock child, both slots stay null and
    /// the effect later falls back to its defaults.
    /// </summary>
    private void _ActiveLock(GameObject parent, CONTENT_TYPE content_type)
    {
        _lock_object[(int)content_type] = fcUIUtil.FindChild(parent, "Lock");
        if (_lock_object[(int)content_type] == null)
        {
            return;
        }

        _lock_canvas_group[(int)content_type] = _lock_object[(int)content_type].AddComponent<CanvasGroup>();

        // The lock starts visible when the content is closed. It also stays visible when the
        // content is open but still queued in _open_contents_tab_list, so the unlock effect has a
        // lock to play over. Example: Arena open and not queued gives false, so the lock is
        // hidden.
        bool active = !fcPlayerInfo.Instance.IsOpenContents(content_type);

        // 개방되었더라도 표시할 탭 리스트에 포함되어있으면 활성화한다.
        if (!active && fcUIManager.Instance._open_contents_tab_list.Contains(content_type))
        {
            active = true;
        }

        _lock_object[(int)content_type].SetActive(active);
    }

    /// <summary>
    /// Stage types not listed in the switch keep the Minimap default.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        fcE_UI_Type tabType = fcE_UI_Type.Slide_Mission_Minimap;

        switch (fcBattleManager.Instance.currentStageType)
        {
            case StageType.Normal:
                tabType = fcE_UI_Type.Slide_Mission_Minimap;
                break;
            case StageType.Adventure:
                tabType = fcE_UI_Type.Slide_Mission_Adventure;
                break;
            case StageType.Outpost:
                tabType = fcE_UI_Type.Slide_Mission_Outpost;
                break;
            case StageType.Arena:
                tabType = fcE_UI_Type.Slide_Mission_Arena;
                break;
            case StageType.WorldBoss:
                tabType = fcE_UI_Type.Slide_Mission_WorldBoss;
                break;
            case StageType.RegionBoss:
                // RegionBoss shows the Minimap tab and also opens the stage boss popup on top of
                // it.
                tabType = fcE_UI_Type.Slide_Mission_Minimap;
                // 영주의 시련 Enter -> 영주의 시련 UI 열기
                fcUIManager.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_StageBoss, null);
                break;
        }

        _ChangeTab(tabType);
    }

    private void OnEnable()
    {
        // Unity stops this object's coroutines when its GameObject is deactivated. Without this
        // reset, an unlock effect cut short would leave the flag true and block every later one.
        _is_playing_open_contents_tab = false;
    }

    /// <summary>
    /// UI가 열릴 때 호출됨.
    /// </summary>
    /// <param name="param"></param>
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        // param must be a boxed fcE_UI_Type, and null makes the unboxing throw.
        var tabType = (fcE_UI_Type)param;
        if (tabType == p_ui_type)
        {
            // 현재 페이지로 열린 경우
            _ChangeTab(fcE_UI_Type.Slide_Mission_Minimap);
        }
        else
        {
            _ChangeTab(tabType);
        }
    }

    public override void Enter()
    {
        base.Enter();
        // Re-evaluates the world boss New tag every time the panel is entered.
        _NewTagUpdate(fcE_UI_Type.Slide_Mission_WorldBoss);
    }

    //--- Function
    private void Update()
    {
        if (fcUI_MainSlidePanelView.instance == null)
        {
            return;
        }

        // The region boss refresh below only ticks while the slide view is focused on index 2.
        if (fcUI_MainSlidePanelView.instance.focusPanelIndex != 2)
        {
            return;
        }

        // 영주의 시련 리스트가 있다면
        if (fcPlayerInfo.Instance._region_boss_display_list.Count > 0)
        {
            // The countdown keeps its leftover value while the list is empty or the panel is
            // unfocused, so it resumes where it stopped rather than restarting.
            _update_region_boss_time -= Time.deltaTime;
            if (_update_region_boss_time < 0f)
            {
                // 갱신
                _update_region_boss_time = 10f;
                // Refreshes once the countdown passes zero. At 60 fps that is about 600 frames,
                // and then the timer is set back to 10 seconds.
                fcPlayerInfo.Instance.RefreshRegionBossData();
            }
        }
    }

    /// <summary>
    /// Acts as the gate for tab switching. Only Outpost, Arena and WorldBoss map to a content type.
    /// Any other tab leaves the Count sentinel and is always allowed. A closed content shows its
    /// unlock description in an OK box and refuses the switch.
    /// </summary>
    protected override bool _IsChangeTab(fcE_UI_Type type)
    {
        CONTENT_TYPE content_type = CONTENT_TYPE.Count;
        switch (type)
        {
            case fcE_UI_Type.Slide_Mission_Outpost:     content_type = CONTENT_TYPE.Outpost;    break;
            case fcE_UI_Type.Slide_Mission_Arena:       content_type = CONTENT_TYPE.Arena;      break;
            case fcE_UI_Type.Slide_Mission_WorldBoss:   content_type = CONTENT_TYPE.WorldBoss;  break;
        }

        if (content_type != CONTENT_TYPE.Count && !fcPlayerInfo.Instance.IsOpenContents(content_type))
        {
            fcOtherData.fcOpenContentsLevel data = fcDataManager.Instance._other_data.GetOpenContentLevel(content_type);
            fcUIManager.Instance.ShowMessageBox(data.GetDesc(), fcE_MESSAGEBOX_TYPE.OK);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The order matters: the hero panel is first told it is opening from a shortcut, then the
    /// shortcut content is set, then it is asked to select the party slot, with the deck type sent
    /// as its int value.
    /// </summary>
    private void _SetShortcutContentDeckSetting(HeroDeckType deckType)
    {
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.OpenFromShortCutSet);   // 영웅 탭으로 이동
        fcUIManager.Instance.SetShortcutContent(ShortcutContent.Hero_Hero);
        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.ChangePartySlot, (int)deckType);     // 덱 설정 UI 호출
    }

    /// <summary>
    /// The flag stops a second coroutine from starting while one is running. The queue is handled
    /// one entry per run, and the coroutine calls back here when it ends so the next entry follows.
    /// </summary>
    private void _UpdateOpenContentsTab()
    {
        // 컨텐츠 오픈이 있다면 전투 탭에서만 처리한다.
        if (fcUIManager.Instance._open_contents_tab_list.Count > 0 && !_is_playing_open_contents_tab)
        {
            _is_playing_open_contents_tab = true;
            StartCoroutine(_PlayUpdateOpenContentsTab());
        }
    }

    /// <summary>
    /// 컨텐츠 오픈 잠금 애니메이션.
    /// </summary>
    /// <returns></returns>
    IEnumerator _PlayUpdateOpenContentsTab()
    {
        // Waits one frame before checking the loading screen.
        yield return null;

        // 로딩 화면일 경우 연출이 다 끝나길 대기
        while (fcUI_LoadingSceneManager.instance.canvasGroup.alpha != 0)
        {
            // Waits until the loading screen's alpha is exactly 0.
            yield return null;
        }

        if (fcUI_MainSlidePanelView.instance == null)
        {
            _is_playing_open_contents_tab = false;
            // With no slide view, the head entry is dropped without any effect and the flag is
            // cleared.
            fcUIManager.Instance._open_contents_tab_list.RemoveAt(0);
            yield break;
        }

        // 전투 탭이 아닌 경우
        while (fcUI_MainSlidePanelView.instance.focusPanelIndex != 2)
        {
            yield return null;
        }

        // Input is blocked on all three canvases during the effect and turned back on after the
        // lock is hidden.
        fcUIManager.Instance.GetCanvas(fcE_Canvas_SortOrder.SlideUI).GetComponent<GraphicRaycaster>().enabled = false;
        fcUIManager.Instance.GetCanvas(fcE_Canvas_SortOrder.BaseUI).GetComponent<GraphicRaycaster>().enabled = false;
        fcUIManager.Instance.GetCanvas(fcE_Canvas_SortOrder.TopUI).GetComponent<GraphicRaycaster>().enabled = false;

        // The head of the queue is the content being unlocked. It stays in the queue until the
        // effect finishes.
        CONTENT_TYPE    content_type  = fcUIManager.Instance._open_contents_tab_list[0];

        // Stays at 3 seconds when there is no lock object, no effect, or the effect has no
        // particle systems. Otherwise it becomes the main duration of the first particle system.
        float   wait_time = 3f;

        // 이펙트 표시
        if (_lock_object[(int)content_type] != null)
        {
            fcEffectObject effect_obj = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.OpenContentsTab, _lock_object[(int)content_type], 0);
            if (effect_obj != null)
            {
                if (effect_obj.arrayParticleSystem != null && effect_obj.arrayParticleSystem.Length > 0)
                {
                    wait_time = effect_obj.arrayParticleSystem[0].main.duration;
                }
            }
        }

        fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.UNCHAIN_CONTENTS_OPEN, true);
        yield return new WaitForSeconds(wait_time);

        // Alpha drops by the frame time each frame, so a fully opaque lock fades in about one
        // second. The fade is skipped when no CanvasGroup was added.
        while (_lock_canvas_group[(int)content_type] != null && _lock_canvas_group[(int)content_type].alpha > 0f)
        {
            _lock_canvas_group[(int)content_type].alpha -= Time.deltaTime;
            yield return null;
        }

        if (_lock_object[(int)content_type] != null)
        {
            _lock_object[(int)content_type].SetActive(false);
        }

        fcUIManager.Instance.GetCanvas(fcE_Canvas_SortOrder.SlideUI).GetComponent<GraphicRaycaster>().enabled = true;
        fcUIManager.Instance.GetCanvas(fcE_Canvas_SortOrder.BaseUI).GetComponent<GraphicRaycaster>().enabled = true;
        fcUIManager.Instance.GetCanvas(fcE_Canvas_SortOrder.TopUI).GetComponent<GraphicRaycaster>().enabled = true;

        // Only now is the finished entry removed, so a queue with Outpost then Arena plays Outpost
        // fully before Arena starts.
        fcUIManager.Instance._open_contents_tab_list.RemoveAt(0);

        _is_playing_open_contents_tab = false;

        // 다른 컨텐츠 오픈 탭도 처리한다.
        _UpdateOpenContentsTab();
    }

    /// <summary>
    /// UI 갱신.
    /// </summary>
    private void _RefreshUI()
    {
        // Only the Arena, WorldBoss and Outpost tabs receive a refresh message. Minimap and
        // Adventure receive nothing.
        switch (p_current_tab)
        {
            case fcE_UI_Type.Slide_Mission_Arena:
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Arena, (int)fcE_ArenaPanelMsg.Update);
                break;

            case fcE_UI_Type.Slide_Mission_WorldBoss:
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_WorldBoss, (int)fcUI_Battle_WorldBoss.fcE_Sub_Type.Refresh);
                break;

            case fcE_UI_Type.Slide_Mission_Outpost:
                fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Outpost, (int)fcUI_Battle_Outpost.fcE_Sub_Type.UpdateOutpostInfo);
                break;
        }
    }

    /// <summary>
    /// New 태그 갱신 및 들고있는 리스트에 추가
    /// </summary>
    /// <param name="uiType"> 업데이트할 UIType</param>
    private void _NewTagUpdate(fcE_UI_Type uiType)
    {
        switch (uiType)
        {
            case fcE_UI_Type.Slide_Mission_WorldBoss:
                {
                    // With no world boss info yet, it only sends a request to the server and
                    // leaves the tag unchanged.
                    WorldBossInfo info = fcBattleManager.Instance.worldBossInfo;
                    if (info == null)
                    {
                        fcNetManager.Instance.m_packetHandler_WorldBoss.GetWorldBossInfoReq();
                        return;
                    }

                    fcNewTagObject tag = GetTagObject(fcE_UI_Type.Slide_Mission_WorldBoss);
                    if (tag == null)
                        return;

                    // The star shows only when the world boss is Finished, the ranking is nonzero
                    // and the reward has not been received. Example: state Finished, ranking 5,
                    // reward not taken gives SetText(0, true). Every other case sets 0, which
                    // hides the tag.
                    if (info._state == (int)WorldBossState.Finished)
                    {
                        if (fcBattleManager.Instance.worldBossCurrentRanking == 0)
                        {
                            tag.SetText(0);
                            return;
                        }
                        else if (fcBattleManager.Instance.worldBossReweardGet)
                        {
                            tag.SetText(0);
                            return;
                        }
                        tag.SetText(0, true);
                    }
                    else
                    {
                        tag.SetText(0);
                    }
                }
                break;
        } 
    }

    /// <summary>
    /// Holds one New tag's GameObject, its NewAmount Text and the count that GetNewAmount adds up.
    /// </summary>
    internal class fcNewTagObject
    {
        internal GameObject _obj;
        internal Text _text;
        internal readonly fcE_UI_Type _uitype;
        internal int _newTagCount;

        public fcNewTagObject(GameObject obj, fcE_UI_Type uitype)
        {
            // _uitype is set before the null check, so an entry built without an object can still
            // be found by type.
            _uitype = uitype;
            if (obj == null)
                return;
            _obj = obj;
            _text = fcUIUtil.FindComponent<Text>(_obj, "NewAmount");
        }

        /// <summary>
        /// New 숫자, 또는 True, False로 컨트롤
        /// </summary>
        public void SetText(int value, bool special = false)
        {
            // Special mode shows a star and counts as 1. Otherwise the number is shown, the tag is
            // visible only when the value is positive, and the value is stored as the count.
            if (special)
            {
                _text.text = "★";
                _obj.SetActive(true);
                _newTagCount = 1;
            }
            else
            {
                _text.text = value.ToString();
                _obj.SetActive(value > 0);
                _newTagCount = value;
            }
        }
    }

    /// <summary>
    /// New 태그 총합
    /// </summary>
    /// <returns>total</returns>
    public int GetNewAmount()
    {
        // Only the world boss entry exists, and this class only sets it to 0 or the star, so the
        // total here is 0 or 1.
        int total = 0;
        foreach (fcNewTagObject obj in _lst_TagObj)
        {
            total += obj._newTagCount;
        }
        return total;
    }

    private fcNewTagObject GetTagObject(fcE_UI_Type uitype)
    {
        // Returns the first entry with a matching type, or null when none matches.
        return _lst_TagObj.Find(x => x._uitype == uitype);
    }

    /// <summary>
    /// UI 메시지 처리.
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        // A sub type outside the enum matches no case and does nothing.
        switch ((fcE_Sub_Type)ui_info._sub_type)
        {
            case fcE_Sub_Type.Refresh: _RefreshUI(); break;
            case fcE_Sub_Type.AdventureDeckSetting: _SetShortcutContentDeckSetting(HeroDeckType.Adventure); break;
            case fcE_Sub_Type.ArenaDeckSetting: _SetShortcutContentDeckSetting(HeroDeckType.Arena); break;
            case fcE_Sub_Type.WorldBossDeckSetting: _SetShortcutContentDeckSetting(HeroDeckType.WorldBoss); break;
            case fcE_Sub_Type.GuildBattleDeckSetting:
                {
                    fcGuildManager.Instance.CloseAllGuildPopup();
                    _SetShortcutContentDeckSetting(HeroDeckType.GuildBattle);
                    break;
                }
            case fcE_Sub_Type.OpenContentsTab: _UpdateOpenContentsTab(); break;
            // _data_int1 carries the fcE_UI_Type of the tag to update. Only
            // Slide_Mission_WorldBoss has an effect.
            case fcE_Sub_Type.UpdateNewTag: _NewTagUpdate((fcE_UI_Type)ui_info._data_int1); break;
            case fcE_Sub_Type.ChangeContinent:
                {
                    // The continent and difficulty are stored in the battle manager before the
                    // Minimap message is sent, so the Minimap update sees the new values. Focus
                    // then moves to the Minimap panel.
                    fcBattleManager.Instance.p_select_continent = ui_info._data_int1;
                    fcBattleManager.Instance.selectMissionDifficulty = ui_info._data_int2;
                    fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Minimap, (int)fcUI_Battle_Mission.fcE_Sub_Type.UpdateStageInfo);
                    fcUI_MainSlidePanelView.instance.SetFocusPanel(fcE_UI_Type.Slide_Mission_Minimap, false);
                    break;
                }
        }
    }
}
