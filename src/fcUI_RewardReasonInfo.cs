/*
 * Shows a localized reason line for a reward and hides the whole object when the reason has no
 * text mapping.
 */
using UnityEngine;
using UnityEngine.UI;


public class fcUI_RewardReasonInfo : fcMono
{
	[SerializeField] private Text _label;
	
	
	public void SetText( REWARD_REASON reason )
	{
		var text = string.Empty;
		switch( reason )
		{
		case REWARD_REASON.RegionBoss_Finder:
			text = fcSingleton<fcGameText>.Instance.GetText("UI_Reward_Reason_RegionBoss_Finder");
			break;
			
		case REWARD_REASON.EventContents:
			text = fcSingleton<fcGameText>.Instance.GetText("UI_Reward_Reason_EventContents");
			break;
			
			//[Improve] 주말 개구리 이벤트 보상 받기 창에 이벤트 정보 표시.
		case REWARD_REASON.Normal_GoldenFrog:
			text = fcSingleton<fcGameText>.Instance.GetText("UI_Reward_Reason_Normal_GoldenFrog");
			break;
		}
		
		// Unmapped reasons leave the text empty, and this method never activates the object again
		// after hiding it.
		if( text == string.Empty )
		{
			fcUIUtil.SetActive(gameObject, false);
		}
		else
		{
			if( _label != null )
			{
				_label.text = text;
			}
		}
	}
}
