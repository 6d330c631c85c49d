/*
 * Turns Unity's begin, drag and end drag callbacks into three UnityEvents that other code can
 * subscribe to, and tracks whether a drag is in progress. Drag moves are only relayed between a
 * begin and an end. Disabling the object mid-drag raises the end event with null data. Destroying
 * the object removes all listeners.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcUI_DragObject : fcMono, IBeginDragHandler, IDragHandler, IEndDragHandler
{
  private bool _isDragging = false;

  private DragObjectEvent _eventListenerBeginDrag = new DragObjectEvent();
  private DragObjectEvent _eventListenerOnDrag = new DragObjectEvent();
  private DragObjectEvent _eventListenerOnEndDrag = new DragObjectEvent();

  /// <summary>
  /// The setters replace an event entirely, which drops its current listeners; OnDestroy clears
  /// whichever events are assigned at that point.
  /// </summary>
  public DragObjectEvent eventListenerBeginDrag
  {
    get { return _eventListenerBeginDrag; }
    set { _eventListenerBeginDrag = value; }
  }

  public DragObjectEvent eventListenerOnDrag
  {
    get { return _eventListenerOnDrag; }
    set { _eventListenerOnDrag = value; }
  }

  public DragObjectEvent eventListenerOnEndDrag
  {
    get { return _eventListenerOnEndDrag; }
    set { _eventListenerOnEndDrag = value; }
  }

  /// <summary>
  /// The public setter lets other code end or force drag state, which changes whether OnDrag relays
  /// moves.
  /// </summary>
  public bool isDragging { get { return _isDragging; } set { _isDragging = value; } }

  private void OnDestroy()
  {
    _eventListenerBeginDrag.RemoveAllListeners();
    _eventListenerOnDrag.RemoveAllListeners();
    _eventListenerOnEndDrag.RemoveAllListeners();
  }

  public void OnBeginDrag(PointerEventData eventData)
  {
    _isDragging = true;

    _eventListenerBeginDrag.Invoke(eventData);
  }
  
  public void OnDrag(PointerEventData eventData)
  {
    // Moves arriving without a preceding begin, or after isDragging was cleared, are ignored.
    if (_isDragging)
    {
      _eventListenerOnDrag.Invoke(eventData);
    }
  }
  
  public void OnEndDrag(PointerEventData eventData)
  {
    _isDragging = false;

    _eventListenerOnEndDrag.Invoke(eventData);
  }

  private void OnDisable()
  {
    if (_isDragging)
    {
      _isDragging = false;

      // Unity sends no end drag for an object disabled mid-drag, so one is raised here; end
      // listeners must accept null event data.
      _eventListenerOnEndDrag.Invoke(null);
    }
  }


  public class DragObjectEvent : UnityEvent<PointerEventData>
  { }
}
