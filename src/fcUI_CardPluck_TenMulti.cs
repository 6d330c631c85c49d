/*
 * Lays out the cards from a multi-draw in a scrolling grid and reveals them row by row. SetData
 * reuses or creates item views, disables their events, resets the viewport and snaps the content
 * to the top. Show then locks scrolling and runs ShowAnimation_Co. That coroutine plays each card
 * with a per-column delay, fires a column effect from a normal or jackpot pool, and grows the
 * viewport for the first rows. From the fourth row on, it sends scroll positions out as UI
 * messages instead. When the reveal ends, scrolling and item events are re-enabled. SetData must
 * run before Show because _showCount sets the number of rows.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_CardPluck_TenMulti : fcMonoSync
{
	[SerializeField]
	private GameObject _goTooltipAnchor;

	[SerializeField]
	private fcUI_ScrollRect _scrollRect;

	[SerializeField]
	private GridLayoutGroup _gridLayout;

	[SerializeField]
	private fcTweenUIPosition _tweenPos;

	[SerializeField]
	private fcTweenUIPosition _tweenPosViewport;

	private Mask _viewportMask;

	[SerializeField]
	private GameObject _goEffectPosition;

	private RectTransform _rtEffectPosition;

	private Canvas _parent_CV;

	private List<fcUI_CardPluck_TenMultiItem> _lstItem = new List<fcUI_CardPluck_TenMultiItem>();

	private List<fcEffectObject> _lstEffect = new List<fcEffectObject>();

	private List<fcEffectObject> _lstEffect_JackPot = new List<fcEffectObject>();

	private int _showCount;

	/// <summary>
	/// The grid layout is read from the scroll content when one is present, replacing the
	/// serialized reference. Drag-begin events are forwarded to every item.
	/// </summary>
	protected override void _OnAwake()
	{
		if (_scrollRect != null && _scrollRect.content != null)
		{
			_gridLayout = _scrollRect.content.GetComponent<GridLayoutGroup>();
		}
		_parent_CV = fcUIUtil.FindParentComponent<Canvas>(base.transform);
		if ((bool)_goEffectPosition)
		{
			_rtEffectPosition = _goEffectPosition.GetComponent<RectTransform>();
		}
		if ((bool)_tweenPosViewport)
		{
			_viewportMask = _tweenPosViewport.GetComponent<Mask>();
		}
		if ((bool)_scrollRect)
		{
			_scrollRect.listenerBeginDrag.AddListener(_OnHandle_DragBegin);
		}
	}

	private void Start()
	{
		CreateEffectList();
	}

	protected override void Inner_Bind()
	{
	}

	protected override void Inner_UnBind()
	{
	}

	protected override void _OnDestroy()
	{
		for (int i = 0; i < _lstItem.Count; i++)
		{
			Object.Destroy(_lstItem[i]);
		}
		for (int j = 0; j < _lstEffect.Count; j++)
		{
			Object.Destroy(_lstEffect[j]);
		}
		for (int k = 0; k < _lstEffect_JackPot.Count; k++)
		{
			Object.Destroy(_lstEffect_JackPot[k]);
		}
		_lstItem.Clear();
		_lstEffect.Clear();
	}

	public void SetData(List<TransplantInfo> lstTransplantInfo)
	{
		// Items are reused by index. Items beyond the new count are hidden, and missing ones are
		// instantiated under the scroll content with zero local position, unit scale and the
		// tooltip anchor attached. Every shown item has its events disabled and its hero effect
		// removed; the reveal turns both back on.
		if (lstTransplantInfo.Count < _lstItem.Count)
		{
			int drawCount = lstTransplantInfo.Count;
			for (int i = drawCount; i < _lstItem.Count; i++)
			{
				_lstItem[i].gameObject.SetActive(value: false);
			}
		}
		for (int j = 0; j < lstTransplantInfo.Count; j++)
		{
			fcUI_CardPluck_TenMultiItem pluckItem = null;
			if (_lstItem.Count > j)
			{
				pluckItem = _lstItem[j];
				pluckItem.gameObject.SetActive(value: true);
			}
			else
			{
				GameObject itemObject = fcResourceManager.LoadPrefabAndInstantiate("UI_CardPluck_TenMultiItem");
				itemObject.transform.SetParent(_scrollRect.content);
				itemObject.transform.localPosition = Vector3.zero;
				itemObject.transform.localScale = Vector3.one;
				pluckItem = itemObject.GetComponent<fcUI_CardPluck_TenMultiItem>();
				pluckItem.AttachToolTip(_goTooltipAnchor, base.gameObject);
				_lstItem.Add(pluckItem);
			}
			pluckItem.EnableEvent(false);
			pluckItem.SetData(lstTransplantInfo[j]);
			pluckItem.p_HeroCommonInfo.DestroyEffect();
		}
		_showCount = lstTransplantInfo.Count;
		ResetViewport();
		// With default arguments this snaps the content to y 0 at once.
		OnAutoScroll();
	}

	private void ResetViewport()
	{
		// Full-size viewport. A non-skipped reveal shrinks it to fit the rows shown so far and
		// restores the 1000 height at the end.
		_scrollRect.viewport.sizeDelta = new Vector2(720f, 1000f);
		_scrollRect.viewport.anchoredPosition = Vector2.zero;
	}

	private void CreateEffectList()
	{
		// One normal and one jackpot effect per grid column, created once and reused for every
		// row.
		for (int i = 0; i < _gridLayout.constraintCount; i++)
		{
			fcEffectObject columnEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.CardPluckTenMulti, _goEffectPosition, 1);
			columnEffect.isNonLifeCycleEffect = true;
			columnEffect.SetActiveOff();
			columnEffect.transform.localScale = Vector3.one;
			_lstEffect.Add(columnEffect);
		}
		for (int j = 0; j < _gridLayout.constraintCount; j++)
		{
			fcEffectObject jackPotEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.CardPluckTenMulti_JackPot, _goEffectPosition, 1);
			jackPotEffect.isNonLifeCycleEffect = true;
			jackPotEffect.SetActiveOff();
			jackPotEffect.transform.localScale = Vector3.one;
			_lstEffect_JackPot.Add(jackPotEffect);
		}
	}

	public void Show(bool isSkip)
	{
		// Dragging and vertical scrolling stay locked until the reveal coroutine finishes.
		_scrollRect.IsLockDragging = true;
		_scrollRect.vertical = false;
		StartCoroutine(ShowAnimation_Co(isSkip));
	}

	private IEnumerator ShowAnimation_Co(bool isSkip)
	{
		// The row count is the shown count divided by the column count, rounded up. Each row waits
		// one item delay per column plus one more. For example, 12 cards in 5 columns give 3 rows
		// and a 0.9 s wait per row.
		float calcRootCount = (float)_showCount / (float)_gridLayout.constraintCount;
		int roofCount = Mathf.CeilToInt(calcRootCount);
		float itemDelayTime = 0.15f;
		float nextDelayTime = (float)(_gridLayout.constraintCount + 1) * itemDelayTime;
		float playTime = (isSkip ? 0f : 0.1f);
		_rtEffectPosition.anchoredPosition3D = _scrollRect.content.anchoredPosition3D;
		for (int i = 0; i < roofCount; i++)
		{
			int index = 0;
			for (int j = 0; j < _gridLayout.constraintCount; j++)
			{
				index = i * _gridLayout.constraintCount + j;
				// In a partial last row, indices past the list end are clamped to the last item,
				// which is then played again.
				if (_lstItem.Count <= index)
				{
					index = _lstItem.Count - 1;
				}
				// Skipping puts every item straight into its final state, with no column effects
				// and no waits.
				if (isSkip)
				{
					_lstItem[index].SkipAnimation();
					_lstItem[index].p_HeroCommonInfo.SetEffect(bEnable: true);
					ShowHeroEffect(index, 0f);
					continue;
				}
				float itemDelay = (float)j * itemDelayTime;
				_lstItem[index].PlayAnimation(itemDelay);
				// The column effect appears 0.1 s after its card starts playing, at the card's
				// local position, and comes from the jackpot pool when the card is a jackpot.
				ShowEffect(_lstItem[index].isjackPot, j, _lstItem[index].transform.localPosition, itemDelay + 0.1f);
				ShowHeroEffect(index, itemDelay);
			}
			// From the fourth row on, the row's scroll position plus the spacing is sent to the
			// card-pluck popup together with playTime. Earlier rows instead grow the viewport to
			// fit them and shift it down by half a cell per row. With 200-high cells and 20
			// spacing, row 1 gives height 440 at y 100.
			if (i >= 3)
			{
				float posY = _lstItem[index].GetScrollPosY(_gridLayout.cellSize.y) + _gridLayout.spacing.y;
				fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.UpdateTenMultiScrollSize, posY, playTime);
			}
			else if (!isSkip)
			{
				float rowHeight = _gridLayout.cellSize.y + _gridLayout.spacing.y;
				SetViewPortSizeDelta(new Vector2(_scrollRect.viewport.sizeDelta.x, (float)(i + 1) * rowHeight), playTime);
				SetViewPortPosition(new Vector2(0f, (float)i * (_gridLayout.cellSize.y * 0.5f)), playTime);
			}
			if (!isSkip)
			{
				yield return new WaitForSeconds(nextDelayTime);
				// Column effects are switched off after each row so that the same pool slots can
				// serve the next row.
				HideEffect();
			}
		}
		// Restores the full viewport and reports the animation as complete. It then waits out the
		// final resize before unlocking scrolling and enabling item events.
		SetViewPortSizeDelta(new Vector2(_scrollRect.viewport.sizeDelta.x, 1000f), playTime);
		SetViewPortPosition(Vector2.zero, playTime);
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.SetCardPluckState, (int)fcUI_CardPluckManager.CardPluckState.CompleteAnimation);
		yield return new WaitForSeconds(playTime);
		_scrollRect.IsLockDragging = false;
		_scrollRect.vertical = true;
		for (int k = 0; k < _lstItem.Count; k++)
		{
			_lstItem[k].EnableEvent(true);
		}
	}

	private void ShowEffect(bool isJackPot, int index, Vector3 pos, float delay)
	{
		// The pool slot is the column index; an index past the pool size shows nothing and plays
		// no sound. The sound plays right away even when the effect itself is delayed.
		List<fcEffectObject> list = (isJackPot ? _lstEffect_JackPot : _lstEffect);
		if (list.Count > index)
		{
			list[index].transform.localPosition = pos;
			if (delay > 0f)
			{
				DOVirtual.DelayedCall(delay, delegate
				{
					list[index].gameObject.SetActive(value: true);
				});
			}
			else
			{
				list[index].gameObject.SetActive(value: true);
			}
			if (isJackPot)
			{
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SHOP_HEROPLUCK_CARDEFFECT_11_2, true);
			}
			else
			{
				fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SHOP_HEROPLUCK_CARDEFFECT_11_1, true);
			}
		}
	}

	private void ShowHeroEffect(int index, float delay)
	{
		// A zero delay applies the effect immediately, as on the skip path.
		if (delay > 0f)
		{
			DOVirtual.DelayedCall(delay, delegate
			{
				_lstItem[index].p_HeroCommonInfo.SetEffect(bEnable: true);
			});
		}
		else
		{
			_lstItem[index].p_HeroCommonInfo.SetEffect(bEnable: true);
		}
	}

	private void _OnHandle_DragBegin(fcUI_ScrollRect scrollRect)
	{
		for (int i = 0; i < _lstItem.Count; i++)
		{
			_lstItem[i].OnBeginDrag();
		}
	}

	private void HideEffect()
	{
		for (int i = 0; i < _lstEffect.Count; i++)
		{
			_lstEffect[i].SetActiveOff();
		}
		for (int j = 0; j < _lstEffect_JackPot.Count; j++)
		{
			_lstEffect_JackPot[j].SetActiveOff();
		}
	}

	private void SetViewPortSizeDelta(Vector2 targetValue, float duration)
	{
		// A zero duration sets the size at once; otherwise DOTween interpolates from the current
		// size through the getter and setter pair.
		if (duration == 0f)
		{
			_scrollRect.viewport.sizeDelta = targetValue;
			return;
		}
		DOTween.To(() => _scrollRect.viewport.sizeDelta, delegate(Vector2 value)
		{
			_scrollRect.viewport.sizeDelta = value;
		}, targetValue, duration);
	}

	private void SetViewPortPosition(Vector2 tarvetValue, float duration)
	{
		_tweenPosViewport._targetValue = tarvetValue;
		_tweenPosViewport.duration = duration;
		_tweenPosViewport.PlayAnimation();
	}

	/// <summary>
	/// Refreshes the content size before scrolling, so the offset is measured against the resized
	/// content.
	/// </summary>
	public void UpdateSize(float posY, float duration)
	{
		if ((bool)_scrollRect)
		{
			_scrollRect.UpdateContentObjectSize();
			OnAutoScroll(posY, duration);
		}
	}

	private void OnAutoScroll(float PosY = 0f, float duration = 0f)
	{
		// Scrolls only as far as posY reaches past the viewport height. For example, posY -1300
		// with a 1000 viewport gives content y 300, and any position inside the viewport gives 0.
		// The x position is kept, and a zero duration places the content directly instead of
		// tweening.
		float scrollOffset = Mathf.Max(Mathf.Abs(PosY) - _scrollRect.viewport.sizeDelta.y, 0f);
		_tweenPos.duration = duration;
		_tweenPos._startValue = _scrollRect.content.anchoredPosition;
		_tweenPos._targetValue = new Vector2(_scrollRect.content.anchoredPosition.x, scrollOffset);
		if (_tweenPos.duration == 0f)
		{
			_tweenPos.rectTransform.anchoredPosition = _tweenPos._targetValue;
		}
		else
		{
			_tweenPos.PlayAnimation();
		}
	}
}
