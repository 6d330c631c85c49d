/*
 * Fills and animates one card slot of a ten-card draw result. SetData fills a hero info view,
 * which it creates on first use, and sets the new and jackpot marks and the count gained. It also
 * sets alpha to 0, so the slot stays hidden until PlayAnimation fades it in or SkipAnimation shows
 * it at once. The fade, text-scale and item-scale tweens are chained through end callbacks added
 * in Awake: after the fade the count text pops and the unique effect is checked, and after the
 * text pop its scale is pinned and any pending herald notice is sent. AttachToolTip binds the
 * button to a hero skill tooltip, and OnBeginDrag can suppress that tooltip when a drag starts
 * before the press delay has passed.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class fcUI_CardPluck_TenMultiItem : fcMono
{
    private RectTransform _rtTransform;
    /// <summary>
    /// Looks up the RectTransform on first access and caches it for GetScrollPosY.
    /// </summary>
    public RectTransform rtTransform
    {
        get
        {
            if (_rtTransform == null)
            {
                _rtTransform = GetComponent<RectTransform>();
            }
            return _rtTransform;
        }
    }
    
    [SerializeField] private fcUIButton _btn;

    [SerializeField]
    private fcUI_ClickAction_Wave _btn_wave;
    
    [SerializeField] private GameObject _goHeroPosition;
    /// <summary>
    /// Instantiated from a prefab under _goHeroPosition on the first SetData and reused by every
    /// later call.
    /// </summary>
    private fcUI_HeroCommonInfo      _heroCommonInfo;
    
    //위치 effect용도
    public GameObject p_goEffectPosition
    {
        get { return _goEffectPosition; }
    }

    [SerializeField]
    private Text _txtCount;

    [SerializeField]
    private CanvasGroup _canvasGroup;
    //new
    [SerializeField]
    private GameObject _goNewTag;
    
    [SerializeField]
    private GameObject _goJackpot;
    
    [SerializeField]
    private fcTweenCanvasGroupFade _twFade;
    
    [SerializeField]
    private fcTweenScale _twScale;
    
    [SerializeField]
    private fcTweenScale _twScaleText;

    [SerializeField]
    private GameObject _goEffectPosition;
    /// <summary>
    /// Created only when the effect must be shown while the slot is fully opaque; stays null until
    /// then.
    /// </summary>
    private fcEffectObject _effectUnique;

    /// <summary>
    /// Copied from the hero data in SetData and read again by the fade-end callback and
    /// SkipAnimation.
    /// </summary>
    private HERO_RARITY_TYPE _rarityType = HERO_RARITY_TYPE.Common;

    
    private Vector3 _tooltipPos = Vector3.zero;

    public fcUI_HeroCommonInfo p_HeroCommonInfo
    {
        get { return _heroCommonInfo; }
    }

    private bool _isJackPot = false;
    public bool isjackPot
    {
        get { return _isJackPot; }
    }

    /// <summary>
    /// Nonzero means a herald notice is still owed; _SendJackPotHerald sends it and resets this to
    /// 0, so each SetData value goes out at most once.
    /// </summary>
    private uint _heraldMessageNo = 0;

    /// <summary>
    /// When positive, the tooltip opens on the delayed press event instead of press-down, and
    /// OnBeginDrag compares it with the time since press-down.
    /// </summary>
    private float _btnDelayTime = 0;
    /// <summary>
    /// One-shot flag that swallows the next tooltip open; it is cleared after each open attempt, on
    /// close and in SetData.
    /// </summary>
    private bool _ignoreTooltip = false;
    private void Awake()
    {
        if (_twFade)
        {
            _twFade.AddEndEventCallback(PlayAnimationText);
            // SetActiveEffect shows the effect only when alpha is exactly 1, so this re-check at
            // fade end is the point where the unique effect can appear if the fade leaves the
            // group opaque.
            _twFade.AddEndEventCallback(delegate { SetActiveEffect(_rarityType == HERO_RARITY_TYPE.Unique); }, false);
        }

        if (_twScaleText)
        {
            _twScaleText.AddEndEventCallback(ResetTextSize);
            _twScaleText.AddEndEventCallback(_SendJackPotHerald, false);
        }

        if (_twScale)
        {
            _twScale.AddEndEventCallback(ResetScale);
        }
    }

    private void CreateEffect()
    {
        //카드 특수효과 저장
        if(_goEffectPosition != null)
            _effectUnique = fcUIUtil.CreateScrollItemUIEffect(fcE_EFFECT_TYPE.CardPluckTenMulti_UniqueCard, gameObject);
    }
    
    /// <summary>
    /// Clears all listeners on the three press events before adding new ones, so repeated calls do
    /// not stack handlers. The tooltip position is computed once here and reused by every
    /// _ShowTooltip; with no target, a 100-unit upward offset is passed.
    /// </summary>
    public void AttachToolTip(GameObject goTarget, GameObject parent)
    {
        
        if (_btn)
        {
            _btn.pressDownEventDelay = _btnDelayTime;
            _btn.onPressDownDelay.RemoveAllListeners();
            _btn.onPressDown.RemoveAllListeners();
            _btn.onPressUp.RemoveAllListeners();
            
            if(_btnDelayTime > 0)
                _btn.onPressDownDelay.AddListener(_ShowTooltip);
            else
                _btn.onPressDown.AddListener(_ShowTooltip);
            
            _btn.onPressUp.AddListener(CloseTooltip);
        }

        _tooltipPos = fcUI_PlayerTooltip.p_instance.CalcTooltipPosition(
        fcUI_PlayerTooltip.TooltipType.Hero_Skill, goTarget,
        goTarget == null ? new Vector3(0.0f, 100.0f, 0.0f) : Vector3.zero, parent);
    }
    
    public void SetData(TransplantInfo info)
    {
        
        const bool active = true;
        // Hiding first also makes the SetActiveEffect call below hide the effect, because alpha is
        // no longer 1.
        SetAlpha(false);
        
        _heraldMessageNo = info._heraldMessageNo;
        
        if (_heroCommonInfo == null)
        {
            GameObject go = fcResourceManager.LoadPrefabAndInstantiate(AssetName.Prefab.HERO_COMMON_INFO);
            go.transform.SetParent(_goHeroPosition.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            _heroCommonInfo = go.GetComponent<fcUI_HeroCommonInfo>();
        }
        
        _heroCommonInfo.SetData(info._heroInfo, active, true, false, true);

        _rarityType = _heroCommonInfo.characterData._heroRarity;

        fcUIUtil.SetActive(_goJackpot, info._isfirstjackpot || info._issecondjackpot);

        // Shows only the cards this draw added. For example, card_cnt 7 with _oldCardCount 4 shows
        // "x3"; a result of zero or less hides the text.
        SetCountText(info._heroInfo.card_cnt - info._oldCardCount);
        
        if (_goNewTag)
        {
            _goNewTag.SetActive(info._isNewHero);
        }
        
        _isJackPot = info._isfirstjackpot || info._issecondjackpot;
        
        SetActiveEffect(_rarityType == HERO_RARITY_TYPE.Unique);

        _ignoreTooltip = false;
    }

    /// <summary>
    /// While alpha is anything other than 1 the effect is hidden, whatever active says; otherwise
    /// it is created on first need and then toggled.
    /// </summary>
    private void SetActiveEffect(bool active)
    {
        if (_canvasGroup.alpha != 1.0f)
        {
            fcUIUtil.SetActive(_effectUnique, false);
        }
        else
        {
            if (active && _effectUnique == null)
            {
                CreateEffect();
            }
            fcUIUtil.SetActive(_effectUnique, active);
        }
    }
    
    /// <summary>
    /// Jumps straight to the revealed state: full alpha, the text pop and scale with no delay, then
    /// the effect check, which now sees alpha 1.
    /// </summary>
    public void SkipAnimation()
    {
        SetAlpha(true);
        PlayAnimationText();
        PlayAnimationScale(0.0f);
        SetActiveEffect(_rarityType == HERO_RARITY_TYPE.Unique);
    }

    public void PlayAnimation(float delay)
    {
        if (_twFade)
        {
            _twFade.delay = delay;
            _twFade.PlayAnimation();
        }
        // The scale starts 0.1 after the fade delay, so a delay of 0.5 fades in at 0.5 and scales
        // at 0.6.
        PlayAnimationScale(delay + 0.1f);
    }

    public void PlayAnimationText()
    {
        if (_twScaleText)
        {
            _twScaleText.PlayAnimation();
        }
    }

    private void _SendJackPotHerald()
    {
        if (_heraldMessageNo > 0)
        {
            fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.NotifyHeraldMessageReq(_heraldMessageNo);
            _heraldMessageNo = 0;
        }
    }

    public void PlayAnimationScale(float delay)
    {
        if (_twScale)
        {
            _twScale.delay = delay;
            _twScale.PlayAnimation();
        }
    }
    
    private void ResetScale()
    {
        if (_twScale)
        {
            transform.localScale = _twScale._targetValue;
        }
    }

    private void ResetTextSize()
    {
        if (_twScaleText)
        {
            _twScaleText.transform.localScale = _twScaleText._targetValue;
        }

        var canvas = fcUIUtil.FindParentComponent<Canvas>(transform);

        // Turns on the hero info effect once the text pop has finished.
        _heroCommonInfo.SetEffect(true);
    }

    private void SetCountText(int count)
    {
        fcUIUtil.SetActive(_txtCount, count > 0);
        
        if (_txtCount)
        {
            if (count >0)
            {
                _txtCount.text = string.Format("x{0}", count);
            }
        }
    }

    private void SetAlpha(bool active)
    {
        if (_canvasGroup)
        {
            _canvasGroup.alpha = active == true ? 1 : 0;
        }
    }

    /// <summary>
    /// If the drag begins sooner than the press delay after press-down, the pending delayed tooltip
    /// is ignored. For example, with a 0.5 s delay and a drag after 0.2 s, 0.5 &gt; 0.2 sets the
    /// flag.
    /// </summary>
    public void OnBeginDrag()
    {
        if (_btnDelayTime > 0)
        {
            var diffTime = (DateTime.Now - _btn.clickDownTime);
            _ignoreTooltip = _btnDelayTime > diffTime.TotalSeconds;
        }
        else
        {
            _ignoreTooltip = false;
        }
    }

    private void _ShowTooltip()
    {
        if (!_ignoreTooltip)
        {
            fcUI_PlayerTooltip.p_instance.ShowTooltip(fcUI_PlayerTooltip.TooltipType.Hero_Skill,
                _tooltipPos, _heroCommonInfo.heroInfo.hero_no, null);
        }

        _ignoreTooltip = false;
    }
    
    public  void CloseTooltip()
    {
        _ignoreTooltip = false;
        fcUI_PlayerTooltip.p_instance.CloseTooltip(false);
    }

    /// <summary>
    /// Stops the button's coroutines before closing, and passes true to CloseTooltip where
    /// CloseTooltip on this class passes false.
    /// </summary>
    public void CancelTooltip()
    {
        if (_btn)
        {
            _btn.StopAllCoroutinesCustom();
        }
        fcUI_PlayerTooltip.p_instance.CloseTooltip(true);
    }

    /// <summary>
    /// Example: pivot.y 0.5, cellSize 200 and anchoredPosition.y -350 give 0.5 × 200 + 350 = 450.
    /// </summary>
    public float GetScrollPosY(float cellSize)
    {
        //pivot이 0...x면 1에서 뺀 값으로. 1.0 => 0, 0.3 => 0.7
        float halfHeight = 1.0f - rtTransform.pivot.y;
        float lineSize = cellSize * halfHeight;
        //anchor값이 음수면 bottom에 기준이 되어있다는 뜻이므로 낮추어 주어야 함.
        //그러므로 posY가 음수일 때 값을 맞춰줌.
        return  lineSize + Mathf.Abs(rtTransform.anchoredPosition.y);
    }

    /// <summary>
    /// Turning raycast blocking off stops the whole slot from receiving pointer events through its
    /// canvas group.
    /// </summary>
    public void EnableEvent(bool isblockRaycast)
    {
        if(_canvasGroup)
            _canvasGroup.blocksRaycasts = isblockRaycast;
    }
}
