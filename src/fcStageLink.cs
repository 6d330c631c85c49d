/*
 * Describes one link point: how to traverse it (run, jump or warp), its position and facing, a
 * terrain placement mode and an added height, read from JSON.
 */
using UnityEngine;
using System;

[Serializable()]
public class fcStageLink
{
	public enum Type
	{
		Run,
		Jump,
		Warp,
	}

    public string                   _name           = "Link";
    public Vector3                  _position       = Vector3.zero;
	public Vector3					_forward		= Vector3.forward;
	
	public Type						_type			= Type.Run;
	public fcE_SetPosType			_set_pos_type;
	public float					_add_height		= 10.0f;

    public fcStageLink()
    {
        _name   = "Link";
    }

    public bool Load(SimpleJSON.JSONNode jsonNode)
    {        
        // Name is not read, so it always stays "Link".
        _position               = jsonNode["Position"].AsVector3;
		_forward				= jsonNode["Forward"].AsVector3;

		// Type is required. An empty or unknown name makes Enum.Parse throw.
		_type					= (Type)System.Enum.Parse(_type.GetType(), (string)jsonNode["Type"]);
		
		string		set_pos_type	= (string)jsonNode["SetPosType"];
		if(set_pos_type.Length > 0)
		{
			_set_pos_type	= (fcE_SetPosType)Enum.Parse(typeof(fcE_SetPosType), set_pos_type);
		}

		float		add_height		= jsonNode["AddHeight"].AsFloat;
		// A missing AddHeight reads as 0, and any value of 0 or below keeps the default of 10.
		if(add_height > 0.0f)
		{
			_add_height		= add_height;
		}

		return true;
	}
}
