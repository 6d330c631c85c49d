/// <summary>
/// Builds one fcSyncBinder for every fcE_SyncBindType value in the constructor, so no slot is null.
/// Each Notify overload, for packets, specific sync payloads or UI types, is broadcast to every
/// binder in enum order. TryGetBinder returns false instead of throwing for values outside
/// 0..Count-1, such as a cast from an out-of-range int.
/// </summary>
public class fcSyncUIManager
{
	fcSyncBinder[] _binders = new fcSyncBinder[(int)fcE_SyncBindType.Count];

	public fcSyncUIManager()
	{
		for (int i = 0; i < _binders.Length; i++)
		{
			_binders[i] = new fcSyncBinder((fcE_SyncBindType)i);
		}
	}

	public bool TryGetBinder(fcE_SyncBindType type, out fcSyncBinder binder)
	{
		binder = null;
		if (type < 0 || type >= fcE_SyncBindType.Count)
			return false;

		binder = _binders[(int)type];
		return binder != null;
	}

	public void Notify(fcPacketType packet, fcGameMessage message)
	{
		for (int i = 0; i < _binders.Length; i++)
			_binders[i].p_Notify_action_packet.SendInvoke(packet, message);
	}

	public void Notify(fcE_SyncSpecific type, fcSyncSendInfoBase info)
	{
		for (int i = 0; i < _binders.Length; i++)
			_binders[i].p_Notify_action_specific.SendInvoke(type, info);
	}

	public void Notify(fcE_UI_Type type, fcSyncUIInfoBase info)
	{
		for (int i = 0; i < _binders.Length; i++)
			_binders[i].p_notify_action_ui_type.SendInvoke(type, info);
	}
}
