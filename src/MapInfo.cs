/*
 * Loads a map description from JSON, read either from a file or through fcResourceManager, and
 * draws its obstacles and minimap bounds as gizmos. Load fills the scene names, fog entries,
 * lightmap names and cull distances itself. It hands each Object, Obstacle and MiniMapSize element
 * to that type's own Load. GizmoRender only draws what Load has put in the lists. fcMapInfoEdit is
 * a MonoBehaviour holding editable copies of some of the same settings.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class fcMapInfo
{
	[System.Serializable]
	public class FogData
	{
		public Color _fogColor = Color.gray;
		public FogMode _fogMode = FogMode.Linear;
		public float _fogDensity = 0.01f;
		public float _fogLinearStart = 0;
		public float _fogLinearEnd = 300;
	}

	public bool				_useFog = false;
	public string			_cameraName = string.Empty;
	public string			_iblName = string.Empty;
	public string			_skyboxName = string.Empty;
	public string			_naviName = string.Empty;
	public List<FogData>	_fogDataList = new List<FogData>();
	/// <summary>
	/// Fixed at 32 slots. Load overwrites only as many leading slots as the JSON array lists,
	/// stopping at 32. It leaves the rest unchanged, which is 0 on a new instance.
	/// </summary>
	public float[]			_layerCullDistances = new float[32];
	public List<string>		_lightmap = new List<string>();

	public List<fcMapInfoObject> _objectList = new List<fcMapInfoObject>();
	public List<fcMapInfoObstacle> _obstacleList = new List<fcMapInfoObstacle>();
	public List<fcMapInfoMiniMapSize> _miniMapSizeList = new List<fcMapInfoMiniMapSize>();

	/// <summary>
	/// Returns false when the parsed root is empty or has no MapInfo node, and true once every
	/// section is read. Missing optional sections are skipped. Lists are appended to and never
	/// cleared, so a second Load on the same instance adds to what the first one loaded.
	/// </summary>
	public bool Load( string fileName, bool isUseResourceManager = false )
	{
		SimpleJSON.JSONNode jsonParseNode = null;
		if( isUseResourceManager )
		{
			TextAsset data = fcResourceManager.Load<TextAsset>(fileName, fcE_Preload_Type.None, true);
			jsonParseNode = SimpleJSON.JSON.Parse( data.text );
		}
		else
		{
			string	code = fcFileUtil.ReadText( fileName );
			jsonParseNode = SimpleJSON.JSON.Parse( code );
		}
		if( jsonParseNode.Count <= 0 )
			return false;

		// MapInfo
		SimpleJSON.JSONNode mapInfoNode = jsonParseNode[ "MapInfo" ];
		if( null == mapInfoNode )
			return false;

		_naviName = mapInfoNode[ "NaviName" ];
		// The key is read as spelled, "Caemra", so a file must use that spelling for the camera
		// name to load.
		_cameraName = mapInfoNode[ "Caemra" ];
		_iblName = mapInfoNode[ "IBL" ];
		_skyboxName = mapInfoNode[ "Skybox" ];

		_useFog = mapInfoNode[ "UseFog" ].AsBool;
		// A top-level FogColor marks a single fog entry stored directly on MapInfo, and it is
		// added before any FogData array entries. Example: a FogColor plus a two-element FogData
		// array gives three entries, with the single one at index 0.
		if( false == string.IsNullOrEmpty( mapInfoNode[ "FogColor" ].Value ) )
		{
			FogData fogData = new FogData();
			fogData._fogColor = mapInfoNode[ "FogColor" ].AsVector4;
			// Enum.Parse throws when FogMode is neither a FogMode name nor a number, so a bad
			// value ends Load with an exception instead of returning false.
			fogData._fogMode = (FogMode) Enum.Parse( typeof(FogMode), mapInfoNode[ "FogMode" ] );
			fogData._fogDensity = mapInfoNode[ "FogDensity" ].AsFloat;
			fogData._fogLinearStart = mapInfoNode[ "FogLinearStart" ].AsFloat;
			fogData._fogLinearEnd = mapInfoNode[ "FogLinearEnd" ].AsFloat;

			_fogDataList.Add( fogData );
		}

		SimpleJSON.JSONNode fogDataNode = mapInfoNode[ "FogData" ];
		if( null != fogDataNode && 0 < fogDataNode.Count )
		{
			for( int i = 0 ; i < fogDataNode.Count ; i++ )
			{
				FogData fogData = new FogData();
				fogData._fogColor = fogDataNode[ i ][ "FogColor" ].AsVector4;
				fogData._fogMode = (FogMode) Enum.Parse( typeof(FogMode), fogDataNode[ i ][ "FogMode" ] );
				fogData._fogDensity = fogDataNode[ i ][ "FogDensity" ].AsFloat;
				fogData._fogLinearStart = fogDataNode[ i ][ "FogLinearStart" ].AsFloat;
				fogData._fogLinearEnd = fogDataNode[ i ][ "FogLinearEnd" ].AsFloat;

				_fogDataList.Add( fogData );
			}
		}

		// When the file defines no fog at all, the current RenderSettings fog is captured. So
		// every Load that returns true leaves at least one fog entry.
		if( 0 >= _fogDataList.Count )
		{
			FogData fogData = new FogData();
			fogData._fogColor = RenderSettings.fogColor;
			fogData._fogMode = RenderSettings.fogMode;
			fogData._fogDensity = RenderSettings.fogDensity;
			fogData._fogLinearStart = RenderSettings.fogStartDistance;
			fogData._fogLinearEnd = RenderSettings.fogEndDistance;

			_fogDataList.Add( fogData );
		}

		SimpleJSON.JSONNode lightmapNode = mapInfoNode[ "Lightmap" ];
		if( null != lightmapNode && 0 < lightmapNode.Count )
		{
			for( int i = 0 ; i < lightmapNode.Count ; i++ )
			{
				_lightmap.Add( lightmapNode[ i ] );
			}
		}	

		SimpleJSON.JSONNode layerCullDistanceNode = mapInfoNode[ "LayerCullDistance" ];
		if( null != layerCullDistanceNode && 0 < layerCullDistanceNode.Count )
		{
			for( int i = 0 ; i < layerCullDistanceNode.Count && i < 32 ; i++ )
			{
				_layerCullDistances[ i ] = layerCullDistanceNode[ i ].AsFloat;
			}
		}	

		SimpleJSON.JSONNode objectNode = mapInfoNode[ "Object" ];
		if( null != objectNode && 0 < objectNode.Count )
		{
			for( int i = 0 ; i < objectNode.Count ; i++ )
			{
				SimpleJSON.JSONNode obj = objectNode[ i ];

				fcMapInfoObject mapObj = new fcMapInfoObject();
				mapObj.Load( obj );
				_objectList.Add( mapObj );
			}
		}	

		SimpleJSON.JSONNode obstacleNode = mapInfoNode[ "Obstacle" ];
		if( null != obstacleNode && 0 < obstacleNode.Count )
		{
			for( int i = 0 ; i < obstacleNode.Count ; i++ )
			{
				SimpleJSON.JSONNode obj = obstacleNode[ i ];

				fcMapInfoObstacle mapObj = new fcMapInfoObstacle();
				mapObj.Load( obj );
				_obstacleList.Add( mapObj );
			}
		}

		SimpleJSON.JSONNode miniMapSizeNode = mapInfoNode[ "MiniMapSize" ];
		if( null != miniMapSizeNode && 0 < miniMapSizeNode.Count )
		{
			for( int i = 0 ; i < miniMapSizeNode.Count ; i++ )
			{
				SimpleJSON.JSONNode obj = miniMapSizeNode[ i ];

				fcMapInfoMiniMapSize mapObj = new fcMapInfoMiniMapSize();
				mapObj.Load( obj );
				_miniMapSizeList.Add( mapObj );
			}
		}

		return true;
	}

	public void	GizmoRender()
	{
		{
			List<fcMapInfoObstacle> list = _obstacleList;
			for( int i = 0 ; i < list.Count ; i++ )
			{
				fcMapInfoObstacle mapObj = list[ i ];

				bool	isDisable = false;
				// The label reads the first two _sector_gate entries, so each obstacle needs at
				// least two. With isDisable false, every obstacle is drawn red.
				_RenderObstacle( mapObj._position, mapObj._scale, mapObj._rotation, mapObj._name + "(" + mapObj._sector_gate[ 0 ] + "," + mapObj._sector_gate[ 1 ] + ")", isDisable );
			}
		}

		// 미니맵
		{
			List<fcMapInfoMiniMapSize> list = _miniMapSizeList;
			// The first two points are treated as opposite corners, and any further points are
			// ignored. Example: (0,0,0) and (10,2,20) give size (10,2,20) and centre (5,1,10).
			if( 1 < list.Count )
			{
				Vector3 boundSize = list[ 1 ]._position - list[ 0 ]._position;
				Vector3 center = list[ 0 ]._position + boundSize * 0.5f;

				Color originColor = Gizmos.color;
				Gizmos.color = Color.magenta;

				Gizmos.DrawWireCube( center, boundSize );

				Gizmos.color = originColor;
			}
		}
	}

	/// <summary>
	/// Transforms a unit cube into the obstacle's pose and draws its twelve edges. Only a yaw
	/// rotation is applied, matching the single float that obstacles store. Gizmos.color is
	/// restored at the end so later gizmo drawing keeps its own colour.
	/// </summary>
	private void _RenderObstacle( Vector3 position, Vector3 scale, float rotation, string name, bool disable )
	{
		Color originColor = Gizmos.color;
		Gizmos.color = Color.red;
		if( true == disable )
			Gizmos.color = Color.gray;

		// Corners 0 to 3 form the top face and 4 to 7 the bottom face, in the same winding, so
		// corner i sits directly above corner i + 4.
		Vector3[] verts = new Vector3[ 8 ]{
			new Vector3( 0.5f, 0.5f, 0.5f ),
			new Vector3( 0.5f, 0.5f, -0.5f ),
			new Vector3( -0.5f, 0.5f, -0.5f ),
			new Vector3( -0.5f, 0.5f, 0.5f ),
			new Vector3( 0.5f, -0.5f, 0.5f ),
			new Vector3( 0.5f, -0.5f, -0.5f ),
			new Vector3( -0.5f, -0.5f, -0.5f ),
			new Vector3( -0.5f, -0.5f, 0.5f ) };

		Quaternion rot = Quaternion.Euler( new Vector3( 0, rotation, 0 ) );

		Vector3[] mapVerts = new Vector3[ 8 ];
		for( int i = 0 ; i < verts.Length ; i++ )
		{
			// Scaling comes before rotating, so the scale acts along the box's own axes. Example:
			// scale (2,1,4) at yaw 90 sends (0.5,0.5,0.5) to (1,0.5,2), then to (2,0.5,-1), before
			// the position is added.
			mapVerts[ i ] = Vector3.Scale( verts[ i ], scale );
			mapVerts[ i ] = rot * mapVerts[ i ];
			mapVerts[ i ] = mapVerts[ i ] + position;
		}

		for( int i = 0 ; i < 8 ; i++ )
		{
			// Wrapping 4 to 0 and 8 to 4 closes each face: it draws edges 0-1-2-3-0 on top and
			// 4-5-6-7-4 on the bottom.
			int next = i + 1;
			if( next == 4 )
				next = 0;
			if( next == 8 )
				next = 4;

			Gizmos.DrawLine( mapVerts[ i ], mapVerts[ next ] );
		}

		for( int i = 0 ; i < 4 ; i++ )
		{
			Gizmos.DrawLine( mapVerts[ i ], mapVerts[ i + 4 ] );
		}

		Gizmos.color = originColor;
	}
}

/// <summary>
/// Scene component holding editable map settings: camera and IBL objects, skybox material, fog
/// entries, navigation name and layer cull distances. filePath only stores and returns _filePath.
/// </summary>
public class fcMapInfoEdit : MonoBehaviour
{
	public GameObject	_camera;
	public GameObject	_ibl;
	public Material		_skybox;

	public bool			_useFog = false;

	private string		_filePath = string.Empty;
	public string filePath
	{
		get{ return _filePath; }
		set{ _filePath = value;}
	}

	public string				_naviName = string.Empty;
	[SerializeField]
	public List<fcMapInfo.FogData>	_fogDataList = new List<fcMapInfo.FogData>();
	public float[]				_layerCullDistances = new float[32];
}
