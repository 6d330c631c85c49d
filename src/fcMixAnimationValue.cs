/*
 * Leaf frame that reads its mix animation type from the node's AnimType string and never accepts
 * children.
 */
using System;
using UnityEngine;

public class fcMixAnimationValue : fcFrameEdit
{
	public fcE_Mix_Anim_Type _anim_type;
	
	public fcMixAnimationValue( string name ,SimpleJSON.JSONNode node) : base(name, node)
	{
		
	}
    
	protected override fcFrameEdit _AddChild( SimpleJSON.JSONNode node , string classType , string animName)
    {
        return null;
    }

    protected override bool _Load(SimpleJSON.JSONNode node)
    {		
		string type = (string)node["AnimType"];
		
		// Enum.Parse is case-sensitive here and throws when the string names no fcE_Mix_Anim_Type
		// member.
		_anim_type = (fcE_Mix_Anim_Type)Enum.Parse(typeof(fcE_Mix_Anim_Type), type);
		
        return true;
    }
}
