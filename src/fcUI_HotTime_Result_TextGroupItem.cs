/*
 * Animates a list of text lines into a grid inside a scroll view, one line at a time. It reuses
 * Text children it already holds and instantiates more from the _itemName prefab. RefreshItemList
 * restarts the RefreshItem coroutine: each unskipped line waits 0.1 s, fires the middle callbacks
 * and scrolls until auto-scroll finishes. SetSkip makes the remaining lines appear at once, and
 * the end callbacks fire when done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using UnityEngine.UI;

// 맨처음 GridItem으로 만들었으나... UI가 더럽게 움직임..
// GridLayoutGroup 각 UI당 ContextSizeFitter이 있었기에 계속 갱신되었음..
// 하지만 이건... 유니티 단 버그로 가정..
public class fcUI_HotTime_Result_TextGroupItem : fcUI_GridLayoutGroup
{
	[SerializeField]
	fcUI_ScrollRect _scroll;

	Coroutine _aniCo;
	/// <summary>
	/// Set by SetSkip while the coroutine runs and checked per line, so later lines get no wait and
	/// no middle callback; cleared by RefreshItemList.
	/// </summary>
	bool _skip = false;

	Action _callbackEnd;
	Action _callbackMiddle;

	[SerializeField]
	private string _itemName = "UI_HotTimeRecodeItem";
	private List<UnityEngine.UI.Text> _lstitem = new List<UnityEngine.UI.Text>();

	public void AddCallBackEnd(Action action)
	{
		this._callbackEnd += action;
	}

	public void AddCallBackMiddle(Action action)
	{
		this._callbackMiddle += action;
	}

	public override void AddScrollItem(GameObject goChild)
	{
		base.AddScrollItem(goChild);

		var comp = goChild.GetComponent<UnityEngine.UI.Text>();
		if(comp == null)
			return;

		_lstitem.Add(comp);
	}

	public void SetSkip()
	{
		_skip = true;
	}

	IEnumerator RefreshItem(List<string> lststring)
	{
		yield return null; // 다음 프레임 유니티가 Invoke 되므로(Repaint)

		GameObject goDragInfoPrefab = fcResourceManager.LoadPrefab(this._itemName);
		int count = 0;
		for (int i = 0; i < lststring.Count; i++)
		{
			UnityEngine.UI.Text dragInfo = null;

			if (i < _lstitem.Count)
			{
				dragInfo = _lstitem[i];
			}
			else
			{
				GameObject goDragInfoInst = Instantiate(goDragInfoPrefab);
				dragInfo = goDragInfoInst.GetComponent<UnityEngine.UI.Text>();
				
				AddScrollItem(goDragInfoInst);
			}

			if (dragInfo != null)
			{
				dragInfo.gameObject.SetActive(lststring.Count > i);

				if (dragInfo.isActiveAndEnabled)
				{
					dragInfo.text = lststring[i];
				}
			}

            count++;

			if (!_skip)
            {
				UpdateThisItemPostion(i);
                this._UpdatePanelSize(i + 1);
                this._scroll.UpdateContentObjectSize();

				yield return new WaitForSeconds(0.1f);
				_callbackMiddle();

				// Requests rate 1 every frame until the scroll reports its auto-scroll is over, so
				// the next line starts only once the view has caught up.
				do
				{
					this._scroll.SetAutoScrollRate(1f);
					yield return null;
				} while (_scroll.isAutoScrollRate);
			}
		}

		if (_skip)
		{
			StopCoroutine("UpdateChildrenPosition");
			StartCoroutine("UpdateChildrenPosition");


			this._UpdatePanelSize(lststring.Count);
			this._scroll.UpdateContentObjectSize();
			this._scroll.SetAutoScrollRate(1f, true);
		}

		// Hides pooled lines beyond the new list: with 12 held and 8 strings, 8 show and 4 are
		// hidden.
		for (int i = count; i < _lstitem.Count; i++)
		{
			_lstitem[i].gameObject.SetActive(false);
		}

		if (_callbackEnd != null)
		{
			_callbackEnd();
		}
	}

	public void RefreshItemList(List<string> lststring)
	{
		if (_scroll == null)
		{
			_scroll = gameObject.GetComponentInParent<fcUI_ScrollRect>();
		}

		if (_aniCo != null)
		{
			StopCoroutine(_aniCo);
			_aniCo = null;
		}

		_skip = false;
		_aniCo = StartCoroutine(RefreshItem(lststring));
    }
}
