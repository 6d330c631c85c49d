/*
 * Base for minimap icons. Unity's Awake and Update forward to the virtual _Awake and _Update, and
 * SetData stores the data before calling _SetData, so subclasses can already read p_data inside
 * that hook.
 */
using UnityEngine;

public class fcUI_MiniMapIconBase : MonoBehaviour
{	
	//--------------------------------------------------------------------------------------------------------
	// definition of member variable	
	private fcDataInfoBase					_data;


	//--------------------------------------------------------------------------------------------------------
	#region [Property]	
	public fcDataInfoBase p_data
	{
		get{ return _data; }
	}
	#endregion // Property
	//--------------------------------------------------------------------------------------------------------


	//--------------------------------------------------------------------------------------------------------
	#region [MonoBehaviour Callback]
	void Awake()
	{
		_Awake();
	}
	#endregion // MonoBehaviour Callback 


	//--------------------------------------------------------------------------------------------------------
	virtual protected void _Awake()
	{
	}


	//--------------------------------------------------------------------------------------------------------
	public void SetData( fcDataInfoBase data )
	{
		// Stored before the hook runs, so overrides and later callers see the same reference.
		_data = data;
		_SetData( _data );
	}


	//--------------------------------------------------------------------------------------------------------
	virtual protected void _SetData( fcDataInfoBase data )
	{
	}


	//--------------------------------------------------------------------------------------------------------
	void Update()
	{
		_Update();
	}
	virtual protected void _Update()
	{
	}
}
