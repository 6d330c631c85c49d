/*
 * Builds and places the battle HUD's hero skill buttons and the battle control menu, and keeps
 * them in step with battle events. Sync notifications bound in Inner_Bind route retreat, HP,
 * hero-change and reload events to the button whose battleId matches. Update slides both groups
 * along one axis using _updatePositionRate between -1 and 1: in while fighting, out once the
 * battle finishes. It also fades the CanvasGroup. Buttons come from a horizontal or vertical
 * prefab and are stacked in list order, reversed for right-handed layout, and a button whose hero
 * is dead or missing can be handed to another hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Request and reply object: the caller sets _battleId, and GetHeroSkillButton fills in the
/// matching button (null if none) and the view mode.
/// </summary>
public class fcMessage_GetHeroSkillButtonInfo
{
	public fcBattleUI_HeroSkillButton		_heroSkillButton;
	public ushort							_battleId;
	public bool								_isVerticalMode;
}
public class fcBattleUI_HeroList : fcMonoSync
{
	#region member: script group
	/// <summary>
	/// Selects the vertical prefab and moves the stacking and slide axis between x and y.
	/// </summary>
	public bool									_isVerticalView					= false;
	/// <summary>
	/// When false, _updatePositionRate never leaves its starting value of -1.
	/// </summary>
	public bool									_isHideBattleFinish				= true;
	#endregion //member: script group

	#region member
	GameObject									_goAnchorBattleControlButtonLeft;
	GameObject									_goAnchorBattleControlButtonRight;

	GameObject									_goAnchorSkillButtonLeft;
	GameObject									_goAnchorSkillButtonRight;

	GameObject									_goSkillButtonParent;
	GameObject									_goBattleControlMenu;

	/// <summary>
	/// Buttons in creation order; AddHeroSkillButton places each new one relative to the last
	/// entry.
	/// </summary>
	List<fcBattleUI_HeroSkillButton>			_lstHeroSkillButton				= new List<fcBattleUI_HeroSkillButton>();

	CanvasGroup									_canvasGroup;

	float										_updatePositionSpeed			= 2f;
	/// <summary>
	/// Slide factor in [-1, 1]: 1 puts a group at its anchor offset, 0 at the axis origin and -1 at
	/// the opposite offset.
	/// </summary>
	float										_updatePositionRate				= -1f;
	#endregion //member

	#region interface:
	protected override void Inner_Bind()
	{
		// Each Bind has a matching UnBind in Inner_UnBind, so a new handler needs both.
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroList_Retreat, _OnNotify_Retreat);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroSkillButtonUpdate, _OnNotify_ChangeHeroSkillUI);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroList_UpdataHP, _UpdateHP);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroSkillButtonChange, _OnNotify_ChangeHeroSkillUIByBattleId);
		Bind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroSkillButtonReLoad, _Notify_ReloadHeroList);
	}
	protected override void Inner_UnBind()
	{
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroList_Retreat, _OnNotify_Retreat);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroSkillButtonUpdate, _OnNotify_ChangeHeroSkillUI);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroList_UpdataHP, _UpdateHP);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroSkillButtonChange, _OnNotify_ChangeHeroSkillUIByBattleId);
		UnBind<fcSyncSendInfo_Basic>(fcE_SyncSpecific.Battle_UI_HeroSkillButtonReLoad, _Notify_ReloadHeroList);
	}
	#endregion //interface:

	protected override void _OnAwake()
	{
		base._OnAwake();
		_goAnchorBattleControlButtonLeft	= fcUIUtil.FindChild(gameObject, "BattleControlBtn_Left");
		_goAnchorBattleControlButtonRight	= fcUIUtil.FindChild(gameObject, "BattleControlBtn_Right");
		
		_goAnchorSkillButtonLeft			= fcUIUtil.FindChild(gameObject, "SkillBtn_Left");
		_goAnchorSkillButtonRight			= fcUIUtil.FindChild(gameObject, "SkillBtn_Right");
		
		_goSkillButtonParent				= fcUIUtil.FindChild(gameObject, "HeroSkillButtonList");
		// The control menu is instantiated under this object at wake-up; Start only anchors it.
		fcUIUtil.CreateUIInstanceObject(out _goBattleControlMenu, fcResourceManager.LoadPrefab("UIB_BattleControlBtns", fcE_Preload_Type.None), gameObject, "UIB_BattleControlBtns");

		_canvasGroup					= gameObject.GetComponent<CanvasGroup>();
		// A CanvasGroup is added if missing because Update fades alpha through it.
		if(_canvasGroup == null)
		{
			_canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
	}
	void Start ()
	{
		// Skill buttons anchor left or right according to the user's hand option, read here; the
		// control menu always uses the right anchor.
		fcUIUtil.SetRectTransform(_goSkillButtonParent.gameObject, fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand ? _goAnchorSkillButtonLeft : _goAnchorSkillButtonRight);
		fcUIUtil.SetRectTransform(_goBattleControlMenu.gameObject, _goAnchorBattleControlButtonRight);
		
		UpdateChangeViewOnEnable();
	}
	void Update()
	{
		// The rate moves by speed times fixedDeltaTime on each call: with speed 2 and a
		// fixedDeltaTime of 0.02 it changes 0.04 per frame, so going from -1 to 1 takes 50 frames.
		if(_isHideBattleFinish)
		{
			if(	fcBattleUIManager.instance.IsBattleFinish)
			{
				if(_updatePositionRate > -1)
				{
					_updatePositionRate = Mathf.Max(-1.0f, _updatePositionRate - Time.fixedDeltaTime * _updatePositionSpeed);
				}
			}
			else if(fcBattleUIManager.instance.IsStartBattle)
			{
				// Slides in only during the Fighting state; in any other state the rate holds.
				if(fcSingleton<fcBattleManager>.Instance.p_current_state != null &&
				   fcSingleton<fcBattleManager>.Instance.p_current_state.p_state == fcE_Battle_State.Fighting)
				{
					if(_updatePositionRate < 1)
					{
						_updatePositionRate = Mathf.Min(1.0f, _updatePositionRate + Time.fixedDeltaTime * _updatePositionSpeed);
					}
				}
			}
		}
		// The fade runs whether or not _isHideBattleFinish is set; alpha changes by 2 per second,
		// so a full fade takes half a second.
		if(fcBattleUIManager.instance.IsBattleFinish)
		{
			if(_canvasGroup.alpha > 0)
			{
				_canvasGroup.alpha = Mathf.Max(0f, _canvasGroup.alpha - Time.deltaTime * 2);
			}
		}
		else
		{
			if(_canvasGroup.alpha < 1)
			{
				_canvasGroup.alpha = Mathf.Min(1f, _canvasGroup.alpha + Time.deltaTime * 2);
			}
		}
		// Positions are recomputed every frame from the current rate and anchors.
		_UpdateHeroSkillButtonPosition();
		_UpdateBattleControlButtons();
	}

	#region notify target: heroskill button off

	void _OnNotify_Retreat(fcSyncSendInfo_Basic sendinfo)
	{
		// The battle id arrives in _data_int1 and is narrowed to ushort to match button ids.
		ushort battleID					= (ushort)sendinfo._data_int1;

		fcBattleUI_HeroSkillButton target = FindHeroSkillButton(battleID);
		if(target != null)
			target.ChargeReTreatCoolTimeSolo();
	}
	#endregion

	#region notify target: changehero

	void _OnNotify_ChangeHeroSkillUI(fcSyncSendInfo_Basic sendinfo)
	{
		fcCharacter character = (fcCharacter)sendinfo._data_object;
		
		// Reuses the first button whose hero is dead or null; if there is none, the new hero gets
		// no button.
		fcBattleUI_HeroSkillButton hostbutton = FindHeroDeadSkillButton();
		
		if(hostbutton != null)
			hostbutton.SetData(character);
	}
	void _OnNotify_ChangeHeroSkillUIByBattleId(fcSyncSendInfo_Basic sendinfo)
	{
		fcCharacter character	= (fcCharacter)sendinfo._data_object;
		int battleId			= sendinfo._data_int1;

		fcBattleUI_HeroSkillButton heroSkillBtn = FindHeroSkillButton((ushort)battleId);
		if(heroSkillBtn != null)
		{
			heroSkillBtn.SetData(character);
		}
	}
	void _UpdateHP(fcSyncSendInfo_Basic sendinfo)
	{
		int battleId			= sendinfo._data_int1;

		// Refreshes only the health bar of the button with this battle id.
		fcBattleUI_HeroSkillButton heroSkillBtn		= FindHeroSkillButton((ushort)battleId);
		if(heroSkillBtn != null)
		{
			heroSkillBtn._heroStatusBar.UpdateHealthBar();
		}
	}

	#endregion //notify target: changehero

	#region main cycle:
	public void AddHeroSkillButton(fcCharacter heroCharacter)
	{
		// Only heroes of the Create type get a button.
		if(heroCharacter.characterInfo.p_Character_create_type != HERO_CREATE_TYPE.Create)
		{
			return;
		}

		// One button per battleId, so a repeated call does nothing.
		fcBattleUI_HeroSkillButton skillButton = FindHeroSkillButton(heroCharacter.battleId);
		if(skillButton)
		{
			return;
		}
				
		GameObject prefab = fcResourceManager.LoadPrefab(_isVerticalView ? "UIB_SkillButton_V" : "UIB_SkillButton_H", fcE_Preload_Type.None);
		
		GameObject instObj = null;
		fcUIUtil.CreateUIInstanceObject(out instObj, prefab, _goSkillButtonParent, prefab.name + "_" + heroCharacter.characterInfo.p_Name + "_" + heroCharacter.characterInfo.p_Hero_no.ToString());
		RectTransform rectTrans = instObj.GetComponent<RectTransform>();
		
		// Horizontal view stacks upward, one scaled height above the last button: a height of 100
		// at scale 1 gives y values 0, 100, 200.
		if (_isVerticalView == false)
		{
			if(_lstHeroSkillButton.Count == 0)
				rectTrans.anchoredPosition3D = new Vector3(0,0,0);
			else
				rectTrans.anchoredPosition3D = new Vector3(0, _lstHeroSkillButton[_lstHeroSkillButton.Count - 1].GetComponent<RectTransform>().anchoredPosition3D.y + (rectTrans.sizeDelta.y * rectTrans.localScale.y), 0);
		}
		else
		{
			// Vertical view lines buttons up along x, one scaled width apart: rightward for
			// left-handed layout, leftward otherwise.
			if(_lstHeroSkillButton.Count == 0)
				rectTrans.anchoredPosition3D = new Vector3(0,0,0);
			else
				rectTrans.anchoredPosition3D = new Vector3(_lstHeroSkillButton[_lstHeroSkillButton.Count - 1].GetComponent<RectTransform>().anchoredPosition3D.x + (fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand ? rectTrans.sizeDelta.x * rectTrans.localScale.x : -rectTrans.sizeDelta.x * rectTrans.localScale.x), 0,0);
		}
		
		fcBattleUI_HeroSkillButton btn = instObj.GetComponent<fcBattleUI_HeroSkillButton>();
		btn.SetData(heroCharacter);
		_lstHeroSkillButton.Add(btn);
	}

	public fcBattleUI_HeroSkillButton FindHeroSkillButton(ushort battleId)
	{
		// Returns the first match, or null.
		return _lstHeroSkillButton.Find(delegate(fcBattleUI_HeroSkillButton item) {
			if(item.battleId == battleId)
			{
				return true;
			}
			return false;
		});
	}
	public fcBattleUI_HeroSkillButton FindHeroDeadSkillButton()
	{
		return _lstHeroSkillButton.Find(delegate(fcBattleUI_HeroSkillButton item) {
			// A null hero counts as dead, so empty buttons are reused first-found.
			if(item.heroCharacter == null || item.heroCharacter.isLive == false)
			{
				return true;
			}
			return false;
		});
	}
	public void UseSkill(fcBattleUIMessage_UseSkill useSkillInfo)
	{
		fcBattleUI_HeroSkillButton heroSkillButton = FindHeroSkillButton(useSkillInfo._battleId);
		if(heroSkillButton)
		{
			heroSkillButton.UseSkill(useSkillInfo._skillKey);
		}
	}
	void _UpdateHeroSkillButtonPosition()
	{
		GameObject anchorObj	= fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand ? _goAnchorSkillButtonLeft : _goAnchorSkillButtonRight;
		RectTransform rectTrans = anchorObj.GetComponent<RectTransform>();
		
		// The anchor offset is scaled by the parent's local scale, then only the slide axis is
		// multiplied by the rate: anchor x 200, scale 1 and rate 0.5 put the group at x 100.
		Vector3 anchoredPosition = rectTrans.anchoredPosition3D;
		anchoredPosition.x		*= _goSkillButtonParent.transform.localScale.x;
		anchoredPosition.y		*= _goSkillButtonParent.transform.localScale.y;
		if(_isVerticalView == false)
		{
			anchoredPosition.x*= _updatePositionRate;
			_goSkillButtonParent.GetComponent<RectTransform>().anchoredPosition3D = anchoredPosition;
		}
		else
		{
			anchoredPosition.y*= _updatePositionRate;
			_goSkillButtonParent.GetComponent<RectTransform>().anchoredPosition3D = anchoredPosition;
		}
	}
	void _UpdateBattleControlButtons()
	{
		// The control menu always follows the right anchor and uses the same math as the skill
		// buttons.
		GameObject anchorObj = _goAnchorBattleControlButtonRight;
		RectTransform rectTrans = anchorObj.GetComponent<RectTransform>();
		
		Vector3 anchoredPosition	= rectTrans.anchoredPosition3D;
		anchoredPosition.x			*= _goBattleControlMenu.transform.localScale.x;
		anchoredPosition.y			*= _goBattleControlMenu.transform.localScale.y;
		if(_isVerticalView == false)
		{
			anchoredPosition.x*= _updatePositionRate;
			
			_goBattleControlMenu.GetComponent<RectTransform>().anchoredPosition3D = anchoredPosition;
		}
		else
		{
			anchoredPosition.y*= _updatePositionRate;
			_goBattleControlMenu.GetComponent<RectTransform>().anchoredPosition3D = anchoredPosition;
		}
	}
	void UpdateChangeViewOnEnable()
	{
		int heroCount = 0;
		foreach(fcCharacter heroCharacter in fcSingleton<fcBattleManager>.Instance.p_character_list.Values)
		{
			if(heroCharacter.isOurTeam == true)
			{
				++heroCount;
			}
		}
		// Rebuilds only when the number of our-team heroes differs from the button count;
		// otherwise it only repositions.
		if(heroCount != _lstHeroSkillButton.Count)
		{
			foreach(fcBattleUI_HeroSkillButton nowSkillButton in _lstHeroSkillButton)
			{
				Destroy(nowSkillButton.gameObject);				
			}			
			_lstHeroSkillButton.Clear();
			{
				List<fcCharacter> heroCharacterList = new List<fcCharacter>(fcSingleton<fcBattleManager>.Instance.p_character_list.Values);
				if(fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand == false)
				{
					// Reversed for right-handed layout so the stacking order mirrors the
					// left-handed one.
					heroCharacterList.Reverse();
				}
				foreach(fcCharacter heroCharacter in heroCharacterList)
				{
					if(heroCharacter.isOurTeam == false)
					{
						continue;
					}
					AddHeroSkillButton(heroCharacter);
				}
				heroCharacterList = null;
			}
		}
		{
			_UpdateHeroSkillButtonPosition();
			_UpdateBattleControlButtons();
		}
	}
	public void _Notify_ReloadHeroList(fcSyncSendInfo_Basic sendinfo)
	{
		ReloadHeroList();
	}
	/// <summary>
	/// Unlike UpdateChangeViewOnEnable this always rebuilds, and it caps the list at five buttons.
	/// </summary>
	public void ReloadHeroList()
	{
		foreach(fcBattleUI_HeroSkillButton nowSkillButton in _lstHeroSkillButton)
		{
			Destroy(nowSkillButton.gameObject);				
		}			
		_lstHeroSkillButton.Clear();

		List<fcCharacter> heroCharacterList = new List<fcCharacter>(fcSingleton<fcBattleManager>.Instance.p_character_list.Values);
		if(fcSingleton<fcUserConfig>.Instance._optionInfo._isSkillUI_LeftHand == false)
		{
			heroCharacterList.Reverse();
		}
		foreach(fcCharacter heroCharacter in heroCharacterList)
		{
			if(heroCharacter.isOurTeam == false)
			{
				continue;
			}
			// Past five buttons, an extra hero takes over the first dead or empty button; with
			// none free, that hero is skipped.
			if(_lstHeroSkillButton.Count >= 5)
			{
				fcBattleUI_HeroSkillButton hostbutton = FindHeroDeadSkillButton();

				if(hostbutton != null)
					hostbutton.SetData(heroCharacter);
			}
			else
			{
				AddHeroSkillButton(heroCharacter);
			}
		}
		heroCharacterList = null;
		{
			_UpdateHeroSkillButtonPosition();
			_UpdateBattleControlButtons();
		}
	}

	public void GetHeroSkillButton(fcMessage_GetHeroSkillButtonInfo messageInfo)
	{
		messageInfo._isVerticalMode = _isVerticalView;
		messageInfo._heroSkillButton = FindHeroSkillButton(messageInfo._battleId);
	}

	public void GetBattleControlButton(fcMessage_GetBattleControlButton messageInfo)
	{
		// Fills in only the view mode.
		messageInfo._isVerticalMode = _isVerticalView;
	}
	#endregion //main cycle:
}
