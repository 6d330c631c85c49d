/// <summary>
/// Invite-spam progress for one reward row: data key, invite count, rewarded flag.
/// </summary>
public class SpamInviteInfo : fcSerializedObject
{
	public int _key = 0;
	public int _value = 0;
	public bool _is_rewarded = false;

	public SpamInviteInfo() { }

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _key);
		Serialize(ref stream, _value);
		Serialize(ref stream, _is_rewarded);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _key);
		Deserialize(ref stream, ref _value);
		Deserialize(ref stream, ref _is_rewarded);
	}
}
