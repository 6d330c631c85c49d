/*
 * Shows a 3D hero inside the UI by rendering it offscreen. Awake detaches a 3D root from the UI
 * hierarchy and builds a camera under it that draws into a RenderTexture. A RawImage under the
 * character object then displays that texture. LoadCharacterObject looks up the hero's data,
 * instantiates its prefab under the 3D root and hands the camera and character to the sibling
 * fcUI_HeroRenderView_CamControl. Equip calls and pose changes then act on that loaded character.
 * Enabling and disabling this object shows and hides the 3D root, and destroying it releases the
 * texture and the root.
 */
using UnityEngine;


public class fcUI_HeroRenderView_Costume : fcMono
{
	[SerializeField]
	protected GameObject 	_goCharacterObject;		// RawImage 가 있는 위치..
	[SerializeField]
	protected GameObject	_go3DObjectParent;		// Costume..

	protected GameObject	_goCamera;
	private GameObject		_goRawImage;
	protected fcAnimationController _animation;

	protected GameObject		_character =null;
	protected RenderTexture		_renderTexture;
	protected CanvasGroup		_canvasGroup;

	private fcDataInfoHero _heroData;

	[SerializeField]
	private int _render_texture_x =512;
	[SerializeField]
	private int _render_texture_y =512;
	[SerializeField]
	private Vector2 _rawImage_size =new Vector2( 500f, 500f );
	public GameObject p_character
	{
		get{ return _character; }
	}
	public CanvasGroup canvasGroup
	{
		get{ return _canvasGroup; }
	}

	public fcDataInfoHero p_heroData
	{
		get { return _heroData; }
	}
	// Use this for initialization
	void Awake () 
	{
		if( _goCharacterObject ==null )
		{
			_goCharacterObject =fcUIUtil.FindChild( gameObject, "CharacterObject" );
		}
		if( _go3DObjectParent ==null )
		{
			_go3DObjectParent =fcUIUtil.FindChild( gameObject, "3DObject" );
		}
		// The root leaves this object's hierarchy, so OnDestroy has to destroy it explicitly; it
		// no longer goes with this object.
		if( _go3DObjectParent )
		{
			_go3DObjectParent.transform.SetParent( null );
			_go3DObjectParent.transform.localScale =Vector3.one;
			_go3DObjectParent.transform.rotation = Quaternion.identity;
		}

		if( _renderTexture ==null )
		{
			// The texture has a 16-bit depth buffer and is owned by this component, which releases
			// and destroys it in OnDestroy.
			_renderTexture =new RenderTexture( _render_texture_x, _render_texture_y, 16, RenderTextureFormat.ARGB32 );
			_renderTexture.useMipMap =false;
			_renderTexture.antiAliasing =1;
			_renderTexture.filterMode =FilterMode.Trilinear;
			_renderTexture.Create ();
			_renderTexture.name ="Character_RenderTexture";
		}

		if( _goCamera ==null )
		{
			_goCamera =new GameObject( "CharacterCamera" );
			fcUIUtil.ChangeParent( _goCamera, _go3DObjectParent );

			var camera =_goCamera.AddComponent<Camera>();
			camera.clearFlags =CameraClearFlags.Color;
			camera.targetTexture =_renderTexture;
			camera.nearClipPlane =0.1f;
			camera.farClipPlane =100f;
			camera.fieldOfView =50f;
			camera.cullingMask =fcLayer.p_cullmask_character_preview;
			// Alpha zero keeps the background transparent where the RawImage shows the texture.
			camera.backgroundColor =new Color( 0x96/255f, 0x96/255f, 0x96/255f, 0x00/255f );

			_goCamera.transform.localPosition =Vector3.zero;
			_goCamera.transform.localScale =Vector3.one;
			_goCamera.transform.localRotation =Quaternion.identity;
		}

		if( _goRawImage ==null )
		{
			_goRawImage =new GameObject( "RawImage" );
			fcUIUtil.ChangeParent( _goRawImage, _goCharacterObject );

			var rawimage =_goRawImage.AddComponent<UnityEngine.UI.RawImage>();
			rawimage.texture =_renderTexture;

			var rt =_goRawImage.GetComponent<RectTransform>();
			rt.anchoredPosition3D =Vector3.zero;
			rt.localScale =new Vector3( 1f, 1f, 1f );
			rt.sizeDelta =new Vector2( _rawImage_size.x, _rawImage_size.y );
		}
			
		if( !_canvasGroup )
		{
			_canvasGroup =gameObject.GetComponent<CanvasGroup>();
			if( !_canvasGroup )
			{
				_canvasGroup =gameObject.AddComponent<CanvasGroup>();
			}
		}
	}
	void OnDestroy()
	{
		if( _renderTexture !=null )
		{
			if( _renderTexture.IsCreated() )
			{
				_renderTexture.Release();
			}
			GameObject.Destroy( _renderTexture );
			_renderTexture =null;
		}
		if( _go3DObjectParent )
		{
			// OnDisable may have switched the root off; it is switched back on just before
			// fcUIUtil.DestroyObject is called on it.
			_go3DObjectParent.SetActive( true );
			fcUIUtil.DestroyObject( _go3DObjectParent );
		}
	}
	void OnEnable()
	{
		fcSingleton<fcUIManager>.Instance.EnableHeroRenderViewIBL();

		fcUIUtil.SetActive( _go3DObjectParent, true );
	}
	void OnDisable()
	{
		fcUIUtil.SetActive( _go3DObjectParent, false );
	}

	/// <summary>
	/// Loads the character object.
	/// </summary>
	/// <param name="hero_key">Hero key.</param>
	/// <param name="reset">reset.</param>
	public void LoadCharacterObject( int hero_key, bool reset =false )
	{
		// A reload happens only when forced, when nothing is loaded, or when another hero key is
		// asked for. Asking again for the hero already shown leaves the character and its equipped
		// parts untouched.
		if( reset || _character ==null || _heroData ==null
		|| _heroData._key != hero_key )
		{
			_DestroyCharacterObject();

			// The old character is already gone at this point. A failed lookup therefore leaves no
			// character and null hero data, so the next call reloads.
			_heroData =fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( hero_key, fcE_DATAINFO_TYPE.Hero );
			if( _heroData ==null )
			{
				return;
			}

			// This result serves only as a null check; the instance itself comes from
			// fcCombineCharacter below.
			GameObject orgObj =fcResourceManager.LoadPrefab( _heroData._hero_prefab, fcE_Preload_Type.Skip, true );
			if( orgObj ==null )
			{
				return;
			}

			_character =fcCombineCharacter.LoadCharacterPrefabAndInstantiate( _heroData._hero_prefab, fcE_Preload_Type.Skip );
			var frameData =_character.GetComponent<fcFrameData>();
			if( frameData )
			{
				frameData.enabled =false;
			}
			_animation =_character.AddComponent<fcAnimationController>();
			if( _animation && _animation.p_animator )
			{
				// AlwaysAnimate keeps the animator running even when Unity judges the renderer not
				// visible.
				_animation.p_animator.cullingMode =AnimatorCullingMode.AlwaysAnimate;
			}
			// This view opens with zoom off and rotation on.
			_Set3DView( false, true );
		}
	}
	private void _Set3DView( bool use_zoom, bool use_rotation )
	{
		if( _go3DObjectParent ==null )
		{
			return;
		}

		// Multiplies the local scales of all ancestors and sets the root to the reciprocal, so its
		// net scale is one. For example, one parent with scale 0.01 gives a local scale of 100.
		// With no parent the loop is skipped and the scale stays one.
		Transform parentTranf =_go3DObjectParent.transform.parent;
		Vector3 lclScale =Vector3.one;

		while( parentTranf != null )
		{
			lclScale.Scale( parentTranf.transform.localScale );
			parentTranf =parentTranf.transform.parent;
		}
		lclScale.x =1f/lclScale.x;
		lclScale.y =1f/lclScale.y;
		lclScale.z =1f/lclScale.z;

		_go3DObjectParent.transform.localScale =lclScale;

		fcUIUtil.ChangeParent( _character, _go3DObjectParent );
		_character.transform.localPosition =Vector3.zero;
		_character.transform.localRotation =Quaternion.identity;
		_character.transform.localScale =Vector3.one;

		if( _animation !=null )
		{
			_animation.PlayPose( "Idle", true );
		}

		// Camera control is optional; without the component the camera keeps the placement it got
		// in Awake.
		var camControl =GetComponent<fcUI_HeroRenderView_CamControl>();
		var camera =_goCamera.GetComponent<Camera>();
		if( camControl )
		{
			camControl.Set_CamControl( camera, _character, use_zoom, use_rotation );
		}
	}

	public void EquipOn( GameObject parts, byte checkview, CostumeType costuemtype )
	{
		fcCombineCharacter.EquipCharacterParts( _character, parts, checkview, costuemtype );
	}

	public void EquipOn( string model, byte checkview, CostumeType costuemtype )
	{
		fcCombineCharacter.EquipCharacterParts( _character, model, checkview, costuemtype );
	}

	public void EquipOff( int slot )
	{
		fcCombineCharacter.UnequipCharacterParts( _character, slot );
	}

	public void SetChangeHeroPose( string animationName )
	{
		if( _animation !=null )
		{
			_animation.Play( animationName, "BattleIdle" );
		}
	}

	void _DestroyCharacterObject()
	{
		if( _character !=null )
		{
			_animation =null;
			// Destroys the child of the character's parent that carries the character's name.
			// Destroy takes effect at the end of the frame, while the references are cleared at
			// once.
			var tr =_character.transform.parent.Find( _character.name );
			GameObject.Destroy( tr.gameObject );

			_character =null;
		}
	}
	public void ResetCharacterRotation()
	{
		if( _character != null )
		{
			// Sets the world rotation, whereas setup resets the local one; the two agree while the
			// 3D root has no parent and no rotation.
			_character.transform.rotation = Quaternion.identity;
		}
	}
}
