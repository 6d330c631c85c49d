/*
 * Lays out hero story dialogue as a vertical column of speech bubbles. It reuses pooled
 * fcUI_HeroStorySpeechItem children and instantiates more from a prefab when there are more lines
 * than bubbles. RefreshHeroStorySpeech restarts a coroutine that fills each bubble, alternates
 * sides except when one speaker continues, repositions all bubbles, and fades in new lines one at
 * a time. Afterwards it plays a chat sound, sends sync notifications to auto scroll to startIndex
 * and to skip scrolling, and resizes the panel. UpdateThisItemPostion stacks active bubbles by
 * their own heights, and _UpdatePanelSize sums those heights into content and preferred sizes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_HeroStorySpeechGroupItem : fcUI_GridLayoutGroup
{
    [SerializeField]
    private string _speechItemName  = "UI_HeroStorySpeechBox";

    /// <summary>
    /// Pool of bubbles in the order AddScrollItem received them; index i shows dialogue line i.
    /// </summary>
    private List<fcUI_HeroStorySpeechItem>  _lstSpeechBox   = new List<fcUI_HeroStorySpeechItem>();
    private Coroutine                       _coSpeech       = null;
    private bool                            _isSkipAnimation    = false;

    /// <summary>
    /// The coroutine reads this flag on every iteration, so setting it to true during playback
    /// shows the remaining lines at once, with no further waits.
    /// </summary>
    public bool isSkipAnimation { get { return _isSkipAnimation; } set { _isSkipAnimation = value; } }

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        _lstSpeechBox.Clear();
        _lstSpeechBox = null;
		
		base.OnDestroy();
    }
    public override void AddScrollItem(GameObject goChild)
    {
        base.AddScrollItem(goChild);

        var speechBox = goChild.GetComponent<fcUI_HeroStorySpeechItem>();

        _lstSpeechBox.Add(speechBox);
    }

    public void RefreshHeroStorySpeech(List<fcDataInfoHeroStoryMent> lstMent, int startIndex, fcUI_ScrollRect scrollRect, bool skipAnimation = false)
    {
        _isSkipAnimation = skipAnimation;
		
		// The running fill is stopped first so two coroutines never write to the same bubbles.
		if(_coSpeech != null)
		{
			StopCoroutine (_coSpeech);
		}
		
        _coSpeech = StartCoroutine(RefreshHeroStorySpeech_Co(lstMent, startIndex, scrollRect));
    }

    private IEnumerator RefreshHeroStorySpeech_Co(List<fcDataInfoHeroStoryMent> lstMent, int startIndex, fcUI_ScrollRect scrollRect)
    {
        // 설치될 말풍선 Asset을 로드한다.
        var goTemplate = fcResourceManager.LoadPrefab(_speechItemName, fcE_Preload_Type.None, true);

        if (lstMent == null)
            yield break;
		
        SetHideFlowCountItem(0);

        bool isLeft = true;
        // The loop runs to the larger of the two counts. With 5 pooled bubbles and 3 lines,
        // bubbles 3 and 4 are deactivated; with 3 bubbles and 5 lines, 2 new bubbles are
        // instantiated.
        for(int i = 0 ; i < Mathf.Max(lstMent.Count, _lstSpeechBox.Count) ; ++i)
        {
            fcUI_HeroStorySpeechItem spechItem = null;
            if (i < _lstSpeechBox.Count)
            {
                spechItem = _lstSpeechBox[i];
            }
            else
            {
                var goInst = Instantiate(goTemplate);
                // AddScrollItem appends to _lstSpeechBox, which keeps index i valid for the checks
                // that follow.
                AddScrollItem(goInst);
                spechItem = goInst.GetComponent<fcUI_HeroStorySpeechItem>();
            }

            // 해당 Index에 데이터 갯수만큼 스피치 바운더리 출력
            spechItem.gameObject.SetActive(lstMent.Count > i);
            if (spechItem.IsActiveSelf)
            {
                // speaker가 연속일 경우엔 고정
                if (i > 0 && _lstSpeechBox.Count > i-1 && lstMent[i-1]._speakerChar == lstMent[i]._speakerChar)
                    isLeft = _lstSpeechBox[i-1].isLeftText;

                spechItem.SetData(lstMent[i], isLeft);

                // The default side flips for the next line.
                isLeft = !isLeft;
            }

            // All bubbles are repositioned on every step, because the bubble just filled may have
            // changed height.
            UpdateThisItemPostion(i);

            if (!_isSkipAnimation)
            {
                // Lines before startIndex were seen before, so they appear at full alpha with no
                // fade or wait.
                bool isDataView = startIndex > i;

                // 최초 오픈이 아니면 show
                spechItem.ResetFadeData(isDataView ? 1f : 0f);

                // The panel grows to i + 1 bubbles, so the content lengthens as lines appear.
                _UpdatePanelSize(i + 1);

                // Content 길이를 갱신 시켜준다.
                if(scrollRect)
                {
                    scrollRect.UpdateContentObjectSize();
                }

                if (!isDataView && spechItem.IsActiveSelf)    // 데이터 출력
                {
                    spechItem.PlayFadeAnimation();

                    // Each new line waits at least one second: a table interval of 0.5 waits 1
                    // second, while 2.5 waits 2.5 seconds.
                    float interval = Mathf.Max(1f, lstMent[i]._sequenceIntervalTime);
                    yield return new WaitForSeconds(interval);
                }
            }
            else
            {
                // 스킵이면 마지막껄 보여줌
                spechItem.ResetFadeData(1f);
            }
        }

        fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_STORYTALK_CHAT, true, 1f, false);

        // The scroll target is the start bubble's offset from the top plus vertical spacing, sent
        // with a 0.1 second duration.
        if (startIndex >= 0 && _lstSpeechBox.Count > startIndex)
        {
            OnAutoScroll(_lstSpeechBox[startIndex].GetScrollPosY() + _spacing.y, 0.1f);
        }

        // Final size for all lines, which also covers the skip path that never resized inside the
        // loop.
        _UpdatePanelSize(lstMent.Count);

		if(scrollRect)
		{
			scrollRect.UpdateContentObjectSize();
		}
        OnSkipScroll();
    }

    /// <summary>
    /// Broadcasts the target Y position and duration as float payloads of a HeroStory_AutoScroll
    /// sync notification.
    /// </summary>
    private void OnAutoScroll(float posY, float duration)
    {
        fcSyncSendInfoExtend.Notify(
            new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroStory_AutoScroll)
            {
                _data_float1 = posY,
                _data_float2 = duration,
            });
    }

    /// <summary>
    /// Broadcasts a HeroStory_SkipScroll sync notification with its bool payload set to true.
    /// </summary>
    private void OnSkipScroll()
    {
        fcSyncSendInfoExtend.Notify(
            new fcSyncSendInfo_Basic(fcE_SyncSpecific.HeroStory_SkipScroll)
            {
                _data_bool1 = true,
            });
    }

    public override void UpdateThisItemPostion(int index)
    {
        // The start position comes from the first child's pivot, so at least one child must exist.
        // For example, a pivot y of 0.5, a height of 100 and a top offset of 10 give addY = 60.
        float pivotX = 1f - _lstChildren[0].pivot.x;
        float pivotY = 1f - _lstChildren[0].pivot.y;
        float addY = (_lstChildren[0].sizeDelta.y * pivotY) + _rectOffset.top;
        this.startPosition = new Vector3(_rectOffset.left + (_cellSize.x * pivotX), -addY, 0f);

        Vector3 pos = Vector3.zero;
        float posY = 0;

        // 스피치 Item Position 갱신
        for(int i = 0 ; i < _lstSpeechBox.Count ; ++i)
        {
            RectTransform rt = _lstSpeechBox[i].rtTransform;

            if (_lstSpeechBox[i].IsActiveSelf)
            {
                fcUIUtil.SetAnchorPreset(ref rt, fcUIUtil.AnchorType.Top_Left);

                // With a constrain count of 0 or less, every active bubble stays at the start
                // position.
                if  (_constrainCount > 0)
                {
                    // X steps by column (i % _constrainCount), but Y moves down after every active
                    // bubble, so each bubble gets its own row whatever its column.
                    pos.Set((rt.sizeDelta.x + _spacing.x) * (i % _constrainCount), posY, 0f);
                    posY += -(_lstSpeechBox[i].cellSize + _spacing.y);
                }
            }
            // Inactive bubbles are also moved, to the start position plus the offset reached so
            // far.
            rt.anchoredPosition3D = this.startPosition + pos;
        }

        // The panel is resized only when the number of active children changes.
        var activeChildren = _lstChildren.FindAll( item => item.gameObject.activeSelf );
        if (_activeChildCount != activeChildren.Count)
        {
            _activeChildCount = activeChildren.Count;
            _UpdatePanelSize(_activeChildCount);
        }
    }

    public override void _UpdatePanelSize(int count)
    {
        Vector2 childSize = _minimumSize;

        // A count of 0 or an inactive content object leaves the size at the minimum.
        if (count > 0 && _contentTransform.gameObject.activeSelf)
        {
            childSize.x = _spacing.x + (_cellSize.x + _spacing.x) * _constrainCount;

            float cellSizeSumY = 0;
            for (int i = 0; i < _lstSpeechBox.Count; i++)
            {
                // Only the first count bubbles that are active add their height plus spacing.
                if(count > i && _lstSpeechBox[i].gameObject.activeSelf)
                    cellSizeSumY += (_lstSpeechBox[i].cellSize + _spacing.y);
            }

            childSize.y = _rectOffset.top + _rectOffset.bottom + cellSizeSumY;

            // A non-zero minimum size acts as a floor on both axes.
            if (_minimumSize != Vector2.zero)
            {
                childSize.Set(Mathf.Max(childSize.x, _minimumSize.x), Mathf.Max(childSize.y, _minimumSize.y));
            }
        }
        _contentTransform.sizeDelta = childSize;

        // 창을 열었을 HeroStoryContent Anchor Y 좌표 조정
        if (!_isFixedPosition)
        {
            if (_imgTitleBar != null)
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_imgTitleBar.GetComponent<RectTransform>().sizeDelta.y + _contentTransform.sizeDelta.y * 0.5f), 0f);
            }
            else
            {
                _contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(_contentTransform.sizeDelta.y * 0.5f), 0f);
            }
        }

        _preferredHeight = 0f;
        _preferredWidth = 0f;

        // 상단에 Image_TitleBar가 있다면
        if (_imgTitleBar != null)
        {
            RectTransform rt = _imgTitleBar.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(_minimumSize.x, rt.sizeDelta.y);

            // Preferred height starts at the title bar's bottom edge, but never below the minimum
            // height.
            _preferredHeight = Mathf.Max((rt.anchoredPosition3D.y * -1f + rt.sizeDelta.y), _minimumSize.y);
            _preferredWidth = Mathf.Max(_preferredWidth, rt.rect.width);

            // With empty content, the bottom padding is still added under the title bar.
            if (_contentTransform.sizeDelta.y == 0f)
            {
                _preferredHeight += _rectOffset.bottom;
            }
        }

        if (_contentTransform.sizeDelta.y > 0f && _contentTransform.gameObject.activeSelf)
        {
            _preferredWidth = Mathf.Max(_preferredWidth, _contentTransform.sizeDelta.x);

            // A separate content object counts by its bottom edge; if the content is this object's
            // own rect, its height is added instead.
            if (_contentTransform != rectTransform)
            {
                _preferredHeight = Mathf.Max(_preferredHeight, _contentTransform.anchoredPosition3D.y * -1f + _contentTransform.sizeDelta.y);
            }
            else
            {
                _preferredHeight += _contentTransform.sizeDelta.y;
            }
        }
        rectTransform.sizeDelta = new Vector2(_preferredWidth, _preferredHeight);
    }
}
