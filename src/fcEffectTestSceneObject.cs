/*
 * Spawns a square grid of copies of one of two effect prefabs, with the grid size and prefab
 * chosen by a mode that advances each time Return is released. Start builds the grid for the
 * initial mode. Update steps the mode, wrapping back to None, and rebuilds. _CreateEffects
 * destroys the previous copies kept in the shared list before instantiating the new grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcEffectTestSceneObject : MonoBehaviour
{
	///=====================================================================
	///	<summary>
	/// <para> Private / Protected Types </para>
	///	</summary>
	///=====================================================================
	// 테스트 타입
	private enum TestType
	{
		/// <summary>
		/// None spawns nothing; after it the values pair up, two per grid size, alternating between
		/// the two prefabs.
		/// </summary>
		None = 0,
		Shuriken_5x5 = 1,
		PopcornFX_5x5 = 2,
		Shuriken_10x10 = 3,
		PopcornFX_10x10 = 4,
		Shuriken_20x20 = 5,
		PopcornFX_20x20 = 6,
		Shuriken_30x30 = 7,
		PopcornFX_30x30 = 8,
		
		/// <summary>
		/// Count is only a wrap marker: Update resets to None when the incremented value reaches
		/// it.
		/// </summary>
		Count = 9,
	}

	///=====================================================================
	///	<summary>
	/// <para> Private / Protected Variables </para>
	///	</summary>
	///=====================================================================
	private TestType _testType = TestType.None;
	/// <summary>
	/// Holds every instance of the current grid so the next rebuild can destroy them all.
	/// </summary>
	private List<GameObject> _effectObjectList = new List<GameObject>();

	///=====================================================================
	///	<summary>
	/// <para> Built-in Event Method </para>
	///	</summary>
	///=====================================================================
	//---------------------------------------------------------------------
	// Start
	//---------------------------------------------------------------------
	private void Start( )
	{
		// _testType starts as None, so this first call finds an empty list and returns without
		// spawning.
		_CreateEffects( );
	}

	//---------------------------------------------------------------------
	// Update
	//---------------------------------------------------------------------
	private void Update( )
	{
		if( Input.GetKeyUp( KeyCode.Return ) )
		{
			// Example: from PopcornFX_30x30 (8) the value becomes 9, equals Count, and wraps to
			// None, which clears the grid.
			_testType = ( TestType )((int)_testType + 1);
			if( (int)TestType.Count <= (int)_testType )
				_testType = TestType.None;

			_CreateEffects( );
		}
	}

	///=====================================================================
	///	<summary>
	/// <para> Private / Protected Methods </para>
	///	</summary>
	///=====================================================================
	//---------------------------------------------------------------------
	// _CreateEffects
	//---------------------------------------------------------------------
	private void _CreateEffects( )
	{
		foreach( GameObject obj in _effectObjectList )
			Destroy( obj );

		// Clearing right after queuing the destroys keeps the list from holding references to
		// removed objects when new ones are added.
		_effectObjectList.Clear( );

		// half is minus half the grid side, so the grid is centred on the origin.
		float half = -5.0f;
		int outCount = 0;
		int innerCount = 0;
		GameObject effectObject = null;
		switch( _testType )
		{
		case TestType.None:
			// Returning here after the clear leaves the scene empty for None.
			return;

		case TestType.Shuriken_5x5:
			{
				half = -2.5f;
				outCount = 5;
				innerCount = 5;
				effectObject = fcResourceManager.LoadPrefab( "Eff_test_0003.prefab", fcE_Preload_Type.None );
			}
			break;

		case TestType.PopcornFX_5x5:
			{
				half = -2.5f;
				outCount = 5;
				innerCount = 5;
				effectObject = fcResourceManager.LoadPrefab( "Fx_Popcorn_Test.prefab", fcE_Preload_Type.None );
			}
			break;

		case TestType.Shuriken_10x10:
			{
				half = -5.0f;
				outCount = 10;
				innerCount = 10;
				effectObject = fcResourceManager.LoadPrefab( "Eff_test_0003.prefab", fcE_Preload_Type.None );
			}
			break;

		case TestType.PopcornFX_10x10:
			{
				half = -5.0f;
				outCount = 10;
				innerCount = 10;
				effectObject = fcResourceManager.LoadPrefab( "Fx_Popcorn_Test.prefab", fcE_Preload_Type.None );
			}
			break;


		case TestType.Shuriken_20x20:
			{
				half = -10.0f;
				outCount = 20;
				innerCount = 20;
				effectObject = fcResourceManager.LoadPrefab( "Eff_test_0003.prefab", fcE_Preload_Type.None );
			}
			break;

		case TestType.PopcornFX_20x20:
			{
				half = -10.0f;
				outCount = 20;
				innerCount = 20;
				effectObject = fcResourceManager.LoadPrefab( "Fx_Popcorn_Test.prefab", fcE_Preload_Type.None );
			}
			break;

		case TestType.Shuriken_30x30:
			{
				half = -15.0f;
				outCount = 30;
				innerCount = 30;
				effectObject = fcResourceManager.LoadPrefab( "Eff_test_0003.prefab", fcE_Preload_Type.None );
			}
			break;

		case TestType.PopcornFX_30x30:
			{
				half = -15.0f;
				outCount = 30;
				innerCount = 30;
				effectObject = fcResourceManager.LoadPrefab( "Fx_Popcorn_Test.prefab", fcE_Preload_Type.None );
			}
			break;
		}

		// Example for 10x10: half is -5, so x and z each run -5, -4, … 4, placing 100 instances
		// one unit apart on the y = 0 plane.
		float x = half;
		float z = half;

		for( int i = 0 ; i < outCount ; ++i )
		{
			for( int k = 0 ; k < innerCount ; ++k )
			{
				 _effectObjectList.Add( Instantiate( effectObject, new Vector3( x, 0.0f, z ), Quaternion.identity ) );
				 ++z;
			}
			// z resets for each new column while x moves one unit per outer pass.
			z = half;
			++x;
		}
	}
}
