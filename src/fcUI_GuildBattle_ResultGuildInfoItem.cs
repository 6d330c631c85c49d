/*
 * Renders one guild row of the season result list: rank label, rank flag, guild name, level and
 * score. Data arrives either directly through SetData, or through UpdateItem when the grid
 * recycles the row. UpdateItem finds the guild in the manager's result list by its number.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_GuildBattle_ResultGuildInfoItem : ScrollItem, fcI_AutoSetUIComp
{
        [fcUIAttrAutoSetUIComp("RankingNumber", "Ranking")]
        private Text              m_rankText;
        [fcUIAttrAutoSetUIComp("RankingFlag", "Ranking")]
        private Image             _imgRankingBG;

        [fcUIAttrAutoSetUIComp("GuildNameText")]
        private Text              _guildName;

        [fcUIAttrAutoSetUIComp("LevelText", "LevelBG")]
        private Text              _guildLevel;

        [fcUIAttrAutoSetUIComp("Score")]
        private Text              _result_score;

        private fcGuildBattle_ResultSeasonRankInfo _resultGuildRankInfo = null;

        protected override void _OnAwake()
        {
            base._OnAwake();
        }
     


        /// <summary>
        /// Null input leaves the row unchanged. The rank fills the {rank} slot of a shared rank
        /// text. Ranks 1 to 3 get their own flag sprite, so rank 2 loads UI_RankingFlag02; any
        /// other rank, including 0, loads UI_RankingFlag04.
        /// </summary>
        public void SetData(fcGuildBattle_ResultSeasonRankInfo guildRankinfo)
        {
            if (guildRankinfo == null)
                return;
            _resultGuildRankInfo = guildRankinfo;
            var rank = _resultGuildRankInfo.p_Rank;
            string tmp = fcSingleton<fcGameText>.Instance.GetText("UI_Battle_WorldBoss_Rank");

            m_rankText.text = tmp.Replace("{rank}", rank.ToString());

            _guildName.text = _resultGuildRankInfo.p_GuildName;
            _guildLevel.text = _resultGuildRankInfo.p_GuildLevel.ToString();
            _result_score.text = fcUIUtil.ConvertNumberToString(_resultGuildRankInfo.p_Score);
            if (rank > 0 && rank < 4)
            {
                _imgRankingBG.sprite = fcResourceManager.Load<Sprite>(string.Format("UI_RankingFlag0{0}", rank));
            }
            else
            {
                _imgRankingBG.sprite = fcResourceManager.Load<Sprite>("UI_RankingFlag04");

            }
        }





        /// <summary>
        /// The key is cast back to long to match p_Guild_no; a guild missing from the list leaves
        /// the row unchanged.
        /// </summary>
        override public void UpdateItem(System.UInt64 key)
        {
            var guildInfo = fcSingleton<fcGuildManager>.Instance.p_GuildBattle_resultSeasonInfos.Find(x => x.p_Guild_no == ((long)key));
            if (guildInfo != null)
            {
                SetData(guildInfo);
            }
        }
}
