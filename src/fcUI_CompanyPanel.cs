/*
 * Hosts the company screen with four tabs: making, plus jewel, equipment and hero breakdown. On
 * awake it labels the four tab buttons, registers each tab with the shared attach object and
 * selects the making tab. Opening the panel with a tab type switches to that tab, and a Refresh
 * message is passed on to whichever tab is current.
 */
using UnityEngine;

public class fcUI_CompanyPanel : fcUI_MainPanelBase
{
	public enum fcE_Sub_Type
	{
		Refresh = 0
	}

	[SerializeField] private GameObject _attach_object;

	public override fcE_UI_Type p_ui_type
	{
		get
		{
			return fcE_UI_Type.Slide_Npc_Panel;
		}
	}

	protected override void _OnAwake()
	{
		fcUIUtil.SetGameTextToChild(fcUIUtil.FindChild(gameObject, "Btn_NPC"), "Text", "UI_CompanyPanel_Toggle_Making");
		fcUIUtil.SetGameTextToChild(fcUIUtil.FindChild(gameObject, "Btn_DiscompositionJewel"), "Text", "UI_CompanyPanel_Toggle_BreakJewel");
		fcUIUtil.SetGameTextToChild(fcUIUtil.FindChild(gameObject, "Btn_DiscompositionEquipment"), "Text", "UI_CompanyPanel_Toggle_BreakEquipment");
		fcUIUtil.SetGameTextToChild(fcUIUtil.FindChild(gameObject, "Btn_DiscompositionHero"), "Text", "UI_CompanyPanel_Toggle_BreakHero");

		_AddTabInfo(fcE_UI_Type.Slide_Npc_Making, "Btn_NPC", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Npc_BreakJewel, "Btn_DiscompositionJewel", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Npc_BreakEquipment, "Btn_DiscompositionEquipment", _attach_object);
		_AddTabInfo(fcE_UI_Type.Slide_Npc_BreakHero, "Btn_DiscompositionHero", _attach_object);
		_ChangeTab(fcE_UI_Type.Slide_Npc_Making);
	}

	protected override void _OpenUI(object param)
	{
		base._OpenUI(param);
		// param has to be a boxed fcE_UI_Type; any other object fails this cast.
		var target_ui = (fcE_UI_Type)param;
		// Opening with the panel's own type lands on the making tab.
		if (target_ui == p_ui_type)
		{
			_ChangeTab(fcE_UI_Type.Slide_Npc_Making);
		}
		else
		{
			_ChangeTab(target_ui);
		}
	}

	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		var sub_type = (fcE_Sub_Type)ui_info._sub_type;
		switch (sub_type)
		{
			case fcE_Sub_Type.Refresh:
				switch (p_current_tab)
				{
					case fcE_UI_Type.Slide_Npc_Making:
						{
							var target = fcUIManager.Instance.GetUI<fcUI_Company_MakingPanel>(p_current_tab);
							if (target != null)
							{
								target.Refresh();
							}
						}
						break;
					case fcE_UI_Type.Slide_Npc_BreakHero:
						{
							var target = fcUIManager.Instance.GetUI<fcUI_Company_BreakHeroPanel>(p_current_tab);
							if (target != null)
							{
								// The breakdown tabs clear their selection before redrawing, while
								// the making tab only refreshes.
								target.ResetSelectInput();
								target.RefreshUI();
							}
						}
						break;
					case fcE_UI_Type.Slide_Npc_BreakEquipment:
						{
							var target = fcUIManager.Instance.GetUI<fcUI_Company_BreakEquipmentPanel>(p_current_tab);
							// Refresh is ignored while the equipment break animation is playing.
							if (target != null && !target.p_BreakAnimationOn)
							{
								target.ResetSelectInput();
								target.RefreshUI();
							}
						}
						break;
					// The jewel breakdown tab gets no refresh handling here.
					default:
						break;
				}
				break;

			default:
				break;
		}
	}
}
