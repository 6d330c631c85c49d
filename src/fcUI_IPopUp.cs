/*
 * Lets popups be handled by their GameObject and UI type without knowing the class.
 */
using UnityEngine;

public interface fcUI_IPopUp
{
	GameObject gameObject { get; }
	fcE_UI_Type p_ui_type { get; }
}
