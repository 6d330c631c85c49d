/*
 * A scroll view that creates a single UI_PresentGroupItem under its content in Awake and hands
 * present lists to it. After each refresh it resizes the content from the group's maxCount.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI선물 페이지 선택 스크롤 뷰
/// </summary>
public class fcUI_PresentScrollRect : fcUI_ScrollRect
{
	#region MEMBER VARIABLES
	
	private fcUI_PresentGroupItem _groupItem = null;
	
	#endregion // MEMBER VARIABLES
	
	#region PROPERTIES
	
	public fcUI_PresentGroupItem groupItem { get { return _groupItem; } }
	
	#endregion // PROPERTIES

	#region MEMBER FUNCTIONS

	protected override void Awake()
	{
		base.Awake();

		// Without a content object no group is made, and _groupItem stays null, so later refreshes
		// and resets skip it.
		if( content )
		{
			GameObject goGroupItem;
			
			// 게임 오브젝트 인스턴션 생성
			fcUIUtil.CreateUIInstanceObject(out goGroupItem, fcResourceManager.LoadPrefab("UI_PresentGroupItem"), content.gameObject);
			
			// 생성된 컴포넌트 저장
			_groupItem = goGroupItem.GetComponent<fcUI_PresentGroupItem>();
		}
	}
	
	public override void ResetMovePosition()
	{
		base.ResetMovePosition();
		
		if(_groupItem) _groupItem.ResetPosition();
	}

	public void RefreshPresentList(PRESENT_CALL_TYPE present_call_type, List<PresentInfo> lstPresent, bool isMore, bool isUpdateSroll)
	{
		// true returns to the start position, for example after a tab change; false keeps the
		// position and only stops motion.
		if(isUpdateSroll)
			ResetMovePosition();
		else
			StopMovement();
		
		if(_groupItem)
		{
			_groupItem.RefreshPresentList(present_call_type, lstPresent, isMore);
			// Runs after the group has rebuilt its items, so maxCount already reflects the new
			// list.
			UpdateContentObjectSize(_groupItem, _groupItem.maxCount, 1.0f);
		}
	}
	#endregion // MEMBER FUNCTIONS
}
