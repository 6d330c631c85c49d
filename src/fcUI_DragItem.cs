/*
 * A scroll item that forwards press, exit, touch movement and release to an IDragItemHandler on
 * the same object. AttachDragHandler must be called first; until a handler is found, every pointer
 * callback returns early. A press starts a per-frame coroutine that reads the first touch and
 * forwards its position while the handler reports dragging. A release stops the coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class fcUI_DragItem : ScrollItem, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
	private IDragItemHandler _iDragItemHandler = null;
	private bool isDragging { get { return ( null == _iDragItemHandler ? false : _iDragItemHandler.IsDragging()); } }
	
	private Coroutine _coOnDrag = null;
	
	public void AttachDragHandler()
	{
		if(null == _iDragItemHandler)
		{
			_iDragItemHandler = GetComponent<IDragItemHandler>();
		}
	}
	
	public void OnPointerDown(PointerEventData eventData)
	{
		if(null == _iDragItemHandler)
		{
			return;
		}

		// Stops a coroutine left from an earlier press, so only one polling loop runs at a time.
		if(null != _coOnDrag)
		{
			StopCoroutine(_coOnDrag);
		}

		_iDragItemHandler.OnHandler_DragAblePress(eventData);
		
		_coOnDrag = StartCoroutine(OnDrag_Co());
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		if (null == _iDragItemHandler)
		{
			return;
		}

		_iDragItemHandler.ClearDragEvent();
	}

	private IEnumerator OnDrag_Co()
	{
		while(true)
		{
			// Only touch input is read, so with no touches nothing is forwarded to the handler.
			if(0 < Input.touchCount)
			{
				Touch touch = Input.GetTouch(0);
				OnDrag(touch.position);
			}

			yield return null;
		}
	}

	private void OnDrag(Vector2 pos)
	{
		if(null == _iDragItemHandler)
		{
			return;
		}

		if(isDragging)
		{
			_iDragItemHandler.OnHandler_Drag(pos);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(null == _iDragItemHandler)
		{
			return;
		}

		if(null != _coOnDrag)
		{
			StopCoroutine(_coOnDrag);
		}

		_iDragItemHandler.OnHandler_PointUp(eventData);
	}

	// ScrollItem Overrides
	public override void UpdateItem(ulong key)
	{

	}
}
