/*
 * Places shop cells in rows of _constrainCount below the top padding, anchored top-centre,
 * yielding a frame after every ten cells. It then sizes the panel and sets the flags the base grid
 * uses to report progress. anchorType only stores a value.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class fcUI_ShopScrollItemGridLayout : fcUI_GridLayoutGroup
{
	private fcUIUtil.AnchorType		_anchorType;

	public fcUIUtil.AnchorType anchorType
	{
		get { return this._anchorType; }
		set
		{
            this._anchorType = value;
		}
	}

	//! 함수
	protected override IEnumerator _UpdateChildrenPosition()
	{
		_isUpdateChildPosition = true;
		_isUpdateChildPositionDone = false;

		Vector3 position = Vector3.zero;
		int count = 0;

		Vector3 startPosition = Vector3.zero;
		startPosition.Set(0f, -(_cellSize.y * 0.5f + _rectOffset.top), 0f);
		for (int i = 0; i < _lstChildren.Count; ++i)
		{
			RectTransform rt_child = _lstChildren[i];
			fcUIUtil.SetAnchorPreset(ref rt_child, fcUIUtil.AnchorType.Top_Center);

			int indexX = i % _constrainCount;
			int indexY = i / _constrainCount;
			// Columns are offset by indexX - 1, so with three per row they land left, centre and
			// right. Example: cellSize.x 200 and spacing 10 give x = -210, 0 and 210.
			position.Set((indexX - 1) * (_cellSize.x + _spacing.x), indexY * -(_cellSize.y + _spacing.y), 0f);
			rt_child.anchoredPosition3D = startPosition + position;

			count++;
			if (count % 10 == 0)
			{
				yield return null;
			}
		}

		_UpdatePanelSize(_lstChildren.Count);

		_isUpdateChildPosition = false;
		_isUpdateChildPositionDone = true;
	}
}
