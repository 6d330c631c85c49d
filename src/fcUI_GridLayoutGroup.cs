/*
 * Grid layout for scroll content. Children are placed by index into rows of _constrainCount
 * columns, starting at the top-left, and the content and outer rect are resized to fit, with an
 * optional title bar above the content. Children are registered with AddScrollItem and then
 * positioned either one at a time or by the UpdateChildrenPosition coroutine, which spreads the
 * work over frames and reports completion through isUpdateChildPositionDone. _UpdatePanelSize also
 * computes preferredWidth and preferredHeight.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GridLayoutGroup : fcMono
{
	[SerializeField] protected RectTransform _contentTransform = null;
	[SerializeField] protected Image _imgTitleBar = null;
	[SerializeField] protected Text _txtTitleLabel = null;
	[SerializeField] public Vector2 _cellSize = new Vector2(100f, 100f);
	[SerializeField] public Vector2 _spacing = Vector2.zero;
	[SerializeField] protected int _constrainCount = 1;
	[SerializeField] protected RectOffset _rectOffset = new RectOffset();
	[SerializeField] protected Vector2 _minimumSize = Vector2.zero;
	[SerializeField] protected bool _isFixedPosition = false;

	protected List<RectTransform> _lstChildren = new List<RectTransform>();
	public Vector3 startPosition = Vector3.zero;
	protected float _preferredWidth = 0f;
	protected float _preferredHeight = 0f;
	protected int _activeChildCount = 0;
	protected bool _isUpdateChildPosition = false;
	protected bool _isUpdateChildPositionDone = true;
	/// <summary>
	/// Number of trailing children the coroutine pass leaves unpositioned. SetHideFlowCountItem
	/// clamps it at 0.
	/// </summary>
	protected int _hideFlowCountItem = 0;

	RectTransform _rectTransform = null;

	public RectTransform rectTransform
	{
		get
		{
			if (_rectTransform == null)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}
	public RectTransform contentTransform { get { return _contentTransform; } }
	public List<RectTransform> lstChildren { get { return _lstChildren; } }
	public GameObject goTitleBar { get { return _imgTitleBar != null ? _imgTitleBar.gameObject : null; } }
	public RectOffset rectOffset { get { return _rectOffset; } }
	public string TitleLabel
	{
		get { return _txtTitleLabel != null ? _txtTitleLabel.text : string.Empty; }
		set { if (_txtTitleLabel != null) _txtTitleLabel.text = value; }
	}
	public int constrainCount { get { return _constrainCount; } set { _constrainCount = value; } }
	public int childrenCount { get { return _lstChildren.Count; } }
	public Vector2 minimumSize { get { return _minimumSize; } set { _minimumSize = value; } }
	public float preferredWidth { get { return _preferredWidth; } }
	public float preferredHeight { get { return _preferredHeight; } }
	public bool isUpdateChildPositionDone { get { return _isUpdateChildPositionDone; } }

	protected virtual void Awake()
	{
		if (_contentTransform == null)
			_contentTransform = rectTransform;
	}

	protected virtual void OnEnable() {}

	protected virtual void OnDestroy()
	{
		_lstChildren.Clear();
	}

	public virtual void AddScrollItem(GameObject goChild)
	{
		RectTransform rt = goChild.GetComponent<RectTransform>();
		if (rt == null)
			return;

		_lstChildren.Add(rt);
		// The RectTransform is checked before reparenting, so an object without one is never
		// listed or moved.
		fcUIUtil.ChangeParent(goChild, _contentTransform.gameObject);
	}

	public virtual void DetachScrollItem(GameObject goChild)
	{
		RectTransform rt = goChild.GetComponent<RectTransform>();
		_lstChildren.Remove(rt);
		// Detaching only unparents the object; it stays alive, and ReleaseScrollItem is the path
		// that destroys children.
		goChild.transform.SetParent(null);
	}

	public void ResetScrollItem()
	{
		_lstChildren.Clear();
	}

	public void ReleaseScrollItem()
	{
		for (int i = 0; i < _lstChildren.Count; i++)
		{
			if (_lstChildren[i] != null)
				Destroy(_lstChildren[i].gameObject);
		}
		_lstChildren.Clear();
		_activeChildCount = 0;
	}

	public virtual float GetAnchorPositionX(int index)
	{
		// The column is the index modulo the column count, and a count of 0 puts everything in
		// column 0. Example with 3 columns, 100-wide cells, spacing 10 and left 5: index 4 is
		// column 1, so x = 5 + 50 + 110 = 165.
		int column = _constrainCount > 0 ? index % _constrainCount : 0;
		return _rectOffset.left + _cellSize.x * 0.5f + (_cellSize.x + _spacing.x) * column;
	}

	public virtual float GetAnchorPositionY(int index)
	{
		int row = _constrainCount > 0 ? index / _constrainCount : 0;
		// The row is the index divided by the column count and grows downward as negative y. With
		// 100-high cells and spacing 10, index 4 in 3 columns is row 1, so y = -(top + 50 + 110).
		return -(_rectOffset.top + _cellSize.y * 0.5f + (_cellSize.y + _spacing.y) * row);
	}

	public virtual void UpdateThisItemPostion(int index)
	{
		if (index < 0 || index >= _lstChildren.Count)
			return;

		RectTransform rt = _lstChildren[index];
		fcUIUtil.SetAnchorPreset(ref rt, fcUIUtil.AnchorType.Top_Left);
		// Uses the list index, so inactive children earlier in the list still take up a slot here,
		// unlike in the coroutine pass.
		rt.anchoredPosition3D = new Vector3(GetAnchorPositionX(index), GetAnchorPositionY(index), 0f);

		int activeCount = _lstChildren.FindAll(item => item.gameObject.activeSelf).Count;
		if (_activeChildCount != activeCount)
		{
			_activeChildCount = activeCount;
			_UpdatePanelSize(_activeChildCount);
		}
	}

	public void SetHideFlowCountItem(int count)
	{
		_hideFlowCountItem = Mathf.Max(0, count);
	}

	public IEnumerator UpdateChildrenPosition()
	{
		return _UpdateChildrenPosition();
	}

	protected virtual IEnumerator _UpdateChildrenPosition()
	{
		_isUpdateChildPosition = true;
		_isUpdateChildPositionDone = false;

		// Nothing is placed until the next frame, so callers must wait on
		// isUpdateChildPositionDone rather than read positions right after starting the pass.
		yield return null;

		int count = 0;
		// Active children are packed by a running count, so hidden children leave no gap. The last
		// _hideFlowCountItem entries are skipped whether they are active or not.
		for (int i = 0; i < _lstChildren.Count - _hideFlowCountItem; i++)
		{
			RectTransform rt = _lstChildren[i];
			if (rt == null || !rt.gameObject.activeSelf)
				continue;

			fcUIUtil.SetAnchorPreset(ref rt, fcUIUtil.AnchorType.Top_Left);
			rt.anchoredPosition3D = new Vector3(GetAnchorPositionX(count), GetAnchorPositionY(count), 0f);
			count++;

			// Yields after every tenth placed child, which spreads a long list over several
			// frames.
			if (count % 10 == 0)
				yield return null;
		}

		_activeChildCount = count;
		_UpdatePanelSize(count);

		_isUpdateChildPosition = false;
		_isUpdateChildPositionDone = true;
	}

	public virtual void _UpdatePanelSize(int count)
	{
		Vector2 sizeDelta = _minimumSize;
		if (count > 0 && _contentTransform.gameObject.activeSelf)
		{
			int columns = Mathf.Max(_constrainCount, 1);
			// Rows round up: 7 children in 3 columns give 2 + 1 = 3 rows.
			int rows = count / columns + (count % columns != 0 ? 1 : 0);
			// Width is one leading spacing plus one cell-and-spacing per used column. For 7
			// children in 3 columns of 100 with spacing 10, that is 10 + 110 * 3 = 340. Height
			// uses the top and bottom offsets instead.
			sizeDelta.x = _spacing.x + (_cellSize.x + _spacing.x) * Mathf.Min(count, columns);
			sizeDelta.y = _rectOffset.top + _rectOffset.bottom + (_cellSize.y + _spacing.y) * rows;

			if (_minimumSize != Vector2.zero)
				sizeDelta.Set(Mathf.Max(sizeDelta.x, _minimumSize.x), Mathf.Max(sizeDelta.y, _minimumSize.y));
		}

		_contentTransform.sizeDelta = sizeDelta;

		GameObject titleBar = goTitleBar;
		bool hasTitle = titleBar != null && titleBar.activeSelf;
		// When the content is a separate, non-fixed child, it is centered just below the title
		// bar's height, so its top edge meets the bar's bottom.
		if (!_isFixedPosition && _contentTransform != rectTransform)
		{
			float top = hasTitle ? _imgTitleBar.rectTransform.sizeDelta.y : 0f;
			_contentTransform.anchoredPosition3D = new Vector3(_contentTransform.anchoredPosition3D.x, -(top + _contentTransform.sizeDelta.y * 0.5f), 0f);
		}

		_preferredHeight = 0f;
		_preferredWidth = 0f;

		if (hasTitle)
		{
			RectTransform rt = _imgTitleBar.rectTransform;
			rt.sizeDelta = new Vector2(_minimumSize.x, rt.sizeDelta.y);
			// The title bar contributes the distance to its bottom edge below this rect's top, and
			// never less than the minimum height.
			_preferredHeight = Mathf.Max(-rt.anchoredPosition3D.y + rt.sizeDelta.y, _minimumSize.y);
			_preferredWidth = Mathf.Max(_preferredWidth, rt.rect.width);

			if (_contentTransform.sizeDelta.y == 0)
				_preferredHeight += _rectOffset.bottom;
		}

		if (_contentTransform.sizeDelta.y > 0 && _contentTransform.gameObject.activeSelf)
		{
			_preferredWidth = Mathf.Max(_preferredWidth, _contentTransform.sizeDelta.x);

			// A separate content contributes the distance to its bottom edge. When the content is
			// this rect, its height is added below the title instead.
			if (_contentTransform != rectTransform)
				_preferredHeight = Mathf.Max(_preferredHeight, -_contentTransform.anchoredPosition3D.y + _contentTransform.sizeDelta.y);
			else
				_preferredHeight += _contentTransform.sizeDelta.y;
		}

		if (_contentTransform != rectTransform)
			rectTransform.sizeDelta = new Vector2(_preferredWidth, _preferredHeight);
	}
}
