/*
 * Plain settings for one effect file: the scene it loads in, its size and its lifetime.
 */
using UnityEngine;

public class fcEffectListInfo
{
	public string			_fileName = string.Empty;
	public fcE_GAME_SCENE_TYPE	_loadScene;
	public float			_width;
	public float			_height;
	public float			_lifeTime;
}
