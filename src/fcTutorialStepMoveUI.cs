/*
 * Guides the player to the UI tab named by MoveType, one click at a time. Execute compares the
 * focused panel's current tab with the target. If they match, it advances the tutorial; otherwise
 * it shows a copied button over a background button, using the tab button or, when the panel
 * differs, the bottom-bar button. The click callback focuses the panel, ends both buttons and runs
 * Execute again. A different panel therefore takes a slide click, then a tab click, and then
 * advances.
 */
using System;
using SimpleJSON;

public class fcTutorialStepMoveUI : fcTutorialStepBase
{
	private fcE_UI_Type _move_type;

	private fcTutorialClickButton _current_button;

	private fcTutorialClickButton _background_button;

	private string _name = fcE_TutorialStep_Type.MoveUI.ToString();

	public override fcE_TutorialStep_Type p_step_type
	{
		get
		{
			return fcE_TutorialStep_Type.MoveUI;
		}
	}

	public override string p_name
	{
		get
		{
			return this._name;
		}
	}

	public override bool Load(JSONNode jsonNode)
	{
		string text = jsonNode["Name"];
		if (text.Length > 0)
		{
			this._name = text;
		}
		string valueString = jsonNode["MoveType"];
		this._move_type = (fcE_UI_Type)(Enum.Parse(typeof(fcE_UI_Type), valueString));
		return true;
	}

	public override void Execute()
	{
		fcUI_MainSlidePanelView.PanelInfo panelInfo = fcUI_MainSlidePanelView.instance.GetPanelInfo(fcUI_MainSlidePanelView.instance.focusPanelIndex);
		// Both tab names are split on '_', and parts 1 and 2 are compared as panel and tab. For
		// example, parts ["x","p","t"] against ["x","p","u"] give the same panel but a different
		// tab. Each name needs at least three parts.
		string[] currentTabParts = panelInfo._panel.p_current_tab.ToString().Split(new char[]
		{
			'_'
		});
		string[] targetTabParts = this._move_type.ToString().Split(new char[]
		{
			'_'
		});
		fcE_UI_Type uIAttrSlideType = fcUIUtil.GetUIAttrSlideType(this._move_type);
		fcUI_MainPanelBase targetPanel = fcSingleton<fcUIManager>.Instance.GetUI<fcUI_MainPanelBase>(uIAttrSlideType);
		fcUI_MainPanelBase.TabInfo tabInfo = targetPanel.GetTabInfo(this._move_type);
		bool isSamePanel = currentTabParts[1] == targetTabParts[1];
		bool isSameTab = currentTabParts[2] == targetTabParts[2];
		string objectName = tabInfo._tab_name;
		if (isSamePanel)
		{
			if (isSameTab)
			{
				fcSingleton<fcTutorialManager>.Instance.NextStep();
			}
			else
			{
				fcTutorialClickButton tabButton = new fcTutorialClickButton();
				tabButton._button_type = fcE_TutorialButton_Type.CopyButton;
				tabButton._object_name = objectName;
				tabButton._func_type = fcE_TutorialFunc_Type.CallBack;
				tabButton._param_int = (int)this._move_type;
				// _param_int carries the tab's UI type to _MoveTab, which focuses it.
				tabButton._callback = new Callback<fcTutorialClickButton>(this._MoveTab);
				tabButton.Execute();
				this._background_button = new fcTutorialClickButton();
				this._background_button._button_type = fcE_TutorialButton_Type.Background;
				this._background_button._func_type = fcE_TutorialFunc_Type.None;
				this._background_button.Execute();
				this._current_button = tabButton;
			}
		}
		else
		{
			fcTutorialClickButton slideButton = new fcTutorialClickButton();
			slideButton._button_type = fcE_TutorialButton_Type.CopyButton;
			fcUI_Global_Bottom.ButtonInfo buttonInfo = fcUI_Global_Bottom.instance.GetButtonInfo(targetPanel.p_ui_type);
			slideButton._object_name = buttonInfo._tab_name;
			slideButton._func_type = fcE_TutorialFunc_Type.CallBack;
			// Here the parameter is the panel's UI type, not MoveType, so _MoveSlide focuses the
			// panel and the re-run Execute then deals with the tab.
			slideButton._param_int = (int)targetPanel.p_ui_type;
			slideButton._callback = new Callback<fcTutorialClickButton>(this._MoveSlide);
			slideButton.Execute();
			this._background_button = new fcTutorialClickButton();
			this._background_button._button_type = fcE_TutorialButton_Type.Background;
			this._background_button._func_type = fcE_TutorialFunc_Type.None;
			this._background_button.Execute();
			this._current_button = slideButton;
		}
	}

	private void _MoveTab(fcTutorialClickButton click_button)
	{
		fcUI_MainSlidePanelView.instance.SetFocusPanel((fcE_UI_Type)click_button._param_int, true, true);
		// End has to run before Execute, because Execute replaces both button fields without
		// ending the old buttons.
		this.End();
		this.Execute();
	}

	private void _MoveSlide(fcTutorialClickButton click_button)
	{
		fcUI_MainSlidePanelView.instance.SetFocusPanel((fcE_UI_Type)click_button._param_int, true, true);
		this.End();
		this.Execute();
	}

	public override void End()
	{
		if (this._current_button != null)
		{
			this._current_button.End();
		}
		this._current_button = null;
		if (this._background_button != null)
		{
			this._background_button.End();
		}
		this._background_button = null;
	}
}
