/*
 * Spawns a guide-line prefab under a character to preview a skill's area. The prefab comes from
 * the skill's angle, the size from its radius or width, the color from the caster's team and the
 * lifetime from its animation timings. Add_GuideLine makes these choices, and DrawGuide
 * instantiates, parents and scales the prefab before handing it to fcGuideLine to animate.
 * CollectPreloadAsset registers the four prefabs it can pick.
 */
using UnityEngine;

	public class fcSkillGuideLine : fcSingleton<fcSkillGuideLine>
	{
		public fcSkillGuideLine() 
		{
		}

		public void Add_GuideLine(fcCharacter attacker, fcDataInfoSkill use_skill, ushort target_id = 0 )
		{
			if (attacker == null || use_skill == null || use_skill._show_guide_line == false)
				return;

			// 크기는 prefab에 포시/타겟 포함한 가이드라인 크기
			float prefab_default_size	   = 2.0f;
			float skill_size			   = prefab_default_size + use_skill._max_abnormal_radius;
			// Example: a total animation of 1.5, casting of 0.5 and attack animation of 0.8 give a
			// life of 1.2 seconds.
			float show_time_withoutAttacker = use_skill._anim_time_total + use_skill._casting_time - use_skill._anim_time_attack;
			
			fcCharacter target = fcBattleManager.Instance.GetCharacter(target_id);
				
			// 가이드 라인 정수 부분만 고려함
			int angle = (int)use_skill._max_abnormal_angle;

			string guide_line;

			// The angle is truncated first, so 179.9 picks the 90 prefab and 0.7 becomes 0, which
			// picks the 360 prefab; negative angles also pick 360.
			if(angle >= 180)
			{
				guide_line	=	AssetName.Effect.GUIDE_180;
			}
			else if(angle > 0)
			{
				guide_line	=	AssetName.Effect.GUIDE_90;
			}
			else
			{
				guide_line	=	AssetName.Effect.GUIDE_360;
			}

			Color color;
			
			if( attacker.isOurTeam == true)
			{
				color	=	new Color(0.0f,1.0f,0.5f);
			}
			else
			{
				color	=	new Color(1.0f,0.2f,0.1f);
			}

			switch( use_skill._skill_manual_type )
			{
				case SKILL_MANUAL_TYPE.Me :						// 나를 선택
					
					DrawGuide(guide_line, attacker, attacker, new Vector3(skill_size,0.0f,skill_size), color, show_time_withoutAttacker);
					break;

				case SKILL_MANUAL_TYPE.SingleTarget :			// 대상 선택 ( 스킬 번호 순회하여 처음으로 나오는 타켓 방향으로 설정 )
				case SKILL_MANUAL_TYPE.SingleTargetArea :		// 대상 선택 후 스킬의 영향 영역까지 표시 ( 가이드라인 표시 : 공격 받기전까지 )
				case SKILL_MANUAL_TYPE.GroundArea :				// 지역을 선택
					
					// Falls back to the attacker when the target lookup returns null.
					DrawGuide(guide_line, attacker, target ?? attacker, new Vector3(skill_size,0.0f,skill_size), color,  show_time_withoutAttacker);
					break;
				
				case SKILL_MANUAL_TYPE.DirectionArea :			// 방향 + 범위 적용 스킬
					float skill_size_width =	prefab_default_size + use_skill._max_abnormal_width  ;

					DrawGuide(AssetName.Effect.GUIDE_00, attacker, attacker, new Vector3(skill_size_width, 0.0f, skill_size), color, show_time_withoutAttacker);
					break;
				default:
				
					break;
			}
		}

		private void DrawGuide(string str_guide_line,fcCharacter attack, fcCharacter taget, Vector3 scale, Color color, float life_time)
		{
			if( taget == null )
				return;

			GameObject guide_line      	= fcResourceManager.LoadPrefabAndInstantiate(str_guide_line);

			if (guide_line == null)
				return;

			fcGuideLine temp_guide_line = guide_line.GetComponent<fcGuideLine>();
			if (temp_guide_line == null)
				temp_guide_line = guide_line.AddComponent<fcGuideLine>();

			temp_guide_line.transform.SetParent(taget.p_transform);
			// Starting at zero scale keeps the instance invisible until fcGuideLine.Update grows
			// it; y stays 0 in the scale computed below.
			temp_guide_line.transform.localScale = Vector3.zero;
			temp_guide_line.transform.localPosition = Vector3.zero;
			temp_guide_line.transform.localRotation = Quaternion.identity;

			Vector3 new_scale = Vector3.zero;

			// Doubling and then dividing by the parent's local scale keeps the world size fixed:
			// skill_size 5 under a parent scaled 2 gives a local scale of 5 and a world size of
			// 10.
			new_scale.x	=	scale.x * 2.0f  * ( 1  / taget.p_transform.localScale.x);
			new_scale.z =	scale.z * 2.0f  * ( 1  / taget.p_transform.localScale.z);

			temp_guide_line.SetGuide(attack, taget, color, new_scale, life_time);
		}

		public void CollectPreloadAsset()
		{
			fcResourceManager.AddPreload(fcE_Preload_Type.None, AssetName.Effect.GUIDE_00 + ".prefab");
			fcResourceManager.AddPreload(fcE_Preload_Type.None, AssetName.Effect.GUIDE_90 + ".prefab");
			fcResourceManager.AddPreload(fcE_Preload_Type.None, AssetName.Effect.GUIDE_180 + ".prefab");
			fcResourceManager.AddPreload(fcE_Preload_Type.None, AssetName.Effect.GUIDE_360 + ".prefab");
		}
	}
