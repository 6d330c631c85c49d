/*
 * Runs a tabbed main panel. Subclasses register toggles with _AddTabInfo, and each toggle's value
 * change drives _ChangeTab. _ChangeTab closes the previous tab's window, fetches or loads the
 * selected tab's UI under a given parent, and opens it. The current tab, the previous tab and a
 * zero-based tab index are kept in step, so NextTab, PrevTab and FIrstTab can move by index and
 * then go through the same toggle path. Enter, Leave and SlideCompletion are passed on to the
 * current tab's UI when it implements fcUI_ISubPanel. _IsChangeTab is the hook subclasses override
 * to veto a switch.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class fcUI_MainPanelBase : fcUIBase
{
	/// <summary>
	/// One registered tab: the UI type it opens, its toggle, the child name the toggle was found
	/// by, and its position in registration order.
	/// </summary>
	public class TabInfo
	{
		public fcE_UI_Type 	_ui_type = fcE_UI_Type.None;
		public fcUIToggle 	_toggle = null;
		public string 		_tab_name = string.Empty;
		public int 			_index = -1;
	}

	/// <summary>
	/// Tabs in registration order. The _index of entry k is k, because indices are handed out only
	/// for toggles that were actually found.
	/// </summary>
	protected List<TabInfo>		_tab_info_list	= new List<TabInfo>();

	private fcE_UI_Type			_current_tab= fcE_UI_Type.None;
	private int					_tab_count	= 0;
	/// <summary>
	/// Zero-based index of the selected tab. _ChangeTab updates it when a tab opens, and FIrstTab,
	/// NextTab and PrevTab set it ahead of the switch.
	/// </summary>
	private int					_tab_index	= 0;
	public fcE_UI_Type			p_current_tab		{ get { return _current_tab; } }
	public int					p_tab_count			{ get { return _tab_count; } }
	public int					p_tab_index			{ get { return _tab_index; } }
	public bool					p_isLoadComplete	{ get { return _isLoadComplete; } }	// 해당 window 열었을 때 사용됨

    //-------------------------------------------------------------------------------------------------------
    protected virtual void Start()
	{
		_isLoadComplete = true;
	}
	
	//-------------------------------------------------------------------------------------------------------
	protected void _AddTabInfo(fcE_UI_Type ui_type, string tab_name, GameObject parent)
	{
		// If no child toggle has this name, the tab is silently skipped and _tab_count does not
		// grow. For example, adding A, then a missing B, then C gives A index 0 and C index 1.
		fcUIToggle toggle = fcUIUtil.FindComponent<fcUIToggle>(gameObject, tab_name);
		if(toggle == null)		return;

		TabInfo tab_info = new TabInfo();
		{
			tab_info._index		= _tab_count;
			tab_info._toggle	= toggle;
			tab_info._tab_name	= tab_name;
			tab_info._ui_type	= ui_type;
		}

		++_tab_count;

		// The listener captures ui_type and parent, so each toggle reopens its own UI under its
		// own parent.
		toggle.onValueChanged.AddListener( (is_on) => { _ChangeTab(is_on, ui_type, parent); } );

		_tab_info_list.Add(tab_info);

		_isLoadComplete = true;
	}
	
	//-------------------------------------------------------------------------------------------------------
	public TabInfo GetTabInfo(fcE_UI_Type ui_type)
	{
		// Returns the first tab with this UI type, or null when none matches, including for
		// fcE_UI_Type.None.
		return _tab_info_list.Find(item => { return item._ui_type == ui_type; });
	}
	
	//-------------------------------------------------------------------------------------------------------
	private void _ChangeTab(bool is_on, fcE_UI_Type type, GameObject parent)
	{
		// Toggle handler. An off event only records the tab as _prev_tab; an on event switches to
		// the tab. The UI is taken from the manager first and is loaded under parent only when the
		// manager does not have it yet.
		fcUIBase toggled_ui = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(type);

		if(is_on)
		{
			// 현재 탭을 변경할 수 없을 때 이전 탭을 누르게 한다
			if(_IsChangeTab(type) == false)
			{
				// _prev_tab is whichever tab last reported off, so turning its toggle back on puts
				// the selection back where it was.
				TabInfo tab_info = GetTabInfo(_prev_tab);
				tab_info._toggle.isOn = true;
				return;
			}

			// The tab that last turned off has its window closed before the new tab's UI opens.
			fcSingleton<fcUIManager>.Instance.CloseWindow(_prev_tab);

			_current_tab = type;

			if(toggled_ui == null)
			{
				toggled_ui = fcSingleton<fcUIManager>.Instance.LoadUI<fcUIBase>(type, parent, false, false, false);
			}

			fcUIManager.OpenUI(toggled_ui);

			TabInfo tmp_tab_info = GetTabInfo(type);
			if(tmp_tab_info != null)
			{
				_tab_index = tmp_tab_info._index;
			}

			// Skipped while FIrstTab is running, so resetting to the first tab does not refocus
			// the bottom bar.
			if (fcUI_Global_Bottom.instance != null && _isCallFirstTap == false)
			{
				fcUI_Global_Bottom.instance.UpdateFocusPanelHelper(this);
			}

            // Tutorial conditions are checked only after a scene change has finished.
            if (fcUI_LoadingSceneManager.instance.isDoneChangeScene)
			{
				// 튜토리얼 체크
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Pregame);
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.OpenWindow);
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.Character_HP);
				fcSingleton<fcTutorialManager>.Instance.CheckConditionType(fcE_Tutorial_Condition_Type.HeroInfo_GradeUp);
				fcSingleton<fcTutorialManager>.Instance.Run();
			}
		}
		else
		{
			_prev_tab = type;
		}
	}
	
	//-------------------------------------------------------------------------------------------------------
	// Slide pattern 에서는 자신의 의지와 무관하게 close가 되고 있으므로
	// close callback을 받아서 돌아오면 전적으로 이전 tab 으로 돌아간다
	private fcE_UI_Type	_prev_tab = fcE_UI_Type.None;
	/// <summary>
	/// Set by Start and again after each registered tab; read through p_isLoadComplete.
	/// </summary>
	private bool		_isLoadComplete = false;
	/// <summary>
	/// True only while FIrstTab runs its switch.
	/// </summary>
	private bool _isCallFirstTap = false;

	/// <summary>
	/// Hook for subclasses: returning false keeps the current tab. The base allows every switch.
	/// </summary>
	protected virtual bool _IsChangeTab(fcE_UI_Type type)
	{
		return true;
	}

	//-------------------------------------------------------------------------------------------------------
	// @ param	ui_type은 하단 메뉴바 버튼을 통해 들어오므로 TabInfo를 통해 처리한다
	protected void _ChangeTab(fcE_UI_Type type)
	{
		// Entry point for switches made from code. Vetoed switches and unregistered types are
		// ignored without any change.
		if (_IsChangeTab(type) == false)
		{
			return;
		}

		TabInfo tab_info = GetTabInfo(type);
		if (tab_info == null)
		{
			return;
		}

		fcUIToggle toggle = tab_info._toggle;
		// Setting isOn to true on a toggle that is already on does not change its value, so the
		// listeners are invoked directly to run the open path anyway.
		if(toggle.isOn)
		{
			toggle.onValueChanged.Invoke(toggle.isOn);
		}
		
		toggle.isOn = true;
	}
	
	//-------------------------------------------------------------------------------------------------------
	public void FIrstTab()
	{
		// Already on the first tab, so there is nothing to do. The index is set before the switch,
		// and _isCallFirstTap is raised only around the _ChangeTab call.
		if (_tab_index == 0)
		{
			return;
		}

		_tab_index = 0;

		TabInfo tab_info = _tab_info_list.Find(item => { return item._index == _tab_index; });
		if (tab_info == null)
		{
			return;
		}
		_isCallFirstTap = true;

		_ChangeTab(tab_info._ui_type);

		_isCallFirstTap = false;
	}

	//-------------------------------------------------------------------------------------------------------
	public void NextTab()
	{
		// Wraps past the last tab back to 0; with 3 tabs, index 2 moves to 0. With a single tab
		// the next index equals the current one, so nothing happens.
		int next_tab = _tab_index + 1;
		if (next_tab >= _tab_count)	{ next_tab = 0; }

		if(next_tab == _tab_index)	return;

		TabInfo tab_info = _tab_info_list.Find(item => { return item._index == next_tab; });

		if(tab_info == null)		return;
		if(_IsChangeTab(tab_info._ui_type) == false)	return;

		_tab_index = next_tab;

		_ChangeTab(tab_info._ui_type);
	}
	
	//-------------------------------------------------------------------------------------------------------
	public void PrevTab()
	{
		int prev_tab = _tab_index - 1;
		// Wraps below 0 to the last tab; with 3 tabs, index 0 moves to 2.
		if(prev_tab < 0)				prev_tab = _tab_count - 1;

		if(prev_tab == _tab_index)		return;

		TabInfo tab_info = _tab_info_list.Find(item => { return item._index == prev_tab; });

		if(tab_info == null)			return;
		if(_IsChangeTab(tab_info._ui_type) == false)	return;

		_tab_index = prev_tab;

		_ChangeTab(tab_info._ui_type);
	}
	
	//-------------------------------------------------------------------------------------------------------
	protected override void _CloseWindow()
	{
	}

	//-------------------------------------------------------------------------------------------------------
	public virtual void Enter()
	{
		// Re-announces this panel to the bottom bar, then passes Enter on to the current tab's UI
		// if it is an fcUI_ISubPanel. Other UIs are left alone.
		if(fcUI_Global_Bottom.instance != null)
		{
			fcUI_Global_Bottom.instance.UpdateFocusPanelHelper(this);
		}

		Object ui_object = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(_current_tab);
		fcUI_ISubPanel panel = ui_object as fcUI_ISubPanel;
		if(panel != null)
		{
			panel.Enter();
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public virtual void Leave()
	{
		// Mirror of Enter without the bottom-bar update.
		Object ui_object = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(_current_tab);
		fcUI_ISubPanel panel = ui_object as fcUI_ISubPanel;
		if(panel != null)
		{
			panel.Leave();
		}
	}

	//-------------------------------------------------------------------------------------------------------
	public virtual void SlideCompletion()
	{
		// Same forwarding as Enter, but calls SlideCompletion on the current tab's sub panel.
		if(fcUI_Global_Bottom.instance != null)
		{
			fcUI_Global_Bottom.instance.UpdateFocusPanelHelper(this);
		}

		Object ui_object = fcSingleton<fcUIManager>.Instance.GetUI<fcUIBase>(_current_tab);
		fcUI_ISubPanel panel = ui_object as fcUI_ISubPanel;
		if(panel != null)
		{
			panel.SlideCompletion();
		}
	}
}
