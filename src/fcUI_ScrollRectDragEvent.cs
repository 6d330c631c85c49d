using UnityEngine;
using UnityEngine.Events;

// Drag, Swipe 이벤트를 뿌려줌
public class fcUI_ScrollRectDragEvent : UnityEvent<fcUI_ScrollRect>
{
}
