/*
 * Defines the golden frog's roaming area, with its centre, facing, box size and terrain placement
 * mode. fcGoldenFrogUpdater draws its random targets from these values.
 */
using UnityEngine;
using System;

[Serializable()]
public class fcStageGoldenFrog
{
	public fcE_SetPosType	_set_pos_type;
	
	public string			_name			= "GoldenFrog";
	public Vector3			_position		= Vector3.zero;
	public Vector3			_forward		= Vector3.forward;
	/// <summary>
	/// Only x and z are used when picking targets. Each is the full width of the area.
	/// </summary>
	public Vector3			_bound_size		= Vector3.one;
	
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_name			= (string)jsonNode["Name"];
		_position       = jsonNode["Position"].AsVector3;
		_forward		= jsonNode["Forward"].AsVector3;
		_bound_size		= jsonNode["BoundSize"].AsVector3;
		
		string		set_pos_type	= (string)jsonNode["SetPosType"];
		// An empty SetPosType leaves the enum at its default value.
		if(set_pos_type.Length > 0)
		{
			_set_pos_type	= (fcE_SetPosType)Enum.Parse(typeof(fcE_SetPosType), set_pos_type);
		}
		
		return true;
	}
}
