/*
 * Plays a jackpot sequence on the card-pluck screen. A double-size joker card appears, then small
 * effect items fly from a fixed origin (0, 60, 0) to up to four target positions in repeated
 * bursts. Each arrival is swapped for a short landing effect. PlayJokerAnimation starts the
 * coroutine on the first target, and later targets join bursts already running. Pools of 28 flying
 * items and 28 landing effects are built once in Start and reused. Clear empties the target list
 * so that the next call starts a fresh run.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fcUI_CardPluck_JackPotAnimation : fcMono
{
	/// <summary>
	/// Per-target record; _reuseTweenPosIndex is a counter that GetTweenPositionItem reads and
	/// increments when it picks pooled items.
	/// </summary>
	private class jackpotTargetData
	{
		public Vector3 _targetPos;

		public int _reuseTweenPosIndex;

		public jackpotTargetData(Vector3 pos)
		{
			_targetPos = pos;
			_reuseTweenPosIndex = 0;
		}
	}

	private fcUI_CardPluckView _cardPluckJoker;

	private Coroutine _coPlayAnimation;

	private List<jackpotTargetData> _lstjackPotTarget = new List<jackpotTargetData>();

	private List<fcTweenPosition> _lstTweenPos = new List<fcTweenPosition>();

	private List<fcEffectObject> _lstSecondEffect = new List<fcEffectObject>();

	private fcEffectObject _jackPotEffect3;

	private int _reuseSecondEffectIndex;

	private int _cardCount;

	/// <summary>
	/// Size of each target's slice of the 28-item pool, recomputed from the current target count:
	/// 28 with one target, 14 with two, 9 with three, 7 with four.
	/// </summary>
	private int _tweenPosIndex => _lstTweenPos.Count / _lstjackPotTarget.Count;

	private void Awake()
	{
		GameObject gameObject = null;
		// Instantiates the joker card as a child of this object and hides it at the origin. The
		// flying-item pool is still empty here, because Start fills it after Awake.
		fcUIUtil.CreateUIInstanceObject(out gameObject, fcResourceManager.LoadPrefab(AssetName.Prefab.CARD_PLUCKVIEW), base.gameObject);
		_cardPluckJoker = gameObject.GetComponent<fcUI_CardPluckView>();
		if ((bool)_cardPluckJoker)
		{
			_cardPluckJoker.InitCardSize(2f);
		}
		ResetJokerCard();
		if ((bool)_cardPluckJoker.tweenPos)
		{
			_cardPluckJoker.tweenPos.easeType = Ease.InOutExpo;
		}
	}

	private void Start()
	{
		// Only the first item passes true as the clear flag of AddEndEventCallback.
		for (int i = 0; i < 28; i++)
		{
			AddTweenPositionItem(i == 0);
			AddSecondEffect();
		}
	}

	private void OnDestroy()
	{
		_cardPluckJoker = null;
		_coPlayAnimation = null;
	}

	public void Clear()
	{
		_lstjackPotTarget.Clear();
	}

	public void SetData(TransplantInfo transplantinfo, int cardCount)
	{
		if ((bool)_cardPluckJoker)
		{
			_cardPluckJoker.SetData(transplantinfo, 0, false, false, false, true);
		}
		_cardCount = cardCount;
	}

	public void PlayJokerAnimation(Vector3 targetPos)
	{
		// At most four targets are kept, and further calls are ignored until Clear. Only the first
		// target restarts the coroutine and rewinds the landing-effect counter. The burst loop
		// rereads the list on every pass, so later targets join at once.
		if (_lstjackPotTarget.Count < 4)
		{
			_lstjackPotTarget.Add(new jackpotTargetData(targetPos));
			if (_lstjackPotTarget.Count <= 1)
			{
				if (_coPlayAnimation != null)
				{
					StopCoroutine(_coPlayAnimation);
				}
				_reuseSecondEffectIndex = 0;
				_coPlayAnimation = StartCoroutine(PlayAnimation_Co(_cardCount));
			}
		}
	}

	private void JackpotAnimationFirstEffect()
	{
		if (!_jackPotEffect3)
		{
			_jackPotEffect3 = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.CardPluck_JackPot3, base.gameObject, 2);
			_jackPotEffect3.transform.position = new Vector3(0f, 60f, 0f);
			_jackPotEffect3.isNonLifeCycleEffect = true;
		}
		_jackPotEffect3.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// End callback of each flying item. It places the next pooled landing effect where the item
	/// stopped, hides the item, turns the effect off one second later through Invoke, and sends the
	/// item's next flight back from the origin.
	/// </summary>
	private void JackpotAnimationSecondEffect(fcTweenPosition tween)
	{
		fcEffectObject secondEffect = GetSecondEffect();
		secondEffect.transform.position = tween.transform.position;
		tween.gameObject.SetActive(value: false);
		secondEffect.gameObject.SetActive(value: true);
		secondEffect.Invoke("SetActiveOff", 1f);
		tween._startValue = new Vector3(0f, 60f, 0f);
	}

	private IEnumerator PlayAnimation_Co(int cardCount)
	{
		// Draws this object above its siblings for the sequence; SetAsFirstSibling puts it back
		// underneath at the end.
		base.transform.SetAsLastSibling();
		JackpotAnimationFirstEffect();
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SHOP_HEROPLUCK_CARDEFFECT_4_1, true);
		yield return new WaitForSeconds(2f);
		if (!_cardPluckJoker.IsActiveSelf)
		{
			_cardPluckJoker.gameObject.SetActive(value: true);
		}
		_cardPluckJoker.PlayAnimation_Joker();
		yield return new WaitForSeconds(0.7f);
		fcUI_CardPluckManager.instance.PlayScaleAnimation();
		yield return new WaitForSeconds(1f);
		if ((bool)_jackPotEffect3)
		{
			_jackPotEffect3.gameObject.SetActive(value: false);
		}
		fcSingleton<fcSoundManager>.Instance.PlaySound(fcE_SOUND_TYPE.SHOP_HEROPLUCK_CARDEFFECT_4_2, true);
		float startplayTime = 0.7f;
		// Each pass launches one item per target, with durations staggered by 0.02 s per target.
		// The wait shrinks by 0.1 s minus 0.01 s per target, floored at 0.07 s. With one target
		// the waits run 0.61, 0.52, and so on; with four they run 0.64, 0.58. Each wait also
		// becomes the next pass's base duration.
		for (int count = 0; count < cardCount; count++)
		{
			for (int i = 0; i < _lstjackPotTarget.Count; i++)
			{
				fcTweenPosition tweenPositionItem = GetTweenPositionItem(i * _tweenPosIndex);
				if (tweenPositionItem != null)
				{
					// Finishes any DOTween tween still targeting the reused item before it is
					// repositioned and relaunched.
					tweenPositionItem.DOComplete();
					tweenPositionItem.duration = startplayTime + (float)i * 0.02f;
					tweenPositionItem.transform.position = tweenPositionItem._startValue;
					tweenPositionItem._targetValue = _lstjackPotTarget[i]._targetPos;
					tweenPositionItem.gameObject.SetActive(value: true);
					tweenPositionItem.PlayAnimation();
				}
			}
			startplayTime = Mathf.Max(startplayTime - 0.1f + (float)_lstjackPotTarget.Count * 0.01f, 0.07f);
			yield return new WaitForSeconds(startplayTime);
		}
		yield return new WaitForSeconds(0.1f);
		if ((bool)_cardPluckJoker && (bool)_cardPluckJoker.tweenPos)
		{
			yield return new WaitForSeconds(0.2f);
			_cardPluckJoker.PlayFadeAnimation();
			yield return new WaitForSeconds(0.5f);
			_cardPluckJoker.gameObject.SetActive(value: false);
			base.transform.SetAsFirstSibling();
		}
		ResetJokerCard();
		fcUIManager.SendUIMessage(fcE_UI_Type.Popup_Shop_List_CardPluck, (int)fcUI_CardPluckManager.fcE_Sub_Type.PlayAnimationJackPotText);
	}

	/// <summary>
	/// Hides the joker, returns it and every pooled item to the origin, and hides all landing
	/// effects.
	/// </summary>
	private void ResetJokerCard()
	{
		if ((bool)_cardPluckJoker)
		{
			Vector3 startPosition = new Vector3(0f, 60f, 0f);
			_cardPluckJoker.gameObject.SetActive(value: false);
			_cardPluckJoker.tweenPos._startValue = startPosition;
			_cardPluckJoker.transform.position = startPosition;
			for (int i = 0; i < _lstTweenPos.Count; i++)
			{
				_lstTweenPos[i]._startValue = startPosition;
				_lstTweenPos[i].transform.position = startPosition;
			}
		}
		for (int j = 0; j < _lstSecondEffect.Count; j++)
		{
			_lstSecondEffect[j].gameObject.SetActive(value: false);
		}
	}

	private fcEffectObject AddSecondEffect()
	{
		fcEffectObject secondEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.CardPluck_JackPot2, base.gameObject, 2);
		secondEffect.isNonLifeCycleEffect = true;
		secondEffect.SetActiveOff();
		_lstSecondEffect.Add(secondEffect);
		return secondEffect;
	}

	private fcTweenPosition AddTweenPositionItem(bool isClear = false)
	{
		fcTweenPosition tween = AddJackPotAnimation();
		tween._startValue = new Vector3(0f, 60f, 0f);
		tween.AddEndEventCallback(delegate
		{
			JackpotAnimationSecondEffect(tween);
		}, isClear);
		_lstTweenPos.Add(tween);
		return tween;
	}

	private fcTweenPosition AddJackPotAnimation()
	{
		GameObject effectItemObject = null;
		fcUIUtil.CreateUIInstanceObject(out effectItemObject, fcResourceManager.LoadPrefab("UIA_CardPluckJackPotEffectItem"), base.gameObject);
		fcEffectObject jackPotEffect = fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.CardPluck_JackPot1, effectItemObject, 1);
		jackPotEffect.isNonLifeCycleEffect = true;
		fcTweenPosition tweenPosition = effectItemObject.GetComponent<fcTweenPosition>();
		tweenPosition.easeType = Ease.InOutExpo;
		effectItemObject.SetActive(value: false);
		return tweenPosition;
	}

	private fcEffectObject GetSecondEffect()
	{
		// Round-robin over the landing effects.
		return _lstSecondEffect[_reuseSecondEffectIndex++ % _lstSecondEffect.Count];
	}

	private fcTweenPosition GetTweenPositionItem(int index)
	{
		// The index marks the start of a target's slice, and the counter of the target at index %
		// Count picks the offset inside the slice. With four targets the slice is 7, so index 7
		// reads target 3's counter. A counter of 2 returns item 9 and advances to 3.
		return _lstTweenPos[index + _lstjackPotTarget[index % _lstjackPotTarget.Count]._reuseTweenPosIndex++ % _tweenPosIndex];
	}
}
