/*
 * Shows a short-lived banner for a character's skill: the attacker's face, the skill icon and
 * name, and up to seven abnormal-effect icons. Awake finds every child by name. SetData fills the
 * banner and snaps it to one of eight anchors, chosen by team, the left-hand UI option and screen
 * orientation. Update slides it in from a side offset toward that anchor, fades it over its last
 * half second and destroys it when _lifeTime runs out. While the banner is alive, Update picks the
 * anchor again if the orientation changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_SkillDescription : MonoBehaviour
{
    /// <summary>
    /// Matches the number of BuffIcon_0N children looked up in Awake; abnormal entries beyond this
    /// count are not shown.
    /// </summary>
    const int MAX_BUFF_ICONS = 7;
    private Image _imgFace;
    private Image _imgSkillIcon;
    private Image _imgBackground;

    public Color backgroundColor = Color.white;
    public Color skillBgColor = Color.white;
    public Color frameColor = Color.white;

    private Image _imgskillBg;
    private Image _imgFrame;

    private Image[] _imgBuffIcons = new Image[MAX_BUFF_ICONS];

    private Text _txtSkillName;
    private GameObject _goAnchorSkillDescPosition_Left_H;
    private GameObject _goAnchorSkillDescPosition_Right_H;
    private GameObject _goAnchorSkillDescPosition_Left_V;
    private GameObject _goAnchorSkillDescPosition_Right_V;

    private GameObject _goAnchorEnemySkillDescPosition_Left_H;
    private GameObject _goAnchorEnemySkillDescPosition_Right_H;
    private GameObject _goAnchorEnemySkillDescPosition_Left_V;
    private GameObject _goAnchorEnemySkillDescPosition_Right_V;

    fcCharacter _attacker;

    public float _lifeTime = 2.0f;
    /// <summary>
    /// Horizontal distance the banner starts from its anchor; SetData may negate it, and the first
    /// Update scales it by localScale.x.
    /// </summary>
    private float _startPosition = 300;
    private Vector3 _targetPosition = Vector3.zero;
    private float _moveSpeed = 800;

    bool _updatePosition = false;

    CanvasGroup _canvasGroup;

    bool _isLandscape;

    // Use this for initialization
    void Awake()
    {
        _imgFace = fcUIUtil.FindChild(gameObject, "HeroIcon").GetComponent<Image>();
        _imgSkillIcon = fcUIUtil.FindChild(gameObject, "SkillIcon").GetComponent<Image>();
        _imgBackground = fcUIUtil.FindChild(gameObject, "Background").GetComponent<Image>();
        _imgskillBg = fcUIUtil.FindChild(gameObject, "SkillBG").GetComponent<Image>();
        _imgFrame = fcUIUtil.FindChild(gameObject, "Frame").GetComponent<Image>();
        for (int i = 0; i < MAX_BUFF_ICONS; ++i)
        {
            // Children are named BuffIcon_01 to BuffIcon_07; all start hidden, and SetData shows
            // only the slots it fills.
            _imgBuffIcons[i] = fcUIUtil.FindChild(gameObject, string.Format("BuffIcon_0{0}", (i + 1))).GetComponent<Image>();
            _imgBuffIcons[i].gameObject.SetActive(false);
        }
        _txtSkillName = fcUIUtil.FindChild(gameObject, "Name").GetComponent<Text>();
        _goAnchorSkillDescPosition_Left_H = fcUIUtil.FindChild(gameObject, "SkillDescPosition_Left_H");
        _goAnchorSkillDescPosition_Right_H = fcUIUtil.FindChild(gameObject, "SkillDescPosition_Right_H");
        _goAnchorSkillDescPosition_Left_V = fcUIUtil.FindChild(gameObject, "SkillDescPosition_Left_V");
        _goAnchorSkillDescPosition_Right_V = fcUIUtil.FindChild(gameObject, "SkillDescPosition_Right_V");

        _goAnchorEnemySkillDescPosition_Left_H = fcUIUtil.FindChild(gameObject, "EnemySkillDescPosition_Left_H");
        _goAnchorEnemySkillDescPosition_Right_H = fcUIUtil.FindChild(gameObject, "EnemySkillDescPosition_Right_H");
        _goAnchorEnemySkillDescPosition_Left_V = fcUIUtil.FindChild(gameObject, "EnemySkillDescPosition_Left_V");
        _goAnchorEnemySkillDescPosition_Right_V = fcUIUtil.FindChild(gameObject, "EnemySkillDescPosition_Right_V");

        _canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
        // A CanvasGroup is added when missing because Update fades the whole banner through its
        // alpha.
        if (_canvasGroup == null)
        {
            _canvasGroup = this.gameObject.AddComponent<CanvasGroup>();
        }
	}

    void Update()
    {
        if (_updatePosition == false)
        {
            // 기획에서 2(한글 너비 2기준)로 나눈 값에서 모든 ui가 1280x720기준으로 만들어져서 600 -> 300으로 변경
            _startPosition = _startPosition * this.transform.localScale.x;
            // Example: the default 300, negated to -300 by the right-hand setting, becomes -150 at
            // scale 0.5, so the banner starts 150 units toward negative x from the anchor.
            Vector3 newPos = _targetPosition;
            newPos.x = newPos.x + _startPosition;
            this.transform.position = newPos;
            _updatePosition = true;
        }

        // Moves at most _moveSpeed units per second; a 150-unit offset at 800 per second closes in
        // under 0.2 seconds.
        this.transform.position = Vector3.MoveTowards(this.transform.position, _targetPosition, Time.deltaTime * _moveSpeed);

        _lifeTime -= Time.deltaTime;
        if (_lifeTime < 0.5f)
        {
            // Alpha falls by deltaTime each frame, so over the last half second it drops by about
            // 0.5 before the object is destroyed.
            _canvasGroup.alpha -= Time.deltaTime;
        }
        if(_lifeTime < 0)
        {
            DestroyObject(this.gameObject);
        }
        else
        {
            // 혹시나 해서 체크 해보자
            if (_isLandscape != !fcUIUtil.IsScreenOrientationVertical())
            {
                _isLandscape = !_isLandscape;
                UpdateChangeViewOnEnable();
            }
        }
    }

    public void SetData(fcCharacter attacker, fcDataInfoSkill skillData)
    {
        if(attacker == null || skillData == null)
        {
            // Without an attacker or skill data there is nothing to show, so the banner removes
            // itself.
            DestroyObject(this.gameObject);
            return;
        }

        fcUIUtil.UISpriteAsyncSet(attacker.characterData._icon, _imgFace);

        Sprite iconSprite = fcResourceManager.Load<Sprite>(skillData._skill_icon, fcE_Preload_Type.None);
        if (iconSprite != null)
        {
            _imgSkillIcon.sprite = iconSprite;
        }

        if(_txtSkillName != null)
        {
            _txtSkillName.text = skillData._skill_name;
        }

        // _isLandscape and _attacker must be set before UpdateChangeViewOnEnable, because
        // GetTargetposition reads both.
        _isLandscape = Screen.height < Screen.width;
        _attacker = attacker;
        // 위치는 뷰 상황에 따라 달라진다.
        UpdateChangeViewOnEnable();

        // index counts filled icon slots, not list entries, so entries skipped for missing data or
        // effect info leave no gap.
        int index = 0;
        for (int i = 0; i < skillData._list_skill_abnormal.Count; ++i)
        {
            if( MAX_BUFF_ICONS <= index)
            {
                break;
            }

            fcDataInfoAbnormal abnormalData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoAbnormal>(skillData._list_skill_abnormal[i]._key, fcE_DATAINFO_TYPE.Abnormal);
            if(abnormalData == null)
            {
                continue;
            }
            fcAbnormalEffectInfo abnormalEffectInfo = fcSingleton<fcEffectManager>.Instance.FindAbnormalEffectInfo(abnormalData._abnormal_type, abnormalData._effect_index);
            if(abnormalEffectInfo == null)
            {
                continue;
            }
            Sprite abnormalSprite = fcResourceManager.Load<Sprite>(abnormalEffectInfo._icon, fcE_Preload_Type.None);
            _imgBuffIcons[index].sprite = abnormalSprite;
            _imgBuffIcons[index].gameObject.SetActive(true);
            ++index;
        }

        // 방향은 소지지(or 능력)에 따라 달라진다. 설정에 따라 이동 방향이 달라짐
        if (fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand == false)
        {
            // The sign decides which side the banner slides in from; this runs after the target is
            // set, so only the start offset flips.
            _startPosition = -_startPosition;
        }

        // Only enemy banners are recolored; our team keeps the colors already on the images.
        if (attacker.isOurTeam == false)
        {
            _imgBackground.color = backgroundColor;
            _imgskillBg.color = skillBgColor;
            _imgFrame.color = frameColor;
        }

        // Offsets from the anchor using the unscaled value; the first Update positions the banner
        // again using the scaled offset.
        Vector3 newPos = this.transform.position;
        newPos.x = newPos.x + _startPosition;
        this.transform.position = newPos;
	}

    void UpdateChangeViewOnEnable()
    {
        _targetPosition = GetTargetposition();
        gameObject.transform.position = _targetPosition;
    }

    /// <summary>
    /// Chooses among eight anchors by team, then the left-hand option, then landscape versus
    /// portrait, and returns the position computed from that anchor's RectTransform.
    /// </summary>
    public Vector3 GetTargetposition()
    {
        GameObject anchorObject = null;
        if(_attacker.isOurTeam == true)
        {
            if(fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand == true)
            {
                anchorObject = _isLandscape ? _goAnchorSkillDescPosition_Left_H : _goAnchorSkillDescPosition_Left_V;
            }
            else
            {
                anchorObject = _isLandscape ? _goAnchorSkillDescPosition_Right_H : _goAnchorSkillDescPosition_Right_V;
            }
        }
        else
        {
            if (fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand == true)
            {
                anchorObject = _isLandscape ? _goAnchorEnemySkillDescPosition_Left_H : _goAnchorEnemySkillDescPosition_Left_V;
            }
            else
            {
                anchorObject = _isLandscape ? _goAnchorEnemySkillDescPosition_Right_H : _goAnchorEnemySkillDescPosition_Right_V;
            }
        }

        var anchorTransform = anchorObject.GetComponent<RectTransform>();

        return fcUIUtil.ComputeFlexiblePosition(anchorTransform);
    }
}
