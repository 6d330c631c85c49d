/*
 * Holds one wave's worth of stage events and link groups, with the group's own state and position,
 * all built from JSON by Load. Each child is loaded by its own Load, and both lists are appended
 * to without clearing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable()]
public class fcStageEventGroup
{
    public string                   _name           = "EventGroup";
    public Vector3                  _position       = Vector3.zero;
	public global::fcE_StageEventState	_state			= global::fcE_StageEventState.Active;
	
	public int						_wave			= 0;
    public List<fcStageEvent>       _eventList      = new List<fcStageEvent>();
	public List<fcStageLinkGroup>	_linkGroupList	= new List<fcStageLinkGroup>();

    /// <summary>
    /// Sets the wave and a matching name. Load later replaces both.
    /// </summary>
    public fcStageEventGroup(int wave)
    {
        _name = "EventGroup_" + wave.ToString();
		_wave	= wave;
    }

    public bool Load(SimpleJSON.JSONNode jsonNode)
    {
		_name				= (string)jsonNode["Name"];
        _position           = jsonNode["Position"].AsVector3;
		// State is required. An empty or unknown name makes Enum.Parse throw.
		_state				= (fcE_StageEventState)System.Enum.Parse(_state.GetType(), (string)jsonNode["State"]);
		
		_wave				= jsonNode["Wave"].AsInt;
		
		var	json_event		= jsonNode["Event"];
		if(null != json_event)
		{
			for(int i = 0; i < json_event.Count; ++i)
			{
				// These arguments only shape a name that the event's Load replaces.
				var	evt			= new global::fcStageEvent(0, 0);
				
                evt.Load(json_event[i]);
				
				_eventList.Add(evt);
			}
		}
		
		var	json_link_group		= jsonNode["LinkGroup"];
		if(null != json_link_group)
		{
			for(int i = 0; i < json_link_group.Count; ++i)
			{
				var	link_group	= new fcStageLinkGroup(0);
				
				link_group.Load(json_link_group[i]);
				
				_linkGroupList.Add(link_group);
			}
		}
        return true;
    }
}
