/*
 * Attribute usable on any target that stores a resource name plus popup and slide-panel types,
 * both None unless given, and exposes all three through read-only getters.
 */
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.All)]
public class fcUIAttrTypeAttribute : System.Attribute
{
	fcE_UI_Popup_Type _popup_type;
	fcE_UI_Type _slide_panel_type;
	string _resource_name = string.Empty;

	public fcUIAttrTypeAttribute( string resource_name, fcE_UI_Popup_Type popup_type = fcE_UI_Popup_Type.None, fcE_UI_Type slide_panel_type = fcE_UI_Type.None )
	{
		this._resource_name = resource_name;
		this._popup_type = popup_type;
		this._slide_panel_type = slide_panel_type;
	}
	
	public string p_resource_name
	{
		get{ return _resource_name; }
	}
	
	public fcE_UI_Popup_Type p_popup_type
	{
		get{ return _popup_type; }
	}
	
	public fcE_UI_Type p_slide_panel_type
	{
		get{ return _slide_panel_type; }
	}
}
