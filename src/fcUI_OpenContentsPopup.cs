/*
 * A popup that announces newly unlocked content, chosen by a CONTENT_TYPE passed to _OpenUI. The
 * type selects the game-text keys for the name and the description, and decides whether the title
 * and reward section appear. Difficulty unlocks hide the title, main OK button, scroll and reward
 * area, and show a separate OK button instead. For content with rewards, _GetRewardList builds a
 * list with duplicates removed, and the _PlayResult coroutine adds one reward slot per entry after
 * a one-second delay, widening the grid and scrolling between slots. Reward slots from an earlier
 * opening are destroyed both on open and on close.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class fcUI_OpenContentsPopup : fcUI_PopupBase
{
	[SerializeField] Text _title;
	[SerializeField] Text _sub_title;
	[SerializeField] Image _content_image;
	[SerializeField] Text _text_button_ok;
	[SerializeField] fcUIButton _button_ok;
	[SerializeField] fcUIButton _button_cover;
	[SerializeField] GridLayoutGroup _grid_layout;
	[SerializeField] fcUI_ScrollRect _scroll_rect;
	[SerializeField] Text _desc;
	[SerializeField] Text _label_reward;
	[SerializeField] Text _content_name;
	[SerializeField] Image _reward_bg;

	[SerializeField] fcUIButton _button_ok_difficulty;
	[SerializeField] Text _text_button_ok_difficulty;

	/// <summary>
	/// The grid's constraint count as set in the prefab, captured once in OnAwake and restored at
	/// the start of each _PlayResult so that widening from an earlier opening does not carry over.
	/// </summary>
	int _contentSlot_Count;

	/// <summary>
	/// Count means no content has been set yet; _PlayResult adds no slots while it remains Count.
	/// </summary>
	CONTENT_TYPE _content_type = CONTENT_TYPE.Count;

	public override fcE_UI_Type p_ui_type {
		get { return fcE_UI_Type.Popup_Common_OpenContents; }
	}

	protected override void OnAwake()
	{
		if ( _title != null ) {
			_title.text = fcSingleton<fcGameText>.Instance.GetText( "UI_PlayerLevelUpPopup_UnlockContentDescription", true );
		}

		if ( _text_button_ok != null ) {
			_text_button_ok.text = fcSingleton<fcGameText>.Instance.GetText( "GT_OK", true );
		}

		if ( _button_ok != null ) {
			_button_ok.onClick.AddListener( _CloseWindow );
		}

		if ( _button_cover != null ) {
			_button_cover.onClick.AddListener( _CloseWindow );
		}

		if ( _button_ok_difficulty != null ) {
			_button_ok_difficulty.onClick.AddListener( _CloseWindow );
		}

		if ( _text_button_ok_difficulty != null ) {
			_text_button_ok_difficulty.text = fcSingleton<fcGameText>.Instance.GetText( "GT_OK", true );
		}

		if ( _label_reward != null ) {
			_label_reward.text = fcSingleton<fcGameText>.Instance.GetText( "UI_UnlockContents_Reward_Title", true );
		}

		if ( _desc != null ) {
			// This sizing runs in OnAwake, before _OpenUI sets the description, so it measures
			// whatever text _desc holds at that moment.
			RectTransform parentRT = _desc.gameObject.transform.parent as RectTransform;
			_desc.rectTransform.sizeDelta = new Vector2( _desc.rectTransform.sizeDelta.x, Mathf.Max( parentRT.sizeDelta.y, _desc.preferredHeight ) );
			_desc.rectTransform.anchoredPosition = new Vector2( _desc.rectTransform.anchoredPosition.x, 0f );
		}

		_soundNameOpen = fcSingleton<fcSoundManager>.Instance.GetFileName( fcE_SOUND_TYPE.BATTLE_NOTIFY_NEWCONTENTS );

		// _grid_layout is used here without a null check, so the popup needs it assigned.
		_contentSlot_Count = _grid_layout.constraintCount;
	}

	protected override void _OpenUI( object param = null )
	{
		base._OpenUI( param );

		// param must be a boxed CONTENT_TYPE; unboxing null or a different type throws.
		_content_type = (CONTENT_TYPE)param;

		bool isReward = false;
		// A type not handled by the switch keeps isTitle true and isReward false, and looks up
		// empty name and description keys.
		bool isTitle = true;
		string contentsNameKey = string.Empty;
		string description = string.Empty;

		switch ( _content_type ) {
			case CONTENT_TYPE.Outpost:
			case CONTENT_TYPE.Arena:
			case CONTENT_TYPE.WorldBoss:
			case CONTENT_TYPE.Training:
                if (_sub_title != null)
                {
                    _sub_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockContents_OpenContents", true);
                }
				isTitle = true;
				isReward = true;

				// Keys are built from the enum name, e.g. Arena gives "UI_UnlockContents_Arena"
				// and "UI_UnlockContents_Arena_Desc". Training takes the reward path too, but
				// _GetRewardList has no case for it, so its list comes back empty.
				contentsNameKey = "UI_UnlockContents_" + _content_type.ToString();
				description = "UI_UnlockContents_" + _content_type.ToString() + "_Desc";
				break;

			// Each group of three difficulty types shares one name key and one description key;
			// only the key suffix differs between groups.
			case CONTENT_TYPE.Difficulty_1_2:
			case CONTENT_TYPE.Difficulty_2_2:
			case CONTENT_TYPE.Difficulty_3_2:
				contentsNameKey = "UI_UnlockContents_Difficulty2";
				description = "UI_UnlockContents_Difficulty2_Desc";
                if (_sub_title != null)
                {
                    _sub_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockContents_OpenDifficulty", true);
                }
				isTitle = false;
				isReward = false;
				break;

			case CONTENT_TYPE.Difficulty_1_3:
			case CONTENT_TYPE.Difficulty_2_3:
			case CONTENT_TYPE.Difficulty_3_3:
				contentsNameKey = "UI_UnlockContents_Difficulty3";
				description = "UI_UnlockContents_Difficulty3_Desc";
                if (_sub_title != null)
                {
                    _sub_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockContents_OpenDifficulty", true);
                }
				isTitle = false;
				isReward = false;
				break;

			case CONTENT_TYPE.Difficulty_1_4:
			case CONTENT_TYPE.Difficulty_2_4:
			case CONTENT_TYPE.Difficulty_3_4:
				contentsNameKey = "UI_UnlockContents_Difficulty4";
				description = "UI_UnlockContents_Difficulty4_Desc";
                if (_sub_title != null)
                {
                    _sub_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockContents_OpenDifficulty", true);
                }
				isTitle = false;
				isReward = false;
				break;

			case CONTENT_TYPE.Difficulty_1_All:
			case CONTENT_TYPE.Difficulty_2_All:
			case CONTENT_TYPE.Difficulty_3_All:
				contentsNameKey = "UI_UnlockContents_DifficultyAll";
				description = "UI_UnlockContents_DifficultyAll_Desc";
                if (_sub_title != null)
                {
                    _sub_title.text = fcSingleton<fcGameText>.Instance.GetText("UI_UnlockContents_OpenDifficultyAll", true);
                }
				isTitle = false;
				isReward = false;
				break;
				
		}

		if ( _title != null ) {
			// isTitle drives the title, main OK button, scroll, reward background and reward label
			// together. The difficulty OK button gets the opposite value, so exactly one OK button
			// is visible when both are assigned.
			_title.gameObject.SetActive( isTitle );
		}

		if ( _button_ok != null ) {
			_button_ok.gameObject.SetActive( isTitle );
		}

		if ( _button_ok_difficulty != null ) {
			_button_ok_difficulty.gameObject.SetActive( !isTitle );
		}

		if ( _scroll_rect != null ) {
			_scroll_rect.gameObject.SetActive( isTitle );
		}

		if ( _reward_bg != null ) {
			_reward_bg.gameObject.SetActive( isTitle );
		}

		if ( _label_reward != null ) {
			_label_reward.gameObject.SetActive( isTitle );
		}

		if ( _content_image != null ) {
			_content_image.sprite = fcResourceManager.Load<Sprite>( fcUIUtil.GetContentsIconName( _content_type ), fcE_Preload_Type.None, true );
		}

		if ( _desc != null ) {
			_desc.text = fcSingleton<fcGameText>.Instance.GetText( description, true );
		}

		if ( _content_name != null ) {
			_content_name.text = fcSingleton<fcGameText>.Instance.GetText( contentsNameKey, true );
		}

		// Old slots are cleared before the reward coroutine adds new ones.
		_DestoryChild();

		if ( isReward ) {
			// 컨텐츠별 보상정보 읽어오기
			List<fcDataInfoReward> reward_list = _GetRewardList( _content_type );
			StartCoroutine( _PlayResult( reward_list ) );
		}

		fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.COMMON_POPUP_NOTIFY_1, true );
	}

	IEnumerator _PlayResult( List<fcDataInfoReward> reward_list )
	{
		// The grid check runs after the one-second wait, so a missing grid still costs that delay.
		yield return new WaitForSeconds( 1f );

		if ( _grid_layout == null ) {
			yield break;
		}

		RectTransform rtContentsSlot = _grid_layout.gameObject.GetComponent<RectTransform>();
		// Starts the scroll at its left end before slots are added.
		_scroll_rect.horizontalNormalizedPosition = 0f;

		_grid_layout.constraintCount = _contentSlot_Count;

		if ( _content_type != CONTENT_TYPE.Count ) 
		{
			// 한줄 더 보여주기
			if ( ( _grid_layout.transform.childCount + 1 ) > _grid_layout.constraintCount ) {
				_grid_layout.constraintCount = _grid_layout.transform.childCount + 1;
			}

			for ( int i = 0; i < reward_list.Count; ++i ) {

				GameObject goContentDragInfo = null;
				// Each reward gets a fresh slot instance parented to the grid.
				fcUIUtil.CreateUIInstanceObject( out goContentDragInfo, fcResourceManager.LoadPrefab( AssetName.Prefab.REWARD_COMMON_ITEM, fcE_Preload_Type.None, true ), _grid_layout.gameObject );

				fcUI_RewardCommonItem scContentDragInfo = fcUIUtil.CreateComponent<fcUI_RewardCommonItem>( goContentDragInfo );
				scContentDragInfo.AttachToolTip();

				scContentDragInfo.SetData_RewardData( reward_list[i] );

				// Scaling to the cell size and attaching the effect happen one frame after the
				// slot is created and filled.
				yield return null;

				fcUIUtil.SetLocalScale( goContentDragInfo.GetComponent<RectTransform>(), _grid_layout.cellSize );

				// 이펙트 보여주기
				fcEffectObject effectObj = fcSingleton<fcEffectManager>.Instance.CreateUIEffect( fcE_EFFECT_TYPE.UnlockContents, goContentDragInfo );
				effectObj.SetUIParticleSystemControl();
				effectObj.SetParticleScaleRate( 3f );

				// The layout inputs are recalculated so that preferredWidth includes the new slot.
				// The content width never falls below the scroll's default content width; for
				// example, a preferred width of 300 with a default of 600 gives 600.
				_grid_layout.CalculateLayoutInputHorizontal();
				_grid_layout.CalculateLayoutInputVertical();

				if ( (bool)_scroll_rect ) {
					rtContentsSlot.sizeDelta = new Vector2( Mathf.Max( _grid_layout.preferredWidth, _scroll_rect.defaultContentSize.x ), rtContentsSlot.sizeDelta.y );
				}
				else {
					rtContentsSlot.sizeDelta = new Vector2( _grid_layout.preferredWidth, rtContentsSlot.sizeDelta.y );
				}

				// Each slot waits for its scroll step to finish before the next one is created.
				yield return StartCoroutine( _NextContentsSlotDelay() );
			}

			// 강제 최신화
			LayoutRebuilder.MarkLayoutForRebuild( rtContentsSlot );
		}
	}

	IEnumerator _NextContentsSlotDelay()
	{
		// constraintCount is set only before the slot loop, so every slot takes the same branch.
		// Equal to the saved count: snap to the right end and wait 0.12 s. Greater: scroll
		// smoothly. No scroll, or a smaller count: just wait.
		if ( (bool)_scroll_rect && _grid_layout.constraintCount >= _contentSlot_Count ) {
			if ( _grid_layout.constraintCount == _contentSlot_Count ) {
				_scroll_rect.horizontalNormalizedPosition = 1f;
				yield return new WaitForSeconds( 0.12f );
			}
			else {
				if ( _scroll_rect.horizontalNormalizedPosition < 0f ) {
					_scroll_rect.horizontalNormalizedPosition = 0f;
				}

				// The speed is fixed at the start as three times the remaining distance per
				// second, so the glide takes about 1/3 s from any start. For example, starting at
				// 0.4 leaves 0.6 to cover at 1.8 per second.
				float remainDistance			= 1f - _scroll_rect.horizontalNormalizedPosition;							// 남은값
				float scrollPosition			= _scroll_rect.horizontalNormalizedPosition;	// 현재값
				while ( scrollPosition < 1f ) {
					scrollPosition = Mathf.Min( scrollPosition + Time.deltaTime * remainDistance * 3f, 1f );
					_scroll_rect.horizontalNormalizedPosition = scrollPosition;
					yield return null;
				}
				yield return new WaitForSeconds( 0.05f );
			}
		}
		// 스크롤이 없을경우 event 만으로 적당한 시간 maintain
		else {
			yield return new WaitForSeconds( 0.12f );
		}
	}

	List<fcDataInfoReward> _GetRewardList( CONTENT_TYPE content_type )
	{
		// Keyed by _rewardKey, so any reward already added is skipped, which removes duplicates.
		Dictionary<int, fcDataInfoReward> reward_dictionary = new Dictionary<int, fcDataInfoReward>();
		switch ( content_type ) {
			case CONTENT_TYPE.Outpost:
			{
				// reward_day7 is an out value overwritten by every call, so only the last call's
				// day-7 reward remains; it is added once after the loops.
				fcDataInfoReward reward_day7 = null;
				for ( int i = 0; i < (int)fcUI_OutpostRewardPopup.eDay.Count; ++i ) {
					for ( int j = 0; j < fcSingleton<fcDataManager>.Instance._lstOutpostRewardInfo.Count; ++j ) {
						List<fcDataInfoReward> reward;
						if ( fcUIUtil.GetContentsRewardOutPost( fcSingleton<fcDataManager>.Instance._lstOutpostRewardInfo[ j ], (fcUI_OutpostRewardPopup.eDay)i, out reward_day7, out reward ) ) {
							for ( int k = 0; k < reward.Count; ++k ) {
								if ( !reward_dictionary.ContainsKey( reward[ k ]._rewardKey ) ) {
									reward_dictionary.Add( reward[ k ]._rewardKey, reward[ k ] );
								}
							}
						}
					}
				}
				if ( reward_day7 != null ) {
					reward_dictionary.Add( reward_day7._rewardKey, reward_day7 );
				}
				break;
			}
			case CONTENT_TYPE.Arena:
			{
				// The list starts with an entry under key -1 that has only _rewardType set to
				// Carat, followed by the arena play reward group entries not already present.
				reward_dictionary.Add( -1, new fcDataInfoReward() {
					_rewardType = fcE_REWARD_TYPE.Carat
				} );

				List<fcDataInfoReward> lstReward = fcSingleton<fcDataManager>.Instance.GetRewardGroupData( fcSingleton<fcDataManager>.Instance._other_data._arenaPlayReward._rewardGroupKey );
				for ( int i = 0; i < lstReward.Count; ++i ) { 
					if ( !reward_dictionary.ContainsKey( lstReward[ i ]._rewardKey ) ) {
						reward_dictionary.Add( lstReward[ i ]._rewardKey, lstReward[ i ] );
					}
				}
				break;
			}
			case CONTENT_TYPE.WorldBoss:
			{
				// World boss shows only that Carat entry.
				reward_dictionary.Add( -1, new fcDataInfoReward() {
					_rewardType = fcE_REWARD_TYPE.Carat
				} );
				break;
			}
		}

		// Types without a case return an empty list.
		return new List<fcDataInfoReward>( reward_dictionary.Values );
	}

	void _DestoryChild()
	{
		if ( _grid_layout.transform.childCount == 0 ) {
			return;
		}

		// Children are collected first because detaching them changes childCount during the loop.
		// SetParent(null) removes them from the grid immediately, while Destroy only takes effect
		// later in the frame, so a new batch of slots starts from an empty grid.
		List<Transform> lstChild = new List<Transform>();
		for ( int i = 0; i < _grid_layout.transform.childCount; ++i ) {
			lstChild.Add( _grid_layout.transform.GetChild( i ) );
		}

		for ( int i = 0; i < lstChild.Count; ++i ) {
			lstChild[ i ].SetParent( null );
			Destroy( lstChild[ i ].gameObject );
		}
	}

	protected override void _CloseWindow()
	{
		base._CloseWindow();
		// Closing also clears the slots, so a reopened popup never shows the previous rewards.
		_DestoryChild();
	}
}
