/*
 * Describes one enemy placement: its name and a hash of that name, position and facing, a primary
 * and a secondary data key each with a creation rate, two behaviour flags, and an optional link
 * group, all read from JSON.
 */
using UnityEngine;
using System;

[Serializable()]
public class fcStageEnemy
{
    public string			_name				= "Enemy";
	public Vector3         _position           = Vector3.zero;
    public int              _dataKey            = 0;
    /// <summary>
    /// Stays at 100 when the JSON has no CreateRate key.
    /// </summary>
    public float            _create_rate        = 100.0f;
	public int				_dataKey2			= 0;
	public float			_create_rate2		= 0.0f;
	public Vector3			_forward			= Vector3.forward;

	public bool				_isNoAgent			= false;
	public bool				_isNoSpawnAnimation	= false;
	/// <summary>
	/// Stays 0 until Load hashes the loaded name. The name built by the constructor is never
	/// hashed.
	/// </summary>
	public uint				_hash				= 0;

	public fcStageLinkGroup	_link_group			= null;

    public fcStageEnemy(int groupIndex, int index)
    {
        _name = "Enemy_" + groupIndex.ToString() + "_" + index.ToString();
    }

    public bool Load(SimpleJSON.JSONNode jsonNode)
    {
		_name					= (string)jsonNode["Name"];
		_hash					= string_Expension.Hash(_name);
        _position               = jsonNode["Position"].AsVector3;
        _dataKey                = jsonNode["DataKey"].AsInt;
		// A missing key comes back as a lazy-creator node whose AsFloat reads 0. The check keeps
		// the default of 100 instead.
		if(jsonNode["CreateRate"] is SimpleJSON.JSONLazyCreator == false)
        	_create_rate            = jsonNode["CreateRate"].AsFloat;
		_dataKey2				= jsonNode["DataKey2"].AsInt;
		_create_rate2			= jsonNode["CreateRate2"].AsFloat;
		_forward				= jsonNode["Forward"].AsVector3;
		_isNoAgent				= jsonNode["IsNoAgent"].AsBool;
		_isNoSpawnAnimation		= jsonNode["IsNoSpawnAnimation"].AsBool;

		var	link_group_list	= jsonNode["LinkGroup"];
		// Only the first entry of the LinkGroup array is used.
		if(null != link_group_list && link_group_list.Count > 0)
		{
			this._link_group	= new fcStageLinkGroup(0);
			this._link_group.Load(link_group_list[0]);
		}

		return true;
	}
}
