/*
 * Base for battle states: Start, Update and End forward to overridable hooks, and Start first
 * records the previous state and sets battle UI visibility.
 */
using UnityEngine;

public abstract class fcBattleState
{
	protected fcE_Battle_State	_prev_state;

	public abstract fcE_Battle_State p_state { get; }

	protected	fcBattleState()
	{
	}

	public void	Start( fcE_Battle_State prev_state )
	{
		_prev_state = prev_state;
		
		var battleUIMgr = fcBattleUIManager.instance;
		if( battleUIMgr != null )
		{
			var state = p_state;

			// Fighting reactivates every character's team object and shows the battle UI; any
			// other state hides both UI views.
			if( state == fcE_Battle_State.Fighting )
				{
					foreach( var pair in fcBattleManager.Instance.p_character_list )
						pair.Value.teamObject.gameObject.SetActive( true );
					
					battleUIMgr.ShowBattleUI(true);
				}
			else
				{
					battleUIMgr.ShowTraining_BattleUI(false);
					battleUIMgr.ShowBattleUI(false);
				}
		}
		
		_Start();
	}

	public void	Update()
	{
		_Update();
	}

	public void	End()
	{
		_End();
	}

	protected virtual void	_Start()
	{
	}

	protected virtual void	_Update()
	{
	}

	protected virtual void	_End()
	{
	}
}
