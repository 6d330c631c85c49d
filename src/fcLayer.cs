/// <summary>
/// Holds the layer indices, physics masks, camera culling masks and tag names in one place. Each
/// mask sets the bit 1 &lt;&lt; layer for every layer it includes; for example
/// p_mask_cameraHitZoomAdjust is (1 &lt;&lt; 11) | (1 &lt;&lt; 12) = 2048 + 4096 = 6144.
/// p_cullmask_cutscene_cam is built on p_cullmask_battle_cam plus the cutscene character, cutscene
/// effect and cutscene-only layers, so any layer added to the battle mask also shows in cutscenes.
/// Layer numbers must stay within 0 to 31 so every mask fits in an int.
/// </summary>
public static class fcLayer
{
	const int DEFAULT = 0;
	const int TERRAIN = 11;
	const int BACKGROUND = 12;
	const int MINIMAP = 13;
	public static int p_transparent_fx { get { return 1; } }
	public static int p_ui { get { return 5; } }
	public static int p_character { get { return 8; } }
	public static int p_character_cutscene { get { return 9; } }
	public static int p_transparent_fx_cutscene { get { return 10; } }
	public static int p_disable_render { get { return 14; } }
	public static int p_object_combine_mesh { get { return 15; } }
	public static int p_only_cutscene { get { return 16; } }
	public static int p_uiEffect { get { return 17; } }

	public static int p_mask_character_all { get { return (1 << p_character) | (1 << p_character_cutscene); } }
	public static int p_mask_characterMovement { get { return 1 << TERRAIN; } }
	public static int p_mask_cameraHitZoomAdjust { get { return (1 << TERRAIN) | (1 << BACKGROUND); } }
	public static int p_mask_cameraHitObjectHide { get { return (1 << BACKGROUND) | (1 << p_object_combine_mesh); } }
	public static int p_pick_terrain { get { return 1 << TERRAIN; } }
	public static int p_pick_minimap { get { return 1 << MINIMAP; } }

	public static int p_cullmask_battle_cam { get { return (1 << DEFAULT) | (1 << p_transparent_fx) | (1 << p_character) | (1 << TERRAIN) | (1 << BACKGROUND) | (1 << p_object_combine_mesh); } }
	public static int p_cullmask_cutscene_cam { get { return p_cullmask_battle_cam | (1 << p_character_cutscene) | (1 << p_transparent_fx_cutscene) | (1 << p_only_cutscene); } }
	public static int p_cullmask_render_cam { get { return (1 << p_character) | (1 << p_transparent_fx); } }
	public static int p_cullmask_character_preview { get { return (1 << p_character) | (1 << p_transparent_fx); } }

	public static string p_tag_no_hide_character { get { return "NoHideCharacter"; } }
	public static string p_tag_fx_background { get { return "FxBackground"; } }
}
