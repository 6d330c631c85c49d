/*
 * Holds a named, indexed retreat position, filled from a SimpleJSON node.
 */
using UnityEngine;
using System;
[Serializable]
public class fcStageRetreatPosition
{
	public int		_index			= 0;
	public string	_name			= "RetreatPosition_0";
	public Vector3	_position		= Vector3.zero;
	
	public fcStageRetreatPosition(int index)
	{
		_name = "RetreatPosition_"+index;
		_index = index;
	}
	
	/// <summary>
	/// Always returns true; the constructor's name and index are overwritten.
	/// </summary>
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_name = jsonNode["Name"];
		_position = jsonNode["Position"].AsVector3;
		_index = jsonNode["Index"].AsInt;
		return true;
	}
}
