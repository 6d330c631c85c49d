/// <summary>
/// The 5-byte frame header: ushort total length including the header (body_size), ushort packet
/// type, byte XOR key of the body. Little-endian.
/// </summary>
public class fcPacketHeader : fcSerializedObject
{
	public const int SIZE = 5;

	public ushort body_size;
	public ushort type;
	public byte key;

	public void Deserialize(byte[] data)
	{
		fcByteStream stream = new fcByteStream(data, SIZE);
		Deserialize(ref stream);
	}

	public override void Deserialize(ref fcByteStream stream)
	{
		Deserialize(ref stream, ref body_size);
		Deserialize(ref stream, ref type);
		Deserialize(ref stream, ref key);
	}

	public override void Serialize(ref fcByteStream stream)
	{
		Serialize(ref stream, body_size);
		Serialize(ref stream, type);
		Serialize(ref stream, key);
	}
}
