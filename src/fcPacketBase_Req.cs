/// <summary>
/// Base of every request. PacketToByte frames the body written by _PacketToByte behind the 5-byte
/// header and XORs the body with _key (0 leaves it plain); fcPacketBase_Ack.ByteToPacket undoes it.
/// </summary>
public abstract class fcPacketBase_Req : fcSerializedObject
{
	public byte _key;

	public abstract fcPacketType type { get; }

	protected abstract void _PacketToByte(ref fcByteStream stream);

	public byte[] PacketToByte()
	{
		fcByteStream body = new fcByteStream(ushort.MaxValue - fcPacketHeader.SIZE);
		_PacketToByte(ref body);
		int body_length = body.Size;

		fcPacketHeader header = new fcPacketHeader();
		header.body_size = (ushort)(fcPacketHeader.SIZE + body_length);
		header.type = (ushort)type;
		header.key = _key;

		fcByteStream head = new fcByteStream(fcPacketHeader.SIZE);
		header.Serialize(ref head);

		byte[] bytes = new byte[header.body_size];
		head.Read(bytes, fcPacketHeader.SIZE);
		byte[] body_bytes = body.Read(body_length);
		for (int i = 0; i < body_length; i++)
		{
			bytes[fcPacketHeader.SIZE + i] = (byte)(body_bytes[i] ^ _key);
		}
		return bytes;
	}
}
