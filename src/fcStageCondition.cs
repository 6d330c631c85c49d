/*
 * Holds one stage event condition: which check to make, the logical operator that links it to the
 * previous condition, a comparison operator and three operands whose meaning depends on the type.
 * Save and Load use the same JSON keys, so a saved condition reloads unchanged.
 */
using UnityEngine;
using System;

[Serializable()]
public class fcStageCondition
{
	public enum Type
	{
		DeadAllEnemy,
		DeadOneEnemy,
		DeadGroupEnemy,
		CompareAllEnemyCount,
		CompareGroupEnemyCount,
        CompareOneEnemyHp,
        CompareStageTime,
		CompareWaveTime,
		CompareTimerTime,
		DeadAllHero,
		InBoundCircle,
	}

	public Type							_conditionType				= Type.DeadAllEnemy;
	/// <summary>
	/// fcStageConditionGroup.Init reads this: And joins the condition to the run before it, and any
	/// other value starts a new run.
	/// </summary>
	public fcE_LogicalOperatorType		_logicalOperatorType;
	public fcE_ComparisonOperatorType	_comparisonOperatorType;
	public int			_int_0						= 0;
	public float		_float_0					= 0.0f;
	public string		_string_0					= string.Empty;

	public fcStageCondition()
	{
	}

	public bool Save(SimpleJSON.JSONClass jsonNode)
	{
		jsonNode["ConditionType"]				= _conditionType.ToString();
        jsonNode["LogicalOperator"]         = _logicalOperatorType.ToString();
        jsonNode["ComparisonOperator"]      = _comparisonOperatorType.ToString();
        jsonNode["String_0"]                = _string_0;
        // Writing through AsInt and AsFloat stores the numbers under keys created on the spot.
        jsonNode["Int_0"].AsInt             = _int_0;
        jsonNode["Float_0"].AsFloat         = _float_0;
        return true;
	}

	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		// All three operator fields must hold valid enum names. An empty or unknown name makes
		// Enum.Parse throw, so the load fails.
		_conditionType				= (Type)System.Enum.Parse(_conditionType.GetType(), (string)jsonNode["ConditionType"]);
		_logicalOperatorType	= (fcE_LogicalOperatorType)System.Enum.Parse(_logicalOperatorType.GetType(), (string)jsonNode["LogicalOperator"]);
		_comparisonOperatorType	= (fcE_ComparisonOperatorType)System.Enum.Parse(_comparisonOperatorType.GetType(), (string)jsonNode["ComparisonOperator"]);
        _string_0               = (string)jsonNode["String_0"];
        _int_0                  = jsonNode["Int_0"].AsInt;
        _float_0                = jsonNode["Float_0"].AsFloat;
		return true;
	}
}
