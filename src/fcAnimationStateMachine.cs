/*
 * Animator state behaviour that reports each state exit back to fcAnimationController through
 * delegateChangeAnmation, which SetAnimstateMachine assigns.
 */
using UnityEngine;

public class fcAnimationStateMachine : StateMachineBehaviour
{
    public delegate void onChangeAnimation( AnimationClip animClip, int ani_name_hash );
    
    public onChangeAnimation delegateChangeAnmation = null;

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Nothing is reported until the controller has wired the delegate.
        if( delegateChangeAnmation == null )
            return;

		AnimatorStateInfo animState = animator.GetCurrentAnimatorStateInfo(0);
		AnimatorClipInfo[] myAnimatorClip = animator.GetCurrentAnimatorClipInfo(0);
		
		// Reports the first layer 0 clip together with the current full path hash. When there is
		// no current clip, only a battle in its Result state falls back to the first clip of the
		// next state, still paired with the current hash.
		if( myAnimatorClip.Length > 0 )
		{
			delegateChangeAnmation( myAnimatorClip[0].clip, animState.fullPathHash);
		}
		else
		{
			if( fcSingleton<fcGameManager>.Instance != null &&
				fcSingleton<fcGameManager>.Instance.p_eCurrentGameSceneType == fcE_GAME_SCENE_TYPE.BattleScene &&
				fcSingleton<fcBattleManager>.Instance != null &&
				fcSingleton<fcBattleManager>.Instance.p_current_state != null )
			{
				
				fcE_Battle_State state_type = fcSingleton<fcBattleManager>.Instance.p_current_state.p_state;
				if( state_type == fcE_Battle_State.Result )
				{
					AnimatorClipInfo[] clips = animator.GetNextAnimatorClipInfo(0);
					if( clips.Length > 0 )
					{
						delegateChangeAnmation(clips[0].clip, animState.fullPathHash );
					}
				}
			}
		}
    } // OnStateExit();
}
