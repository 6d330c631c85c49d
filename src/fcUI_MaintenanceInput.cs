/*
 * Wraps an input field whose text is exposed, empty when no field is assigned. Its close button
 * finds the start-scene object and asks it to close the input.
 */
using UnityEngine;

public class fcUI_MaintenanceInput : MonoBehaviour
{
	[SerializeField]
	private fcUIButton _close_x = null;
	[SerializeField]
	private fcUIInputField _input= null;
	public string p_input_text
	{
		get
		{
			return _input != null ? _input.text : string.Empty;
		}
	}

	void Awake()
	{
		if( _close_x != null )
		{
			_close_x.onClick.AddListener(_Close);
		}
	}

	private void _Close()
	{
		fcStartSceneObject startSceneObj =GameObject.FindObjectOfType<fcStartSceneObject>();
		if ( startSceneObj != null )
		{
			startSceneObj.CloseInput();
		}
	}
}
