/*
 * Holds one obstacle's name, index, position, forward and scale, filled from a SimpleJSON node.
 */
using UnityEngine;
using System;
[Serializable]
public class fcStageObstacle
{
	public int		_index			= 0;
	public string	_name			= "Spawn_0";
	public Vector3	_position		= Vector3.zero;
	public Vector3	_forward		= Vector3.forward;
	public Vector3	_scale			= Vector3.one;

	public fcStageObstacle(int index)
	{
		_name = "Obstacle_"+index;
		_index = index;
	}
	
	/// <summary>
	/// Always returns true; the node's name and index replace those set by the constructor.
	/// </summary>
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_name = jsonNode["Name"];
		_position = jsonNode["Position"].AsVector3;
		_index = jsonNode["Index"].AsInt;
		_forward = jsonNode["Forward"].AsVector3;
		_scale = jsonNode["Scale"].AsVector3;
		return true;
	}
}
