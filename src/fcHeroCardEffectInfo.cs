/*
 * Plain settings for a hero-card effect: its file, UI camera placement and field of view, and card
 * background and cover names.
 */
using UnityEngine;

public class fcHeroCardEffectInfo
{
	public int		_effectKey;
	public string	_fileName			= string.Empty;
	public Vector3	_uiCameraPosition	= Vector3.zero;
	public Vector3	_uiCameraRotation	= Vector3.zero;
	public float	_uiCameraFOV;

	public string _cardBg          = string.Empty;
	public string _cardCover       = string.Empty;
}
