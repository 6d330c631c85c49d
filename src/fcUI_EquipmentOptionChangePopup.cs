/*
 * Runs the equipment option-change popup. It shows an item's option slots, sends a paid reroll
 * request, animates the rolled result, and lets the player keep or discard it. _OpenUI loads the
 * item by serial number, fills each slot through the nested OptionInfo helper, and sets the gold
 * cost from a rarity and grade table. The roll result arrives through _BindFunction, which starts
 * _cinematic; _cinematic runs one _GridLooping reel per rolled slot and then shows the confirm and
 * cancel buttons. _changeStatResultGet records that a result is waiting for that choice, and
 * closing the window while one waits declines it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class fcUI_EquipmentOptionChangePopup : fcUI_PopupBase
{
	/// <summary>
	/// One root object per option slot. OnAwake reads indices 0 to 2 directly, so the array needs
	/// at least three entries.
	/// </summary>
	[SerializeField]
	private GameObject[] _arrOptionSlots = new GameObject[(int)EquipmentOptionSlot.Max];

	[SerializeField]
	private fcUIButton _cover_close;
	[SerializeField]
	private fcUIButton _X_close;

	[SerializeField]
	private Text _itemName;
	[SerializeField]
	private GameObject _itemPos;

	/// <summary>
	/// Lock overlays for the second and third slots; the first slot gets none in OnAwake.
	/// </summary>
	[SerializeField]
	private GameObject _lockSlot2;
	[SerializeField]
	private GameObject _lockSlot3;

	[SerializeField]
	private fcUIButton _changeStatBtn;
	/// <summary>
	/// Found by child name in OnAwake instead of being serialized.
	/// </summary>
	private Text _changeStatBtn_GoldAmount;
	private Text _changeStatBtn_Text;
	 

	[SerializeField]
	private fcUIButton _result_confirm;
	private Text _result_confrim_Text;
	[SerializeField]
	private fcUIButton _result_cancel;
	private Text _result_cancel_Text;

	public enum fcE_Sub_Type 
	{
		ChangeReq_Result,
		Change_Confirm,
	}
	#region Variables

	/// <summary>
	/// Seconds to wait after the last slot is revealed before reveal effects are destroyed and the
	/// result buttons appear.
	/// </summary>
	[SerializeField]
	private float		_showAfterDelay						= 1f;
	/// <summary>
	/// Pause between revealing consecutive slots.
	/// </summary>
	[SerializeField]
	private float		_showEffectGap						= 0.2f;
	/// <summary>
	/// Passed to _GridLooping as the time the reel takes to slow to a stop.
	/// </summary>
	[SerializeField]
	private float		_showLoopIconTime					= 3f;
	/// <summary>
	/// Stagger between starting consecutive slot reels.
	/// </summary>
	[SerializeField]
	private float		_showLoopIconGap					= 0.15f;

	/// <summary>
	/// Per-slot helpers, built in OnAwake in the same order as _arrOptionSlots.
	/// </summary>
	private OptionInfo[] _arrOptioninfo						= new OptionInfo[(int)EquipmentOptionSlot.Max];

	private fcUI_EquipmentItem _itemUI;

	private EquipmentInfo	_equipmentInfo					= null;

	/// <summary>
	/// Set when a roll result arrives and cleared on confirm or close; _CloseWindow uses it to
	/// decline a result nobody answered.
	/// </summary>
	private bool			_changeStatResultGet			= false;

	/// <summary>
	/// Captured in OnAwake and restored when the cost is affordable; otherwise the gold text is
	/// red.
	/// </summary>
	private Color 			_goldAmount_defaultColor		= new Color();

	/// <summary>
	/// Holds -1 until _SetCost finds a matching cost row.
	/// </summary>
	private int				_cost							= -1;
	#endregion

	#region Framework  

	public override fcE_UI_Type p_ui_type {
		get{
			return fcE_UI_Type.Popup_Hero_InvenEquipment_OptionChange;
		}
	}

	#endregion

	/// <summary>
	/// Scrolls a grid of stat icons upward like a slot reel, slowing down over showTime. It then
	/// moves on to a fixed resting offset, where the icon for resultStatType has been placed in
	/// advance.
	/// </summary>
	IEnumerator _GridLooping( UnityEngine.UI.GridLayoutGroup grid , EquipmentStatType resultStatType , float showTime)
	{
		RectTransform gridRectTransform = grid.gameObject.GetComponent<RectTransform>();
		Vector3 Startpos = gridRectTransform.anchoredPosition3D;
		Startpos.y = 0f;
		gridRectTransform.anchoredPosition3D = Startpos;

		float tick = 0f;
		// Wrap length, the distance from the first child to the last one; the reel jumps back to 0
		// when it reaches it.
		float limitPosY = (grid.transform.childCount -1)*(grid.cellSize.y + grid.spacing.y);
		bool slow = true;
		// Scroll speed of ten cell steps per second. The int cast truncates the step before the
		// multiplication.
		int timevalue = (int)(grid.cellSize.y + grid.spacing.y) * 10;
		float SlowTime = showTime;
		float SlowTick = SlowTime;

		// While slowing, speed falls linearly from timevalue to zero, so the distance covered is
		// timevalue*SlowTime/2. Example: step 100, showTime 3 and 13 children give timevalue 1000,
		// distance 1500, limitPosY 1200, so resultPosSet is 300 and index is 3.
		float resultPosSet = (timevalue * SlowTime /2f) % limitPosY;
		// Child whose slot the resting offset falls into; its sprite becomes the result icon so
		// the reel stops showing it.
		int index = ((int)resultPosSet) / ((int)(grid.cellSize.y + grid.spacing.y)) ;
		if(index > (grid.transform.childCount-1) &&  index <0)
		{
			yield break;
		}

		Sprite resulticon = null;
		// With no icon for the result type, that child keeps the random sprite from GridIconReset.
		if(fcUIUtil.GetEquipment_StatType_Icon(resultStatType, out resulticon))
		{
			UnityEngine.Transform child = grid.transform.GetChild(index);
			Image childImg = child.gameObject.GetComponent<Image>();
			childImg.sprite = resulticon;
		}

		while(true)
		{
			float delta = Time.deltaTime;
			Vector3 pos = gridRectTransform.anchoredPosition3D;
			if(!slow)
			{
				pos.y += delta * timevalue;
			}
			else
			{
				SlowTick-=delta;
				if(SlowTick > 0f)
				{
					// Scales the speed by the remaining fraction of the slowdown time, so it
					// reaches zero exactly as SlowTick does.
					pos.y += delta * timevalue *(SlowTick / SlowTime);
				}
			}
			// Wraps the reel back to the top once it passes the last child.
			if(pos.y >= limitPosY)
			{
				pos.y = 0f;
			}
			gridRectTransform.anchoredPosition3D = pos;

			// Once the slowdown is over, moves up by 50 times the last frame time per frame until
			// it reaches resultPosSet. If the reel is already at or past that offset, it snaps
			// there on the first step.
			if(SlowTick < 0f)
			{
				while(true)
				{
					Vector3 resultpos = gridRectTransform.anchoredPosition3D;
					resultpos.y += delta * 50f;
					if(resultpos.y >= resultPosSet)
					{
						 
						resultpos.y = resultPosSet;
						gridRectTransform.anchoredPosition3D = resultpos;
						break;
					}
					gridRectTransform.anchoredPosition3D = resultpos;
					yield return null;
				}
				break;
			}
			 
			

			yield return null;
			tick+=delta;
			// Fallback exit: leaves the loop once showTime plus five seconds have passed, even if
			// the settle step never ran.
			if(tick > SlowTime + 5f)
			{
				break;
			}
		}


	}

	protected override void _Inner_Bind()
	{
		base._Inner_Bind();

		// Listens for the Equipment_OptionChange sync notice; _Inner_UnBind removes the same
		// handler.
		Bind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Equipment_OptionChange ,		_OnNotifyOptionChange );
	}

	protected override void _Inner_UnBind()
	{
		base._Inner_UnBind();

		UnBind<fcSyncSendInfo_Basic>( fcE_SyncSpecific.Equipment_OptionChange ,		_OnNotifyOptionChange );
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_cover_close.onClick.AddListener( _CloseWindow );
		_X_close.onClick.AddListener( _CloseWindow );

		_arrOptioninfo[0] = new OptionInfo( _arrOptionSlots[0] , null );
		_arrOptioninfo[1] = new OptionInfo( _arrOptionSlots[1] , _lockSlot2 );
		_arrOptioninfo[2] = new OptionInfo( _arrOptionSlots[2] , _lockSlot3 );
		 

		// Instantiated once per popup and reused every time the popup opens.
		GameObject itemUI = fcResourceManager.LoadPrefabAndInstantiate( AssetName.Prefab.EQUIPMENT_ITEM );
		  _itemUI = itemUI.GetComponent<fcUI_EquipmentItem>();

		fcUIButton btn = itemUI.GetComponent<fcUIButton>();
		if(btn != null)
		{
			// Disabling the button component keeps the displayed item from reacting to clicks.
			btn.enabled = false;
		}
		
		itemUI.transform.SetParent( _itemPos.transform );
		itemUI.transform.localScale = Vector3.one;
		itemUI.transform.localPosition = Vector3.zero;





		// Each action button is optional; its label and gold text are found by child name.
		if( _changeStatBtn != null)
		{
			_changeStatBtn_GoldAmount = fcUIUtil.FindComponent<Text>( _changeStatBtn.gameObject , "GoldAmount" );
			_changeStatBtn_Text = fcUIUtil.FindComponent<Text>( _changeStatBtn.gameObject , "Text" );
			_changeStatBtn_Text.text = fcSingleton<fcGameText>.Instance.GetText("UI_OptionChange_Change" , true);
			_changeStatBtn.onClick.AddListener( ()=>{ SendChangeAddStatReq();});
			_goldAmount_defaultColor = _changeStatBtn_GoldAmount.color;
		}
		
		if( _result_confirm != null)
		{
			_result_confrim_Text = fcUIUtil.FindComponent<Text>( _result_confirm.gameObject , "Text" );
			_result_confrim_Text.text = fcSingleton<fcGameText>.Instance.GetText("UI_OptionChange_Confirm" , true);
			_result_confirm.onClick.AddListener( ()=>{ SendChangeWantReq();});
		}
		
		if( _result_cancel != null)
		{
			_result_cancel_Text = fcUIUtil.FindComponent<Text>( _result_cancel.gameObject , "Text" );
			_result_cancel_Text.text = fcSingleton<fcGameText>.Instance.GetText("UI_OptionChange_Cancel" , true);
			_result_cancel.onClick.AddListener( ()=>{ SendChangeWantNoReq();});
		}
	}

	protected override void OnStart()
	{
		base.OnStart();
	}


	/// <summary>
	/// On shows the reroll button; off shows the confirm and cancel pair used while a result waits
	/// for a choice.
	/// </summary>
	void _ButtonObjOnOff( bool On )
	{
		_result_confirm.gameObject.SetActive( !On );
		_result_cancel.gameObject.SetActive( !On );
		_changeStatBtn.gameObject.SetActive( On );
	}

	protected override void _OpenUI(object param = null)
	{
		// The base call always receives null. param itself must be a boxed ulong serial number.
		base._OpenUI( null );
		_changeStatResultGet = false;
		_ButtonObjOnOff( true );

		_equipmentInfo = fcSingleton<fcPlayerInfo>.Instance.GetEquipmentInfo( (ulong) param );
		// An unknown serial number closes the window at once.
		if( _equipmentInfo == null)
		{
			_CloseWindow();
			return;
		}

		fcDataInfoEquipment equipdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentInfo.key , fcE_DATAINFO_TYPE.Equipment);
		_itemName.text = equipdata._name;
		 
		_itemUI.SetData_Equipment( _equipmentInfo, false );
		_itemUI.SetEffect();
		// Slots whose stat value is zero are closed, which shows their lock and hides their stats.
		for(int i =0 ; i<(int)EquipmentOptionSlot.Max ; i++)
		{
			if(_equipmentInfo._addstat_info[i].value != 0)
			{
				_arrOptioninfo[i].SetData( _equipmentInfo , i);
			}
			else
			{
				_arrOptioninfo[i].Close();
			}
		}
		_SetCost();
	}

	/// <summary>
	/// Picks the cost row for the item's rarity with the highest grade not above the item's grade.
	/// Example: rows with grades 1, 5 and 10 and an item of grade 7 sort to 10, 5, 1, and the first
	/// match is 5. If no row qualifies, the window closes.
	/// </summary>
	void _SetCost()
	{
		fcDataInfoEquipment equipdata = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoEquipment>(_equipmentInfo.key , fcE_DATAINFO_TYPE.Equipment);

		List<fcEquipment_StatChangeInfo> tempinfo = fcSingleton<fcDataManager>.Instance._other_data.p_EquipStatChangeInfo.FindAll((x)=>{ return  x._rarity == equipdata._itemRarity;});
		tempinfo.Sort ((fcEquipment_StatChangeInfo x , fcEquipment_StatChangeInfo y)=>{if(x._grage > y._grage){ return -1;} else {return 1;}});
		fcEquipment_StatChangeInfo result =  tempinfo.Find((x)=>{ return x._grage <= _equipmentInfo.grade;});
		if(result == null)
		{
			_CloseWindow();
			return;
		}
		_cost = result._cost;
		_changeStatBtn_GoldAmount.color = fcPaymentConfirm.CheckGold( _cost , false ) ? _goldAmount_defaultColor : Color.red;
		_changeStatBtn_GoldAmount.text = fcUIUtil.ConvertNumberToString( _cost );
	}

	/// <summary>
	/// Re-reads the stored item's options into each slot. A slot's icon changes only when its
	/// status item reports a change.
	/// </summary>
	void _OnNotifyOptionChange(fcSyncSendInfo_Basic sendinfo)
	{
		for(int i =0 ; i<(int)EquipmentOptionSlot.Max ; i++)
		{
			if(_equipmentInfo._addstat_info[i].value != 0)
			{
				_arrOptioninfo[i].SetDataChange(_equipmentInfo,i);
			}
			else
			{
				_arrOptioninfo[i].Close();
			}
		}
	}

	protected override void _CloseWindow()
	{
		// A result still waiting for an answer is declined with false before the window closes.
		if( _changeStatResultGet == true)
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.ChangeAddStatEquipmentReq( _equipmentInfo.serial_no , false );
		}
		// Also releases the UI block that _cinematic sets.
		fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();
		_changeStatResultGet = false;
		_ButtonObjOnOff( true );
		base._CloseWindow();
	}

	void SendChangeAddStatReq()
	{
		// The request is sent only when CheckGold with true passes, and it carries the cost as
		// uint.
		if( fcPaymentConfirm.CheckGold( _cost , true ))
		{
			fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.SetChangeAddStatEquipmentReq( _equipmentInfo.serial_no , (uint) _cost );
		}
	}

	void SendChangeWantReq()
	{
		// Keeps the rolled options.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.ChangeAddStatEquipmentReq( _equipmentInfo.serial_no , true );
	}

	void SendChangeWantNoReq()
	{
		// Discards the rolled options.
		fcSingleton<fcNetManager>.Instance.m_packetHandler_Equipment.ChangeAddStatEquipmentReq( _equipmentInfo.serial_no , false );
	}


	protected override void _BindFunction(fcUIMessage_Basic ui_info)
	{
		switch ((fcUI_EquipmentOptionChangePopup.fcE_Sub_Type)ui_info._sub_type) 
		{
		case fcUI_EquipmentOptionChangePopup.fcE_Sub_Type.ChangeReq_Result:
			// Messages whose payload is not EquipmentChangeAddStatInfo are ignored.
			EquipmentChangeAddStatInfo result = ui_info._data_object as EquipmentChangeAddStatInfo;
			if( result == null )
				return;
			_changeStatResultGet = true;

			// Recomputes the cost after each roll.
			_SetCost();

			fcSingleton<fcSoundManager>.Instance.PlaySound( fcE_SOUND_TYPE.EQUIPMENT_OPTION_CHANGE, true );

			StartCoroutine( _cinematic( result ) );
			break;

		case fcUI_EquipmentOptionChangePopup.fcE_Sub_Type.Change_Confirm:

			// Refresh redraws from the EquipmentInfo and index stored by SetData, so each
			// refreshed slot must have gone through SetData before.
			for(int i =0 ; i<(int)EquipmentOptionSlot.Max ; i++)
			{
				if(_equipmentInfo._addstat_info[i].value != 0)
				{
					_arrOptioninfo[i].Refresh();
				}
				else
				{
					_arrOptioninfo[i].Close();
				}
			}
			_changeStatResultGet = false;
			_ButtonObjOnOff( true );
			break;
		}
	}

	/// <summary>
	/// Blocks UI input and hides all buttons, then starts a staggered reel for each rolled slot.
	/// Slots are revealed in order with their effects, and finally input unblocks and the confirm
	/// and cancel buttons appear.
	/// </summary>
	IEnumerator _cinematic( EquipmentChangeAddStatInfo result )
	{
		fcSingleton<fcUIManager>.Instance.UiBlock.SetBlock( 0f );
		_result_confirm.gameObject.SetActive( false );
		_result_cancel.gameObject.SetActive( false );
		_changeStatBtn.gameObject.SetActive( false );
		yield return null;

		List<fcEffectObject> tempLoopEffect = new List<fcEffectObject>();
		List<Coroutine> tempLoopCo = new List<Coroutine>();
		for ( int i = 0; i < (int)EquipmentOptionSlot.Max; i++)
		{
			if( result._addStatInfo[i].value != 0)
			{
				// A looping effect covers the slot while its real icon is hidden and the reel
				// spins.
				tempLoopEffect.Add( fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.EquipmentStat_Change_Loop , _arrOptioninfo[i]._optionIcon.gameObject) );
				_arrOptioninfo[i]._optionIcon.enabled = false;
				_arrOptioninfo[i].GridIconReset();
				tempLoopCo.Add( StartCoroutine( _GridLooping( _arrOptioninfo[i]._showGrid , (EquipmentStatType)result._addStatInfo[i].type , _showLoopIconTime)) );
				yield return new WaitForSeconds( _showLoopIconGap );
			}
			else
			{
				_arrOptioninfo[i].Close();
			}
		}
		List<fcEffectObject> tempEffect = new List<fcEffectObject>();
		for ( int i = 0; i < (int)EquipmentOptionSlot.Max; i++)
		{
			if( result._addStatInfo[i].value != 0 )
			{
				// Waits for the reel coroutine at tempLoopCo[i] before revealing the slot.
				yield return tempLoopCo[i];
				// Loop effects are destroyed oldest first, one per revealed slot.
				if(tempLoopEffect.Count > 0)
				{
					fcEffectObject loopTemp = tempLoopEffect[0];
					tempLoopEffect.Remove(loopTemp );
					Destroy(loopTemp.gameObject);
				}
				_arrOptioninfo[i]._optionIcon.enabled = true;
				tempEffect.Add( fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.EquipmentStat_Change_1 , _arrOptioninfo[i]._optionIcon.gameObject) );
				tempEffect.Add( fcSingleton<fcEffectManager>.Instance.CreateUIEffect(fcE_EFFECT_TYPE.EquipmentStat_Change_2 , _arrOptioninfo[i]._optionNum_bg2.gameObject) );
				_arrOptioninfo[i].SetDataChange( result._addStatInfo[i]);
				yield return new WaitForSeconds( _showEffectGap );
			}
		}
		// Reveal effects stay for _showAfterDelay seconds before they are destroyed.
		yield return new WaitForSeconds( _showAfterDelay );
		foreach(fcEffectObject ob in tempEffect)
		{
			if(ob != null)
			{
				Destroy( ob.gameObject);
			}
		}
		tempEffect.Clear();
		fcSingleton<fcUIManager>.Instance.UiBlock.ReleaseBlock();
		_ButtonObjOnOff( false );
	}




	/// <summary>
	/// Wraps one option slot: its icon, its reel grid, an optional lock overlay, and an
	/// instantiated status item that shows the stat.
	/// </summary>
	internal class OptionInfo
	{
		private GameObject _obj;

		private GameObject _lockObject;

		internal Image _optionIcon;
		internal Image _optionNum_bg2;
		internal GridLayoutGroup _showGrid;
		internal GameObject _gridItem;
		private fcUI_ItemOptionStatusItem _innerStatus;

		private int _index;
		private EquipmentInfo _equipmentinfo;
		public OptionInfo(GameObject obj , GameObject lockObject)
		{
			this._obj =obj;
			this._lockObject = lockObject;

			// Children are found by name: StatusIcon, OptionNumberBG2, Grid and OptionPosition.
			this._optionIcon = fcUIUtil.FindComponent<Image>( _obj , "StatusIcon");
			_optionNum_bg2 = fcUIUtil.FindComponent<Image>( _obj , "OptionNumberBG2");

			_showGrid = fcUIUtil.FindComponent<GridLayoutGroup>( _obj , "Grid");
			if(_showGrid)
			{
				// The slot's own status icon serves as the template for the reel cells.
				_gridItem = _optionIcon.gameObject; 
			}

			GameObject inner = fcResourceManager.LoadPrefabAndInstantiate( "UX_ItemOptionStatusItem" );
			inner.transform.SetParent( fcUIUtil.FindChild( _obj , "OptionPosition").transform);
			RectTransform rt = inner.GetComponent<RectTransform>();
			rt.anchoredPosition = Vector3.zero;
			inner.transform.localScale = Vector3.one;
			_innerStatus = inner.GetComponent<fcUI_ItemOptionStatusItem>();

			if( _showGrid )
			{
				// Adds one reel cell for each stat type from Attack up to Count that has an icon.
				for(EquipmentStatType i = EquipmentStatType.Attack;i < EquipmentStatType.Count; i++)
				{
					Sprite spr;
					if(fcUIUtil.GetEquipment_StatType_Icon( i , out spr)  )
					{
						GameObject item = GameObject.Instantiate( _gridItem);
						UnityEngine.UI.Image img = item.GetComponent<UnityEngine.UI.Image>();
						img.sprite = spr;
						item.transform.SetParent( _showGrid.transform);

					}
				}
			}
		}

		/// <summary>
		/// Gives the first Count grid children random stat icons, so the grid needs at least Count
		/// children. A drawn type with no icon leaves that child unchanged.
		/// </summary>
		public void GridIconReset()
		{
			for(int i =0 ; i< (int)EquipmentStatType.Count ; i++)
			{
				int random = fcUIUtil.p_Random.Next( 0 , (int)EquipmentStatType.Count);
				Sprite spr;
				if(fcUIUtil.GetEquipment_StatType_Icon( (EquipmentStatType)random , out spr)  )
				{
					UnityEngine.Transform child = _showGrid.transform.GetChild(i);
					UnityEngine.UI.Image childImg = child.gameObject.GetComponent<UnityEngine.UI.Image>();
					childImg.sprite = spr;
				}
			}
		}


		public void SetData( EquipmentInfo info , int index)
		{
			// Stores the item and slot index so Refresh can redraw later without them.
			_index = index;
			_equipmentinfo = info;
			_SetData();
		}
		public void Refresh()
		{
			_SetData();
		}
		void _SetData()
		{

			// Unlocks the slot, shows the stat's icon or hides the icon when none exists, and
			// shows the stat values.
			if(_lockObject != null)
			{
				_lockObject.SetActive( false );
			}

			Sprite resultSprite;
			if(fcUIUtil.GetEquipment_StatType_Icon( (EquipmentStatType) _equipmentinfo._addstat_info[_index].type , out resultSprite) )
			{
				_optionIcon.sprite = resultSprite;
				_optionIcon.gameObject.SetActive( true);
			}
			else
			{
				_optionIcon.gameObject.SetActive( false );
			}

			_innerStatus.gameObject.SetActive( true);
			_innerStatus.SetData( _equipmentinfo._addstat_info[_index] );
		}



		public void SetDataChange( EquipmentInfo info , int index)
		{
			SetDataChange( info._addstat_info[index]);
		}

		public void SetDataChange( EquipmentStatInfo statinfo)
		{
			// The icon is updated only when SetChangeData on the status item returns true.
			if(_innerStatus.SetChangeData( statinfo ))
			{
				Sprite resultSprite;
				if(fcUIUtil.GetEquipment_StatType_Icon( (EquipmentStatType) statinfo.type , out resultSprite) )
				{
					_optionIcon.sprite = resultSprite;
					_optionIcon.gameObject.SetActive( true);
				}
				else
				{
					_optionIcon.gameObject.SetActive( false );
				}
			}
		}

		/// <summary>
		/// Shows the lock overlay, which the first slot lacks, and hides the stat display; the icon
		/// is left as it was.
		/// </summary>
		public void Close()
		{
			if(_lockObject != null)
			{
				_lockObject.SetActive( true );
			}
			_innerStatus.gameObject.SetActive( false);
		}
	}
}
