/*
 * Scrolls a list of hero group panels stacked below space reserved for a party deck, and scrolls
 * to keep a chosen hero item visible. LateUpdate re-stacks the registered groups every frame from
 * the deck's height downward. UpdateContentObjectSize rebuilds the content size as each group
 * reports its grid. The deck must be set through heroPartyDeck before focusing an item or sizing
 * any group after the first, since those paths read its height without a null check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class fcUI_HeroScrollRect : fcUI_ScrollRect
{
	fcUI_HeroSettingPanel _heroSettingParent;

	fcUI_HeroPartyDeck _heroPartyDeck;

	public List<fcUI_HeroGroupItem> lstHeroGroupItem { get { return _lstHeroGroupItem; } }

	List<fcUI_HeroGroupItem> _lstHeroGroupItem = new List<fcUI_HeroGroupItem>();

	public fcUI_HeroPartyDeck heroPartyDeck { set { _heroPartyDeck = value; } }

	protected override void Start()
	{
		base.Start();

		_parentScrollRect = fcUI_MainSlidePanelView.instance;
	}


	/// <summary>
	/// 연결된 UI Panel 세팅 
	/// </summary>
	public void SetHeroSettingParent(fcUI_HeroSettingPanel hero_setting)
	{
		_heroSettingParent = hero_setting;
	}

	public void AddGroupItem(fcUI_HeroGroupItem groupitem)
	{
		_lstHeroGroupItem.Add(groupitem);
	}

	////////////////////////////////////////////////////////////////////////////////////////////
	///event override
	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);

		// Unity's object bool check is false for null or destroyed panels, so ending a drag only
		// resets the menus and party-select mode while a live settings panel is linked.
		if(_heroSettingParent)
		{
			_heroSettingParent.CloseItemMenu();
			_heroSettingParent.CancelMenuAndPopup();
			_heroSettingParent.SetPartySelectMode(false);	
		}
	}


	public override void SetFocusChildObject(GameObject childObject, bool isImmediately = false)
	{
		fcUI_HeroSettingItem heroSettleItem = childObject.GetComponent<fcUI_HeroSettingItem>();

		if (heroSettleItem == null)
			return;

		// The focus window is padded 5 units above the item and 5 below: focusTop starts 5 above the
		// item's top and focusBottom adds the height plus 10, so a 100-high item spans focusTop to focusTop+110.
		float posDelta		 = heroSettleItem.preferredHeight;
		float firstPosition	 = fcUIUtil.ComputeRealLocalPositionRecursively(heroSettleItem.rectTransform, content).y * -1;
		float focusTop		 = firstPosition - heroSettleItem.rectTransform.rect.height * 0.5f - 5;
		float focusBottom	 = focusTop + posDelta + 10;

		// If the item's top is hidden under the deck, the scroll moves so focusTop sits deck
		// height minus 15 below the viewport top. If its bottom is past the viewport instead, the
		// scroll moves so it aligns with the viewport bottom. Both offsets become rates by
		// dividing by contentScrollSize.
		if (contentScroll > focusTop - _heroPartyDeck.sizeDeltaY)
		{
			// 위에 가리는 거
			SetAutoScrollRate((focusTop - (_heroPartyDeck.sizeDeltaY - 15)) / contentScrollSize, isImmediately);
		}
		else if (contentScroll + rectTransformBase.rect.height < focusBottom)
		{
			// 아래에 가리는 거
			SetAutoScrollRate((focusBottom - rectTransformBase.rect.height) / contentScrollSize, isImmediately);
		}
	}

	/// <summary>
	/// gridlayout 부모인 content object의 사이즈를 업데이트 
	/// </summary>
	public override void UpdateContentObjectSize(fcUI_GridLayoutGroup groupItem, int itemCount, float childPivotY = 1.0f, bool isUpdateGroupItem = true)
	{
		if (content == null)
			return;

		int groupId = -1;
		Vector2 newSize = _defaultContentSize; 
		// Height reaches the farthest cell edge. For example, a cell anchored at y -300 with
		// height 100 and pivot 1 needs 300 + 100 = 400.
		for (int i = 0; i < itemCount; ++i)
		{
			newSize.x = Mathf.Max(newSize.x, groupItem.GetAnchorPositionX(i) + groupItem._cellSize.x * 0.5f);
			newSize.y = Mathf.Max(newSize.y, groupItem.GetAnchorPositionY(i) * -1 + groupItem._cellSize.y * childPivotY);
		}
		float lastScroll = contentScroll;
		for(int i = 0; i < _lstHeroGroupItem.Count; i++)
		{
			if(_lstHeroGroupItem[i] == groupItem)
			{
				groupId = i;
			}
		}

		// Group 0 replaces the size. Any other group, including one missing from the list (-1),
		// adds its size, the margin and the deck height, then restores the earlier scroll offset.
		if(groupId == 0)
		{
			content.sizeDelta = newSize;
		}
		else
		{
			content.sizeDelta += newSize;
			content.sizeDelta = new Vector2(content.sizeDelta.x, content.sizeDelta.y  + contentMarginHeight);
			content.sizeDelta += Vector2.up * _heroPartyDeck.sizeDeltaY;
			contentScroll = lastScroll;
		}

		if (isUpdateGroupItem)
			groupItem._UpdatePanelSize(itemCount);
	}


	/// <summary>
	/// 컨테이너의 위치를 초기화 
	/// </summary>
	public override void ResetMovePosition()
	{
		base.ResetMovePosition();

		for (int i = 0; i < _lstHeroGroupItem.Count; ++i)
		{
			if (_lstHeroGroupItem[i] != null)
			{
				_lstHeroGroupItem[i].ResetPosition();
			}
		}

	}


	protected override void LateUpdate()
	{
		base.LateUpdate();

		// With a 120-high deck and groups 300 and 200 high, groups land at y -120 and -420. Each
		// group's gapValue stores that y.
		Vector2 currentPos = _heroPartyDeck == null ? Vector2.zero : -Vector2.up * _heroPartyDeck.sizeDeltaY;
		for (int i = 0; i < _lstHeroGroupItem.Count; ++i)
		{
			_lstHeroGroupItem[i].rectTransform.anchoredPosition = currentPos;
			_lstHeroGroupItem[i].gapValue = currentPos.y;
			currentPos -= new Vector2(0, _lstHeroGroupItem[i].preferredHeight);
		}
	}

}
