/*
 * A minimap anchor identified by position type, region and stage that owns at most one icon
 * instance in _icon_ui. UpdateMinimapUI creates, reuses, hides or destroys that icon to match the
 * position type and the data passed in. Normal and Adventure anchors always hold a stage icon,
 * while RegionBoss shows it or hides it depending on whether data exists. MinimapEvent chooses an
 * effect icon or a speech-box icon from the event's appear-condition type, replacing the icon when
 * that type changes and destroying it when there is no event data.
 */
using UnityEngine;

public class fcUI_MiniMapPosition : MonoBehaviour 
{
	//--------------------------------------------------------------------------------------------------------
	[SerializeField]
	private fcE_MiniMap_Position_Type	_mini_map_position_type;

	[SerializeField]
	private int					_region;

	[SerializeField]
	private int					_stage;

	/// <summary>
	/// Created lazily by UpdateMinimapUI and parented under this anchor.
	/// </summary>
	private fcUI_MiniMapIconBase	_icon_ui;


	//--------------------------------------------------------------------------------------------------------
	#region [Property]	
	public fcE_MiniMap_Position_Type p_mini_map_position_type
	{
		get { return _mini_map_position_type; }
	}

	public int p_region
	{
		get { return _region; }
	}

	public int p_stage
	{
		get { return _stage; }
	}

	public fcUI_MiniMapIconBase p_icon_ui
	{
		get { return _icon_ui; }
	}
	#endregion // Property
	//--------------------------------------------------------------------------------------------------------


	//--------------------------------------------------------------------------------------------------------
	#region [MonoBehaviour Callback]
	void Awake()
	{
	}
	#endregion // MonoBehaviour Callback 


	//--------------------------------------------------------------------------------------------------------
	public void SetMiniMapPositionInfo( fcE_MiniMap_Position_Type position_type, int region, int stage )
	{
		// Updates only the identifying fields; an existing icon is neither renamed nor rebuilt.
		_mini_map_position_type = position_type;
		_region = region;
		_stage = stage;
	}


	//--------------------------------------------------------------------------------------------------------
	private T GetMinimapStage<T>( ref bool isNew ) where T : fcUI_MiniMapIconBase
	{
		var position_object = _icon_ui as T;
		isNew = ( position_object == null );
		return position_object;
	}


	//--------------------------------------------------------------------------------------------------------
	public bool UpdateMinimapUI( fcDataInfoBase data )
	{
		// Returned as set by the last GetMinimapStage call. Paths that never call it return false,
		// such as hiding a boss icon or removing an event icon.
		bool isNew = false;
		switch ( _mini_map_position_type )
		{
		// 수정시 fcE_MiniMap_Position_Type.RegionBoss도 확인 할것
		case fcE_MiniMap_Position_Type.Normal:
		case fcE_MiniMap_Position_Type.Adventure:
			var stageIcon = GetMinimapStage<fcUI_MiniMapIconStage>( ref isNew );
			if ( null == _icon_ui )
			{
				// Adventure uses its own prefab. The instance is named after the prefab, region
				// and stage, for example UX_StageIcon_2_5.
				GameObject prefab = fcResourceManager.LoadPrefab( _mini_map_position_type == fcE_MiniMap_Position_Type.Adventure ? "UX_AdventureIcon" : "UX_StageIcon", fcE_Preload_Type.None );
				GameObject instance_go = GameObject.Instantiate( prefab );
				instance_go.name = string.Format( "{0}_{1}_{2}", prefab.name, _region, _stage );
				stageIcon = instance_go.GetComponent<fcUI_MiniMapIconStage>();
				if ( null == stageIcon )
				{
					// Adds the component when the prefab lacks it, so SetData always has a target.
					stageIcon = instance_go.AddComponent<fcUI_MiniMapIconStage>();
				}
				_icon_ui = stageIcon;
				fcUIUtil.ChangeParent( instance_go, this.gameObject );
			}
			// Data is passed even when null; the stage icon's refresh returns early in that case.
			stageIcon.SetData( data );
			break;

		// 수정시 fcE_MiniMap_Position_Type.Normal도 확인 할것
		case fcE_MiniMap_Position_Type.RegionBoss:
			// Null data hides the boss icon instead of destroying it, so it can be reused later.
			if ( null != data )
			{
				var bossIcon = GetMinimapStage<fcUI_MiniMapIconStage>( ref isNew );
				if ( null == _icon_ui )
				{
					GameObject prefab = fcResourceManager.LoadPrefab( "UX_StageIcon", fcE_Preload_Type.None );
					GameObject instance_go = GameObject.Instantiate( prefab );
					instance_go.name = string.Format( "{0}_{1}_{2}", prefab.name, _region, _stage );
					bossIcon = instance_go.GetComponent<fcUI_MiniMapIconStage>();
					if ( null == bossIcon )
					{
						bossIcon = instance_go.AddComponent<fcUI_MiniMapIconStage>();
					}
					_icon_ui = bossIcon;
					fcUIUtil.ChangeParent( instance_go, this.gameObject );
				}
				bossIcon.SetData( data );
				fcUIUtil.SetActive( bossIcon, true );
			}
			else
			{
				var bossIcon = _icon_ui as fcUI_MiniMapIconStage;
				fcUIUtil.SetActive( bossIcon, false );
			}
			break;

		case fcE_MiniMap_Position_Type.MinimapEvent:
			// Any data that is not event data counts as having no event.
			var e = data as fcDataInfoMinimapEvent;
			if ( null == e )
			{
				if ( null != _icon_ui )
				{
					// Detached first because Destroy only takes effect at the end of the frame;
					// this removes the icon from the anchor's children at once.
					_icon_ui.gameObject.transform.SetParent( null );
					GameObject.Destroy( _icon_ui.gameObject );
					_icon_ui = null;
				}
			}
			else
			{
				if ( null != _icon_ui )
				{
					var i = _icon_ui as fcUI_MiniMapIconEvent;
					if ( null == i ) //어떤 일인지는 모르겠으나, 타입이?? 안 맞을 경우 오브젝트 확인 필요. 모르고 막다른골목 나옴
					{
						// Leaves the whole switch with the unexpected icon untouched, and isNew is
						// not set.
						break;
					}
					else
					{
						// A changed appear-condition type destroys the icon so a matching one is
						// built below. This also happens between EffectA and EffectB, even though
						// both use the same class.
						if ( (i.p_data as fcDataInfoMinimapEvent)._appear_condtion_type != e._appear_condtion_type )
						{
							_icon_ui.gameObject.transform.SetParent( null );
							GameObject.Destroy( _icon_ui.gameObject );
							_icon_ui = null;
						}
					}
				}

				// NotAppear and EffectA to EffectD share the effect icon, and SpeechBubble uses
				// the speech box; any other type creates nothing.
				switch ( e._appear_condtion_type )
				{
				case fcE_AppearCondition_Type.NotAppear:
				case fcE_AppearCondition_Type.EffectA:
				case fcE_AppearCondition_Type.EffectB:
				case fcE_AppearCondition_Type.EffectC:
				case fcE_AppearCondition_Type.EffectD:
					var evt = GetMinimapStage<fcUI_MiniMapIconEffect>( ref isNew );
					if ( null == evt )
					{
						GameObject prefab = fcResourceManager.LoadPrefab( "UI_MinimapIconEffect", fcE_Preload_Type.None );
						GameObject instance_go = GameObject.Instantiate( prefab );
						fcUIUtil.ChangeParent( instance_go, this.gameObject );
						// Local position and scale are reset after parenting, and the whole
						// hierarchy is moved to the UI layer.
						instance_go.transform.localPosition = Vector3.zero;
						instance_go.transform.localScale = Vector3.one;
						fcUIUtil.SetLayerRecursively( instance_go, fcLayer.p_ui );

						evt = instance_go.GetComponent<fcUI_MiniMapIconEffect>();
						_icon_ui = evt;
					}
					// SetData reruns the event state setup: NotExists, then Wait if timing info
					// exists.
					evt.SetData( e );
					break;

				case fcE_AppearCondition_Type.SpeechBubble:
					var spbox = GetMinimapStage<fcUI_MiniMapIconSpeechBox>( ref isNew );
					if ( null == spbox )
					{
						GameObject prefab = fcResourceManager.LoadPrefab( "UI_AdvertisementSpeechbox", fcE_Preload_Type.None );
						GameObject instance_go = GameObject.Instantiate( prefab );
						fcUIUtil.ChangeParent( instance_go, this.gameObject );
						instance_go.transform.localPosition = Vector3.zero;
						instance_go.transform.localScale = Vector3.one;
						fcUIUtil.SetLayerRecursively( instance_go, fcLayer.p_ui );

						spbox = instance_go.GetComponent<fcUI_MiniMapIconSpeechBox>();
						_icon_ui = spbox;
					}
					// As with the effect icon, an icon that was just created and one that was
					// reused both get the event data here.
					spbox.SetData( e );
					break;
				}
			}
			break;
		}

		return isNew;
	}
}
