using UnityEngine;
using System.Collections.Generic;

public class fcAbnormal_Polymorph_Transform : fcAbnormal
{
    // 변신되었다는 상대 관련 데이터
    private fcCharacter _polymorph = null;

    private fcEffectObject _effectObj;

    // 변신 당한 대상의 파티클들을 담아 놓자.
    private List<ParticleSystem> _origin_particle = new List<ParticleSystem>();

    public fcAbnormal_Polymorph_Transform () : base() 
    {

    }


    public override bool Apply(bool is_set)
    {
		if (is_set)
        {
            HeroSkillInfo message = null;
            int skill_level = 1;
            // The skill level defaults to 1 when the target has no entry for the data's skill key,
            // and that level selects the level-up record.
            if (_target.skillInfo.TryGetValue(this._data_abnormal._skill_key, out message))
                skill_level = message.skill_level;
            fcDataInfoSkillLevelUp data = fcSingleton<fcDataManager>.Instance.GetSkillLevelUpDataBySkillLevel(this._data_abnormal._skill_levelup_group_key, skill_level);
            // Without a level-up record, false is returned before anything changes, and base Apply
            // is skipped.
            if (data == null)
                return false;

            int monster_key = data._replaceCharacterKey;

			BattleRoomHeroInfo info = new BattleRoomHeroInfo();
			info.battle_id			= _target.battleId;
            info.hero_key = monster_key;
            info.team_id = _target.teamId;
			info.hero_no			= _target.characterInfo.p_Hero_no;
			info.hero_create_type	= (byte)_target.characterInfo.p_Character_create_type;


			_polymorph = new fcCharacter();
			_polymorph.characterInfo.Set(info);
			_polymorph.characterInfo.SetStatAll(_target.characterInfo.p_Stat);
			_polymorph.characterInfo.SetHp(_target.characterInfo.p_Hp);
			if (_polymorph.characterData == null)
                return false;
            _polymorph.CreateGameObjectSimple(_polymorph.characterData, this);

            // Abnormal entries and effects are moved rather than shared: the target's collections
            // are emptied, and the restore moves them back.
            foreach (var item in _target.abnormalController.p_abnormal_list)
            {
                _polymorph.abnormalController.p_abnormal_list.Add(item.Key, item.Value);
            }
            _target.abnormalController.p_abnormal_list.Clear();
            foreach (var item in _target.abnormalEffects)
            {
                _polymorph.abnormalEffects.Add(item.Key, item.Value);
            }
            _target.abnormalEffects.Clear();

			// 이동경로
			_polymorph.SetMovePath(_target.p_pathPositions.ToArray(), true, _target.p_pathIndex, _target.p_pathTime);
            
            _polymorph.p_transform.position = _target.p_transform.position;
            _polymorph.p_transform.forward = _target.p_transform.forward;

            // 이제 땅에 박아 준다.
            _polymorph.SetPositionV2(_target.p_transform.position.x, _target.p_transform.position.z, fcE_SetPosType.Terrain);
			
			//gameobject
			_polymorph.characterObject.SetActive(true);
			
			
			fcSingleton<fcBattleManager>.Instance.p_character_list.Remove(_target.battleId);
			fcSingleton<fcBattleManager>.Instance.p_character_list.Add(_polymorph.battleId, _polymorph);
			
			if (_polymorph.characterInfo.p_Is_monster)
            {
                fcSingleton<fcBattleManager>.Instance.p_monster_list.Remove(_polymorph.battleId);
				fcSingleton<fcBattleManager>.Instance.p_monster_list.Add(_polymorph.battleId, _polymorph);
            }
            else
            {
				fcSingleton<fcBattleManager>.Instance.p_hero_list.Remove(_polymorph.battleId);
                fcSingleton<fcBattleManager>.Instance.p_hero_list.Add(_polymorph.battleId, _polymorph);
            }
			
			// The alive tick goes across here and comes back on restore, so time alive carries
			// through the transform.
			_polymorph.SetAlive_Tick(_target.p_Alive_tick);
			
			//UI
            if( !_target.characterInfo.p_Is_monster )
            {
                fcSyncSendInfo_Basic info1 = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_HeroSkillButtonChange);
                info1._data_int1 = _polymorph.battleId;
                info1._data_object = _polymorph;
                fcSyncSendInfoExtend.Notify(info1);
            }
			
			
			var tempStatusBar	= _target.heroStatusUIObject.GetComponent<fcBattleUI_HeroStatusBar>();
            tempStatusBar.SetData( _polymorph );
			
			
			Vector3 position = fcEffectMarker.GetMakerPosition(_polymorph.characterObject, fcEffectMarker.eMarkingPosition.Spine);
			
            _effectObj = fcSingleton<fcEffectManager>.Instance.CreateEffect(
                    data._EffectName
                    , position
                    , _polymorph.p_transform.rotation
                    , 1
                    , true );
            GameObject polymorphObject = _polymorph.characterObject;
            _effectObj.SetMakerPosition(ref polymorphObject, fcEffectMarker.eMarkingPosition.Spine);

            _target.teamObject.gameObject.SetActive(false);
            // 본모습의 렌더러를 끈다.
            SkinnedMeshRenderer[] renderers = _target.characterObject.GetComponentsInChildren<SkinnedMeshRenderer>( true );
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = false;
            }
		
            // 파티클 일단 끔 m_m;
            _origin_particle.Clear();
            // As in the sheep polymorph, only particles on active objects are recorded, so the
            // restore reactivates just these.
            _origin_particle.AddRange(_target.characterObject.GetComponentsInChildren<ParticleSystem>());
			for(int i = 0 ; i < _origin_particle.Count ; i++)
			{
				_origin_particle[i].gameObject.SetActive(false);
			}
			
            // 그림자 끄기
            var shadow = _target.characterObject.GetComponentInChildren<fcShadow>(true);
            if (shadow != null)
                shadow.gameObject.SetActive(false);
			

        }
        else             //복구
        {
            if (!_target.isLive || _target.animation.p_CurrentAnimName == "Death")
                return false;

			fcSingleton<fcBattleManager>.Instance.p_character_list.Remove(_polymorph.battleId);
			fcSingleton<fcBattleManager>.Instance.p_character_list.Add(_target.battleId, _target);
			
			if (_polymorph.characterInfo.p_Is_monster)
            {
				fcSingleton<fcBattleManager>.Instance.p_monster_list.Remove(_polymorph.battleId);
                fcSingleton<fcBattleManager>.Instance.p_monster_list.Add(_polymorph.battleId, _target);
			}
            else
            {
			    fcSingleton<fcBattleManager>.Instance.p_hero_list.Remove(_polymorph.battleId);
                fcSingleton<fcBattleManager>.Instance.p_hero_list.Add(_polymorph.battleId, _target);
            }
			
			
			_target.SetAlive_Tick(_polymorph.p_Alive_tick);
			
            //어빌리티
            _target.abnormalController.p_abnormal_list.Remove(this.p_abnormal_uid);
            foreach (var item in _polymorph.abnormalController.p_abnormal_list)
            {
                if (_target.abnormalController.p_abnormal_list.ContainsKey(item.Key) == false)
                {
                    // A sheep polymorph is undone and its removal sent to the UI, and its entry
                    // is not added to the target's list.
                    if (item.Value.p_data_abnormal._abnormal_type == fcE_ABNORMAL_TYPE.Polymorph_Sheep)
                    {
                        item.Value.Apply(false);
                        _target.abnormalController.RemoveAbnormal(item.Value.p_abnormal_uid);
                        fcBattleUIManager.instance.SendMessageRemoveAbnormalStatus(_target, item.Value.p_abnormal_uid);
                        continue;
                    }
                    _target.abnormalController.p_abnormal_list.Add(item.Key, item.Value);
                }
            }
            foreach (var item in _polymorph.abnormalEffects)
            {
                _target.abnormalEffects.Add(item.Key, item.Value);
            }
            _polymorph.abnormalEffects.Clear();

			// 상태 조심
            // 상태들 이전
            if (_polymorph.p_state == fcE_Character_State.Dead || _polymorph.p_state == fcE_Character_State.DieForceMove)
            {
                _target.ChangeState(fcE_Character_State.Dead, null);
            }
            else if (_polymorph.p_state != fcE_Character_State.SkillAttack)
            {
                _target.ChangeState(_polymorph.p_state, null);
            }
            _target.ResetUsedSkillCoolTimeInfo();

            _target.SetMovePath(_polymorph.p_pathPositions.ToArray(), true, _polymorph.p_pathIndex, _polymorph.p_pathTime);


            _target.p_transform.position = _polymorph.p_transform.position;
            _target.p_transform.forward = _polymorph.p_transform.forward;

            // 이제 땅에 박아 준다.
            _target.SetPositionV2(_polymorph.p_transform.position.x, _polymorph.p_transform.position.z, fcE_SetPosType.Terrain);
			
			_target.characterInfo.SetHp(_polymorph.characterInfo.p_Hp);

            _target.teamObject.gameObject.SetActive(true);
            if( !_target.characterInfo.p_Is_monster )
            {
                fcSyncSendInfo_Basic info1 = new fcSyncSendInfo_Basic(fcE_SyncSpecific.Battle_UI_HeroSkillButtonChange);
                info1._data_int1 = _target.battleId;
                info1._data_object = _target;
                fcSyncSendInfoExtend.Notify(info1);
            }

			
			
			var tempStatusBar	= _target.heroStatusUIObject.GetComponent<fcBattleUI_HeroStatusBar>();
            tempStatusBar.SetData( _target );
			
			
			_polymorph.characterObject.SetActive(false);
            foreach (var item in _polymorph.abnormalEffects.Values)
            {
                if( item.effect != null )
                    item.effect.SetDestroyLoop(0f);
            }
            if (_effectObj != null)
            {
                GameObject.Destroy(_effectObj.gameObject);
            }
            _effectObj = null;
            GameObject.Destroy(_polymorph.characterObject);
            _polymorph = null;
            // A release effect is played at the target's position once the swap back is done.
            fcSingleton<fcEffectManager>.Instance.CreateEffect(fcE_EFFECT_TYPE.Release_Transform, _target.p_position);

            // 본모습의 렌더러를 켠다.
            SkinnedMeshRenderer[] renderers = _target.characterObject.GetComponentsInChildren<SkinnedMeshRenderer>( true );
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = true;
            }
			
			// 파티클 복구
			for(int i = 0 ; i < _origin_particle.Count ; i++)
			{
				if( _origin_particle[i] != null)
				_origin_particle[i].gameObject.SetActive(true);
			}
			
			_origin_particle.Clear();
			
            // 그림자 켜기
            var shadow = _target.characterObject.GetComponentInChildren<fcShadow>(true);
            if (shadow != null)
                shadow.gameObject.SetActive(true);
			
			// When the battle is in its Result state and battleResult casts to 0, the target's
			// effects are destroyed as well.
			if(fcSingleton<fcBattleManager>.Instance.p_current_state.p_state == fcE_Battle_State.Result && (byte)fcSingleton<fcBattleManager>.Instance.battleResult == (byte)0)
			{
				_target.DestroyEffect();
			}
			
        }

        return base.Apply( is_set );
    }

    public override bool Update()
    {

        if (_target == null)
            return base.Update();

        if (_polymorph == null)
            return base.Update();
        if (_polymorph.p_transform == null)
            return base.Update();
        _target.p_transform.position = _polymorph.p_transform.position;
        _target.p_transform.forward = _polymorph.p_transform.forward;

        return base.Update();
    }
}
