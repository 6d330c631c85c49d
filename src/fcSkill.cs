/*
 * Holds the player's chosen caster and skill, turns a click or tap into a target, and sends the
 * skill-use request to the server. SetSkill stores the pair that UseSkill and Picking read, and
 * Clear resets both to 0; a 0 in either means nothing is selected. Picking reacts only on the
 * frame a press begins, so it has to be polled every frame. SkillTargetCheck filters candidates by
 * team. AbnormalGuidLine decides whether an area guide line is drawn for a skill's side effects.
 */
using UnityEngine;


	public class fcSkill : fcSingleton<fcSkill>
	{
		private ushort	_battleId;
		private int		_skillKey;

		public fcSkill() {}


		/// <summary>
		/// 배틀 아이디.
		/// </summary>
		public ushort battleId
		{
			get { return _battleId; }
		}

		/// <summary>
		/// 데이터가 준비되었는지 확인방법.
		/// </summary>
		public bool isReady
		{
			get
			{
				return _battleId != 0;
			}
		}

		public int skillKey
		{
			get { return _skillKey; }
		}


		public void Clear()
		{
			_battleId	= 0;
			_skillKey	= 0;
		}


		/// <summary>
		/// 스킬선택.
		/// </summary>
		/// <param name="battle_id"></param>
		/// <param name="skill_key"></param>
		public void SelectUseSkill(ushort battle_id, int skill_key)
		{
			fcCharacter temp_character = fcBattleManager.Instance.GetCharacter(battle_id);
			if(temp_character == null)
				return;

			// If the skill is already reserved for this character, the request goes out with key
			// 0. In both cases the caster is passed as its own target, with zero coordinates.
			uint temp_skill_key = (uint)skill_key;
			if(fcBattleManager.Instance.IsReserveUseSkill(battle_id, skill_key) == true)
			{
				temp_skill_key = 0;
			}

			fcNetManager.Instance.m_packetHandler_Battle.UseSkillReq(temp_character.battleId,temp_skill_key, temp_character.battleId, 0,0);
		}


		public void SetSkill(ushort battle_id, int skill_key)
		{
			_battleId = battle_id;
			_skillKey = skill_key;
		}

		/// <summary>
		/// 타겟.을 지정하여 스킬을 사용.
		/// </summary>
		/// <param name="target_id"></param>
		public void UseSkill(ushort target_id, float pos_x, float pos_z)
		{
			if (_battleId == 0 || _skillKey == 0)
				return;

			fcCharacter temp_character = fcBattleManager.Instance.GetCharacter(_battleId);
			if (temp_character == null)
				return;

			fcDataInfoSkill temp_data = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(_skillKey, fcE_DATAINFO_TYPE.Skill);
			if (temp_data == null)
				return;

			// Ground-area skills need no character target, so target id 0 and the picked ground
			// point are sent.
			if (temp_data._skill_manual_type == SKILL_MANUAL_TYPE.GroundArea)
			{
				fcNetManager.Instance.m_packetHandler_Battle.UseSkillReq(temp_character.battleId,(uint)temp_data._key, 0,pos_x,pos_z);
			}
			else
			{
				fcCharacter target = fcBattleManager.Instance.GetCharacter(target_id);
				if (target == null)
					return;

				if (SkillTargetCheck(temp_character, target, temp_data) == false)
					return;
				
				fcNetManager.Instance.m_packetHandler_Battle.UseSkillReq(temp_character.battleId,(uint)temp_data._key, target.battleId, pos_x,pos_z);	
			}
			
		}

		/// <summary>
		/// 사용자가 지정한것을 확인.
		/// </summary>
		public void Picking()
		{
			if (_battleId == 0 || _skillKey == 0)
				return;

			fcCharacter temp_character = fcBattleManager.Instance.GetCharacter(_battleId);
			if (temp_character == null)
				return;

			fcDataInfoSkill temp_data = fcDataManager.Instance.GetDataInfo<fcDataInfoSkill>(_skillKey, fcE_DATAINFO_TYPE.Skill);
			if (temp_data == null)
				return;

			RaycastHit hitInfo;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Input.GetMouseButtonDown(0) || (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began))
			{
				if (temp_data._skill_manual_type == SKILL_MANUAL_TYPE.GroundArea)
				{
					// Only colliders in fcLayer.p_mask_characterMovement are hit, and the hit
					// point's x and z become the target position.
					if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, fcLayer.p_mask_characterMovement))
					{
						this.UseSkill(0, hitInfo.point.x, hitInfo.point.z);
					}
				}
				else
				{
					RaycastHit[] hits;
					hits = Physics.RaycastAll (ray, Mathf.Infinity, fcLayer.p_mask_character_all);

					if(0 < hits.Length)
					{
						// The first hit, in the array's order, whose object carries a character
						// that passes SkillTargetCheck is used; the other hits are skipped.
						for(int i = 0; i < hits.Length ; i++)
						{
							// 유니티 매뉴얼 참고
							// null이어도 상관없음. 컴포넌트 참조하면 터져서 null체크
							if( hits[i].transform != null )
							{
								fcAnimationController anim_controller = hits[i].transform.GetComponent<fcAnimationController>();
								
								if(anim_controller != null && anim_controller.character != null)
								{
									if ( SkillTargetCheck(temp_character, anim_controller.character, temp_data) == false)
										continue;										

									this.UseSkill( anim_controller.character.battleId, anim_controller.character.p_position.x, anim_controller.character.p_position.z);

									break;
								}
							}
						}
					}
				}
			}
		}

		public bool SkillTargetCheck(fcCharacter attacker, fcCharacter target, fcDataInfoSkill skill_data)
		{
			if (attacker == null || target == null || skill_data == null)
				return false;

			// Enemy skills aimed at flying targets are refused when the caster moves on the
			// ground. First-target values other than Our and Enemy accept any target.
			if (skill_data._skill_first_target == fcE_SKILL_FIRST_TARGET.Our)
			{
				if (target.isOurTeam == false)
					return false;
			}
			else if (skill_data._skill_first_target == fcE_SKILL_FIRST_TARGET.Enemy)
			{
				if (target.isOurTeam == true)
					return false;

				if (skill_data._skill_target_type == SKILL_TARGET_TYPE.Flight &&
					attacker.characterData._move_type == MOVE_TYPE.Ground)
					return false;
			}

			return true;
		}

		public void AbnormalGuidLine(fcCharacter attacker, fcDataInfoSkill skill_data)
		{
			if (attacker == null || skill_data == null)
				return;

			if (skill_data._list_skill_abnormal.Count == 0)
				return;

			{
				// 다중적용이 있는 경우 제외
				for (int i = 0; i < skill_data._list_skill_abnormal.Count; ++i)
				{
					if (skill_data._list_skill_abnormal[i]._skill_first_target == fcE_SKILL_FIRST_TARGET.OurAll ||
						skill_data._list_skill_abnormal[i]._skill_first_target == fcE_SKILL_FIRST_TARGET.EnemyAll)
						return;
				}

				// 범위 적용되는게 하나라도 있을때만 가이드 라인 표시
				for (int i = 0; i < skill_data._list_skill_abnormal.Count; ++i)
				{
					// The loop breaks on the first Area entry, and reaching the last index without
					// one returns; e.g. entries [non-Area, Area] draw a line, while [non-Area,
					// non-Area] do not.
					if(skill_data._list_skill_abnormal[i]._skill_second_abnormal_target == SECOND_ABNORMAL_TARGET.Area)
						break;

					if (i == skill_data._list_skill_abnormal.Count - 1)
					return;
				}
			}

			// Only the first entry's start position decides whether the line is anchored on the
			// attacker's current target or drawn with the default target id.
			if( skill_data._list_skill_abnormal[0]._skill_start_position == SKILL_START_POSITION.Target )
			{
				if( attacker.targetCharacter != null )
				{
					fcSingleton<fcSkillGuideLine>.Instance.Add_GuideLine(attacker, skill_data, attacker.targetCharacter.battleId );
				}
			}
			else
			{
				fcSingleton<fcSkillGuideLine>.Instance.Add_GuideLine(attacker, skill_data );
			}
		}
	}
