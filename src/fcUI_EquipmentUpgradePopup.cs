/*
 * Drives the equipment upgrade popup, which works in one of two modes: level-up of the item, or
 * grade advancement once the item sits at the maximum level. _OpenUI and _SetData choose the mode
 * by creating a LevelUpProcess or an UpGradeProcess in _processInfo. UpdateInfo then asks that
 * object for table data to build the stat rows, the material list, the cost text and the button
 * states. Pressing the upgrade button runs a chain of checks and then sends a level-up or enhance
 * request, the latter only after a confirmation box. A result message arrives through
 * _BindFunction and starts the _cinematic coroutine, which blocks UI input while it plays and then
 * calls AfterUpdate to redraw the popup or switch modes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_EquipmentUpgradePopup : fcUI_PopupBase
{
    /// <summary>
    /// Result kinds of an upgrade attempt; _BindFunction casts the message's integer sub type to
    /// this enum, so the member order fixes which number means which result.
    /// </summary>
    public enum fcE_Sub_Type
    {
        LevelUpFail,
        LevelUpSuccess,
        LevelUpSuccess_Great,
        Advancement,
        Count
    }

    enum in_Canvas
    {
        BG = 10,
        Randerer = BG,
        Anvil = 20,
        Icon = 30,
        ToolTip = 50,
        FinalEff = 60,
        Count = 61
    }
    /// <summary>
    /// _btnCloseCover, _btnClose and _btn_Confirm all close the popup; _btn_Confirm only appears
    /// once the current mode is maxed out.
    /// </summary>
    [SerializeField] fcUIButton _btnCloseCover;
    [SerializeField] fcUIButton _btnClose;

    [SerializeField] fcUIButton _btn_Confirm;
    [SerializeField] fcUIButton _btn_upgrade_Confirm;
    [SerializeField] Text _txtUpgradeCost;
    [SerializeField] Text _txtItemName;
    [SerializeField] Text _txtMaterial;
    [SerializeField] GameObject _goEquipmentAnchor;

    /// <summary>
    /// Item card shown under _goEquipmentAnchor; OnAwake creates it once and UpdateInfo refreshes
    /// it with the current equipment.
    /// </summary>
    fcUI_EquipmentItem _currentEquipmentItem;

    [SerializeField] fcUI_GridLayoutGroup _gridLayoutGroup;
    /// <summary>
    /// Holds the stat rows, which UpdateInfo clears and rebuilds on every refresh; _gridLayoutGroup
    /// holds the material rows.
    /// </summary>
    [SerializeField] fcUI_GridLayoutGroup _gridLayoutGroup_stat;

    /// <summary>
    /// Exactly one of these two backgrounds is active: _levelupBg in level-up mode, _UpgradeBg in
    /// advancement mode.
    /// </summary>
    [SerializeField] GameObject _levelupBg;
    [SerializeField] GameObject _UpgradeBg;



    /// <summary>
    /// Fill image that tracks the gauge during the cinematic; _OpenUI and the end of the cinematic
    /// reset it to 0.
    /// </summary>
    [SerializeField] Image _bg_fill;
    [SerializeField] GameObject _effect_BG_Object;
    /// <summary>
    /// Colour for a material's amount text when the player holds enough of it; red is used
    /// otherwise.
    /// </summary>
    [SerializeField] Color _defaultMaterialAmountColor = new Color(1f, 0.89f, 0.5f);

    /// <summary>
    /// The result text is placed at this object's position, lowered by a quarter of its
    /// RectTransform height.
    /// </summary>
    [SerializeField] GameObject _TextAttachObj;

    [SerializeField] RectTransform _rtTooltipAnchor;
    /// <summary>
    /// Font size for both floating texts of the cinematic; the delay is how many seconds into the
    /// gauge curve they appear.
    /// </summary>
    [SerializeField] int _upgrade_cinema_fontSize = 100;
    [SerializeField] float _upgrade_cinema_delay = 1.8f;
    /// <summary>
    /// Gauge curves for failure and success; the time of the last key sets how long the animation
    /// runs, and the value of the last key is the final gauge.
    /// </summary>
    [SerializeField] AnimationCurve _failKeyFrame;
    [SerializeField] AnimationCurve _successKekFrame;

    EquipmentInfo _equipmentInfo;
    fcDataInfoEquipment _equipmentData;
    /// <summary>
    /// Material rows in build order; the index passed to each row's callback is its position in
    /// this list.
    /// </summary>
    List<fcUI_RewardCommonItem> _lstSourceItem = new List<fcUI_RewardCommonItem>();

    /// <summary>
    /// Effect spawned on the item icon for the latest result; it is destroyed on open, on close and
    /// before the next attempt so that effects do not stack.
    /// </summary>
    fcEffectObject _resultEffect;

    /// <summary>
    /// Strategy for the current mode; null until _SetData runs and again after _CloseWindow, which
    /// makes UpdateInfo and the upgrade click do nothing.
    /// </summary>
    EquipmentProcess _processInfo;


    /// <summary>
    /// Background effect created by _ShowEffectBg; its first child's renderer material gets its
    /// texture scrolled by the gauge.
    /// </summary>
    GameObject _EffBG;
    Material _effectbg_material;
    Renderer _effectbg_renderer;

    #region Class
    /// <summary>
    /// Mode-specific data access shared by UpdateInfo and the click handler. SetData must run
    /// before the other members, because they read the _info and _data that it fills.
    /// </summary>
    internal abstract class EquipmentProcess
    {
        public abstract bool IsDataExist();
        public abstract float GetAddStatValue(EquipmentStatType type);
        public abstract void SetCostText(Text text);
        public abstract bool IsMaxValue();
        public abstract int GetCost();
        public abstract List<fcDataInfoEquipmentUpGradeSourceInfo> GetSourceInfos();

        public abstract void SetData(EquipmentInfo info, fcDataInfoEquipment equipdata);
        public abstract bool CanExecute();
    }

    //
    // Summary:
    //     레벨업
    internal class LevelUpProcess : EquipmentProcess
    {
        /// <summary>
        /// Table row of the previous level, used as the baseline when computing the increase in a
        /// stat.
        /// </summary>
        private fcDataInfoEquipmentLevelUp _dataprev = null;
        internal fcDataInfoEquipmentLevelUp _data = null;
        internal EquipmentInfo _info = null;
        internal fcDataInfoEquipment _equipdata = null;
        /// <summary>
        /// Level-up is allowed at any level except exactly the configured maximum level.
        /// </summary>
        public override bool CanExecute()
        {
            return !(_info.level == fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp);
        }
        /// <summary>
        /// Looks up the rows for level-1 and for the current level, each skipped at or past the
        /// maximum. With a maximum of 10 and level 10, _data is null and _dataprev is the row for
        /// level 9, so IsDataExist turns false.
        /// </summary>
        public override void SetData(EquipmentInfo info, fcDataInfoEquipment equipdata)
        {
            _info = info;
            _equipdata = equipdata;

            _dataprev = (_info.level - 1) >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp ? null : fcSingleton<fcDataManager>.Instance.GetEquipmentLevelData(_equipdata._equipmentType, _equipdata._itemRarity, _info.grade, _info.level - 1);
            _data = _info.level >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp ? null : fcSingleton<fcDataManager>.Instance.GetEquipmentLevelData(_equipdata._equipmentType, _equipdata._itemRarity, _info.grade, _info.level);
        }

        public override bool IsDataExist()
        {
            return _data == null ? false : true;
        }
        /// <summary>
        /// Returns the table's added value only if the stat type belongs to group 1 of the item's
        /// stat group; any other stat, a failed lookup or a null row gives 0.
        /// </summary>
        float GetValue(fcDataInfoEquipmentLevelUp data, EquipmentStatType type)
        {
            if (data == null)
                return 0;

            List<fcDataInfoEquipmentStat> statList = null;
            if (fcSingleton<fcDataManager>.Instance.GetEquipmentStatGroupData(_equipdata._statGroupKey, ref statList) == true)
            {
                foreach (fcDataInfoEquipmentStat i in statList)
                {
                    if (i == null)
                        continue;
                    if (i._groupNum != 1)
                        continue;
                    if (i._equipmentStatType == type)
                    {
                        return data.GetAddStatValue(type);
                    }
                }
            }

            return 0;
        }
        /// <summary>
        /// Shows the gain from the next level as a difference: if the previous row adds 12 and the
        /// next adds 15, the result is 3. A drop, or a missing next row (which counts as 0), gives
        /// 0.
        /// </summary>
        public override float GetAddStatValue(EquipmentStatType type)
        {
            float pre = GetValue(_dataprev, type);
            float next = GetValue(_data, type);

            return next > pre ? next - pre : 0;
        }
        /// <summary>
        /// Shows "0" in white when there is no next row; otherwise the cost turns red when
        /// fcPaymentConfirm.CheckGold reports that the gold is not enough.
        /// </summary>
        public override void SetCostText(Text text)
        {
            text.text = _data != null ? fcUIUtil.ConvertNumberToString(_data._costGold) : "0";
            text.color = _data != null ? fcPaymentConfirm.CheckGold(_data._costGold, false) == true ? Color.white : Color.red : Color.white;
        }
        public override bool IsMaxValue()
        {
            return _info.level >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp;
        }
        public override int GetCost()
        {
            return _data != null ? _data._costGold : 0;
        }
        /// <summary>
        /// Returns an empty list instead of null when there is no next row, so callers can loop
        /// over it and read Count safely.
        /// </summary>
        public override List<fcDataInfoEquipmentUpGradeSourceInfo> GetSourceInfos()
        {
            return _data != null ? _data._lstSourceInfo : new List<fcDataInfoEquipmentUpGradeSourceInfo>();
        }
    }
    //
    // Summary:
    //     승급
    internal class UpGradeProcess : EquipmentProcess
    {
        private fcDataInfoEquipmentEnhance _dataprev = null;
        internal fcDataInfoEquipmentEnhance _data = null;
        internal fcDataInfoEquipment _equipdata = null;
        internal fcDataInfoEquipmentLevelUp _leveldata = null;
        internal EquipmentInfo _info = null;

        /// <summary>
        /// Advancement is only allowed when the level equals the maximum level exactly, which is
        /// the opposite of LevelUpProcess.CanExecute.
        /// </summary>
        public override bool CanExecute()
        {
            return _info.level == fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp;
        }
        /// <summary>
        /// _data is the enhance row for the current grade, and it is null once the grade reaches
        /// the maximum grade, which disables the confirm button.
        /// </summary>
        public override void SetData(EquipmentInfo info, fcDataInfoEquipment equipdata)
        {
            _info = info;
            _equipdata = equipdata;

            _dataprev = (_info.grade - 1) >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxUpGrade ? null : fcSingleton<fcDataManager>.Instance.GetEquipmentEnhanceData(_equipdata._equipmentType, _equipdata._itemRarity, _info.grade - 1);
            _data = _info.grade >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxUpGrade ? null : fcSingleton<fcDataManager>.Instance.GetEquipmentEnhanceData(_equipdata._equipmentType, _equipdata._itemRarity, _info.grade);
            _leveldata = (_info.level - 1) >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp ? null : fcSingleton<fcDataManager>.Instance.GetEquipmentLevelData(_equipdata._equipmentType, _equipdata._itemRarity, _info.grade, _info.level - 1);
        }
        public override bool IsDataExist()
        {
            return _data == null ? false : true;
        }

        float GetValue(fcDataInfoEquipmentEnhance data, EquipmentStatType type)
        {
            if (data == null)
                return 0;
            return data.GetAddStatValue(type);
        }
        /// <summary>
        /// Unlike level-up, the value is not a difference; it is the whole bonus that the enhance
        /// row for the current grade adds.
        /// </summary>
        public override float GetAddStatValue(EquipmentStatType type)
        {
            return GetValue(_data, type);
        }
        public override void SetCostText(Text text)
        {
            text.text = _data != null ? fcUIUtil.ConvertNumberToString(_data._costGold) : "0";
            text.color = _data != null ? fcPaymentConfirm.CheckGold(_data._costGold, false) == true ? Color.white : Color.red : Color.white;
        }
        public override bool IsMaxValue()
        {
            return _info.grade >= fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxUpGrade;
        }
        public override int GetCost()
        {
            return _data != null ? _data._costGold : 0;
        }
        public override List<fcDataInfoEquipmentUpGradeSourceInfo> GetSourceInfos()
        {
            return _data != null ? _data._lstSourceInfo : new List<fcDataInfoEquipmentUpGradeSourceInfo>();
        }
    }

    #endregion

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Hero_InvenEquipment_Upgrade; }
    }
    #region Bind
    protected override void _Inner_Bind()
    {
        base._Inner_Bind();
    }
    protected override void _Inner_UnBind()
    {
        base._Inner_UnBind();
    }
    /// <summary>
    /// _data_int1 carries the level gain that the cinematic shows as "+N".
    /// </summary>
    protected override void _BindFunction(fcUIMessage_Basic ui_info)
    {
        fcE_Sub_Type showtype = (fcE_Sub_Type)ui_info._sub_type;
        int levelupValue = ui_info._data_int1;
        _ShowEffectBg(showtype, levelupValue);
    }
    #endregion

    /// <summary>
    /// Wires the buttons, creates the item card only once with its own button disabled, and then
    /// closes the popup so it starts hidden with no process set.
    /// </summary>
    protected override void OnAwake()
    {
        if (_btnCloseCover != null)
            _btnCloseCover.onClick.AddListener(_CloseWindow);
        if (_btnClose != null)
            _btnClose.onClick.AddListener(_CloseWindow);
        if (_btn_upgrade_Confirm != null)
            _btn_upgrade_Confirm.onClick.AddListener(_OnHandleClickedUpgrade);
        if (_btn_Confirm != null)
        {
            _btn_Confirm.onClick.AddListener(_CloseWindow);
            fcUIUtil.SetGameTextToChild(_btn_Confirm.gameObject, "Text", "UI_SYSTEM_Confirm");
        }

        if (_txtMaterial)
            _txtMaterial.text = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Enhance_Material");

        // 화면에 보여지는 아이템 카드
        if (_currentEquipmentItem == null)
        {
            GameObject obj = fcResourceManager.LoadPrefab(AssetName.Prefab.EQUIPMENT_ITEM, fcE_Preload_Type.None, true);
            GameObject created = null;
            fcUIUtil.CreateUIInstanceObject(out created, obj, _goEquipmentAnchor);
            created.transform.localPosition = Vector3.zero;
            _currentEquipmentItem = created.GetComponent<fcUI_EquipmentItem>();
            _currentEquipmentItem.SetEnableButton(false);
        }


        _CloseWindow();
    }
    void _zigzag(ref float gauge)
    {
        gauge += Random.Range(-1f, 1f) * Time.deltaTime * 0.5f;
    }
    /// <summary>
    /// Plays the result animation: blocks all UI input, yields one frame, then picks an effect,
    /// gauge curve, sound and text by result type. Level-up results animate the gauge along their
    /// curve. Advancement has no curve, so it fades in the fill image instead. Afterwards it
    /// releases the block, destroys the background effect and lets AfterUpdate redraw the popup.
    /// </summary>
    IEnumerator _cinematic(fcE_Sub_Type type, int levelupvalue)
    {
        // 연출이 진행되는 동안은 더이상 다른 입력을 가로챕니다.
        // 일단 모두 가로챕니다.
        fcSingleton<fcUIManager>.Instance.UiBlock.SetBlock();
        yield return null;
        fcE_EFFECT_TYPE resultEffectType = fcE_EFFECT_TYPE.Count;

        AnimationCurve showKeyFrame = null;

        bool upgradeValue_cinema = false;
        string soundName = string.Empty;
        string resultstr = string.Empty;
        bool showresultstr = true;
        switch (type)
        {
            case fcE_Sub_Type.LevelUpFail:
                resultEffectType = fcE_EFFECT_TYPE.EquipmentLevelUp_Fail;
                showKeyFrame = _failKeyFrame;
                soundName = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_EQUPMENTUPGRADE_FAILED);
                resultstr = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Levelup_Fail");
                break;
            case fcE_Sub_Type.LevelUpSuccess:
                resultEffectType = fcE_EFFECT_TYPE.EquipmentLevelUp_Success;
                showKeyFrame = _successKekFrame;
                upgradeValue_cinema = true;
                soundName = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_EQUPMENTUPGRADE_SUCCESS_1);
                resultstr = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Levelup_Success");
                break;
            case fcE_Sub_Type.LevelUpSuccess_Great:
                resultEffectType = fcE_EFFECT_TYPE.EquipmentLevelUp_Success_Great;
                showKeyFrame = _successKekFrame;
                upgradeValue_cinema = true;
                soundName = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_EQUPMENTUPGRADE_SUCCESS_2);
                resultstr = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Levelup_Success_Great");
                break;
            case fcE_Sub_Type.Advancement:
                resultEffectType = fcE_EFFECT_TYPE.EquipmentAdvancementUp;
                soundName = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_EQUPMENTUPGRADE_SUCCESS_2);
                resultstr = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Levelup_AdvanceUp");
                break;
        }

        // Only y of the texture offset changes; it is set each frame from the gauge.
        Vector2 StartV = Vector2.zero; StartV.y = 0.5f;
        float tick = 0f;
        #region Gauge;
        float gauge = 0f;
        #endregion

        // The sound plays only when the result effect was created, so no effect means no sound.
        _resultEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(resultEffectType, _currentEquipmentItem.p_ImgItemIconObject);
        if (_resultEffect != null)
        {
            _resultEffect.transform.localPosition = new Vector3(0, 0, -5);
            _resultEffect.transform.localScale = Vector3.one;
            if (soundName != string.Empty)
            {
                fcSingleton<fcSoundManager>.Instance.PlaySound(soundName, true, fcE_SOUND_MIXER_GROUP.UI);
            }
        }

        // Advancement leaves showKeyFrame null, which is why it must take the other branch.
        if (type != fcE_Sub_Type.Advancement)
        {
            Keyframe lastKeyFrame = showKeyFrame[showKeyFrame.length - 1];
            float endTime = lastKeyFrame.time;

            while (tick < endTime)
            {
                tick += Time.deltaTime;
                // On the last frame tick can pass endTime, so the gauge snaps to the last key's
                // value instead of evaluating the curve outside its range.
                if (tick < endTime)
                {
                    gauge = showKeyFrame.Evaluate(tick);
                }
                else
                {
                    gauge = lastKeyFrame.value;
                }

                // Scrolls the background texture against the gauge: a gauge of 0.3 gives an offset
                // of 0.25.
                StartV.y = 0.55f - gauge;
                _effectbg_material.SetTextureOffset("_ScrollTex_1", StartV);

                _bg_fill.fillAmount = gauge;


                // Both texts appear at most once, on the first frame past the delay; if the curve
                // ends before _upgrade_cinema_delay, neither is shown.
                if (tick > _upgrade_cinema_delay)
                {
                    // Only the two success types set this flag, so a failure never shows the "+N"
                    // text.
                    if (upgradeValue_cinema == true)
                    {
                        upgradeValue_cinema = false;
                        Vector3 pos = _currentEquipmentItem.transform.position;

                        string text = "+" + levelupvalue.ToString();
                        fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(text, _upgrade_cinema_fontSize, pos, TextAnchor.MiddleCenter);
                    }
                    if (showresultstr)
                    {

                        showresultstr = false;
                        Vector3 resultpos = _TextAttachObj.transform.position;
                        resultpos.y -= _TextAttachObj.GetComponent<RectTransform>().sizeDelta.y / 4.0f;
                        fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(resultstr, _upgrade_cinema_fontSize, resultpos, TextAnchor.MiddleCenter);
                    }
                }
                yield return null;
            }
        }
        else
        {
            _EffBG.SetActive(false);

            _bg_fill.fillAmount = 1f;
            Color bgcolor = _bg_fill.color;
            bgcolor.a = 0;
            // Advancing tick by half of deltaTime makes the fade from alpha 0 to 1 take about two
            // seconds.
            while (tick < 1f)
            {
                tick += Time.deltaTime * 0.5f;
                bgcolor.a = tick;
                _bg_fill.color = bgcolor;
                yield return null;

            }

            Vector3 resultpos = _TextAttachObj.transform.position;
            
            resultpos.y -= (_TextAttachObj.GetComponent<RectTransform>().sizeDelta.y / 4.0f);
            fcUI_PlayerStatus.instance.ShowSimpleTextAnimation(resultstr, _upgrade_cinema_fontSize, resultpos, TextAnchor.MiddleCenter);

            yield return new WaitForSeconds(0.5f);
        }
        // Releases the input block taken at the start; _CloseWindow also releases it.
        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();
        fcUIUtil.DestroyObject(_EffBG);

        _bg_fill.fillAmount = 0f;
        AfterUpdate(type);
    }

    void _cinemaFinalEffect(fcE_EFFECT_TYPE resultEffectType, int canvasorder)
    {
        fcEffectObject effectobj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(resultEffectType, _currentEquipmentItem.gameObject);
        effectobj.SetCanvasWithOrder(canvasorder);
        effectobj.transform.localPosition = new Vector3(0, 0, -5f);
        effectobj.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Redraws the popup after the animation, using the level and grade held in _equipmentInfo at
    /// that moment. A success that reaches the maximum level plays the promotion sound and switches
    /// to advancement mode. An advancement below the maximum grade switches back to level-up mode.
    /// All other cases just refresh the current mode.
    /// </summary>
    void AfterUpdate(fcE_Sub_Type type)
    {

        string soundName = string.Empty;
        switch (type)
        {
            case fcE_Sub_Type.LevelUpFail:
                {
                    //만렙이 있을수도 있으니 레벨업을 재랜더
                    UpdateInfo();
                }
                break;
            case fcE_Sub_Type.LevelUpSuccess:
                {
                    //만렙이 있을수도 있으니 레벨업을 재랜더
                    if (_equipmentInfo.level == fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp)
                    {
                        soundName = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_EQUIPMENTPROMOTION_1);
                        _SetData(_equipmentInfo, false);
                    }
                    else
                    {
                        UpdateInfo();
                    }
                }
                break;
            case fcE_Sub_Type.LevelUpSuccess_Great:
                {
                    if (_equipmentInfo.level == fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxLevelUp)
                    {
                        soundName = fcSingleton<fcSoundManager>.Instance.GetFileName(fcE_SOUND_TYPE.CRAFT_EQUIPMENTPROMOTION_1);
                        _SetData(_equipmentInfo, false);
                    }
                    else
                    {
                        UpdateInfo();
                    }
                }
                break;
            case fcE_Sub_Type.Advancement:
                {
                    // At the maximum grade the popup stays in advancement mode, where IsMaxValue
                    // swaps the upgrade button for the close button.
                    if (_equipmentInfo.grade < fcSingleton<fcDataManager>.Instance._other_data._equipmentMaxUpGrade)
                    {
                        _SetData(_equipmentInfo, true);
                    }
                    else
                    {
                        UpdateInfo();
                    }

                }
                break;
        }
        if(soundName != string.Empty)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(soundName, true, fcE_SOUND_MIXER_GROUP.UI);
        }
    }
    /// <summary>
    /// Creates the background effect only while _EffBG holds none, puts it on the UI layer and
    /// keeps its renderer's material so the cinematic can scroll it.
    /// </summary>
    void _ShowEffectBg(fcE_Sub_Type showtype, int levelupValue)
    {
        //bg생성
        if (_EffBG == null)
        {
            fcEffectObject effObj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.EquipmentLevelUp_BG, _effect_BG_Object, 0);
            fcUIUtil.SetLayerRecursively(effObj.gameObject, fcLayer.p_ui);
            _EffBG = effObj.gameObject;
            _effectbg_renderer = _EffBG.transform.GetChild(0).gameObject.GetComponent<Renderer>();
            _effectbg_material = _effectbg_renderer.material;
        }

        StartCoroutine(_cinematic(showtype, levelupValue));

    }
    /// <summary>
    /// Expects param to be an fcui_EquipmentUpgradeInfo, whose _levelup flag chooses the mode. The
    /// popup closes itself again when either the equipment or its table entry could not be
    /// resolved.
    /// </summary>
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);
        fcui_EquipmentUpgradeInfo data = param as fcui_EquipmentUpgradeInfo;

        _SetData(data._info, data._levelup);

        _bg_fill.fillAmount = 0f;

        if (_resultEffect)
            fcUIUtil.DestroyObject(_resultEffect.gameObject);

        if (_equipmentInfo == null || _equipmentData == null)
        {
            // 강화할 장비가 선택되었을 때만 팝업을 활성화 시키자!!
            this._CloseWindow();
        }
    }
    /// <summary>
    /// Cleans up anything the cinematic may have left behind: the result effect, any toast, and the
    /// UI input block.
    /// </summary>
    protected override void _CloseWindow()
    {
        if (_resultEffect)
            fcUIUtil.DestroyObject(_resultEffect.gameObject);

        fcUI_PlayerStatus.instance.CloseToast();
        // 창을 닫을때는 자동으로 제거합니다.  사실 대부분은 배경 아랫부분에 Panel 을 붙이고 그 panel에 OnCloseUI UnityEvent 를 연결해도 됩니다.
        fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();


        base._CloseWindow();
        // Cleared after the base close so that a later UpdateInfo or upgrade click does nothing
        // until _SetData runs again.
        _processInfo = null;
    }

    /// <summary>
    /// _equipmentInfo is stored even when it is null, and returning early leaves the old process in
    /// place; the caller detects the null fields and closes the popup.
    /// </summary>
    void _SetData(EquipmentInfo equipment_info, bool levelupProcess)
    {
        _equipmentInfo = equipment_info;
        if (_equipmentInfo == null)
            return;

        _equipmentData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentInfo.key, fcE_DATAINFO_TYPE.Equipment);
        if (_equipmentData == null)
            return;

        _levelupBg.SetActive(levelupProcess);
        _UpgradeBg.SetActive(!levelupProcess);


        if (levelupProcess == true)
        {
            _processInfo = new LevelUpProcess();

            fcUIUtil.SetGameTextToChild(_btn_upgrade_Confirm.gameObject, "Text", "UI_Equipment_Levelup_ConfirmButton");
        }
        else
        {
            _processInfo = new UpGradeProcess();
            fcUIUtil.SetGameTextToChild(_btn_upgrade_Confirm.gameObject, "Text", "UI_Equipment_Upgrade_ConfirmButton");

        }

        UpdateInfo();
    }

    /// <summary>
    /// Adds a stat row only for a nonzero value. The increase from the next level is added only
    /// when findmainStat is set, the next row exists, and the type is in stat group 1. Returns true
    /// when the increase was applied, so the caller can stop passing findmainStat after the first
    /// match.
    /// </summary>
    bool _MakeStatItemResourceLevelUp(EquipmentStatInfo equipmentStatInfo, GameObject statItemsource, bool findmainStat, bool addStat)
    {
        bool find = false;
        if (equipmentStatInfo.value != 0f)
        {
            GameObject gamObj = null;
            fcUIUtil.CreateUIInstanceObject(out gamObj, statItemsource);
            _gridLayoutGroup_stat.AddScrollItem(gamObj);
            Component fcUIEquipmentUpgradeStatusItem = gamObj.GetComponent<fcUI_EquipmentUpgradeStatusItem>();

            fcUI_EquipmentUpgradeStatusItem statusCon = fcUIEquipmentUpgradeStatusItem as fcUI_EquipmentUpgradeStatusItem;

            EquipmentStatType type = (EquipmentStatType)equipmentStatInfo.type;
            float resultval = equipmentStatInfo.value;
            if (_processInfo.IsDataExist() == true)
            {

                List<fcDataInfoEquipmentStat> equipmentstats = null;
                if (fcSingleton<fcDataManager>.Instance.GetEquipmentStatGroupData(_equipmentData._statGroupKey, ref equipmentstats) == true)
                {
                    foreach (fcDataInfoEquipmentStat i in equipmentstats)
                    {
                        if (i == null)
                            continue;
                        if (i._groupNum != 1)
                            continue;
                        if (i._equipmentStatType == type && findmainStat == true)
                        {
                            resultval += _processInfo.GetAddStatValue(type);
                            find = true;
                            break;
                        }
                    }
                }
            }
            statusCon.SetData(equipmentStatInfo, resultval, addStat);
        }
        return find;
    }
    /// <summary>
    /// For base stats, the shown value is taken from _stat_info_origin at the same index plus the
    /// enhance bonus, and every index after 0 has its bonus scaled by
    /// _equipment_Enhance_SubStatMulti. For example, origin 50, bonus 20 and a multiplier of 0.5
    /// give 60 at index 1, while index 0 would give 70. This assumes _processInfo is an
    /// UpGradeProcess and that _stat_info_origin is at least as long as _stat_info.
    /// </summary>
    bool _MakeStatItemResourceUpGrade(EquipmentStatInfo equipmentStatInfo, GameObject statItemsource, bool findmainStat, int index, bool addStat)
    {
        bool find = false;
        if (equipmentStatInfo.value != 0f)
        {
            GameObject gamObj = null;
            fcUIUtil.CreateUIInstanceObject(out gamObj, statItemsource);
            _gridLayoutGroup_stat.AddScrollItem(gamObj);
            Component fcUIEquipmentUpgradeStatusItem = gamObj.GetComponent<fcUI_EquipmentUpgradeStatusItem>();

            fcUI_EquipmentUpgradeStatusItem statusCon = fcUIEquipmentUpgradeStatusItem as fcUI_EquipmentUpgradeStatusItem;

            EquipmentStatType type = (EquipmentStatType)equipmentStatInfo.type;
            float resultval = equipmentStatInfo.value;
            if (findmainStat == true)
            {
                resultval = (_processInfo as UpGradeProcess)._info._stat_info_origin[index].value;
                float advanceStat = _processInfo.GetAddStatValue(type);
                if (index != 0)
                {
                    float subMulti = fcSingleton<fcDataManager>.Instance._other_data._equipment_Enhance_SubStatMulti;
                    advanceStat *= subMulti;
                }
                resultval += advanceStat;
                find = true;
            }
            else
            {
                resultval = 0f;
                // 부수스텟은 승급의 수치가 적용되지 않기에 변화없는수치만 보이도록 처리.
            }
            statusCon.SetData(equipmentStatInfo, resultval, addStat);
        }
        return find;
    }

    /// <summary>
    /// Rebuilds the whole popup from the current process. SetData runs first, so the table rows
    /// follow the equipment's current level and grade. Then it redraws the item card, the stat
    /// rows, the name, the cost, the material rows and the buttons.
    /// </summary>
    public void UpdateInfo()
    {
        if (_processInfo == null)
            return;

        _processInfo.SetData(_equipmentInfo, _equipmentData);

        if (_currentEquipmentItem != null)
        {
            _currentEquipmentItem.SetData_Equipment(_equipmentInfo, false);
            _currentEquipmentItem.SetEffect();
        }

        if (_gridLayoutGroup_stat != null)
        {
            _gridLayoutGroup_stat.ReleaseScrollItem();
            GameObject statItemsource = fcResourceManager.LoadPrefab("UX_ItemUpgradeStatusItem", fcE_Preload_Type.None, true);
            if (_processInfo is LevelUpProcess)
            {
                // Starts true so that only the first base stat that matches group 1 shows the
                // level-up increase; the remaining base stats show their current values.
                bool find = true;

                foreach (EquipmentStatInfo i in _equipmentInfo._stat_info)
                {
                    if (_MakeStatItemResourceLevelUp(i, statItemsource, find, false) == true)
                    {
                        find = false;
                    }
                }

                foreach (EquipmentStatInfo i in _equipmentInfo._addstat_info)
                {
                    _MakeStatItemResourceLevelUp(i, statItemsource, false, true);
                }
            }
            else if (_processInfo is UpGradeProcess)
            {
                // index counts every entry of _stat_info, including zero-value entries that get no
                // row, so it stays aligned with _stat_info_origin.
                int index = 0;
                foreach (EquipmentStatInfo i in _equipmentInfo._stat_info)
                {
                    _MakeStatItemResourceUpGrade(i, statItemsource, true, index, false);
                    index++;
                }

                foreach (EquipmentStatInfo i in _equipmentInfo._addstat_info)
                {
                    _MakeStatItemResourceUpGrade(i, statItemsource, false, 0, true);
                }
                // Appends a notice row when the next grade has added-stat data.
                _checkAddStat(_equipmentInfo);
            }
            _gridLayoutGroup_stat.StartCoroutine("UpdateChildrenPosition");


        }


        if (_txtItemName)
            _txtItemName.text = _equipmentData._name;

        if (_txtUpgradeCost)
        {
            _processInfo.SetCostText(_txtUpgradeCost);
        }


        if (_btn_upgrade_Confirm)
            _btn_upgrade_Confirm.interactable = _processInfo.IsDataExist();
        if (_gridLayoutGroup != null)
        {
            // 재료 리스트

            if (_lstSourceItem.Count != 0)
            {
                _gridLayoutGroup.ReleaseScrollItem();
                _lstSourceItem.Clear();

            }

            // When there is no next row, the material list stays empty and its label is hidden.
            if (_processInfo.IsDataExist() == true)
            {
                GameObject source = fcResourceManager.LoadPrefab("UI_RewardCommonItem", fcE_Preload_Type.None, true);
                int index = 0;
                foreach (fcDataInfoEquipmentUpGradeSourceInfo i in _processInfo.GetSourceInfos())
                {

                    fcDataInfoItem itemdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(i._itemKey, fcE_DATAINFO_TYPE.Item);
                    // A material with no item data stops the loop, so the rows after it are not
                    // shown.
                    if (itemdata == null)
                        break;

                    GameObject created = null;
                    fcUIUtil.CreateUIInstanceObject(out created, source);
                    _gridLayoutGroup.AddScrollItem(created);
                    fcUI_RewardCommonItem itemcon = created.GetComponent<fcUI_RewardCommonItem>();
                    ItemInfo haveItemData = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(i._itemKey);

                    itemcon.SetData_Material(itemdata, haveItemData == null ? 0 : (int)haveItemData._value, i._itemValue);
                    itemcon.amountTextColor = _IsEnoughItemAmount(i._itemKey, i._itemValue) == true ? _defaultMaterialAmountColor : Color.red;
                    itemcon.AttachToolTip();
                    itemcon.SetPosTooltipPos(_rtTooltipAnchor.anchoredPosition);
                    // A per-iteration copy, so each row's callback receives its own index.
                    int indexval = index;
                    itemcon._MainBtnCallBack(_materialDragInfosCallBack, indexval);
                    _lstSourceItem.Add(itemcon);

                    index++;
                }
                _txtMaterial.gameObject.SetActive(true);
                _gridLayoutGroup.StartCoroutine("UpdateChildrenPosition");
            }
            else
            {
                _txtMaterial.gameObject.SetActive(false);
                _gridLayoutGroup.StartCoroutine("UpdateChildrenPosition");
            }

        }

        // Applied last, so at the maximum the close button replaces the upgrade button whatever
        // state the steps above set.
        bool maxvalue = _processInfo.IsMaxValue();

        _btn_upgrade_Confirm.gameObject.SetActive(!maxvalue);
        _btn_upgrade_Confirm.interactable = !maxvalue;
        _btn_Confirm.gameObject.SetActive(maxvalue);
        _btn_Confirm.interactable = maxvalue;
    }

    private void _checkAddStat(EquipmentInfo info)
    {
        // Looks up added-stat data for the grade after the current one; no entries means no notice
        // row.
        List<fcDataInfoEquipmentAddStat> newaddstats = fcSingleton<fcDataManager>.Instance.GetEquipmentAddStatDatas(_equipmentData._equipmentType, _equipmentData._itemRarity, _equipmentInfo.grade + 1);

        if (newaddstats != null && newaddstats.Count > 0)
        {
            GameObject statItemsource = fcResourceManager.LoadPrefab("UX_ItemUpgradeAddStatNotice", fcE_Preload_Type.None, true);

            GameObject gamObj = null;
            fcUIUtil.CreateUIInstanceObject(out gamObj, statItemsource);
            _gridLayoutGroup_stat.AddScrollItem(gamObj);

            Text noticeText = gamObj.GetComponent<Text>();
            if (noticeText != null)
            {
                noticeText.text = fcSingleton<fcGameText>.Instance.GetText("UI_Equipment_Upgrade_AddStatNotice");
            }
        }

    }
    /// <summary>
    /// Marks the tapped material row as active and all others as inactive, skipping rows that are
    /// inactive in the hierarchy.
    /// </summary>
    void _materialDragInfosCallBack(int index)
    {
        for (int i = 0; i < _lstSourceItem.Count; ++i)
        {
            if (_lstSourceItem[i].gameObject.activeInHierarchy == false)
                continue;

            _lstSourceItem[i].Notify_Active(index == i);
        }
    }

    /// <summary>
    /// Every check must pass in order: a process is set, a next row exists, the mode is not maxed,
    /// the mode can run, and every material is held in full. Gold is checked last. Level-up sends
    /// its request at once, while advancement first asks for confirmation in a message box.
    /// </summary>
    void _OnHandleClickedUpgrade()
    {

        if (_processInfo == null)
            return;

        // 필요한 데이터정보가 없는 경우
        if (_processInfo.IsDataExist() == false)
            return;

        // 더이상 레벨업이 되지 않는 경우
        if (_processInfo.IsMaxValue() == true)
            return;

        if (_processInfo.CanExecute() == false)
            return;

        if (_IsCheckedSourceItemList() == false)
            return;

        if (_resultEffect != null)
        {
            fcUIUtil.DestroyObject(_resultEffect.gameObject);
        }

        if (fcPaymentConfirm.CheckGold(_processInfo.GetCost()) == true)
        {
            if (_processInfo is LevelUpProcess)
            {
                fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.LevelUpEquipmentReq(_equipmentInfo.serial_no);
            }
            else
            {
                fcGameText.SetText("UI_Euqipment_Upgrade_Confirm");
                fcGameText.Replace("{name}", _equipmentData._name);
                fcSingleton<fcUIManager>.Instance.ShowMessageBox
                    (
                        fcGameText.p_temp_text,
                        fcE_MESSAGEBOX_TYPE.OKCANCEL,
                        _ConfirmUpgrade
                    );
            }
        }
    }
    /// <summary>
    /// Shows a message for the first material that is missing or short, with the shortfall filled
    /// in: needing 5 and holding 2 shows 3. It also returns false when the list is empty, so a step
    /// without materials cannot run.
    /// </summary>
    private bool _IsCheckedSourceItemList()
    {
        foreach (fcDataInfoEquipmentUpGradeSourceInfo i in _processInfo.GetSourceInfos())
        {
            fcDataInfoItem itemdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoItem>(i._itemKey, fcE_DATAINFO_TYPE.Item);
            if (i == null)
                return false;

            ItemInfo haveItemData = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(i._itemKey);

            if (haveItemData == null || haveItemData._value < i._itemValue)
            {
                fcGameText.SetText("UI_Equipment_Enhance_NotEnoughSource");
                fcGameText.Replace("{name}", itemdata._name);
                if (haveItemData != null)
                    fcGameText.Replace("{value}", (i._itemValue - haveItemData._value).ToString());
                else
                    fcGameText.Replace("{value}", i._itemValue.ToString());
                fcSingleton<fcUIManager>.Instance.ShowMessageBox
                   (
                       fcGameText.p_temp_text,
                       fcE_MESSAGEBOX_TYPE.OK
                   );
                return false;
            }
        }
        return _processInfo.GetSourceInfos().Count > 0;
    }

    /// <summary>
    /// An item the player does not hold at all counts as not enough, even when the required value
    /// is 0.
    /// </summary>
    private bool _IsEnoughItemAmount(int itemKey, int value)
    {
        ItemInfo itemInfo = fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey(itemKey);
        if (itemInfo == null)
            return false;

        return itemInfo._value < value ? false : true;
    }
    #region Message CallBack;
    /// <summary>
    /// Only OK sends the enhance request; any other answer leaves everything unchanged.
    /// </summary>
    private void _ConfirmUpgrade(fcE_MESSAGEBOX_CONFIRM_TYPE result)
    {
        if (result == fcE_MESSAGEBOX_CONFIRM_TYPE.OK)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.EnhanceEquipmentReq(_equipmentInfo.serial_no);
        }
    }
    #endregion

    /// <summary>
    /// Does nothing while no process is set, for example after the popup was closed.
    /// </summary>
    public void SetUpgradeEquipment()
    {
        // 그냥 업데이트 만 한다.
        UpdateInfo();
    }

}
