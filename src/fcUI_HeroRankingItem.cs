/*
 * Shows one row of a hero ranking list and switches between a normal layout and a guild layout
 * based on the ranking type. SetData stores the type, friend flag and sub-board index, restyles
 * the rank text for Arena versus the other types, then fills the row through _SetData. UpdateItem
 * later finds the entry again by player number in the matching fcPlayerInfo list, using those
 * stored values, so SetData has to run first. The visit button asks for detail info about the
 * player number shown last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJSON;

public class fcUI_HeroRankingItem : ScrollItem
{
	[SerializeField]
	private GameObject		_goNornmalRanking;
	[SerializeField]
	private GameObject		_goNotoriusRanking;
	
	[SerializeField]
	private Text			_txtRanking;
	private RectTransform	_rtTxt;
	private Outline			_outlineRanking;

	[SerializeField]
	private Image			_imgRankingBG;
	[SerializeField]
	private Text			_txtPlayerLevel;
	[SerializeField]
	private Text			_txtPlayerName;
	[SerializeField]
	private Text			_txtGuildName;
	[SerializeField]
	private fcUIButton		_btnVisit;
	[SerializeField]
	private Text			_txtScore;

	[SerializeField]
	private Text			_txtNotoriusLevel;
	[SerializeField]
	private Text			_txtNotoriusName;
	[SerializeField]
	private Text			_txtNotoriusScore;
	[SerializeField]
	private Text			_txtNotoriusWorldName;


	private ulong								_player_no;
	/// <summary>
	/// Starts at Count, which is not one of UpdateItem's cases, so UpdateItem changes nothing until
	/// SetData stores a real type.
	/// </summary>
	private fcUI_HeroRankingPopup.HeroRankingType	_rankingType = fcUI_HeroRankingPopup.HeroRankingType.Count;
	private bool								_isFriend;
	/// <summary>
	/// Picks the sub-board: UpdateItem passes it to the Outpost and WorldBoss lookups and uses 0 or
	/// 1 to choose between the two Guild boards.
	/// </summary>
	private int									_rankingTypeIndex;

	protected override void _OnAwake()
	{
		base._OnAwake();
		
		// Null checks let the same script sit on row prefabs that lack a button or rank text.
		if(_btnVisit)
		{
			_btnVisit.onClick.AddListener(_OnClick_Visit);
		}

		if(_txtRanking)
		{
			// Cached once so SetData can move and recolor the rank text on every reuse without
			// another component lookup.
			_rtTxt			= _txtRanking.GetComponent<RectTransform>();
			_outlineRanking = _txtRanking.GetComponent<Outline>();
		}
	}

	public void		SetData(fcUI_HeroRankingPopup.HeroRankingType type, RankingBoardInfoBase rankingInfo, int rankingTypeIndex, bool isFriend)
	{
		_rankingType		= type;
		_isFriend			= isFriend;
		_rankingTypeIndex	= rankingTypeIndex;

		if(_rtTxt)
		{
			// X stays fixed, while Arena rows drop the rank text to y -30 and every other type
			// places it at y 11.
			_rtTxt.anchoredPosition = new Vector2(-284.6f, (_rankingType == fcUI_HeroRankingPopup.HeroRankingType.Arena) ? -30 : 11);	
		}

		// 텍스트 색상
		if(_txtRanking)
		{
			_txtRanking.color = (_rankingType == fcUI_HeroRankingPopup.HeroRankingType.Arena)
							? new Color32(255,254,229,255)
							: new Color32(254,255,178,255);	
		}

		if(_outlineRanking)
		{
			_outlineRanking.effectColor = (_rankingType == fcUI_HeroRankingPopup.HeroRankingType.Arena)
							? new Color32(0,0,0,200)
							: new Color32(53,41,41,128);	
		}

		// Styling depends only on the type, so it is done here; UpdateItem refreshes only the
		// contents through _SetData.
		_SetData(rankingInfo);
	}

	private void		_SetData(RankingBoardInfoBase rankingInfo)
	{
		// Kept in a local copy because the Arena branch passes it by ref to the league conversion,
		// and the rank text below shows whatever value that call leaves.
		int rank			= rankingInfo._rank;
		_player_no			= rankingInfo._player_no;

		// Guild와 다른 내용들과 UI적인 내용을 비교하여 나누었습니다.
		fcUIUtil.SetActive(_goNornmalRanking,	(_rankingType != fcUI_HeroRankingPopup.HeroRankingType.Guild));
		// The two conditions are complementary, so exactly one layout is visible.
		fcUIUtil.SetActive(_goNotoriusRanking,	(_rankingType == fcUI_HeroRankingPopup.HeroRankingType.Guild));

		// 순위 배경 이미지
		if(_imgRankingBG)
		{
			if(_rankingType == fcUI_HeroRankingPopup.HeroRankingType.Arena)
			{
				fcE_ArenaLeagueRankType leagueType = fcDataType.ConvertRealRankToLeagueRank(ref rank);

				_imgRankingBG.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", leagueType), fcE_Preload_Type.None);
			}
			else
			{
				// Ranks 1 to 3 get their own flag, so rank 2 loads UI_RankingFlag02; rank 5, 0 or
				// a negative rank all fall back to UI_RankingFlag04.
				if(rank > 0 && rank < 4)
				{
					_imgRankingBG.sprite = fcResourceManager.Load<Sprite>(string.Format("UI_RankingFlag0{0}", rank), fcE_Preload_Type.None);
				}
				else
				{
					_imgRankingBG.sprite = fcResourceManager.Load<Sprite>("UI_RankingFlag04", fcE_Preload_Type.None);
				}
			}
		}

		// 순위
		if(_txtRanking)
		{
			// A rank of 0 or less means unranked and shows a dash. Otherwise {rank} in the
			// localized template is replaced, so rank 7 fills in "7".
			if(rank <= 0)
			{
				_txtRanking.text = "-";
			}
			else
			{
				string strFormat		= fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank");
				_txtRanking.text        = strFormat.Replace("{rank}", rank.ToString());
			}
		}

		// 길드와 다른 UI내용들입니다.
		if(_rankingType == fcUI_HeroRankingPopup.HeroRankingType.Guild)
		{
			// 악명
			if(_txtNotoriusScore)
			{
				string	strDeckPoint			= fcSingleton<fcGameText>.Instance.GetText("UI_StageInfoPopup_HeroDeckPointValue");
				_txtNotoriusScore.text			= strDeckPoint.Replace("{Value}", rankingInfo.GetScoreConvertString());
			}

	        // 고용주 레벨
	        if(_txtNotoriusLevel) _txtNotoriusLevel.text = rankingInfo._player_level.ToString();

			// 길드명
			if(_txtNotoriusName)
			{
				_txtNotoriusName.text = fcNetManager.ConvertString(rankingInfo._guild_name);
			}

			if(_txtNotoriusWorldName)
			{
				_txtNotoriusWorldName.text = rankingInfo.GetWorldName();
			}
		}
		else	// 길드와 다른 UI내용들입니다.
		{
			// 고용주 레벨
	        if(_txtPlayerLevel) _txtPlayerLevel.text = rankingInfo._player_level.ToString();

			// 고용주 이름
			if(_txtPlayerName)
			{
				_txtPlayerName.text = fcNetManager.ConvertString(rankingInfo._player_name);
			}

			// 길드명
			if(_txtGuildName)
			{
				string guildName	= fcNetManager.ConvertString(rankingInfo._guild_name);
				// An empty converted guild name shows the localized not-joined text instead of a
				// blank field.
				_txtGuildName.text = guildName == string.Empty ? fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join") : guildName;
			}

        	// 모험가 랭킹은 Level의 값을 갖는다.
			if(_txtScore)
			{
				// Cleared first so a reused row of a type with no case below, such as Arena, shows
				// no score left over from earlier data.
				_txtScore.text = string.Empty;

				switch(_rankingType)
				{
				case fcUI_HeroRankingPopup.HeroRankingType.Adventurer:
					_txtScore.text = rankingInfo.GetScoreConvertString();
					break;
				case fcUI_HeroRankingPopup.HeroRankingType.Outpost:
					string	strDeckPoint	= fcSingleton<fcGameText>.Instance.GetText("UI_StageInfoPopup_HeroDeckPointValue");
					_txtScore.text			= strDeckPoint.Replace("{Value}", rankingInfo.GetScoreConvertString());
					break;
				case fcUI_HeroRankingPopup.HeroRankingType.WorldBoss:
                    string strWorldBoss		= fcSingleton<fcGameText>.Instance.GetText("UI_StageInfoPopup_HeroDeckPointValue");
					_txtScore.text			= strWorldBoss.Replace("{Value}", rankingInfo.GetScoreConvertString());
					break;
				}
			}	// 모험가 랭킹은 Level의 값을 갖는다.
		}	// 길드와 다른 UI내용들입니다.
	}
	
	private void	_OnClick_Visit()
	{
		// A player number of 0 is treated as no player, so no request is sent.
		if(_player_no > 0)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.GetPlayerDetailInfoReq(_player_no);
		}
	}

	/// <summary>
	/// Re-reads the entry whose _player_no equals key from the fcPlayerInfo list for the stored
	/// type, friend flag and index, then refills the row without restyling it.
	/// </summary>
	public override void	UpdateItem(ulong key)
	{
		switch (_rankingType)
		{
		case fcUI_HeroRankingPopup.HeroRankingType.Adventurer:
			_SetData(fcSingleton<fcPlayerInfo>.Instance.GetAdventurerData(_isFriend).Find(item => item._player_no == key));
			break;

		case fcUI_HeroRankingPopup.HeroRankingType.Outpost:
			_SetData(fcSingleton<fcPlayerInfo>.Instance.GetOutpostRankingData(_isFriend, _rankingTypeIndex).Find(item => item._player_no == key));
			break;

		case fcUI_HeroRankingPopup.HeroRankingType.Arena:
			_SetData(fcSingleton<fcPlayerInfo>.Instance.GetArenaRankingData(_isFriend).Find(item => item._player_no == key));
			break;

		case fcUI_HeroRankingPopup.HeroRankingType.WorldBoss:
			_SetData(fcSingleton<fcPlayerInfo>.Instance.GetWorldBossRankingData(_isFriend, _rankingTypeIndex).Find(item => item._player_no == key));
			break;

		case fcUI_HeroRankingPopup.HeroRankingType.Guild:
			// Index 0 reads the notorious boss board and 1 reads the guild battle board; any other
			// index leaves the row unchanged.
			if(_rankingTypeIndex == 0) // 악명 높은 보스
			{
				_SetData(fcSingleton<fcPlayerInfo>.Instance.lstNotoriousBossRankingBoard.Find(item => item._player_no == key));
			}
			else if(_rankingTypeIndex == 1) // 길드 배틀
			{
				_SetData(fcSingleton<fcPlayerInfo>.Instance.lstGuildBattleRankingBorad.Find(item => item._player_no == key));
			}
			break;
		}
	}
};
