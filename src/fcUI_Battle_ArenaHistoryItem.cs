/*
 * Fills one history row from an ArenaEnemyRankInfo: rank text, league icon, name, guild, and the
 * win or loss icon and text. Every serialized reference is null-checked, so a row prefab may leave
 * any of them out.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_Battle_ArenaHistoryItem : fcMono
{
    [SerializeField] Text _txtRanking; //랭킹 텍스트
    [SerializeField] Text _txtName; //플레이어 이름
    [SerializeField] Image _imgGuildIcon; //길드 아이콘
    [SerializeField] Text _txtGuildName; //길드 명
    [SerializeField] Image _imgResultIcon; //결과 아이콘
    [SerializeField] Text _txtResult; //결과 텍스트
    [SerializeField] Image _imgLeague; //리그 아이콘

    public void SetData(ArenaEnemyRankInfo info)
    {
        int realRank = (int)info._ranking;
        // The ref call turns the raw ranking into a league and may rewrite realRank. The value it
        // leaves is the one shown, and 0 shows as "-".
        fcE_ArenaLeagueRankType arenaRank = fcDataType.ConvertRealRankToLeagueRank(ref realRank);
        if (_txtRanking)
        {
            if (realRank == 0)
            {
                _txtRanking.text = "-";
            }
            else
            {
                string rankFormat = fcSingleton<fcGameText>.Instance.GetText("UI_Lobby_ArenaRanking_Value");
                _txtRanking.text = rankFormat.Replace("{Value}", fcUIUtil.ConvertNumberToString(realRank));
            }
        }

        if (_imgLeague)
        {
            // The sprite name is "League_" followed by the name of the league enum value.
            _imgLeague.sprite = fcResourceManager.Load<Sprite>(string.Format("League_{0}", arenaRank));
        }

        if (_txtName)
        {
            _txtName.text = fcNetManager.ConvertString(info._nick_name);
        }

        string guildName = fcNetManager.ConvertString(info._guild_name);
        if (_imgGuildIcon)
        {
            // When the converted guild name is empty, the guild icon is hidden and localized
            // placeholder text is shown in place of a name.
            _imgGuildIcon.gameObject.SetActive(guildName != string.Empty);
        }

        if (_txtGuildName)
        {
            _txtGuildName.text = (guildName == string.Empty ? fcSingleton<fcGameText>.Instance.GetText("UI_Guild_Not_Join") : guildName);
        }

        if (_imgResultIcon)
        {
            // Only an _is_win value of 1 counts as a win; any other value shows the loss icon and
            // text.
            _imgResultIcon.sprite = fcResourceManager.Load<Sprite>(info._is_win == 1 ? "UI_ArenaVictoryIcon" : "UI_ArenaLoseIcon");
        }

        if (_txtResult)
        {
            _txtResult.text = fcSingleton<fcGameText>.Instance.GetText(info._is_win == 1 ? "UI_BATTLE_RESULT_ArenaVictory" : "UI_BATTLE_RESULT_ArenaDefeat");
        }
    }
}
