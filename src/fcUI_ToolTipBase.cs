/*
 * Base for tooltip views whose overridable ShowTooltip overloads activate the object. Closing
 * either happens at once or waits close_delayTime through a single tracked coroutine. Every open
 * and every close first cancels a pending delayed close, so showing again within the delay keeps
 * the tooltip up. It also places the tooltip above a target and clamps it inside its parent's
 * rect, or inside the screen when it has no parent.
 */
using System.Collections;
using UnityEngine;

public abstract class fcUI_ToolTipBase : fcMono
{
	[System.NonSerialized] public float close_delayTime = 1f;

	RectTransform _rectTransform = null;
	Coroutine _closeCo = null;

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	public abstract float preferredWidth { get; }
	public abstract float preferredHeight { get; }

	public virtual void ShowTooltip(int dataKey)
	{
		_Open();
	}

	public virtual void ShowTooltip(ulong serial_no)
	{
		_Open();
	}

	public virtual void ShowTooltip(string name, string desc)
	{
		_Open();
	}

	void _Open()
	{
		ReleaseAutoClose();
		SetActive(true);
	}

	public void ReleaseAutoClose()
	{
		if (_closeCo != null)
		{
			StopCoroutine(_closeCo);
			_closeCo = null;
		}
	}

	public void CloseToolTip()
	{
		ReleaseAutoClose();
		// Closes at once when the object is inactive, because a coroutine cannot be started on it
		// then, or when no positive delay is set.
		if (!IsActive || close_delayTime <= 0f)
		{
			DirectCloseTooltip();
			return;
		}
		_closeCo = StartCoroutine(_CloseDelay_Co());
	}

	IEnumerator _CloseDelay_Co()
	{
		yield return new WaitForSeconds(close_delayTime);
		_closeCo = null;
		DirectCloseTooltip();
	}

	public void DirectCloseTooltip()
	{
		ReleaseAutoClose();
		SetActive(false);
	}

	public Vector3 CalcTooltipPosition(GameObject goTarget, Vector3 addLocalPosition)
	{
		RectTransform rt = rectTransform;
		if (goTarget == null)
		{
			rt.localPosition = addLocalPosition;
			return rt.localPosition;
		}

		RectTransform rtTarget = goTarget.GetComponent<RectTransform>();
		rt.position = rtTarget.position;
		Vector3 pos = rt.anchoredPosition3D + addLocalPosition;
		// Lifts the tooltip by half the target's height plus half its own height: a target 100
		// tall and a tooltip 60 tall give +80, which sets the tooltip's bottom on the target's top
		// when both pivots are centred.
		pos.y += rtTarget.sizeDelta.y * 0.5f + rt.sizeDelta.y * 0.5f;
		rt.anchoredPosition3D = pos;
		return pos;
	}

	public void SetOverScreen()
	{
		RectTransform rt = rectTransform;
		if (rt == null)
			return;

		RectTransform parent = rt.parent as RectTransform;
		Vector2 area = parent != null ? parent.rect.size : new Vector2(Screen.width, Screen.height);
		if (area.x <= 0f || area.y <= 0f)
			return;

		float halfW = preferredWidth * 0.5f;
		float halfH = preferredHeight * 0.5f;
		Vector3 pos = rt.anchoredPosition3D;
		// Mathf.Max stops the upper bound from falling below the lower one when the tooltip is
		// wider than the area; the clamp then pins the tooltip's left edge to the area's left
		// edge.
		pos.x = Mathf.Clamp(pos.x, -area.x * 0.5f + halfW, Mathf.Max(-area.x * 0.5f + halfW, area.x * 0.5f - halfW));
		pos.y = Mathf.Clamp(pos.y, -area.y * 0.5f + halfH, Mathf.Max(-area.y * 0.5f + halfH, area.y * 0.5f - halfH));
		rt.anchoredPosition3D = pos;
	}
}
