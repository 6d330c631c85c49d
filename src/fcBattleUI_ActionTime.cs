/*
 * Tracks elapsed time toward an end time for a battle UI action. Update advances it each frame and
 * clamps it at the end, and Reset rewinds it.
 */
using UnityEngine;

public class fcBattleUI_ActionTime {


	private float _actionEndTime = 1.0f;
	

	public float ActionEndTime
	{
		set
		{
			_actionEndTime = value;
		}
	}

	private float _elapsedTime;



	private bool _endCheckOnce;
	/// <summary>
	/// Returns true only on the first read after the end time is reached. Later reads return false
	/// until Reset clears the flag.
	/// </summary>
	public bool endCheckOnce
	{
		get
		{
			if( _endCheckOnce == false )
			{
				if( _actionEndTime <= _elapsedTime )
				{
					_endCheckOnce = true;

					return true;
				}
			}

			return false;
		}
	}





	public bool isActionEnded
	{
		get {
			return _elapsedTime == _actionEndTime; 
		}

	}


	public float ActionTimeRate {
		get
		{
			return _elapsedTime / _actionEndTime;
		}
	}



	public fcBattleUI_ActionTime(float endTime)
	{
		_actionEndTime = endTime;
	}
	
	public void Update () 
	{	
		_elapsedTime = Mathf.Min(_actionEndTime, _elapsedTime + Time.deltaTime);
	}
	




	public void Reset()
	{
		_elapsedTime = 0.0f;
		
		_endCheckOnce = false;
	}
	
	public void SetActionEnd()
	{	
		_elapsedTime = _actionEndTime;
	}
}
