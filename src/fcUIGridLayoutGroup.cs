/*
 * Grid layout that resizes its own RectTransform whenever layout input is calculated for either
 * axis, growing it to the grid's preferred size but never below _defaultSize. On a size change it
 * restores the linked ScrollRect's position, or else moves the anchored position relative to the
 * default.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class fcUIGridLayoutGroup : GridLayoutGroup
{
	// 셀 아이템 갯수로 인해서 스크롤 영역이 바뀌는 부분에 대해서 처리 한다. 
	// 사용할때는 항상 Vertical, upper Left, 으로 세팅 된 상태에서 사용 할것.	
	public ScrollRect _scrollRect;
	private RectTransform _rectTransform;
	public Vector3 _defaultAnchoredPosition3D = Vector3.zero;
	public Vector2 _defaultSize = Vector2.zero;

	private Vector2 _updateSize = Vector2.zero;
	//-- Callback
	public override void CalculateLayoutInputHorizontal()
	{
		base.CalculateLayoutInputHorizontal();
		_UpdateRectTransformSize();
	}
	
	public override void CalculateLayoutInputVertical()
	{
		base.CalculateLayoutInputVertical();
		_UpdateRectTransformSize();
	}
	#region privaye method
	private void _UpdateRectTransformSize()
	{
		_updateSize.Set(Mathf.Max(_defaultSize.x, preferredWidth), Mathf.Max(_defaultSize.y, preferredHeight));
		if ( !_rectTransform )
		{
			_rectTransform = this.gameObject.GetComponent<RectTransform>();
		}
		if ( _updateSize != _rectTransform.sizeDelta )
		{
			// The normalized position is read before the resize and written back after it, so the
			// scroll keeps the same relative spot.
			Vector2 normalizedPosition = Vector2.zero;
			if (_scrollRect)
			{
				normalizedPosition = _scrollRect.normalizedPosition;
			}
			_rectTransform.sizeDelta = _updateSize;
			if ( _scrollRect )
			{
				_scrollRect.normalizedPosition = normalizedPosition;
			}
			else
			{
				// For a new height of 400 at scale 1, the position becomes the default shifted
				// down by 200.
				_rectTransform.anchoredPosition3D = _defaultAnchoredPosition3D + new Vector3( 0, -_rectTransform.sizeDelta.y*0.5f*_rectTransform.localScale.y, 0  );
			}
		}
	}
	#endregion
}
