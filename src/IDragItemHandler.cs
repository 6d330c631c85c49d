/*
 * Interface for draggable UI items that receives pointer press, drag positions and pointer
 * release, and can clear drag handlers and report whether a drag is in progress.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface IDragItemHandler
{
	//////////////////////////////////////////////////////////////////////////
	// Event Handlder
	//////////////////////////////////////////////////////////////////////////
	void OnHandler_DragAblePress(PointerEventData eventData);
	void OnHandler_Drag(Vector2 pos);
	void OnHandler_PointUp(PointerEventData eventData);

	// clear handlers
	void ClearDragEvent();
	bool IsDragging();
}
