/*
 * Fills a scroll view with one status item per abnormal-state entry of a skill, plus one leading
 * extra item for special skills, then stacks the visible items vertically and sizes the content to
 * fit. RefreshSkillStatus reuses existing items by position, instantiates missing ones from a
 * prefab under the content and destroys surplus ones from the end. It re-lays out and scrolls back
 * to the start only when the skill key changed. UpdateContentObjectSize does the stacking and
 * keeps the current scroll value across the resize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class fcUI_SkillInfoStatusScrollRect : fcUI_ScrollRect
{
	private fcDataInfoSkill _skillData;		/// <summary> 스킬 데이터 </summary>
	/// <summary>
	/// Items are matched to rows by index and reused across refreshes instead of being rebuilt.
	/// </summary>
	private List<fcUI_SkillInfoStatusItem> _lstSkillStatusInfo = new List<fcUI_SkillInfoStatusItem>();		/// <summary> 스킬 정보 상태 아이템 리스트 </summary>

	public void RefreshSkillStatus(fcDataInfoSkill skillData, int skillLevel, fcDataInfoHero heroData)
	{
		// A change is assumed when nothing was stored before; a null new skill leaves it false,
		// and the same key gives false, so items refresh in place without re-layout.
		bool is_skill_change = false;

		if (_skillData == null)
		{
			is_skill_change = true;
		}
		
		else if (skillData != null)
		{
			is_skill_change = (_skillData._key != skillData._key);
		}		

		_skillData = skillData;

		// A null skill clears the stored one and leaves the items untouched, so the next non-null
		// call counts as a change.
		if (_skillData 					== null) return;

		if (is_skill_change)
		{
			foreach (fcUI_SkillInfoStatusItem StatusInfoItem in _lstSkillStatusInfo)
			{
				StatusInfoItem.ResetObject();
				StatusInfoItem.SetSkillChange(true);
			}
		}

		GameObject goItem = fcResourceManager.LoadPrefab("UIH_SkillStatusItem", fcE_Preload_Type.None);

		int iIndex = 0;

		for (int i = 0; i < _skillData._list_skill_abnormal.Count; i++)			/// <summary> 이상상태 갯수만큼 Spawn시킨다. </summary>			
		{
			fcUI_SkillInfoStatusItem StatusInfo = null;

			if (iIndex											< _lstSkillStatusInfo.Count) StatusInfo = _lstSkillStatusInfo[iIndex];
			else
			{
				GameObject goStatusInfo = null;
				fcUIUtil.CreateUIInstanceObject(out goStatusInfo, goItem, content.gameObject);

				RectTransform rectTransform = goStatusInfo.transform as RectTransform;
				rectTransform.localPosition	= Vector3.zero;
				rectTransform.localScale	= Vector3.one;

				StatusInfo = goStatusInfo.GetComponent<fcUI_SkillInfoStatusItem>();

				if (StatusInfo == null) return;

				_lstSkillStatusInfo.Add(StatusInfo);
			}

			StatusInfo.ResetObject();
			StatusInfo.SetSkillInfoScrollRect(this, iIndex);
			StatusInfo.SetSkillData(_skillData, 0);
			StatusInfo.SetSkillChange(is_skill_change);

			// For a special skill, row 0 shows the previous special-skill info and i steps back so
			// abnormal entry 0 still gets its own row; two abnormal entries give three rows. An
			// empty abnormal list gives no rows, even for a special skill.
			if (_skillData.IsSpecialSkill() && iIndex == 0)
			{
				StatusInfo.SetPrevSpecialSkillInfo(_skillData, skillLevel);

				--i;
			}
			
			else
			{
				StatusInfo.SetData(_skillData._list_skill_abnormal[i], skillLevel, heroData);
			}

			++iIndex;
		}

		// Surplus items are taken from the end and detached before the deferred Destroy, so they
		// leave the content's child list at once and the layout pass no longer counts them.
		if (_lstSkillStatusInfo.Count > iIndex)
		{
			int removeCnt = _lstSkillStatusInfo.Count - iIndex;

			for (int i = 0; i < removeCnt; ++i)
			{
				fcUI_SkillInfoStatusItem StatusInfo = _lstSkillStatusInfo[_lstSkillStatusInfo.Count - 1];
				StatusInfo.gameObject.transform.SetParent(null);
				Destroy(StatusInfo.gameObject);

				_lstSkillStatusInfo.Remove(StatusInfo);
			}
		}

		if (is_skill_change)
		{
			UpdateContentObjectSize();
			SetAutoScrollRate(0f, true);
		}
	}

	public override void UpdateContentObjectSize()		/// <summary> 콘텐츠 오브젝트들에 맞게 사이즈 재조정하기 </summary>
	{
		if (content == null)
			return;

		// Items stack downward from y -10 with 10 between them. A 100-high item with pivot 0.5 is
		// placed at -60, the cursor moves on to -120, and the content height becomes max(default,
		// 60 + 50 + 10) = 120.
		float margin = 10f;

		Vector2 newContentSize = _defaultContentSize;
		Vector2 anchoredPos = Vector2.zero;

		anchoredPos.y -= margin;

		int childCount = content.childCount;
		for(int i = 0;i < childCount; i++)
		{
			// Inactive items take no space and keep their old position.
			if(content.GetChild(i).gameObject.activeInHierarchy == false) continue;

			RectTransform childRect = content.GetChild(i) as RectTransform;

			anchoredPos.y -= childRect.rect.height * (1f - childRect.pivot.y);

			// 위치를 지정해주고
			childRect.anchoredPosition = anchoredPos;

			anchoredPos.y -= childRect.rect.height * childRect.pivot.y;
			anchoredPos.y -= margin;
			

			// 위치 지정이 끝나면 Size 재산정
			newContentSize.x = Mathf.Max(newContentSize.x, childRect.rect.width);
			newContentSize.y = Mathf.Max(newContentSize.y, childRect.anchoredPosition.y * -1 + childRect.rect.height * childRect.pivot.y + margin);
		}

		// This extra margin is added whenever any child exists, inactive ones included.
		if (content.transform.childCount > 0) newContentSize.y += _contentMarginHeight;
		
		// The scroll value is read before and written back after the size change, so resizing does
		// not move the view.
		float scroll = contentScroll;
		content.sizeDelta = newContentSize;
		contentScroll = scroll;
	}
}
