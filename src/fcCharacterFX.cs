/*
 * Adds and removes extra shader effects on a character by editing the material arrays of every
 * SkinnedMeshRenderer under a target object. Each Enable call builds or loads one material, gives
 * it a fixed marker name and appends it to each renderer. The matching Disable call strips any
 * material whose name contains that marker. EanbleRim also starts a ping-pong glow timer.
 * IllusionCharacter instead swaps the shader of the existing materials in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//-----------------------------------------------------------------
public class fcCharacterFX
{
	//----------------------------------------------
	static private string _outline_name              = "Outline_Material";		// 외곽선 Material명.
	static private string _silhouette_name           = "Silhouette_Material";		// 실루엣 Material명.
	static private string _water_fx_name             = "WaterFX_Material";		// 물 FX Material명.
	static private string _rim_name                  = "Rim_Material";			// 림 Material명.

	//----------------------------------------------
	static public void EanbleOutLine( GameObject taget, Color color, float scale_valse=0.0015f )
	{
		if( null == taget )
			return;

		// One new material is made per call and the same instance is appended to every renderer
		// handled in that call.
		Material material             = new Material( fcShaderSerializable._outline_shader );
		material.name                 = _outline_name;
		material.color                = color;
		material.SetFloat( fcShaderSerializable._id_line_scale, scale_valse );

		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			// The list is seeded with the renderer's current materials so the outline goes after
			// them and existing materials keep their order.
			List<Material> materialList = new List<Material>( smr.materials );

			foreach( Material mm in smr.materials )
			{
				// The check uses Contains rather than equality because materials read back through
				// Unity's materials property may carry a changed name. The return leaves the whole
				// method, so once a renderer already has the outline, no later renderer is
				// changed. For example, with renderers A (outlined) and B (not), B stays without
				// an outline.
				if( mm.name.Contains( _outline_name ) )
					return;
			}

			materialList.Add( material );
			smr.materials               = materialList.ToArray();
        }
	}

	//----------------------------------------------
	static public void DisableOutLine( GameObject taget )
	{
		if( null == taget )
			return;
				
		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			// A fresh list keeps only materials whose names lack the marker, so every copy of the
			// outline is removed. A renderer with none is written back with the same materials.
			List<Material> materialList = new List<Material>();
			
			foreach( Material mm in smr.materials )
			{
				if( false == mm.name.Contains( _outline_name ) )
					materialList.Add( mm );
			}
				
			smr.materials = materialList.ToArray();
		}
	}

	//----------------------------------------------
	static public void EanbleSilhouette( GameObject taget, Color color )
	{
		if( null == taget )
			return;
				
		// This follows the outline pattern but sets no scale property.
		Material material             = new Material( fcShaderSerializable._silhouette_shader );
		material.name                 = _silhouette_name;
		material.color                = color;
		
		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			List<Material> materialList = new List<Material>( smr.materials );
			
			foreach( Material mm in smr.materials )
			{
				// Same early return as the outline check: the first renderer that already has a
				// silhouette ends the whole call.
				if( mm.name.Contains( _silhouette_name ) )
					return;
			}
			
			materialList.Add( material );
			smr.materials = materialList.ToArray();
		}
	}

	//----------------------------------------------
	static public void DisableSilhouette( GameObject taget )
	{
		if( null == taget )
			return;
		
		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			// This mirrors DisableOutLine, filtering on the silhouette marker name instead.
			List<Material> materialList = new List<Material>();
			
			foreach( Material mm in smr.materials )
			{
				if( false == mm.name.Contains( _silhouette_name ) )
					materialList.Add( mm );
			}
			
			smr.materials = materialList.ToArray();
		}
	}

	//----------------------------------------------
	static public void EanbleWaterFX( GameObject taget, string material_name, string tag, Color color )
	{
		if( null == taget )
			return;

		// The material is loaded by name. If nothing is returned, the method exits before any
		// renderer is touched.
		Material material = fcResourceManager.Load<Material>( material_name, fcE_Preload_Type.None, true );
		if( null == material )
			return;

		// The loaded material is renamed to the marker so the duplicate check and DisableWaterFX
		// can find it whatever the asset is called.
		material.name   = _water_fx_name;
		material.color  = color;

		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			// Only renderers whose tag equals the given tag are changed. Untagged parts of the
			// character keep their materials.
			if( false == smr.CompareTag( tag ) )
				continue;

			List<Material> materialList = new List<Material>( smr.materials );

			for( int i=0; i<smr.materials.Length; ++i )
			{
				// A match ends the whole call, so later tagged renderers are skipped.
				if( smr.materials[i].name.Contains( _water_fx_name ) )
					return;
			}

			materialList.Add( material );
			smr.materials = materialList.ToArray();
		}
	}

	//----------------------------------------------
	static public void DisableWaterFX( GameObject taget, string tag )
	{
		if( null == taget )
			return;
		
		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			if( false == smr.CompareTag( tag ) )
				continue;

			List<Material> materialList = new List<Material>();

			for( int i=0; i<smr.materials.Length; ++i )
			{
				// Only tagged renderers are filtered here, so water materials on renderers with
				// other tags remain.
				if( false == smr.materials[i].name.Contains( _water_fx_name ) )
					materialList.Add( smr.materials[i] );
			}

			smr.materials = materialList.ToArray();
		}
	}

	//----------------------------------------------
	static public void EanbleRim( GameObject taget, Color color, float min_power=1f, float max_power=1.3f, float duration=1f )
	{
		if( null == taget )
			return;
		
		Material material             = new Material( fcShaderSerializable._rim_shader );
		material.name                 = _rim_name;
		material.color                = color;
		
		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			List<Material> materialList = new List<Material>( smr.materials );
			
			foreach( Material mm in smr.materials )
			{
				// Returning here also skips the timer start below. The glow only begins when the
				// loop finishes without finding an existing rim material.
				if( mm.name.Contains( _rim_name ) )
					return;
			}
			
			materialList.Add( material );
			smr.materials = materialList.ToArray();
		}

		// The glow runs between min_power and max_power over duration. With the defaults it goes
		// from 1 to 1.3 over 1.
		fcTimerPingPong_RimGlow.Begin( taget, min_power, max_power, duration );
	}

	//----------------------------------------------
	static public void IllusionCharacter( GameObject taget, Color color )
	{
		if( null == taget )
			return;

		SkinnedMeshRenderer[] renderer = taget.GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach( SkinnedMeshRenderer smr in renderer )
		{
			foreach( Material mm in smr.materials )
			{
				// The shader is replaced on every existing material and no material is added, so
				// none of the Disable methods undo this.
				mm.shader = fcShaderSerializable._dead_shader;
				// Both color properties receive the same color.
				mm.SetColor( fcShaderSerializable._id_color, color );
				mm.SetColor( fcShaderSerializable._id_dead_color, color );
			}
		}
	}
}
