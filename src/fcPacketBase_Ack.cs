public abstract class fcPacketBase_Ack : fcSerializedObject
{
	public fcPacketHeader	_header = new fcPacketHeader();

	public abstract fcPacketType type { get; }

	/// <summary>
	/// The type getter is a subclass override, but it runs while the base constructor runs, before
	/// any subclass field initializers.
	/// </summary>
	public fcPacketBase_Ack() { _header.type = (ushort)type; }

	public void Deserialize(ref fcByteStream buff)
	{
		_header.Deserialize(ref buff);
	}

	// 직렬화된 데이터로 부터 패킷으로 원복시킵니다.
	public void ByteToPacket(byte[] data)
	{
		// The body arrives XORed with the header's key byte (0 leaves it plain).
		if (data.Length > fcPacketHeader.SIZE && data[fcPacketHeader.SIZE - 1] != 0)
		{
			data = (byte[])data.Clone();
			for (int i = fcPacketHeader.SIZE; i < data.Length; i++)
			{
				data[i] ^= data[fcPacketHeader.SIZE - 1];
			}
		}
		fcByteStream dataStream = new fcByteStream(data);
		// The header is read first, so that _ByteToPacket starts at the packet's own data.
		Deserialize(ref dataStream);
		_ByteToPacket(ref dataStream);
		if (dataStream.Size != 0)
		{
		}
	}

	protected abstract void _ByteToPacket(ref fcByteStream stream);
}
