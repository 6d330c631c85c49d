/*
 * Fills one ranking row with the rank, player name, formatted damage and, for the top ranks, a
 * crown icon. Awake blanks the texts until SetData runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_StageBossRankingItem : MonoBehaviour
{
	[SerializeField]
	private Text _ranking;
	[SerializeField]
	private Text _user_name;
	[SerializeField]
	private Text _score;
	[SerializeField]
	private Image _ranking_icon;

	// --------------------------------------------------

	private void Awake()
	{
		if( _ranking != null )
		{
			_ranking.text = string.Empty;
		}
		if( _user_name != null )
		{
			_user_name.text = string.Empty;
		}
		if( _score != null )
		{
			_score.text = string.Empty;
		}
	}

	// --------------------------------------------------

	public void SetData( int rank, RegionBossRank region_rank_info )
	{
		if( _ranking != null )
		{
			_ranking.text = rank.ToString();
		}
		
		if( _user_name != null )
		{
			_user_name.text = fcNetManager.ConvertString( region_rank_info._player_name );
		}

		if( _score != null )
		{
			string message = fcSingleton<fcGameText>.Instance.GetText( "UI_RegionBoss_Point" );
			// "N0" formats the damage with group separators and no decimals, so 1234567 becomes
			// "1,234,567" in an English culture.
			message = message.Replace( "{Value}", region_rank_info._player_total_damage.ToString( "N0" ) );
			_score.text = message;
		}

		if( _ranking_icon != null )
		{
			// Any rank of 3 or less, including 0, takes the crown branch, and the sprite name is
			// zero-padded to two digits, so rank 2 loads "UI_Crown02"; higher ranks hide the icon.
			if( rank > 3 )
			{
				_ranking_icon.gameObject.SetActive( false );
			}
			else
			{
				_ranking_icon.gameObject.SetActive( true );
				_ranking_icon.sprite = fcResourceManager.Load<Sprite>( string.Format( "UI_Crown{0:D2}", rank ) );
			}
		}
	}
}
