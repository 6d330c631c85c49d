/*
 * Groups spawn points: Load reads the group's name, index and position, then builds one
 * fcStageSpawn for each element of the node's Spawn array.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[Serializable]
public class fcStageSpawnGroup
{
	public int			_index			= 0;
	public string		_name			= "SpawnGroup_0";
	public Vector3		_position		= Vector3.zero;
	public List<fcStageSpawn>	_spawn_list	= new List<fcStageSpawn>();
	
	public fcStageSpawnGroup(int index)
	{
		_name = "SpawnGroup_"+index;
		_index = index;
	}
	
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		_name = jsonNode["Name"];
		_position = jsonNode["Position"].AsVector3;		
		_index = jsonNode["Index"].AsInt;

		// Spawns are appended and not replaced, so loading twice duplicates them. The index 0
		// passed to each constructor is overwritten by that spawn's own Load.
		SimpleJSON.JSONNode spawn = jsonNode["Spawn"];
		if(null != spawn)
		{
			for(int i = 0; i < spawn.Count; ++i)
			{
				fcStageSpawn spawns = new fcStageSpawn(0);
				spawns.Load(spawn[i]);
				_spawn_list.Add(spawns);
			}
		}
		
		return true;
	}
}
