/*
 * Shows a character as another model while the target keeps acting. Apply(true) loads or reuses
 * the model named in the abnormal data and puts it on the target's position and path. It then
 * hides the target's skinned renderers, active particles and shadow. Apply(false) brings those
 * back and destroys the model. Update moves the model to the target each frame and hides the
 * target's renderers again. _origin_particle carries the particles hidden on set over to the
 * restore, so a restore brings back only what this instance turned off.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcAbnormal_Polymorph_Sheep : fcAbnormal
{
    // 변신되었다는 상대 관련 데이터
    private fcCharacter _polymorph = new fcCharacter();

    // 변신 당한 대상의 파티클들을 담아 놓자.
    private List<ParticleSystem> _origin_particle = new List<ParticleSystem>();

    public fcAbnormal_Polymorph_Sheep () : base() 
    {

    }

    public override bool Apply(bool is_set)
    {
        if (_target.characterObject == null)
        {
            if (_polymorph.characterObject != null)
            {
                _polymorph.characterObject.SetActive(false);
                GameObject.Destroy(_polymorph.characterObject);
            }
            return false;
        }

        if ( is_set )   // 변경
        {
            string model_name = _data_abnormal._model;
            bool load_model = true;
            if (_polymorph.characterObject != null)
            {
                load_model = (_polymorph.characterObject.name != model_name);
                if (load_model)
                {
                    GameObject.Destroy(_polymorph.characterObject);
                }
            }

            // Only hero_key and team_id come from the target, and the other fields keep their
            // defaults.
            BattleRoomHeroInfo info = new BattleRoomHeroInfo();
            info.hero_key = _target.characterData._key;
			info.team_id	= _target.teamId;

            _polymorph.characterInfo.Set(info);

            if (load_model == true)
            {
                _polymorph.characterObject = fcCombineCharacter.LoadCharacterPrefabAndInstantiate(model_name, fcE_Preload_Type.None);
                // If the model fails to load, base Apply runs at once and none of the hiding below
                // happens.
                if (_polymorph.characterObject == null)
                    return base.Apply(is_set);

                _polymorph.characterObject.name = model_name;
                _polymorph.SetAnimationCotroller(_polymorph.characterObject.AddComponent<fcAnimationController>());
            }

            _polymorph.characterObject.SetActive(true);
            _polymorph.p_transform.position = _target.p_transform.position;

            // 이동경로
            _polymorph.SetMovePath(_target.p_pathPositions.ToArray(), true, _target.p_pathIndex, _target.p_pathTime);

            // 이제 땅에 박아 준다.
            _polymorph.SetPositionV2(_target.p_transform.position.x, _target.p_transform.position.z, fcE_SetPosType.Terrain);

            // 본모습의 렌더러를 끈다.
            SkinnedMeshRenderer[] renderers = _target.characterObject.GetComponentsInChildren<SkinnedMeshRenderer>( true );
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = false;
            }

			// 파티클 일단 끔 m_m;
            _origin_particle.Clear();
            // Without the includeInactive flag, Unity returns only particles on active objects, so
            // the restore reactivates just the ones this call turned off.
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
        else            //복구
        {
            // 본모습의 렌더러를 켠다.
            SkinnedMeshRenderer[] renderers = _target.characterObject.GetComponentsInChildren<SkinnedMeshRenderer>( true );
            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].enabled = true;
            }
			
			// 파티클 복구
			for(int i = 0 ; i < _origin_particle.Count ; i++)
			{
				// Particle objects destroyed in the meantime compare equal to null in Unity and
				// are skipped.
				if( _origin_particle[i] != null )
					_origin_particle[i].gameObject.SetActive(true);
			}
			
			// Emptying the list lets a later set record a fresh group.
			_origin_particle.Clear();
			
            // 그림자 켜기
            var shadow = _target.characterObject.GetComponentInChildren<fcShadow>(true);
            if (shadow != null)
                shadow.gameObject.SetActive(true);

            // 변신한 모습을 제거한다.
            if (_polymorph.characterObject != null)
            {
                _polymorph.characterObject.SetActive(false);
                GameObject.Destroy(_polymorph.characterObject);
            }
        }

        return base.Apply( is_set );
    }

    public override bool Update()
    {
        if (_target == null)
            return base.Update();
        // Both transforms must exist before following, because either object can be destroyed
        // while the abnormal is still updating.
        if (_polymorph.p_transform == null || _target.p_transform == null)
            return base.Update();
        _polymorph.p_transform.position = _target.p_transform.position;

        if (_target.characterData._move_type == MOVE_TYPE.Flight)
        {
            Vector3 position = _polymorph.p_transform.position;
            position.y -= 1f;
            _polymorph.p_transform.position = position;
        }
        _polymorph.p_transform.forward = _target.p_transform.forward;

        // 본모습의 렌더러를 끈다.
        SkinnedMeshRenderer[] renderers = _target.characterObject.GetComponentsInChildren<SkinnedMeshRenderer>( true );
        // This runs every frame, so a renderer turned back on elsewhere while the abnormal is
        // active is hidden again.
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }
        
        return base.Update();
    }
}
