/*
 * Measures ping time to an address on a repeating cycle driven by GetValue: a finished Ping's time
 * is cached, the Ping is destroyed, and a new one starts after check_time seconds.
 */
using UnityEngine;


//Ping
public class fcPing
{
	//Field
	private Ping _ping_info;
	private float _check_time;
	private float _delta_time;
	
	string _ip = string.Empty;
	int _ping_value = -1;
	
	//Property
	public string p_ip { get { return _ip; } }
	
	//Constructor
	public fcPing(string ip, float check_time)
	{
		_ip = ip;
		_check_time = check_time;
		_delta_time = 0f;

		Start();
	}
	
	//Destructor
	~fcPing()
	{
		End();
	}
	
	//Method
	public int GetValue()
	{
		if(_delta_time > 0f)
		{
			// The Time.deltaTime countdown advances only while GetValue is polled; the result
			// stays -1 until a ping completes.
			_delta_time -= Time.deltaTime;
			if(_delta_time <= 0f)
			{
				Start();
			}
		}
		
		if(_ping_info != null && _ping_info.isDone)
		{
			_ping_value = _ping_info.time;
			End();
			_delta_time = _check_time;
		}
		
		return _ping_value;
	}
	
	//Start
	public void Start()
	{
		End();
		
		_ping_info = new Ping(_ip);
	}
	
	//End
	public void End()
	{
		if(_ping_info != null)
		{
			_ping_info.DestroyPing();
			_ping_info = null;
		}
	}
}
