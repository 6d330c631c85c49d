/*
 * Holds an ordered list of link points, with the group's index, a time value, position and facing,
 * all read from JSON. Enemies and event groups own instances of it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable()]
public class fcStageLinkGroup
{
	public int					_index				= 0;
	public float				_link_time			= 0.0f;
	public string				_name				= "LinkGroup";
	public Vector3				_position			= Vector3.zero;
	public Vector3				_forward			= Vector3.forward;
	public List<fcStageLink>	_linkList			= new List<fcStageLink>();
	
    /// <summary>
    /// Gives a default name from the index. Load replaces both the name and the index.
    /// </summary>
    public fcStageLinkGroup(int index)
    {
        _name = "LinkGroup_" + index.ToString();
		_index	= index;
    }
	
    public bool Load(SimpleJSON.JSONNode jsonNode)
    {
		_name			= (string)jsonNode["Name"];
        _position       = jsonNode["Position"].AsVector3;
		_forward		= jsonNode["Forward"].AsVector3;
		_index			= jsonNode["Index"].AsInt;
		_link_time		= jsonNode["LinkTime"].AsFloat;
		
        var     linkNodes = jsonNode["Link"];
        // Links are appended in JSON order, and Load never clears earlier ones.
        if(null != linkNodes)
        {
            for(int i = 0; i < linkNodes.Count; ++i)
            {
                var     link    = new fcStageLink();

                link.Load(linkNodes[i]);
                
				_linkList.Add(link);
            }
        }
        return true;
    }
}
