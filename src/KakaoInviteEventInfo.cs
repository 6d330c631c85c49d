/// <summary>
/// An invited Kakao user: the 129-char provider id, then the seconds left until the invite
/// expires.
/// </summary>
public class KakaoInviteEventInfo : fcSerializedObject
{
	public char[] _provider_id = new char[129];
	public long _expire_time = 0;

	public KakaoInviteEventInfo() { }

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, _provider_id);
		Serialize(ref stream, _expire_time);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref _provider_id);
		Deserialize(ref stream, ref _expire_time);
	}
}
