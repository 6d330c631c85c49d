/*
 * Holds a spawn point's name, index, position and facing, plus a test hero key and level, read
 * from a SimpleJSON node.
 */
using UnityEngine;
using System;
[Serializable]
public class fcStageSpawn
{
	public int		_index			= 0;
	public int		_testHeroKey = 0;
	public int		_testHeroLevel = 0;
	public string	_name			= "Spawn_0";
	public Vector3	_position		= Vector3.zero;
	public Vector3	_forward		= Vector3.forward;
	
	public fcStageSpawn(int index)
	{
		_name = "Spawn_"+index;
		_index = index;
	}
	
	/// <summary>
	/// Always returns true; every field, including the constructor's name and index, comes from the
	/// node.
	/// </summary>
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_name = jsonNode["Name"];
		_position = jsonNode["Position"].AsVector3;
		_index = jsonNode["Index"].AsInt;
		_forward = jsonNode["Forward"].AsVector3;
		_testHeroKey = jsonNode["TestHeroKey"].AsInt;
		_testHeroLevel = jsonNode["TestHeroLevel"].AsInt;
		return true;
	}
}
