/*
 * Planet selection popup. Awake instantiates the planet icon parent prefab into the scroll content
 * and collects the fcUI_PlanetIconItem components under it. Each open refreshes those items,
 * scales the background and the icon group up slightly, and fades both in. Update shrinks the
 * scales back to 1 while two coroutines raise the alphas. Closing sends the bottom panel a
 * ChangeMainSlidePanel message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fcUI_PlanetSelectPopup : fcUI_PopupBase
{
	[SerializeField] fcUIButton			_btn_close;
	[SerializeField] fcUIButton			_btn_background;
	//
	[SerializeField] fcUI_ScrollRect	_scroll_rect;
	//
	[SerializeField] CanvasGroup		_canvas_group;
	[SerializeField] RectTransform		_bg;
	private CanvasGroup					_icon_canvas_group;
	private RectTransform				_planet_parent;
	//
	private const float					_bg_const = 0.15f;
	private const float					_icon_const = 0.05f;

	private List<fcUI_PlanetIconItem> _planet_list = new List<fcUI_PlanetIconItem>();


	//-------------------------------------------------------------------------------------------------------
	override public fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Planet_Select; }
	}

	//-------------------------------------------------------------------------------------------------------
	protected override void OnAwake()
	{
		if(_btn_close)			_btn_close.onClick.AddListener(_CloseWindow);
		if(_btn_background)		_btn_background.onClick.AddListener(_CloseWindow);

		GameObject prefab_planet_icon_parent = fcResourceManager.LoadPrefab("UI_PlanetIconParent");
		if (prefab_planet_icon_parent != null)
		{
			GameObject go_planet_parent = null;
			fcUIUtil.CreateUIInstanceObject(out go_planet_parent, prefab_planet_icon_parent, _scroll_rect.content.gameObject);
			// The instance is found again by name under this popup, and that object supplies the
			// canvas group, the items and the scaled rect. It starts transparent until an open
			// fades it in.
			go_planet_parent = fcUIUtil.FindChild(gameObject, "UI_PlanetIconParent");
		
			_icon_canvas_group = go_planet_parent.GetComponent<CanvasGroup>();
			_icon_canvas_group.alpha = 0f;

			fcUI_PlanetIconItem[] fc_ui_planet_list = go_planet_parent.GetComponentsInChildren<fcUI_PlanetIconItem>();
			_planet_list.AddRange(fc_ui_planet_list);
			_planet_parent = go_planet_parent.GetComponent<RectTransform>();
		}

		_scroll_rect.UpdateContentObjectSize();
		_scroll_rect.contentScrollRate = 1f;
	}

	//-------------------------------------------------------------------------------------------------------
	private void Start()
	{
		fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.Planet_Select_Button, _btn_close.gameObject);
		// scroll item 만큼 item 들이 클릭됐을 때 이펙트 출력을 위해 content에 부착되어여한다
		fcUIUtil.CreateScrollItemUIEffect(fcE_EFFECT_TYPE.Planet_Select_BG, _bg.gameObject);
	}

	//-------------------------------------------------------------------------------------------------------
	private void Update()
	{
		// update bg, icon scale
		if (_bg.localScale.x != 1f)
		{
			// Mathf.Max clamps the scale at exactly 1, so the inequality checks stop any further
			// change once the shrink ends.
			_bg.localScale = new Vector3(Mathf.Max(1f, _bg.localScale.x - (Time.deltaTime * _bg_const)), Mathf.Max(1f, _bg.localScale.y - (Time.deltaTime * _bg_const)), 1f);
		}

		if(_planet_parent.localScale.x != 1f)
		{
			_planet_parent.localScale = new Vector3(Mathf.Max(1f, _planet_parent.localScale.x - (Time.deltaTime * _icon_const)), Mathf.Max(1f, _planet_parent.localScale.y - (Time.deltaTime * _icon_const)), 1f);
		}
	}
	//-------------------------------------------------------------------------------------------------------
	protected override void _OpenUI (object param = null)
	{
		base._OpenUI(param);

		// The background starts at 1.15 and the icon group at 1.05; Update brings both back to 1.
		_bg.localScale = new Vector3(_bg_const + 1f, _bg_const + 1, 1f);
		_planet_parent.localScale = new Vector3(_icon_const + 1f, _icon_const + 1f, 1f);

		// Every planet item refreshes its enabled state and arrow on each open.
		for(int i = 0; i < _planet_list.Count; i++)
		{
			_planet_list[i].SetData();
		}

		_canvas_group.alpha = 0f;
		_icon_canvas_group.alpha = 0f;
		// The panel fades in over about one second and the icons over about two, because
		// _UpdateIconAlpha adds half as much alpha per frame.
		StartCoroutine(_UpdateOpenAlpha());
		StartCoroutine(_UpdateIconAlpha());
	}

	//-------------------------------------------------------------------------------------------------------
	protected override void _CloseWindow()
	{
		base._CloseWindow();
		fcUIManager.SendUIMessage(fcE_UI_Type.Panel_Main_Bottom, (int)fcUI_Global_Bottom.fcE_Sub_Type.ChangeMainSlidePanel, 5, false);
	}

	//-------------------------------------------------------------------------------------------------------
	private IEnumerator _UpdateOpenAlpha()
	{
		while (_canvas_group.alpha < 1f)
		{
			_canvas_group.alpha += Time.deltaTime;
			yield return null;
		}
	}

	//-------------------------------------------------------------------------------------------------------
	private IEnumerator _UpdateIconAlpha()
	{
		while (_icon_canvas_group.alpha < 1f)
		{
			_icon_canvas_group.alpha += Time.deltaTime * 0.5f;
			yield return null;
		}
	}
}
