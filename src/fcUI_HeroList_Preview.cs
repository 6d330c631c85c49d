public static class fcUI_HeroList_Preview
{
	public enum ReqMsg_Type
	{
		Update_HeroInfo = (int)fcUI_HeroPreviewManager.fcE_Sub_Type.IsEnablePrevNextButton + 1,
		Require_HeroInfo,
		Update_CardCount_InfoBar,
		Update_HeroCountText,
	}
}
