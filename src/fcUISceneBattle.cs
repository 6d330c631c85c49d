/*
 * Battle scene UI: queues the global tooltip and battle prefabs for preload, then loads them onto
 * the top and base canvases. Its start, update and end hooks do nothing.
 */
using UnityEngine;

public class fcUISceneBattle : fcUIScene
{
	public override fcE_GAME_SCENE_TYPE p_scene_type
	{
		get
		{
			return fcE_GAME_SCENE_TYPE.BattleScene;
		}
	}

	public override void Preload()
	{
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, "UX_Global_Tooltip");
		fcResourceManager.AddPreloadPrefab( fcE_Preload_Type.None, "UIB_Battle2");
	}
	public override void LoadSceneUI()
	{
		fcSingleton<fcUIManager>.Instance.LoadUI( "UX_Global_Tooltip", fcE_Canvas_SortOrder.TopUI, true);
		fcSingleton<fcUIManager>.Instance.LoadUI( "UIB_Battle2", fcE_Canvas_SortOrder.BaseUI, true, true);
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
