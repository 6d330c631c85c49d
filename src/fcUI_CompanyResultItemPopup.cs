/*
 * Shows the popup for making one company product in one slot and sends the make request. `_OpenUI`
 * takes an `Info`, stores the company, slot and product, builds a new `CraftAbleInfo` and sets up
 * the amount slider. Each slider change goes through `CraftAbleInfo.CalValueChange` and then
 * `SetMatarialValues`, which recomputes the time, gold and material texts from
 * `p_craftable_amount`. `_OnConfirm` checks gold and then sends the company key, the slot index
 * and that same `CraftAbleInfo` to the network packet handler. Everything relies on the references
 * that `OnAwake` caches, and closing clears the material highlights and the player tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using UnityEngine.Events;


public class fcUI_CompanyResultItemPopup : fcUI_PopupBase
{
	/// <summary>
	/// Argument object for `_OpenUI`. `_slot_no` indexes the company's per-slot arrays `slotType`
	/// and `slotOpenRepuLv`.
	/// </summary>
	public class Info
	{
		public fcDataInfoCompany 		_company_data;
		public int 						_slot_no;
		public fcDataInfoCompanyProduct _company_product_data;
	}

	/// <summary>
	/// Sets both how many `MaterialItem_NN` children are searched and how many entries of the
	/// product's `sourceItemKey`, `sourceType` and `sourceItemNum` are read.
	/// </summary>
	private const int		gc_MaxMaterialItemCount	= 4;		// 재료 슬롯 수

	// 버튼 -----------------------------
	private fcUIButton		_confirmButton;					// 확인 버튼
	private fcUIButton		_CancelButton;					// 취소 버튼

	// 상태 -----------------------------
	private int				_slotIndex;						// 열 슬롯 인덱스
	private fcDataInfoCompany		_companyData		= null;			// 현재 회사 정보
	private fcDataInfoCompanyProduct _companyProductData= null;			// 현재 회사 정보
	/// <summary>
	/// An entry stays null when its child is missing, and then the matching `_materialDragInfos`
	/// entry is never created.
	/// </summary>
	private GameObject[]	_goMaterial 		= new GameObject[gc_MaxMaterialItemCount];		// 재료 데이터
	private fcUI_RewardCommonItem[] _materialDragInfos	= new fcUI_RewardCommonItem[gc_MaxMaterialItemCount];		// 재료 아이템 슬롯(드래그 가능)
	private fcUI_RewardCommonItem _lastMaterialDragInfo	= null;

	// 아이템 ---------------------------
	private Image			_itemIcon;						// 아이템 이미지(결과)
	private Image			_heroIconBg	   = null;			// 히어로 배경
	private Image			_heroIcon	   = null;			// 히어로 아이콘(결과)

	// 배달 내용 정보 --------------------
	private Image			_questionMark;					// 신비한 상자 이미지
	private Text			_itemName;						// 제작 아이템 이름
	private Text			_ItemDescription;				// 제작 아이템 설명
	private	Text			_timeText;						// 제작 시간
	private Text			_goldText;						// 제작 비용
	private Text			_ItemInfoAmount;				// 현재 보유량

	// 하단 슬라이드 --------------------
	private Slider			_amount_slider;					// 제작수량 조정 슬라이드
	private Text			_make_amount;					// 제작수량 텍스트

	/// <summary>
	/// Built anew on every open from the product data. It holds the chosen amount and the needed
	/// gold, and is passed as-is to the make request.
	/// </summary>
	private	CraftAbleInfo	_craftAble_check	= null;		//크래프트 셋팅 정보
	/// <summary>
	/// Amount text colour for a material the player holds enough of; red is used otherwise.
	/// </summary>
	Color			_defaultColor	= new Color( 1.0f, 0.89f, 0.5f );

	public override fcE_UI_Type p_ui_type
	{
		get { return fcE_UI_Type.Popup_Npc_Making_Result; }
	}


	// 초기화 ---------------------------
	protected override void OnAwake()
	{
		GameObject goButton		= null;
		
		//확인 버튼
		goButton			= fcUIUtil.FindChild(gameObject, "Btn_Confirm");
		_confirmButton		= goButton.GetComponent<fcUIButton>();
		_confirmButton.soundNamePressRelease = string.Empty;
		_confirmButton.onClick.AddListener( _OnConfirm );
		fcUIUtil.SetGameTextToChild( _confirmButton, "Text", "UX_Company_Button_Make" );

		//취소버튼
		goButton			= fcUIUtil.FindChild(gameObject, "Btn_Cancel");
		_CancelButton		= goButton.GetComponent<fcUIButton>();
		_CancelButton.onClick.AddListener( _CloseWindow );
		fcUIUtil.SetGameTextToChild(      _CancelButton, "Text", "UI_SYSTEM_Cancel" );

		// 아이템 이미지
		fcUIUtil.FindComponent<Image>( gameObject, "Icon", ref _itemIcon, false );
		fcUIUtil.FindComponent<Image>( gameObject, "HeroIconBG", ref _heroIconBg, false );
		fcUIUtil.FindComponent<Image>( gameObject, "HeroIcon", ref _heroIcon, false );

		{
			// 툴팁 연결
			var materialItemToolTip	 = fcUIUtil.FindChild(gameObject, "ToolTipLayer");
			// Offset applied to every material tooltip, placing it 130 units below its anchor on
			// `ToolTipLayer`.
			Vector3 toolTipPosAdjust = new Vector3( 0.0f, -130.0f, 0.0f );
			for( int i = 0; i < gc_MaxMaterialItemCount; ++i )
			{
				// (i+1).ToString("00") gives the child names MaterialItem_01 to MaterialItem_04.
				_goMaterial[i] = fcUIUtil.FindChild(gameObject, "MaterialItem_" + (i+1).ToString("00"));
				
				if( _goMaterial[i] )
				{
					GameObject goMatarialItem = null;
					fcUIUtil.CreateUIInstanceObject(out goMatarialItem, fcResourceManager.LoadPrefab(AssetName.Prefab.REWARD_COMMON_ITEM, fcE_Preload_Type.None), _goMaterial[i] );
					_materialDragInfos[i] = goMatarialItem.GetComponent<fcUI_RewardCommonItem>();
					_materialDragInfos[i].AttachToolTip();
					_materialDragInfos[i].SetPosTooltip( materialItemToolTip, toolTipPosAdjust );

					int idx = i;
					// Registers the slot index so that a press on this item calls
					// `_materialDragInfosCallBack` with its own slot number.
					_materialDragInfos[i]._MainBtnCallBack( _materialDragInfosCallBack, idx );


					//간단 정보보기
					_materialDragInfos[i].rectTransform.anchoredPosition3D = Vector3.zero;
					// Resets the instance to the slot's origin and scales it against the slot's
					// size.
					fcUIUtil.SetLocalScale( _materialDragInfos[i].rectTransform, _goMaterial[i].GetComponent<RectTransform>().sizeDelta );
				}
			}
		}

		// 아이템 경험치 행
		fcUIUtil.FindComponent<Text>( gameObject, "ItemName"  , ref _itemName, false );
		fcUIUtil.FindComponent<Text>( gameObject, "ItemDescText", ref _ItemDescription, false );
		fcUIUtil.FindComponent<Text>( gameObject, "TimeText"  , ref _timeText, false );
		fcUIUtil.FindComponent<Text>( gameObject, "GoldText"  , ref _goldText, false );
		fcUIUtil.FindComponent<Text>( gameObject, "CurrentAmount"  , ref _ItemInfoAmount, false );

		// 아이템 정보
		goButton  			= fcUIUtil.FindChild(gameObject, "ItemInfo");
		fcUIButton itemInfoButton	= goButton.GetComponent<fcUIButton>();	//이미지용 버튼
		itemInfoButton.onClick.AddListener( _OnItemClick );
		fcUIUtil.FindComponent<Image>( goButton, "QuestionMark"  , ref _questionMark, false );

		// 배달 재료 Text
		fcUIUtil.SetGameTextToChild(gameObject, "MaterialText", "UX_CompanyProduct_Source" );

		// 배경 버튼(창이 닫히는 기능)
		goButton				= fcUIUtil.FindChild(gameObject, "CoverImage");
		fcUIButton coverButton	= goButton.GetComponent<fcUIButton>();
		coverButton.onClick.AddListener( _CloseWindow );

		// 제작 수량 슬라이드
		GameObject goSlider			= fcUIUtil.FindChild(gameObject, "BottomSlider");
		fcUIUtil.FindComponent<Slider>( goSlider, "ItemAmount_Slider"  , ref _amount_slider, false );
		fcUIUtil.FindComponent<Text>( goSlider, "Text"  , ref _make_amount, false );
		fcUIUtil.SetGameTextToChild( goSlider, "ItemAmountDesc", "UX_CompanyProduct_ProductAmount" );	//제작수량

		// Keeps the slider on integers so every value maps to a whole craft amount.
		_amount_slider.wholeNumbers = true;
	}

	/// <summary>
	/// Marks only the item at `index` as active and every other visible item as inactive. Passing
	/// -1, as `_CloseWindow` does, clears them all; hidden items are skipped.
	/// </summary>
	void _materialDragInfosCallBack( int index )
	{
		for( int i = 0 ; i < gc_MaxMaterialItemCount ; ++ i )
		{
			if( _materialDragInfos[i].gameObject.activeInHierarchy == false )
				continue;
			_materialDragInfos[i].Notify_Active( i == index );
		}
	}

	// 바인드 -----------------------------
	protected override void _Inner_Bind()
	{
		base._Inner_Bind();
		// Each Bind here has a matching UnBind in `_Inner_UnBind`; keep both lists in step.
		this.Bind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Company_ResultItem_SelectMaterial, _OnHandle_SelectMaterialItem);
		this.Bind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Company_ResultItem_OpenMenuMaterial, _OnHandle_SelectMaterialItemMenu);

	}

	protected override void _Inner_UnBind()
	{
		base._Inner_UnBind();
		this.UnBind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Company_ResultItem_SelectMaterial, _OnHandle_SelectMaterialItem);
		this.UnBind<fcSyncSendInfo_Inventory_Click>(fcE_SyncSpecific.Company_ResultItem_OpenMenuMaterial, _OnHandle_SelectMaterialItemMenu);
	}

	// 배달 요청 버튼 콜백함수 -------------
	void _OnConfirm()
	{
		// Stops here when the player lacks `p_need_gold`, handing `CheckGold` the close callback
		// and the craft-fail sound.
		if( false == fcPaymentConfirm.CheckGold( _craftAble_check.p_need_gold, true, _CloseWindow ,fcSingleton<fcSoundManager>.Instance.GetFileName( fcE_SOUND_TYPE.CRAFT_MAKING_FAIL )) )
			return;

		// The request carries the `CraftAbleInfo` itself, so the amount last chosen on the slider
		// is what gets made.
		fcSingleton<fcNetManager>.Instance.m_packetHanlder_Company.MakeCompanyProductReq( _companyData._key, _slotIndex, _craftAble_check );
	}

	//
	void _OnvalueChangeSlider(float slider_value)
	{
		// Ignores changes that arrive before `_OpenUI` has stored the data.
		if( _companyProductData == null
			||	_companyData == null
			||	_craftAble_check == null)
		{
			return;
		}

		// 슬라이더 정보가 이상하게 잡혔을 때 최소 1개를 제작할 수 있도록 보강
		if( slider_value <= 0f )
		{
			_amount_slider.value	= 1f;
			return;
		}

		// `CalValueChange` takes the raw slider value; the display below reads the amount back
		// from `p_craftable_amount`.
		_craftAble_check.CalValueChange( slider_value );

		SetMatarialValues();
	}

	private void SetMatarialValues()
	{

		//계산에 필요한 데이터
		int construct_time = _companyProductData.costTime * _craftAble_check.p_craftable_amount;
		int construct_gold = _companyProductData.costGold * _craftAble_check.p_craftable_amount;

		//적용
		System.DateTime curDateTime = System.DateTime.Now;
		// The span is exactly `construct_time` seconds. For example, 3700 gives 0 days, 1 hour, 1
		// minute and 40 seconds for the time string.
		System.TimeSpan sendTimeLeft = (curDateTime.AddSeconds(construct_time) - curDateTime);

		// Slots of type `InstantlyExcute` show the immediate-completion text instead of a
		// duration.
		if(_companyData.slotType[_slotIndex] == CompanyCompleteType.InstantlyExcute)		//즉시 완료인 경우
		{
			_timeText.text = fcSingleton<fcGameText>.Instance.GetText("UX_Company_ImmediatelyComplete");
		}
		else					// 그외의 타입
		{
			_timeText.text = fcSingleton<fcGameText>.Instance.GetTimeString(fcSingleton<fcGameText>.Instance.GetText("UX_CompanyProduct_CoolTime"), sendTimeLeft.Days, sendTimeLeft.Hours, sendTimeLeft.Minutes, sendTimeLeft.Seconds, true);
		}

		//보유골드 이하이면.. 칼라 안바꾸기
		if(true == fcSingleton<fcPlayerInfo>.Instance.CostCheck(CostType.Gold, construct_gold) )
		{
			_goldText.text = fcUIUtil.ConvertNumberToString( construct_gold );
		}
		else //보유골드보다 비쌀 경우 !!
		{
			_goldText.text = string.Concat( fcUIUtil.SetColorText( Color.red, fcUIUtil.ConvertNumberToString( construct_gold ) ) );
		}

		//재료의 수량 표시
		for( int i = 0; i < gc_MaxMaterialItemCount; ++i )
		{
			// Uses Unity's object-to-bool test to skip slots whose item was never created.
			if( false == _materialDragInfos[i] )
			{
				continue;
			}

			// A source key of 0 means the slot has no material, so its item is hidden.
			fcUIUtil.SetActive( _materialDragInfos[i], (0 != _companyProductData.sourceItemKey[i]) );

			if( _companyProductData.sourceItemKey[i] != 0 )
			{
				uint remainAmount		= fcSingleton<fcPlayerInfo>.Instance.GetRewardTypeCount(_companyProductData.sourceType[i], _companyProductData.sourceItemKey[i]);
				// Need is the per-unit count times the amount. Needing 2 per unit for 3 units
				// gives 6; with 5 held, the text turns red.
				uint needAmount			= (uint)(_companyProductData.sourceItemNum[i] * _craftAble_check.p_craftable_amount);			

				//변경
				_materialDragInfos[i].SetData_ItemKey( fcE_REWARD_TYPE.Item_Key, _companyProductData.sourceItemKey[i], 1 );
				_materialDragInfos[i].SetAmountText( (int)remainAmount, (int)needAmount,  NumberConvertType.Small );
				_materialDragInfos[i].amountTextColor = ( needAmount <= remainAmount ) ? _defaultColor : Color.red;
			}
		}

		// `fcGameText` builds into a shared temp buffer: call SetText, then Replace, then read
		// `p_temp_text`, in that order.
		fcGameText.SetText( "UI_CraftItemAmount" );
		fcGameText.Replace( "{value}", fcUIUtil.ConvertNumberAsciiType( NumberConvertType.Small,  _craftAble_check.p_craftable_amount ) );
		_make_amount.text	= fcGameText.p_temp_text;
	}

	// 창 열기 함수
	protected override void _OpenUI( object param )
	{
		var info					= param as fcUI_CompanyResultItemPopup.Info;
		fcDataInfoCompany companyData		= info._company_data;
		int  			  slotNo			= info._slot_no;
		fcDataInfoCompanyProduct productData = info._company_product_data;

		gameObject.SetActive(true);
		// Brings the popup in front of its siblings.
		SetAsLastSibling(true);


		_lastMaterialDragInfo		= null;
		_slotIndex					= slotNo;
		_companyData				= companyData;
		_companyProductData			= productData;

		{
			// The listener is removed before min, max and value are set, so the setup does not
			// fire the handler. The handler is then called once by hand and the listener added
			// back, so reopening never stacks listeners.
			_amount_slider.onValueChanged.RemoveAllListeners();
			_craftAble_check			= null;
			_craftAble_check			= new CraftAbleInfo( _companyProductData );

			_amount_slider.minValue		= 0;
			// The slider range is 0 up to the maximum craftable amount, starting at the initial
			// amount.
			_amount_slider.maxValue		= _craftAble_check.p_craftable_amount_max;
			_amount_slider.value		= _craftAble_check.p_craftable_amount;
			
			_OnvalueChangeSlider( _craftAble_check.p_craftable_amount );
			 
			_amount_slider.onValueChanged.AddListener( _OnvalueChangeSlider );
		}

		//아이템
		if(productData.completeProductType == fcE_REWARD_TYPE.Hero_Key)
		{
			_heroIcon.sprite			= fcResourceManager.Load<Sprite>( productData.resicon,		fcE_Preload_Type.None );
			_heroIconBg.sprite			= fcResourceManager.Load<Sprite>( fcUIUtil.GetItemRarityCardBackgroundSpriteName( productData.rarity ), fcE_Preload_Type.None );
			_heroIcon.gameObject.SetActive(true);
			_heroIconBg.gameObject.SetActive( true);
			_itemIcon.gameObject.SetActive(false);
			_questionMark.gameObject.SetActive( true);
		}
		else
		{
			_itemIcon.sprite			= fcResourceManager.Load<Sprite>( productData.resicon,		fcE_Preload_Type.None );
			_heroIconBg.sprite			= fcResourceManager.Load<Sprite>( fcUIUtil.GetItemRarityCardBackgroundSpriteName( productData.rarity ), fcE_Preload_Type.None );
			_heroIcon.gameObject.SetActive(false);
			_heroIconBg.gameObject.SetActive( true );
			_itemIcon.gameObject.SetActive(true);
			_questionMark.gameObject.SetActive( false);
		}

		//배달 정보
		_itemName.text				= productData._name;
		_ItemDescription.text	    = productData.desc;
		
		//보유 수량//item
		if (productData.completeProductType == fcE_REWARD_TYPE.Item_Key)
		{
			var listReward					= fcSingleton<fcDataManager>.Instance.GetRewardGroupData( productData.completeProductKey );
			uint ownCount					= 0;

			if(listReward != null
				&& listReward.Count > 0
				&& listReward[0]._rewardType == fcE_REWARD_TYPE.Item_Key)
			{
				ItemInfo itemInfo			= fcSingleton<fcPlayerInfo>.Instance.GetItemInfoByItemKey( listReward[0]._rewardKey );

				if(itemInfo != null)
				{
					ownCount				= itemInfo._value;
					string currentAmount	= fcSingleton<fcGameText>.Instance.GetText("UI_TimeLeap_MyTimeLeapAmountDesc");
					string amountText		= fcSingleton<fcGameText>.Instance.GetText("UI_CraftItemAmount");
					amountText				= amountText.Replace( "{value}", fcUIUtil.ConvertNumberToString( ownCount ) );
					// Joins the current-amount label and the amount text with a space.
					_ItemInfoAmount.text	= currentAmount + " " + amountText;
				}
			}
			
			_ItemInfoAmount.gameObject.SetActive( ownCount != 0);
			
		}
		else
		{
			_ItemInfoAmount.gameObject.SetActive( false);
		}

		// The make button appears only when the player's level is at least the slot's opening
		// level.
		_confirmButton.gameObject.SetActive( (_companyData.slotOpenRepuLv[_slotIndex] <= fcPlayerInfo.Instance.playerBasicInfo.level) ? true : false );
	}

	void _OnItemClick()
	{
		if( _companyProductData.completeProductType != fcE_REWARD_TYPE.Hero_Key )
			return;
	}


	void _OnHandle_SelectMaterialItem( fcSyncSendInfo_Inventory_Click sendInfo )
	{
	}

	void _OnHandle_SelectMaterialItemMenu( fcSyncSendInfo_Inventory_Click sendInfo )
	{
	}

	protected override void _CloseWindow()
	{
		// Clears all material highlights before the base close, then closes the player tooltip.
		_materialDragInfosCallBack( -1 );
		base._CloseWindow();

		fcUI_PlayerTooltip.p_instance.CloseTooltip( true );
	}
}
