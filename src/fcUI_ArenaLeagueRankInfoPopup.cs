/*
 * A fixed popup listing the arena league ranks: OnAwake sets the title, makes both the background
 * and the close button close the popup, and fills each rank text from its enum name.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ArenaLeagueRankInfoPopup : fcUI_PopupBase
{
	/// <summary>
	/// Declaration order matches the _txtRankInfo slots, with slot 0 as GrandMaster; Count sizes
	/// the array to 7.
	/// </summary>
	public enum ArenaLeagueRankType
	{
		GrandMaster,
		Master,
		Diamond,
		Platinum,
		Gold,
		Silver,
		Bronze,
		Count,
	}

	// Unity 오브젝트
	#region Unity Object
	///<summary> 
	///배경 버튼 
	///</summary>
	[SerializeField]
	private fcUIButton _btnCover = null;
	
	///<summary> 
	///닫기 버튼 
	///</summary>
	[SerializeField]
	private fcUIButton _btnClose = null;

	[SerializeField]
	private Text[] _txtRankInfo   = new Text[(int)ArenaLeagueRankType.Count];
	#endregion
	// ==========================================
	//fcE_UI_Type implements
	public override fcE_UI_Type p_ui_type {	get { return fcE_UI_Type.Popup_ArenaLeagueRankInfo;	}	}
	//===========================================
	// MonoBehaviour implements
	override protected void OnAwake()
	{
		base.OnAwake();

		fcUIUtil.SetGameTextToChild( this.gameObject, "TitleText", "UI_Arena_LeagueRankInfo_Title" );

		if( _btnCover != null )
		{
			_btnCover.onClick.AddListener( _CloseWindow );
		}

		if( _btnClose != null )
		{
			_btnClose.onClick.AddListener( _CloseWindow );
		}

		for( int i = 0; i < _txtRankInfo.Length; ++i )
		{
			if( _txtRankInfo[i] != null )
			{
				// The slot index maps to the enum, so, for example, slot 2 reads the text key
				// UI_Arena_LeagueRankInfo_Diamond.
				ArenaLeagueRankType type = (ArenaLeagueRankType)i;
				_txtRankInfo[i].text = fcSingleton<fcGameText>.Instance.GetText("UI_Arena_LeagueRankInfo_" + type.ToString() );
			}
		}
	}
}
