/*
 * Voice selection panel. Awake wires OK to store the voice of the first toggled item in the
 * service type and in the SELECT_VOICE config, then hide. It also sets the labels, finds the grid
 * and scroll rect, and detaches the item template. Show reuses the template as the first of three
 * items, clones it for the other two, adds each to the grid and turns on the item matching the
 * current voice. It then restarts the grid layout and waits for it before resizing the scroll
 * content.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class fcUI_SelectSound : MonoBehaviour
{
	[SerializeField]
	private Text _title = null;
	[SerializeField]
	private fcUIButton _btn_ok = null;
	[SerializeField]
	private Text _text_ok = null;
	[SerializeField]
	private fcUI_SelectSoundItem _select_item = null;

	private fcUI_GridLayoutGroup _grid_layout = null;
	private fcUI_ScrollRect _scroll_rect = null;
	private List<fcUI_SelectSoundItem> _item_list = new List<fcUI_SelectSoundItem>();

	void Awake()
	{
		_btn_ok.onClick.AddListener(
			()=>
			{
				for( int i = 0; i < _item_list.Count; ++i )
				{
					if( _item_list[i].p_is_on == true )
					{
						// Only the first item whose toggle is on is saved. If none is on, nothing
						// is saved and the panel stays open.
						fcGameServiceType.VOICE_TYPE = _item_list[i].p_voice_type;

						fcGameConfig.Set( "SELECT_VOICE", fcGameServiceType.VOICE_TYPE.ToString() );

						this.gameObject.SetActive( false );
						break;
					}
				}
			});

		fcUI_TextExtend.SetTextKey(_text_ok, "GT_OK");
		fcUI_TextExtend.SetTextKey(_title, "GT_SelectSound");

		_grid_layout = this.gameObject.GetComponentInChildren<fcUI_GridLayoutGroup>();
		_scroll_rect = this.gameObject.GetComponentInChildren<fcUI_ScrollRect>();

		_select_item.transform.parent = null;
	}

	public void Show()
	{
		this.gameObject.SetActive(true);

		// Voices 0, 1 and 2 are built by casting the loop index to the voice enum.
		for( int i = 0; i < 3; ++i )
		{
			if( i == 0 )
			{
				_select_item.SetVoice((fcE_VOICE_TYPE)i);
				_item_list.Add(_select_item);
				_grid_layout.AddScrollItem(_select_item.gameObject);
			}
			else
			{
				GameObject go = GameObject.Instantiate(_select_item.gameObject);
				go.transform.parent = _select_item.gameObject.transform.parent;

				fcUI_SelectSoundItem item = go.GetComponent<fcUI_SelectSoundItem>();
				item.SetVoice((fcE_VOICE_TYPE)i);
				_item_list.Add( item );
				_grid_layout.AddScrollItem(item.gameObject);
			}
		}

		for( int i = 0; i < _item_list.Count; ++i )
		{
			if( _item_list[i].p_voice_type == fcGameServiceType.VOICE_TYPE )
			{
				_item_list[i].SetOn();
				break;
			}
		}

		// Each coroutine is stopped by name before it starts, so repeated calls leave one running.
		_grid_layout.StopCoroutine("UpdateChildrenPosition");
		_grid_layout.StartCoroutine("UpdateChildrenPosition");
		this.StopCoroutine("_UpdatePanelSize");
		this.StartCoroutine("_UpdatePanelSize");
	}

	/// <summary>
	/// Returns at once without a grid. Otherwise it yields each frame until the grid reports its
	/// child positions done, then sizes the scroll content to match.
	/// </summary>
	private IEnumerator _UpdatePanelSize()
	{
		if( _grid_layout == null )	yield break;

		while( _grid_layout.isUpdateChildPositionDone == false )
		{
			yield return null;
		}

		_scroll_rect.UpdateContentObjectSize();
	}
}
