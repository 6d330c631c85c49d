/*
 * Popup that shows a copy of an already dressed hero for a costume preview. OnAwake wires the
 * close button and instantiates a stage prefab with its own render camera. _OpenUI takes a
 * HeroPreviewInfo, clones its character onto the stage, adds a stand and starts the idle pose. It
 * also hands the camera to any fcUI_HeroRenderView_CamControl on this object and fades the clone
 * in. Opening hides the player status main panel and closing restores it.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcUI_HeroRenderView_CostumePreview : fcUI_PopupBase
{
	[SerializeField]
	private fcUIButton	 _btn_close;

	private RectTransform _rtclose;

	[SerializeField]		// ItemName..
	private Text		 _item_name;


	[SerializeField]		// Y, Confirm
	private Text		 _confirmText;

	private GameObject	_goHeroPosition;
	private GameObject	_goCamera;
	private GameObject	_goHeroPositionMain;

	private GameObject _character;
	private fcAnimationController _animation;

	private Camera		_renderviewCam;

	private Vector2	_closeBtnPos =Vector2.zero;

	public override fcE_UI_Type p_ui_type { get { return fcE_UI_Type.Popup_Hero_List_Preview_Costume; } }

	// Use this for initialization
	protected override void OnAwake ()
	{
		// The starting anchored position is saved so _SetPreviewCostume can move the button to x
		// zero while keeping its y.
		if( _btn_close ) 
		{
			_btn_close.onClick.AddListener ( delegate {
				_CloseWindow();
			});

			_rtclose =_btn_close.GetComponent<RectTransform>();
			_closeBtnPos =_rtclose.anchoredPosition;
		}

		if( _item_name ==null )
		{
			_item_name =fcUIUtil.FindComponent<Text>( gameObject, "ItemText" );
		}
		if (_goHeroPosition == null) 
		{
			// The stage is instantiated once per popup. It must contain CameraStand/Stand with a
			// Camera, which draws only the character preview layers.
			_goHeroPosition = fcResourceManager.LoadPrefabAndInstantiate( "UI_CostumeHeroPosition" );
			_goCamera =fcUIUtil.FindChild( _goHeroPosition, "CameraStand" );
			var renderStandObj =fcUIUtil.FindChild( _goCamera, "Stand" );
			fcIBL.SetPostImageProcess( renderStandObj, CameraClearFlags.SolidColor, true );
			_renderviewCam = renderStandObj.GetComponent<Camera> ();
			_renderviewCam.cullingMask = fcLayer.p_cullmask_character_preview;
			_renderviewCam.backgroundColor = new Color (0f, 0f, 0f, 0.01f); 

			var cameraControl =renderStandObj.GetComponent<fcUICameraControl>();
			if( cameraControl )
			{
				cameraControl._isFixedOrthographic =true;
				cameraControl.SetFixedOrthographicValue( 1.6f );
			}
		}
			
		if( _goHeroPositionMain ==null )
		{
			_goHeroPositionMain = fcUIUtil.FindChild( _goHeroPosition, "Main" );
		}

		if( _confirmText !=null )
		{
			_confirmText.text = fcSingleton<fcGameText>.Instance.GetText("UI_SYSTEM_Confirm", true);
		}
	}

	private void _Set3DView( bool use_zoom, bool use_rotation )
	{
		// A new stand is instantiated as a child of the character on each open, 0.05 above its
		// origin at 0.8 scale. It goes away with the clone when the clone is destroyed.
		var stand =fcResourceManager.LoadPrefabAndInstantiate( "UpgradeStand01" );
		stand.transform.parent =_character.transform;
		stand.transform.localPosition =new Vector3( 0f, 0.05f, 0f );
		stand.transform.localScale =new Vector3( 0.8f, 0.8f, 0.8f );

		_character.transform.localPosition =Vector3.zero;
		_character.transform.localRotation =Quaternion.identity;
		_character.transform.localScale =Vector3.one;

		_animation.PlayPose( "Idle", true );

		var camControl =GetComponent<fcUI_HeroRenderView_CamControl>();
		var renderStandObj =fcUIUtil.FindChild( _goCamera, "Stand" );
		var camera =renderStandObj.GetComponent<Camera>();
		if( camControl )
		{
			camControl.Set_CamControl( camera, _character, use_zoom, use_rotation );
		}
	}

	private void _CopyRenderView( HeroPreviewInfo org_view )
	{
		if( org_view ==null
		||  org_view.p_characterObjet ==null )
		{
			return;
		} 

		_DestroyCharacterObject ();
		// Instantiate copies the whole source hierarchy, including parts already equipped on it.
		// The name is restored without the clone suffix so the lookup by name in
		// _DestroyCharacterObject finds it.
		_character = GameObject.Instantiate( org_view.p_characterObjet );
		_character.name = org_view.p_characterObjet.name;
		fcUIUtil.ChangeParent( _character, _goHeroPositionMain );
		_animation = _character.GetComponent<fcAnimationController> ();

		_Set3DView( false, true );

		if( _item_name )
		{
			_item_name.text =org_view.p_heroData._name;
		}
	}
	protected override void _OpenUI( object param )
	{
		var heroViewInfo =param as HeroPreviewInfo;
		// Any parameter that is not a HeroPreviewInfo closes the popup instead of opening it.
		if( heroViewInfo == null )
		{
			_CloseWindow();
			return;
		}

		_CopyRenderView( heroViewInfo );
		_SetPreviewCostume();

		if (_renderviewCam)
		{
			_renderviewCam.cullingMask = fcLayer.p_cullmask_character_preview;
			_renderviewCam.backgroundColor = new Color (0f, 0f, 0f, 0.01f);
		}

		// The base open runs after the clone and camera are ready; the stage and the player status
		// panel are switched afterwards.
		base._OpenUI( param );

		if( _goHeroPosition )
		{
			_goHeroPosition.SetActive( true );
		}

		if( fcUI_PlayerStatus.instance )
		{
			fcUI_PlayerStatus.instance.SetMainActive(false);
		}
	}

	private void _SetPreviewCostume()
	{
		_character.transform.localPosition = Vector3.zero;
		_character.transform.localRotation = Quaternion.identity;

		fcTimer_CharacterCardFadeIn.Begin ( _character, 0.5f );

		if ( _rtclose )
		{
			_rtclose.anchoredPosition =new Vector2( 0f, _closeBtnPos.y );
		}
	}


	void Update()
	{
		if( _renderviewCam )
		{
			// This runs every frame, so the 0.01-alpha black set in OnAwake and _OpenUI lasts only
			// until the next Update.
			_renderviewCam.backgroundColor =Color.clear;
		}
	}

	/// <summary>
	/// Hides the player status main panel whenever the popup is shown and brings it back when the
	/// popup is hidden.
	/// </summary>
	void SetActive( bool active )
	{
		if( fcUI_PlayerStatus.instance )
		{
			fcUI_PlayerStatus.instance.SetMainActive( !active );
		}

		if( gameObject )
		{
			gameObject.SetActive( active );
		}
	}

	void _DestroyCharacterObject()
	{
		if ( _character != null )
		{
			_animation = null;
			var tr = _character.transform.parent.Find( _character.name );
			GameObject.Destroy(tr.gameObject);

			_character = null;
		}
	}
	/// <summary>
	/// The cloned character is not destroyed here; it stays until the next open replaces it.
	/// </summary>
	protected override void _CloseWindow ()
	{
		if( _goHeroPosition )
		{
			_goHeroPosition.SetActive( false );
		}

		if( fcUI_PlayerStatus.instance )
		{
			fcUI_PlayerStatus.instance.SetMainActive(true);
		}

		base._CloseWindow ();
	}

	/// <summary>
	/// Carries the character to copy and its hero data into _OpenUI; the popup only reads the
	/// source and works on a clone.
	/// </summary>
	public class HeroPreviewInfo
	{
		GameObject 			_characterObject;
		fcDataInfoHero		_heroData;

		public HeroPreviewInfo( GameObject character, fcDataInfoHero heroData )
		{
			_characterObject =character;
			_heroData =heroData;
		}

		public GameObject p_characterObjet
		{
			get{ return _characterObject; }
		}
		public fcDataInfoHero p_heroData
		{
			get{ return _heroData; }
		}
	}
}
