/*
 * Plays a hero's grade advancement as a popup sequence. A 3D hero model is posed in front of a
 * dedicated orthographic camera, and a UI grade emblem shows star icons that are hidden and then
 * flown back in one by one up to the new grade. _OpenUI receives an Info with the hero and its
 * previous grade, resets every star, effect and animator, and starts _PlayAction_All. That
 * coroutine chains _PlayAdvancement (model load and fade-in), _PlayAction_GradeFall (old emblem
 * faded in and out, then its stars hidden), _PlayCameraAction (zoom, slow motion and orbit) and
 * _PlayAction_GradeUp (stars flown in and name shown). Particle effects are created once in Start,
 * grouped by AdvancementAnimationType in _dicUpgradeEffect, and switched on per stage through
 * ShowUpgradeEffect. The confirm button doubles as the running flag: it stays hidden for the whole
 * sequence, and _CloseWindow refuses to close while it is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroInfo_AdvancementAnimation : fcUI_PopupBase
{
    /// <summary>
    /// Upper bound on star icons; SetStar has layouts for grades 1 through 7, matching this count.
    /// </summary>
    protected const int MAX_STAR_COUNT = 7;

    [SerializeField]
    private Animator _gradeAnimator;
    /// <summary>
    /// Created on the animator's object in OnAwake; its alpha fades the whole emblem in and out,
    /// starting at 0.
    /// </summary>
    private CanvasGroup _gradeAnimatorCanvasGroup;

    [SerializeField]
    private fcUIButton _btnCover;
    [SerializeField]
    private fcUIButton _btnConfirm;
    [SerializeField]
    private GameObject _goHeroPosition;

    [SerializeField]
    private RectTransform[] _lstStarIcon = new RectTransform[MAX_STAR_COUNT];
    [SerializeField]
    private fcTweenPosition[] _lstTweenPos = new fcTweenPosition[MAX_STAR_COUNT];
    [SerializeField]
    private Image _imgGradeIcon;
    [SerializeField]
    private Text _txtHeroName;
    [SerializeField]
    private GameObject _goLookAtPosition;
    [SerializeField]
    private GameObject _goCameraStand;
    [SerializeField]
    private GameObject _goBackgroundAnchorBack;
    [SerializeField]
    private GameObject _goBackgroundAnchorForward;
    [SerializeField]
    private GameObject _goGradeAnimation;
    [SerializeField]
    private GameObject _goTest;

    /// <summary>
    /// Fade tween that SetDropStarAnimation plays on the second and later drops, and that
    /// _PlayAction_GradeFall completes and calls SetData on.
    /// </summary>
    [SerializeField]
    private fcTweenCanvasGroupFade _canvasFade;

    // - cache
    private HeroInfo _heroInfo;
    private fcDataInfoHero _heroData;

    /// <summary>
    /// The "Main" child of the display prefab; the hero model, the stand and the body effects are
    /// all placed on it.
    /// </summary>
    private GameObject _goHeroPositionMain;
    private GameObject _goHero;
    private fcAnimationController _heroAnimation;
    private GameObject _goHeroStand;
    private GameObject _goBackgroundBack;
    private GameObject _goBackgroundForward;
    private Camera _heroCamera;
    /// <summary>
    /// Transform carrying the camera distance along local z under the camera stand; rotating the
    /// stand orbits it around the hero.
    /// </summary>
    private Transform _rtHeroCamera;
    /// <summary>
    /// Child "Stand" that holds the Camera component; its local y is the camera height, lowered
    /// during the zoom.
    /// </summary>
    private Transform _rtHeroCameraHeight;
    private fcUICameraControl _scCameraControl;

    private fcUIButton _btnTest1;
    private fcUIButton _btnTest2;
    private fcUIButton _btnTest3;
    private fcUIButton _btnTest4;
    private fcUIButton _btnTest5;
    /// <summary>
    /// Test mode flag; OnAwake keeps it only when _goTest is assigned, and it then wires the test
    /// buttons and makes _OpenUI load the model without running the other stages.
    /// </summary>
    private bool _isTestPlay;

    /// <summary>
    /// Grade before advancement, from Info; SetStar shows this many stars and _PlayAction_GradeUp
    /// flies in one more than this.
    /// </summary>
    private int _oldGrade;
    /// <summary>
    /// Number of SetDropStarAnimation calls since the last ResetData; zero selects the short local
    /// drop, anything else the long drop toward the hero's head.
    /// </summary>
    private int _dropCount;

    /// <summary>
    /// Animator state names played on layer 0: START at the start of each sequence, READY before
    /// the fade-out in the fall stage, UP each time a star lands, DONE once after all stars and the
    /// slide.
    /// </summary>
    protected readonly string _UIA_GRADE_READY = "UIA_Advancement00";
    protected readonly string _UIA_GRADE_START = "UIA_Advancement01";
    protected readonly string _UIA_GRADE_UP = "UIA_Advancement02";
    protected readonly string _UIA_GRADE_DONE = "UIA_Advancement03";

    /// <summary>
    /// One effect group per stage; Count bounds every loop over the groups and means "all groups"
    /// for SetOffUpgradeEffectOtherType.
    /// </summary>
    private enum AdvancementAnimationType
    {
        Upgrade1 = 0,
        Upgrade2,
        Upgrade3,
        Upgrade4,
        Upgrade5,
        Upgrade6,
        Count
    }
    /// <summary>
    /// Effects per stage, filled once in Start; each entry has isNonLifeCycleEffect set, and the
    /// code reuses them by toggling their GameObjects rather than creating new ones.
    /// </summary>
    private Dictionary<AdvancementAnimationType, List<fcEffectObject>> _dicUpgradeEffect = new Dictionary<AdvancementAnimationType, List<fcEffectObject>>();

    // - property
    [SerializeField]
    private float _gradeAnimationPositionDefault = -850;
    [SerializeField]
    private float _gradeAnimationPositionEnd = -690;
    [SerializeField]
    private float _cameraDistanceDeafult = 5f;
    [SerializeField]
    private float _cameraDistanceZoonInRate = 0.3f;
    [SerializeField]
    private float _cameraHeight = 2.48f;
    [SerializeField]
    private float _cameraHeightDownLimit = 1.48f;
    [SerializeField]
    private float _cameraRotateSpeed = 3f;
    [SerializeField]
    private float _cameraZoomInSpeed = 1f;
    [SerializeField]
    private float _cameraActionTimeRate = 0.8f;
    [SerializeField]
    private float _cameraBulletTimeLimit = 1.5f;
    [SerializeField]
    private fcUIButton _btnAnimationSkip;

    // - user data
    public class Info
    {
        public HeroInfo _hero_info;
        public int _old_grade;
    }

    public override fcE_UI_Type p_ui_type
    {
        get { return fcE_UI_Type.Popup_Hero_List_Preview_Advancement_Animation; }
    }

    /// <summary>
    /// True while the confirm button is hidden, which _PlayAction_All does for the whole sequence;
    /// _CloseWindow returns early while this is true.
    /// </summary>
    public bool isPlayAnimation
    {
        get { return !_btnConfirm.gameObject.activeSelf; }
    }

    /// <summary>
    /// Set by the skip button and cleared in _OpenUI; the fall stage and _PlayAction_All check it
    /// to jump ahead.
    /// </summary>
    bool _isAnimationSkip;
    /// <summary>
    /// Builds the scene once: the emblem animator parked at START with a transparent CanvasGroup,
    /// button handlers, the display prefab and its anchors when none is assigned, the hero camera
    /// rig and, in test mode, the test buttons.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        // - create a component to control the canvasGroup alpha value.
        fcUIUtil.CreateComponent<CanvasGroup>(gameObject);

        // - set on/off for grade animation.
        if (_gradeAnimator)
        {
            // Enabling, playing START from time 0 and disabling again sets the state without
            // letting the animator advance until a sequence enables it.
            _gradeAnimator.enabled = true;
            _gradeAnimator.Play(_UIA_GRADE_START, 0, 0f);
            _gradeAnimator.enabled = false;

            // - create a component to control the canvasGroup alpha value.
            _gradeAnimatorCanvasGroup = fcUIUtil.CreateComponent<CanvasGroup>(_gradeAnimator.gameObject);
            _gradeAnimatorCanvasGroup.alpha = 0f;
        }

        // - set confirm button.
        if (_btnConfirm)
        {
            fcUIUtil.SetGameTextToChild(_btnConfirm, "Text", "GT_OK");
            // The confirm handler is _CloseWindow itself, which ignores clicks while
            // isPlayAnimation is true.
            _btnConfirm.onClick.AddListener(_CloseWindow);
        }

        // - set cover.
        if (_btnCover)
        {
            _btnCover.onClick.AddListener(_OnHandle_ClickCover);
        }

        // 캐릭터 전시용 UI 오브젝트 생성
        if (_goHeroPosition == null)
        {
            // Anchors are looked up by child name only when the prefab is instantiated here;
            // inspector references are used as they are.
            _goHeroPosition = fcResourceManager.LoadPrefabAndInstantiate("UI_AdvancementAnimationPosition");
            _goLookAtPosition = fcUIUtil.FindChild(_goHeroPosition, "LookAtPosition");
            _goCameraStand = fcUIUtil.FindChild(_goHeroPosition, "CameraStand");
            _goBackgroundAnchorBack = fcUIUtil.FindChild(_goHeroPosition, "BackgroundAnchorBack");
            _goBackgroundAnchorForward = fcUIUtil.FindChild(_goHeroPosition, "BackgroundAnchorForward");
        }
        // _goHeroPositionMain is always looked up under _goHeroPosition, whether that came from
        // the inspector or the prefab.
        if (_goHeroPositionMain == null)
            _goHeroPositionMain = fcUIUtil.FindChild(_goHeroPosition, "Main");

        if (_btnAnimationSkip)
        {
            fcUIUtil.SetGameTextToChild(_btnAnimationSkip.gameObject, "Text", "UI_StarGate_Skip");
            _btnAnimationSkip.onClick.AddListener(_OnHandle_AnimationSkip);
        }

        // - 카메라 세팅
        if (_goCameraStand)
        {
            // The rig is camera stand, then "Camera" (distance along z), then "Stand" (height and
            // Camera component), so rotating the stand orbits the view and moving Stand changes
            // the height.
            var goCamera = fcUIUtil.FindChild(_goCameraStand, "Camera");
            _rtHeroCamera = goCamera.transform;
            _rtHeroCamera.SetParent(_goCameraStand.transform);
            _rtHeroCamera.localPosition = new Vector3(0, 0, _cameraDistanceDeafult);
            _rtHeroCamera.localRotation = Quaternion.identity;
            _rtHeroCamera.localScale = Vector3.one;
            var goStand = fcUIUtil.FindChild(goCamera, "Stand");
            _rtHeroCameraHeight = goStand.transform;
            _rtHeroCameraHeight.localPosition = new Vector3(0, _cameraHeight, 0);
            _rtHeroCameraHeight.localRotation = Quaternion.identity;
            _rtHeroCameraHeight.localScale = Vector3.one;
            _heroCamera = goStand.GetComponent<Camera>();
            _scCameraControl = _heroCamera.gameObject.GetComponent<fcUICameraControl>();
            if (_scCameraControl)
            {
                _scCameraControl._isFixedOrthographic = true;
                // _PlayAction_CameraZoom reads this control's orthographicSize as the base to
                // shrink from, and disables the control while it writes the camera size itself.
                _scCameraControl.SetFixedOrthographicValue(2.1f);
            }
            fcIBL.SetPostImageProcess(goStand, CameraClearFlags.SolidColor, true);
            // Only character preview objects and the UI effect layer are drawn by this camera.
            _heroCamera.cullingMask = fcLayer.p_cullmask_character_preview | (1 << fcLayer.p_uiEffect);
            _heroCamera.orthographic = true;
            // A negative near plane keeps geometry behind the camera position inside the
            // orthographic view volume.
            _heroCamera.nearClipPlane = -100f;
            _heroCamera.farClipPlane = 2000f;
            _heroCamera.depth = 5f;
            // Initial aim; LateUpdate repeats it every frame once the rig starts moving.
            _heroCamera.transform.LookAt(_goLookAtPosition.transform, Vector3.up);
        }

        // Test mode stays on only when the test root exists.
        if (_isTestPlay)
            _isTestPlay = _goTest != null;
        if (_isTestPlay)
        {// - 테스트 버튼 설정
            // Each test button runs a single stage of the sequence on its own.
            _btnTest1 = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Test1");
            if (_btnTest1)
            {
                _btnTest1.onClick.AddListener(
                    () =>
                    {// - 별 상승 테스트
                        StartCoroutine("_PlayAction_GradeUp");
                    }
                );
            }
            _btnTest2 = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Test2");
            if (_btnTest2)
            {
                _btnTest2.onClick.AddListener(
                    () =>
                    {// - 각성 테스트
                        StartCoroutine("_PlayAction_GradeFall", _oldGrade);
                    }
                );
            }
            _btnTest3 = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Test3");
            if (_btnTest3)
            {
                _btnTest3.onClick.AddListener(
                    () =>
                    {
                        StopAllCoroutines();
                        StartCoroutine("_PlayAction_All");
                    }
                );
            }
            _btnTest4 = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Test4");
            if (_btnTest4)
            {
                _btnTest4.onClick.AddListener(
                    () =>
                    {// - 초기 세팅
                        _SetAdvancementResult(_heroData, _oldGrade);
                    }
                );
            }
            _btnTest5 = fcUIUtil.FindComponent<fcUIButton>(gameObject, "Btn_Test5");
            if (_btnTest5)
            {
                _btnTest5.onClick.AddListener(
                    () =>
                    {// - 카메라 연출 작동
                        StartCoroutine("_PlayCameraAction");
                    }
                );
            }
        }

        // The test root, when assigned, is shown only in test mode.
        if (_goTest)
            _goTest.SetActive(_isTestPlay);
    }

    /// <summary>
    /// Creates every stage effect once: one UI effect per star icon for Upgrade1, body effects at
    /// the Head, Spine, Spine and Root markers of the display root for Upgrade2 to Upgrade5, and
    /// one UI effect on the emblem object for Upgrade6.
    /// </summary>
    private void Start()
    {
        // 이펙트 생성
        for (AdvancementAnimationType animationType = AdvancementAnimationType.Upgrade1; animationType < AdvancementAnimationType.Count; animationType++)
        {
            switch (animationType)
            {
                case AdvancementAnimationType.Upgrade1:
                    {
                        for (int i = 0; i < _lstStarIcon.Length; ++i)
                        {
                            AddUpgradeUIEffect(animationType, fcE_EFFECT_TYPE.HeroUpgrade1, _lstStarIcon[i].gameObject);
                        }
                    }
                    break;
                case AdvancementAnimationType.Upgrade2:
                    AddUpgradeEffect(animationType, fcE_EFFECT_TYPE.HeroUpgrade2, _goHeroPositionMain, fcEffectMarker.eMarkingPosition.Head);
                    break;
                case AdvancementAnimationType.Upgrade3:
                    AddUpgradeEffect(animationType, fcE_EFFECT_TYPE.HeroUpgrade3, _goHeroPositionMain, fcEffectMarker.eMarkingPosition.Spine);
                    break;
                case AdvancementAnimationType.Upgrade4:
                    AddUpgradeEffect(animationType, fcE_EFFECT_TYPE.HeroUpgrade4, _goHeroPositionMain, fcEffectMarker.eMarkingPosition.Spine);
                    break;
                case AdvancementAnimationType.Upgrade5:
                    AddUpgradeEffect(animationType, fcE_EFFECT_TYPE.HeroUpgrade5, _goHeroPositionMain, fcEffectMarker.eMarkingPosition.Root);
                    break;
                case AdvancementAnimationType.Upgrade6:
                    AddUpgradeUIEffect(animationType, fcE_EFFECT_TYPE.HeroUpgrade6, _goGradeAnimation);
                    break;
            }

            // - 미리 이펙트를 끈다.
            for (int i = 0; i < _dicUpgradeEffect[animationType].Count; ++i)
                _dicUpgradeEffect[animationType][i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the display objects this popup holds: the hero model, its stand and the cached
    /// background objects, clearing each reference.
    /// </summary>
    protected override void _OnDestroy()
    {
        _DestroyHeroObject();

        // - hero stand object
        if (_goHeroStand)
        {
            _goHeroStand.transform.SetParent(null);
            fcUIUtil.DestroyObject(_goHeroStand);
            _goHeroStand = null;
        }
        // - background object
        if (_goBackgroundBack)
        {
            _goBackgroundBack.transform.SetParent(null);
            fcUIUtil.DestroyObject(_goBackgroundBack);
            _goBackgroundBack = null;
        }
        if (_goBackgroundForward)
        {
            _goBackgroundForward.transform.SetParent(null);
            fcUIUtil.DestroyObject(_goBackgroundForward);
            _goBackgroundForward = null;
        }
    }

    /// <summary>
    /// Leaving the screen removes the hero model and hides the stand and background anchors;
    /// _PlayAdvancement recreates the model and shows them again on the next run.
    /// </summary>
    private void OnDisable()
    {
        _DestroyHeroObject();
        fcUIUtil.SetActive(_goHero, false);
        fcUIUtil.SetActive(_goHeroStand, false);
        fcUIUtil.SetActive(_goBackgroundAnchorBack, false);
        fcUIUtil.SetActive(_goBackgroundAnchorForward, false);
    }

    /// <summary>
    /// Destroys the current model and clears the animation reference with it; _PlayAdvancement
    /// calls it before loading a new model.
    /// </summary>
    private void _DestroyHeroObject()
    {
        // - hero object
        if (_goHero)
        {
            _goHero.transform.SetParent(null);
            fcUIUtil.DestroyObject(_goHero);
            _goHero = null;
            _heroAnimation = null;
        }
    }

    /// <summary>
    /// Entry point: param must be an Info; the hero's data is fetched by hero_key, the star display
    /// is reset to the old grade, and the sequence is started.
    /// </summary>
    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        // - user set
        var prm = param as Info;
        _heroInfo = prm._hero_info;
        var oldGrade = prm._old_grade;
        _heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(_heroInfo.hero_key, fcE_DATAINFO_TYPE.Hero);
        _oldGrade = oldGrade;

        // ResetData stops every running coroutine first, so reopening mid-sequence abandons the
        // previous run before the new one starts.
        ResetData();
        SetStar(_oldGrade);

        _isAnimationSkip = false;
        // The skip button stays hidden until _PlayAction_All shows it one frame into the sequence.
        fcUIUtil.SetActive(_btnAnimationSkip, false);

        // In test mode only the model is loaded, and the other stages wait for the test buttons.
        if (_isTestPlay)
            StartCoroutine("_PlayAdvancement", oldGrade);
        else
            StartCoroutine("_PlayAction_All");

        if (_goHeroPosition)
        {
            _goHeroPosition.SetActive(true);
        }
    }

    /// <summary>
    /// Test-button path: rebuilds the display for the given data and grade and reloads the model
    /// without running the other stages.
    /// </summary>
    private void _SetAdvancementResult(fcDataInfoHero hero_data, int oldGrade)
    {
        _heroData = hero_data;
        _oldGrade = oldGrade;

        ResetData();
        SetStar(_oldGrade);

        StartCoroutine("_PlayAdvancement", oldGrade);
    }

    /// <summary>
    /// Puts every star back at its anchor with unit scale and no rotation, restores the blank
    /// emblem sprite, hides the top status bar and turns every effect group off; it also resets
    /// _dropCount so the next drop is the short first one.
    /// </summary>
    private void ResetData()
    {
        StopAllCoroutines();

        _dropCount = 0;
        for (int i = 0; i < _lstStarIcon.Length; ++i)
        {
            _lstStarIcon[i].anchoredPosition = Vector2.zero;
            _lstStarIcon[i].localScale = Vector3.one;
            _lstStarIcon[i].localRotation = Quaternion.identity;
        }

        if (_goTest)
            _goTest.SetActive(_isTestPlay);

        // "FlagBG" is the emblem sprite while no grade is shown; _PlayAction_GradeUpStar later
        // replaces it with the numbered grade sprite.
        _imgGradeIcon.sprite = fcResourceManager.Load<Sprite>("FlagBG", fcE_Preload_Type.None);

        SetTopMainActive(false);

        // - 이펙트
        SetOffUpgradeEffectOtherType(AdvancementAnimationType.Count);
        // The Upgrade1 group is sorted relative to the first star icon and the Upgrade6 group
        // relative to the emblem object.
        SetEffectSortingOrder(AdvancementAnimationType.Upgrade1, _lstStarIcon[0].gameObject, 1);
        SetEffectSortingOrder(AdvancementAnimationType.Upgrade6, _goGradeAnimation, 1);
    }

    /// <summary>
    /// Applies the effect manager's sorting order and render queue to every effect of one group,
    /// using parent as the reference; an absent or empty group is skipped.
    /// </summary>
    private void SetEffectSortingOrder(AdvancementAnimationType type, GameObject parent, int render_queue)
    {
        if (_dicUpgradeEffect.ContainsKey(type) && _dicUpgradeEffect[type].Count > 0)
        {
            for (int i = 0; i < _dicUpgradeEffect[type].Count; ++i)
            {
                fcSingleton<fcEffectManager>.Instance.SetSortingOrderAndRenderQueue(_dicUpgradeEffect[type][i], parent, render_queue);
            }
        }
    }

    /// <summary>
    /// Re-aims the camera after the stand rotation and height changes of the frame, so it keeps
    /// pointing at the look-at anchor through the orbit and zoom.
    /// </summary>
    private void LateUpdate()
    {
        if (_heroCamera && _goLookAtPosition)
        {
            _heroCamera.transform.LookAt(_goLookAtPosition.transform, Vector3.up);
        }
    }

    /// <summary>
    /// Loads and reveals the hero model: without hero data nothing happens; otherwise the emblem is
    /// hidden and rewound, any previous model is replaced, costumes are equipped and the stand is
    /// created once.
    /// </summary>
    private IEnumerator _PlayAdvancement(int oldGrade)
    {
        if (_heroData == null)
            yield break;

        if (_gradeAnimatorCanvasGroup)
        {
            _gradeAnimatorCanvasGroup.alpha = 0f;
        }
        // Rewinds the emblem to START and leaves the animator disabled until a later stage enables
        // it.
        if (_gradeAnimator)
        {
            _gradeAnimator.enabled = true;
            _gradeAnimator.Play(_UIA_GRADE_START, 0, 0f);
            _gradeAnimator.enabled = false;
        }

        _DestroyHeroObject();
        // 캐릭터 오브젝트 로드
        fcUIUtil.CreateUIInstanceObject(out _goHero, fcResourceManager.LoadPrefab(_heroData._hero_prefab, fcE_Preload_Type.None), _goHeroPositionMain, string.Empty);
        fcCombineCharacter.Change_BaseParts(_goHero, fcE_Preload_Type.None);
        fcCombineCharacter.AttachAnimatorController(_goHero, fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType);
        _goHero.transform.localPosition = Vector3.zero;
        _goHero.transform.localScale = Vector3.one;
        _goHero.transform.localRotation = Quaternion.identity;
        // - set animation.
        // - add animation controller component.
        _heroAnimation = _goHero.AddComponent<fcAnimationController>();
        _heroAnimation.PlayPose("Idle", true);

        // Only non-zero costume keys with existing costume data are applied; the hero's view
        // option is passed for each part.
        fcHeroEquipCostumeInfo EquipCostumes = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(_heroInfo.hero_no);
        for (int i = 0; i < EquipCostumes.costume_key_list.Length; ++i)
        {
            if (EquipCostumes.costume_key_list[i] == 0) continue;
            fcDataInfoCostume dataCostume = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(EquipCostumes.costume_key_list[i], fcE_DATAINFO_TYPE.Costume);
            if (dataCostume == null) continue;
            fcCombineCharacter.EquipCharacterParts(_goHero, dataCostume._model, _heroInfo.costume_view_option, dataCostume._costume_type);
        }

        // The stand is built once per popup lifetime; an object already named "UpgradeStand01"
        // found in the scene is hidden and destroyed first, so a leftover copy is not kept
        // alongside the new one.
        if (_goHeroStand == null)
        {
            var goObj = GameObject.Find("UpgradeStand01");
            if (goObj)
            {
                fcUIUtil.SetActive(goObj, false);
                fcUIUtil.DestroyObject(goObj);
            }
            _goHeroStand = GameObject.Instantiate(fcResourceManager.LoadPrefab("UpgradeStand01", fcE_Preload_Type.None));
            _goHeroStand.name = "UpgradeStand01";
            _goHeroStand.transform.SetParent(_goHeroPositionMain.transform);
            _goHeroStand.transform.localPosition = new Vector3(0, 0.07f, 0);
            _goHeroStand.transform.localScale = new Vector3(1, 1, 1);
        }

        // - 잠시 끈다.
        fcUIUtil.SetActive(_goHero, false);
        fcUIUtil.SetActive(_goHeroStand, false);
        fcUIUtil.SetActive(_goBackgroundAnchorBack, false);
        fcUIUtil.SetActive(_goBackgroundAnchorForward, false);
        yield return new WaitForSeconds(0.6f);
        fcUIUtil.SetActive(_goHero, true);
        fcUIUtil.SetActive(_goHeroStand, true);
        fcUIUtil.SetActive(_goBackgroundAnchorBack, true);
        fcUIUtil.SetActive(_goBackgroundAnchorForward, true);

        _heroAnimation.PlayPose("Idle", true);
        fcTimer_CharacterCardFadeIn.Begin(_goHero, 0.5f);
    }

    /// <summary>
    /// Camera stage: the hero plays Win and returns to Idle, its upgrade voice line plays if one
    /// exists, and after the hero's own bullet-time delay (or one frame when that is not positive)
    /// the zoom, slow motion and orbit run together.
    /// </summary>
    private IEnumerator _PlayCameraAction()
    {
        fcUIUtil.SetActive(_btnTest5, false);

        // Forces the speed multiplier to 1, so the orbit and zoom run at their base speeds.
        _cameraActionTimeRate = 1f;

        _heroAnimation.PlayPose("Win", true, "Idle", 0.05f);
        string ment_sound = fcSingleton<fcDataManager>.Instance.GetHeroMentSound(fcE_HeroMentSoundType.CharUpgrade, _heroData._hero_prefab, _heroData._heroRarity);
        // An empty sound name means there is no upgrade line for this hero, and nothing is played.
        if (ment_sound.Length > 0)
        {
            fcSingleton<fcSoundManager>.Instance.PlaySound(ment_sound, true, fcE_SOUND_MIXER_GROUP.NPC_Voice, 1f, false);
        }

        if (_heroData._upgradeBulletTime > 0)
        {
            yield return new WaitForSeconds(_heroData._upgradeBulletTime);
        }
        else
        {
            yield return null;
        }

        // The zoom starts 0.2 seconds ahead of the slow motion and the orbit; only the orbit is
        // awaited, so the zoom or the slow motion may still be running when this coroutine
        // returns.
        StartCoroutine(_PlayAction_CameraZoom());
        yield return new WaitForSeconds(0.2f);

        StartCoroutine(_PlayAction_BulletTime());
        yield return StartCoroutine(_PlayAction_CameraRotate());
        yield return null;
    }

    /// <summary>
    /// Orbits the camera once: the stand's y rotation runs from 0 to -360 degrees as rotateRate
    /// climbs to 1, and the Upgrade3 effects turn with it. With speed 3, rate 1 and 60 frames per
    /// second, each frame adds about 0.05, so about 20 frames; at time scale 0.1 it takes ten times
    /// as many frames.
    /// </summary>
    private IEnumerator _PlayAction_CameraRotate()
    {
        // Needs the camera, the model and the stand; without any of them the orbit is skipped.
        if (_heroCamera == null || _goHero == null || _goCameraStand == null)
            yield break;

        yield return null;

        // - rotate
        float rotateRate = 0;
        while (rotateRate < 1f)
        {
            rotateRate = Mathf.Clamp(rotateRate + Time.deltaTime * _cameraRotateSpeed * _cameraActionTimeRate, 0, 1f);
            _goCameraStand.transform.localRotation = Quaternion.Euler(0, rotateRate * -360f, 0);
            SetRotationUpgradeEffect(AdvancementAnimationType.Upgrade3, Quaternion.Euler(0, rotateRate * -360f, 0));
            yield return null;
        }
        // Both the stand and the Upgrade3 effects are reset to identity, since a full turn and
        // zero rotation look the same.
        _goCameraStand.transform.localRotation = Quaternion.identity;
        SetRotationUpgradeEffect(AdvancementAnimationType.Upgrade3, Quaternion.identity);
    }

    /// <summary>
    /// Zooms in and back out along a half sine: zoomRate = sin(rate * PI) rises from 0 to 1 at rate
    /// 0.5 and falls back to 0. At rate 0.25, zoomRate is about 0.71, giving about 79% of the base
    /// size and a height of about 1.77.
    /// </summary>
    private IEnumerator _PlayAction_CameraZoom()
    {
        if (_heroCamera == null || _goHero == null || _goCameraStand == null)
            yield break;

        yield return null;

        // The control is disabled while the size is written directly and re-enabled afterwards;
        // its orthographicSize still serves as the base on every frame.
        _scCameraControl.enabled = false;

        Vector3 localPosition = new Vector3(0, _cameraHeight, 0);
        
        // Sin(parameter) 0 ~ 180 Degree zoom in zoom out
        float rotateRate = 0;
        while (rotateRate < 1f)
        {
            rotateRate = Mathf.Clamp(rotateRate + Time.deltaTime * _cameraZoomInSpeed * _cameraActionTimeRate, 0, 1f);
            float zoomRate = Mathf.Sin(rotateRate * Mathf.PI);
            _heroCamera.orthographicSize = _scCameraControl.orthographicSize - (_scCameraControl.orthographicSize * _cameraDistanceZoonInRate * zoomRate);
            localPosition.y = _cameraHeight - (_cameraHeight - _cameraHeightDownLimit) * zoomRate;
            _rtHeroCameraHeight.localPosition = localPosition;
            yield return null;
        }

        _scCameraControl.enabled = true;
        // The height is set exactly because the last step leaves sin(PI) only approximately zero.
        _rtHeroCameraHeight.localPosition = new Vector3(0, _cameraHeight, 0);
    }

    /// <summary>
    /// Sets the global Time.timeScale, which affects everything on scaled time, to a tenth, counts
    /// _cameraBulletTimeLimit down by Time.fixedDeltaTime each frame, then restores 1. With limit
    /// 1.5 and a fixed step of 0.02 this lasts 75 frames whatever the frame rate.
    /// </summary>
    private IEnumerator _PlayAction_BulletTime()
    {
        // - bullet time
        Time.timeScale = 0.1f;

        float timeLimit = _cameraBulletTimeLimit;
        while (timeLimit > 0f)
        {
            timeLimit -= Time.fixedDeltaTime;
            yield return null;
        }

        Time.timeScale = 1f;
    }

    /// <summary>
    /// Grade-up stage: the emblem is reset to a blank flag at _gradeAnimationPositionDefault, fully
    /// visible, with stars hidden and the name cleared; after START has played, one star is flown
    /// in per grade, the emblem slides up, DONE plays and the hero's name appears.
    /// </summary>
    private IEnumerator _PlayAction_GradeUp()
    {
        if (_gradeAnimator == null)
            yield break;

        fcUIUtil.SetActive(_btnTest1, false);

        // The slide is applied only when the emblem object has a RectTransform; the timing still
        // runs without one.
        RectTransform rtGradeAnimation = _goGradeAnimation != null ? _goGradeAnimation.GetComponent<RectTransform>() : null;

        Vector3 gradeAnimPositionStart = new Vector3(0, _gradeAnimationPositionDefault, 0);
        Vector3 gradeAnimPositionEnd = new Vector3(0, _gradeAnimationPositionEnd, 0);

        if (rtGradeAnimation)
            rtGradeAnimation.anchoredPosition3D = gradeAnimPositionStart;

        _gradeAnimatorCanvasGroup.alpha = 1f;

        if (_imgGradeIcon)
        {
            _imgGradeIcon.sprite = fcResourceManager.Load<Sprite>("FlagBG", fcE_Preload_Type.None);
            for (int i = 0; i < _lstStarIcon.Length; ++i)
                _lstStarIcon[i].gameObject.SetActive(false);
        }

        if (_txtHeroName)
            _txtHeroName.text = string.Empty;

        _gradeAnimator.enabled = true;
        _gradeAnimator.Play(_UIA_GRADE_START, 0, 0f);
        // Advancing the animator by 0.01 seconds makes the new state current, so
        // GetCurrentAnimatorStateInfo returns START's length rather than the previous state's.
        _gradeAnimator.Update(0.0100f);

        float waitTime = _gradeAnimator.GetCurrentAnimatorStateInfo(0).length;
        if (waitTime > 0)
            yield return new WaitForSeconds(waitTime);
        else
            yield return null;

        int grade = 1;
        // Upgrade4 replaces the earlier groups (Upgrade1 to Upgrade3 are turned off); Upgrade5 is
        // added on top without turning anything off.
        ShowUpgradeEffect(AdvancementAnimationType.Upgrade4);
        ShowUpgradeEffect(AdvancementAnimationType.Upgrade5, false);

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_UPGRADE_1_3, true);
        
        // Example: _oldGrade 2 flies in stars for grades 1, 2 and 3, each awaited in turn, and the
        // last one sets the grade 3 emblem sprite.
        while (grade <= _oldGrade + 1)
        {
            yield return StartCoroutine(_PlayAction_GradeUpStar(grade));
            grade++;
        }
        
        yield return new WaitForSeconds(0.5f);

        float movePositionRate = 0;
        while (movePositionRate < 1f)
        {
            // At 1.5 per second the slide takes about 0.67 seconds, moving linearly from the start
            // to the end position.
            movePositionRate = Mathf.Clamp(movePositionRate + Time.deltaTime * 1.5f, 0, 1f);
            Vector3 movePosition = gradeAnimPositionEnd - gradeAnimPositionStart;
            Vector3 updatePosition = gradeAnimPositionStart + movePosition * movePositionRate;
            if (rtGradeAnimation)
                rtGradeAnimation.anchoredPosition3D = updatePosition;

            yield return null;
        }

        _gradeAnimator.Play(_UIA_GRADE_DONE, 0, 0f);
        // The same 0.01 advance, so the wait below uses DONE's length.
        _gradeAnimator.Update(0.0100f);

        if (_txtHeroName)
            _txtHeroName.text = _heroData._name;
        // Upgrade6 is added without turning off Upgrade4 or Upgrade5.
        ShowUpgradeEffect(AdvancementAnimationType.Upgrade6, false);
        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_UPGRADE_1_4, true);

        float delay = _gradeAnimator.GetCurrentAnimatorStateInfo(0).length;
        if (delay > 0)
            yield return new WaitForSeconds(delay);
    }

    /// <summary>
    /// Returns the first inactive star icon; when every one is active it falls back to the first.
    /// </summary>
    private RectTransform GetStarIcon()
    {
        for (int i = 0; i < _lstStarIcon.Length; ++i)
        {
            if (!_lstStarIcon[i].gameObject.activeSelf)
                return _lstStarIcon[i];
        }

        return _lstStarIcon[0];
    }

    /// <summary>
    /// Flies one star into the emblem: it starts at a random offset and scale, then moves to the
    /// center, shrinks toward 0.5 and fades in; on arrival the emblem plays UP, shows the sprite
    /// for this grade, and the star is hidden again for reuse.
    /// </summary>
    private IEnumerator _PlayAction_GradeUpStar(int grade)
    {
        if (_imgGradeIcon == null)
            yield break;

        // Random.Range with ints excludes the maximum, so the start scale is 6 to 34.
        float starScale = 5f + UnityEngine.Random.Range(1, 30);
        Vector3 localPosition = Vector3.zero;
        // Odd grades start on the right and even grades on the left; the x offset is 0 to 600 in
        // size and the y offset is 350 to 525.
        localPosition.x = 300 * UnityEngine.Random.Range(0f, 2f) * (grade % 2 == 0 ? -1 : 1);
        localPosition.y = 350 * UnityEngine.Random.Range(1f, 1.5f);

        var rectStar = GetStarIcon();
        rectStar.anchoredPosition3D = localPosition;
        rectStar.sizeDelta = Vector2.one * 128;
        rectStar.localPosition = Vector3.zero;
        rectStar.localRotation = Quaternion.identity;
        rectStar.localScale = Vector3.one * starScale;
        rectStar.gameObject.SetActive(true);

        // A CanvasGroup is added once if missing and stays on the star for later runs.
        var canvasGroup = rectStar.GetComponent<CanvasGroup>();
        if (canvasGroup == null)
        {
            canvasGroup = rectStar.gameObject.AddComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 0f;

        yield return null;

        float frameRate = 6f;
        float elapsedTime = 0f;
        float updateScale = starScale;
        while (true)
        {
            // elapsedTime advances at 6 per scaled second and is clamped at 1; at 60 frames per
            // second each frame adds 0.1, so the flight takes 10 frames, with x and y both scaled
            // by (1 - t).
            elapsedTime = Mathf.Clamp(elapsedTime + Time.deltaTime * frameRate, 0, 1f);

            Vector3 updatePosition = Vector3.zero;
            updatePosition.x = localPosition.x + localPosition.x * -1 * elapsedTime;
            updatePosition.y = localPosition.y - localPosition.y * elapsedTime;
            rectStar.anchoredPosition3D = updatePosition;

            // Scale drops by starScale * 6 per second, reaching its 0.5 floor at about the time
            // the flight ends; e.g. starScale 20 is about 10 at t = 0.5.
            updateScale = Mathf.Max(updateScale - Time.deltaTime * frameRate * starScale, 0.5f);
            rectStar.localScale = Vector3.one * updateScale;

            canvasGroup.alpha = Mathf.Clamp(canvasGroup.alpha + Time.deltaTime * frameRate * 1f, 0f, 1f);

            // The clamp makes elapsedTime exactly 1 on the last step, so this equality test ends
            // the loop.
            if (elapsedTime == 1f)
            {
                _gradeAnimator.Play(_UIA_GRADE_UP, 0, 0f);
                if (_imgGradeIcon)
                    _imgGradeIcon.sprite = fcResourceManager.Load<Sprite>("UIH_HeroGrade_" + grade.ToString("000"), fcE_Preload_Type.None);
                canvasGroup.alpha = 1f;
                rectStar.gameObject.SetActive(false);
                break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Fall stage: the emblem appears 30 units above its base at START's end frame, fades in while
    /// settling, holds on READY, fades out, then the body effects start, every star is hidden and
    /// the canvas fade is re-armed; the skip flag is checked after each wait.
    /// </summary>
    private IEnumerator _PlayAction_GradeFall(int grade)
    {
        if (_gradeAnimator == null)
            yield break;

        fcUIUtil.SetActive(_btnTest2, false);

        float addHeight = 30f;
        float currentHeight = 30f;
        RectTransform rtGradeAnimation = _goGradeAnimation.transform as RectTransform;
        Vector3 gradePosition = new Vector3(0, _gradeAnimationPositionDefault + currentHeight, 0);
        rtGradeAnimation.anchoredPosition3D = gradePosition;
        _gradeAnimator.enabled = true;
        // Normalized time 1 jumps to the end of START instead of playing it, and the 0.01 update
        // applies it before the emblem becomes visible.
        _gradeAnimator.Play(_UIA_GRADE_START, 0, 1f);
        _gradeAnimator.Update(0.0100f);

        _gradeAnimatorCanvasGroup.alpha = 0f;

        yield return null;
        if (_isAnimationSkip) yield break;

        // Both values finish together: alpha rises 2 per second and the 30-unit offset falls 60
        // per second, so each takes 0.5 seconds.
        while (_gradeAnimatorCanvasGroup.alpha < 1f || currentHeight > 0f)
        {
            _gradeAnimatorCanvasGroup.alpha = Mathf.Clamp(_gradeAnimatorCanvasGroup.alpha + Time.deltaTime * 2f, 0f, 1f);
            currentHeight = Mathf.Clamp(currentHeight - Time.deltaTime * addHeight * 2f, 0, addHeight);
            gradePosition.y = _gradeAnimationPositionDefault + currentHeight;
            rtGradeAnimation.anchoredPosition3D = gradePosition;
            yield return null;
        }
        if (_isAnimationSkip) yield break;

        _gradeAnimator.Play(_UIA_GRADE_READY, 0, 0f);
        yield return new WaitForSeconds(1.1f);
        if (_isAnimationSkip) yield break;

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_UPGRADE_1_1, true);

        // Fades out at 1 per second, about one second from full alpha.
        while (_gradeAnimatorCanvasGroup.alpha > 0f)
        {
            _gradeAnimatorCanvasGroup.alpha = Mathf.Clamp(_gradeAnimatorCanvasGroup.alpha - Time.deltaTime * 1f, 0f, 1f);
            yield return null;
        }

        // Upgrade2 turns off Upgrade1; Upgrade3 is added only when not skipping.
        ShowUpgradeEffect(AdvancementAnimationType.Upgrade2);
        if(!_isAnimationSkip)
            ShowUpgradeEffect(AdvancementAnimationType.Upgrade3, false);
        
        yield return new WaitForSeconds(1f);
        if (_isAnimationSkip) yield break;

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.HERO_UPGRADE_1_2, true);
        // SetStar(0) activates no star, so every star is hidden.
        SetStar(0);
        _canvasFade.DOComplete();
        _canvasFade.SetData();
        yield return null;
    }

    /// <summary>
    /// Full sequence: hiding the confirm button marks the popup as busy until the end, and the skip
    /// button is shown only between the first frame and the end of the fall stage. A skip jumps
    /// over the fall and camera stages, but the model load and the grade-up always run.
    /// </summary>
    private IEnumerator _PlayAction_All()
    {
        if (_isTestPlay) _goTest.SetActive(false);
        _btnConfirm.gameObject.SetActive(false);
        yield return null;
        fcUIUtil.SetActive(_btnAnimationSkip, true);

        // Stages are started by name and awaited; StopAllCoroutines in ResetData ends them
        // together with this one.
        yield return StartCoroutine("_PlayAdvancement", _oldGrade);

        yield return new WaitForSeconds(0.5f);

        if(!_isAnimationSkip)
            yield return StartCoroutine("_PlayAction_GradeFall", _oldGrade);

        fcUIUtil.SetActive(_btnAnimationSkip, false);

        if (!_isAnimationSkip)
            yield return StartCoroutine("_PlayCameraAction");
        yield return null;

        yield return StartCoroutine("_PlayAction_GradeUp");
        yield return null;
        if (_isTestPlay) _goTest.SetActive(true);
        _btnConfirm.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows the first grade stars and hides the rest, then places each shown star with a size and
    /// anchored position chosen for that grade. Grade 0 hides every star; grades above 7 show stars
    /// without changing their layout.
    /// </summary>
    private void SetStar(int grade)
    {
        for (int i = 0; i < _lstStarIcon.Length; ++i)
        {
            bool active = i + 1 <= grade;
            if (_lstStarIcon[i].gameObject.activeSelf != active)
                _lstStarIcon[i].gameObject.SetActive(active);

            if (active)
            {
                switch (grade)
                {
                    case 1:
                            _lstStarIcon[i].sizeDelta = Vector2.one * 66;
                            _lstStarIcon[i].anchoredPosition = new Vector2(0, 13.5f);
                        break;
                    case 2:
                            _lstStarIcon[i].sizeDelta = Vector2.one * 55;
                            // Two stars stack vertically: y 33.5 for the first and -12 for the
                            // second.
                            _lstStarIcon[i].anchoredPosition = new Vector2(0, 33.5f - (i * 45.5f));
                        break;
                    case 3:
                            _lstStarIcon[i].sizeDelta = Vector2.one * 50;
                            if(i == 0)
                                _lstStarIcon[i].anchoredPosition = new Vector2(-0.82f, 29.8f);
                            else
                                _lstStarIcon[i].anchoredPosition = new Vector2((i * 2 - grade) * 24.3f, -4.5f - (Mathf.Max(0f, i - (grade - 1) * 0.5f)));
                        break;
                    case 4:
                            _lstStarIcon[i].sizeDelta = new Vector2(45, 44);
                            // Grade 4 is a 2x2 grid: x alternates -21.8 and 21.8, and y is 35 for
                            // the first two stars and -2 for the last two.
                            _lstStarIcon[i].anchoredPosition = new Vector2(-21.8f + ((i % 2) * 43.6f), 35f - (i * 0.5f < 1 ? 0 : 37));
                        break;
                    case 5:
                            _lstStarIcon[i].sizeDelta = new Vector2(39, 38);
                            if(i == 0)
                                _lstStarIcon[i].anchoredPosition = new Vector2(0.5f, 39);
                            else if (i < 3)
                                _lstStarIcon[i].anchoredPosition = new Vector2(i == 1 ? -30 : 30.2f, 18.5f);
                            else
                                _lstStarIcon[i].anchoredPosition = new Vector2(i == 3 ? -17.9f : 18.6f, -15.5f);
                        break;
                    case 6:
                    // Grades 6 and 7 share one layout of a large center star with small stars
                    // around it; only star 5 depends on the grade, at x 0.5 alone for 6 and moved
                    // left to -21.3 for 7, when star 6 joins it at 23.1.
                    case 7:
                            float size = i == 0 ? 56 : 27;
                            _lstStarIcon[i].sizeDelta = new Vector2(size, size);
                            if(i == 0)
                                _lstStarIcon[i].anchoredPosition = new Vector2(1f, 14.5f);
                            else if(i < 3)
                                _lstStarIcon[i].anchoredPosition = new Vector2(i == 1 ? -19.2f : 21, 41.3f);
                            else if(i < 5)
                                _lstStarIcon[i].anchoredPosition = new Vector2(i == 3 ? -35 : 34.7f, 10);
                            else if(i < 6)
                                _lstStarIcon[i].anchoredPosition = new Vector2(grade == 6 ? 0.5f : -21.3f, -18.5f);
                            else
                                _lstStarIcon[i].anchoredPosition = new Vector2(23.1f, -17.1f);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Public entry that moves the currently shown stars. The first call after ResetData gives each
    /// star a quick overshooting local drop of 10 to 29 units down and a tenth of that to the left,
    /// and shows the Upgrade1 effects. Every later call sends the stars over 1.2 seconds to the
    /// hero's head height, 2.25 units left of their world position, and plays the canvas fade.
    /// </summary>
    public void SetDropStarAnimation()
    {
        var isFirst = _dropCount == 0;
        // Head marker position of the current model, used as the target height for the later
        // drops.
        Vector3 heroHead = fcEffectMarker.GetMakerPosition(_goHero, fcEffectMarker.eMarkingPosition.Head);
        for (int i = 0; i < _lstStarIcon.Length; ++i)
        {
            if (!_lstStarIcon[i].gameObject.activeSelf)
                continue;

            var addValue = UnityEngine.Random.Range(isFirst ? 10 : 450, isFirst ? 30 : 500);
            // DOComplete finishes any DOTween tweens targeting this star before the new move is
            // set up.
            _lstStarIcon[i].DOComplete();
            _lstTweenPos[i].SetData();
            // The first drop works in local coordinates; later drops use world coordinates,
            // matching the transform.position target below.
            _lstTweenPos[i].isLocal = isFirst;
            _lstTweenPos[i].duration = isFirst ? 0.15f : 1.2f;
            _lstTweenPos[i].easeType = isFirst ? Ease.OutBack : Ease.OutExpo;
            if (isFirst)
            {
                _lstTweenPos[i].SetTargetValue(new Vector3(_lstStarIcon[i].anchoredPosition.x - (addValue * 0.1f), _lstStarIcon[i].anchoredPosition.y - addValue, 0f));
            }
            else
            {
                _lstTweenPos[i].SetTargetValue(new Vector3(_lstStarIcon[i].transform.position.x - 2.25f, heroHead.y, 0f));
            }
            _lstTweenPos[i].PlayAnimation();
        }
        
        if (isFirst)
            ShowUpgradeEffect(AdvancementAnimationType.Upgrade1);
        else
            _canvasFade.PlayAnimation();

        _dropCount++;
    }

    /// <summary>
    /// Creates one UI effect under parent, keeps it in the group for type and moves it to the UI
    /// layer; the group list is created on first use.
    /// </summary>
    private void AddUpgradeUIEffect(AdvancementAnimationType type, fcE_EFFECT_TYPE effectType, GameObject parent)
    {
        if (!_dicUpgradeEffect.ContainsKey(type))
            _dicUpgradeEffect[type] = new List<fcEffectObject>();

        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(effectType, parent, 1);
        effect.isNonLifeCycleEffect = true;
        _dicUpgradeEffect[type].Add(effect);
        fcUIUtil.SetLayerRecursively(effect.gameObject, fcLayer.p_ui);
    }

    /// <summary>
    /// Creates a world effect at the parent's marker position and attaches it to that marker; the
    /// group list is created on first use, and SetActiveUpgradeEffect later retargets it to the
    /// hero model.
    /// </summary>
    private void AddUpgradeEffect(AdvancementAnimationType type, fcE_EFFECT_TYPE effectType, GameObject parent, fcEffectMarker.eMarkingPosition markerType)
    {
        if (!_dicUpgradeEffect.ContainsKey(type))
            _dicUpgradeEffect[type] = new List<fcEffectObject>();

        fcEffectObject effect = fcSingleton<fcEffectManager>.Instance.CreateEffect(effectType, fcEffectMarker.GetMakerPosition(parent, markerType));
        effect.transform.localScale = Vector3.one;
        effect.isNonLifeCycleEffect = true;
        effect.SetMakerPosition(ref parent, markerType);
        _dicUpgradeEffect[type].Add(effect);
    }

    /// <summary>
    /// Switches a group on; with activeoffprevType true, every group of a lower stage is switched
    /// off as well, otherwise the other groups are left as they are.
    /// </summary>
    private void ShowUpgradeEffect(AdvancementAnimationType type, bool activeoffprevType = true)
    {
        SetActiveUpgradeEffect(type);
        SetOffUpgradeEffectOtherType(type, activeoffprevType);
    }

    /// <summary>
    /// For Upgrade2 to Upgrade5 the marker target is reset to the current model on each call,
    /// because the model is recreated for every sequence; the UI groups Upgrade1 and Upgrade6 keep
    /// their parents.
    /// </summary>
    private void SetActiveUpgradeEffect(AdvancementAnimationType type, bool active = true)
    {
        if (_dicUpgradeEffect.ContainsKey(type))
        {
            for (int i = 0; i < _dicUpgradeEffect[type].Count; ++i)
            {
                // marker for body effect.
                if(type > 0 && type < AdvancementAnimationType.Upgrade6)
                {
                    _dicUpgradeEffect[type][i].SetMarkerTarget(ref _goHero);
                }
                _dicUpgradeEffect[type][i].gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Turns off the groups below animationType, but only when the flag is set or animationType is
    /// Count; Count therefore covers every group.
    /// </summary>
    private void SetOffUpgradeEffectOtherType(AdvancementAnimationType animationType, bool activeoffprevType = true)
    {
        if(animationType == AdvancementAnimationType.Count || activeoffprevType)
        {
            for (AdvancementAnimationType type = AdvancementAnimationType.Upgrade1; type < animationType; type++)
                SetActiveUpgradeEffect(type, false);
        }
    }

    /// <summary>
    /// Sets a local rotation on every non-null effect of one group; used to turn Upgrade3 with the
    /// camera orbit.
    /// </summary>
    private void SetRotationUpgradeEffect(AdvancementAnimationType animationType, Quaternion rot)
    {
        if (_dicUpgradeEffect.ContainsKey(animationType))
        {
            for (int i = 0; i < _dicUpgradeEffect[animationType].Count; ++i)
            {
                if(_dicUpgradeEffect[animationType][i] != null)
                    _dicUpgradeEffect[animationType][i].transform.localRotation = rot;
            }
        }
    }

    void _OnHandle_ClickCover()
    {
    }

    /// <summary>
    /// Shows or hides the main part of the player status bar when one exists; it is hidden for the
    /// sequence and restored on close.
    /// </summary>
    private void SetTopMainActive(bool active)
    {
        if (fcUI_PlayerStatus.instance)
            fcUI_PlayerStatus.instance.SetMainActive(active);
    }

    /// <summary>
    /// Only records the request and hides the button; running stages see the flag at their next
    /// check.
    /// </summary>
    private void _OnHandle_AnimationSkip()
    {
        _isAnimationSkip = true;

        fcUIUtil.SetActive(_btnAnimationSkip, false);
    }

    /// <summary>
    /// Ignored while the sequence runs. Otherwise every effect is turned off, the status bar is
    /// shown again, the hero list is sent a Refresh message, the popup closes, and the advancement
    /// popup, when open, is asked to add its result experience.
    /// </summary>
    protected override void _CloseWindow()
    {
        if (isPlayAnimation)
            return;

        SetOffUpgradeEffectOtherType(AdvancementAnimationType.Count);
        SetTopMainActive(true);
        if (_goHeroPosition)
        {
            _goHeroPosition.SetActive(false);
        }

        fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Hero_List, (int)fcUI_HeroSettingPanel.fcE_Sub_Type.Refresh);
        base._CloseWindow();

        fcUI_HeroInfo_AdvancementPopup ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroInfo_AdvancementPopup>(fcE_UI_Type.Popup_Hero_List_Preview_Advancement);
        if(ui != null)
        {
            ui.UpgradeResultAddExp();
        }
    }
}
