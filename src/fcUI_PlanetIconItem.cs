/*
 * Planet button on the planet select screen for one serialized continent number. Awake creates the
 * button's selection effect and makes a click open the planet enter popup for that continent.
 * SetData shows or hides the whole item depending on whether the continent is enabled and has
 * planet data, and an arrow marks the continent the battle manager has selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class fcUI_PlanetIconItem : fcMono
{
	[SerializeField] private int			_continent;
	[SerializeField] private GameObject		_lock_object;
	[SerializeField] private GameObject		_title_object;
	[SerializeField] private Text			_title_text;
	[SerializeField] private fcUIButton		_btn_planet;
	[SerializeField] private GameObject		_icon_position;
	[SerializeField] private GameObject		_arrow;
	//---
	private fcEffectObject _effect_object = null;

	void Awake()
	{
		if(_lock_object != null)
		{
			_lock_object.SetActive(false);
		}

		if(_btn_planet != null)
		{
			// The continent is passed as the popup's open parameter, which the enter popup reads
			// as an int.
			_btn_planet.onClick.AddListener(() => fcSingleton<fcUIManager>.Instance.OpenUI(fcE_UI_Type.Popup_Planet_Enter, _continent, fcE_Canvas_SortOrder.Popup));
		}

		// The effect type is looked up by name from the two-digit continent number; continent 3
		// gives Planet_Select_03. Enum.Parse throws when no member has that name.
		fcE_EFFECT_TYPE effect_type = (fcE_EFFECT_TYPE)Enum.Parse(typeof(fcE_EFFECT_TYPE), "Planet_Select_" + _continent.ToString("D2"));
		_effect_object = fcUIUtil.CreateScrollItemUIEffect(effect_type, _icon_position);
	}

	public void SetData()
	{
		_title_text.text = string.Empty;

		// 활성화 된 continent 인지 검사한다
		bool enable = fcUIUtil.EnableContinent(_continent);
		List<fcDataInfoStagePlanetInfo> stage_planet_info = fcSingleton<fcDataManager>.Instance.GetStagePlanetInfo(_continent);
		if (enable && (stage_planet_info != null) && (stage_planet_info.Count > 0))
		{
			_title_text.text = stage_planet_info[0]._name;

			if (_lock_object != null)
			{
				_lock_object.SetActive(false);
			}

			if (_title_object != null)
			{
				_title_object.SetActive(true);
			}

			_btn_planet.interactable = true;

			if (_effect_object != null)
			{
				_effect_object.gameObject.SetActive(true);
			}

			gameObject.SetActive(true);
		}
		else
		{
			if (_lock_object != null)
			{
				_lock_object.SetActive(true);
			}

			if (_title_object != null)
			{
				_title_object.SetActive(false);
			}

			_btn_planet.interactable = false;

			if (_effect_object != null)
			{
				_effect_object.gameObject.SetActive(false);
			}

			gameObject.SetActive(false);
		}

		// The arrow is set on both branches, even when the item itself has just been hidden.
		_arrow.SetActive(fcSingleton<fcBattleManager>.Instance.p_select_continent == _continent);
	}
}
