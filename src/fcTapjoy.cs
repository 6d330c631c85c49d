/*
 * Persistent Unity component holding the Tapjoy user id, level and data version; whichever
 * instance ran Awake last becomes p_instance and survives scene loads.
 */
using UnityEngine;

public class fcTapjoy : MonoBehaviour
{
	static fcTapjoy _instance;

	string _user_id = string.Empty;
	int _user_level;
	string _data_version = string.Empty;

	public static fcTapjoy p_instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		// The static reference is cleared only if it still points at this object, so destroying an
		// older duplicate does not erase the newer instance.
		if (_instance == this)
			_instance = null;
	}

	public void SetUserID(string user_id)
	{
		_user_id = user_id;
	}

	public void SetUserLevel(int level)
	{
		_user_level = level;
	}

	public void SetDataVersion(string version)
	{
		_data_version = version;
	}

	public void CreatePlacement(string placement_name)
	{
		// Events are sent only while the SDK reports a connection; calls made before that are
		// dropped, not queued.
		if (TapjoyUnity.Tapjoy.IsConnected)
			TapjoyUnity.Tapjoy.TrackEvent("Placement", placement_name, _user_id);
	}
}
