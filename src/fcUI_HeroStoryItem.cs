/*
 * Shows one hero's story entry in a scrolling list. SetData finds the hero group's highest
 * unlocked story, or the group's first story if none is unlocked. It then fills the icon, rarity
 * cover and title, but only when the group key differs from the previous call, and sets a progress
 * gauge from the player's page step. SetData_StoryNew instead shows a given story key as new: the
 * gauge and stand are hidden and the open button is disabled. Clicking the open button raises
 * onClickedOpenListener with this item, and UpdateItem feeds the scroll list's key into SetData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[Serializable]
public class fcUI_HeroStoryItemClickEvent : UnityEvent<fcUI_HeroStoryItem>
{
}

public class fcUI_HeroStoryItem : ScrollItem
{
	// 서있는 이미지
	[SerializeField]
	private GameObject _goDisplayStand	= null;

	// 타이틀 문자열
	[SerializeField]
	private Text _txtStoryTitle		= null;
	
	// 하단 커버 이미지
	[SerializeField]
	private Image _imgCover			= null;

	// 직사각형 이미지
	[SerializeField]
	private Image _imgHeroIcon		= null;

	// 스토리 열기 버튼
	[SerializeField]
	private fcUIButton _btnOpen		= null;

	// 스토리 열기 버튼 이펙트
	private fcUI_ClickAction_Wave _btnWave = null;

	[SerializeField]
	private Slider _sldGaugeBar		= null;

	[SerializeField]
	private Text _txtGauge			= null;

	[SerializeField]
	private GameObject _goNewTag	= null;

    private CanvasGroup _canvasGroup = null;
    /// <summary>
    /// Story key resolved by the last SetData or SetData_StoryNew call.
    /// </summary>
    private int _heroStoryKey           = 0;
	/// <summary>
	/// Group key exposed through the key property.
	/// </summary>
	private int _groupKey				= 0;
	/// <summary>
	/// Group key of the previous SetData call, used to skip reloading images and title when the
	/// same group is set again; it starts at 0.
	/// </summary>
	private int _prevKey                = 0;

    private fcUI_HeroStoryItemClickEvent _onClickedOpenListener = new fcUI_HeroStoryItemClickEvent();

    public CanvasGroup canvasGroup
    {
        get { return _canvasGroup; }
    }

    public fcUI_HeroStoryItemClickEvent onClickedOpenListener
    {
        get { return _onClickedOpenListener; }
    }

	public int key { get { return _groupKey;} }

	protected override void _OnAwake()
	{
		base._OnAwake();

		if (_btnOpen)
		{
			_btnOpen.onClick.AddListener(OnHandle_OpenPopup);

			// The wave effect is looked up only when an open button is assigned, so without a
			// button it stays null and SetData_StoryNew has nothing to disable.
			_btnWave = gameObject.GetComponent<fcUI_ClickAction_Wave>();
		}

		// This may still be null if the object has no CanvasGroup; SetData_StoryNew adds one in
		// that case.
		if(_canvasGroup == null)
		{
			_canvasGroup = GetComponent<CanvasGroup>();
		}
	}

	protected override void _OnDestroy ()
	{
		base._OnDestroy();

        // Drops every subscriber so the event holds no references after this item is destroyed.
        _onClickedOpenListener.RemoveAllListeners();
	}

	public void SetData(int groupKey)
	{
        var lstStories = fcSingleton<fcDataManager>.Instance.GetHeroStoryByGroupKey(groupKey);
        var hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>(groupKey, fcE_DATAINFO_TYPE.Hero);

        // 0 means no unlocked story has been found yet. The loop scans from the last entry down
        // and stops at the first story the player has info for. For example, with three stories
        // and player info for the first two, index 1 wins.
        _heroStoryKey = 0;
        // 해금 되어있는테이블 중 가장 높은 단계를.
        for (int i = lstStories.Count - 1; i >= 0; i--)
        {
            var heroStoryInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroStoryInfo(lstStories[i]._key);
            if (heroStoryInfo != null)
            {
                _heroStoryKey = heroStoryInfo._hero_story_group_key;
                break;
            }
        }

        // 해금나지 않았을 경우엔 해금되어잇지않은 키.
        if (_heroStoryKey == 0)
        {
            // Nothing is unlocked, so the first story's key is used; this step needs a non-empty
            // story list.
            _heroStoryKey = lstStories[0]._key;
        }

        var dataInfo              = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHeroStory>(_heroStoryKey, fcE_DATAINFO_TYPE.HeroStory);

		// Icon, cover and title are reloaded only when the group changes; refreshing the same
		// group only updates the tag, stand and gauge.
		if (_prevKey != groupKey)
		{
			if (_imgHeroIcon)
			{
				fcUIUtil.UISpriteAsyncSet(hero._icon, _imgHeroIcon, fcE_Preload_Type.None, null);
			}

			if (_imgCover)
			{
                // The cover sprite name is built from the hero's rarity value.
                _imgCover.sprite = fcResourceManager.Load<Sprite>(string.Format("UI_Book_{0}", hero._heroRarity), fcE_Preload_Type.None, true);
            }

			if (_txtStoryTitle)
			{
                _txtStoryTitle.text = dataInfo == null ? string.Empty : dataInfo._titleText;
			}
		}

		fcUIUtil.SetActive(_goNewTag, false);

		SetActiveStand();

		_groupKey = groupKey;


		_prevKey = groupKey;

        // Progress is looked up by the story's group key, and a missing entry counts as page step
        // 0.
        HeroStoryInfo heroInfo = fcSingleton<fcPlayerInfo>.Instance.GetHeroStoryInfo(dataInfo._groupKey);
        var pageStep = heroInfo == null ? 0 : heroInfo._page_step;

        // Float division gives a 0 to 1 rate. For example, page step 3 with a max step of 10 gives
        // 0.3, so the slider shows 0.3 and the text reads "30.00%".
        float elapsedRate = (float)pageStep / (float)fcSingleton<fcDataManager>.Instance._other_data._heroStory_MaxStep;

        if (_sldGaugeBar)
        {
            _sldGaugeBar.value = elapsedRate;
        }
        if (_txtGauge)
        {
            _txtGauge.text = string.Format("{0:f2}%", elapsedRate * 100f);
        }
	}

    /// <summary>
    /// Unlike SetData, this takes a story key directly, derives the group from the story data, and
    /// always reloads the visuals.
    /// </summary>
    public void SetData_StoryNew(int key)
    {
        if (_canvasGroup == null)
            _canvasGroup = gameObject.AddComponent<CanvasGroup>();

        var dataInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHeroStory>(key, fcE_DATAINFO_TYPE.HeroStory);
        var hero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCharacterBase>(dataInfo._groupKey, fcE_DATAINFO_TYPE.Hero);
        _heroStoryKey = dataInfo._key;
        _groupKey = dataInfo._groupKey;

        if (_imgHeroIcon)
        {
            fcUIUtil.UISpriteAsyncSet(hero._icon, _imgHeroIcon, fcE_Preload_Type.None, null);
        }

        if (_imgCover)
        {
            _imgCover.sprite = fcResourceManager.Load<Sprite>(string.Format("UI_Book_{0}", hero._heroRarity), fcE_Preload_Type.None, true);
        }

        if (_txtStoryTitle)
        {
            _txtStoryTitle.text = dataInfo == null ? string.Empty : dataInfo._titleText;
        }

        if (_txtGauge)
        {
            _txtGauge.text = string.Format("{0:f2}%", 0);
        }

        fcUIUtil.SetActive(_sldGaugeBar, false);
        fcUIUtil.SetActive(_goDisplayStand, false);
        fcUIUtil.SetActive(_goNewTag, true);

        if (_btnOpen)
        {
            // Disabling the button component stops clicks, so OpenPopup cannot fire for a new
            // item.
            _btnOpen.enabled = false;
        }

        if (_btnWave)
        {
            _btnWave.enabled = false;
        }
    }

    private void OnHandle_OpenPopup()
	{
		_onClickedOpenListener.Invoke(this);
	}

	private void SetActiveStand()
	{
		// The stand shows only on every third list index (0, 3, 6, …).
		bool isShow	= (this.index % 3) == 0;
		// SetActive is called only when the state actually changes.
		if(_goDisplayStand.activeSelf != isShow)
		{
			_goDisplayStand.SetActive(isShow);
		}
	}

    public override void UpdateItem(ulong key)
    {
        // The scroll list key arrives as ulong and is cast to int as a hero group key.
        SetData((int) key);

        UpdateCanvasRenderAlpha();
    }
}
