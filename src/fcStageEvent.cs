/*
 * Describes one stage event: its position and state, an order number, a loop flag, its condition
 * groups and the executions it runs. Load builds the children from JSON, and the Add methods build
 * events in code. Init arranges the condition groups into runs in _sortedConditionGroupList by the
 * same And rule fcStageConditionGroup.Init applies to conditions. It does not call each group's
 * own Init, so those must be prepared separately.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable()]
public class fcStageEvent
{  
    public enum DisplayType
    {
        None,
        Prefab,
    }

    public string                       _name           = "Event";
    public Vector3                      _position       = Vector3.zero;
	public global::fcE_StageEventState	_state			= global::fcE_StageEventState.Active;
	
	public int							_orderNo		= 0;
	public bool							_loop			= false;
	public List<fcStageConditionGroup>	_conditionGroupList	= new List<fcStageConditionGroup>();
	public List<fcStageExecution>		_executionList			= new List<fcStageExecution>();
	
	/// <summary>
	/// Filled only by Init. It stays empty until Init runs and goes stale if the group list changes
	/// afterwards.
	/// </summary>
	List<List<global::fcStageConditionGroup>>	_sortedConditionGroupList	= new List<List<global::fcStageConditionGroup>>();

    /// <summary>
    /// The name includes wave and order number, but _orderNo itself keeps 0 until Load reads
    /// OrderNo.
    /// </summary>
    public fcStageEvent(int wave, int orderNo)
    {
        _name = "Event_" + wave.ToString() + "_" + orderNo.ToString();
    }
	
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_name				= (string)jsonNode["Name"];
        _position           = jsonNode["Position"].AsVector3;
		_orderNo			= jsonNode["OrderNo"].AsInt;
		// State is required. An empty or unknown name makes Enum.Parse throw.
		_state				= (fcE_StageEventState)System.Enum.Parse(_state.GetType(), (string)jsonNode["State"]);
		_loop				= jsonNode["Loop"].AsBool;
		
		var	json_condition_group	= jsonNode["ConditionGroup"];
		if(null != json_condition_group)
		{
			for(int i = 0; i < json_condition_group.Count; ++i)
			{
				var	condition_group				= new fcStageConditionGroup();
				
				condition_group.Load(json_condition_group[i]);
				
				_conditionGroupList.Add(condition_group);
			}
		}
		
		var	json_execution	= jsonNode["Execution"];
		if(null != json_execution)
		{
			for(int i = 0; i < json_execution.Count; ++i)
			{
				var	execution			= new fcStageExecution();
				
				execution.Load(json_execution[i]);
				
				_executionList.Add(execution);
			}
		}

		return true;
	}
	
	public void AddConditionGroup()
	{
		var	condition_group	= new fcStageConditionGroup();
		
		// A new group starts with one default condition, so it is never empty.
		condition_group.AddCondition();
		_conditionGroupList.Add(condition_group);
	}
	public void AddConditionGroup(int index)
	{
		var	condition_group	= new fcStageConditionGroup();
		
		condition_group.AddCondition();
		_conditionGroupList.Insert(index, condition_group);
	}
	
	public void AddExecution()
	{
		_executionList.Add(new fcStageExecution());
	}
	public void AddExecution(int index)
	{
		// Inserting at an index outside 0..Count throws ArgumentOutOfRangeException.
		_executionList.Insert(index, new fcStageExecution());
	}
	
	public void Init()
	{
		_sortedConditionGroupList.Clear();
		
		var	list	= new List<fcStageConditionGroup>();
		// Groups with operators [Or, And, And, Or] give [[0,1,2],[3]], and a single group gives
		// [[0]]. The first group's own operator is never checked.
		for(int i = 0, i_max = _conditionGroupList.Count; i < i_max; ++i)
		{
			var	condition_group	= _conditionGroupList[i];
			
			if(i == 0)
			{
				list.Add(condition_group);
			}
			else if(condition_group._logicalOperatorType == fcE_LogicalOperatorType.And)
			{
				list.Add(condition_group);
			}
			else
			{
				if(0 < list.Count)
				{
					_sortedConditionGroupList.Add(list);
				}
				
				list	= new List<fcStageConditionGroup>();
				list.Add(condition_group);
			}
		}
		
		if(list.Count > 0)
		{
			_sortedConditionGroupList.Add(list);
		}
	}
}
