/*
 * Base class for hero info views. It holds the shown hero and its data entry for subclasses. The
 * bind hooks and the popup, scroll and tag hooks do nothing here and are meant to be overridden.
 */
using UnityEngine;

public class fcUI_HeroInfo_Base : fcMonoSync
{
    protected HeroInfo _heroInfo;
    protected fcDataInfoHero _heroBaseInfo;

    protected override void Inner_Bind()
    {
    }

    protected override void Inner_UnBind()
    {
    }

    public virtual void SetCharacter(HeroInfo hero_info, bool isInitialized)
    {
        if (_heroInfo == null)
        {
            _heroInfo = new HeroInfo();
        }

        _heroInfo.Copy(hero_info);
        // A hero key of 0 leaves the data entry null with no lookup.
        _heroBaseInfo = _heroInfo.hero_key == 0 ? null : fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(hero_info.hero_key, fcE_DATAINFO_TYPE.Hero);
    }

    public virtual void SetCharacter(fcDataInfoHero hero_data, bool isInitialized)
    {
        // Data-only view: clearing the hero means the next HeroInfo call creates a fresh instance.
        _heroInfo = null;
        _heroBaseInfo = hero_data;
    }

    #region Virtual Funcs
    public virtual void SetActiveByHeroPopupType(bool active)
    {
    }

    public virtual void UpdateDataByHeroPopupType()
    {
    }

    public virtual void LinkScroll(fcUI_ScrollRect scroll)
    {
    }

    public virtual int GetTagCount()
    {
        return 0;
    }
    #endregion
}
