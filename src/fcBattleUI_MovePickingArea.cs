/*
 * A button area that drives character picking in fcBattleManager: Update calls CharacterPicking
 * every frame while the button is pressed, and ActionPicking makes a single call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class fcBattleUI_MovePickingArea : fcUIButton
{
	 protected	override void	Awake()
	 {
		base.Awake();

        // Clears the press and release sound name, so pressing this area is silent.
        soundNamePressRelease = string.Empty;
	 }
	
	void Update() 
	{
		//--------------------------------------
		//USER INPUT MOVE PICKING
		//--------------------------------------
		if( _isPressed == true )
		{
			fcSingleton< fcBattleManager >.Instance.CharacterPicking();
		}
	}

	public void ActionPicking()
	{
		fcSingleton<fcBattleManager>.Instance.CharacterPicking();
	}
}
