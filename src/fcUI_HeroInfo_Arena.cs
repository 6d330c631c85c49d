/*
 * Shows one hero card in an arena lineup. SetData fills the portrait, class, grade, level and
 * order count from the hero and its data entry, keeps the rarity and side for later, and can hook
 * the join tween's start and end callbacks. The card's slot is animationIndex, which SetData
 * resets to -1, so a caller must set it before PlayAnimation will move the card. StartSpawn then
 * drains the time gauge over the rarity's join time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroInfo_Arena : fcMono
{
    [SerializeField] Image _imgFace = null;
    [SerializeField] Image _imgClass = null;
    [SerializeField] Image _imgGrade = null;
    [SerializeField] Text _txtLevel = null;
    [SerializeField] Image _imgRarityBackground = null;
    [SerializeField] Image _imgTimeGauge = null;
    [SerializeField] GameObject _goOrderCount = null;
    [SerializeField] Text _txtOrderCount = null;
    [SerializeField] fcTweenPosition _tweenPosition = null;
    ulong _hero_no = 0;
    public ulong hero_no
    {
        get
        {
            return _hero_no;
        }
    }
    /// <summary>
    /// Slot in the join animation. A value of -1 means no slot, and PlayAnimation then does nothing
    /// unless told to skip.
    /// </summary>
    int _animationIndex = -1;
    public int animationIndex
    {
        get
        {
            return _animationIndex;
        }
        set
        {
            _animationIndex = value;
        }
    }
    /// <summary>
    /// Stays at Count until a data entry is found, and is used by SetSpawnTime_Co to look up the
    /// join time.
    /// </summary>
    HERO_RARITY_TYPE _rarity_Type = HERO_RARITY_TYPE.Count;
    bool _isEnemy = false;

    
    Coroutine _coSetSpawnTime = null;
    public void SetData(HeroInfo hero_info, int index, bool isAnimation = false, bool isEnemy = false)
    {
        if (hero_info == null)
            return;

        _isEnemy = isEnemy;

        var dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);

        if(dataInfo != null)
        {
            if (_imgFace)
            {
                fcUIUtil.UISpriteAsyncSet(dataInfo._icon, _imgFace);
            }

            fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetHeroClassCardIcon(dataInfo._heroClass), _imgClass);

            _rarity_Type = dataInfo._heroRarity;
        }

        _hero_no = hero_info.hero_no;

        Sprite grade = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroGradeSpriteName((HERO_GRADE_TYPE)hero_info.grade));

        if (_imgGrade)
        {
            _imgGrade.sprite = grade;
        }

        if (_txtLevel)
        {
            _txtLevel.text = string.Format("Lv.{0}", hero_info.level);
            if (dataInfo != null)
                _txtLevel.color = fcUIUtil.GetHeroRarityColor(dataInfo._heroRarity);
        }

        if (_imgRarityBackground && dataInfo != null)
        {
            fcUIUtil.UISpriteAsyncSet(fcUIUtil.GetHeroRarityCardBackgroundSpriteName(dataInfo._heroRarity), _imgRarityBackground, fcE_Preload_Type.Main);
        }

        // The tween callbacks run on the tween's start and end only when the card is set up for
        // animation.
        if (_tweenPosition && isAnimation)
        {
            _tweenPosition.AddStartEventCallback(StartJoinAnimation);
            _tweenPosition.AddEndEventCallback(EndJoinAnimation);
        }

        _imgTimeGauge.fillAmount = 0f;

        SetOrderCount(index);

        if(_goOrderCount)
        {
            _goOrderCount.SetActive(isEnemy);
        }

        // Resets the slot, so the caller must give a new animationIndex after each SetData.
        _animationIndex = -1;
    }

    public void ResetAnimation()
    {
        transform.localPosition = Vector3.zero;

        if (_tweenPosition)
        {
            _tweenPosition.SetData();
        }
    }

    public void PlayAnimation(bool isSkip = false)
    {
        if(isSkip)
        {
            // Skipping places the card at its slot at once and bypasses the tween and its
            // callbacks.
            transform.localPosition = GetTargetAnimationPos();
        }
        else if(_tweenPosition && animationIndex != -1)
        {
            _tweenPosition.SetTargetValue(GetTargetAnimationPos());
            _tweenPosition.SetData();
            _tweenPosition.PlayAnimation();
        }
    }

    /// <summary>
    /// Slot 0 sits apart at x -520. Other slots start at -340 and move right 70 for each of the
    /// first four steps, then 20 per step: slot 3 gives -340+140 = -200, and slot 7 gives
    /// -340+280+40 = -20.
    /// </summary>
    Vector3 GetTargetAnimationPos()
    {
        if (animationIndex == 0)
        {
            return new Vector3(-520f, 0f, 0f);
        }
        else
        {
            float posX = -340f;

            for (int i = 0; i < animationIndex - 1; ++i)
            {
                if (i > 3)
                {
                    posX += 20f;
                }
                else
                {
                    posX += 70f;
                }
            }

            return new Vector3(posX, 0f, 0f);
        }
    }

    void StartJoinAnimation()
    {
        // Only the front slot starts with a full gauge, and every card hides its order count while
        // it moves.
        _imgTimeGauge.fillAmount = animationIndex == 0 ? 1f : 0f;

        if (_goOrderCount)
        {
            _goOrderCount.SetActive(false);
        }
    }

    void EndJoinAnimation()
    {
        if(animationIndex == 0 && _goOrderCount)
        {
            _goOrderCount.SetActive(true);
        }
    }

    /// <summary>
    /// Stops any running countdown first, so only one coroutine drives the gauge.
    /// </summary>
    public void StartSpawn()
    {
        if(_coSetSpawnTime != null)
        {
            StopCoroutine(_coSetSpawnTime);
        }

        _coSetSpawnTime = StartCoroutine(SetSpawnTime_Co());
    }

    IEnumerator SetSpawnTime_Co()
    {
        float time = animationIndex;

        // The out argument replaces the starting value, so the rarity's join time sets the
        // duration.
        fcSingleton<fcDataManager>.Instance._other_data.arena_joinTime.TryGetValue(_rarity_Type, out time);

        if(time > 0f)
        {
            // The time already waited on reconnect shortens the countdown. With a join time of 10
            // and a wait of 4, the gauge starts at 0.6. A wait of 10 or more leaves it at zero and
            // skips the loop.
            float waitTime = fcSingleton<fcPlayerInfo>.Instance.arenaBattleInfo.GetReconnectSpawnWaitSeconds(_isEnemy, true);
            float remainTime = time - waitTime;
            _imgTimeGauge.fillAmount = remainTime / time;

            while(_imgTimeGauge.fillAmount > 0f)
            {
                remainTime -= Time.deltaTime;

                _imgTimeGauge.fillAmount = Mathf.Clamp(remainTime / time, 0f, 1f);

                yield return new WaitForEndOfFrame();
            }
        }

        _imgTimeGauge.fillAmount = 0f;
    }

    public void SetOrderCount(int count)
    {
        if(_txtOrderCount)
        {
            // A count of zero shows blank text instead of "0".
            _txtOrderCount.text = count == 0 ? string.Empty : count.ToString();
        }
    }
}
