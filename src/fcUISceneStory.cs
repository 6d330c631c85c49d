/*
 * Story scene UI that reports the story scene type, with every lifecycle hook left empty.
 */
using UnityEngine;

public class fcUISceneStory : fcUIScene
{
	public override fcE_GAME_SCENE_TYPE p_scene_type
	{
		get
		{
			return fcE_GAME_SCENE_TYPE.StoryScene;
		}
	}

	public override void Preload()
	{
	}

	public override void LoadSceneUI()
	{
	}

	public override void Start()
	{
	}
	public override void Update()
	{
	}
	public override void End()
	{
	}
}
