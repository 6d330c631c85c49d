/*
 * Tells the player that their arena ranking dropped. _OpenUI takes a rank number, gets its league
 * for the icon and shows either the rank or a not-entered text. Tapping the background closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_ArenaRankingDownPopup : fcUI_PopupBase
{
	// Unity 오브젝트
	#region Unity 오브젝트
	[SerializeField] private fcUIButton _btnCover	= null;
	[SerializeField] private Image		_imgLeague	= null;
	[SerializeField] private Text		_txtRanking	= null;
	[SerializeField] private Text		_txtRankingDownDesc = null;
	#endregion
	//fcE_UI_Type implements
	public override fcE_UI_Type p_ui_type {	get { return fcE_UI_Type.Popup_Arena_RankingDown;	}	}
	// ================================
	// Monobehavior implements
	protected override void OnAwake()
	{
		base.OnAwake();

		if(_btnCover != null)
		{
			_btnCover.onClick.AddListener( _CloseWindow );
		}

		if(_txtRankingDownDesc != null)
		{
			_txtRankingDownDesc.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_Arena_RankingDown");
		}
	}

	protected override void _OpenUI(object param = null)
	{
		base._OpenUI(param);

		int rank = (int)param;
		// The rank is passed by ref, so the value tested and shown below is the one left after
		// conversion.
		fcE_ArenaLeagueRankType leagueType = fcDataType.ConvertRealRankToLeagueRank( ref rank );

		if(_txtRanking != null)
		{
			// A rank of 0 shows the not-entered text; any other rank replaces {Value} with the
			// rank as formatted by ConvertNumberToString.
			if(rank == 0)
			{
				_txtRanking.text = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_NotEntered");
			}
			else
			{
				string strRank = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Value");

				_txtRanking.text = strRank.Replace( "{Value}", fcUIUtil.ConvertNumberToString( rank ) );
			}
		}

		if( _imgLeague != null )
		{
			_imgLeague.sprite = fcResourceManager.Load<Sprite>( "League_" + leagueType.ToString() );
		}
	}
}
