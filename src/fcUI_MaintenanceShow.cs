/*
 * Makes an assigned button fully transparent on awake, so it is clickable but invisible. Its click
 * finds the start-scene object and asks it to show the input.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MaintenanceShow : MonoBehaviour
{
	[SerializeField]
	private fcUIButton _show= null;
	
	void Awake()
	{
		if( _show != null )
		{
			Image img = _show.gameObject.GetComponent<Image>();
			if( img != null )
			{
				Color color = img.color;
				color.a = 0.0f;
				img.color = color;
			}
			_show.onClick.AddListener(() =>
			{
				fcStartSceneObject startSceneObj =GameObject.FindObjectOfType<fcStartSceneObject>();
				if ( startSceneObj != null )
				{
					startSceneObj.ShowInput();
				}
			});
		}
	}
}
