/*
 * Shows and hides items of a vertical scroll list by setting the alpha of each item's
 * CanvasRenderers to 1 or 0, keeping a visible window from _start_index to _end_index.
 * InitScrollItemActiveControl must run first: it caches the renderers, hooks _OnDragUpdate to the
 * scroll rect's drag and late-update events, and sets the first window by testing each row against
 * the viewport. Each update then measures the window and, by the sign of vertical velocity, grows
 * or shrinks it one row at either end, passing each newly shown item to _callback_func.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.UI;

using System;

public class fcUI_ScrollItemActiveControl
{
	/// <summary>
	/// Called with the index and RectTransform of each item that InsertItemStart or InsertItemEnd
	/// makes visible.
	/// </summary>
	public delegate void SetDragItem(int index, RectTransform drag_info);


	/// <summary>
	/// Items per row; the window grows and shrinks in steps of this many.
	/// </summary>
	int _content_count = 0;
	private int _start_index = 0;
	/// <summary>
	/// An end one below the start marks an empty window.
	/// </summary>
	private int _end_index = -1;

	public SetDragItem _callback_func = null;


	fcUI_ScrollRect _scroll_rect	= null;


	RectTransform _group_transform = null;
	List<RectTransform> _item_list = new List<RectTransform>();
	private List<CanvasRenderer[]> _item_canvas_renderer_list = new List<CanvasRenderer[]>();
	float _vertical_center;
	float _vertical_half;
	float _item_height;
	/// <summary>
	/// Moves the start up until it reaches a row boundary; with 3 per row and start 6, items 5, 4
	/// and 3 are shown and the loop stops at 3.
	/// </summary>
	public void InsertItemStart()
	{
		if( _start_index == 0 )
		{
			return;
		}

		for( int i=0; i < _content_count; ++i )
		{
			_start_index--;

			_EnableCanvasRenderer( _start_index, true );

			if( _callback_func != null )
			{
				_callback_func( _start_index, _item_list[_start_index] );
			}

			if( _start_index%_content_count == 0 )
			{
				break;
			}

			if( _start_index < 0 )
			{
				_start_index = 0;

				break;
			}
		}
	}

	/// <summary>
	/// Extends the end by up to one row's count of items, stopping at the last item.
	/// </summary>
	public void InsertItemEnd()
	{
		if( _end_index == _item_list.Count-1 )
		{
			return;
		}

		for( int i=0; i < _content_count; ++i )
		{
			_end_index++;

			_EnableCanvasRenderer( _end_index, true );

			if( _callback_func != null)
			{
				_callback_func( _end_index, _item_list[_end_index] );
			}

			if( _end_index == _item_list.Count-1 )
			{
				break;
			}
		}
	}

	/// <summary>
	/// Hides up to one row's count from the top; the start may end up equal to Count.
	/// </summary>
	public void RemoveItemStart()
	{
		if( _item_list.Count == 0 )
		{
			return;
		}

		if( _start_index >= _item_list.Count )
		{
			return;
		}

		for( int i=0; i < _content_count; ++i )
		{
			_EnableCanvasRenderer( _start_index, false );


			_start_index++;
			if( _start_index >= _item_list.Count )
			{
				break;
			}
		}
	}

	/// <summary>
	/// Hides items from the bottom until it hides one whose index is a multiple of the row count;
	/// with 3 per row and end 8, items 8, 7 and 6 go and end becomes 5.
	/// </summary>
	public void RemoveItemEnd()
	{
		if( _end_index < 0 ||  _item_list.Count == 0 )
		{
			return;
		}

		for( int i=0; i < _content_count; ++i )
		{
			_EnableCanvasRenderer( _end_index, false );
			int removed_index = _end_index;
			_end_index--;
			if( removed_index%_content_count == 0 )
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns the top edge of the first visible item and the bottom edge of the last, in the
	/// group's local space, falling back to existing items when an index is out of range.
	/// </summary>
	Vector2 _GetTopAndBottom()
	{
		if( _item_list.Count == 0 )
		{
			return Vector2.zero;
		}

		RectTransform rect_trans_top = null;
		if( _start_index >= 0 && _start_index < _item_list.Count )
		{
			rect_trans_top = _item_list[_start_index];
		}

		RectTransform rect_trans_bottom = rect_trans_top;
		if( _end_index >= 0 && _end_index < _item_list.Count )
		{
			rect_trans_bottom = _item_list[ _end_index ];
		}

		if( rect_trans_top == null && rect_trans_bottom == null )
		{
			rect_trans_bottom = _item_list[ _item_list.Count - 1 ];
		}

		if( rect_trans_top == null )
		{
			rect_trans_top = rect_trans_bottom;
		}

		return new Vector2( rect_trans_top.anchoredPosition3D.y, rect_trans_bottom.anchoredPosition3D.y - rect_trans_bottom.sizeDelta.y );
	}

	public void Clear()
	{
		_start_index = 0;
		_end_index = -1;
	}

	/// <summary>
	/// Moves the item's top into viewport space by adding group and content offsets. With height
	/// 500 and item height 100, a top of -550 is in bounds and -650 is not.
	/// </summary>
	bool _InBound( RectTransform rect_trans, fcUI_ScrollRect scroll_rect )
	{
		float height = scroll_rect.rectTransformBase.sizeDelta.y;
		float content_pos_y = scroll_rect.content.anchoredPosition3D.y;


		float rect_top = _group_transform.anchoredPosition3D.y + rect_trans.anchoredPosition3D.y + content_pos_y;
		float rect_bottom = rect_top - rect_trans.sizeDelta.y;

		if( rect_bottom > 0f )
		{
			return false;
		}

		if( rect_top < ( -height - rect_trans.sizeDelta.y ) )
		{
			return false;
		}

		return true;
	}

	public void InitScrollItemActiveControl( fcUI_ScrollRect scroll_rect, List<RectTransform> item_list, RectTransform group_transform, int content_count )
	{
		// 스크롤이 없으면 패스
		_scroll_rect = scroll_rect;
		if( _scroll_rect == null || item_list.Count == 0 || group_transform == null )
		{
			return;
		}

		if( _scroll_rect != null )
		{
			// Removing before adding keeps repeated init calls from registering the handler twice.
			_scroll_rect.listenerOnDrag.RemoveListener( _OnDragUpdate );
			_scroll_rect.listenerOnDrag.AddListener( _OnDragUpdate );

			_scroll_rect.listenerLateUpdate.RemoveListener( _OnDragUpdate );
			_scroll_rect.listenerLateUpdate.AddListener( _OnDragUpdate );
		}


		_item_list = item_list;

		_item_canvas_renderer_list.Clear();
		for( int i=0; i < _item_list.Count; ++i )
		{
			RectTransform rect_trans = _item_list[i];

			// Passing true includes inactive children.
			_item_canvas_renderer_list.Add( rect_trans.GetComponentsInChildren<CanvasRenderer>(true) );
		}


		// The first item's height is used as the margin in all later visibility thresholds.
		_item_height = _item_list[0].sizeDelta.y;

		_group_transform = group_transform;

		_content_count = content_count;


		Vector2 scroll_range = new Vector2( 0f, -_scroll_rect.rectTransformBase.sizeDelta.y );
		_vertical_half = (scroll_range.x - scroll_range.y) / 2f;
		_vertical_center = _scroll_rect.content.anchoredPosition3D.y + _group_transform.anchoredPosition3D.y + scroll_range.y + _vertical_half;


		Clear();

		bool first = true;

		// Only the first item of each row is tested, and the whole row shares that result.
		for( int i=0; i < _item_list.Count; i+=_content_count )
		{
			bool in_bound = true;
			{
				RectTransform rect_trans = _item_list[i];
				if( _InBound( rect_trans, _scroll_rect ) == false )
				{
					in_bound = false;
				}
			}

			for( int j=0; j < _content_count; ++j )
			{
				if( i + j  >= _item_list.Count )
				{
					break;
				}

				_EnableCanvasRenderer( i + j, in_bound );

				if( first && in_bound )
				{
					first = false;
					_start_index = i + j;
				}

				if( in_bound )
				{
					_end_index = i + j;
				}
			}
		}

		// When no row is visible and the branch below is taken, the empty window is placed after
		// the last item, so InsertItemStart reveals rows from the bottom.
		if( first )
		{
			if( -_scroll_rect.content.anchoredPosition3D.y >= _group_transform.anchoredPosition3D.y )
			{
				
			}
			else
			{
				_end_index = _item_list.Count-1;
				_start_index = _item_list.Count;
			}
		}
	}

	protected virtual void _UpdateItemBound( fcUI_ScrollRect scroll_rect )
	{
		Vector2 vt = _GetTopAndBottom();

		_vertical_half = (vt.x - vt.y) / 2f;
		// Centre and half-height of the visible window, in viewport space.
		_vertical_center = vt.y +_vertical_half + scroll_rect.content.anchoredPosition3D.y +  _group_transform.anchoredPosition3D.y;
	}

	protected virtual void _OnDragUpdate( fcUI_ScrollRect scroll_rect )
	{
		if( scroll_rect == null )
		{
			return;
		}

		if( _item_list.Count == 0 )
		{
			return;
		}

		float height = scroll_rect.rectTransformBase.sizeDelta.y;

		_UpdateItemBound( scroll_rect );

		float gap_half = _vertical_center + _vertical_half;
		float gap_half2 = _vertical_center - _vertical_half;

		// Scrolling one way adds rows above once the window top drops below one item height and
		// trims the bottom beyond two item heights; the other way mirrors this with a one-item
		// margin. Zero velocity changes nothing.
		if( scroll_rect.velocity.y < 0 )
		{
			if( gap_half < _item_height )
			{
				InsertItemStart();
			}

			if( gap_half2 < -height - ( _item_height * 2.0f ) )
			{
				RemoveItemEnd();
			}
		}
		else if( scroll_rect.velocity.y > 0 )
		{
			if( gap_half2 > -height - _item_height )
			{
				InsertItemEnd();
			}

			if( gap_half > _item_height )
			{
				RemoveItemStart();
			}
		}		
	}



	/// <summary>
	/// Indices outside the cache are ignored; only alpha changes, so items stay active.
	/// </summary>
	private void _EnableCanvasRenderer( int index, bool enable )
	{
		if( index < 0 || index >= _item_canvas_renderer_list.Count )
		{
			return;
		}

		CanvasRenderer[] list = _item_canvas_renderer_list[ index ];

		for( int i=0; i < list.Length; ++i )
		{
			list[i].SetAlpha( enable == true ? 1f : 0f );
		}
	}
}
