/// <summary>
/// Hero info tab to refresh; stats show on the Ability tab.
/// </summary>
public enum StateInfoDataType
{
    Stat = (int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability,
}
