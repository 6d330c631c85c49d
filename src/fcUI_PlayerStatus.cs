/*
 * Drives the player status bar. It shows gold, carat, stamina and mileage counters and counts them
 * up or down frame by frame when values change. It also launches pooled flying currency effects
 * and floating text toasts. Toasts come from two pools of StatusToastDataGroup objects, each
 * holding StatusToastData rows built from prefabs; a group is reused once its root object is
 * inactive, and its rise tween hides it when finished. Counter state lives in the serialized
 * WealthData array indexed by WealthType, with one coroutine slot per entry. Awake publishes the
 * single instance through the static property and OnDestroy clears it, while OnEnable refreshes
 * every counter and starts a stamina countdown that polls every half second.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUI_PlayerStatus : fcMono
{
    #region Class
    /// <summary>
    /// Per-currency widgets and counter state, indexed by WealthType. _currentValue is the number
    /// on screen, _endValue is the target the count animation clamps to, and _activeValue is the
    /// amount still to count, positive for gains and negative for losses.
    /// </summary>
    [Serializable] public class WealthData
    {
        public GameObject _obj;
        public Text _txt;
        public Image _imgIcon;
        public RectTransform _rtImgIcon;
        public fcUIButton _btn;
        public fcUI_ClickAction_Wave _actionIcon;
        public fcUI_ClickAction_Wave _actionValue;
        public long _activeValue;
        public long _currentValue;
        public long _endValue;
        /// <summary>
        /// UpdateWealth plays the second-stage reward sound only while this is false.
        /// </summary>
        public bool _playSound;
    }

    /// <summary>
    /// One floating toast: a root object with a position tween that rises 20 units and then hides
    /// the group, an optional effect, and a stack of text rows. Simple toasts use one row; hero
    /// card toasts use four rows plus an effect.
    /// </summary>
    public class StatusToastDataGroup
    {
        public GameObject _go;
        public RectTransform _rt;
        public fcTweenUIPosition _tweenPos;
        public fcEffectObject _effectObj;
        public List<StatusToastData> _lstStatusToast = new List<StatusToastData>();

        /// <summary>
        /// Call once after the fields are assigned. The end callback deactivates the group when the
        /// rise finishes, and that is what lets the pools pick the group again; each row then hooks
        /// its own tweens.
        /// </summary>
        public void Init()
        {
            if (_tweenPos)
            {
                _tweenPos.AddEndEventCallback(() =>
                {
                    SetActive(false);
                }, true);
            }

            for (int i = 0; i < _lstStatusToast.Count; i++)
            {
                _lstStatusToast[i].Init();
            }
        }

        /// <summary>
        /// Stores the extra delay step on every row. It has to come before ShowText, because
        /// SetPosition and the row animations read it. For example, delayTimeCount 2 raises every
        /// row by two row heights and adds 0.3 s to each row's scale delay.
        /// </summary>
        public void SetAnimationDelay(int delayTimeCount)
        {
            for (int i = 0; i < _lstStatusToast.Count; i++)
            {
                _lstStatusToast[i].SetScaleDelayTime(delayTimeCount);
            }
        }

        /// <summary>
        /// Default-size overload; _baseFontSizeStatusToast is the outer class's static value of 30.
        /// </summary>
        public void ShowText(string txt, Vector3 pos, TextAnchor txtAnchor = TextAnchor.MiddleLeft)
        {
            ShowText(txt, _baseFontSizeStatusToast, pos, txtAnchor);
        }

        /// <summary>
        /// Single-line toast at a world position. The group is activated first, then placed, and
        /// only the first row is animated.
        /// </summary>
        public void ShowText(string txt, int fontSize, Vector3 pos, TextAnchor txtAnchor = TextAnchor.MiddleLeft)
        {
            SetActive(true);
            SetPosition(pos, fontSize);
            _PlayAnimation(txt, fontSize, txtAnchor);
        }

        public void ShowText(string[] txt, GameObject go, Vector3 addPos, TextAnchor txtAnchor = TextAnchor.MiddleLeft)
        {
            ShowText(txt, _baseFontSizeStatusToast, go, addPos, txtAnchor);
        }

        /// <summary>
        /// Multi-line toast placed relative to another UI object and offset by addPos. Each string
        /// fills one row, and rows with no string are hidden.
        /// </summary>
        public void ShowText(string[] txt, int fontSize, GameObject go, Vector3 addPos, TextAnchor txtAnchor = TextAnchor.MiddleLeft)
        {
            SetActive(true);
            SetPosition(go, addPos, fontSize);
            _PlayAnimation(txt, fontSize, txtAnchor);
        }

        /// <summary>
        /// Places the group at a world position and aims the rise tween 20 units above the
        /// resulting anchored position. A font size of exactly 20 squashes the effect to three
        /// quarters of its height; any other size uses full scale. Each row then gets its stacked
        /// start height for this font size.
        /// </summary>
        private void SetPosition(Vector3 pos, int fontSize)
        {
            _rt.position = pos;
            _tweenPos._targetValue = _rt.anchoredPosition3D + Vector3.up * 20;
            if (_effectObj != null)
            {
                if (fontSize == 20)
                {
                    _effectObj.transform.localScale = new Vector3(1f, 0.75f, 1f);
                }
                else
                {
                    _effectObj.transform.localScale = Vector3.one;
                }
            }

            for (int i = 0; i < _lstStatusToast.Count; i++)
            {
                _lstStatusToast[i].SetAnimationStartPosition(i, fontSize);
            }
        }

        /// <summary>
        /// Copies the target's world position, then shifts by addPos in anchored space. With a null
        /// target the group keeps its previous position and tween target, and only the effect scale
        /// and the row heights are updated.
        /// </summary>
        private void SetPosition(GameObject goTarget, Vector3 addPos, int fontSize)
        {
            if (goTarget != null)
            {
                RectTransform rt = goTarget.GetComponent<RectTransform>();
                _rt.position = rt.position;
                _rt.anchoredPosition3D = _rt.anchoredPosition3D + addPos;
                _tweenPos._targetValue = _rt.anchoredPosition3D + Vector3.up * 20;
            }

            if (_effectObj != null)
            {
                if (fontSize == 20)
                {
                    _effectObj.transform.localScale = new Vector3(1f, 0.75f, 1f);
                }
                else
                {
                    _effectObj.transform.localScale = Vector3.one;
                }
            }

            for (int i = 0; i < _lstStatusToast.Count; i++)
            {
                _lstStatusToast[i].SetAnimationStartPosition(i, fontSize);
            }
        }

        /// <summary>
        /// Puts txt on the first row only, and the other rows keep whatever state they had. Then it
        /// pulls the group back on screen if an active row would spill past the edge. Finally it
        /// times the rise so that it starts after the last row's scale-in and lasts through its
        /// fade.
        /// </summary>
        private void _PlayAnimation(string txt, int fontSize, TextAnchor txtAnchor)
        {
            if (_lstStatusToast.Count > 0)
            {
                _lstStatusToast[0].ShowText(txt, fontSize, 0, txtAnchor);
            }

            // over_index is the active row that sticks out furthest, or -1 when every row fits.
            int over_index = CheckTextOverScrren(_lstStatusToast);
            if (over_index > -1)
            {
                // The code treats anchored x as an offset from the centre, so the limit is half
                // the screen. For example, a screen 1000 wide gives 500; with x = 400 and a row
                // 300 wide, addPosX = 150 + 400 + 5 - 500 = 55. The group moves 55 left to x =
                // 345, and its right edge ends 5 units inside the limit.
                float screen_width = Screen.width * 0.5f;
                float addPosX = 0;
                if (_rt.anchoredPosition.x > 0)
                {
                    addPosX = ((_lstStatusToast[over_index]._txt.preferredWidth * 0.5f) + _rt.anchoredPosition.x + 5) - screen_width;
                }
                else if (_rt.anchoredPosition.x < 0)
                {
                    // Mirror case for the left side: addPosX comes out negative, so moving by
                    // Vector2.left times it shifts the group right. At x exactly 0 addPosX stays 0
                    // and nothing moves.
                    addPosX = (-(_lstStatusToast[over_index]._txt.preferredWidth * 0.5f)) + _rt.anchoredPosition.x - 5 + screen_width;
                }
                // Assigning from a Vector2 resets z to 0. The tween target is recomputed so the
                // rise starts from the corrected spot.
                _rt.anchoredPosition3D = _rt.anchoredPosition + Vector2.left * addPosX;
                _tweenPos._targetValue = _rt.anchoredPosition3D + Vector3.up * 20;
            }

            if (_tweenPos)
            {
                // Timing reads the last row in the list. For example, a scale tween with delay 0.3
                // and duration 0.2 makes the rise wait 0.5 s, and a fade with delay 1 and duration
                // 0.5 makes it last 2.5 s. With no rows it starts at once and lasts 2 s.
                var endToast = _lstStatusToast.Count == 0 ? null : _lstStatusToast[_lstStatusToast.Count - 1];
                _tweenPos.delay = endToast == null ? 0 : endToast._tweenScale.delay + endToast._tweenScale.duration;
                _tweenPos.duration = endToast == null ? 2 : (endToast._tweenFade.delay * 2) + endToast._tweenFade.duration;

                _tweenPos.PlayAnimation();
            }
        }

        /// <summary>
        /// Row i is shown only when txt has an entry at i, so a two-line array on a four-row group
        /// hides rows 2 and 3. Each shown row gets its own index, which spaces the scale-ins 0.1 s
        /// apart. The on-screen correction and the rise timing then work as in the single-line
        /// version.
        /// </summary>
        private void _PlayAnimation(string[] txt, int fontSize, TextAnchor txtAnchor)
        {
            for (int i = 0; i < _lstStatusToast.Count; i++)
            {
                _lstStatusToast[i].SetActive(txt.Length > i);
                if (_lstStatusToast[i].IsActive() == true)
                {
                    _lstStatusToast[i].ShowText(txt[i], fontSize, i, txtAnchor);
                }
            }

            int over_index = CheckTextOverScrren(_lstStatusToast);
            if (over_index > -1)
            {
                float screen_width = Screen.width * 0.5f;
                float addPosX = 0;
                if (_rt.anchoredPosition.x > 0)
                {
                    addPosX = ((_lstStatusToast[over_index]._txt.preferredWidth * 0.5f) + _rt.anchoredPosition.x + 5) - screen_width;
                }
                else if (_rt.anchoredPosition.x < 0)
                {
                    addPosX = (-(_lstStatusToast[over_index]._txt.preferredWidth * 0.5f)) + _rt.anchoredPosition.x - 5 + screen_width;
                }
                _rt.anchoredPosition3D = _rt.anchoredPosition + Vector2.left * addPosX;
                _tweenPos._targetValue = _rt.anchoredPosition3D + Vector3.up * 20;
            }

            if (_tweenPos)
            {
                var endToast = _lstStatusToast.Count == 0 ? null : _lstStatusToast[_lstStatusToast.Count - 1];
                _tweenPos.delay = endToast == null ? 0 : endToast._tweenScale.delay + endToast._tweenScale.duration;
                _tweenPos.duration = endToast == null ? 2 : (endToast._tweenFade.delay * 2) + endToast._tweenFade.duration;

                _tweenPos.PlayAnimation();
            }
        }

        /// <summary>
        /// Scans the active rows and returns the one whose |anchored x| plus half its preferred
        /// width exceeds half the screen width by the most. On a tie the earlier row is kept,
        /// because the comparison is strict. Returns -1 when no row exceeds the limit.
        /// </summary>
        private int CheckTextOverScrren(List<StatusToastData> lstToast)
        {
            float screen_width = Screen.width * 0.5f;

            int over_index = -1;
            float max_over_value = 0;
            for (int i = 0; i < lstToast.Count; i++)
            {
                if (lstToast[i].IsActive() == true)
                {
                    if (screen_width < Mathf.Abs(_rt.anchoredPosition.x) + (lstToast[i]._txt.preferredWidth * 0.5f))
                    {
                        if (max_over_value < Mathf.Abs(_rt.anchoredPosition.x) + (lstToast[i]._txt.preferredWidth * 0.5f))
                        {
                            max_over_value = Mathf.Abs(_rt.anchoredPosition.x) + (lstToast[i]._txt.preferredWidth * 0.5f);
                            over_index = i;
                        }
                    }
                }
            }
            return over_index;
        }

        /// <summary>
        /// Shows or hides the root and the effect together. A hidden root is what marks the group
        /// as free for the pools.
        /// </summary>
        public void SetActive(bool active)
        {
            fcUIUtil.SetActive(_go, active);
            fcUIUtil.SetActive(_effectObj, active);
        }

        /// <summary>
        /// Reads the root's own active flag, not its hierarchy state; a missing root counts as
        /// inactive.
        /// </summary>
        public bool IsActive()
        {
            if (_go)
                return _go.activeSelf;
            return false;
        }
    }

    /// <summary>
    /// One text row of a toast. It scales in after a staggered delay, becomes visible the moment
    /// the scale starts, and fades once the scale finishes.
    /// </summary>
    public class StatusToastData
    {
        public GameObject _go;
        public RectTransform _rt;
        public fcTweenCanvasGroupFade _tweenFade;
        public fcTweenScale _tweenScale;
        public Text _txt;

        /// <summary>
        /// Number of extra 0.15 s delay steps, which also adds the same number of row heights to
        /// the vertical start position.
        /// </summary>
        private int _delayTimeCount = 0;
        private const float _delaytimeValue = 0.15f;

        /// <summary>
        /// Wires the two-stage sequence: the start of the scale tween makes the row opaque, and its
        /// end starts the fade. Without this call a row that has a fade would stay at alpha 0 after
        /// ShowText.
        /// </summary>
        public void Init()
        {
            if (_tweenScale)
            {
                _tweenScale.AddStartEventCallback(FirstStartAnimation, true);
                _tweenScale.AddEndEventCallback(_NextAnimation, true);
            }
        }

        /// <summary>
        /// Stacks rows upward from the group origin with 2 units of spacing and resets x to 0. At
        /// font 30, row 1 sits at y 32, and a delay count of 1 adds another 32.
        /// </summary>
        public void SetAnimationStartPosition(int index, int fontSize)
        {
            _rt.anchoredPosition3D = (Vector3.up * ((index + _delayTimeCount) * (fontSize + 2)));
        }

        /// <summary>
        /// Only stored here; it takes effect at the next SetAnimationStartPosition and ShowText.
        /// </summary>
        public void SetScaleDelayTime(int delayTimeCount)
        {
            _delayTimeCount = delayTimeCount;
        }

        public void ShowText(string txt, int index, TextAnchor txtAnchor)
        {
            ShowText(txt, _baseFontSizeStatusToast, index, txtAnchor);
        }

        public void ShowText(string txt, int fontSize, int index, TextAnchor txtAnchor)
        {
            _PlayAnimation(txt, fontSize, index, txtAnchor);
        }

        /// <summary>
        /// Sets the text, size and alignment, then holds the row at alpha 0 until its scale tween
        /// fires the start callback. Finally it restarts the scale tween with a staggered delay.
        /// For example, index 2 with delay count 1 gives 0.2 + 0.15 = 0.35 s.
        /// </summary>
        private void _PlayAnimation(string txt, int fontSize, int index, TextAnchor txtAnchor)
        {
            if (_txt)
            {
                _txt.text = txt;
                _txt.fontSize = fontSize;
                _txt.alignment = txtAnchor;
            }

            if (_tweenFade)
            {
                _tweenFade._target.alpha = 0;
            }

            if (_tweenScale)
            {
                _tweenScale.Reset();
                _tweenScale.delay = (index * 0.1f) + (_delaytimeValue * _delayTimeCount);
                _tweenScale.PlayAnimation();
            }
        }

        /// <summary>
        /// Runs when the scale tween starts, so the row appears as it begins to grow and stays
        /// hidden during the delay.
        /// </summary>
        private void FirstStartAnimation()
        {
            if (_tweenFade)
            {
                _tweenFade._target.alpha = 1;
            }
        }

        /// <summary>
        /// Runs when the scale tween ends and starts the fade; the group's rise duration is sized
        /// to cover this fade.
        /// </summary>
        private void _NextAnimation()
        {
            if (_tweenFade != null)
            {
                _tweenFade.PlayAnimation();
            }
        }

        public void SetActive(bool active)
        {
            fcUIUtil.SetActive(_go, active);
        }

        public bool IsActive()
        {
            if (_go)
                return _go.activeSelf;
            return false;
        }

        /// <summary>
        /// Drops the references only; the GameObject itself is not destroyed here.
        /// </summary>
        public void Destroy()
        {
            _go = null;
            _rt = null;
            _tweenFade = null;
            _tweenScale = null;
            _txt = null;
        }
    }
    #endregion

    /// <summary>
    /// Level and experience panel. RefreshUI, UpdateExp, UpdateCostumeExp and the experience effect
    /// target all go through it.
    /// </summary>
    [SerializeField] private fcUI_PlayerInfo _goPlayerInfo = null;

    //채팅창 관련 
    [SerializeField] private GameObject _goChatting = null;

    /// <summary>
    /// Herald message line; cleared in Awake and set by ShowSimpleMessage.
    /// </summary>
    [SerializeField] private Text _txtHeraldMessage = null;

    /// <summary>
    /// Countdown shown while normal stamina is below the level cap; the stamina coroutine toggles
    /// it.
    /// </summary>
    [SerializeField] private GameObject _goStaminaCoolTime = null;
    [SerializeField] private Text _txtStaminaCoolTime = null;

    [SerializeField] private fcUIButton _btnChatting = null;
    [SerializeField] private fcUIButton _btnOption = null;
    [SerializeField] private fcUIButton _btn_plug = null;

    [SerializeField] private fcUIButton _btn_playerInfo = null;

    /// <summary>
    /// Main status canvas group. Its alpha also works as the visibility test: flying effects and
    /// blink effects run only while it is exactly 1, which SetMainActive sets.
    /// </summary>
    [SerializeField] private CanvasGroup _canvasGroupMain = null;

    /// <summary>
    /// Parent of every toast group, so toasts are laid out in its anchored space.
    /// </summary>
    [SerializeField] private GameObject _goAnimationAnchor = null;
    private RectTransform _rtAnimationAnchor = null;
    [SerializeField] private GameObject _goTooltipAnchor = null;
    /// <summary>
    /// Handle of the stamina countdown, kept so OnEnable can stop a previous run before it starts
    /// another.
    /// </summary>
    private Coroutine _coUpdateStamina = null;

    #region Enum
    /// <summary>
    /// The values also index _lstWealth and _colstWealth, so their order matters. The default
    /// arrays hold four slots, Gold through Mileage. Indexes past the array length are skipped by
    /// the length checks in SetWealth, UpdateWealth and PlaySoundByWealthType.
    /// </summary>
    public enum WealthType
    {
        Gold = 0,
        Carat,
        Stamina,
        Mileage,
        Exp,
        CostumeExp,
        Count
    }
    #endregion

    [SerializeField]
    private WealthData[] _lstWealth = new WealthData[4];
    /// <summary>
    /// One running count coroutine per wealth slot, so a new change for the same type stops the
    /// previous count.
    /// </summary>
    private Coroutine[] _colstWealth = new Coroutine[4];
    /// <summary>
    /// Pool of flying currency effects; an entry is reused when its own object is inactive, and
    /// OnDestroy destroys them all.
    /// </summary>
    private List<fcUI_PlayerStatusEffect> _lstEffect = new List<fcUI_PlayerStatusEffect>();
    /// <summary>
    /// Pool of one-row toast groups used by ShowSimpleTextAnimation.
    /// </summary>
    private List<StatusToastDataGroup> _lstSimpleToastStatus = new List<StatusToastDataGroup>();
    /// <summary>
    /// Pool of four-row hero card toast groups, addressed by index.
    /// </summary>
    private List<StatusToastDataGroup> _lstAddCardStatus = new List<StatusToastDataGroup>();

    /// <summary>
    /// Default toast font size; it is static so the nested toast classes can read it.
    /// </summary>
    private static int _baseFontSizeStatusToast = 30;
    /// <summary>
    /// Which of gold or mileage occupies the shared slot. It starts as Gold, so a first
    /// ShowWealth(Gold) call does nothing.
    /// </summary>
    private WealthType _currentShowtype = WealthType.Gold;

    public static fcUI_PlayerStatus instance { get { return _instance; } }
    public fcUI_PlayerInfo goPlayerInfo { get { return _goPlayerInfo; } }
    public CanvasGroup canvasGroupMain { get { return _canvasGroupMain; } }

    private static fcUI_PlayerStatus _instance;

    /// <summary>
    /// Publishes the singleton and wires the buttons. The chat block is hidden in the battle scene.
    /// </summary>
    private void Awake()
    {
        _instance = this;

        if (_btnChatting)
        {
            _btnChatting.onClick.AddListener(OnHandle_OpenChatWindow);
        }

        if (_btnOption)
        {
            _btnOption.onClick.AddListener(OnHandle_OpenOptionUI);
        }

        if (_btn_plug)
        {
            _btn_plug.onClick.AddListener(() =>
            {
                GLink.sharedInstance().executeHome();
            });
        }

        if (_btn_playerInfo)
        {
            _btn_playerInfo.onPressDown.AddListener(_OnHandle_PlayerLevelInfoShowTooltip);
            _btn_playerInfo.onPressUp.AddListener(_OnHandle_PlayerLevelInfoCloseTooltip);
        }

        if (_txtHeraldMessage)
        {
            _txtHeraldMessage.text = string.Empty;
        }

        if (_goChatting && fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene)
        {
            fcUIUtil.SetActive(_goChatting, false);
        }

        // Purchase handlers are bound by array index: entries 0 to 3 get the gold, carat, stamina
        // and mileage handlers, so the serialized entries must follow the WealthType order. Any
        // further entries get no listener.
        for (int wealthIndex = 0; wealthIndex < _lstWealth.Length; wealthIndex++)
        {
            if (_lstWealth[wealthIndex]._btn != null)
            {
                switch ((WealthType)wealthIndex)
                {
                    case WealthType.Gold:
                        _lstWealth[wealthIndex]._btn.onClick.AddListener(OnHandle_PurchaseGold);
                        break;
                    case WealthType.Carat:
                        _lstWealth[wealthIndex]._btn.onClick.AddListener(OnHandle_PurchaseCarat);
                        break;
                    case WealthType.Stamina:
                        _lstWealth[wealthIndex]._btn.onClick.AddListener(OnHandle_PurchaseStamina);
                        break;
                    case WealthType.Mileage:
                        _lstWealth[wealthIndex]._btn.onClick.AddListener(OnHandle_PurchaseMileage);
                        break;
                }
            }
        }

        if (_goAnimationAnchor)
            _rtAnimationAnchor = _goAnimationAnchor.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Builds a one-row toast group and adds it to the simple pool. If the prefab fails to load,
    /// nothing is added and null is returned, and the callers then show nothing.
    /// </summary>
    private StatusToastDataGroup CreateAddSimpleToastStatus()
    {
        StatusToastDataGroup data = CreateSimpleToastGroup();
        if (data != null)
        {
            _lstSimpleToastStatus.Add(data);
        }
        return data;
    }

    /// <summary>
    /// Adds a four-row group to the card pool; the pool does not grow if the prefab fails to load.
    /// </summary>
    private void CreateAddCardStatusDataByDicIndex()
    {
        StatusToastDataGroup data = CreateAddCardStatusDataGroup();
        if (data != null)
        {
            _lstAddCardStatus.Add(data);
        }
    }

    /// <summary>
    /// Each enable resets every counter to current data and restarts the countdown. Stopping the
    /// old handle first keeps only one countdown running.
    /// </summary>
    private void OnEnable()
    {
        RefreshUI();
        if (_coUpdateStamina != null)
            StopCoroutine(_coUpdateStamina);
        _coUpdateStamina = StartCoroutine(UpdateStaminaTime_Co());
    }

    /// <summary>
    /// Hides every pooled flying effect, which also frees each one for reuse by GetEffeect.
    /// </summary>
    private void OnDisable()
    {
        for (int i = 0; i < _lstEffect.Count; i++)
        {
            fcUIUtil.SetActive(_lstEffect[i], false);
        }
    }

    /// <summary>
    /// Clears the singleton and destroys the pooled effects. The card toast list is cleared without
    /// destroying its objects, and the simple toast list is left as it is.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;

        for (int i = 0; i < _lstEffect.Count; i++)
        {
            if (_lstEffect[i])
                fcUIUtil.DestroyObject(_lstEffect[i].gameObject);
        }
        _lstEffect.Clear();

        _lstAddCardStatus.Clear();
    }

    /// <summary>
    /// Instantiates the group prefab under the animation anchor, inactive, with one row and no
    /// effect. Init runs last so its callbacks bind to the filled fields.
    /// </summary>
    private StatusToastDataGroup CreateSimpleToastGroup()
    {
        GameObject loadObject = fcResourceManager.LoadPrefab("UI_StatusToastAnimationGroup");
        StatusToastDataGroup data = null;
        if (loadObject != null)
        {
            GameObject go = Instantiate(loadObject);

            fcUIUtil.ChangeParent(go, _goAnimationAnchor);
            go.SetActive(false);

            data = new StatusToastDataGroup();
            data._go = go;
            data._rt = go.GetComponent<RectTransform>();
            data._tweenPos = go.GetComponent<fcTweenUIPosition>();
            data._lstStatusToast.Add(CreateAddCardStatusData(go));
            data.Init();
        }

        return data;
    }

    /// <summary>
    /// Same group prefab, plus a ShowAddCardStat effect and four rows, one for each of the four
    /// strings ShowHeroAddCardStatusAnimation builds.
    /// </summary>
    private StatusToastDataGroup CreateAddCardStatusDataGroup()
    {
        GameObject loadObject = fcResourceManager.LoadPrefab("UI_StatusToastAnimationGroup");
        StatusToastDataGroup data = null;
        if (loadObject != null)
        {
            GameObject go = Instantiate(loadObject);

            fcUIUtil.ChangeParent(go, _goAnimationAnchor);
            go.SetActive(false);

            data = new StatusToastDataGroup();
            data._go = go;
            data._rt = go.GetComponent<RectTransform>();
            data._tweenPos = go.GetComponent<fcTweenUIPosition>();
            data._effectObj = CreateAddCardStatusEffect(go);
            for (int i = 0; i < 4; i++)
            {
                data._lstStatusToast.Add(CreateAddCardStatusData(go));
            }
            data.Init();
        }

        return data;
    }

    /// <summary>
    /// Builds one row under goParent from the row prefab. The tweens are read from the row root and
    /// the label from a child named Text. Returns null if the prefab does not load.
    /// </summary>
    private StatusToastData CreateAddCardStatusData(GameObject goParent)
    {
        GameObject loadObject = fcResourceManager.LoadPrefab("UI_StatusToastAnimation");
        StatusToastData data = null;
        if (loadObject != null)
        {
            GameObject go = Instantiate(loadObject);

            fcUIUtil.ChangeParent(go, goParent);

            data = new StatusToastData();
            data._go = go;
            data._rt = go.GetComponent<RectTransform>();
            data._tweenFade = go.GetComponent<fcTweenCanvasGroupFade>();
            data._tweenScale = go.GetComponent<fcTweenScale>();
            data._txt = fcUIUtil.FindComponent<Text>(go, "Text");
        }

        return data;
    }

    /// <summary>
    /// The effect starts switched off and is marked isNonLifeCycleEffect; the group's SetActive
    /// turns it on and off together with the toast.
    /// </summary>
    private fcEffectObject CreateAddCardStatusEffect(GameObject goParent)
    {
        fcEffectObject go = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.ShowAddCardStat, goParent);
        go.SetActiveOff();
        go.isNonLifeCycleEffect = true;
        go.transform.localScale = Vector3.one;
        return go;
    }

    #region Stamina
    /// <summary>
    /// Every half second, while normal stamina is below the level cap, shows the time left until
    /// the next recovery. When that time reaches zero it marks the info as loading and asks the
    /// server for fresh stamina. While isLoading stays true the whole check is skipped, so the
    /// request is not repeated on each tick. At or above the cap the countdown is hidden.
    /// </summary>
    private IEnumerator UpdateStaminaTime_Co()
    {
        TimeSpan remainTime = TimeSpan.Zero;

        while (true)
        {
            StaminaInfo stamina_info = fcSingleton<fcPlayerInfo>.Instance.GetStaminaInfo(STAMINA_TYPE.Normal);
            if(stamina_info != null && stamina_info.isLoading == false)
            {
                if (stamina_info._stamina < fcSingleton<fcPlayerInfo>.Instance.GetCurrentPlayerLevelMaxStaminabyType(STAMINA_TYPE.Normal))
                {
                    // Measured against local DateTime.Now. For example, a recovery time 90 s ahead
                    // shows 90 s formatted by GetTimeShortString, and a time in the past triggers
                    // the request.
                    remainTime = stamina_info._recovery_dateTime - System.DateTime.Now;
                    SetActiveStaminaCoolTimeText(remainTime.TotalSeconds > 0);
                    if (remainTime.TotalSeconds <= 0)
                    {
                        stamina_info.isLoading = true;
                        fcSingleton<fcNetManager>.Instance.m_packetHandler_System.Packet_GetStaminaByType((byte)STAMINA_TYPE.Normal);
                    }
                    else
                    {
                        _txtStaminaCoolTime.text = fcSingleton<fcGameText>.Instance.GetTimeShortString(remainTime);
                    }
                }
                else
                {
                    SetActiveStaminaCoolTimeText(false);
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Changes the object only when the state differs, since this runs twice a second.
    /// </summary>
    private void SetActiveStaminaCoolTimeText(bool active)
    {
        if(_goStaminaCoolTime.activeSelf != active)
            _goStaminaCoolTime.SetActive(active);
    }
    #endregion

    /// <summary>
    /// Sets every counter to its data without animation. In the battle scene, gold and carat show
    /// the values stored at battle start, so gains during the battle do not appear here. Elsewhere
    /// they show the player's current totals and preformatted strings.
    /// </summary>
    public void RefreshUI()
    {
        bool isBattle = fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene;
        uint gold = isBattle ? fcSingleton<fcBattleManager>.Instance.battleResultInfo.battleStartGold : fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
        uint carat = isBattle ? fcSingleton<fcBattleManager>.Instance.battleResultInfo.battleStartCarat : fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;

        string goldString = isBattle
                ? fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, gold)
                : fcSingleton<fcPlayerInfo>.Instance.CurrentGold_String;

        string caratString = isBattle
                ? fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, carat)
                : fcSingleton<fcPlayerInfo>.Instance.CurrentCarat_String;

        SetWealth(WealthType.Gold, gold, goldString);
        SetWealth(WealthType.Carat, carat, caratString);
        SetWealth(WealthType.Mileage, fcSingleton<fcPlayerInfo>.Instance.CurrentMileage, fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, fcSingleton<fcPlayerInfo>.Instance.CurrentMileage));
        RefreshStaminaUI();

        _goPlayerInfo.RefreshUI();
    }

    /// <summary>
    /// Shows stamina as current/max, for example 45/60, and hides the countdown. If stamina is
    /// still below the cap, the coroutine shows the countdown again on its next tick.
    /// </summary>
    public void RefreshStaminaUI()
    {
        SetWealth(WealthType.Stamina, fcSingleton<fcPlayerInfo>.Instance.CurrentStamina, string.Format("{0}/{1}", fcSingleton<fcPlayerInfo>.Instance.CurrentStamina, fcSingleton<fcPlayerInfo>.Instance.MaxStamina));

        if (_goStaminaCoolTime)
        {
            _goStaminaCoolTime.SetActive(false);
        }
    }

    public void RefreshMileage()
    {
        SetWealth(WealthType.Mileage, fcSingleton<fcPlayerInfo>.Instance.CurrentMileage, fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Big, fcSingleton<fcPlayerInfo>.Instance.CurrentMileage));
    }

    public void RefreshPlayerLevelUI()
    {
        if (_goPlayerInfo)
        {
            _goPlayerInfo.RefreshUI();
        }
    }

    /// <summary>
    /// Gold and mileage share one slot, and only one of their objects is active at a time. Any
    /// other type falls back to gold. Asking for the type already shown returns early.
    /// </summary>
    public void ShowWealth(WealthType Showtype)
    {
        if (_currentShowtype == Showtype)
        {
            return;
        }

        _currentShowtype = Showtype;
        switch (Showtype)
        {
            case WealthType.Gold:
                {
                    _lstWealth[(int)WealthType.Gold]._obj.SetActive(true);
                    _lstWealth[(int)WealthType.Mileage]._obj.SetActive(false);
                }
                break;
            case WealthType.Mileage:
                {
                    _lstWealth[(int)WealthType.Gold]._obj.SetActive(false);
                    _lstWealth[(int)WealthType.Mileage]._obj.SetActive(true);
                }
                break;
            default:
                {
                    _currentShowtype = WealthType.Gold;
                    _lstWealth[(int)WealthType.Gold]._obj.SetActive(true);
                    _lstWealth[(int)WealthType.Mileage]._obj.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the shown value and the target together, so the text is final at once; _activeValue is
    /// left as it is. Types past the array length are ignored.
    /// </summary>
    private void SetWealth(WealthType type, uint value, string value_string)
    {
        if (_lstWealth.Length > (int)type)
        {
            _lstWealth[(int)type]._currentValue = value;
            _lstWealth[(int)type]._endValue = value;
            _lstWealth[(int)type]._txt.text = value_string;
        }
    }

    /// <summary>
    /// Adds the signed value to the amount still to count, retargets the end to the player's live
    /// total and restarts that type's count. For example, with 100 shown and a +50 reward,
    /// _activeValue becomes 50 and _endValue the live total, say 150. Zero is ignored. While the
    /// object is inactive the change is only banked in _activeValue, and no coroutine starts.
    /// </summary>
    public void UpdateWealth(WealthType type, long value)
    {
        if (_lstWealth.Length > (int)type)
        {
            if (value != 0)
            {
                uint endValue = 0;
                if (_colstWealth[(int)type] != null)
                    StopCoroutine(_colstWealth[(int)type]);

                switch (type)
                {
                    case WealthType.Gold:
                        endValue = fcSingleton<fcPlayerInfo>.Instance.CurrentGold;
                        break;
                    case WealthType.Carat:
                        endValue = fcSingleton<fcPlayerInfo>.Instance.CurrentCarat;
                        break;
                    case WealthType.Stamina:
                        endValue = fcSingleton<fcPlayerInfo>.Instance.CurrentStamina;
                        break;
                    case WealthType.Mileage:
                        endValue = fcSingleton<fcPlayerInfo>.Instance.CurrentMileage;
                        break;
                }

                if (_lstWealth[(int)type]._playSound == false)
                    PlaySoundByWealthType2(type);

                _lstWealth[(int)type]._activeValue += value;
                _lstWealth[(int)type]._endValue = endValue;
                if (gameObject.activeInHierarchy == true)
                {
                    _colstWealth[(int)type] = StartCoroutine(PlayerAnimation_AddWealth(type));
                }
            }
        }
    }

    /// <summary>
    /// While the main canvas is visible, splits value across flying effects that carry their share
    /// to the counter; otherwise it skips the effects and calls UpdateWealth directly. If effects
    /// of this type are already active, only one more is sent. In the visible case a value of zero
    /// or less does nothing.
    /// </summary>
    public void ShowPlayerStatusAnimation(fcUI_PlayerStatus.WealthType type, int value, Vector3 startPos, int effectMaxCount, GameObject parent = null)
    {
        if (_canvasGroupMain.alpha == 1)
        {
            int count = IsActiveEffect(type) ? 1 : effectMaxCount;

            if (value > 0)
            {
                PlaySoundByWealthType(type);

                // For example, value 10 with effectMaxCount 3 gives three effects of 3, 3 and 4.
                // Value 3 with a max of 5 makes count 2, which gives effects of 1 and 2. Value 1
                // ends with count 1 and a single effect of 1.
                bool isAllOne = value - count <= 0;

                //효과별갯수가 1개 이상일때 만약 count가 클경우
                if (isAllOne == true && effectMaxCount > 1)
                {
                    count = Mathf.Max(value - 1, 1);
                    isAllOne = value - count <= 0;
                }

                int effectValue = isAllOne ? value : value / count;
                int remainValue = isAllOne ? 0 : value % count;

                int repeatCount = isAllOne ? 1 : count;
                for (int i = 0; i < repeatCount; i++)
                {
                    fcUI_PlayerStatusEffect go = GetEffeect(parent);
                    if (go)
                    {
                        // The last effect carries the remainder, so the parts always add up to
                        // value.
                        go.SetData(type, i == repeatCount - 1 ? effectValue + remainValue : effectValue, true, startPos);
                    }
                }
            }
        }
        else
        {
            UpdateWealth(type, value);
        }
    }

    /// <summary>
    /// Shows one line at a world position in a free simple toast. delayTimeCount raises the line
    /// and delays it in 0.15 s steps, so several toasts can be staggered.
    /// </summary>
    public void ShowSimpleTextAnimation(string txt, Vector3 pos, TextAnchor text_anchor = TextAnchor.MiddleLeft, int delayTimeCount = 0)
    {
        StatusToastDataGroup data = GetSimpleToastStatusData();
        if (data != null)
        {
            data.SetAnimationDelay(delayTimeCount);
            data.ShowText(txt, pos, text_anchor);
        }
    }

    public void ShowSimpleTextAnimation(string txt, int fontSize, Vector3 pos, TextAnchor text_anchor = TextAnchor.MiddleLeft)
    {
        StatusToastDataGroup data = GetSimpleToastStatusData();
        if (data != null)
        {
            data.SetAnimationDelay(0);
            data.ShowText(txt, fontSize, pos, text_anchor);
        }
    }

    /// <summary>
    /// Wraps the text in a one-element array so the group uses its object-relative placement;
    /// simple groups have a single row.
    /// </summary>
    public void ShowSimpleTextAnimation(string txt, GameObject go, Vector3 addPos, TextAnchor text_anchor = TextAnchor.MiddleLeft)
    {
        StatusToastDataGroup data = GetSimpleToastStatusData();
        if (data != null)
        {
            string[] m = new string[1];
            m[0] = txt;
            data.SetAnimationDelay(0);
            data.ShowText(m, go, addPos, text_anchor);
        }
    }

    public void ShowSimpleTextAnimation(string txt, int fontSize, GameObject go, Vector3 addPos, TextAnchor text_anchor = TextAnchor.MiddleLeft)
    {
        StatusToastDataGroup data = GetSimpleToastStatusData();
        if (data != null)
        {
            string[] m = new string[1];
            m[0] = txt;
            data.SetAnimationDelay(0);
            data.ShowText(m, fontSize, go, addPos, text_anchor);
        }
    }

    /// <summary>
    /// A null hero is rejected only in this overload; the sized overload reads heroInfo directly.
    /// </summary>
    public void ShowHeroAddCardStatusAnimation(HeroInfo heroInfo, GameObject go, Vector3 addPos)
    {
        if (heroInfo == null)
            return;

        ShowHeroAddCardStatusAnimation(heroInfo, go, _baseFontSizeStatusToast, addPos);
    }

    /// <summary>
    /// Works out which stats changed with the latest card. For each of the five stat types it takes
    /// the bonus at the current card count. When at least one card is held, it zeroes that bonus if
    /// the bonus at one card fewer was equal. Any value left above zero triggers a toast. For
    /// example, attack at 12 with three cards and 10 with two shows 12; if it were 12 at both,
    /// attack is skipped.
    /// </summary>
    public void ShowHeroAddCardStatusAnimation(HeroInfo heroInfo, GameObject go, int fontSize, Vector3 addPos)
    {
        fcDataInfoHero hero_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);

        float[] lstAddValues = new float[5];
        bool playAnimation = false;
        for (int statTypeIndex = lstAddValues.Length - 1; statTypeIndex >= 0; statTypeIndex--)
        {
            HERO_STAT_TYPE stattype = (HERO_STAT_TYPE)statTypeIndex;

            lstAddValues[statTypeIndex] = fcUIUtil.GetHeroAddStatbyCardNumMulti(stattype, hero_data, heroInfo.grade, heroInfo.card_cnt);
            bool isSameLevel = false;
            if (heroInfo.card_cnt > 0)
            {
                float beforeAddValue = fcUIUtil.GetHeroAddStatbyCardNumMulti(stattype, hero_data, heroInfo.grade, heroInfo.card_cnt - 1);
                isSameLevel = lstAddValues[statTypeIndex] == beforeAddValue;
                if (isSameLevel)
                {
                    lstAddValues[statTypeIndex] = 0;
                }
            }

            if (lstAddValues[statTypeIndex] > 0)
            {
                playAnimation = true;
            }
        }

        if (playAnimation)
        {
            int key = GetAddcardStatusReadyAnimationKey();

            // Strings are built from the highest stat index down, at most four of them. Each is
            // the localized name under the key UI_Stat_ plus the enum name, followed by the
            // rounded value in green rich text.
            int addStringCount = 0;
            string[] lstAddString = new string[4];
            for (int statTypeValue = lstAddValues.Length - 1; statTypeValue >= 0; statTypeValue--)
            {
                if (lstAddValues[statTypeValue] > 0)
                {
                    HERO_STAT_TYPE stattype = (HERO_STAT_TYPE)statTypeValue;
                    lstAddValues[statTypeValue] = fcUIUtil.RoundValue(lstAddValues[statTypeValue]);
                    if (lstAddString.Length > addStringCount)
                    {
                        lstAddString[addStringCount] = string.Format("{0} <color=#00FF00FF>{1}</color>", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_" + stattype.ToString()), lstAddValues[statTypeValue]);
                        addStringCount++;
                    }
                }
            }

            fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.ABILITY_PLUS, true);

            // The key is a free card group, or the newly appended one when every group was busy.
            _lstAddCardStatus[key].ShowText(lstAddString, fontSize, go, addPos, TextAnchor.MiddleLeft);
        }
    }

    /// <summary>
    /// Hides every card toast at once, which returns all of them to the pool.
    /// </summary>
    public void CloseHeroAddCardStatus()
    {
        for (int i = 0; i < _lstAddCardStatus.Count; i++)
        {
            _lstAddCardStatus[i].SetActive(false);
        }
    }

    /// <summary>
    /// Hides every simple toast at once, which returns all of them to the pool.
    /// </summary>
    public void CloseToast()
    {
        for (int i = 0; i < _lstSimpleToastStatus.Count; i++)
        {
            _lstSimpleToastStatus[i].SetActive(false);
        }
    }

    /// <summary>
    /// First-stage reward sound, played when flying effects launch. It clears _playSound, so the
    /// later count in UpdateWealth plays the second-stage sound.
    /// </summary>
    private void PlaySoundByWealthType(WealthType type)
    {
        if (_lstWealth.Length > (int)type)
        {
            _lstWealth[(int)type]._playSound = false;
        }

        switch (type)
        {
            case WealthType.Gold:
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_GOLD_1, true);
                break;
            case WealthType.Carat:
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_CARAT_1, true);
                break;
            case WealthType.Stamina:
            case WealthType.Mileage:
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_STAMINA_1, true);
                break;
            case WealthType.Exp:
            case WealthType.CostumeExp:
                fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EXP_1, true);
                break;
        }
    }

    /// <summary>
    /// Second-stage sound for the count. Count is the no-match marker, so unmapped types play
    /// nothing.
    /// </summary>
    private void PlaySoundByWealthType2(WealthType type)
    {
        fcE_SOUND_TYPE soundType = fcE_SOUND_TYPE.Count;
        switch (type)
        {
            case WealthType.Gold:
                soundType = fcE_SOUND_TYPE.COMMON_REWARD_GOLD_2;
                break;
            case WealthType.Carat:
                soundType = fcE_SOUND_TYPE.COMMON_REWARD_CARAT_2;
                break;
            case WealthType.Stamina:
            case WealthType.Mileage:
                soundType = fcE_SOUND_TYPE.COMMON_REWARD_STAMINA_2;
                break;
            case WealthType.Exp:
            case WealthType.CostumeExp:
                soundType = fcE_SOUND_TYPE.COMMON_REWARD_EXP_2;
                break;
        }

        if (soundType != fcE_SOUND_TYPE.Count)
            fcSingleton<fcSoundManager>.Instance.PlaySound(soundType, true);
    }

    /// <summary>
    /// Experience has no WealthData slot, so it goes to the player info panel.
    /// </summary>
    public void UpdateExp(int value)
    {
        if (_goPlayerInfo)
        {
            _goPlayerInfo.UpdateExp(value);
        }
    }

    public void UpdateCostumeExp(int value)
    {
        if (_goPlayerInfo)
        {
            _goPlayerInfo.UpdateCostumeExp(value);
        }
    }

    /// <summary>
    /// Counts the shown number toward its target one frame at a time. The step starts at 1 and
    /// grows each frame by deltaTime times 30 percent of the amount pending at the start, capped at
    /// one million. Because of this, a large change finishes in about the same time as a small one.
    /// For example, 1000 pending at 60 fps grows the step by 5 per frame, giving steps of 6, 11, 16
    /// and so on, and ends in about 20 frames.
    /// </summary>
    private IEnumerator PlayerAnimation_AddWealth(WealthType type)
    {
        WealthData wealthData = _lstWealth[(int)type];
        // The blink effect plays only for gains, only when an icon action exists and the main
        // canvas is visible.
        if (_lstWealth[(int)type]._activeValue > 0 && _lstWealth[(int)type]._actionIcon && _canvasGroupMain.alpha == 1)
        {
            fcEffectObject go = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(GetEffectType(type), wealthData._actionIcon.gameObject);
            go.transform.localPosition = Vector3.zero;
        }

        float abs_orgValue = (_lstWealth[(int)type]._activeValue < 0 ? _lstWealth[(int)type]._activeValue * -1 : _lstWealth[(int)type]._activeValue);

        float addRate = 1;
        while (_lstWealth[(int)type]._activeValue != 0)
        {
            long abs_value = _lstWealth[(int)type]._activeValue < 0 ? _lstWealth[(int)type]._activeValue * -1 : _lstWealth[(int)type]._activeValue;
            addRate = Mathf.Clamp(addRate + (Time.deltaTime * abs_orgValue * 0.3f), 1, 1000000f);
            long addValue = (long)addRate;

            // The last step is trimmed so that _activeValue reaches exactly 0 and the loop ends.
            if (addValue > abs_value)
                addValue = abs_value;

            if (_lstWealth[(int)type]._activeValue > 0)
            {
                wealthData._currentValue += (uint)addValue;
                _lstWealth[(int)type]._activeValue -= addValue;
                // Clamping to _endValue keeps the display from going past the live total even if
                // the banked change would overshoot it.
                if (wealthData._currentValue > wealthData._endValue)
                {
                    wealthData._currentValue = wealthData._endValue;
                }
            }
            else
            {
                wealthData._currentValue -= (uint)addValue;
                _lstWealth[(int)type]._activeValue += addValue;
                if (wealthData._currentValue < wealthData._endValue)
                {
                    wealthData._currentValue = wealthData._endValue;
                }
            }

            if (wealthData._txt)
            {
                if (type == WealthType.Stamina)
                {
                    wealthData._txt.text = string.Format("{0}/{1}", _lstWealth[(int)type]._currentValue, fcSingleton<fcPlayerInfo>.Instance.MaxStamina);
                }
                else
                {
                    // Every non-stamina counter is formatted with the carat number convert type.
                    wealthData._txt.text = fcUIUtil.ConvertNumberAsciiType(fcSingleton<fcPlayerInfo>.Instance.currentCarat_NumberConvertType, _lstWealth[(int)type]._currentValue);
                }
            }

            if (wealthData._actionIcon)
            {
                wealthData._actionIcon.PlayAction();
            }

            if (wealthData._actionValue)
            {
                wealthData._actionValue.PlayAction();
            }

            yield return null;
        }

        // While flying effects of this type are still active, the final snap is skipped. Otherwise
        // any leftover is cleared and every counter snaps to its target.
        if (instance.IsActiveEffect(type) == false)
        {
            _lstWealth[(int)type]._activeValue = 0;
            _lstWealth[(int)type]._playSound = false;
            SetEndAnimationValue();
        }
    }

    /// <summary>
    /// Snaps every counter, not only the one that finished, to its end value and rewrites its text;
    /// stamina keeps its current/max form.
    /// </summary>
    private void SetEndAnimationValue()
    {
        for (int i = 0; i < _lstWealth.Length; i++)
        {
            _lstWealth[i]._currentValue = _lstWealth[i]._endValue;
            if (_lstWealth[i]._txt)
            {
                if (i == (int)WealthType.Stamina)
                {
                    _lstWealth[i]._txt.text = string.Format("{0}/{1}", _lstWealth[i]._currentValue, fcSingleton<fcPlayerInfo>.Instance.MaxStamina);
                }
                else
                {
                    _lstWealth[i]._txt.text = fcUIUtil.ConvertNumberAsciiType(fcSingleton<fcPlayerInfo>.Instance.currentCarat_NumberConvertType, _lstWealth[i]._endValue);
                }
            }
        }
    }

    /// <summary>
    /// Rich text is enabled only on request, so plain messages show markup characters literally.
    /// </summary>
    public void ShowSimpleMessage(string _message, Color setcolor, bool richtext = false)
    {
        if (_txtHeraldMessage)
        {
            _txtHeraldMessage.supportRichText = richtext;
            _txtHeraldMessage.text = _message;
            _txtHeraldMessage.color = setcolor;
        }
    }

    /// <summary>
    /// Hides by alpha instead of deactivating, so coroutines keep running; alpha 1 is what gates
    /// the effects elsewhere.
    /// </summary>
    public void SetMainActive(bool active)
    {
        if (_canvasGroupMain)
        {
            _canvasGroupMain.alpha = active ? 1 : 0;
            _canvasGroupMain.interactable = active;
        }
    }

    /// <summary>
    /// Destination for flying effects: the level display for the experience types, the currency
    /// icon for the others. Falls back to Vector3.zero when neither exists.
    /// </summary>
    public Vector3 GetEffectTargetPosition(WealthType type)
    {
        switch (type)
        {
            case WealthType.Exp:
            case WealthType.CostumeExp:
                if (_goPlayerInfo)
                    return _goPlayerInfo.PlayerLevelPosition;
                break;
            default:
                if (_lstWealth.Length > (int)type)
                {
                    return _lstWealth[(int)type]._imgIcon.transform.position;
                }
                break;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// No bounds check here, so callers must pass a type inside the array.
    /// </summary>
    public WealthData GetWealthData(WealthType type)
    {
        return _lstWealth[(int)type];
    }

    /// <summary>
    /// Returns the first pooled effect whose own object is inactive. If there is none, it
    /// instantiates one under parent, or under this object when parent is null, and adds it to the
    /// pool. A reused effect keeps its original parent, so parent only applies to new effects.
    /// </summary>
    private fcUI_PlayerStatusEffect GetEffeect(GameObject parent = null)
    {
        for (int i = 0; i < _lstEffect.Count; i++)
        {
            if (_lstEffect[i].IsActiveSelf == false)
            {
                return _lstEffect[i];
            }
        }

        // 없으면 생성
        GameObject go = null;
        fcUIUtil.CreateUIInstanceObject(out go, fcResourceManager.LoadPrefab(AssetName.Prefab.PLAYER_STATUS_EFFECT), parent == null ? this.gameObject : parent);

        fcUI_PlayerStatusEffect data = go.GetComponent<fcUI_PlayerStatusEffect>();
        _lstEffect.Add(data);

        return data;
    }

    /// <summary>
    /// Index of the first inactive card group. When every group is busy, a new one is appended and
    /// its index, the last, is returned.
    /// </summary>
    private int GetAddcardStatusReadyAnimationKey()
    {
        for (int i = 0; i < _lstAddCardStatus.Count; i++)
        {
            if (_lstAddCardStatus[i].IsActive() == false)
            {
                return i;
            }
        }
        CreateAddCardStatusDataByDicIndex();

        return _lstAddCardStatus.Count - 1;
    }

    /// <summary>
    /// Returns the first idle simple toast group and grows the pool when none is free; the result
    /// can be null if the prefab does not load.
    /// </summary>
    private StatusToastDataGroup GetSimpleToastStatusData()
    {
        StatusToastDataGroup data = _lstSimpleToastStatus.Find(item => item.IsActive() == false);
        if (data == null)
        {
            data = CreateAddSimpleToastStatus();
        }

        return data;
    }

    /// <summary>
    /// True while any pooled effect of this type is active. It limits new launches to a single
    /// effect and holds back the final snap of the count.
    /// </summary>
    public bool IsActiveEffect(WealthType type)
    {
        return _lstEffect.FindAll(item => item.IsActiveSelf && item.curType == type).Count > 0;
    }

    /// <summary>
    /// Gold, stamina and mileage share the gold blink. CostumeExp and any other type return Count.
    /// </summary>
    private fcE_EFFECT_TYPE GetEffectType(WealthType type)
    {
        fcE_EFFECT_TYPE effectType = fcE_EFFECT_TYPE.Count;

        switch (type)
        {
            case WealthType.Gold:
            case WealthType.Stamina:
            case WealthType.Mileage:
                {
                    effectType = fcE_EFFECT_TYPE.PlayerGoldBlink;
                }
                break;
            case WealthType.Carat:
                {
                    effectType = fcE_EFFECT_TYPE.PlayerCaratBlink;
                }
                break;
            case WealthType.Exp:
                {
                    effectType = fcE_EFFECT_TYPE.PlayerExpBlink;
                }
                break;
        }

        return effectType;
    }

    /// <summary>
    /// Shows or hides the chat, option and plug buttons together.
    /// </summary>
    public void SetActiveTopButton(bool active)
    {
        if (_btnChatting)
            _btnChatting.gameObject.SetActive(active);
        if (_btnOption)
            _btnOption.gameObject.SetActive(active);
        if (_btn_plug)
        {
            _btn_plug.gameObject.SetActive(active);
        }
    }

    // 클릭 이벤트
    #region Event
    private void OnHandle_PurchaseGold()
    {
        // Each purchase handler opens the first item of its shop category and does nothing if the
        // category is empty; mileage uses the gold category.
        List<fcDataInfoShopBase> currencyList = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Gold);
        if (currencyList.Count > 0)
        {
            fcUIUtil.GoToShopItem(currencyList[0]);
        }
    }

    private void OnHandle_PurchaseCarat()
    {
        List<fcDataInfoShopBase> currencyList = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Cash);
        if (currencyList.Count > 0)
        {
            fcUIUtil.GoToShopItem(currencyList[0]);
        }
    }

    private void OnHandle_PurchaseMileage()
    {
        List<fcDataInfoShopBase> currencyList = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Gold);
        if (currencyList.Count > 0)
        {
            fcUIUtil.GoToShopItem(currencyList[0]);
        }
    }

    private void OnHandle_PurchaseStamina()
    {
        List<fcDataInfoShopBase> currencyList = fcSingleton<fcDataManager>.Instance.GetShopData(Shop_Category.Stamina);
        if (currencyList.Count > 0)
        {
            fcUIUtil.GoToShopItem(currencyList[0]);
        }
    }

    /// <summary>
    /// Loads the text by key into fcGameText.p_temp_text, then shows it in a message box with only
    /// an OK button.
    /// </summary>
    private void OnHandle_OpenMailBox()
    {
        fcGameText.SetText("SYSTEM_MailBoxError");
        fcSingleton<fcUIManager>.Instance.ShowMessageBox(fcGameText.p_temp_text, fcE_MESSAGEBOX_TYPE.OK, null);
    }
    private void OnHandle_OpenOptionUI()
    {
        fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_Lobby_Option, null, fcE_Canvas_SortOrder.Popup);
    }

    /// <summary>
    /// Opens the channel input popup while the player is still on the default channel, and the chat
    /// window otherwise.
    /// </summary>
    private void OnHandle_OpenChatWindow()
    {
        if (fcSingleton<fcChatManager2>.Instance.IsCurrentDefaultChannel())
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Channel_Input, fcUI_ChannelInputWindow.fcE_Input_Type.ChannelFirst, fcE_Canvas_SortOrder.Chatting);
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Common_Chatting, null, fcE_Canvas_SortOrder.Chatting);
        }
    }
    
    /// <summary>
    /// Awake binds this to press down and the close handler to press up, so the level-up tooltip
    /// shows only while the button is held, at a fixed offset.
    /// </summary>
    private void _OnHandle_PlayerLevelInfoShowTooltip()
    {
        fcUI_PlayerTooltip.p_instance.ShowShopToolTip(null, fcSingleton<fcGameText>.Instance.GetText("UI_GlobalUI_Account_LevelUp_Info"), new Vector3(0, 300, 0));
    }

    private void _OnHandle_PlayerLevelInfoCloseTooltip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }
    #endregion
}
