/*
 * Popup for entering one continent. The continent number arrives as the open parameter. The first
 * planet entry supplies the title and description, and one icon per entry is instantiated into the
 * icon grid. The Enter button first checks that the continent is enabled. It then sends the
 * mission slide panel a ChangeContinent message carrying the continent and the difficulty from the
 * player's stage record for it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class fcUI_PlanetEnterPopup : fcUI_PopupBase
{
	[SerializeField] fcUIButton			_btn_close;
	[SerializeField] fcUIButton			_btn_background;
	//
	[SerializeField] fcUIButton			_btn_enter;
	[SerializeField] Text				_window_title;
	[SerializeField] Text				_text_enter;
	//
	[SerializeField] Text				_text_desc_title;
	[SerializeField] ScrollRect			_desc_scroll_rect;
	[SerializeField] Text				_text_desc;
	//
	[SerializeField] Text				_text_icon_title;
	[SerializeField] fcUI_ScrollRect	_icon_scroll_rect;
	[SerializeField] GridLayoutGroup	_icon_grid;
	//
	private int							_continent;

	override public fcE_UI_Type p_ui_type	{ get { return fcE_UI_Type.Popup_Planet_Enter; } }

	//-------------------------------------------------------------------------------------------------------
	protected override void OnAwake()
	{
		if(_btn_close)		_btn_close.onClick.AddListener(_CloseWindow);
		if(_btn_background)	_btn_background.onClick.AddListener(_CloseWindow);
		if(_btn_enter)		_btn_enter.onClick.AddListener(_Enter);

		fcUI_TextExtend.SetTextKey(_text_enter, "UI_PlanetEnterPopup_Enter");
		fcUI_TextExtend.SetTextKey(_text_desc_title, "UI_PlanetEnterPopup_Desc");
		fcUI_TextExtend.SetTextKey(_text_icon_title, "UI_PlanetEnterPopup_Icon");

		_text_desc.text = string.Empty;
	}

	//-------------------------------------------------------------------------------------------------------
	protected override void _OpenUI (object param = null)
	{
		base._OpenUI(param);

		// param must be a boxed int, since unboxing anything else throws. A null or empty planet
		// list leaves the popup as it was.
		_continent = (int)param;
		List<fcDataInfoStagePlanetInfo> stage_planet_info_list = fcSingleton<fcDataManager>.Instance.GetStagePlanetInfo(_continent);

		if(stage_planet_info_list != null &&
			stage_planet_info_list.Count > 0)
		{
			_text_desc.text = stage_planet_info_list[0]._planet_desc;

			RectTransform scroll_rect_transform = _desc_scroll_rect.transform as RectTransform;

			// The text height is the larger of the viewport height and the text's preferred
			// height, so short text fills the view and long text can scroll. The text is then
			// moved to the top and the scroll reset to the top.
			_text_desc.rectTransform.sizeDelta = new Vector2(_text_desc.rectTransform.sizeDelta.x, Mathf.Max(scroll_rect_transform.sizeDelta.y, _text_desc.preferredHeight));
			_text_desc.rectTransform.anchoredPosition = new Vector2(_text_desc.rectTransform.anchoredPosition.x, 0f);
			_desc_scroll_rect.verticalNormalizedPosition = 1f;

			_window_title.text = stage_planet_info_list[0]._name;

			// Icons from an earlier open are destroyed before the new ones are added.
			if(_icon_grid.transform.childCount > 0)
			{
				fcUIUtil.DestroyChildren(_icon_grid.transform);
			}

			for(int i = 0; i < stage_planet_info_list.Count; i++)
			{
				GameObject go_planet_icon = fcResourceManager.LoadPrefabAndInstantiate("UI_PlanetEnterIcon");
				fcUIUtil.ChangeParent(go_planet_icon, _icon_scroll_rect.content.gameObject);

				fcUI_PlanetEnterIcon planet_enter_icon = go_planet_icon.GetComponent<fcUI_PlanetEnterIcon>();
				planet_enter_icon.SetData(stage_planet_info_list[i]);
			}

			// The constraint count is set to the number of entries. Layout inputs are then
			// computed right away so preferredWidth reflects the new icons.
			_icon_grid.constraintCount = stage_planet_info_list.Count;
			RectTransform grid_rect = _icon_grid.gameObject.GetComponent<RectTransform>();
			_icon_grid.CalculateLayoutInputHorizontal();
			_icon_grid.CalculateLayoutInputVertical();

			if(_icon_scroll_rect)
			{
				// The width is at least the scroll rect's default content size, so a few icons
				// still fill the visible area.
				grid_rect.sizeDelta = new Vector2(Mathf.Max(_icon_grid.preferredWidth, _icon_scroll_rect.defaultContentSize.x), grid_rect.sizeDelta.y);
			}
			else
			{
				grid_rect.sizeDelta = new Vector2(_icon_grid.preferredWidth, grid_rect.sizeDelta.y);
			}
			LayoutRebuilder.MarkLayoutForRebuild(grid_rect);
			_icon_scroll_rect.horizontalNormalizedPosition = 0f;
		}
	}

	//-------------------------------------------------------------------------------------------------------
	private void _Enter()
	{
		if (fcUIUtil.EnableContinent(_continent) == false)
		{
			// 활성화 되지 않음
			return;
		}

		// 마지막으로 플레이한 게임은 마지막 난이도로 출력한다
		StageRecordInfo record_info = fcSingleton<fcPlayerInfo>.Instance.GetStageRecord(_continent);

		fcUIManager.SendUIMessage(fcE_UI_Type.Slide_Mission_Panel, 
								  (int)fcUI_BattlePanel.fcE_Sub_Type.ChangeContinent,
								  _continent,
								  (int)record_info._difficulty);
	}
}
