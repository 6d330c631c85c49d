/*
 * Scrolls a texture every frame by _direction × _speed × deltaTime, using the RawImage's uvRect
 * when one is present and otherwise the Renderer's main texture offset.
 */
using UnityEngine;
using UnityEngine.UI;

public class fcTexture_SpriteUV : MonoBehaviour
{
	public float _speed = 0f;
	public Vector2 _direction = Vector2.right;

	RawImage _rawImage = null;
	Renderer _renderer = null;

	void Awake()
	{
		_rawImage = GetComponent<RawImage>();
		_renderer = GetComponent<Renderer>();
	}

	void Update()
	{
		Vector2 delta = _direction * (_speed * Time.deltaTime);
		if (_rawImage != null)
		{
			Rect uv = _rawImage.uvRect;
			// Repeat wraps the offset into 0..1, so it never grows without limit: 0.95 plus 0.1
			// becomes 0.05.
			uv.position = new Vector2(Mathf.Repeat(uv.x + delta.x, 1f), Mathf.Repeat(uv.y + delta.y, 1f));
			_rawImage.uvRect = uv;
		}
		else if (_renderer != null && _renderer.material != null)
		{
			// Reading material gives this renderer its own instance, so only this object scrolls.
			Vector2 offset = _renderer.material.mainTextureOffset + delta;
			_renderer.material.mainTextureOffset = new Vector2(Mathf.Repeat(offset.x, 1f), Mathf.Repeat(offset.y, 1f));
		}
	}
}
