/*
 * Icon cell for one planet entry. SetData stores the entry and loads its sprite; pressing the
 * button shows a tooltip with the entry's tooltip text, and releasing it closes the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_PlanetEnterIcon : MonoBehaviour
{
	[SerializeField] private Image					_icon = null;
	[SerializeField] private fcUIButton				_btn_tooltip;
	//---
	private fcDataInfoStagePlanetInfo	_stage_planet_info = null;

	//-------------------------------------------------------------------------------------------------------
	void Awake()
	{
		// SetData must run before the first press, because the tooltip text comes from the stored
		// entry.
		_btn_tooltip.onPressDown.AddListener(_ShowToolTip);
		_btn_tooltip.onPressUp.AddListener(_CloseToolTip);
	}

	//-------------------------------------------------------------------------------------------------------
	public void SetData(fcDataInfoStagePlanetInfo data)
	{
		_stage_planet_info = data;
		_icon.sprite = fcResourceManager.Load<Sprite>(_stage_planet_info._planet_icon, fcE_Preload_Type.None);
	}

	//-------------------------------------------------------------------------------------------------------
	private void _ShowToolTip()
	{
		// The tooltip is anchored to this icon, offset 25 units up.
		fcUI_PlayerTooltip.p_instance.ShowShopToolTip(gameObject, _stage_planet_info._planet_tooltip, new Vector3(0, 25f));
	}

	//-------------------------------------------------------------------------------------------------------
	private void _CloseToolTip()
	{
		fcUI_PlayerTooltip.p_instance.CloseTooltip();
	}
}
