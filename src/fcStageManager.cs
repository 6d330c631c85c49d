/*
 * Holds the currently loaded stage. It resolves a stage key to its data row, loads and caches the
 * stage info file, picks the sector the row names, and answers sector-based queries such as waves,
 * enemy score and terrain height. Call order matters: LoadStage or LoadStageInfoOnly sets
 * _stageData before LoadStageInfo reads its sector index, ChangeStage then only swaps the row and
 * sector inside the already loaded info, and Destroy clears most of it. The sound methods share
 * _prev_battleSound so that a new BGM fades out the previous one. SetWave feeds a queue that
 * Update drains one wave at a time, asynchronously preloading enemies for the coming waves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class fcStageManager : fcSingleton<fcStageManager>
{
    private const string STAGE_OBJECT_ROOT_NAME     = "Root_StageObject";
    /// <summary>
    /// Looked up with GameObject.Find in InitializeBattleCameraObject, so the stage scene must
    /// contain an object with exactly this name.
    /// </summary>
    private const string STAGE_BATTLE_CAMERA_NAME   = "BattleCamera";

    /// <summary>
    /// Fade-out time in seconds passed to every RemoveSound call in this class, both for the stage
    /// BGM and for the win and lose jingles.
    /// </summary>
    private const float BGM_CHANGE_FADE_OUT = 0.5f;
    /// <summary>
    /// Start heights above the queried point for the downward terrain ray in GetTerrainPosition:
    /// 500 for TerrainMaxHeight and 2 otherwise. The ray reaches at most 1000 units down.
    /// </summary>
    private const float _SET_POSITION_RAYCAST_MAX_HIEHGHT = 500f;
    private const float _SET_POSITION_RAYCAST_NORMAL_HIEHGHT = 2f;
    private const float _SET_POSITION_RAYCAST_MAX_DISTANCE = 1000f;

    /// <summary>
    /// LoadStageInfo clears this list without destroying anything, while Destroy destroys each
    /// entry before clearing it.
    /// </summary>
    private List<GameObject>    _backgroundObjectList   = new List<GameObject>();      // 맵의 하이어라키 루트

    /// <summary>
    /// Read by SetFog and CollectPreloadAsset, which skip their map work while it is null; Destroy
    /// resets it to null.
    /// </summary>
    private fcMapInfo           _mapInfo;
    private fcStageInfo         _stageInfo;
    /// <summary>
    /// The stage data row. Its _sectorIndex picks the sector, _stageSceneName names the scene to
    /// load and activate, and _stageType selects the training BGM variant.
    /// </summary>
    private fcDataInfoStage     _stageData;
    /// <summary>
    /// Sector of _stageInfo chosen by _stageData._sectorIndex; enemy group, event group, BGM and
    /// golden frog lookups all read it.
    /// </summary>
    private fcStageSector       _sector;
    /// <summary>
    /// Set by ChangeStage only after it succeeds, and checked by CreateGoldenFrog before spawning.
    /// </summary>
    private bool                _is_golden_frog;
    private GameObject          _golden_frog_object;

    /// <summary>
    /// Cache of parsed stage info files keyed by file name. Entries are only ever added, so
    /// repeated loads of the same file reuse the parsed object.
    /// </summary>
    private Dictionary<string, fcStageInfo> _dicStageInfo = new Dictionary<string, fcStageInfo>();

    public fcMapInfo mapInfo
    {
        get { return _mapInfo; }
    }

    public fcStageInfo stageInfo
    {
        get { return _stageInfo; }
    }

    public fcDataInfoStage stageData
    {
        get { return _stageData; }
    }

    public fcStageSector sector
    {
        get { return _sector; }
    }

    /// <summary>
    /// Resolves the stage key to its data row first, because LoadStageInfo reads that row's sector
    /// index. Returns false if either the row or the info file fails.
    /// </summary>
    public bool LoadStage(int stageKey)
    {
        _stageData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKey, fcE_DATAINFO_TYPE.Stage);
        if (_stageData == null)
            return false;

        if (!LoadStageInfo(_stageData._stageInfoName))
            return false;
        return true;
    }

    /// <summary>
    /// Clears the background list, takes the info from the cache or loads and caches it, then
    /// selects the sector. It requires _stageData to be set already. The sector index is
    /// bounds-checked: with two sectors, index 1 succeeds and index 2 returns false, leaving
    /// _sector as it was.
    /// </summary>
    public bool LoadStageInfo(string stageInfoFileName, bool isUseResMgr = true)
    {
        // An empty name fails before any state is touched.
        if (stageInfoFileName.Length <= 0)
            return false;
        // 맵의 오브젝트를 관리하기 위한 리스트
        _backgroundObjectList.Clear();

        if (stageInfoFileName.Length <= 0)
            return false;

        _stageInfo = null;
        // A cache hit skips loading. On a miss the new object is cached only after Load succeeds,
        // so a file that failed is attempted again on the next call.
        if (!_dicStageInfo.TryGetValue(stageInfoFileName, out _stageInfo))
        {
            _stageInfo = new fcStageInfo();
            if (!_stageInfo.Load(stageInfoFileName, isUseResMgr))
            {
                return false;
            }
            _dicStageInfo.Add(stageInfoFileName, _stageInfo);
        }

        if (_stageInfo._sectorList.Count <= _stageData._sectorIndex)
            return false;

        _sector = _stageInfo._sectorList[_stageData._sectorIndex];

        return true;
    }

    /// <summary>
    /// A cached entry is returned as it is, without rereading the file; only a cache miss loads it.
    /// It does not reselect _sector. It ends by restarting the stage BGM and returns true even when
    /// no BGM plays.
    /// </summary>
    public bool ReloadStageInfo(string stageInfoName, bool isUseResMgr = true)
    {
        _stageInfo = null;
        if (!_dicStageInfo.TryGetValue(stageInfoName, out _stageInfo))
        {
            _stageInfo = new fcStageInfo();
            if (!_stageInfo.Load(stageInfoName, isUseResMgr))
            {
                return false;
            }
            _dicStageInfo.Add(stageInfoName, _stageInfo);
        }
        PlayStageSound();
        return true;
    }

    /// <summary>
    /// Plays the stage BGM under its .ogg name, fading out the previously tracked track first, and
    /// records the new name so the next change or Destroy can remove it. Returns false and leaves
    /// the current sound alone when the stage has no BGM.
    /// </summary>
    public bool PlayStageSound()
    {
        string sound = _GetStageBGMSound();
        if (sound != string.Empty)
        {
            // 사운드 확장자 명 변경
            string newSoundName = Path.GetFileNameWithoutExtension(sound) + ".ogg";
            if (_prev_battleSound != string.Empty)
            {
                fcSingleton<fcSoundManager>.Instance.RemoveSound(_prev_battleSound, BGM_CHANGE_FADE_OUT);
            }
            fcSingleton<fcSoundManager>.Instance.PlaySound(newSoundName, false, fcE_SOUND_MIXER_GROUP.BGM, 1f, true);
            _prev_battleSound = newSoundName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns string.Empty when no stage info or no BGM is set, and callers compare against that
    /// value. For training stages whose current training grade is above 1, the name gets an "_S"
    /// suffix: grade 1 plays "X" and grade 2 plays "X_S".
    /// </summary>
    private string _GetStageBGMSound()
    {
        if (_stageInfo != null && !string.IsNullOrEmpty(_stageInfo._bgm))
        {
            if (_stageData._stageType == StageType.Training)
            {
                return fcSingleton<fcPlayerInfo>.Instance.p_CurrentTrainingInfo.p_Grade > 1 ? _stageInfo._bgm + "_S" : _stageInfo._bgm;
            }
            else
            {
                return _stageInfo._bgm;
            }
        }
        
        return string.Empty;
        
    }

    /// <summary>
    /// Needs the stage scene to be loaded already (CreateStageObjects requests the additive load),
    /// because it makes that scene active by name before finding the camera. Returns false when no
    /// object named BattleCamera exists. Otherwise it makes sure the object has an fcBattleCamera
    /// and applies the post-image setup with a solid-color clear.
    /// </summary>
    public bool InitializeBattleCameraObject()
    {
         // 스테이지 씬 세팅
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(_stageData._stageSceneName));

        GameObject cameraObject = GameObject.Find(STAGE_BATTLE_CAMERA_NAME);
        if (!cameraObject)
        {
            return false;
        }
        fcBattleCamera battleCamera = cameraObject.GetComponent<fcBattleCamera>();
        if (null == battleCamera)
        {
            battleCamera = cameraObject.AddComponent<fcBattleCamera>();
        }

        fcIBL.SetPostImageProcess(cameraObject, CameraClearFlags.SolidColor, true);

        return true;
    }

    /// <summary>
    /// Only requests the additive load of the row's stage scene through the loading-scene manager.
    /// The stage objects come from that scene.
    /// </summary>
    public void CreateStageObjects(int fogIndex = 0)
    {
        fcUI_LoadingSceneManager.instance.AdditiveStageScene(_stageData._stageSceneName);
    }

    /// <summary>
    /// Turns on scene fog using one entry of the map's fog list, and does nothing without map info
    /// or fog entries. An index past the end falls back to entry 0: with three entries, index 5
    /// uses entry 0.
    /// </summary>
    public void SetFog(int fogIndex)
    {
        if (_mapInfo == null)
            return;

        if (_mapInfo._fogDataList.Count == 0)
            return;

        if (_mapInfo._fogDataList.Count <= fogIndex)
            fogIndex = 0;

        fcMapInfo.FogData fogData = _mapInfo._fogDataList[fogIndex];
        RenderSettings.fog = true;
        RenderSettings.fogColor = fogData._fogColor;
        RenderSettings.fogMode = fogData._fogMode;
        RenderSettings.fogDensity = fogData._fogDensity;
        RenderSettings.fogStartDistance = fogData._fogLinearStart;
        RenderSettings.fogEndDistance = fogData._fogLinearEnd;
    }
    
    /// <summary>
    /// Delegates to the loaded stage info and returns null before any info is loaded.
    /// </summary>
    public fcStageSector FindSector(int sector)
    {
        if (_stageInfo == null)
            return null;
        return _stageInfo.FindSector(sector);
    }

    /// <summary>
    /// Handles at most one queued wave per call, and only when no async preload from the previous
    /// wave is still pending (_preload_count is 0). It rotates the battle preload slot, clears the
    /// slot used by neither the new nor the previous wave, and forces a garbage collection. It then
    /// requests async loads for every enemy in the groups of the dequeued wave and the following
    /// waves.
    /// </summary>
    public void Update()
    {
        if (_preload_enemy_queue.Count > 0 && _preload_count == 0)
        {
            fcE_Preload_Type preload_type = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;
            switch (preload_type)
            {
                case fcE_Preload_Type.Battle1:
                    fcSingleton<fcBattleManager>.Instance.p_current_preload_type = fcE_Preload_Type.Battle2;
                    fcResourceManager.ClearPreload(fcE_Preload_Type.Battle3);
                    break;

                case fcE_Preload_Type.Battle2:
                    fcSingleton<fcBattleManager>.Instance.p_current_preload_type = fcE_Preload_Type.Battle3;
                    fcResourceManager.ClearPreload(fcE_Preload_Type.Battle1);
                    break;

                case fcE_Preload_Type.Battle3:
                    fcSingleton<fcBattleManager>.Instance.p_current_preload_type = fcE_Preload_Type.Battle1;
                    fcResourceManager.ClearPreload(fcE_Preload_Type.Battle2);
                    break;
            }
            // Read again so that the load requests below go into the new slot.
            preload_type = fcSingleton<fcBattleManager>.Instance.p_current_preload_type;
            GC.Collect();

            int wave = _preload_enemy_queue.Dequeue();
            // Groups for up to _PRELOAD_WAVE_MAX_COUNT enemy-creating waves, starting at the
            // dequeued wave.
            List<string> preload_group_list = _GetPreloadEnemyGroup(wave, _PRELOAD_WAVE_MAX_COUNT);
            for (int i = 0; i < preload_group_list.Count; i++)
            {
                fcStageEnemyGroup enemyGroup = sector._enemyGroupList.Find(delegate (fcStageEnemyGroup item)
                {
                    return item._name == preload_group_list[i];
                });

                if (enemyGroup == null)
                    continue;

                for (int j = 0; j < enemyGroup._enemyList.Count; ++j)
                {
                    fcStageEnemy enemy = enemyGroup._enemyList[j];
                    // A zero data key marks an empty enemy slot.
                    if (enemy._dataKey == 0)
                        continue;

                    fcDataInfoMonster monsterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(enemy._dataKey, fcE_DATAINFO_TYPE.Monster);
                    if (monsterInfo == null)
                        continue;

                    string heroName = Path.GetFileNameWithoutExtension(monsterInfo._hero_prefab);

                    // AnimControllerName Preload Check
                    string animControllerName = fcCombineCharacter.GetAnimationControllerName(fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType, heroName);
                    // Each request increments _preload_count and its completion callback
                    // decrements it. The next queued wave is not handled until every callback has
                    // run.
                    if (!fcResourceManager.IsPreload(animControllerName))
                    {
                        ++_preload_count;
                        fcResourceManager.AddAsyncLoadData(preload_type, 
                                                            animControllerName,
                                                            typeof(RuntimeAnimatorController),
                                                            delegate (string name, UnityEngine.Object obj, object param)
                                                            {
                                                                --_preload_count;
                                                            });
                    }

                    // BaseBody Preload Check
                    string baseBodyName = fcCombineCharacter.GetBasePartsName(heroName) + ".prefab";
                    if (!fcResourceManager.IsPreload(baseBodyName))
                    {
                        ++_preload_count;
                        fcResourceManager.AddAsyncLoadData(preload_type,
                                                            baseBodyName,
                                                            typeof(GameObject),
                                                            delegate (string name, UnityEngine.Object obj, object param)
                                                            {
                                                                --_preload_count;
                                                            });
                    }

                    // Equip Preload Check
                    for (int k = 0; k < monsterInfo._costume_key_list.Count; ++k)
                    {
                        if (monsterInfo._costume_key_list[k] == 0)
                            continue;

                        fcDataInfoCostume costume = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoCostume>(monsterInfo._costume_key_list[k], fcE_DATAINFO_TYPE.Costume);
                        if (costume == null || costume._is_shadow)
                            continue;

                        // The check and the load request both use the name with ".prefab".
                        if (!fcResourceManager.IsPreload(costume._model + ".prefab"))
                        {
                            ++_preload_count;
                            fcResourceManager.AddAsyncLoadData(preload_type,
                                                                costume._model + ".prefab",
                                                                typeof(GameObject),
                                                                delegate (string name, UnityEngine.Object obj, object param)
                                                                {
                                                                    --_preload_count;
                                                                });
                        }
                    }

                    // FrameCharacter Preload Check
                    string prefabHeroName = heroName + ".prefab";
                    if (!fcResourceManager.IsPreload(prefabHeroName))
                    {
                        ++_preload_count;
                        fcResourceManager.AddAsyncLoadData(preload_type,
                                                            prefabHeroName,
                                                            typeof(GameObject),
                                                            delegate (string name, UnityEngine.Object obj, object param)
                                                            {
                                                                --_preload_count;

                                                                monsterInfo.CollectPreloadAsset();

                                                                GameObject goBaseBody = fcResourceManager.LoadPrefab(name, fcE_Preload_Type.None);
                                                                if (goBaseBody != null)
                                                                {
                                                                    fcFrameData frameData = goBaseBody.GetComponent<fcFrameData>();
                                                                    if (frameData != null)
                                                                    {
                                                                        fcFrameCharacter frame = frameData.LoadCharacterFrame();
                                                                        if (frame != null)
                                                                        {
                                                                            frame.CollectPreloadAsset();
                                                                        }
                                                                    }
                                                                }
                                                            });
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tears down the stage. It fades out the tracked BGM and both result jingles, drops the info,
    /// row and map references, destroys the background objects, turns scene fog off and removes the
    /// golden frog. The info cache, _sector and the wave queue are not cleared here.
    /// </summary>
    public void Destroy()
    {
        // The tracked BGM is removed only while stage info is still loaded, but the name is
        // cleared either way, so a later PlayStageSound will not try to remove it.
        if (_stageInfo != null && !string.IsNullOrEmpty(_prev_battleSound))
        {
            fcSingleton<fcSoundManager>.Instance.RemoveSound(_prev_battleSound, BGM_CHANGE_FADE_OUT);
        }
        _prev_battleSound = string.Empty;
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.BATTLE_WIN, BGM_CHANGE_FADE_OUT);
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.BATTLE_LOSE, BGM_CHANGE_FADE_OUT);

        _mapInfo = null;
        _stageInfo = null;
        _stageData = null;

        if (_backgroundObjectList.Count > 0)
        {
            foreach (GameObject goItem in _backgroundObjectList)
            {
                GameObject.Destroy(goItem);
            }
            _backgroundObjectList.Clear();
        }

        RenderSettings.fog = false;

        _is_golden_frog = false;
        DestroyGoldenFrog();
    }

    /// <summary>
    /// Casts a ray straight down from above pos onto the terrain pick layer and returns the hit
    /// point. For Terrain the ray starts 2 units above pos: pos (0,10,0) starts at y 12 and can
    /// reach y -988. TerrainMaxHeight starts 500 units above, so terrain lying well above pos is
    /// still found. Any other type, or a miss, returns false with result_pos equal to pos.
    /// </summary>
    public bool GetTerrainPosition(Vector3 pos, out Vector3 result_pos, fcE_SetPosType set_pos_type = fcE_SetPosType.Terrain)
    {
        result_pos = pos;

        if (fcE_SetPosType.Terrain == set_pos_type ||
            fcE_SetPosType.TerrainMaxHeight == set_pos_type)
        {
            RaycastHit hit;
            Ray ray = new Ray(new Vector3(pos.x, pos.y + (fcE_SetPosType.TerrainMaxHeight == set_pos_type ? _SET_POSITION_RAYCAST_MAX_HIEHGHT :_SET_POSITION_RAYCAST_NORMAL_HIEHGHT), pos.z), Vector3.down);
            if (Physics.Raycast(ray, out hit, _SET_POSITION_RAYCAST_MAX_DISTANCE, fcLayer.p_pick_terrain))
            {
                result_pos = hit.point;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Fades out the stage BGM and plays the win or lose jingle. The jingles are stopped by
    /// StopBattleResultBGM or Destroy.
    /// </summary>
    public void PlayBattleResultBGM(bool isWin)
    {
        if (_stageInfo != null && !string.IsNullOrEmpty(_prev_battleSound))
        {
            fcSingleton<fcSoundManager>.Instance.RemoveSound(_prev_battleSound, BGM_CHANGE_FADE_OUT);
        }
        fcSingleton<fcSoundManager>.Instance.PlaySound((isWin ? fcE_SOUND_TYPE.BATTLE_WIN : fcE_SOUND_TYPE.BATTLE_LOSE), false, 1f);
    }

    public void StopBattleResultBGM()
    {
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.BATTLE_WIN, BGM_CHANGE_FADE_OUT);
        fcSingleton<fcSoundManager>.Instance.RemoveSound(fcE_SOUND_TYPE.BATTLE_LOSE, BGM_CHANGE_FADE_OUT);
    }

    /// <summary>
    /// Name of the BGM last started by PlayStageSound, including the .ogg extension; empty when
    /// none is tracked.
    /// </summary>
    private string _prev_battleSound = string.Empty;

    /// <summary>
    /// Registers stage assets for preloading before battle: stage and sector BGM, enemy characters
    /// and costumes for the first waves, then map assets. It also resets the wave queue and the
    /// pending-load count, so the Update pipeline starts fresh. It reads sector, so LoadStageInfo
    /// must have succeeded first.
    /// </summary>
    public void CollectPreloadAsset()
    {
        _preload_count = 0;
        _preload_enemy_queue.Clear();

        if (_stageInfo != null)
        {
            fcResourceManager.AddPreload(fcE_Preload_Type.None, _stageInfo._bgm, typeof(AudioClip));
            fcResourceManager.AddPreload(fcE_Preload_Type.None, _stageInfo._bgm2, typeof(AudioClip));
            // Stage BGM goes into the None slot and sector BGM into the Sector slot.
            fcResourceManager.AddPreload(fcE_Preload_Type.Sector, sector._bgm, typeof(AudioClip));
            fcResourceManager.AddPreload(fcE_Preload_Type.Sector, sector._bgm2, typeof(AudioClip));

            // Groups from wave 0 onward, covering up to three enemy-creating waves.
            List<string> preload_group_list = _GetPreloadEnemyGroup(0, _PRELOAD_WAVE_MAX_COUNT);

            bool found_enemy = false;

            for (int i = 0; i < preload_group_list.Count; i++)
            {
                fcStageEnemyGroup enemyGroup = sector._enemyGroupList.Find(delegate (fcStageEnemyGroup item)
                {
                    return item._name == preload_group_list[i];
                });

                if (enemyGroup == null)
                    continue;

                for (int j = 0; j < enemyGroup._enemyList.Count; ++j)
                {
                    fcStageEnemy enemy = enemyGroup._enemyList[j];
                    if (enemy._dataKey == 0)
                        continue;

                    fcDataInfoMonster monsterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(enemy._dataKey, fcE_DATAINFO_TYPE.Monster);
                    if (monsterInfo == null)
                        continue;

                    // Enemies go into whichever battle slot fcBattleManager currently uses, which
                    // is the same slot that Update rotates.
                    fcSingleton<fcBattleManager>.Instance.AddPreloadCharacter(fcSingleton<fcBattleManager>.Instance.p_current_preload_type, monsterInfo._hero_prefab);
                    fcSingleton<fcBattleManager>.Instance.AddPreloadCostume(fcSingleton<fcBattleManager>.Instance.p_current_preload_type, monsterInfo._costume_key_list.ToArray());

                    found_enemy = true;
                }
            }

            // When no scripted enemy was found, the heroes from the arena enemy deck, if any, are
            // preloaded into the Sector slot instead.
            if (!found_enemy)
            {
                List<HeroInfo> preload_enemy_hero = _GetPreloadEnemyByStageType(fcSingleton<fcBattleManager>.Instance.currentStageType);
                if (preload_enemy_hero != null)
                {
                    for (int i = 0; i < preload_enemy_hero.Count; ++i)
                    {
                        fcDataInfoCharacterBase infoHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(preload_enemy_hero[i].hero_key, fcE_DATAINFO_TYPE.Hero);
                        if (infoHero == null)
                            continue;

                        fcSingleton<fcBattleManager>.Instance.AddPreloadCharacter(fcE_Preload_Type.Sector, infoHero._hero_prefab);
                    }
                }
            }
        }

        // Map assets: the IBL, the skybox, every lightmap, every placed object prefab and the
        // camera, all in the None slot.
        if (_mapInfo != null)
        {
            fcResourceManager.AddPreload(fcE_Preload_Type.None, _mapInfo._iblName);
            fcResourceManager.AddPreload(fcE_Preload_Type.None, _mapInfo._skyboxName);

            for (int i = 0; i < mapInfo._lightmap.Count; ++i)
            {
                fcResourceManager.AddPreload(fcE_Preload_Type.None, _mapInfo._lightmap[i]);
            }

            foreach (fcMapInfoObject item in _mapInfo._objectList)
            {
                fcResourceManager.AddPreload(fcE_Preload_Type.None, item._prefebName);
            }

            fcResourceManager.AddPreload(fcE_Preload_Type.None, _mapInfo._cameraName);
        }
    }

    /// <summary>
    /// Makes a second pass over the same enemies as CollectPreloadAsset, with the same arena-deck
    /// fallback, but here each character's own CollectPreloadAsset gathers its dependent assets. It
    /// reads sector directly, so a stage must already be loaded.
    /// </summary>
    public void CollectPreloadAssetSecond()
    {
        bool found_enemy = false;

        List<string> preload_group_list = _GetPreloadEnemyGroup(0, _PRELOAD_WAVE_MAX_COUNT);
        for (int i = 0; i < preload_group_list.Count; i++)
        {
            fcStageEnemyGroup enemyGroup = sector._enemyGroupList.Find(delegate (fcStageEnemyGroup item)
            {
                return item._name == preload_group_list[i];
            });

            if (enemyGroup == null)
                continue;

            for (int j = 0; j < enemyGroup._enemyList.Count; ++j)
            {
                fcStageEnemy enemy = enemyGroup._enemyList[j];
                if (enemy._dataKey == 0)
                    continue;

                fcDataInfoCharacterBase monsterInfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(enemy._dataKey, fcE_DATAINFO_TYPE.Monster);
                if (monsterInfo == null)
                    continue;

                CollectPreloadAsset_Character(monsterInfo);

                found_enemy = true;
            }
        }

        if (!found_enemy)
        {
            List<HeroInfo> preload_enemy_hero = _GetPreloadEnemyByStageType(fcSingleton<fcBattleManager>.Instance.currentStageType);
            if (preload_enemy_hero != null)
            {
                for (int i = 0; i < preload_enemy_hero.Count; ++i)
                {
                    fcDataInfoCharacterBase infoHero = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>(preload_enemy_hero[i].hero_key, fcE_DATAINFO_TYPE.Hero);
                    if (infoHero == null)
                        continue;

                    CollectPreloadAsset_Character(infoHero);
                }
            }
        }
    }

    /// <summary>
    /// Forwards to the character data's own CollectPreloadAsset. characterInfo must be non-null,
    /// which both callers check before calling.
    /// </summary>
    public static void CollectPreloadAsset_Character(fcDataInfoCharacterBase characterInfo)
    {
        characterInfo.CollectPreloadAsset();
    }

    /// <summary>
    /// Follows the same steps as LoadStage: resolve the row, then load its info file and sector.
    /// </summary>
    public bool LoadStageInfoOnly(int stageKey)
    {
        _stageData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKey, fcE_DATAINFO_TYPE.Stage);
        if (_stageData == null)
            return false;

        if (!LoadStageInfo(_stageData._stageInfoName))
            return false;
        return true;
    }

    /// <summary>
    /// Slot positions for five members relative to the leader: a front row of two and a back row of
    /// three. Index 1 stands 2·distance1stX to the leader's right. The back row sits distanceZ
    /// behind, centred on the midpoint distance1stX, with side offsets of distance2ndX. With values
    /// 1, 1.5 and 2, index 2 is 2 back and -0.5 right, index 3 is 2 back and 1 right, and index 4
    /// is 2 back and 2.5 right. Index 0 or any other value returns the leader position.
    /// </summary>
    public static Vector3 GetFormationPosition_2_3(Transform leader, int index, float distance1stX, float distance2ndX, float distanceZ )
    {
        Vector3 forward = leader.position;

        switch (index)
        {
            case 0: break;
            case 1: forward += leader.right * distance1stX * 2f; break;
            case 2: forward -= leader.forward * distanceZ; forward += leader.right * (distance1stX - distance2ndX); break;
            case 3: forward -= leader.forward * distanceZ; forward += leader.right * distance1stX; break;
            case 4: forward -= leader.forward * distanceZ; forward += leader.right * (distance1stX + distance2ndX); break;
        }

        return forward;
    }

    /// <summary>
    /// Front pair as in the 2_3 formation, then one member distance1stZ behind at the midpoint
    /// distance1stX, then a back pair distance1stZ+distance2ndZ behind at distance1stX ±
    /// distance2ndX. With values 1, 1, 2 and 2, index 2 is 2 back and 1 right, index 3 is 4 back
    /// and 0 right, and index 4 is 4 back and 2 right.
    /// </summary>
    public static Vector3 GetFormationPosition_2_1_2(Transform leader, int index, float distance1stX, float distance2ndX, float distance1stZ, float distance2ndZ)
    {
        Vector3 forward = leader.position;

        switch (index)
        {
            case 0: break;
            case 1: forward += leader.right * distance1stX * 2f; break;
            case 2: forward -= leader.forward * distance1stZ; forward += leader.right * distance1stX; break;
            case 3: forward -= leader.forward *(distance1stZ + distance2ndZ); forward += leader.right * (distance1stX - distance2ndX); break;
            case 4: forward -= leader.forward *(distance1stZ + distance2ndZ); forward += leader.right * (distance1stX + distance2ndX); break;
        }

        return forward;
    }

    /// <summary>
    /// The leader stands alone in front, and the rows are centred on the leader rather than on a
    /// midpoint. A pair stands distance1stZ behind at ±distance1stX, and another pair stands
    /// distance1stZ+distance2ndZ behind at ±distance2ndX. Indexes 1 and 3 go to the leader's left.
    /// </summary>
    public static Vector3 GetFormationPosition_1_2_2(Transform leader, int index, float distance1stX, float distance2ndX, float distance1stZ, float distance2ndZ)
    {
        Vector3 forward = leader.position;

        switch (index)
        {
            case 0: break;
            case 1: forward -= leader.forward * distance1stZ; forward -= leader.right * distance1stX; break;
            case 2: forward -= leader.forward * distance1stZ; forward += leader.right * distance1stX; break;
            case 3: forward -= leader.forward * (distance1stZ + distance2ndZ); forward -= leader.right * distance2ndX; break;
            case 4: forward -= leader.forward * (distance1stZ + distance2ndZ); forward += leader.right * distance2ndX; break;
        }

        return forward;
    }

    /// <summary>
    /// Front pair as in the 2_3 formation, then a pair distance1stZ behind at distance1stX ±
    /// distance2ndX, then one member distance1stZ+distance2ndZ behind at the midpoint distance1stX.
    /// </summary>
    public static Vector3 GetFormationPosition_2_2_1(Transform leader, int index, float distance1stX, float distance2ndX, float distance1stZ, float distance2ndZ)
    {
        Vector3 forward = leader.position;

        switch (index)
        {
            case 0: break;
            case 1: forward += leader.right * distance1stX * 2; break;
            case 2: forward -= leader.forward * distance1stZ; forward += leader.right * (distance1stX - distance2ndX); break;
            case 3: forward -= leader.forward * distance1stZ; forward += leader.right * (distance1stX + distance2ndX); break;
            case 4: forward -= leader.forward * (distance1stZ + distance2ndZ); forward += leader.right * distance1stX; break;
        }

        return forward;
    }

    /// <summary>
    /// Switches to another stage row inside the already loaded stage info without reading any file:
    /// it replaces the row and reselects the sector by the new row's index. The golden frog flag is
    /// cleared and its object destroyed first, and the flag is set only once the switch succeeds.
    /// Returns false if the row is missing or no stage info is loaded.
    /// </summary>
    public bool ChangeStage(int stageKey, bool is_golden_frog = false)
    {
        _is_golden_frog = false;
        DestroyGoldenFrog();

        _stageData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoStage>(stageKey, fcE_DATAINFO_TYPE.Stage);
        if (_stageData == null)
            return false;
        
        if (_stageInfo == null)
            return false;

        _sector = _stageInfo._sectorList[_stageData._sectorIndex];
        _is_golden_frog = is_golden_frog;

        return true;
    }

    public int p_current_wave
    {
        get { return _current_wave; }
    }

    private int _current_wave = 0;

    /// <summary>
    /// Records the wave and queues it for Update, which preloads enemies for this wave and the
    /// following ones once earlier loads finish. Calling it twice with the same wave queues that
    /// wave twice.
    /// </summary>
    public void SetWave(int wave)
    {
        _current_wave = wave;

        _preload_enemy_queue.Enqueue(wave);
    }

    /// <summary>
    /// How many enemy-creating waves _GetPreloadEnemyGroup looks ahead on each call.
    /// </summary>
    private const int _PRELOAD_WAVE_MAX_COUNT = 3;

    private Queue<int> _preload_enemy_queue = new Queue<int>();
    /// <summary>
    /// Number of async preload requests from Update still waiting for their callbacks; Update
    /// starts the next wave only when this is zero.
    /// </summary>
    private int _preload_count = 0;

    /// <summary>
    /// Walks wave numbers upward from current_wave, collecting the group name of every
    /// CreateEnemyGroup execution. It stops when load_wave_count waves have produced a name, or
    /// when a wave number has no event group. Waves without such executions do not count: with
    /// waves 0–3 where wave 1 creates nothing, a count of 3 returns names from waves 0, 2 and 3.
    /// Names are not deduplicated.
    /// </summary>
    private List<string> _GetPreloadEnemyGroup(int current_wave, int load_wave_count)
    {
        List<string> enemy_group_name_list = new List<string>();

        int find_wave = 0;
        while (find_wave < load_wave_count)
        {
            fcStageEventGroup current_event_group = sector._eventGroupList.Find(delegate (fcStageEventGroup item)
            {
                return item._wave == current_wave;
            });

            if (current_event_group == null)
                break;

            bool found_wave_group = false;

            for (int i = 0; i < current_event_group._eventList.Count; i++)
            {
                fcStageEvent current_event = current_event_group._eventList[i];
                if (current_event == null)
                    continue;

                List<fcStageExecution> execution_list = current_event._executionList.FindAll(delegate (fcStageExecution item)
                {
                    return item._executionType == fcStageExecution.Type.CreateEnemyGroup;
                });

                if (execution_list == null || execution_list.Count == 0)
                    continue;

                for (int j = 0; j < execution_list.Count; j++)
                {
                    fcStageExecution execution = execution_list[j];
                    if (execution == null)
                        continue;

                    // _string_0 of a CreateEnemyGroup execution holds the enemy group name, which
                    // callers match against _enemyGroupList.
                    enemy_group_name_list.Add(execution._string_0);
                    found_wave_group = true;
                }
            }

            if (found_wave_group)
            {
                find_wave++;
            }

            current_wave++;
        }

        return enemy_group_name_list;
    }

    /// <summary>
    /// Only arena stages yield heroes, taken from the selected enemy deck. Any other stage type, or
    /// a missing deck, gives an empty list rather than null.
    /// </summary>
    private List<HeroInfo> _GetPreloadEnemyByStageType(StageType stageType)
    {
        List<HeroInfo> enemyHeroInfoList = new List<HeroInfo>();
        switch (stageType)
        {
            default:
                break;
            case StageType.Arena:
                if(fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck != null)
                    enemyHeroInfoList.AddRange(fcSingleton<fcBattleManager>.Instance.selectArenaEnemyDeck._enemy_info);
                break;
        }
        return enemyHeroInfoList;
    }

    /// <summary>
    /// Replaces any existing frog. It spawns the configured prefab only when ChangeStage set the
    /// flag and the sector defines a frog. The frog is placed at the sector's position and facing,
    /// and gets an updater fed with the sector's frog data.
    /// </summary>
    public void CreateGoldenFrog()
    {
        DestroyGoldenFrog();

        if (!_is_golden_frog || _sector == null)
            return;

        if (_sector._golden_frog == null)
            return;

        _golden_frog_object = fcCombineCharacter.LoadCharacterPrefabAndInstantiate(fcSingleton<fcDataManager>.Instance._other_data._golden_frog_prefap, fcE_Preload_Type.None);
        if (_golden_frog_object == null)
            return;

        _golden_frog_object.transform.position = _sector._golden_frog._position;
        _golden_frog_object.transform.forward = _sector._golden_frog._forward;

        fcGoldenFrogUpdater updater = _golden_frog_object.AddComponent<fcGoldenFrogUpdater>();
        if (updater != null)
            updater.SetData(_sector._golden_frog);
    }

    public void DestroyGoldenFrog()
    {
        if (_golden_frog_object != null)
            GameObject.Destroy(_golden_frog_object);
    }

    /// <summary>
    /// Fades out the tracked BGM but keeps its name, so a later PlayStageSound or Destroy removes
    /// it again.
    /// </summary>
    public void StopStageSound()
    {
        if(_stageInfo != null && !string.IsNullOrEmpty(_prev_battleSound))
            fcSingleton<fcSoundManager>.Instance.RemoveSound(_prev_battleSound, BGM_CHANGE_FADE_OUT);
        
    }

    /// <summary>
    /// Checks the .ogg name built from _bgm alone, without the training "_S" suffix that
    /// _GetStageBGMSound may add.
    /// </summary>
    public bool IsPlayingStageSound()
    {
        if (_stageInfo != null && !string.IsNullOrEmpty(_stageInfo._bgm))
        {
            // 사운드 확장자 명 변경
            string newSoundName = Path.GetFileNameWithoutExtension(_stageInfo._bgm) + ".ogg";
            return fcSingleton<fcSoundManager>.Instance.IsPlayingSound(newSoundName);
        }
        return false;
    }

    /// <summary>
    /// Returns the sector's own wave index list rather than a copy, so changes made by callers
    /// affect the sector. Returns an empty new list when nothing is loaded.
    /// </summary>
    public List<int> GetStageEnemyWaveCount()
    {
        if (_stageInfo == null || _sector == null)
        {
            return new List<int>();
        }
        return _sector._wave_event_group_index;
    }

    /// <summary>
    /// Sums the score of every enemy in the sector's score groups, computed from the monster data
    /// with each group's grade, level and skill level, and averages it per wave. With 3 waves and a
    /// total of 900 it returns 300. No stage, no sector or zero waves returns 0, which also keeps
    /// the division from dividing by zero.
    /// </summary>
    public float GetStageEnemyScore()
    {
        if (_stageInfo == null || _sector == null || _sector._wave_event_group_index.Count == 0)
            return 0;

        float score = 0;
        for (int i = 0; i < _sector._enemy_score_list.Count; i++)
        {
            fcStageEnemyGroup enemyGroup = _sector._enemy_score_list[i];
            if (enemyGroup == null)
                continue;
            if (enemyGroup._enemyList.Count == 0)
                continue;
            for (int j = 0; j < enemyGroup._enemyList.Count; j++)
            {
                fcStageEnemy enemyList = enemyGroup._enemyList[j];
                if (enemyList._dataKey == 0)
                    continue;
                fcDataInfoMonster monsterinfo = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoMonster>(enemyList._dataKey, fcE_DATAINFO_TYPE.Monster);
                if (monsterinfo == null)
                    continue;

                float monsterScore = fcUIUtil.ComputeMonsterScore(monsterinfo, (int)enemyGroup._grade, enemyGroup._level, enemyGroup._skill_level);
                score += monsterScore;
            }
        }

        return score / _sector._wave_event_group_index.Count;
    }
}
