// Stand-in for the Unity engine's rendering types (Camera, renderers, Material, Shader, textures, Sprite, Mesh): they keep the values given and draw nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, DefaultHDR = 9, RFloat = 14, RHalf = 15, R8 = 16 }
	public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
	public enum CubemapFace { Unknown = -1, PositiveX = 0, NegativeX = 1, PositiveY = 2, NegativeY = 3, PositiveZ = 4, NegativeZ = 5 }
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public enum SpriteMeshType { FullRect = 0, Tight = 1 }

	public sealed class Camera : Behaviour
	{
		static readonly List<Camera> s_cameras = new List<Camera>();

		public Camera() { s_cameras.Add(this); }

		static IEnumerable<Camera> Live()
		{
			s_cameras.RemoveAll(c => c == null);
			foreach (Camera c in s_cameras.ToArray())
				if (c.isActiveAndEnabled) yield return c;
		}

		public static Camera main
		{
			get
			{
				foreach (Camera c in Live()) if (c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		/// <summary>
		/// Always null here; Unity sets it to the camera being rendered during render callbacks.
		/// </summary>
		public static Camera current { get { return null; } }
		public static Camera[] allCameras { get { return new List<Camera>(Live()).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int eventMask { get; set; } = -1;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
		public float[] layerCullDistances { get; set; } = new float[32];
		public bool layerCullSpherical { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public bool allowHDR { get; set; }
		public bool allowMSAA { get; set; } = true;

		public Rect pixelRect
		{
			get
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				Rect r = rect;
				return new Rect(r.x * w, r.y * h, r.width * w, r.height * h);
			}
			set
			{
				float w = targetTexture != null ? targetTexture.width : Screen.width, h = targetTexture != null ? targetTexture.height : Screen.height;
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}
		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }
		float _aspect = -1f;
		public float aspect
		{
			get { if (_aspect > 0f) return _aspect; Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
			set { _aspect = value; }
		}
		public void ResetAspect() { _aspect = -1f; }

		/// <summary>
		/// Render and the replacement-shader calls below do nothing; Unity draws into targetTexture
		/// or the screen.
		/// </summary>
		public void Render() { }
		public void RenderWithShader(Shader shader, string replacementTag) { }
		public void SetReplacementShader(Shader shader, string replacementTag) { }
		public void ResetReplacementShader() { }

		Vector3 ToCamera(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		Vector3 FromCamera(Vector3 local) { return transform.position + transform.rotation * local; }
		float HalfHeightAt(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = ToCamera(position);
			float hh = HalfHeightAt(c.z), hw = hh * aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3(c.x / hw * 0.5f + 0.5f, c.y / hh * 0.5f + 0.5f, c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float hh = HalfHeightAt(position.z), hw = hh * aspect;
			return FromCamera(new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z));
		}
		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Ray ViewportPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; } }
		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }
	}

	public class Renderer : Component
	{
		Material[] _shared = new Material[0];
		bool _instanced;

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Counts any enabled renderer on an active object as visible, where Unity requires some
		/// camera to actually see it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);
		public bool receiveShadows { get; set; } = true;
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
		/// <summary>
		/// Always a zero-size box at the transform's position, unlike Unity's world-space box
		/// around the rendered geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return _shared.Length > 0 ? _shared[0] : null; }
			set { if (_shared.Length == 0) _shared = new Material[1]; _shared[0] = value; _instanced = false; }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])_shared.Clone(); }
			set { _shared = value != null ? (Material[])value.Clone() : new Material[0]; _instanced = false; }
		}
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; _instanced = true; }
		}
		public Material[] materials
		{
			get { Instance(); return sharedMaterials; }
			set { sharedMaterials = value; _instanced = true; }
		}

		void Instance()
		{
			if (_instanced) return;
			if (_shared.Length == 0) _shared = new Material[] { new Material(Shader.Find("Standard")) };
			for (int i = 0; i < _shared.Length; i++)
				if (_shared[i] != null)
				{
					Material m = new Material(_shared[i]);
					m.name = _shared[i].name + " (Instance)";
					_shared[i] = m;
				}
			_instanced = true;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public Bounds localBounds { get; set; }
		public bool updateWhenOffscreen { get; set; }
		/// <summary>
		/// Leaves the mesh untouched, where Unity writes the current skinned pose into it.
		/// </summary>
		public void BakeMesh(Mesh mesh) { }
	}

	public sealed class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool emitting { get; set; } = true;
		public bool autodestruct { get; set; }
		public float minVertexDistance { get; set; } = 0.1f;
		/// <summary>
		/// Always 0 since no trail points are kept; Clear below has nothing to remove.
		/// </summary>
		public int positionCount { get { return 0; } }
		public void Clear() { }
	}

	public sealed class MeshFilter : Component
	{
		Mesh _shared;
		bool _instanced;

		public Mesh sharedMesh { get { return _shared; } set { _shared = value; _instanced = false; } }
		public Mesh mesh
		{
			get
			{
				if (!_instanced)
				{
					_shared = _shared != null ? Instantiate(_shared) : new Mesh();
					_instanced = true;
				}
				return _shared;
			}
			set { _shared = value; _instanced = true; }
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public int subMeshIndex { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	public sealed class Mesh : Object
	{
		public Mesh() { name = ""; }

		/// <summary>
		/// These arrays are returned and stored by reference, whereas Unity's mesh getters hand
		/// back copies, so editing a returned array changes the mesh here.
		/// </summary>
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int[] triangles { get; set; } = new int[0];
		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
		public int subMeshCount { get; set; } = 1;
		public int vertexCount { get { return vertices.Length; } }
		public Bounds bounds { get; set; }

		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout)
		{
			vertices = new Vector3[0]; normals = new Vector3[0]; tangents = new Vector4[0]; uv = new Vector2[0]; uv2 = new Vector2[0];
			colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0];
		}
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		/// <summary>
		/// Leaves normals as they are; Unity computes them from the triangles and vertices.
		/// </summary>
		public void RecalculateNormals() { }
		public void MarkDynamic() { }
		public void UploadMeshData(bool markNoLongerReadable) { }
		/// <summary>
		/// The submesh index is ignored here, so all submeshes share one triangle list, and bounds
		/// are not recalculated as Unity does by default.
		/// </summary>
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }
		public int[] GetTriangles(int submesh) { return triangles; }
		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }
		/// <summary>
		/// Merges only vertices, UVs and triangles into one list, ignoring mergeSubMeshes and
		/// subMeshIndex and dropping normals, tangents and colors, which Unity also combines; all
		/// UVs are dropped when any source mesh lacks them.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			List<Vector3> verts = new List<Vector3>();
			List<Vector2> uvs = new List<Vector2>();
			List<int> tris = new List<int>();
			foreach (CombineInstance ci in combine)
			{
				if (ci.mesh == null) continue;
				int baseIndex = verts.Count;
				foreach (Vector3 v in ci.mesh.vertices) verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(v) : v);
				uvs.AddRange(ci.mesh.uv);
				foreach (int t in ci.mesh.triangles) tris.Add(baseIndex + t);
			}
			vertices = verts.ToArray();
			uv = uvs.Count == verts.Count ? uvs.ToArray() : new Vector2[0];
			triangles = tris.ToArray();
			RecalculateBounds();
		}
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
		static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<int, object> s_globals = new Dictionary<int, object>();
		static readonly HashSet<string> s_keywords = new HashSet<string>();

		Shader(string name) { this.name = name; }

		/// <summary>
		/// Any name yields a shader, created and cached on first use, where Unity returns null for
		/// a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			Shader s;
			if (!s_shaders.TryGetValue(name, out s)) s_shaders[name] = s = new Shader(name);
			return s;
		}
		public static int PropertyToID(string name)
		{
			int id;
			if (!s_ids.TryGetValue(name, out id)) s_ids[name] = id = s_ids.Count + 1;
			return id;
		}

		public bool isSupported { get { return true; } }
		public int maximumLOD { get; set; } = -1;
		/// <summary>
		/// Fixed at 2000 for every shader, rather than the queue each shader declares in Unity.
		/// </summary>
		public int renderQueue { get { return 2000; } }
		public static int globalMaximumLOD { get; set; } = int.MaxValue;

		public static void EnableKeyword(string keyword) { s_keywords.Add(keyword); }
		public static void DisableKeyword(string keyword) { s_keywords.Remove(keyword); }
		public static bool IsKeywordEnabled(string keyword) { return s_keywords.Contains(keyword); }
		public static void SetGlobalTexture(string name, Texture value) { s_globals[PropertyToID(name)] = value; }
		public static void SetGlobalTexture(int nameID, Texture value) { s_globals[nameID] = value; }
		public static void SetGlobalVector(string name, Vector4 value) { s_globals[PropertyToID(name)] = value; }
		public static void SetGlobalVector(int nameID, Vector4 value) { s_globals[nameID] = value; }
		public static void SetGlobalColor(string name, Color value) { s_globals[PropertyToID(name)] = value; }
		public static void SetGlobalColor(int nameID, Color value) { s_globals[nameID] = value; }
		public static void SetGlobalFloat(string name, float value) { s_globals[PropertyToID(name)] = value; }
		public static void SetGlobalFloat(int nameID, float value) { s_globals[nameID] = value; }
		public static void SetGlobalMatrix(string name, Matrix4x4 value) { s_globals[PropertyToID(name)] = value; }
		public static void SetGlobalMatrix(int nameID, Matrix4x4 value) { s_globals[nameID] = value; }
		public static Texture GetGlobalTexture(string name) { object v; return s_globals.TryGetValue(PropertyToID(name), out v) ? v as Texture : null; }
		public static float GetGlobalFloat(string name) { object v; return s_globals.TryGetValue(PropertyToID(name), out v) && v is float f ? f : 0f; }
		public static Vector4 GetGlobalVector(string name) { object v; return s_globals.TryGetValue(PropertyToID(name), out v) && v is Vector4 f ? f : Vector4.zero; }
	}

	public class Material : Object
	{
		readonly Dictionary<int, object> _props = new Dictionary<int, object>();
		readonly Dictionary<int, Vector2> _offsets = new Dictionary<int, Vector2>();
		readonly Dictionary<int, Vector2> _scales = new Dictionary<int, Vector2>();
		readonly List<string> _keywords = new List<string>();
		Shader _shader;
		int _renderQueue = -1;

		Material() : this(Shader.Find("Standard")) { }
		public Material(Shader shader) { _shader = shader; name = ""; }
		public Material(Material source)
		{
			_shader = source._shader;
			name = source.name;
			_renderQueue = source._renderQueue;
			foreach (KeyValuePair<int, object> kv in source._props) _props[kv.Key] = kv.Value;
			foreach (KeyValuePair<int, Vector2> kv in source._offsets) _offsets[kv.Key] = kv.Value;
			foreach (KeyValuePair<int, Vector2> kv in source._scales) _scales[kv.Key] = kv.Value;
			_keywords.AddRange(source._keywords);
		}

		public Shader shader { get { return _shader; } set { _shader = value; } }
		public int renderQueue { get { return _renderQueue >= 0 ? _renderQueue : (_shader != null ? _shader.renderQueue : 2000); } set { _renderQueue = value; } }
		public string[] shaderKeywords { get { return _keywords.ToArray(); } set { _keywords.Clear(); if (value != null) _keywords.AddRange(value); } }
		public int passCount { get { return 1; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		T Get<T>(int id, T fallback) { object v; return _props.TryGetValue(id, out v) && v is T t ? t : fallback; }

		public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
		/// <summary>
		/// Having any shader makes every property exist here, where Unity checks the properties
		/// that shader declares.
		/// </summary>
		public bool HasProperty(int nameID) { return _shader != null || _props.ContainsKey(nameID); }

		public void SetColor(string name, Color value) { SetColor(Shader.PropertyToID(name), value); }
		public void SetColor(int nameID, Color value) { _props[nameID] = value; }
		public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
		public Color GetColor(int nameID) { return Get(nameID, Color.white); }
		public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
		public void SetFloat(int nameID, float value) { _props[nameID] = value; }
		public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
		public float GetFloat(int nameID) { return Get(nameID, 0f); }
		public void SetInt(string name, int value) { SetFloat(name, value); }
		public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
		public int GetInt(string name) { return (int)GetFloat(name); }
		public int GetInt(int nameID) { return (int)GetFloat(nameID); }
		public void SetVector(string name, Vector4 value) { SetVector(Shader.PropertyToID(name), value); }
		public void SetVector(int nameID, Vector4 value) { _props[nameID] = value; }
		public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
		public Vector4 GetVector(int nameID) { object v; return _props.TryGetValue(nameID, out v) ? (v is Color c ? (Vector4)c : v is Vector4 w ? w : Vector4.zero) : Vector4.zero; }
		public void SetMatrix(string name, Matrix4x4 value) { _props[Shader.PropertyToID(name)] = value; }
		public void SetMatrix(int nameID, Matrix4x4 value) { _props[nameID] = value; }
		public Matrix4x4 GetMatrix(string name) { return Get(Shader.PropertyToID(name), Matrix4x4.identity); }
		public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
		public void SetTexture(int nameID, Texture value) { _props[nameID] = value; }
		public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
		public Texture GetTexture(int nameID) { return Get<Texture>(nameID, null); }
		public void SetTextureOffset(string name, Vector2 value) { SetTextureOffset(Shader.PropertyToID(name), value); }
		public void SetTextureOffset(int nameID, Vector2 value) { _offsets[nameID] = value; }
		public Vector2 GetTextureOffset(string name) { return GetTextureOffset(Shader.PropertyToID(name)); }
		public Vector2 GetTextureOffset(int nameID) { Vector2 v; return _offsets.TryGetValue(nameID, out v) ? v : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 value) { SetTextureScale(Shader.PropertyToID(name), value); }
		public void SetTextureScale(int nameID, Vector2 value) { _scales[nameID] = value; }
		public Vector2 GetTextureScale(string name) { return GetTextureScale(Shader.PropertyToID(name)); }
		public Vector2 GetTextureScale(int nameID) { Vector2 v; return _scales.TryGetValue(nameID, out v) ? v : Vector2.one; }
		public void SetFloatArray(string name, float[] values) { _props[Shader.PropertyToID(name)] = values; }
		public void SetVectorArray(string name, Vector4[] values) { _props[Shader.PropertyToID(name)] = values; }

		public void EnableKeyword(string keyword) { if (!_keywords.Contains(keyword)) _keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { _keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return _keywords.Contains(keyword); }
		public void SetOverrideTag(string tag, string val) { }
		/// <summary>
		/// Override tags are dropped and GetTag always returns an empty string, where Unity returns
		/// the tag's value; SetPass below reports success without activating anything.
		/// </summary>
		public string GetTag(string tag, bool searchFallbacks) { return ""; }
		public bool SetPass(int pass) { return true; }
		public void CopyPropertiesFromMaterial(Material mat)
		{
			// Only values from the Set methods are copied; texture offsets and scales, which Unity
			// copies too, are left as they were.
			foreach (KeyValuePair<int, object> kv in mat._props) _props[kv.Key] = kv.Value;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
		public int mipmapCount { get { return 1; } }
		public Vector2 texelSize { get { return new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f); } }
	}

	public sealed class Texture2D : Texture
	{
		Color[] _pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
		{
			name = "";
			format = textureFormat;
			Resize(width, height);
		}

		public TextureFormat format { get; private set; }
		public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); t.SetPixels(Fill(16, Color.white)); return t; } }
		public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); t.SetPixels(Fill(16, new Color(0f, 0f, 0f, 0f))); return t; } }

		static Color[] Fill(int n, Color c) { Color[] a = new Color[n]; for (int i = 0; i < n; i++) a[i] = c; return a; }

		public bool Resize(int width, int height)
		{
			this.width = Math.Max(0, width);
			this.height = Math.Max(0, height);
			_pixels = new Color[this.width * this.height];
			return true;
		}
		public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }

		public Color GetPixel(int x, int y)
		{
			// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
			// according to wrapMode.
			if (width == 0 || height == 0) return Color.clear;
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return _pixels[y * width + x];
		}
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) _pixels[y * width + x] = color; }
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		public void SetPixels(Color[] colors) { Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length)); }
		public Color32[] GetPixels32() { return Array.ConvertAll(_pixels, c => (Color32)c); }
		public void SetPixels32(Color32[] colors) { SetPixels(Array.ConvertAll(colors, c => (Color)c)); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		/// <summary>
		/// Apply and Compress do nothing, so format stays as it was, where Unity's Compress
		/// switches the texture to a compressed format.
		/// </summary>
		public void Compress(bool highQuality) { }

		public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, false); }
		/// <summary>
		/// Fills the area with the main camera's background color made opaque, instead of the
		/// rendered pixels Unity reads back.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Color bg = Camera.main != null ? Camera.main.backgroundColor : Color.black;
			bg.a = 1f;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, bg);
		}

		public bool LoadImage(byte[] data) { return LoadImage(data, false); }
		/// <summary>
		/// Only width and height are read from a PNG or JPEG header; Resize leaves every pixel at
		/// the all-zero color, where Unity decodes the image.
		/// </summary>
		public bool LoadImage(byte[] data, bool markNonReadable)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			Resize(w, h);
			return true;
		}

		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24) return false;
			if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d[0] == 0xFF && d[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < d.Length)
				{
					if (d[i] != 0xFF) { i++; continue; }
					byte m = d[i + 1];
					int len = (d[i + 2] << 8) | d[i + 3];
					if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
					{
						h = (d[i + 5] << 8) | d[i + 6];
						w = (d[i + 7] << 8) | d[i + 8];
						return true;
					}
					i += 2 + len;
				}
			}
			return false;
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream raw = new MemoryStream();
			for (int y = height - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < width; x++)
				{
					Color32 c = _pixels[y * width + x];
					raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] ihdr = new byte[13];
			BigEndian(ihdr, 0, (uint)width); BigEndian(ihdr, 4, (uint)height);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			BigEndian(head, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			BigEndian(tail, 0, crc ^ 0xFFFFFFFF);
			s.Write(tail, 0, 4);
		}
	}

	public sealed class Cubemap : Texture
	{
		readonly Color[][] _faces = new Color[6][];

		public Cubemap(int width, TextureFormat format, bool mipChain)
		{
			this.width = height = width;
			this.format = format;
			for (int i = 0; i < 6; i++) _faces[i] = new Color[width * width];
		}

		public TextureFormat format { get; private set; }
		public void SetPixel(CubemapFace face, int x, int y, Color color) { if (face >= 0 && x >= 0 && y >= 0 && x < width && y < width) _faces[(int)face][y * width + x] = color; }
		public Color GetPixel(CubemapFace face, int x, int y) { return face >= 0 && x >= 0 && y >= 0 && x < width && y < width ? _faces[(int)face][y * width + x] : Color.clear; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
	}

	public class RenderTexture : Texture
	{
		bool _created;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
		{
			name = "";
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public static RenderTexture active { get; set; }
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; } = 1;
		public bool useMipMap { get; set; }
		public bool autoGenerateMips { get; set; } = true;

		public bool Create() { _created = true; return true; }
		public bool IsCreated() { return _created; }
		public void Release() { _created = false; }
		public void DiscardContents() { }

		public static RenderTexture GetTemporary(int width, int height) { return GetTemporary(width, height, 0); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default); }
		/// <summary>
		/// Each call allocates a new texture and ReleaseTemporary only marks it released, where
		/// Unity hands textures out of a reused pool and takes them back.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
		public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }
	}

	public static class Graphics
	{
		/// <summary>
		/// Every Blit overload is empty, so the destination keeps its contents, unlike Unity, which
		/// copies the source through the material.
		/// </summary>
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
		public static void Blit(Texture source, Material mat) { }
	}

	public sealed class Sprite : Object
	{
		Sprite() { }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = new Sprite();
			s.name = texture != null ? texture.name : "";
			s.texture = texture;
			s.rect = rect;
			s.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
			s.pixelsPerUnit = pixelsPerUnit;
			s.border = border;
			return s;
		}

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 textureRectOffset { get { return Vector2.zero; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }
		public bool packed { get { return false; } }
		public Texture2D associatedAlphaSplitTexture { get { return null; } }
		public Bounds bounds
		{
			get
			{
				Vector2 size = rect.size / pixelsPerUnit;
				Vector2 center = (rect.size * 0.5f - pivot) / pixelsPerUnit;
				return new Bounds(new Vector3(center.x, center.y, 0f), new Vector3(size.x, size.y, 0f));
			}
		}
		/// <summary>
		/// Sprite mesh data is always empty here, where Unity returns the generated sprite mesh.
		/// </summary>
		public Vector2[] uv { get { return new Vector2[0]; } }
		public Vector2[] vertices { get { return new Vector2[0]; } }
		public ushort[] triangles { get { return new ushort[0]; } }
	}
}
