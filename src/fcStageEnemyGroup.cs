/*
 * Describes one spawnable enemy group: its name, position, index, level, grade, skill level, spawn
 * mode and range, the enemies in it, and its checkpoint spawn points. Load reads the scalar fields
 * and then builds each child with its own Load. The lists are appended to and never cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable()]
public class fcStageEnemyGroup
{
	public enum fcE_Spawn_Type
	{
		Normal,
		Range,
	}
	
    public string                       _name           = "EnemyGroup_0";
    public Vector3                      _position       = Vector3.zero;
	public int							_index			= 0;
	public int							_level			= 0;		
	/// <summary>
	/// Parsed only when the Grade string is non-empty, so a missing grade keeps Grade1.
	/// </summary>
	public HERO_GRADE_TYPE							_grade			= HERO_GRADE_TYPE.Grade1;
	public int							_skill_level	= 0;
	public fcE_Spawn_Type				_spawn_type		= fcE_Spawn_Type.Normal;
	public float						_spawn_range	= 1.0f;
    public List<fcStageEnemy>           _enemyList      = new List<fcStageEnemy>();
	public List<fcStageCheckPointSpawn>			_checkPointSpawnList = new List<fcStageCheckPointSpawn>();

    public fcStageEnemyGroup(int index)
    {
        _name = "EnemyGroup_" + index.ToString();
		_index	= index;
    }
	
    public bool Load(SimpleJSON.JSONNode jsonNode)
    {
		_name			= (string)jsonNode["Name"];
        _position       = jsonNode["Position"].AsVector3;

		_index			= jsonNode["Index"].AsInt;
		_level			= jsonNode["Level"].AsInt;
		if(!String.IsNullOrEmpty((string)jsonNode["Grade"]))
			_grade = (HERO_GRADE_TYPE)System.Enum.Parse (_grade.GetType (), (string)jsonNode ["Grade"]);

		_skill_level	= jsonNode["SkillLevel"].AsInt;

		string			spawn_type	= (string)jsonNode["SpawnType"];
		// A missing or empty SpawnType keeps Normal.
		if(!String.IsNullOrEmpty(spawn_type))
		{
			_spawn_type	= (fcE_Spawn_Type)Enum.Parse(typeof(fcE_Spawn_Type), spawn_type);
		}
		
		// A missing SpawnRange reads as 0 and replaces the default of 1.0.
		_spawn_range	= jsonNode["SpawnRange"].AsFloat;
		
        var     enemyNodes = jsonNode["Enemy"];
        if(null != enemyNodes)
        {
            for(int i = 0; i < enemyNodes.Count; ++i)
            {
                // The name built from these arguments is replaced when Load reads Name.
                var     enemy    = new global::fcStageEnemy(0, 0);

                enemy.Load(enemyNodes[i]);
                _enemyList.Add(enemy);
            }
        }

		var		checkPointSpawn		= jsonNode["CheckPointSpawn"];
		if(null != checkPointSpawn)
		{
			for(int i = 0; i < checkPointSpawn.Count; ++i)
			{
				var		spawn		= new fcStageCheckPointSpawn(0);
				
				spawn.Load(checkPointSpawn[i]);
				_checkPointSpawnList.Add(spawn);
			}
		}
        return true;
    }
}
