/*
 * Fills a hero tooltip with a class icon, a name, and two columns of stat labels and values. The
 * hero comes either from an owned hero looked up by serial number or from a hero data key shown at
 * grade and level 1. Both paths compute each stat from Attack up to Count into a dictionary and
 * turn attack speed into the bonus above the grade's base, scaled by 1000. Each column then gets a
 * label template and a value template filled through fcGameText's static SetText, Replace and
 * p_temp_text sequence. The size reported to the base class comes from the "BG" image found in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcBattleUI_CharacterToolTip : fcUI_ToolTipBase
{
    [SerializeField]
    Image _imgTypeMark = null;

    [SerializeField]
    Text _txtCharacterName = null;

    [SerializeField]
    Text _txtStatLabel1 = null;

    [SerializeField]
    Text _txtStatValue1 = null;

    [SerializeField]
    Text _txtStatLabel2 = null;

    [SerializeField]
    Text _txtStatValue2 = null;

    /// <summary>
    /// Set in Awake; until then, or if no "BG" child exists, both preferred sizes report 0.
    /// </summary>
    Image _imgBG;

    public override float preferredWidth
    {
        get { return _imgBG == null ? 0 : _imgBG.rectTransform.sizeDelta.x; }
    }
    public override float preferredHeight
    {
        get { return _imgBG == null ? 0 : _imgBG.rectTransform.sizeDelta.y; }
    }

    void Awake()
    {
        _imgBG = fcUIUtil.FindComponent<Image>(gameObject, "BG");
    }

    /// <summary>
    /// Owned-hero path: grade, level and card count come from the player's hero info.
    /// </summary>
    public override void ShowTooltip(ulong serial_no)
    {
        HeroInfo hero_info = fcSingleton<fcPlayerInfo>.Instance.GetHeroInfo(serial_no);
        // A missing hero, hero data or stat data closes the tooltip without showing it.
        if (hero_info == null)
        {
            DirectCloseTooltip();
            return;
        }

        fcDataInfoHero data_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);
        if (data_info == null)
        {
            DirectCloseTooltip();
            return;
        }

        fcDataInfoStat stat_data_info = fcSingleton<fcDataManager>.Instance.GetStatData(data_info._statGroupKey, hero_info.grade);
        // This branch closes without returning; the combined check below then skips the fill.
        if (stat_data_info == null)
        {
            DirectCloseTooltip();
        }

        // The tooltip is shown and filled only when all three lookups succeeded.
        if (hero_info != null && data_info != null && stat_data_info != null)
        {
            base.ShowTooltip(serial_no);

            if (_imgTypeMark)
            {
                _imgTypeMark.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroClassToolTipIcon(data_info._heroClass), fcE_Preload_Type.None, true);
            }

            if (_txtCharacterName)
            {
                _txtCharacterName.text = data_info._name;
            }

            // A new dictionary on each call, so Add never meets a duplicate key. The enum is
            // stepped by integer increment, so every integer value from Attack up to Count is
            // queried.
            Dictionary<HERO_STAT_TYPE, float> stats = new Dictionary<HERO_STAT_TYPE, float>();
            
            for (HERO_STAT_TYPE stat_type = HERO_STAT_TYPE.Attack; stat_type < HERO_STAT_TYPE.Count; ++stat_type)
            {
                stats.Add(stat_type, data_info.GetStatValue(stat_type, hero_info.grade, hero_info.level, hero_info.card_cnt));
            }

            if (stats.ContainsKey(HERO_STAT_TYPE.AttackSpeed))
            {
                // Attack speed is shown as the bonus over the grade's base value. For example, a
                // total of 1.25 over a base of 1.0 leaves 0.25, which the multiply turns into 250.
                stats[HERO_STAT_TYPE.AttackSpeed] = stats[HERO_STAT_TYPE.AttackSpeed] - data_info.GetStatBaseValue(HERO_STAT_TYPE.AttackSpeed, hero_info.grade);
                stats[HERO_STAT_TYPE.AttackSpeed] = fcUIUtil.RoundValue(stats[HERO_STAT_TYPE.AttackSpeed], 3) * 1000;
            }

            // Pass 0 fills column 1 from the "...StatLabel1" and "...StatValue1" templates; pass 1
            // fills column 2.
            for (int i = 0; i < 2; i++)
            {
                // SetText, Replace and p_temp_text work on one shared template, so each column's
                // calls stay together in this order.
                fcGameText.SetText("ResultCharacterToolTip_StatLabel" + (i + 1).ToString());
                // Attack and MagicAttack rows are blanked when their value is 0. The value
                // template below uses the same zero test, so both columns drop the same rows.
                fcGameText.Replace("{Attack}",              GetValue(stats, HERO_STAT_TYPE.Attack) == 0 ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Attack", true) + "\n");
                fcGameText.Replace("{MagicAttack}",         GetValue(stats, HERO_STAT_TYPE.MagicAttack) == 0 ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MagicAttack", true) + "\n");
                // Every other stat row is always shown, even when its value is 0.
                fcGameText.Replace("{Defense}",             fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Defense", true) + "\n");
                fcGameText.Replace("{ResMagic}",            fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResMagic", true) + "\n");
                fcGameText.Replace("{Hp}",                  fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MaxHp", true) + "\n");
                fcGameText.Replace("{AttackSpeed}",         fcSingleton<fcGameText>.Instance.GetText("UI_Stat_AttackSpeed", true) + "\n");
                fcGameText.Replace("{CoolDownSpeedRate}",   fcSingleton<fcGameText>.Instance.GetText("UI_Stat_CoolDownSpeed", true) + "\n");
                fcGameText.Replace("{CriticalRate}",        fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Critical", true) + "\n");
                fcGameText.Replace("{DodgeRate}",           fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Dodge", true) + "\n");
                fcGameText.Replace("{BlockRate}",           fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Block", true) + "\n");

                if (i == 0)
                {
                    SetText(_txtStatLabel1, fcGameText.p_temp_text);
                }        
                else
                {
                    SetText(_txtStatLabel2, fcGameText.p_temp_text);
                }
                    

                fcGameText.SetText("ResultCharacterToolTip_StatValue" + (i + 1).ToString());
                // Indexing directly is reached only when GetValue found a nonzero entry, which
                // means the key exists.
                fcGameText.Replace("{Attack}",              GetValue(stats, HERO_STAT_TYPE.Attack) == 0 ? string.Empty : fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Attack, stats[HERO_STAT_TYPE.Attack], 0, false, false)); 
                fcGameText.Replace("{MagicAttack}",         GetValue(stats, HERO_STAT_TYPE.MagicAttack) == 0 ? string.Empty : fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MagicAttack, stats[HERO_STAT_TYPE.MagicAttack], 0, false, false));
                fcGameText.Replace("{Defense}",             fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Defense, GetValue(stats, HERO_STAT_TYPE.Defense), 0, false, false));
                fcGameText.Replace("{ResMagic}",            fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResMagic, GetValue(stats, HERO_STAT_TYPE.ResMagic), 0, false, false));
                fcGameText.Replace("{Hp}",                  fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MaxHp, GetValue(stats, HERO_STAT_TYPE.MaxHp), 0, false, false));
                fcGameText.Replace("{AttackSpeed}",         fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.AttackSpeed, GetValue(stats, HERO_STAT_TYPE.AttackSpeed), 0, false, false));
                fcGameText.Replace("{CoolDownSpeedRate}",   fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.CoolDownSpeed, GetValue(stats, HERO_STAT_TYPE.CoolDownSpeed), 0, false, false));
                fcGameText.Replace("{CriticalRate}",        fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Critical, GetValue(stats, HERO_STAT_TYPE.Critical), 0, false, false));
                fcGameText.Replace("{DodgeRate}",           fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Dodge, GetValue(stats, HERO_STAT_TYPE.Dodge), 0, false, false));
                fcGameText.Replace("{BlockRate}",           fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Block, GetValue(stats, HERO_STAT_TYPE.Block), 0, false, false));

                if (i == 0)
                    SetText(_txtStatValue1, fcGameText.p_temp_text);
                else
                    SetText(_txtStatValue2, fcGameText.p_temp_text);
            }
            
            // Runs only after all label and value texts have been written.
            SetOverScreen();
            ReleaseAutoClose();
        }
    }

    /// <summary>
    /// Data-key path: grade and level are fixed at 1 and card count at 0, so no owned hero is
    /// needed.
    /// </summary>
    public override void ShowTooltip(int key)
    {
        // 레벨과 성급을 1로 고정.
        int grade = 1;
        int level = 1;

        fcDataInfoHero data_info = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(key, fcE_DATAINFO_TYPE.Hero);
        if (data_info == null)
        {
            DirectCloseTooltip();
            return;
        }

        fcDataInfoStat stat_data_info = fcSingleton<fcDataManager>.Instance.GetStatData(data_info._statGroupKey, grade);
        if (stat_data_info == null)
        {
            // Unlike the missing-data case above, missing stat data returns without closing the
            // tooltip.
            return;
        }

        if (data_info != null && stat_data_info != null)
        {
            base.ShowTooltip(key);

            if (_imgTypeMark)
            {
                _imgTypeMark.sprite = fcResourceManager.Load<Sprite>(fcUIUtil.GetHeroClassToolTipIcon(data_info._heroClass), fcE_Preload_Type.None, true);
            }

            if (_txtCharacterName)
            {
                _txtCharacterName.text = data_info._name;
            }

            Dictionary<HERO_STAT_TYPE, float> stats = new Dictionary<HERO_STAT_TYPE, float>();

            for (HERO_STAT_TYPE stat_type = HERO_STAT_TYPE.Attack; stat_type < HERO_STAT_TYPE.Count; ++stat_type)
            {
                // Card count is 0 because there is no owned hero to read it from.
                stats.Add(stat_type, data_info.GetStatValue(stat_type, grade, level, 0));
            }

            if (stats.ContainsKey(HERO_STAT_TYPE.AttackSpeed))
            {
                // Same bonus-over-base conversion as the owned path, against the grade-1 base.
                stats[HERO_STAT_TYPE.AttackSpeed] = stats[HERO_STAT_TYPE.AttackSpeed] - data_info.GetStatBaseValue(HERO_STAT_TYPE.AttackSpeed, grade);
                stats[HERO_STAT_TYPE.AttackSpeed] = fcUIUtil.RoundValue(stats[HERO_STAT_TYPE.AttackSpeed], 3) * 1000;
            }

            for (int i = 0; i < 2; i++)
            {
                fcGameText.SetText("ResultCharacterToolTip_StatLabel" + (i + 1).ToString());
                fcGameText.Replace("{Attack}", GetValue(stats, HERO_STAT_TYPE.Attack) == 0 ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Attack", true) + "\n");
                fcGameText.Replace("{MagicAttack}", GetValue(stats, HERO_STAT_TYPE.MagicAttack) == 0 ? string.Empty : fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MagicAttack", true) + "\n");
                fcGameText.Replace("{Defense}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Defense", true) + "\n");
                fcGameText.Replace("{ResMagic}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_ResMagic", true) + "\n");
                fcGameText.Replace("{Hp}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_MaxHp", true) + "\n");
                fcGameText.Replace("{AttackSpeed}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_AttackSpeed", true) + "\n");
                fcGameText.Replace("{CoolDownSpeedRate}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_CoolDownSpeed", true) + "\n");
                fcGameText.Replace("{CriticalRate}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Critical", true) + "\n");
                fcGameText.Replace("{DodgeRate}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Dodge", true) + "\n");
                fcGameText.Replace("{BlockRate}", fcSingleton<fcGameText>.Instance.GetText("UI_Stat_Block", true) + "\n");

                if (i == 0)
                {
                    SetText(_txtStatLabel1, fcGameText.p_temp_text);
                }
                else
                {
                    SetText(_txtStatLabel2, fcGameText.p_temp_text);
                }

                fcGameText.SetText("ResultCharacterToolTip_StatValue" + (i + 1).ToString());
                // This path reads the value through GetValue, which returns 0 when the key is
                // absent.
                fcGameText.Replace("{Attack}", GetValue(stats, HERO_STAT_TYPE.Attack) == 0 ? string.Empty : fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Attack, GetValue(stats, HERO_STAT_TYPE.Attack), 0, false, false));
                fcGameText.Replace("{MagicAttack}", GetValue(stats, HERO_STAT_TYPE.MagicAttack) == 0 ? string.Empty : fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MagicAttack, GetValue(stats, HERO_STAT_TYPE.MagicAttack), 0, false, false));
                fcGameText.Replace("{Defense}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Defense, GetValue(stats, HERO_STAT_TYPE.Defense), 0, false, false));
                fcGameText.Replace("{ResMagic}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.ResMagic, GetValue(stats, HERO_STAT_TYPE.ResMagic), 0, false, false));
                fcGameText.Replace("{Hp}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.MaxHp, GetValue(stats, HERO_STAT_TYPE.MaxHp), 0, false, false));
                fcGameText.Replace("{AttackSpeed}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.AttackSpeed, GetValue(stats, HERO_STAT_TYPE.AttackSpeed), 0, false, false));
                fcGameText.Replace("{CoolDownSpeedRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.CoolDownSpeed, GetValue(stats, HERO_STAT_TYPE.CoolDownSpeed), 0, false, false));
                fcGameText.Replace("{CriticalRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Critical, GetValue(stats, HERO_STAT_TYPE.Critical), 0, false, false));
                fcGameText.Replace("{DodgeRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Dodge, GetValue(stats, HERO_STAT_TYPE.Dodge), 0, false, false));
                fcGameText.Replace("{BlockRate}", fcUIUtil.ConvertHeroStatValueToString(HERO_STAT_TYPE.Block, GetValue(stats, HERO_STAT_TYPE.Block), 0, false, false));

                if (i == 0)
                    SetText(_txtStatValue1, fcGameText.p_temp_text);
                else
                    SetText(_txtStatValue2, fcGameText.p_temp_text);
            }

            SetOverScreen();
            ReleaseAutoClose();
        }
    }

    /// <summary>
    /// A Text reference left unassigned is skipped instead of written.
    /// </summary>
    private void SetText(Text txt, string str)
    {
        if (txt)
        {
            txt.text = str;
        }
    }

    /// <summary>
    /// Returns 0 for a null dictionary or a missing key; that 0 is what hides the Attack and
    /// MagicAttack rows.
    /// </summary>
    private float GetValue(Dictionary<HERO_STAT_TYPE, float> dicStat, HERO_STAT_TYPE type)
    {
        if (dicStat != null && dicStat.ContainsKey(type))
        {
            return dicStat[type];
        }

        return 0;
    }
}
