using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// One stage area with its groups of spawns, enemies, events, links and obstacles, plus derived
/// enemy score and wave data.
/// </summary>
[Serializable]
public class fcStageSector
{
    public enum fcE_Clear_Display_Type
    {
        Normal = 0, // 적당한 곳을 카메라가 움직인다.
        PersonalView = 1, //  정해진 포지션을 카메라가 본다.
    }
	public int				_index			= 0;
	public string			_name			= "Sector";
	public Vector3			_position		= Vector3.zero;
	public Vector3			_size			= Vector3.one;
	public string			_bgm			= string.Empty;
	public string			_bgm2			= string.Empty;
	public bool				_isShowBound	= true;

	public fcE_Clear_Display_Type _clear_display_type = fcE_Clear_Display_Type.Normal;

	public List<fcStageSpawnGroup>		_spawnGroupList		= new List<fcStageSpawnGroup>();
	public List<fcStageEnemyGroup>		_enemyGroupList		= new List<fcStageEnemyGroup>();
	public List<fcStageEventGroup>		_eventGroupList		= new List<fcStageEventGroup>();
	public List<fcStageLinkGroup>		_linkGroupList		= new List<fcStageLinkGroup>();	
	public List<fcStageObstacle>		_obstacleList		= new List<fcStageObstacle>();
	public fcStageGoldenFrog			_golden_frog		= null;
	public List<fcStageRetreatPosition>	_retreatPositionList		= new List<fcStageRetreatPosition>();
	
	
	// 스테이지의 에너미 아이디로 몬스터를 가져오기 위해서
	Dictionary<uint, fcStageEnemy> _enemy_list= new Dictionary<uint, fcStageEnemy>();

	// 스테이지 정보를 보기에 따라 점수를 수집하고 어떤 정보들을 가지고 있는지 가지고 있는다.
	public List<fcStageEnemyGroup> _enemy_score_list = new List<fcStageEnemyGroup>();

	public List<int>	_wave_event_group_index = new List<int>();
	public List<int>	_display_monster		= new List<int>();
	public List<StageFeatureType> _stage_feature_types = new List<StageFeatureType>();

	public fcStageSector(int index)
	{
		_name = "Sector_"+index;
		_index = index;
	}

	/// <summary>
	/// Only the two derived lists and the enemy lookup are cleared; every other list is appended
	/// to, so loading the same sector twice doubles its groups.
	/// </summary>
	public bool Load(SimpleJSON.JSONNode jsonNode)
	{
		// 보스 스테이지에서 해당 데이터가 계속 쌓이는 것을 막기 위해. (다이나믹 스테이지)
		_enemy_score_list.Clear();
		_wave_event_group_index.Clear();
		_enemy_list.Clear();

		_name = jsonNode["Name"];
		_position = jsonNode["Position"].AsVector3;
		_index = jsonNode["Index"].AsInt;
		_size = jsonNode["Size"].AsVector3;
		_bgm = jsonNode["Bgm"];
		_bgm2 = jsonNode ["Bgm2"];

        // A missing key keeps the current display type. An unknown name makes Enum.Parse throw.
        if (jsonNode ["ClearDisplayType"] != null) // 없을 수 있다.
        {
            this._clear_display_type = (fcE_Clear_Display_Type)Enum.Parse(typeof(fcE_Clear_Display_Type), jsonNode ["ClearDisplayType"]);
        }

		_isShowBound = jsonNode["IsShowBound"].AsBool;
		SimpleJSON.JSONNode display_monster = jsonNode ["DisplayMonster"];
		if (null != display_monster)
		{
			for ( int iidx = 0; iidx < display_monster.Count; ++iidx )
			{
				_display_monster.Add(display_monster[iidx]["Key"].AsInt);
			}
		}

		SimpleJSON.JSONNode features = jsonNode ["StageFeatureType"];
		if (null != features) {

			for (int iidx = 0; iidx < features.Count; ++iidx) {
				_stage_feature_types.Add(fcDataType.GetStageFeatureType(features [iidx] ["Type"]));
			}
		}

		SimpleJSON.JSONNode spawn = jsonNode["SpawnGroup"];
		if(null != spawn)
		{
			for(int i = 0; i < spawn.Count; ++i)
			{
				fcStageSpawnGroup spawngroup = new fcStageSpawnGroup(0);
				spawngroup.Load(spawn[i]);
				_spawnGroupList.Add(spawngroup);
			}
		}
		
		SimpleJSON.JSONNode enemyGroup = jsonNode["EnemyGroup"];
		if(null != enemyGroup)
		{
			for(int i=0;i<enemyGroup.Count;++i)
			{
				fcStageEnemyGroup enemyGrp = new fcStageEnemyGroup(0);
				enemyGrp.Load(enemyGroup[i]);
				_enemyGroupList.Add(enemyGrp);

				// 미리 체크해 놓았던 정보들로 사전 생성 후에 추가한다.
				for(int iidx = 0; iidx < enemyGrp._enemyList.Count; iidx++)
					_enemy_list.Add(enemyGrp._enemyList[iidx]._hash, enemyGrp._enemyList[iidx]);
			}
		}
		
		SimpleJSON.JSONNode eventGroup = jsonNode["EventGroup"];
		if(null != eventGroup)
		{
			for(int i=0;i<eventGroup.Count;++i)
			{
				fcStageEventGroup evnt = new fcStageEventGroup(0);
				evnt.Load(eventGroup[i]);
				_eventGroupList.Add(evnt);
			}
		}
		
		SimpleJSON.JSONNode linkGroup = jsonNode["LinkGroup"];
		if(null != linkGroup)
		{
			for(int i=0;i<linkGroup.Count;++i)
			{
				fcStageLinkGroup link = new fcStageLinkGroup(0);
				link.Load(linkGroup[i]);
				_linkGroupList.Add(link);
			}
		}	
		
		SimpleJSON.JSONNode obstacle = jsonNode["Obstacle"];
		if(null != obstacle)
		{
			for(int i = 0; i < obstacle.Count; ++i)
			{
				fcStageObstacle obstacles = new fcStageObstacle(0);
				obstacles.Load(obstacle[i]);
				_obstacleList.Add(obstacles);
			}
		}
		
		SimpleJSON.JSONNode golden_frog = jsonNode["GoldenFrog"];
		if(null != golden_frog)
		{
			// Only the last entry in the GoldenFrog array is kept.
			for(int i = 0; i < golden_frog.Count; ++i)
			{
				fcStageGoldenFrog gold_frog = new fcStageGoldenFrog();
				gold_frog.Load(golden_frog[i]);
				_golden_frog = gold_frog;
			}
		}

		SimpleJSON.JSONNode root = jsonNode["RetreatPosition"];
		if(null != root)
		{
			for(int i = 0; i < root.Count; ++i)
			{
				fcStageRetreatPosition rp = new fcStageRetreatPosition(0);
				rp.Load(root[i]);
				_retreatPositionList.Add(rp);
			}
		}

		// This must follow the event and enemy group loads, because it cross-references both
		// lists.
		_CollectStageEnemyScore();
		return true;
	}
	
	public void	OnDrawGizmos()
	{
		Gizmos.DrawWireCube(_position, _size);
		
		// Numbered gizmo icons exist only for sector indices 1 to 15.
		if(_index > 0 && _index <= 15)
		{
			Gizmos.DrawIcon(_position, _index.ToString() + ".png", false);
		}
		
		for(int i=0;i<_spawnGroupList.Count;++i)
		{
			for(int j=0;j<_spawnGroupList[i]._spawn_list.Count;++j)
			{
				Gizmos.DrawIcon(_spawnGroupList[i]._spawn_list[j]._position, "spawn.png", false);
			}
		}
	}

	public fcStageEventGroup GetEventGroup(int wave)
	{
		// Returns the first group for that wave, or null when no group has it.
		return _eventGroupList.Find((item) => { return item._wave == wave; } );
	}
	
	// 해당 enemy_id를 포함하고 있는 몬스터의 정보를 리턴해 준다.
	public fcStageEnemy	GetStageEnemy(uint hash)
	{
		fcStageEnemy	out_value = null;

		if(_enemy_list.TryGetValue(hash, out out_value))
			return out_value;

		return null;
	}

	/// <summary>
	/// Enemy groups are matched by name through an execution's _string_0. A group referenced twice
	/// is added twice to the score list.
	/// </summary>
	private void _CollectStageEnemyScore()
	{
		// stage에 나오는 이벤트들을 빼서, 각 이벤트 단계별로 생성되는 몬스터들의 점수를 가지고 있는다.
		for (int iidx = 0; iidx < _eventGroupList.Count; ++iidx )
		{
			fcStageEventGroup	EventGroupInfo = _eventGroupList[iidx];

			if( EventGroupInfo == null )
				continue;

			// 스테이지당 시간 체크를 해주어야 하기 때문에, 몬스터 생성하는 것이 없을 수도 있다...
			bool	has_enemy_group = false;

			// 이벤트 그룹의 이벤트에 몇개, 몬스터를 생성하는지 체크한다.
			for( int jidx=0; jidx < EventGroupInfo._eventList.Count; ++jidx )
			{
				fcStageEvent e_info = EventGroupInfo._eventList[jidx];
				// stage가 끝났을 경우 log check시 null 처리되는 문제 수정
				if( e_info == null )
					continue;
				
				List<fcStageExecution>	exe = e_info._executionList.FindAll( (item) => { return item._executionType == fcStageExecution.Type.CreateEnemyGroup; } );

				if( exe == null || exe.Count == 0 )
					continue;

				for( int kidx=0; kidx < exe.Count; ++kidx )
				{
					fcStageExecution exe_info = exe[kidx];

					// stage가 끝났을 경우 log check시 null 처리되는 문제 수정
					if( exe_info == null )
						continue;

					fcStageEnemyGroup  enemy_grp_info = _enemyGroupList.Find( ( item ) => { return item._name == exe_info._string_0; } );

					// 몬스터 정보가 없거나, 몬스터가 없을 경우도 넘김
					if( enemy_grp_info == null )
						continue;

					if( enemy_grp_info._enemyList.Count == 0 )
						continue;

					has_enemy_group = true;

					// 해당 몬스터 그룹켜 추가해 준다.
					_enemy_score_list.Add(enemy_grp_info);
				}
			}

			// 몬스터 그룹이 있을 경우에는, 스테이지 웨이브 단계 리스트에 추가해준다.
			if( has_enemy_group == true )
				_wave_event_group_index.Add(EventGroupInfo._wave);
		}
	}

}
