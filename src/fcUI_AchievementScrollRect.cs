/*
 * A scroll view that, on Awake, creates one UI_AchievementGroupItem under its content and hands
 * achievement lists to it. After each refresh it sizes the content to the group's maxCount.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI업적 페이지 스크롤 뷰
/// </summary>
public class fcUI_AchievementScrollRect : fcUI_ScrollRect
{
	#region MEMBER FUNCTIONS
	
	#region UNITY_MONOBEHAVIOUR
	
	protected override void Awake()
	{
		base.Awake();
		
		_CreateGroupItem();
	}
	
	#endregion // UNITY_MONOBEHAVIOUR
	
	private fcUI_AchievementGroupItem _achievementGropuItem = null;
	
	protected void _CreateGroupItem()
	{
		GameObject goQuestItem;
		
		fcUIUtil.CreateUIInstanceObject(out goQuestItem, fcResourceManager.LoadPrefab("UI_AchievementGroupItem"), content.gameObject);
		
		_achievementGropuItem = goQuestItem.GetComponent<fcUI_AchievementGroupItem>();
	}
	
	/// <summary>
	/// 업적 리스트 갱신
	/// </summary>
	public void RefreshQuestList( List<fcDataInfoQuest> lstQuest, bool isUpdateSroll )
	{
		// true jumps back to the start position; false only stops current motion and keeps the
		// scroll position.
		if(isUpdateSroll)
			ResetMovePosition();
		else
			StopMovement();
		
		// The group is created once in Awake; if it was not found there, refreshing changes
		// nothing.
		if( _achievementGropuItem )
		{
			_achievementGropuItem.RefreshQuestList( lstQuest );
			UpdateContentObjectSize(_achievementGropuItem, _achievementGropuItem.maxCount, 1.0f);
		}
	}
	
	public override void ResetMovePosition()
	{
		base.ResetMovePosition();
		
		if(_achievementGropuItem) _achievementGropuItem.ResetPosition();
	}
	#endregion // MEMBER FUNCTIONS
	
}
