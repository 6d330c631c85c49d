/*
 * Holds an ordered list of conditions, with a logical operator for the group as a whole. Load
 * appends conditions read from JSON, and Save writes the operator and then each condition as an
 * element of a Condition array. Init splits the flat list into runs in _sortedConditionList and
 * must be called again after the list changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable()]
public class fcStageConditionGroup
{
	public fcE_LogicalOperatorType	_logicalOperatorType;
	public List<fcStageCondition>	_conditionList			= new List<fcStageCondition>();
	
	List<List<global::fcStageCondition>>	_sortedConditionList	= new List<List<global::fcStageCondition>>();

	public fcStageConditionGroup()
	{
	}
	
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_logicalOperatorType	= (fcE_LogicalOperatorType)System.Enum.Parse(_logicalOperatorType.GetType(), (string)jsonNode["LogicalOperator"]);
		// Load appends to the existing list without clearing it, so loading twice duplicates the
		// conditions.
		var	json_condition		= jsonNode["Condition"];
		if(null != json_condition)
		{
			for(int i = 0; i < json_condition.Count; ++i)
			{
				var	condition				= new fcStageCondition();
				
				condition.Load(json_condition[i]);
				
				_conditionList.Add(condition);
			}
		}
		
		return true;
	}
	public bool Save(SimpleJSON.JSONClass jsonNode)
	{	
		jsonNode["LogicalOperator"]		= _logicalOperatorType.ToString();
		
		foreach(var condition in _conditionList)
		{
			var	json_class	= new SimpleJSON.JSONClass();
			// Index -1 appends. On the first pass it also creates the Condition array under the
			// key.
			jsonNode["Condition"][-1] = json_class;
			condition.Save(json_class);
		}
		
		return true;
	}
	
	public void AddCondition()
	{
		_conditionList.Add(new fcStageCondition());
	}
	public void AddCondition(int index)
	{
		// Inserting at an index outside 0..Count throws ArgumentOutOfRangeException.
		_conditionList.Insert(index, new fcStageCondition());
	}
	
	public void Init()
	{
		_sortedConditionList.Clear();
		
		var	list	= new List<fcStageCondition>();
		// A run starts at the first condition and at each condition whose operator is not And, and
		// following And conditions join it. Operators [Or, And, Or, And, Or] give
		// [[0,1],[2,3],[4]]. The first condition's own operator is never checked.
		for(int i = 0, i_max = _conditionList.Count; i < i_max; ++i)
		{
			var	condition	= _conditionList[i];
			
			if(i == 0)
			{
				list.Add(condition);
			}
			else if(condition._logicalOperatorType == fcE_LogicalOperatorType.And)
			{
				list.Add(condition);
			}
			else
			{
				if(0 < list.Count)
				{
					_sortedConditionList.Add(list);
				}
				
				list	= new List<fcStageCondition>();
				list.Add(condition);
			}
		}
		
		if(list.Count > 0)
		{
			_sortedConditionList.Add(list);
		}
	}
}
