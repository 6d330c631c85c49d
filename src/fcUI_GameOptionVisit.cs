/*
 * Lets the player choose who may visit. The toggles in _openToggle map by index to VISIT_VIEW_TYPE
 * values, and a picked toggle only records a pending choice. CloseAction sends the choice to the
 * server if it differs from the current value. ResetAction forces ALL_Open both locally and on the
 * server.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Kakaogame.SDK;

public class fcUI_GameOptionVisit : fcUI_GameOptionBase
{
	[SerializeField]
	private Text _sub_title_Visit;
	[SerializeField]
	private Text _label_all_open;
	[SerializeField]
	private Text _label_friend_guild_open;
	[SerializeField]
	private Text _label_friend_open;
	[SerializeField]
	private Text _label_guild_open;
	[SerializeField]
	private Text _label_all_close;
	[SerializeField]
	private Toggle[] _openToggle;

	private VISIT_VIEW_TYPE _currentOption; // 현재 옵션을 설정한다.
	/// <summary>
	/// Count marks "no pending change".
	/// </summary>
	private VISIT_VIEW_TYPE _changeOption = VISIT_VIEW_TYPE.Count;

	private void Awake()
	{
		_sub_title_Visit.text = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Visit_Title");
		_label_all_open.text = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Visit_All_Open");
		_label_friend_guild_open.text = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Visit_F_G");
		_label_friend_open.text = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Visit_F");
		_label_guild_open.text = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Visit_G");
		_label_all_close.text = fcSingleton<fcGameText>.Instance.GetText("UI_GameOption_Visit_All_Close");
	}

	protected override void SetListener()
	{
		for (int i = 0; i < _openToggle.Length; i++)
		{
			// Copies the loop index so each toggle's lambda keeps its own value rather than the
			// loop's final one.
			int index = i;
			_AddListener(_openToggle[i], isOn => _ChangeOption(index, isOn));
		}
	}

	public override void UpdateOption()
	{
		_currentOption = (VISIT_VIEW_TYPE)fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.visit_view_type;
		// The enum's byte value is the toggle index, so the array order must match the enum. For
		// example, a stored 2 turns on _openToggle[2].
		int index = (byte)_currentOption;
		_openToggle[index].isOn = true;
	}

	public void _ChangeOption(int index, bool isOn)
	{
		// Only a toggle turning on records a choice; the matching off event is ignored.
		if (!isOn)
			return;

		_changeOption = (VISIT_VIEW_TYPE)(byte)index;
	}

	public override void CloseAction()
	{
		if (_changeOption != VISIT_VIEW_TYPE.Count)
		{
			if (_currentOption != _changeOption)
			{
				// After the request, _changeOption keeps its value, so a later close with no new
				// pick takes the else branch and resets it to Count.
				_currentOption = _changeOption;

				fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SetVisitViewTypeReq(_currentOption);
			}
			else
			{
				_changeOption = VISIT_VIEW_TYPE.Count;
			}
		}
	}

	public override void ResetAction()
	{
		_currentOption = (VISIT_VIEW_TYPE)fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.visit_view_type;
		if (_currentOption != VISIT_VIEW_TYPE.ALL_Open)
		{
			// The local stored value is updated here as well, which CloseAction does not do; the
			// toggles and _changeOption are left unchanged.
			fcSingleton<fcPlayerInfo>.Instance.playerBasicInfo.visit_view_type = (byte)VISIT_VIEW_TYPE.ALL_Open;
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Community.SetVisitViewTypeReq(VISIT_VIEW_TYPE.ALL_Open);
		}
	}
}
