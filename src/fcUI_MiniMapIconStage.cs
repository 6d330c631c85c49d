/*
 * Minimap stage icon. Awake caches the number background's default size and wires both buttons,
 * with the stage-select sound, to RequestBattleStart. SetData casts the data to stage info and
 * refreshes every visual: the enabled state, the stage number and its widened background, and the
 * wave click effect. The refresh also checks whether this is the player's current uncleared stage,
 * which picks either the current-stage object or the normal image and loads the matching sprite.
 * RequestBattleStart broadcasts this component as a sync notification, but only when the stage is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_MiniMapIconStage : fcUI_MiniMapIconBase
{
	//--------------------------------------------------------------------------------------------------------
	// definition of member variable	
	[SerializeField]
	private GameObject							_goStageNumberBG;
	/// <summary>
	/// Found in Awake only when the background object is assigned; its original size becomes the
	/// minimum width.
	/// </summary>
	private RectTransform						_rtStageNumberBG;

	[SerializeField]
	private Text								_txtStageNumber;

	[SerializeField]
	private fcUIButton							_btnStageIcon;

	[SerializeField]
	private Image								_imgStageIcon;

	[SerializeField]
	private fcUIButton							_btnNowStageIcon;

	[SerializeField]
	private GameObject							_goNowStageIcon;

	[SerializeField]
	private GameObject							_effect_object;						// 이펙트 오브젝트

	private Vector2								_defaultStageNumberBGSize							= Vector2.zero;

	fcDataInfoStage								_dataInfoStage							= null;

	/// <summary>
	/// 클라이언트가 자동으로 맞춰주기 때문에, 사용하지 않지만, 경우에 따라 어긋나는 경우가 생길 수 있어서 변경방법이 생각나지 않을 때에만 사용한다.
	/// </summary>
	public float								_world_map_offset						= 0.0f;
	/// <summary>
	/// False until data has been set, so clicks before the first refresh are ignored.
	/// </summary>
	bool										_isEnableStage							= false;

	public fcDataInfoStage dataInfoStage { get { return _dataInfoStage; } }
	/// <summary>
	/// Falls back to 0 when no stage data is set.
	/// </summary>
	public int _RegionGroupKey { get { return _dataInfoStage == null ? 0 : _dataInfoStage._regionGroupKey; } }
	//--------------------------------------------------------------------------------------------------------
	// implementation of unity event function	
	override protected void _Awake()
	{
		if( _goStageNumberBG )
		{
			_rtStageNumberBG = _goStageNumberBG.GetComponent<RectTransform>();
			_defaultStageNumberBGSize = _rtStageNumberBG.sizeDelta;
		}
		if( _btnStageIcon )
		{
			_btnStageIcon.soundNamePressRelease = fcSingleton< fcSoundManager >.Instance.GetFileName( fcE_SOUND_TYPE.BATTLE_STAGESELECT_1 );
			_btnStageIcon.onClick.AddListener( RequestBattleStart );
		}
		if( _btnNowStageIcon )
		{
			_btnNowStageIcon.soundNamePressRelease = fcSingleton< fcSoundManager >.Instance.GetFileName( fcE_SOUND_TYPE.BATTLE_STAGESELECT_1 );
			_btnNowStageIcon.onClick.AddListener( RequestBattleStart );
		}
	}
	
	override protected void _SetData( fcDataInfoBase data )
	{
		// Data of another type becomes null, and the refresh then returns early, leaving the
		// previous visuals in place.
		_dataInfoStage = data as fcDataInfoStage;
		_UpdateRenderingInfo();
	}
	
	//--------------------------------------------------------------------------------------------------------
	// definition of public / protected function
	public void RequestBattleStart()
	{
		if( !_isEnableStage )
			return;

		// Sends this component as the payload, so the receiver can read dataInfoStage and
		// _RegionGroupKey.
		fcSyncSendInfoExtend.Notify(
			new fcSyncSendInfo_Basic( fcE_SyncSpecific.Battle_Mission_SelectStage )
			{ 
				_data_object = this
			} );
	}

	private void _UpdateRenderingInfo()
	{
		if( _dataInfoStage == null )
			return;

		_isEnableStage = _dataInfoStage.IsEnableStage();

		// 스테이지 아이콘의 경우 비활성화 상태라고 해도 보이도록 함.
		if( _txtStageNumber != null )
		{
			_txtStageNumber.gameObject.SetActive( _isEnableStage );
			// The sector index is zero-based, so sector 0 is shown as "1".
			_txtStageNumber.text = ( _dataInfoStage._sectorIndex + 1 ).ToString();
		}
		fcUIUtil.SetActive( _goStageNumberBG, _isEnableStage );
		if( _goStageNumberBG && _isEnableStage && _txtStageNumber )
		{
			Vector2 _sizeDelta = _defaultStageNumberBGSize;
			// Width is the larger of the default and the text width plus 20. With a default of 60,
			// text 55 wide gives 75, and text 30 wide keeps 60.
			_sizeDelta.x = Mathf.Max( _defaultStageNumberBGSize.x, _txtStageNumber.preferredWidth + 20.0f );
			_rtStageNumberBG.sizeDelta = _sizeDelta;
		}

		if( _btnStageIcon != null )
		{
			// The wave click effect follows the enabled state, so disabled stages do not animate
			// on click.
			fcUI_ClickAction_Wave w = _btnStageIcon.GetComponent<fcUI_ClickAction_Wave>();
			if( w != null )
				w.enabled = _isEnableStage;
		}


		// 스테이지 상태에 따라 아이콘을 다르게 표시함.
		bool bCurStage = false;
		if( _dataInfoStage._stageType == StageType.Normal )
		{
			// Only Normal stages can be current. The record for the stage's continent group must
			// be uncleared and match its difficulty, region and sector.
			var _stage_record	= fcSingleton<fcPlayerInfo>.Instance.GetStageRecord( _dataInfoStage._continentGroupKey );
			if( _stage_record._is_clear == false &&
				_stage_record._difficulty == _dataInfoStage._difficulty &&
				_stage_record._region == _dataInfoStage._regionGroupKey && _stage_record._stage == dataInfoStage._sectorIndex )
			{
				bCurStage = true;
			}
		}

		// Exactly one of the current-stage object and the normal image is visible.
		fcUIUtil.SetActive( _goNowStageIcon, bCurStage );
		fcUIUtil.SetActive( _imgStageIcon, !bCurStage );

		fcUIUtil.SetActive( _effect_object, _isEnableStage );

		if( bCurStage )
		{
			// The sprite goes on the Image found on the current-stage object.
			Image imgCurStageIcon = _goNowStageIcon.GetComponent<Image>();
			if( imgCurStageIcon != null )
			{
				string iconName = fcUIUtil.GetStageIconSpriteName( _dataInfoStage, bCurStage );
				if( string.IsNullOrEmpty( iconName ) == false )
				{
					imgCurStageIcon.sprite = fcResourceManager.Load< Sprite >( iconName, fcE_Preload_Type.None ); 
				}
			}
		}
		else if( _imgStageIcon != null )
		{
			// An empty or null name keeps whatever sprite the image already has.
			string iconName = fcUIUtil.GetStageIconSpriteName( _dataInfoStage, bCurStage );
			if( string.IsNullOrEmpty( iconName ) == false )
			{
				_imgStageIcon.sprite = fcResourceManager.Load< Sprite >( iconName, fcE_Preload_Type.None ); 
			}
		}
	}
}
