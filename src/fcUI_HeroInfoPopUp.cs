/*
 * Drives a hero detail popup that shows either a live hero record (HeroInfo, with level and grade)
 * or static hero data (fcDataInfoHero), and switches between info tabs through a row of toggles.
 * Show stores the pair, reapplies the current tab through ChangeHeroInfoType, sets each toggle's
 * interactability, colours and badge count, then starts a coroutine that fills in the name and the
 * render view. The prev and next buttons ask the hero list panel for the neighbouring hero and
 * reopen the popup with it through the UI manager. Badge counts are recounted whenever a
 * HeroPanel_TagRefresh sync event arrives while bound.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class fcUI_HeroInfoPopUp : fcMonoSync {
	/// <summary>
	/// Each toggle's type is its array position cast to HEROINFO_TYPE, so toggle i must belong to
	/// the type whose value is i. The cached text, icon and colour arrays below use the same index.
	/// </summary>
	[SerializeField] fcUIToggle[]							_heroInfoToggles = new fcUIToggle[4];
	
	[SerializeField] fcUI_HeroPanel_InfoPanel				_hero_panel;
	[SerializeField] fcUI_HeroRenderView					_render_view;
	[SerializeField] Text									_txtHeroName;

	[SerializeField] fcUIButton								_btnPrevHero;
	[SerializeField] fcUIButton								_btnNextHero;

	GameObject												_goUIH_HeroExpPopup;

	/// <summary>
	/// Holds the current tab. Close resets it to Ability, and Show reapplies whatever it holds, so
	/// a reopened popup keeps the last tab unless Close ran in between.
	/// </summary>
	fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE				_heroInfoType;
	HeroInfo												_hero_info;
	fcDataInfoHero											_hero_data;

	Text[]													_heroinfoToggleMarkText = new Text[(int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Count];	
	Text[]													_heroinfoToggleText = new Text[(int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Count];	
	Image[]													_heroinfoToggleIcon = new Image[(int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Count];

	/// <summary>
	/// These are the colours read from each toggle's label and icon in _OnAwake, kept so
	/// _SetOnOffToggleInside can restore them after greying a toggle out.
	/// </summary>
	Color[]													_ToggleTextOrigin = new Color[(int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Count];
	Color[]													_ToggleIconOrigin = new Color[(int)fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Count];

	public fcUI_HeroPanel_InfoPanel p_hero_panel{
		get{ return _hero_panel; }
	}
	
	/// <summary>
	/// Sets each toggle's localized label, caches its badge text, label and icon with their
	/// starting colours, and hooks its change event; it then wires the prev, next and close
	/// buttons. These caches must be filled before Show or SetToggleMarkCount index them.
	/// </summary>
	protected override void _OnAwake() {
		for (int i = 0; i < _heroInfoToggles.Length; i++) {
			// Declared inside the loop, so each listener lambda captures its own type value rather
			// than the last one.
			fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type = (fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE)i;
			switch (type) {
			case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability:
				fcSingleton<fcUIManager>.Instance.SetUILabel(_heroInfoToggles [i].gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText ("UI_HEROINFO_AbilityBtn", true));
				break;
			case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Equipment:
				fcSingleton<fcUIManager>.Instance.SetUILabel(_heroInfoToggles [i].gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText ("UI_HEROINFO_WeaponBtn", true));
				break;
			case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.HeroStory:
				fcSingleton<fcUIManager>.Instance.SetUILabel(_heroInfoToggles [i].gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText ("UI_HEROINFO_HeroStoryBtn", true));
				break;
            case fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume:
                fcSingleton<fcUIManager>.Instance.SetUILabel(_heroInfoToggles[i].gameObject, "Text", fcSingleton<fcGameText>.Instance.GetText("UI_HEROINFO_CostumeBtn", true));
                break;
			}
			// Every toggle is expected to have NewAmount, Text and Icon children, because the
			// colour and badge code later reads these entries without null checks.
			_heroinfoToggleMarkText[i] = fcUIUtil.FindComponent<Text>(_heroInfoToggles[i].gameObject, "NewAmount" );
			_heroinfoToggleText[i] = fcUIUtil.FindComponent<Text>(_heroInfoToggles [i].gameObject, "Text" );
			_ToggleTextOrigin[i] = _heroinfoToggleText [i].color;
			_heroinfoToggleIcon[i] = fcUIUtil.FindComponent<Image>(_heroInfoToggles[i].gameObject, "Icon" );
			_ToggleIconOrigin[i] = _heroinfoToggleIcon [i].color;

			_heroInfoToggles [i].onValueChanged.AddListener ( ( isOn ) => {
				_ToggleHeroInfoType(type, isOn);
			});
		}

		if(_btnPrevHero) {
			fcUIUtil.SetGameTextToChild(_btnPrevHero, "Text", "UI_HEROINFO_PrevBtn");
			_btnPrevHero.onClick.AddListener(_OnHandle_PrevHero);	
		}

		if(_btnNextHero) {
			fcUIUtil.SetGameTextToChild(_btnNextHero, "Text", "UI_HEROINFO_NextBtn");
			_btnNextHero.onClick.AddListener(_OnHandle_NextHero);	
		}
		fcUIButton btnClose = null;
		fcUIUtil.FindComponent<fcUIButton>( gameObject, "Btn_X", ref btnClose, false );
		// The close button shuts the Popup_Hero_List_Preview window through the UI manager.
		btnClose.onClick.AddListener(() => {
			fcSingleton<fcUIManager>.Instance.CloseWindow(fcE_UI_Type.Popup_Hero_List_Preview);
		});

		_goUIH_HeroExpPopup = fcUIUtil.FindChild( gameObject, "UIH_HeroExpPopup" );
	}

	/// <summary>
	/// An enabled toggle gets back the colours saved in _OnAwake. A disabled one takes the toggle's
	/// disableTextColor for both its label and its icon.
	/// </summary>
	void _SetOnOffToggleInside( int type , bool on ) {
		if( on ) {
			_heroinfoToggleText[type].color = _ToggleTextOrigin [type];
			_heroinfoToggleIcon[type].color = _ToggleIconOrigin [type];
		} else {
			_heroinfoToggleText[type].color = _heroInfoToggles[type].disableTextColor;
			_heroinfoToggleIcon[type].color = _heroInfoToggles[type].disableTextColor;
		}
	}
	
	/// <summary>
	/// Bind and UnBind name the same event and handler, so the subscription is removed exactly as
	/// it was added.
	/// </summary>
	protected override void Inner_Bind() {
		Bind< fcSyncSendInfo_Basic >( fcE_SyncSpecific.HeroPanel_TagRefresh, _OnNotifyTag );
	}
	
	protected override void Inner_UnBind() {
		UnBind< fcSyncSendInfo_Basic >( fcE_SyncSpecific.HeroPanel_TagRefresh, _OnNotifyTag );
	}

	/// <summary>
	/// _UpdateHeroScrollButton runs at the end of every Show and overwrites these states from the
	/// neighbour lookup, so a call here lasts only until the next Show.
	/// </summary>
	public void SetEnablePrevNextButton(bool isEnable) {
		if (_btnNextHero) {
			_btnNextHero.interactable = isEnable;
		}

		if (_btnPrevHero) {
			_btnPrevHero.interactable = isEnable;
		}
	}
	
	/// <summary>
	/// Passing both arguments as null only runs Close and returns, leaving the previous hero
	/// stored. The initialized flag selects a full character load in the render view instead of a
	/// status-only refresh.
	/// </summary>
	public void Show(HeroInfo hero_info, fcDataInfoHero hero_data, bool initialized, bool isUpdateExp = true ) {
		if (hero_info == null && hero_data == null) { Close(); return; }

		_hero_info = hero_info;
		_hero_data = hero_data;

		// Reapplies the stored tab with the new hero, so the tab panel content matches the new
		// hero before the toggles are refreshed.
		ChangeHeroInfoType(_heroInfoType, initialized, isUpdateExp);

		for (int i = 0; i < _heroInfoToggles.Length; ++i) {
			_heroInfoToggles[i].gameObject.SetActive(true);
			fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type = (fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE)i;
			// Ability and Costume stay usable for data-only heroes. Every other type needs a
			// HeroInfo and is greyed out and made non-interactable when only fcDataInfoHero was
			// passed.
			if (type == fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability) {
                _heroInfoToggles[i].interactable = true;
				_SetOnOffToggleInside((int)type, true );
			}
            else if(type == fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Costume) {
                _heroInfoToggles[i].interactable = true;
				_SetOnOffToggleInside( (int)type, true );
            }
			else {
				_heroInfoToggles[i].interactable = ( (hero_info != null) ? true : false );
				_SetOnOffToggleInside( (int)type , ( (hero_info != null) ? true : false ) );
			}
			SetToggleMarkCount(type);
		}

		// 켜주고 !! 탭버튼 처리해주기
		fcUIUtil.SetActive( gameObject, true );

		_UpdateHeroScrollButton();
		// The coroutine is started by name, so renaming _UpdateHeroInfo breaks this call without a
		// compile error.
		StartCoroutine("_UpdateHeroInfo", initialized );
	}

	/// <summary>
	/// With a HeroInfo the label reads "Lv." plus the level, a space and the data name; for
	/// example, level 12 gives "Lv.12 " followed by the name, or just "Lv.12 " when there is no
	/// data. With only data, the label is just the name. When initializing, the render view loads
	/// the character and this coroutine waits for it; otherwise only the status info is updated.
	/// Data-only heroes are drawn at Grade1 with no HeroInfo.
	/// </summary>
	IEnumerator _UpdateHeroInfo( bool isInitialized ) {
		if( _txtHeroName ) {
			_txtHeroName.text = string.Empty;
			if( _hero_info != null ) {
				// Level is read from hero_info but the name from _hero_data, so without hero_data
				// only the level is shown.
				_txtHeroName.text = "Lv." + _hero_info.level + " " + ( _hero_data != null ? _hero_data._name : string.Empty );
			}else if( _hero_data != null ) {
				_txtHeroName.text = _hero_data._name;
			}
		}

		if( isInitialized ) {
			if( _hero_info != null ) {
				yield return StartCoroutine( _render_view.SetCharacter_Co(
				                                                   			_hero_info.hero_key,
				                                                   			(HERO_GRADE_TYPE)_hero_info.grade,
				                                                   			_hero_info,
				                                                   			( _hero_info != null )
				                                                   		) );
			}else if( _hero_data != null ) {
				yield return StartCoroutine( _render_view.SetCharacter_Co(
				                                                   			_hero_data._key,
				                                                   			HERO_GRADE_TYPE.Grade1,
				                                                   			null,
				                                                   			false
				                                                   		) );
			}
		}else {
			if( _hero_info != null ) {
				_render_view.SetCharacterStatusInfo( _hero_info.hero_key, (HERO_GRADE_TYPE)_hero_info.grade, _hero_info, ( _hero_info != null ) );
			}else if( _hero_data != null ) {
				_render_view.SetCharacterStatusInfo( _hero_data._key, HERO_GRADE_TYPE.Grade1, null, false );
			}
		}
	}

	/// <summary>
	/// Only resets the tab to Ability and closes the player tooltip; it does not deactivate this
	/// object.
	/// </summary>
	public void Close() {
		_heroInfoType = fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability;
		fcUI_PlayerTooltip.p_instance.CloseTooltip( true );
	}
	
	/// <summary>
	/// Off events are ignored, so only a toggle turning on changes the tab.
	/// </summary>
	void _ToggleHeroInfoType(fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type, bool isOn) {
		if (isOn) {
			ChangeHeroInfoType(type);
		}
	}
	
	/// <summary>
	/// The panel is updated before _heroInfoType is stored. The render view is opaque only on the
	/// Ability tab and fully transparent on every other tab, and the tooltip is closed on each
	/// change.
	/// </summary>
	public void ChangeHeroInfoType( fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE infoType, bool isInitialized = false, bool isUpdateExp = true ) {

		_hero_panel.ShowHeroInfo(infoType, _hero_info, _hero_data, isInitialized, isUpdateExp);
		_heroInfoType = infoType;
		
		if(_render_view) {
			if(_heroInfoType == fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.Ability ) {
				_render_view.SetAlpha(1f);
			}
			else {
				_render_view.SetAlpha(0f);
			}
		}

		fcUI_PlayerTooltip.p_instance.CloseTooltip( false );
	}
	
	/// <summary>
	/// Looks up the next hero by hero_no when a HeroInfo is shown, and by data key otherwise.
	/// Nothing happens if the hero list panel is missing or returns no next entry. Otherwise the
	/// equipment scroll rect is closed and the preview popup is reopened with _is_initialized set,
	/// so the next hero gets a full load.
	/// </summary>
	void _OnHandle_NextHero( ) {
		fcUI_HeroSettingPanel ui = fcSingleton<fcUIManager>.Instance.GetUI< fcUI_HeroSettingPanel >( fcE_UI_Type.Slide_Hero_List );
		if( ui == null ) {return;}

		fcUI_HeroPreviewManager.Info info = new fcUI_HeroPreviewManager.Info();
		// hero info 기준 인덱싱
		if( _hero_info != null ) {
			HeroInfo upgradeHeroInfo = ui.FindNextHeroInfo( _hero_info.hero_no );
			if( upgradeHeroInfo != null ) {
				info._hero_info = upgradeHeroInfo;
			}
		}
		// hero_data는 진화 리스트에서 호출되는 경우임
		else if( _hero_data != null ) {
			fcDataInfoCharacterBase nextHeroData = ui.FindNextHeroData( _hero_data._key );
			if( nextHeroData != null ) {
				// The "as" cast yields null when the neighbour is not an fcDataInfoHero, which the
				// check below treats as no neighbour.
				info._hero_data = nextHeroData as fcDataInfoHero;
			}
		}

		if( info._hero_info != null || info._hero_data != null ) {
			// 닫아주고 다시 열자...
			if( _hero_panel ) {
				_hero_panel.CloseEquipmentScrollRect();
			}

			info._is_initialized = true;
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_List_Preview, info, fcE_Canvas_SortOrder.Popup );
		}
	}

	/// <summary>
	/// Mirrors _OnHandle_NextHero, using FindPrevHeroInfo and FindPrevHeroData instead.
	/// </summary>
	void _OnHandle_PrevHero( ) {
		fcUI_HeroSettingPanel ui = fcSingleton<fcUIManager>.Instance.GetUI< fcUI_HeroSettingPanel >( fcE_UI_Type.Slide_Hero_List );
		if( ui == null ) {return;}

		fcUI_HeroPreviewManager.Info info = new fcUI_HeroPreviewManager.Info();
		// hero info 기준 인덱싱
		if( _hero_info != null ) {
			HeroInfo upgradeHeroInfo = ui.FindPrevHeroInfo( _hero_info.hero_no );
			if( upgradeHeroInfo != null ) {
				info._hero_info = upgradeHeroInfo;
			}
		}
		// hero_data는 진화 리스트에서 호출되는 경우임
		else if( _hero_data != null ) {
			fcDataInfoCharacterBase nextHeroData = ui.FindPrevHeroData( _hero_data._key );
			if( nextHeroData != null ) {
				info._hero_data = nextHeroData as fcDataInfoHero;
			}
		}

		if( info._hero_info != null || info._hero_data != null ) {
			// 닫아주고 다시 열자...
			if( _hero_panel ) {
				_hero_panel.CloseEquipmentScrollRect();
			}

			info._is_initialized = true;
			fcSingleton<fcUIManager>.Instance.OpenUI( fcE_UI_Type.Popup_Hero_List_Preview, info, fcE_Canvas_SortOrder.Popup );
		}
	}

	/// <summary>
	/// Each button is enabled only when its neighbour lookup finds a hero. Both stay disabled when
	/// the hero list panel is missing or neither hero source is set.
	/// </summary>
	void _UpdateHeroScrollButton() {
		fcUI_HeroSettingPanel ui = fcSingleton<fcUIManager>.Instance.GetUI< fcUI_HeroSettingPanel >( fcE_UI_Type.Slide_Hero_List );

		bool bPrev = false;
		bool bNext = false;

		// hero info 기준 인덱싱
		if( _hero_info != null ) {
			if( ui != null ) {
				 bNext = ui.FindNextHeroInfo( _hero_info.hero_no ) != null;
				 bPrev = ui.FindPrevHeroInfo( _hero_info.hero_no ) != null;
			}
		}
		// hero_data는 진화 리스트에서 호출되는 경우임
		else if( _hero_data != null ) {
			if( ui != null ) {
				bNext = ui.FindNextHeroData( _hero_data._key ) != null;
				bPrev = ui.FindPrevHeroData( _hero_data._key ) != null;
			}
		}
		if( _btnNextHero ) {
			_btnNextHero.interactable = bNext;
		}
		if( _btnPrevHero ) {
			_btnPrevHero.interactable = bPrev;
		}
	}

	/// <summary>
	/// The sync payload is not read; the badge on every toggle is recounted.
	/// </summary>
	void _OnNotifyTag( fcSyncSendInfo_Basic sendinfo ) {
		for( int i = 0 ; i < _heroInfoToggles.Length ; i++ ) {
			SetToggleMarkCount( (fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE)i );
		}
	}

	/// <summary>
	/// The badge's parent object is hidden when the count is zero or less. HeroStory shows a star
	/// instead of the number, so a count of 3 shows "★" on that tab but "3" on the others.
	/// </summary>
	void SetToggleMarkCount( fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE type ) {
		int count = _hero_panel.GetTagCount( type, _hero_info );
		bool countActive = count > 0;
		fcUIUtil.SetActive( _heroinfoToggleMarkText[(int)type].transform.parent.gameObject, countActive );
		if( countActive ) {
			if( type == fcUI_Define.UI_HeroInfoPopup.HEROINFO_TYPE.HeroStory ) {
				_heroinfoToggleMarkText[(int)type].text = "★";
			}else {
				_heroinfoToggleMarkText[(int)type].text = count.ToString();
			}
		}
	}

	/// <summary>
	/// Does nothing when no render view is assigned.
	/// </summary>
	public void SetActiveRenderViewEffect(bool active) {
		if(_render_view) {
			if(active) {
				_render_view.SetActiveEffect();
			}
			else {
				_render_view.SetActiveEffect(false);
			}
		}
	}

	public void SetIgnoreSpecialCardFrameEffect( bool isIgnore ) {
		if( _render_view ) {
			_render_view.SetIgnoreSpecialCardFrameEffect(isIgnore);
		}
	}

	/// <summary>
	/// Indices outside 0 to Length-1 are ignored. For a Unity Toggle, setting isOn raises
	/// onValueChanged, which reaches ChangeHeroInfoType; a toggle that is already on is left alone,
	/// so its tab is not reloaded.
	/// </summary>
	public void SetTab(int index) {
		if(_heroInfoToggles.Length > index && index > -1) {
			if(!_heroInfoToggles[index].isOn) {
				_heroInfoToggles[index].isOn = true;
			}
		}
	}
}
