/*
 * Abstract per-scene UI contract: a scene type plus preload, UI-load, start, update and end hooks.
 */
using UnityEngine;

public abstract class fcUIScene
{
	public abstract fcE_GAME_SCENE_TYPE p_scene_type { get; }
	public abstract void Preload( );
	public abstract void LoadSceneUI( );
	public abstract void Start();
	public abstract void Update();
	public abstract void End();
}
