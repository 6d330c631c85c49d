/*
 * Fills a hero card (icon, rarity frame, class icon, grade badge, level text, owned mark and lock
 * mark) from an owned HeroInfo, a hero number or a bare hero data key. Every path goes through
 * _SetHeroData for sprites and tint and through _SetGrade for the badge, and the async variants
 * hand sprite loading to fcUIUtil.UISpriteAsyncSet. The gray-scale state also decides whether the
 * rarity effect may be shown. Reset clears the state and marks but leaves the sprites as they
 * were.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroCommonInfo : fcMono
{
	[SerializeField] Image _imgIcon = null;
	[SerializeField] Image _imgFrame = null;
	[SerializeField] Image _imgGrade = null;
	[SerializeField] Image _imgClass = null;
	[SerializeField] Text _txtLevel = null;
	[SerializeField] GameObject _goHaveMark = null;
	[SerializeField] GameObject _goLock = null;
	[SerializeField] GameObject _goEffectAttach = null;

	HeroInfo _heroInfo = null;
	fcDataInfoHero _characterData = null;
	fcEffectObject _infoEffect = null;
	RectTransform _rectTransform = null;
	bool _isGrayScale = false;

	public HeroInfo heroInfo { get { return _heroInfo; } set { _heroInfo = value; } }
	public fcDataInfoHero characterData { get { return _characterData; } }
	public fcEffectObject p_InfoEffect { get { return _infoEffect; } }

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	public void SetData(HeroInfo info, bool isChechHaveMark = false, bool isUnLock = false, bool isSetLevelText = false, bool isSetLevel = false, bool isFixedHero = false)
	{
		_heroInfo = info;
		if (info == null)
		{
			Reset();
			return;
		}

		_SetHeroData(fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(info.hero_key, fcE_DATAINFO_TYPE.Hero), false, false);
		_SetGrade((HERO_GRADE_TYPE)info.grade);
		if (_txtLevel != null)
		{
			// Level text shows when either level flag is set, and its text is written even while
			// hidden.
			fcUIUtil.SetActive(_txtLevel, isSetLevel || isSetLevelText);
			_txtLevel.text = info.level.ToString();
		}
		// A fixed hero never shows the owned mark, and it shows the lock only while isUnLock is
		// false.
		fcUIUtil.SetActive(_goHaveMark, isChechHaveMark && !isFixedHero);
		fcUIUtil.SetActive(_goLock, !isUnLock && isFixedHero);
	}

	public void SetData(ulong heroNo, bool isChechHaveMark = false, bool isUnLock = false, bool isSetLevelText = false, bool isSetLevel = false)
	{
		// This overload has no isFixedHero argument, so the lock mark always stays hidden through
		// it.
		SetData(fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(heroNo), isChechHaveMark, isUnLock, isSetLevelText, isSetLevel);
	}

	public void SetData(int heroKey, bool isGrayScale, int grade = 0)
	{
		// The data-key overloads clear _heroInfo, so heroInfo returns null for these cards.
		_heroInfo = null;
		_SetHeroData(fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero), isGrayScale, false);
		_SetGrade((HERO_GRADE_TYPE)grade);
		fcUIUtil.SetActive(_txtLevel, false);
	}

	public void SetData_Async(int heroKey, bool isGrayScale, int grade = 0)
	{
		_heroInfo = null;
		_SetHeroData(fcDataManager.Instance.GetDataInfo<fcDataInfoHero>(heroKey, fcE_DATAINFO_TYPE.Hero), isGrayScale, true);
		_SetGrade((HERO_GRADE_TYPE)grade);
		fcUIUtil.SetActive(_txtLevel, false);
	}

	public void SetData_ByLevel(int heroKey, bool isGrayScale, int grade, int level)
	{
		SetData(heroKey, isGrayScale, grade);
		if (_txtLevel != null)
		{
			// Here the level text is shown only when level is above 0.
			fcUIUtil.SetActive(_txtLevel, level > 0);
			_txtLevel.text = level.ToString();
		}
	}

	public void SetHeroBaseData_Async(fcDataInfoHero data, bool isGrayScale, bool isShowLevel)
	{
		_heroInfo = null;
		_SetHeroData(data, isGrayScale, true);
		_SetGrade(HERO_GRADE_TYPE.None);
		fcUIUtil.SetActive(_txtLevel, isShowLevel);
	}

	void _SetHeroData(fcDataInfoHero data, bool isGrayScale, bool isAsync)
	{
		_characterData = data;
		// With no data, characterData becomes null while the sprites, tint and level color keep
		// their previous values.
		if (data == null)
			return;

		_SetSprite(_imgIcon, data._icon, isAsync);
		_SetSprite(_imgFrame, fcUIUtil.GetHeroRarityCardBackgroundSpriteName(data._heroRarity), isAsync);
		_SetSprite(_imgClass, fcUIUtil.GetHeroClassCardIcon(data._heroClass), isAsync);
		if (_txtLevel != null)
			_txtLevel.color = fcUIUtil.GetHeroRarityColor(data._heroRarity);
		SetGrayScale(isGrayScale);
	}

	void _SetGrade(HERO_GRADE_TYPE grade)
	{
		if (_imgGrade == null)
			return;
		// HERO_GRADE_TYPE.None hides the badge. Any other grade loads its sprite synchronously,
		// even on the async paths.
		fcUIUtil.SetActive(_imgGrade, grade != HERO_GRADE_TYPE.None);
		if (grade != HERO_GRADE_TYPE.None)
			_imgGrade.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroGradeSpriteName(grade));
	}

	static void _SetSprite(Image image, string spriteName, bool isAsync)
	{
		// An empty sprite name leaves the image's current sprite in place.
		if (image == null || string.IsNullOrEmpty(spriteName))
			return;
		if (isAsync)
			fcUIUtil.UISpriteAsyncSet(spriteName, image);
		else
			image.sprite = fcResourceManager.Load<Sprite>(spriteName);
	}

	public void SetGrayScale(bool isGrayScale)
	{
		_isGrayScale = isGrayScale;
		// Gray-scale is only a tint on the icon, frame and class images; the grade badge and level
		// text are not tinted.
		Color color = isGrayScale ? Color.gray : Color.white;
		if (_imgIcon != null) _imgIcon.color = color;
		if (_imgFrame != null) _imgFrame.color = color;
		if (_imgClass != null) _imgClass.color = color;
	}

	public void SetEnableTouchRaycast(bool isEnable)
	{
		fcUIUtil.CreateComponent<CanvasGroup>(gameObject).blocksRaycasts = isEnable;
	}

	public GameObject GetEffectAttachObj()
	{
		return _goEffectAttach != null ? _goEffectAttach : gameObject;
	}

	public void SetEffect(bool bEnable)
	{
		DestroyEffect();
		// Any previous effect is destroyed first, so at most one exists. No new effect is made
		// when there is no hero data or the card is gray.
		if (!bEnable || _characterData == null || _isGrayScale)
			return;
		// The effect name is built from the rarity enum's name.
		_infoEffect = fcUIUtil.CreateScrollItemUIEffect("UI_Eff_HeroCard_" + _characterData._heroRarity, GetEffectAttachObj());
	}

	public void SetActiveEffect(bool active)
	{
		if (_infoEffect != null)
			fcUIUtil.SetActive(_infoEffect, active);
	}

	public void DestroyEffect()
	{
		if (_infoEffect != null)
		{
			Destroy(_infoEffect.gameObject);
			_infoEffect = null;
		}
	}

	public void Reset()
	{
		_heroInfo = null;
		_characterData = null;
		DestroyEffect();
		SetGrayScale(false);
		fcUIUtil.SetActive(_txtLevel, false);
		fcUIUtil.SetActive(_goHaveMark, false);
		fcUIUtil.SetActive(_goLock, false);
		if (_imgGrade != null) fcUIUtil.SetActive(_imgGrade, false);
	}
}
