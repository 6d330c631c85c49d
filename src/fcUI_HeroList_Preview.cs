/// <summary>
/// Hero-list message ids that line up with fcUI_HeroPreviewManager.fcE_Sub_Type values, continuing
/// past them where added.
/// </summary>
public static class fcUI_HeroList_Preview
{
	public enum ReqMsg_Type
	{
		Update_HeroInfo = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.UpdateHeroPreview,
		Require_HeroInfo = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsEnablePrevNextButton + 1,
		Update_CardCount_InfoBar = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.Refresh,
		Update_HeroCountText,
	}
}
