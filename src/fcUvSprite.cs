/*
 * Animates a sprite sheet on the renderer's material. It scales the texture to one cell, then
 * steps mainTextureOffset through the cells left to right, starting at the top row.
 */
using UnityEngine;

/// <summary>
/// uv sprite.
/// </summary>
public class fcUvSprite : MonoBehaviour
{

	public int m_iWidthCount = 1;		// 가로 개수
	public int m_iHeightCount = 1;		// 세로 개수
	public float m_fNextTime = 1.0f;	// 갱신주기
	
	private float _fAccum = 0.0f;		// uv를 갱신하기 위해 누적시킬 변수
	private float _fWidthTiling = 1.0f;	// 1 / m_iWidthCount
	private float _fHeightTiling = 1.0f;// 1 / m_iHeightCount
	
	void Start( )
	{
		if( GetComponent<Renderer>()==null || GetComponent<Renderer>().material==null )
		{
			enabled = false;
			return;
		}
		
		// Both counts must be positive, because each tiling is the reciprocal of its count.
		_fWidthTiling = 1.0f / m_iWidthCount;
		_fHeightTiling = 1.0f / m_iHeightCount;
		
		GetComponent<Renderer>().material.mainTextureScale = new Vector2( _fWidthTiling, _fHeightTiling );

	}

	void Update( )
	{
		// _fAccum counts frames, so an m_fNextTime of 2 advances two cells per second.
		_fAccum += Time.deltaTime * m_fNextTime;

		int iAccum		= (int)_fAccum;
		int iXAccum		= iAccum % m_iWidthCount;
		int iYAccum		= iAccum / m_iWidthCount;
		
		// Rows count down from the top. On a 2x2 sheet, frame 0 gives offset (0, 0.5) and frame 3
		// gives (0.5, 0).
		Vector2 v2UVGap = new Vector2( _fWidthTiling * iXAccum, _fHeightTiling * ( m_iHeightCount - 1 ) - _fHeightTiling * iYAccum );
		GetComponent<Renderer>().material.mainTextureOffset = v2UVGap;
	}
}
