/*
 * Holds one checkpoint spawn point, with its index, name, position and facing plus a test hero key
 * and level, filled from a JSON node.
 */
using UnityEngine;
using System;

[Serializable()]
public class fcStageCheckPointSpawn
{
	public int				_index			= 0;
	public string			_name			= "CheckPointSpawn_0";
	public Vector3			_position		= Vector3.zero;
	public Vector3			_forward		= Vector3.forward;

	public int _testHeroKey = 0;
	public int _testHeroLevel = 0;

    /// <summary>
    /// Gives a default name built from the index. Load later overwrites both the name and the
    /// index.
    /// </summary>
    public fcStageCheckPointSpawn(int index)
    {
		_name	= "CheckPointSpawn_" + index.ToString();
		_index	= index;
    }

    /// <summary>
    /// Overwrites every field from the node and always returns true.
    /// </summary>
    public bool Load(SimpleJSON.JSONNode jsonNode)
    {		
		_name			= (string)jsonNode["Name"];
        _position       = jsonNode["Position"].AsVector3;

		_index			= jsonNode["Index"].AsInt;
		
		_forward		= jsonNode["Forward"].AsVector3;

		_testHeroKey = jsonNode["TestHeroKey"].AsInt;
		_testHeroLevel = jsonNode["TestHeroLevel"].AsInt;

		return true;
	}
}
