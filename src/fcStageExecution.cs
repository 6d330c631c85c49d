/*
 * Describes one action an event performs: an execution type, a server-function subtype, and
 * generic operands whose meaning depends on the type. Save and Load use matching keys, so a saved
 * action reloads with the same values.
 */
using UnityEngine;
using System;

[Serializable()]
public class fcStageExecution
{
	public enum Type
	{
		None,
        CreateEnemyGroup,
        CreateAllyGroup,
        NextWave,
        ActivateEventGroup,
        ActivateEvent,
        KillAllEnemy,
        KillGroupEnemy,
        KillOneEnemy,
        ChangeAiState,
        PlayCutScene,
        SetMissionComplete,
        SetMissionFail,
        StartTimer,
        RemoveTimer,
		ActivateLink,
		SetRetreatPosition,
		ServerFunction,
	}
	
	public enum ServerFunctionType
	{
		NONE,
		OUTPOST_CLEAR_STEP,
		SET_POSITION,
	}

	public Type				_executionType				= Type.None;
	
	/// <summary>
	/// Changed by Load only when FunctionType is non-empty; otherwise it keeps NONE.
	/// </summary>
	public ServerFunctionType	_function_type		= ServerFunctionType.NONE;
	
	public int				_int_0						= 0;
	public float			_float_0					= 0.0f;
	public bool				_bool_0						= false;
	public string			_string_0					= string.Empty;
	public string			_string_1					= string.Empty;
	public Vector3			_vector3_0					= Vector3.zero;

	public fcStageExecution()
	{
	}

	public bool Save(SimpleJSON.JSONClass jsonNode)
	{
		jsonNode["ExecutionType"]           = _executionType.ToString();
        jsonNode["String_0"]                = _string_0;
        jsonNode["String_1"]                = _string_1;
		jsonNode["FunctionType"]			= _function_type.ToString();
        jsonNode["Int_0"].AsInt             = _int_0;
        jsonNode["Float_0"].AsFloat         = _float_0;
        // Writing through AsVector3 and AsBool stores the values under keys created on the spot.
        jsonNode["Vector3_0"].AsVector3		= _vector3_0;
        jsonNode["Bool_0"].AsBool			= _bool_0;
        return true;
	}

	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		// ExecutionType is required. An empty or unknown name makes Enum.Parse throw.
		_executionType				= (Type)System.Enum.Parse(_executionType.GetType(), (string)jsonNode["ExecutionType"]);
        _string_0               	= (string)jsonNode["String_0"];
        _string_1                	= (string)jsonNode["String_1"];
		
		string		function_type	= (string)jsonNode["FunctionType"];
		// FunctionType is optional. An empty string leaves the current value.
		if(function_type.Length > 0)
		{
			_function_type	= (ServerFunctionType)Enum.Parse(typeof(ServerFunctionType), function_type);
		}
		
        _int_0                  	= jsonNode["Int_0"].AsInt;
        _float_0                	= jsonNode["Float_0"].AsFloat;
        _vector3_0              	= jsonNode["Vector3_0"].AsVector3;
        _bool_0						= jsonNode["Bool_0"].AsBool;
        return true;
	}
}
