/*
 * Keeps this RectTransform's vertical position, and optionally its height, tied to a screen
 * rectangle, re-applying only when that rectangle changes; Start must cache the original position
 * before Update applies anything.
 */
using UnityEngine;

public class SetCanvasBounds : MonoBehaviour 
{
	public bool _bottomUp = false;
	private float _bottomUpSize;
	public RectTransform panel = null;

	Rect lastSafeArea = new Rect(0, 0, 0, 0);
	Vector3	_originPos = Vector3.one;

	Rect GetSafeArea()
	{
		float bottom_gap = 0f;
		float top_gap = 0f;

		float screen_w = Screen.width;
		float screen_h = Screen.height;

		top_gap *= Screen.height/screen_h;

		// Stored for ApplySafeArea, which uses it for both the height and the half-gap shift.
		_bottomUpSize = top_gap;

		return new Rect(bottom_gap, top_gap, screen_w, screen_h);
	}

	// Use this for initialization
	void Start () 
	{
		panel = this.GetComponent<RectTransform>();

		_originPos = panel.anchoredPosition3D;
	}

	void ApplySafeArea(Rect area)
	{
		Vector3 anchorPos = panel.anchoredPosition3D;
		// Offsets from the position cached in Start, not the current one, so repeated applies
		// never accumulate.
		anchorPos.y = _originPos.y - (area.y);
		panel.anchoredPosition3D = anchorPos;

		if( _bottomUp )
		{
			Vector2 size = panel.sizeDelta;
			size.y = -_bottomUpSize;
			panel.sizeDelta = size;
		}

		anchorPos = panel.anchoredPosition3D;
		anchorPos.y += (_bottomUpSize/2);
		panel.anchoredPosition3D = anchorPos;

		lastSafeArea = area;
	}

	void Update () 
	{
		// 변경 사항 확인
		Rect safeArea = GetSafeArea();
		// lastSafeArea starts as an empty Rect, so the first frame always applies; later frames
		// apply only when the screen size changes.
		if(safeArea != lastSafeArea)
		{
			ApplySafeArea(safeArea);
		}
	}
}
