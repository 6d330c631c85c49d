/*
 * Draws an IMGUI drop-down and must be called on every OnGUI pass. Its button toggles a one-column
 * list drawn directly below it, and picking a different entry stores it and closes the list. List
 * returns the chosen index, which is -1 until an entry is picked or after Reset.
 */
using UnityEngine;

public class ComboBox
{
	bool _isShowList;
	int _selectedIndex = -1;

	public int List(Rect rect, string buttonText, GUIContent[] listContent, GUIStyle listStyle = null)
	{
		if (GUI.Button(rect, buttonText))
			_isShowList = !_isShowList;

		if (_isShowList && listContent != null && listContent.Length > 0)
		{
			Rect listRect = new Rect(rect.x, rect.y + rect.height, rect.width, rect.height * listContent.Length);
			int newIndex = listStyle != null
				? GUI.SelectionGrid(listRect, _selectedIndex, listContent, 1, listStyle)
				: GUI.SelectionGrid(listRect, _selectedIndex, listContent, 1);

			if (newIndex != _selectedIndex)
			{
				_selectedIndex = newIndex;
				_isShowList = false;
			}
		}

		return _selectedIndex;
	}

	public void Reset()
	{
		_isShowList = false;
		_selectedIndex = -1;
	}
}
