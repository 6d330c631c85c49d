/*
 * Shows one hero as a card. UI widgets show grade, class, rarity, frames, name, badges, and the
 * card-count and card-exp bars, all filled from hero data. A live 3D model is drawn by a private
 * camera into a RenderTexture, which a RawImage displays inside the UI. Awake finds the child
 * widgets, wires the buttons, moves the 3D root out of the UI to its own world position and builds
 * the texture, camera and RawImage. SetCharacterStatusInfo refreshes only the 2D card, while
 * SetCharacter_Co also waits for the card's open animations, then loads the model, equips costumes
 * and places the camera. The card-count text is animated by JokerAnimation, and the aura and
 * upgrade effects follow the canvas alpha through SetActiveEffect.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/**
 * @class fcUI_HeroRenderView.
*/
public class fcUI_HeroRenderView : fcMono
{
    /// <summary>
    /// Counts live instances and is decremented in OnDestroy.
    /// </summary>
    private static int _instanceCount = 0;
    // Only ever increases, so each instance's 3D root gets a distinct world position.
    private static int _instanceSerial = 0;

    /// <summary>
    /// Width and height in pixels of the square RenderTexture. It is read only in Awake, so
    /// changing it afterwards does not affect a texture that already exists.
    /// </summary>
    [SerializeField] private int _textureSize = 512;
    /// <summary>
    /// Side length given to the RawImage's sizeDelta in Awake; the square texture is stretched to
    /// fill it.
    /// </summary>
    [SerializeField] private float _rawImageSize = 500;
    private GameObject _goHeroMask;
    /// <summary>
    /// UI parent of the RawImage. When it is not assigned in the inspector, Awake looks up a child
    /// named CharacterObject.
    /// </summary>
    [SerializeField] private GameObject _goCharacterObject;
    /// <summary>
    /// Root of the 3D part: camera, card-effect node and model. Awake detaches it from this
    /// object's hierarchy, so OnDestroy destroys it explicitly.
    /// </summary>
    [SerializeField] private GameObject _go3DObjectParent;
    /// <summary>
    /// Created in Awake under the 3D root. It renders only the character-preview culling mask into
    /// _renderTexture.
    /// </summary>
    private GameObject _goCamera;
    /// <summary>
    /// Instantiated hero model, or null when none is loaded. DestroyCharacterObject and OnDisable
    /// destroy the model and reset this field to null.
    /// </summary>
    private GameObject _goCharacter;
    private GameObject _goRawImage;
    private fcAnimationController _animation;
    /// <summary>
    /// Owned by this instance: it is created in Awake, and OnDestroy releases and destroys it.
    /// </summary>
    private RenderTexture _renderTexture;


    private Image _imgGrade;
    private Image _imgCardBg;
    private Image _imgCardCover;

    private Image _imgCardFrame;
    private Image _imgCardFrameBack;

    private Image _imgTypeFrame;
    private Image _imgClassIcon;
    private Image _imgGradeFrameFront;
    private Text _txtHeroName;
    /// <summary>
    /// Child of the camera that holds card effects. Its children are cleared whenever the model is
    /// removed or a new card effect is set.
    /// </summary>
    private GameObject _goCardEffect;
    /// <summary>
    /// Read only by the 3D branch of _SetHeroCardBg, which draws the background as a textured mesh
    /// in front of the camera.
    /// </summary>
    private MeshRenderer _cardBgRenderer;

    [SerializeField] private fcUI_ActionOpenWindow _scActionOpenWindow;
    [SerializeField] private fcUI_ClickAction_Wave _scActionWave;
    [SerializeField] private GameObject _goHeroCardNumberBar;
    [SerializeField] private Image _imgHeroCardNumberFill;
    [SerializeField] private Text _txtHeroCardNumber;
    [SerializeField] private Image _imgJokerCardNumberFill;
    [SerializeField] private GameObject _goUpgradeOnIcon;
    [SerializeField] private fcUIButton _btnHeroUpgrade;
    
    [SerializeField] private fcUIButton _btnHeroClassTip;
    [SerializeField] private fcUIButton _btnCardAmount;
    [SerializeField] private Text _txtCardExp;
    [SerializeField] private Image _imgCardExp;
    [SerializeField] private Image _imgHeroRarity;

    [SerializeField] private GameObject _goAbleUpgrade;
    [SerializeField] private fcUIButton _btnJoker;

    /// <summary>
    /// Chooses between the 2D Image background and the 3D mesh background in _SetHeroCardBg. Awake
    /// also shows or hides the Image according to this flag.
    /// </summary>
    private bool _isCardBg2D = true;
    private fcUIButton _previewShow_Btn;

    /// <summary>
    /// Interval in seconds between broadcasts in FixedUpdate. SetCharacterObject_Co resets it to 0,
    /// and each step raises it by half the frame time, up to 1 second.
    /// </summary>
    private float _updateHeroParticleDelay = 0.1f;
    /// <summary>
    /// Time accumulated since the last broadcast. It is reset to 0 once it reaches
    /// _updateHeroParticleDelay.
    /// </summary>
    private float _updateHeroParticleElapsedTime = 0f;

    /// <summary>
    /// Drives fading of the whole card. SetAlpha sets its alpha and raycast blocking, and
    /// SetActiveEffect hides the effects while its alpha is 0.
    /// </summary>
    protected CanvasGroup _canvasGroup;
    public CanvasGroup canvasGroup { get { return _canvasGroup; } }

    /// <summary>
    /// Table data for the current hero, or null when the hero key was not found.
    /// </summary>
    private fcDataInfoHero _heroData;
    /// <summary>
    /// Player state for the hero: grade, card count, card level and exp, and costumes. When it is
    /// null, the count bar, count button and joker button are hidden.
    /// </summary>
    private HeroInfo _heroInfo;
    private fcEffectObject _useJokerEffect;
    private fcEffectObject _specialCardFrameEffect;
    private fcEffectObject _upgradeEffect;
    /// <summary>
    /// Card-count animation currently running. It is stopped before a new one starts, so two
    /// coroutines never write the same text.
    /// </summary>
    private Coroutine _coJokerAnimation;
    /// <summary>
    /// Joker count written at the end of the last JokerAnimation. The next animation starts
    /// counting from this value.
    /// </summary>
    private int _useJokerCount;
    /// <summary>
    /// Set by SetIgnoreSpecialCardFrameEffect. While it is true, SetActiveEffect hides both effects
    /// whatever the alpha.
    /// </summary>
    private bool _isIgnoreEffect;
    /// <summary>
    /// Set by _SetCardCount when no upgrade data exists for the hero's next grade. While it is
    /// true, the upgrade button stays disabled.
    /// </summary>
    private bool _isMaxGrade;
    /// <summary>
    /// Set by _SetCardCount when the card-count fill reaches 1, meaning the hero has enough cards
    /// for the next grade.
    /// </summary>
    private bool _isAbleUpgrade;

    /// <summary>
    /// Badge Images collected in Awake from BadgePosition_01, _02 and so on. Index i pairs with
    /// _lstHeroSpecTypeText[i].
    /// </summary>
    private List<Image> _lstHeroSpecIcon = new List<Image>();
    /// <summary>
    /// Tooltip text for each badge slot, kept the same length as _lstHeroSpecIcon.
    /// _SetHeroAttributeIcon fills it.
    /// </summary>
    private List<string> _lstHeroSpecTypeText = new List<string>();
    /// <summary>
    /// Runs once per instance: finds the widgets, wires the listeners and builds the off-screen 3D
    /// setup. The serial is raised before the 3D root is positioned, so the first instance sits at
    /// x = -200.
    /// </summary>
    void Awake()
    {
        _instanceCount++;
        _instanceSerial++;


        // Hero Type Button
        if (_btnHeroClassTip)
        { 
            // Holding the class button shows the class tooltip, and releasing it closes the
            // tooltip.
            _btnHeroClassTip.onPressDown.AddListener(_OnHandleShowClassToolTip);
            _btnHeroClassTip.onPressUp.AddListener(_OnHandleCloseToolTip);
        }
       

        // The setters below null-check each of these fields before use, so a card prefab may leave
        // out any of these children.
        fcUIUtil.FindComponent(gameObject, "GradeIcon", ref _imgGrade, false);
        fcUIUtil.FindComponent(gameObject, "HeroCardBG", ref _imgCardBg, false);
        fcUIUtil.FindComponent(gameObject, "CardFrame", ref _imgCardFrame, false);
        fcUIUtil.FindComponent(gameObject, "CardFrameBack", ref _imgCardFrameBack, false);
        fcUIUtil.FindComponent(gameObject, "TypeFrame", ref _imgTypeFrame, false);
        fcUIUtil.FindComponent(gameObject, "TypeIcon", ref _imgClassIcon, false);
        fcUIUtil.FindComponent(gameObject, "FrameFront", ref _imgGradeFrameFront, false);
        fcUIUtil.FindComponent(gameObject, "HeroName", ref _txtHeroName, false);
        fcUIUtil.FindComponent(gameObject, "HeroCardCover", ref _imgCardCover, false);
        fcUIUtil.FindComponent(gameObject, "HeroRarity", ref _imgHeroRarity, false);
        
        // Collects badge slots numbered from 01 upward with two-digit names, and stops at the
        // first missing number. For example, children _01, _02 and _04 give only two slots.
        for (int _i = 1; ; _i++)
        {
            GameObject _goBg = fcUIUtil.FindChild(gameObject, "BadgePosition_" + _i.ToString("00"));
            if (!_goBg)
                break;
           
            Image _tempImg = _goBg.GetComponent<Image>();
            _lstHeroSpecIcon.Add(_tempImg);

            // An empty placeholder keeps both lists the same length. The real tooltip text is
            // stored when the badge is shown.
            string _specText = string.Empty;
            _lstHeroSpecTypeText.Add(_specText);

            fcUIButton _tempBtn = _goBg.GetComponent<fcUIButton>();
            if (_tempBtn)
            {
                // Copied into a per-iteration local so each lambda captures its own index. The
                // button on BadgePosition_03 passes 2.
                int _icurrentIndex = _i - 1;
                _tempBtn.onPressDown.AddListener(() =>
                {
                    _OnHandleShowSpecTypeToolTip(_icurrentIndex);
                });
                _tempBtn.onPressUp.AddListener(_OnHandleCloseToolTip);
            }

            // Badges start hidden; _SetHeroAttribute shows only the ones it fills.
            _goBg.SetActive(false);
        }

        if (_imgCardCover != null)
            _imgCardCover.gameObject.SetActive(false);

        if (_goHeroMask == null)
            _goHeroMask = fcUIUtil.FindChild(this.gameObject, "HeroMask");

        if (_goCharacterObject == null)
            _goCharacterObject = fcUIUtil.FindChild(this.gameObject, "CharacterObject");

        if (_go3DObjectParent == null)
            _go3DObjectParent = fcUIUtil.FindChild(this.gameObject, "3DObject");
        if (_go3DObjectParent)
        {
            // Moved to the scene root, so the UI canvas transform does not move, scale or turn the
            // camera and model.
            _go3DObjectParent.transform.SetParent(null);
            _go3DObjectParent.transform.localScale = Vector3.one;
            _go3DObjectParent.transform.rotation = Quaternion.identity;
            // Each instance gets a distinct x position, 100 units apart: serial 1 gives -200 and
            // serial 2 gives -300. This keeps the 3D roots of several cards separated in the
            // world.
            _go3DObjectParent.transform.localPosition = new Vector3(-100.0f - 100.0f * _instanceSerial, 0f, 0f);
        }

        if (_renderTexture == null)
        {
            // Square texture with a 16-bit depth buffer, so the model renders with depth testing;
            // ARGB32 keeps an alpha channel.
            _renderTexture = new RenderTexture(_textureSize, _textureSize, 16, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
            _renderTexture.useMipMap = false;
            _renderTexture.antiAliasing = 1;
            _renderTexture.filterMode = FilterMode.Trilinear;
            _renderTexture.Create();
            _renderTexture.name = "Character_RenderTexture";
        }

        if (_goCamera == null)
        {
            // The camera sits under the 3D root and moves with it. Its culling mask limits it to
            // the character-preview layer.
            _goCamera = new GameObject("CharacterCamera");
            fcUIUtil.ChangeParent(_goCamera, _go3DObjectParent);
            Camera _tempCam = _goCamera.AddComponent<Camera>();
            _tempCam.clearFlags = CameraClearFlags.SolidColor;
            _tempCam.targetTexture = _renderTexture;
            _tempCam.nearClipPlane = 0.1f;
            _tempCam.farClipPlane = 100;
            _tempCam.fieldOfView = 50f;
            _tempCam.cullingMask = fcLayer.p_cullmask_character_preview;
            // The background is cleared with zero alpha, so areas of the texture without a model
            // are transparent.
            _tempCam.backgroundColor = new Color(0.58823529411764705882352941176471f, 0.58823529411764705882352941176471f, 0.58823529411764705882352941176471f, 0f);
            _goCamera.transform.localPosition = Vector3.zero;
            _goCamera.transform.localScale = Vector3.one;
            _goCamera.transform.localRotation = Quaternion.identity;


            // Card effects are parented to the camera, so they stay fixed in view when
            // SetCharacterObject_Co moves or turns the camera.
            _goCardEffect = new GameObject("CardEffect");
            fcUIUtil.ChangeParent(_goCardEffect, _goCamera);
            _goCardEffect.transform.localPosition = Vector3.zero;
            _goCardEffect.transform.localScale = Vector3.one;



        }

        if (_goRawImage == null)
        {
            // The RawImage shows the camera's output inside the UI, under _goCharacterObject.
            _goRawImage = new GameObject("RawImage");
            fcUIUtil.ChangeParent(_goRawImage, _goCharacterObject);
            RawImage _rawImageScript = _goRawImage.AddComponent<RawImage>();
            _rawImageScript.texture = _renderTexture;

            RectTransform _tr = _goRawImage.GetComponent<RectTransform>();
            _tr.anchoredPosition3D = Vector3.zero;
            _tr.localScale = new Vector3(1, 1, 1);
            _tr.sizeDelta = new Vector2(_rawImageSize, _rawImageSize);
        }


        if (_imgCardBg)
        {
            // The 2D background Image is visible only in 2D mode.
            _imgCardBg.gameObject.SetActive(_isCardBg2D);
        }

        // Upgrade
        if (_btnHeroUpgrade )
        {
			// The upgrade button opens the advancement popup for the current hero.
			_btnHeroUpgrade.onClick.AddListener(_OnClickUpgradePopupButton);
        }
        if (_btnJoker)
        {
			// The joker button opens the same advancement popup, with its extra flag set to true.
			_btnJoker.onClick.AddListener(_OnClickShowJokerPopup);
        }
        // alpha용 기본 캔버스 그룹
        if (!_canvasGroup)
        {
            // Reuses an existing CanvasGroup and adds one only when none is found, so SetAlpha and
            // SetActiveEffect have one to read.
            _canvasGroup = gameObject.GetComponent<CanvasGroup>();
            if (!_canvasGroup)
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
        }

        if (_btnCardAmount)
        {
            // Holding the card-count button shows the hero card tooltip, and releasing it closes
            // the tooltip.
            _btnCardAmount.onPressDown.AddListener(_OnHandleShowHeroStatCardNumMulti);
            _btnCardAmount.onPressUp.AddListener(_OnHandleCloseToolTip);
        }

        // A button is added to the HeroMask child at runtime, so tapping the model area opens the
        // costume preview.
        _previewShow_Btn = fcUIUtil.FindChild(this.gameObject, "HeroMask").AddComponent<fcUIButton>();
        _previewShow_Btn.onClick.AddListener(_OnClickPreview);
        // Upgrade controls start off and the joker button hidden, because _heroInfo is still null
        // at this point.
        SetEnableUpgradeButton(false);
        SetisAbleUpgrade(false);

        _isAbleUpgrade = false;
        _isMaxGrade = false;
    }

    /// <summary>
    /// If the preview popup is open on its Costume tab, the current hero info is sent to it through
    /// a sync notification. Otherwise a costume preview popup is opened with the loaded model and
    /// the hero data.
    /// </summary>
    void _OnClickPreview()
    {
        var _preview = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_HeroPreviewManager>(fcE_UI_Type.Popup_Hero_List_Preview);
        if (_heroInfo != null && _preview != null && _preview.IsActiveHeroInfo(fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume))
        {
            fcSyncSendInfoExtend.Notify(new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroPanel_Costume_PreviewShow) { _data_object = _heroInfo });
        }
        else
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Costume, new fcUI_HeroRenderView_CostumePreview.HeroPreviewInfo(_goCharacter, _heroData), fcE_Canvas_SortOrder.Popup);
        }
    }
    /// <summary>
    /// Releases the texture's GPU memory before destroying the asset. It then destroys the detached
    /// 3D root, which is not a child of this object and would otherwise stay in the scene.
    /// </summary>
    void OnDestroy()
    {
        _instanceCount--;

        if (_renderTexture)
        {
            if (_renderTexture.IsCreated())
                _renderTexture.Release();

            Destroy(_renderTexture);
            _renderTexture = null;
        }

        if (_go3DObjectParent)
        {
            _go3DObjectParent.SetActive(true);
            fcUIUtil.DestroyObject(_go3DObjectParent);
        }
    }

    /// <summary>
    /// Turns on the hero-view image-based lighting, and shows the 3D root again after OnDisable hid
    /// it.
    /// </summary>
    void OnEnable()
    {
        fcSingleton<fcUIManager>.Instance.EnableHeroRenderViewIBL();
        fcUIUtil.SetActive(_go3DObjectParent, true);
    }

    /// <summary>
    /// Destroys the loaded model and the card effects, then hides the 3D root. After the object is
    /// enabled again, SetCharacter_Co must run again to show a model.
    /// </summary>
    void OnDisable()
    {
        if (_goCharacter != null)
        {
            _animation = null;
            // Destroy takes effect at the end of the frame, so the field is cleared now. Otherwise
            // FixedUpdate and SetChangeHeroPose could still use the model.
            Transform _t = _goCharacter.transform.parent.Find(_goCharacter.name);
            GameObject.Destroy(_t.gameObject);
            _goCharacter = null;
        }

        if (_goCardEffect)
        {
            fcUIUtil.DestroyChildren(_goCardEffect.transform);
        }

        fcUIUtil.SetActive(_go3DObjectParent, false);
    }
    /// <summary>
    /// While a model is loaded, broadcasts SetEnableUpdateScreenRateSize(true) to its components at
    /// a growing interval. Components without that method are skipped because no receiver is
    /// required.
    /// </summary>
    void FixedUpdate()
    {
        if (_goCharacter != null)
        {
            // Worked example with 0.02 s steps: a new model starts with a delay of 0, which grows
            // by 0.01 each step. The first broadcasts come almost every step, and the interval
            // reaches the 1 s cap after 2 seconds.
            _updateHeroParticleDelay = Mathf.Min(1f, _updateHeroParticleDelay + Time.deltaTime / 2f);
            _updateHeroParticleElapsedTime += Time.deltaTime;
            if (_updateHeroParticleElapsedTime >= _updateHeroParticleDelay)
            {
                _updateHeroParticleElapsedTime = 0f;
                _goCharacter.BroadcastMessage("SetEnableUpdateScreenRateSize", true, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    /// <summary>
    /// 캐릭터의 UI 정보를 설정
    /// </summary>
    /// <param name="hero_key"> character data </param>
    public IEnumerator SetCharacter_Co(int hero_key, HERO_GRADE_TYPE grade, HeroInfo hero_info, bool isEnableUpgradeButton = false)
    {
        // Callers can yield on this to wait until the model has loaded and been placed.
        yield return StartCoroutine(SetCharacterObject_Co(hero_key, grade, hero_info, isEnableUpgradeButton));
    }
    /// <summary>
    /// Refreshes only the 2D card for a hero and leaves any loaded model, camera and card effect
    /// unchanged. Its steps match the first half of SetCharacterObject_Co.
    /// </summary>
    public void SetCharacterStatusInfo(int heroKey, HERO_GRADE_TYPE grade, HeroInfo hero_info, bool isEnableUpgradeButton = false)
    {
        // For an unknown key, this clears _heroInfo and hides the joker button, while the other
        // widgets keep their previous content.
        _heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero);
        if (_heroData == null)
        {
            _heroInfo = null;
            SetEnableUpgradeButton(false);
            SetisAbleUpgrade(false);

            fcUIUtil.SetActive(_btnJoker, false);
            return;
        }

        _heroInfo = hero_info;


        _SetHeroRarity(_heroData._heroRarity);
        _SetHeroGrade(grade);
        _SetHeroClass(_heroData._heroClass);
        SetHeroCardFrame(_heroData._heroRarityRender);
        SetHeroCardFrameBack(grade);
        fcHeroCardEffectInfo _effect_info = fcSingleton<fcEffectManager>.Instance.FindHeroCardEffectInfo(_heroData._cardEffectKey);
        if (_effect_info != null)
        {
            _SetHeroCardBg(_effect_info._cardBg);
            _SetHeroCover(_effect_info._cardCover);
        }
        _SetGradeFrameFront(_heroData._heroRarityRender);
        _SetHeroName(_heroData._name);
        _SetHeroAttribute(_heroData);
        // _SetCardCount must run before the button calls below, because it sets _isMaxGrade and
        // _isAbleUpgrade, which those calls read.
        _SetCardCount(_heroInfo, _heroData);

        SetCardEffect(_heroInfo, _heroData);

        if (_imgTypeFrame)
        {
            _imgTypeFrame.enabled = false;
        }

        // The button is enabled only when the caller allows it and a next grade exists.
        // SetisAbleUpgrade reads the button's enabled state, so this call must come first.
        SetEnableUpgradeButton(isEnableUpgradeButton && !_isMaxGrade);
        SetisAbleUpgrade(isEnableUpgradeButton && _isAbleUpgrade);
    } 
    /// <summary>
    /// Removes the old model and fills the 2D card. It then waits for the card's open and wave
    /// animations to finish, and finally loads, dresses and places the 3D model.
    /// </summary>
    private IEnumerator SetCharacterObject_Co(int heroKey, HERO_GRADE_TYPE grade, HeroInfo hero_info, bool isEnableUpgradeButton = false)
    {
        // 기존 캐릭터 삭제
        DestroyCharacterObject();

        _heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero);
        if (_heroData == null)
        {
            _heroInfo = null;
            SetEnableUpgradeButton(false);
            SetisAbleUpgrade(false);

            fcUIUtil.SetActive(_btnJoker, false);
            yield break;
        }

        _heroInfo = hero_info;
        // Restarting the broadcast interval at 0 makes the new model receive the FixedUpdate
        // message at once, then less and less often.
        _updateHeroParticleDelay = 0f;
        _updateHeroParticleElapsedTime = 0f;
        _SetHeroRarity(_heroData._heroRarity);
        _SetHeroGrade(grade);

        _SetHeroClass(_heroData._heroClass);
        SetHeroCardFrame(_heroData._heroRarityRender);
        SetHeroCardFrameBack(grade);
        fcHeroCardEffectInfo _effect_info = fcSingleton<fcEffectManager>.Instance.FindHeroCardEffectInfo(_heroData._cardEffectKey);
        if (_effect_info != null)
        {
            _SetHeroCardBg(_effect_info._cardBg);
            _SetHeroCover(_effect_info._cardCover);
        }
   
        _SetGradeFrameFront(_heroData._heroRarityRender);
        _SetHeroName(_heroData._name);
        _SetHeroAttribute(_heroData);

        _SetCardCount(_heroInfo, _heroData);

        SetCardEffect(_heroInfo, _heroData);

        if (_imgTypeFrame)
        {
            _imgTypeFrame.enabled = false;
        }

        // Waits each frame until the open-window animation reports done, so the model does not
        // appear part way through it. Without that component, it waits a single frame.
        if (_scActionOpenWindow != null)
        {
            while (!_scActionOpenWindow.isAnimationDone)
            {
                yield return null;
            }
        }
        else
        {
            yield return null;
        }

        // Then waits, frame by frame, for the wave animation to end, if a wave action is assigned.
        if(_scActionWave != null)
        {
            while(_scActionWave.isAnimationEnded == false)
            {
                yield return null;
            }
        }
        // If the prefab cannot be loaded, the coroutine ends without a model and skips the
        // upgrade-button updates at its end.
        GameObject _pfLoad = fcResourceManager.LoadPrefab(_heroData._hero_prefab, fcE_Preload_Type.Skip);
        if (_pfLoad == null)
            yield break;

        _goCharacter = fcCombineCharacter.LoadCharacterPrefabAndInstantiate(_heroData._hero_prefab, fcE_Preload_Type.Skip);
        _animation = _goCharacter.AddComponent<fcAnimationController>();

        fcFrameData _frame_data = _goCharacter.GetComponent<fcFrameData>();
        if (_frame_data)
        {
            _frame_data.enabled = false;
        }

        // animation 속성 설정
        _animation = _goCharacter.GetComponent<fcAnimationController>();
        if (_animation && _animation.p_animator)
        {
            // AlwaysAnimate keeps the animator updating whatever the visibility of the model's
            // renderers.
            _animation.p_animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        }

        // 장착 의상 장착
        if (_heroInfo != null)
        {
            // Equips each costume key that is non-zero and has costume data. A key of 0 marks an
            // empty slot, and keys without data are skipped.
            fcHeroEquipCostumeInfo normal_costume = fcSingleton<fcPlayerInfo>.Instance.GetHeroEquipCostuemInfo(_heroInfo.hero_no);
            for (int i = 0; i < normal_costume.costume_key_list.Length; i++)
            {
                if (normal_costume.costume_key_list[i] == 0)
                    continue;

                fcDataInfoCostume costume_data = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(normal_costume.costume_key_list[i], fcE_DATAINFO_TYPE.Costume);
                if (costume_data == null)
                    continue;

                fcCombineCharacter.EquipCharacterParts(_goCharacter, costume_data._model, _heroInfo.costume_view_option, costume_data._costume_type);
            }
        }

        // Multiplies the local scales of every ancestor of the 3D root, then sets the root's local
        // scale to the reciprocal so its world scale is 1. For example, one parent at (2,2,2)
        // gives (0.5,0.5,0.5). With no parent, the loop does nothing and the scale stays (1,1,1).
        Transform _t_parent = _go3DObjectParent.transform.parent;
        Vector3 _mul_scale = Vector3.one;
        while(_t_parent != null)
        {
            _mul_scale.Scale(_t_parent.transform.localScale);
            _t_parent = _t_parent.transform.parent;
        }
        _mul_scale.x = 1 / _mul_scale.x;
        _mul_scale.y = 1 / _mul_scale.y;
        _mul_scale.z = 1 / _mul_scale.z;

        _go3DObjectParent.transform.localScale = _mul_scale;

        // The model is placed at the root's origin with no rotation and unit scale. The camera
        // position set below is relative to the same root.
        fcUIUtil.ChangeParent(_goCharacter, _go3DObjectParent);
        _goCharacter.transform.localPosition = Vector3.zero;
        _goCharacter.transform.localRotation = Quaternion.identity;
        _goCharacter.transform.localScale = Vector3.one;

        Camera characterCamera = _goCamera.GetComponent<Camera>();
        // Field of view, position and rotation come from the card-effect entry. Without an entry,
        // the camera keeps its previous settings.
        if(_effect_info != null)
        {
            characterCamera.fieldOfView = _effect_info._uiCameraFOV;
            _goCamera.transform.localPosition = _effect_info._uiCameraPosition;
            _goCamera.transform.localRotation = Quaternion.Euler(_effect_info._uiCameraRotation.x, _effect_info._uiCameraRotation.y, _effect_info._uiCameraRotation.z);
        }

        _animation.PlayPose("Pose1");
        SetChangeCardEffect(_heroData._cardEffectKey);

        // Fades the newly placed model in over 0.5 seconds.
        fcTimer_CharacterCardFadeIn.Begin(_goCharacter, 0.5f);

        SetEnableUpgradeButton(isEnableUpgradeButton && !_isMaxGrade);
        SetisAbleUpgrade(isEnableUpgradeButton && _isAbleUpgrade);
    }
    /// <summary>
    /// Replaces the card effect under the camera with the one for effectKey. With no model loaded
    /// it does nothing at all; with an unknown key it only clears the old effects.
    /// </summary>
    public void SetChangeCardEffect(int effectKey)
    {
        if (_goCharacter == null)
        {
            return;
        }

        fcUIUtil.DestroyChildren(_goCardEffect.transform);

        fcHeroCardEffectInfo _effect_info = fcSingleton<fcEffectManager>.Instance.FindHeroCardEffectInfo(effectKey);
        if (_effect_info == null)
            return;

        fcSingleton<fcEffectManager>.Instance.CreateHeroCardEffect(_goCardEffect, effectKey);
    }
    
    /// <summary>
    /// Adds a UI_Eff_CardFrame instance to the card-effect node without clearing existing effects,
    /// and copies the prefab's local transform onto it.
    /// </summary>
    public void CreateCardPluckEffect()
    {
        GameObject _effectPrefab = fcResourceManager.LoadPrefab("UI_Eff_CardFrame", fcE_Preload_Type.None);
        GameObject _newEffect = GameObject.Instantiate(_effectPrefab);
        fcUIUtil.ChangeParent(_newEffect, _goCardEffect);
        fcUIUtil.SetTransform(_newEffect.transform, _effectPrefab.transform);
    }
    /// <summary>
    /// Plays the named animation on the current model; the call is ignored when no model is loaded.
    /// </summary>
    public void SetChangeHeroPose(string animationName)
    {
	    if(_animation != null)
	    {
		    _animation.Play(animationName);
	    }
	}

    #region SetHeroGrade

    // 그레이드 이미지 설정
    private void _SetHeroGrade(HERO_GRADE_TYPE grade)
    {
        if (_imgGrade != null)
        {
            Sprite _sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroGradeSpriteName(grade), fcE_Preload_Type.None);
            if (_imgGrade != null)
            {
                _imgGrade.sprite = _sprite;
            }
        }
    }

    private void _SetHeroClass(fcE_HERO_CLASS heroClass)
    {
        if (_imgClassIcon != null)
        {
            Sprite _sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroClassIcon(heroClass), fcE_Preload_Type.None);
            if (_imgClassIcon != null)
            {
                _imgClassIcon.sprite = _sprite;
            }
        }
    }

    /// <summary>
    /// Keeps the previous sprite when loading fails, whereas the grade and class setters assign
    /// whatever Load returns.
    /// </summary>
    private void _SetHeroRarity(HERO_RARITY_TYPE heroRarity)
    {
        if(_imgHeroRarity != null)
        {
            Sprite _sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroRarityHeroPreviewSpritename(heroRarity), fcE_Preload_Type.None);
            if(_sprite != null)
            {
                _imgHeroRarity.sprite = _sprite;
            }
        }
    }

    // 카드 배경 이미지 설정
    private void _SetHeroCardBg(string cardBgName)
    {
        // In 3D mode, an empty name clears the texture. The mesh z position is 35.06 × 20 / camera
        // FOV: at FOV 20 it is 35.06, and at FOV 40 it is 17.53.
        if (_cardBgRenderer && !_isCardBg2D)
        {
            if (cardBgName != string.Empty)
                _cardBgRenderer.material.mainTexture = fcResourceManager.Load<Texture>(cardBgName, fcE_Preload_Type.Skip);
            else
                _cardBgRenderer.material.mainTexture = null;

            _cardBgRenderer.gameObject.transform.localPosition = new Vector3(0f, 0f, 35.06f * (20f / _goCamera.GetComponent<Camera>().fieldOfView));
        }
        else if (_imgCardBg && _isCardBg2D)
        {
            // In 2D mode, an empty name clears the sprite.
            if (cardBgName != string.Empty)
                _imgCardBg.sprite = fcResourceManager.Load<Sprite>(cardBgName, fcE_Preload_Type.Skip);
            else
                _imgCardBg.sprite = null;
        }
    }

    // 영웅 커버 이미지 설정
    private void _SetHeroCover(string cardCoverName)
    {
        if (_imgCardCover)
        {
            // The cover is shown only for a non-empty name. An empty name hides it and leaves the
            // old sprite assigned.
            _imgCardCover.gameObject.SetActive(cardCoverName.Length > 0);

            if (cardCoverName.Length > 0)
                _imgCardCover.sprite = fcResourceManager.Load<Sprite>(cardCoverName, fcE_Preload_Type.None);
        }
    }

    // 영웅 이름 설정
    private void _SetHeroName(string heroName)
    {
        if (_txtHeroName != null)
        {
            _txtHeroName.text = heroName;
        }
    }


    public void SetHeroCardFrame(fcDataInfoHeroRarityRender rarityRender)
    {
        if (_imgCardFrame)
        {
            _imgCardFrame.sprite = fcResourceManager.Load<Sprite>(rarityRender.resourceCardFrameImg, fcE_Preload_Type.None);
        }
    }
    public void SetHeroCardFrameBack(HERO_GRADE_TYPE heroGrade)
    {
        if (_imgCardFrameBack)
        {
            _imgCardFrameBack.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroCardFrameBackSpriteName(heroGrade), fcE_Preload_Type.None);
        }
    }
    private void _SetHeroMoveType(MOVE_TYPE moveType)
    {
    }
    /// <summary>
    /// Shows badge slot index with the given sprite and stores its tooltip text. It returns false
    /// and changes nothing when the index is outside the collected slots or the slot has no Image;
    /// callers then do not advance their slot counter.
    /// </summary>
    private bool _SetHeroAttributeIcon(int index, string spriteName, string tooltipText)
    {
        if (index < 0 || index >= _lstHeroSpecIcon.Count)
            return false;

        Image _tempImg = _lstHeroSpecIcon[index];
        if(_tempImg == null)
        {
            return false;
        }
        _tempImg.gameObject.SetActive(true);
        _tempImg.sprite = fcResourceManager.Load<Sprite>(spriteName, fcE_Preload_Type.None);

        _lstHeroSpecTypeText[index] = tooltipText;

        return true;
    }

    /** 
     * @brief 스페셜 속성 보이기	 	 	 	
     * @param heroData	
	*/
	private void _SetHeroAttribute(fcDataInfoHero heroData)
    {
        // Hides every badge first, so a hero with fewer attributes does not keep badges from the
        // previous hero.
        foreach(var _icon in _lstHeroSpecIcon)
        {
            _icon.gameObject.SetActive(false);
        }

        if (heroData == null)
        {
            return;
        }

        int _iCount = 0;

        // Slots fill in order: attack type first, then transform and change mode when flagged. A
        // hero with change mode but no transform shows change mode in slot 1.
        if(_SetHeroAttributeIcon(_iCount, "UI_Badge_" + heroData._attackType.ToString(), fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_SpecType_" + heroData._attackType.ToString() , true)))
        {
            _iCount++;
        }

        if (heroData._isAbleTransform && _SetHeroAttributeIcon(_iCount, "UI_Badge_TransformType", fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_SpecType_Transform", true)))
        {
            _iCount++;
        }
        if (heroData._isAbleChangeMode && _SetHeroAttributeIcon(_iCount, "UI_Badge_ChangeModeType", fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_SpecType_ChangeMode", true)))
        {
            _iCount++;
        }
    }

    private void _SetGradeFrameFront(fcDataInfoHeroRarityRender rarityRender)
    {
        if (_imgGradeFrameFront)
        {
            // The front frame is drawn only when its resource name is non-empty.
            _imgGradeFrameFront.enabled = (rarityRender.resourceCardFrameFrontImg.Length != 0);
            if (_imgGradeFrameFront.enabled)
            {
                _imgGradeFrameFront.sprite = fcResourceManager.Load<Sprite>(rarityRender.resourceCardFrameFrontImg, fcE_Preload_Type.None);
            }
        }
    }
    
    private void _OnHandleShowClassToolTip()
    {
        if (!_btnHeroClassTip)
            return;

        fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(_btnHeroClassTip.gameObject,
            fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_Class_" + _heroData._heroClass.ToString(), true), new Vector3(0f, 5f, 0f));
    }

    /// <summary>
    /// Shows the tooltip stored for this badge; indexes at or past the end of the list are ignored.
    /// </summary>
    private void _OnHandleShowSpecTypeToolTip(int index)
    {
        if(index >= _lstHeroSpecIcon.Count)
            return;

        fcUI_PlayerTooltip.p_instance.ShowNormalTooltip(_lstHeroSpecIcon[index].gameObject, _lstHeroSpecTypeText[index], new Vector3(0f, 15f, 0f));
    }

    private void _OnHandleShowHeroStatCardNumMulti()
    {
        // Without both hero data and hero info there is no card count to show, so no tooltip
        // opens.
        if (_heroData == null || _heroInfo == null)
        {
            return;
        }

        fcUI_PlayerTooltip.p_instance.ShowHeroCardTooltip(_btnCardAmount.gameObject, _heroInfo, new Vector3(130f, -15f, -20f));
    }

    private void _OnHandleCloseToolTip()
    {
        fcUI_PlayerTooltip.p_instance.CloseTooltip();
    }
    

    #endregion

    #region Change SetGrade
    /// <summary>
    /// Computes upgrade readiness and the card-count and card-exp bars. Cards needed come from
    /// upgrade data for the hero's rarity and current grade. At or above the configured max grade
    /// there is no data, so the count is shown alone with a full bar in the off color.
    /// </summary>
    public void _SetCardCount(HeroInfo hero_info, fcDataInfoHero heroData, int useJokerCount = 0, bool skipAnimation = false)
    {
        _isAbleUpgrade = false;
        _isMaxGrade = false;

        fcUIUtil.SetActive(_goHeroCardNumberBar, hero_info != null);
        fcUIUtil.SetActive(_goUpgradeOnIcon, hero_info != null);
        if (_btnCardAmount != null)
            fcUIUtil.SetActive(_btnCardAmount.gameObject, hero_info != null);

        if (hero_info == null)
            return;

        fcDataInfoHeroUpgrade _upgradeData = null;
        if (hero_info.grade < fcSingleton<fcDataManager>.Instance._other_data._heroMaxGrade)
            _upgradeData = fcSingleton<fcDataManager>.Instance.GetHeroUpgradeData(heroData._heroRarity, (HERO_GRADE_TYPE)hero_info.grade);

        if (_upgradeData != null)
        {

            if (_imgHeroCardNumberFill)
            {
                // Example: 15 cards of 20 needed gives 0.75 with the off color and no upgrade. 25
                // of 20 is capped at 1, takes the on color and allows an upgrade.
                _imgHeroCardNumberFill.fillAmount = Mathf.Min(1f, hero_info.card_cnt / (float)(_upgradeData._heroCardNum));
                _imgHeroCardNumberFill.color = _imgHeroCardNumberFill.fillAmount == 1f ? fcUIUtil.HERO_UPGRADE_ON_COLOR : fcUIUtil.HERO_UPGRADE_OFF_COLOR;
                _isAbleUpgrade = _imgHeroCardNumberFill.fillAmount == 1f;
            }

            if (null != _coJokerAnimation)
                StopCoroutine(_coJokerAnimation);
            // The coroutine writes the count text and the joker fill. It animates from the
            // previous joker count to useJokerCount.
            _coJokerAnimation = StartCoroutine(JokerAnimation(hero_info.card_cnt, useJokerCount, _upgradeData._heroCardNum, skipAnimation));
            
        }
        else
        {
            if (_imgHeroCardNumberFill)
            {
                _imgHeroCardNumberFill.fillAmount = 1f;
                _imgHeroCardNumberFill.color = fcUIUtil.HERO_UPGRADE_OFF_COLOR;
            }
             
            if (_imgJokerCardNumberFill)
                _imgJokerCardNumberFill.fillAmount = 0.0f;

            if (_txtHeroCardNumber)
            {
                fcGameText.SetText("UI_HeroAmountSolo");
                fcGameText.Replace("{value}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, hero_info.card_cnt));
                _txtHeroCardNumber.text = fcGameText.p_temp_text;
            }

            _isMaxGrade = true;
        }

        if (_txtCardExp)
        {
            float _rate = 0;

            // The exp fill is progress within the current level: (exp − total at level−1) / (total
            // at level − total at level−1). Example: totals 100 and 250 with exp 175 give 0.5 and
            // the text 50.00%. Missing level data counts as a total of 0.
            if (_heroInfo.card_level < fcSingleton<fcDataManager>.Instance.GetCardLevelMax(_heroData._heroRarity))
            {
                int parityMinAccExp = GetLevelUpAccExp(_heroData._heroRarity, _heroInfo.card_level - 1);
                int parityMaxAccExp = GetLevelUpAccExp(_heroData._heroRarity, _heroInfo.card_level);

                _rate = (float)(_heroInfo.card_exp - parityMinAccExp) / (float)(parityMaxAccExp - parityMinAccExp);
                // Equal totals with exp at the same value give 0/0, which is NaN and is shown as
                // 0.
                if (float.IsNaN(_rate))
                {
                    _rate = 0;
                }

                _txtCardExp.text = string.Format("{0:f2}%" , _rate * 100.0f);
                _imgCardExp.fillAmount = _rate;
            }
            else
            {
                _txtCardExp.text = fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_CardEXP_MAX", true);
                _imgCardExp.fillAmount = 1.0f;
            }
        }


        // The upgrade icon stays visible only while a next grade exists, overriding the earlier
        // activation based on hero_info.
        fcUIUtil.SetActive(_goUpgradeOnIcon, _upgradeData != null);
    }

    /// <summary>
    /// For 0.1 seconds, moves the joker fill and count text from cardCnt plus the previous joker
    /// count to cardCnt plus useJokerCnt. It then writes the final values. Example: 10 cards,
    /// previous 0, new 4 and 20 needed: the text counts 10 to 14 and the fill ends at 0.7. With
    /// skip set, only the final values are written.
    /// </summary>
    private IEnumerator JokerAnimation(int cardCnt, int useJokerCnt, int maxCnt, bool skip = false)
    {
        if (skip == false)
        {
            fcBattleUI_ActionTime timer = new fcBattleUI_ActionTime(0.1f);
            timer.Reset();

            bool isUp = _useJokerCount < useJokerCnt ? true : false;
            int realAddJokerCount = Mathf.Abs(useJokerCnt - _useJokerCount);

            // Updates once per frame until the timer's rate reaches exactly 1.
            while (timer.ActionTimeRate != 1f)
            {
                timer.Update();

                float count = 0f;

                if (isUp)
                    count = cardCnt + _useJokerCount + timer.ActionTimeRate * realAddJokerCount;
                else
                    count = cardCnt + _useJokerCount - timer.ActionTimeRate * realAddJokerCount;

                if (_imgJokerCardNumberFill)
                    _imgJokerCardNumberFill.fillAmount = Mathf.Min(1f, count / (float)maxCnt);

                if (_txtHeroCardNumber)
                {
                    fcGameText.SetText("UI_HeroAmountNormal");
                    // The cast truncates, so an animated count of 12.7 shows as 12.
                    fcGameText.Replace("{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, (int)count));
                    fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, maxCnt));
                    _txtHeroCardNumber.text = fcGameText.p_temp_text;
                }
                yield return new WaitForEndOfFrame();
            }
        }
        
        if (_imgJokerCardNumberFill)
            _imgJokerCardNumberFill.fillAmount = Mathf.Min(1f, (cardCnt + useJokerCnt) / (float)maxCnt);

        if (_txtHeroCardNumber)
        {
            fcGameText.SetText("UI_HeroAmountNormal");
            fcGameText.Replace("{currentValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, cardCnt + useJokerCnt));
            fcGameText.Replace("{needValue}", fcUIUtil.ConvertNumberAsciiType(NumberConvertType.Small, maxCnt));
            _txtHeroCardNumber.text = fcGameText.p_temp_text;
        }
        // Stored so the next animation starts from this joker count.
        _useJokerCount = useJokerCnt;
    }

    /// <summary>
    /// Replaces any previous joker effect with a new one on the count text, moved forward in z, and
    /// passes 2 seconds to SetDestroyLoop.
    /// </summary>
    public void SetUseJokerEffect()
    {
        if (_useJokerEffect != null)
        {
            fcUIUtil.DestroyObject(_useJokerEffect.gameObject);
        }

        _useJokerEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.UseJoker, _txtHeroCardNumber.gameObject);
        _useJokerEffect.transform.localPosition = new Vector3(0, 0, -10);
        _useJokerEffect.SetDestroyLoop(2f);
    }

    /// <summary>
    /// Creates the aura and upgrade effects at most once each, and only when their condition holds.
    /// SetActiveEffect then decides visibility; effects that already exist are not recreated here.
    /// </summary>
    private void SetCardEffect(HeroInfo hero_info, fcDataInfoHero heroData)
    {
        if (heroData != null
            && hero_info != null)
        {
            // The aura applies from Unique rarity upward, by enum order, at grade 4 or higher.
            bool isAbleCardFrameEffect = (hero_info == null ? false : (int)heroData._heroRarity >= (int)HERO_RARITY_TYPE.Unique && hero_info.grade >= 4);
            if (_specialCardFrameEffect == null && isAbleCardFrameEffect)
            {
                _specialCardFrameEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.SpecialAuraHeroCardFrame, this.gameObject);
                _specialCardFrameEffect.transform.localPosition = new Vector3(0, 0, -10);
                _specialCardFrameEffect.SetUIParticleSystemControl();
				_specialCardFrameEffect.isNonLifeCycleEffect = true;
				fcUIUtil.SetLayerRecursively(_specialCardFrameEffect.gameObject, fcLayer.p_ui);
            }

            bool isAbleUpgrade = fcSingleton<fcPlayerInfo>.Instance.IsAbleHeroUpgrade(_heroInfo, _heroData);
            // The upgrade effect is attached to the upgrade button, so it needs that button to
            // exist.
            if(_upgradeEffect == null && isAbleUpgrade && _btnHeroUpgrade)
            {
                _upgradeEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.HeroAbleUpgradeLobby, _btnHeroUpgrade.gameObject);
                _upgradeEffect.transform.localPosition = new Vector3(0, 0, -10);
                _upgradeEffect.SetUIParticleSystemControl();
				_upgradeEffect.isNonLifeCycleEffect = true;
				fcUIUtil.SetLayerRecursively(_upgradeEffect.gameObject, fcLayer.p_ui);
			}
        }

        SetActiveEffect();
    }

    /// <summary>
    /// Returns the accumulated exp for a card level, or 0 when the table has no entry for that
    /// level.
    /// </summary>
    private int GetLevelUpAccExp(HERO_RARITY_TYPE rarityType, int level)
    {
        fcDataInfoCardLevelUp _tempInfo = fcSingleton<fcDataManager>.Instance.GetCardLevelUpData(rarityType, level);
        return _tempInfo == null ? 0 : _tempInfo._accExp;
    }
    #endregion

    #region Destroy Character
    /// <summary>
    /// Removes the model and all card effects but keeps the camera, texture and 3D root for the
    /// next model.
    /// </summary>
    public void DestroyCharacterObject()
    {
        if (_goCharacter != null)
        {
            _animation = null;
            Transform _t = _goCharacter.transform.parent.Find(_goCharacter.name);
            GameObject.Destroy(_t.gameObject);
            _goCharacter = null;
        }

        if (_goCardEffect)
        {
            fcUIUtil.DestroyChildren(_goCardEffect.transform);
        }
    }

    #endregion
    private void _OnClickUpgradePopupButton()
    {
        if(_heroInfo != null)
        {
                fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Advancement, new fcUI_HeroInfo_AdvancementPopup.AdvancementOpenInfo(_heroInfo), fcE_Canvas_SortOrder.Popup);
        }
    }

    private void _OnClickShowJokerPopup()
    {
        if (_heroInfo != null)
        {
            fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Hero_List_Preview_Advancement, new fcUI_HeroInfo_AdvancementPopup.AdvancementOpenInfo(_heroInfo, true), fcE_Canvas_SortOrder.Popup);
        }
    }

    /// <summary>
    /// At alpha 0 the card stops blocking raycasts, so taps pass through it; any other alpha blocks
    /// them. The effects are then re-evaluated.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (_canvasGroup)
        {
            _canvasGroup.alpha = alpha;
            _canvasGroup.blocksRaycasts = (_canvasGroup.alpha == 0.0f ? false : true);
        }

        SetActiveEffect();
    }

    /// <summary>
    /// Effects can show only while a CanvasGroup exists, its alpha is above 0 and effects are not
    /// ignored. The aura also needs the rarity and grade condition, and the upgrade effect needs
    /// the player's upgrade check.
    /// </summary>
    public void SetActiveEffect()
    {
        bool _bEnableEffect = _canvasGroup == null ? false : _canvasGroup.alpha > 0f && !_isIgnoreEffect;
        if (_specialCardFrameEffect)
        {
            bool _active = _bEnableEffect ? (_heroInfo == null ? false : (int)_heroData._heroRarity >= (int)HERO_RARITY_TYPE.Unique) && _heroInfo.grade >= 4 : false;
            SetActiveEffect(_specialCardFrameEffect, _active, this.gameObject, 0);
        }

        if(_upgradeEffect)
        {
            bool _active = _bEnableEffect ? fcSingleton<fcPlayerInfo>.Instance.IsAbleHeroUpgrade(_heroInfo, _heroData) : false;
            SetActiveEffect(_upgradeEffect, _active, this.gameObject, 0);
            if(_upgradeEffect.IsActiveSelf)
            {
                // While the upgrade effect is active, its local scales are reset to 1 after the
                // next fixed step.
                StartCoroutine(SetLocalScaleEffect(_upgradeEffect.transform));
            }
        }
    }

    private IEnumerator SetLocalScaleEffect(Transform tr)
    {
        yield return new WaitForFixedUpdate();
        fcUIUtil.SetLocalScaleRecursively(tr, Vector3.one);
    }

    /// <summary>
    /// Forces both effects on or off without checking alpha or the hero conditions.
    /// </summary>
    public void SetActiveEffect(bool active)
    {
        SetActiveEffect(_specialCardFrameEffect, active, this.gameObject, 0);
        SetActiveEffect(_upgradeEffect, active, this.gameObject, 0);
    }

    private void SetActiveEffect(fcEffectObject effectObj, bool active, GameObject parent, int renderQueue)
    {
        if (active)
        {
            // When activating, the sorting order is set relative to the parent first; deactivating
            // only hides the effect.
            fcSingleton<fcEffectManager>.Instance.SetSortingOrderAndRenderQueue(effectObj, parent, 0);
        }

        fcUIUtil.SetActive(effectObj, active);
    }

    /// <summary>
    /// Toggles the upgrade button's enabled state and the joker button's interactable flag. The
    /// joker button is visible whenever hero info exists, whatever isEnable is.
    /// </summary>
    private void SetEnableUpgradeButton(bool isEnable)
    {
        if (_btnHeroUpgrade)
        {
            _btnHeroUpgrade.enabled = isEnable;
        }

        if(_btnJoker)
        {
            _btnJoker.interactable = isEnable;
        }

        fcUIUtil.SetActive(_btnJoker, _heroInfo != null);
    }

    private void SetisAbleUpgrade(bool isUpgrade)
    {
        // The ready marker shows only when the upgrade button's component is enabled, so
        // SetEnableUpgradeButton must run first.
        bool _isEnableButton = _btnHeroUpgrade == null ? false : _btnHeroUpgrade.enabled;
        fcUIUtil.SetActive(_goAbleUpgrade, _isEnableButton && isUpgrade);
    }

    public void RemoveUseJokerEffect()
    {
        // Hides the joker effect before destroying it, because Destroy completes only at the end
        // of the frame.
        fcUIUtil.SetActive(_useJokerEffect, false);
        if(_useJokerEffect != null)
        {
            fcUIUtil.DestroyObject(_useJokerEffect.gameObject);
        }
    }

    /// <summary>
    /// Takes effect on the next SetActiveEffect or SetAlpha call and does not hide effects
    /// immediately.
    /// </summary>
    public void SetIgnoreSpecialCardFrameEffect(bool isIgnore)
    {
        _isIgnoreEffect = isIgnore;
    }
}
