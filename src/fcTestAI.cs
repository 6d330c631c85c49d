/*
 * Simple battle AI. Each frame, every instance scans all fcTestAI objects for the nearest living
 * one on another team, then attacks it within m_fRange or runs toward it otherwise. Ranged units
 * also spawn a red cube that flies to the target through fcTargetMove. The unit's height is
 * snapped to the active terrain every frame, so the scene needs an active Terrain.
 */
using UnityEngine;

public class fcTestAI : MonoBehaviour {

    public int m_iTeamIndex;    
	private fcAnimationController _Anim;
   
    public  int             m_iAttackType;

	public Vector3 m_vDir = Vector3.zero;
	public float m_HP = 10f; 
	
	public float m_fRange = 2f;
	public float m_fMoveSpeed = 3f;
	
	public bool p_bLive	{get{ return m_HP > 0f; }}
	
	private bool batt;
	// Use this for initialization
	void Start () 
    {
		_Anim = gameObject.GetComponent<fcAnimationController>();
	}
	
	// Update is called once per frame
	void Update () 
    {

        // Starting distance, so enemies 99999 units or farther away are never picked.
        float nearDist = 99999f;
        float dist = 0f;
        fcTestAI[] list = Object.FindObjectsOfType<fcTestAI>();        
        fcTestAI targetObj = null;

        foreach (fcTestAI ai in list)
        {
            if(ai.m_iTeamIndex != m_iTeamIndex
            && ai.p_bLive == true)
            {
                dist = Vector3.Distance(transform.localPosition, ai.transform.localPosition);
                if(dist < nearDist)
                {
                    nearDist = dist;
                    // m_vDir keeps the offset to the nearest enemy found so far and drives the
                    // movement below.
                    m_vDir =  ai.transform.localPosition - transform.localPosition;
                    targetObj = ai;
                }
            }
        }

        AnimatorStateInfo curr = _Anim.GetCurrentAnimatorStateInfo();

        if(targetObj != null && targetObj.p_bLive && p_bLive)
        {
            if(nearDist <= m_fRange)
            {
                //	거리가 가까우다.	
                if(!IsAttack(curr, _Anim.p_CurrentAnimName))
                {
                    // Reached only when IsAttack finds no attack, skill, dash or jump current, so
                    // a running attack is not restarted every frame.
                    int randValue = Random.Range(0,5);
                    randValue = 0;
                    switch(randValue)
                    {
                        case 0 : _Anim.Play("Attack1", "BattleIdle"); break;
                        case 1 : _Anim.Play("Attack2", "BattleIdle");break;
                        case 2 : _Anim.Play("Skill1","BattleIdle"); break;
                        case 3 : _Anim.Play("Skill2","BattleIdle"); break;
                        case 4 : _Anim.Play("Skill3","BattleIdle"); break;
                    }
						
					if(!targetObj.p_bLive)		//	죽음.	
					{
						targetObj._Anim.Play("Death", "BattleIdle");
					}
                    
                    // Attack type 1 marks a ranged unit. The cube starts at this unit's position
                    // and travels at this unit's m_fMoveSpeed.
                    if(m_iAttackType == 1 && batt == false)
                    {
                        //	원거리면 탄피 생성.
                        GameObject obj = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        obj.transform.localPosition = transform.localPosition;
                        
                        Renderer rd = obj.GetComponent<Renderer>();
                        rd.material.color = Color.red;
                        //	타겟으로 이동.
                        obj.AddComponent<fcTargetMove>().SetData(targetObj.gameObject, Vector3.zero, m_fMoveSpeed);
                        
                    }
                    
                }
            }       
            else
            {
                //	거리가 멀다	

				if(Random.Range(0,3) == 0
				 && _Anim.p_CurrentAnimName != "Dash"
				  && curr.fullPathHash != fcAnimationController.HashDash
				   && _Anim.p_CurrentAnimName == "Move")
				{
                	// Reached with a 1 in 3 chance, and only when the current animation is Move
                	// and the state is not Dash; otherwise Move is played.
                	_Anim.Play("Dash","BattleIdle");
				}					
				else
				{
					_Anim.Play("Move","BattleIdle");    
				}

                // Moves m_fMoveSpeed units per second along m_vDir; for example, 3 units/s at 0.02
                // s per frame moves 0.06 units.
                transform.localPosition +=  m_vDir.normalized * Time.deltaTime * m_fMoveSpeed;
                transform.LookAt(targetObj.transform.localPosition);
            }
        }
		
		// 지형에 대한 처리. Y값 연산.		
		Vector3 lastPos = transform.position;
		lastPos.y = Terrain.activeTerrain.SampleHeight(transform.position);
		transform.position = lastPos;
    }

    
    /// <summary>
    /// True when either the animator's full path hash or the controller's current animation name
    /// names an attack, skill, dash or jump state. Jump_ing and Jump_E count only by hash.
    /// </summary>
    public bool IsAttack(AnimatorStateInfo state, string animname)
    {
        if(state.fullPathHash == fcAnimationController.HashAttack1
    	|| state.fullPathHash == fcAnimationController.HashAttack2
    	|| state.fullPathHash == fcAnimationController.HashSkill1
    	|| state.fullPathHash == fcAnimationController.HashSkill2
    	|| state.fullPathHash == fcAnimationController.HashSkill3
    	|| state.fullPathHash == fcAnimationController.HashDash
    	|| state.fullPathHash == fcAnimationController.HashJump_S
    	|| state.fullPathHash == fcAnimationController.HashJump_ing
    	|| state.fullPathHash == fcAnimationController.HashJump_E
        || animname == "Attack1"
        || animname == "Attack2"
        || animname == "Skill1"
        || animname == "Skill2"
        || animname == "Skill3"
        || animname == "Dash"
        || animname == "Jump_S")
        {
            return true;
        }
        return false;
    }
}
