/*
 * Shows a clear mark on a monster icon: the mark is hidden in Awake and shown by ShowClear, and
 * both skip a missing mark.
 */
using UnityEngine;

public class fcBattleUI_MonsterIcon : MonoBehaviour
{
	[SerializeField]
	private GameObject			_clear_mark		= null;

	void Awake()
	{
		if( this._clear_mark != null )
		{
			this._clear_mark.SetActive( false );
		}
	}

	public void ShowClear()
	{
		if( this._clear_mark != null )
		{
			this._clear_mark.SetActive( true );
		}
	}
}
