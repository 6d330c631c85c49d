/*
 * Shows a popup that lists newly unlocked hero stories and reveals them one at a time. Opening the
 * popup resets the skip and finish flags and restarts the reveal coroutine. The coroutine rebuilds
 * the grid, widens its content for each item and plays a delayed scroll and reward effect per
 * item. Any close request during the reveal only sets the skip flag, which turns the remaining
 * waits into immediate steps. Only once the reveal has finished does a close request really close
 * the popup, and the player's new-story list is then emptied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 영웅 스토리 해금 공지 팝업
/// </summary>
public class fcUI_HeroStoryNoticePopup : fcUI_PopupBase
{
    #region Inspector
    [SerializeField]
    fcUIButton _btnCloseCover;

    [SerializeField]
    Text _txtDescription;

    [SerializeField]
    fcUIButton _btnClose;

    [SerializeField]
    fcUI_ScrollRect _scrollRect;

    [SerializeField]
    GridLayoutGroup _gridLayoutGroup;

    [SerializeField]
    fcUIButton _btn;

    /// <summary>
    /// Number of revealed items at which the reveal starts scrolling the grid to the right instead
    /// of just waiting.
    /// </summary>
    [SerializeField]
    int _scrollConstrainCount = 3;
    #endregion

    #region Field
    /// <summary>
    /// Set by a close request during the reveal; every wait in the coroutines checks it, so after
    /// it is set the remaining items appear without delays.
    /// </summary>
    private bool _isEnableSkip;
    /// <summary>
    /// True once a reveal coroutine has finished or bailed out; until then _CloseWindow only
    /// requests a skip.
    /// </summary>
    private bool _isAnimationEnd;

    /// <summary>
    /// Items created so far in the current reveal; _NextRewardSlotDelay compares it with
    /// _scrollConstrainCount.
    /// </summary>
    private int _itemCount;
    #endregion

    public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_Lobby_StoryBook_Notice; } }

    /// <summary>
    /// All three buttons route through _CloseWindow, so each of them either skips the reveal or
    /// closes the popup.
    /// </summary>
    protected override void OnAwake()
    {
        if (_btnCloseCover)
        {
            _btnCloseCover.onClick.AddListener(delegate
            {
                _CloseWindow();
            });
        }

        if (_btnClose)
        {
            fcUIUtil.SetGameTextToChild(_btnClose, "Text", "UI_HeroStoryNoticePopup_CloseButton");
            _btnClose.onClick.AddListener(delegate
            {
                _CloseWindow();
            });
        }

        if (_btn)
        {
            fcUIUtil.SetGameTextToChild(_btn, "Text", "UI_SYSTEM_Confirm");
            _btn.onClick.AddListener(delegate
            {
                _CloseWindow();
            });
        }

        _soundNameOpen = fcSoundManager.Instance.GetFileName(fcE_SOUND_TYPE.COMMON_POPUP_NOTIFY_1);
    }

    protected override void _OpenUI(object param)
    {
        base._OpenUI(param);

        _isEnableSkip = false;
        _isAnimationEnd = false;
        _itemCount = 0;

        // Stopping by name before starting by name ends a reveal left over from an earlier open,
        // so two reveals never fill the grid at once.
        StopCoroutine("_PlayAnimation");
        StartCoroutine("_PlayAnimation");
    }

    protected override void _CloseWindow()
    {
        // The first close request while items are still appearing only speeds the reveal up; a
        // later request closes the popup.
        if (!_isAnimationEnd)
        {
            _isEnableSkip = true;
            return;
        }

        base._CloseWindow();
    }

    IEnumerator _PlayAnimation()
    {
        if (_txtDescription)
        {
            _txtDescription.text = fcGameText.Instance.GetText("UI_HeroStoryNoticePopup_NewStory");
        }
        // With no skip this waits one frame after setting the text before it touches the grid.
        if (!_isEnableSkip) yield return null;

        if (_scrollRect == null || _gridLayoutGroup == null)
        {
            _isAnimationEnd = true;
            yield break;
        }

        if (_gridLayoutGroup.transform.childCount > 0)
        {
            fcUIUtil.DestroyChildren(_gridLayoutGroup.transform);
        }

        RectTransform rtResultSlot = _gridLayoutGroup.GetComponent<RectTransform>();

        // Each key in the player's new-story list becomes one grid item, in list order.
        for (int i = 0; i < fcPlayerInfo.Instance.lstCollectNewStoryBook.Count; i++)
        {
            GameObject goStoryDragInfo = null;
            fcUI_HeroStoryItem storyDragInfo = null;

            try
            {
                int storyKey = fcPlayerInfo.Instance.lstCollectNewStoryBook[i];

                fcUIUtil.CreateUIInstanceObject(out goStoryDragInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.HEROSTORYBOOK_DRAGINFO), _gridLayoutGroup.gameObject, string.Empty);
                storyDragInfo = goStoryDragInfo.GetComponent<fcUI_HeroStoryItem>();
                storyDragInfo.SetData_StoryNew(storyKey);
                fcUIUtil.SetLocalScale(storyDragInfo.rectTransform, _gridLayoutGroup.cellSize);
            }
            catch (System.Exception ex)
            {
                // A failed item is left out and not counted in _itemCount, but the width below is
                // still computed from i, so the slot stays reserved.
                continue;
            }

            // Content width grows with each item; for example cellSize.x 100 and spacing.x 10 give
            // 330 at i = 2, and the scroll rect's default width is used if it is larger.
            var sizeX = (_gridLayoutGroup.cellSize.x + _gridLayoutGroup.spacing.x) * (i + 1);

            if (_scrollRect)
            {
                rtResultSlot.sizeDelta = new Vector2(Mathf.Max(sizeX, _scrollRect.defaultContentSize.x), rtResultSlot.sizeDelta.y);
            }
            else
            {
                rtResultSlot.sizeDelta = new Vector2(sizeX, rtResultSlot.sizeDelta.y);
            }

            // The item stays hidden while the slot delay and effect run and is shown only
            // afterwards.
            storyDragInfo.canvasGroup.alpha = 0f;
            _itemCount += 1;

            if (_isEnableSkip)
            {
                // _CreateRewardEffect uses _scrollRect without a check; this path is reached only
                // after the null check above.
                _CreateRewardEffect(goStoryDragInfo);
            }
            else
            {
                yield return StartCoroutine("_NextRewardSlotDelay");
                yield return StartCoroutine(_CreateRewardEffect_Co(goStoryDragInfo));
            }

            storyDragInfo.canvasGroup.alpha = 1f;
        }

        _isAnimationEnd = true;

        // The new-story list is emptied only after the reveal completes, so each story is
        // announced once.
        fcPlayerInfo.Instance.lstCollectNewStoryBook.Clear();
    }

    /// <summary>
    /// Same flow as _PlayAnimation but for a single completed book; it shows a different text and
    /// has no slot delay.
    /// </summary>
    IEnumerator _PlayAnimationCompletedBook(int book_key)
    {
        if (_txtDescription)
        {
            _txtDescription.text = fcGameText.Instance.GetText("UI_HeroStoryNoticePopup_StoryCompleted");
        }
        if (!_isEnableSkip) yield return null;

        if (_scrollRect == null || _gridLayoutGroup == null)
        {
            _isAnimationEnd = true;
            yield break;
        }

        if (_gridLayoutGroup.transform.childCount > 0)
        {
            fcUIUtil.DestroyChildren(_gridLayoutGroup.transform);
        }

        RectTransform rtResultSlot = _gridLayoutGroup.GetComponent<RectTransform>();

        GameObject goStoryDragInfo = null;
        fcUI_HeroStoryItem storyDragInfo = null;

        try
        {
            fcUIUtil.CreateUIInstanceObject(out goStoryDragInfo, fcResourceManager.LoadPrefab(AssetName.Prefab.HEROSTORYBOOK_DRAGINFO), _gridLayoutGroup.gameObject, string.Empty);
            storyDragInfo = goStoryDragInfo.GetComponent<fcUI_HeroStoryItem>();
            storyDragInfo.SetData(book_key);
            fcUIUtil.SetLocalScale(storyDragInfo.rectTransform, _gridLayoutGroup.cellSize);
        }
        catch (System.Exception ex)
        {
            // Unlike the per-item loop, a failure here ends the reveal and marks it finished, so
            // the popup can still be closed.
            Debug.LogException(ex);
            _isAnimationEnd = true;
            yield break;
        }

        var sizeX = (_gridLayoutGroup.cellSize.x + _gridLayoutGroup.spacing.x) * (_gridLayoutGroup.transform.childCount - 1);

        if (_scrollRect)
        {
            rtResultSlot.sizeDelta = new Vector2(Mathf.Max(sizeX, _scrollRect.defaultContentSize.x), rtResultSlot.sizeDelta.y);
        }
        else
        {
            rtResultSlot.sizeDelta = new Vector2(sizeX, rtResultSlot.sizeDelta.y);
        }

        storyDragInfo.canvasGroup.alpha = 0f;

        if (!_isEnableSkip) yield return null;

        if (_isEnableSkip)
        {
            _CreateRewardEffect(goStoryDragInfo);
        }
        else
        {
            yield return StartCoroutine(_CreateRewardEffect_Co(goStoryDragInfo));
        }

        storyDragInfo.canvasGroup.alpha = 1f;
        _isAnimationEnd = true;

        fcPlayerInfo.Instance.lstCollectNewStoryBook.Clear();
    }

    private IEnumerator _NextRewardSlotDelay()
    {
        // Below the threshold it just waits 0.2 s; at the threshold it snaps to the right end
        // once, and past it it scrolls smoothly.
        if (_scrollRect && _itemCount >= _scrollConstrainCount)
        {
            if (_itemCount == _scrollConstrainCount)
            {
                _scrollRect.horizontalNormalizedPosition = 1f;

                if (!_isEnableSkip)
                {
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else
            {
                float distance;
                float normalized;

                // Clamps a position scrolled past the left edge so that distance stays between 0
                // and 1.
                if (_scrollRect.horizontalNormalizedPosition < 0f)
                {
                    _scrollRect.horizontalNormalizedPosition = 0f;
                }

                distance = 1f - _scrollRect.horizontalNormalizedPosition;
                normalized = _scrollRect.horizontalNormalizedPosition;

                if (_isEnableSkip)
                {
                    normalized = 1f;
                    _scrollRect.horizontalNormalizedPosition = normalized;
                }
                else
                {
                    // The step is proportional to the starting distance, so the scroll takes about
                    // 1/6 s; from 0.4 the distance is 0.6, and at 60 fps each frame adds 0.06,
                    // about 10 frames. If skip is set during the loop, it stops yielding and
                    // reaches 1 without further waits.
                    while (normalized < 1f)
                    {
                        normalized = Mathf.Min(normalized + Time.deltaTime * distance * 6f, 1f);
                        _scrollRect.horizontalNormalizedPosition = normalized;

                        if (!_isEnableSkip)
                        {
                            yield return null;
                        }
                    }
                }

                if (!_isEnableSkip)
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }
        else
        {
            if (!_isEnableSkip)
            {
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    /// <summary>
    /// Waits one frame, spawns the reward effect and sound on the item, then holds 0.5 s unless
    /// skipping; the unique effect is added only when requested.
    /// </summary>
    private IEnumerator _CreateRewardEffect_Co(GameObject goTarget, bool isRewardUnique = false)
    {
        if (!_isEnableSkip) yield return null;

        var effectObj = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AddReward, goTarget, 2);
        effectObj.SetUIParticleSystemControl();
        effectObj.SetParticleScaleRate(effectObj.transform.localScale.x);
        fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true);

        if (!_isEnableSkip)
        {
            yield return new WaitForSeconds(0.5f);
        }

        if (isRewardUnique)
        {
            var effectObj2 = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AddReward_Unique, goTarget, 1);
            effectObj2.SetUIParticleSystemControl();
            effectObj2.SetParticleScaleRate(effectObj2.transform.localScale.x);
        }
    }

    /// <summary>
    /// Skip path: snaps the scroll to the end and spawns the same effects with no waits.
    /// </summary>
    private void _CreateRewardEffect(GameObject goTarget, bool isRewardUnique = false)
    {
        _scrollRect.horizontalNormalizedPosition = 1f;

        var effectObj = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AddReward, goTarget, 2);
        effectObj.SetUIParticleSystemControl();
        effectObj.SetParticleScaleRate(effectObj.transform.localScale.x);
        fcSoundManager.Instance.PlaySound(fcE_SOUND_TYPE.COMMON_REWARD_EFF_1, true);

        if (isRewardUnique)
        {
            var effectObj2 = fcEffectManager.Instance.CreateUIEffect(fcE_EFFECT_TYPE.AddReward_Unique, goTarget, 1);
            effectObj2.SetUIParticleSystemControl();
            effectObj2.SetParticleScaleRate(effectObj2.transform.localScale.x);
        }
    }
}
