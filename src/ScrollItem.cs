/*
 * Represents a scroll list entry that carries index and realIndex, caches its RectTransform, and
 * has a virtual UpdateItem that does nothing here. UpdateCanvasRenderAlpha shows or hides the item
 * by setting the alpha of every renderer that FindCanvasRenderer collected, according to IsActive.
 * It does nothing until that lookup has run.
 */
using System;
using UnityEngine;

public class ScrollItem : fcMonoSync
{
	[NonSerialized] public int index = 0;
	[NonSerialized] public int realIndex = 0;

	RectTransform _rectTransform = null;
	CanvasRenderer[] _canvasRenderers = null;

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	protected override void Inner_Bind() {}
	protected override void Inner_UnBind() {}

	public virtual void UpdateItem(ulong key) {}

	public void SetItemActive(bool active)
	{
		SetActive(active);
	}

	public void FindCanvasRenderer()
	{
		// Includes inactive children, so renderers that are hidden now still get their alpha set
		// later.
		_canvasRenderers = GetComponentsInChildren<CanvasRenderer>(true);
	}

	public void UpdateCanvasRenderAlpha()
	{
		if (_canvasRenderers == null)
			return;

		float alpha = IsActive ? 1f : 0f;
		for (int i = 0; i < _canvasRenderers.Length; i++)
		{
			if (_canvasRenderers[i] != null)
				_canvasRenderers[i].SetAlpha(alpha);
		}
	}
}
