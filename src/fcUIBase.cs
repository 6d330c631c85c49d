/*
 * Abstract UI base that opens by activating its GameObject and closes by deactivating it, each
 * through an overridable hook. Inner_Bind and Inner_UnBind register and remove BindFunction for
 * fcUIMessage_Basic under the subclass's p_ui_type. BindFunction forwards each message to
 * _BindFunction, which does nothing until overridden.
 */
using UnityEngine;

using System;


using System.Reflection.Emit;

public abstract class fcUIBase : fcMonoSync
{
	void OpenUI(System.Object param = null)
	{
		_OpenUI (param );
	}
	virtual protected void _OpenUI(System.Object param)
	{
		this.gameObject.SetActive( true );
	}
	
	void CloseWindow()
	{
		_CloseWindow();
	}
	virtual protected void _CloseWindow()
	{
		if ( this.gameObject != null)
		{
			this.gameObject.SetActive( false );
		}
	}


	override protected void Inner_Bind()
	{
		this.Bind<fcUIMessage_Basic>( this.p_ui_type, BindFunction );
	}
	
	override protected void Inner_UnBind()
	{
		this.UnBind<fcUIMessage_Basic>( this.p_ui_type, BindFunction );
	}
	
	
	virtual protected void _BindFunction(fcUIMessage_Basic ui_info)
	{
	}
	
	void BindFunction( fcUIMessage_Basic ui_info )
	{
		_BindFunction( ui_info );
	}

	abstract public fcE_UI_Type p_ui_type{ get; }
}
