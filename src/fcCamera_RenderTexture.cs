using UnityEngine;

[RequireComponent(typeof(Camera))]
public class fcCamera_RenderTexture : MonoBehaviour
{
	private Camera _render_cam;

	private RenderTexture _taget_texture;

	private int _texture_name_id;

	private LayerMask _layer_mask;

	private void Start()
	{
		_render_cam = GetComponent<Camera>();
		// Sized to the screen when Start runs, with a 16-bit depth buffer; later resolution
		// changes are ignored.
		_taget_texture = new RenderTexture(Screen.width, Screen.height, 16);
		_texture_name_id = Shader.PropertyToID("cam_texture");
		_layer_mask = fcLayer.p_cullmask_render_cam;
	}

	private void Update()
	{
		// Renders once with the render-cam mask, restores the mask and target, then disables
		// itself, so the capture happens a single time.
		LayerMask cullingMask = _render_cam.cullingMask;
		_render_cam.cullingMask = _layer_mask;
		_render_cam.targetTexture = _taget_texture;
		_render_cam.Render();
		Shader.SetGlobalTexture(_texture_name_id, _taget_texture);
		_render_cam.cullingMask = cullingMask;
		_render_cam.targetTexture = null;
		enabled = false;
	}
}
