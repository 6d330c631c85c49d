using System;


/// <summary>
/// A fixed-capacity byte ring. Write appends at the tail and Read consumes from the head, both
/// wrapping to index 0. _size plus _freeSize stays equal to Capacity.
/// </summary>
public class fcCircularBuffer
{
	protected int _headPos;
	protected int _tailPos;

	// 버퍼내 읽기 가능한 데이터 사이즈
	protected int _size;
	// 버퍼의 사이즈
	protected int _capacity;

	// 버퍼내 사용가능 공간
	protected int _freeSize;

	protected byte[] _data;

	/// <summary>
	/// With capacity zero and no storage, any nonzero Write returns -1.
	/// </summary>
	public fcCircularBuffer()
	{
		Reset();
	}

	public fcCircularBuffer(int capacity)
	{
		_capacity = capacity;

		// Reset copies Capacity into the free size, so _capacity must be set before this call.
		Reset();

		_data = new byte[_capacity];
	}

	public fcCircularBuffer(byte[] bytes)
	{
		_capacity = bytes.Length;

		Reset();

		_data = new byte[_capacity];

		// The buffer starts full: Size equals the length and FreeSize is zero.
		Write(bytes, bytes.Length);
	}

	public fcCircularBuffer(byte[] bytes, int length)
	{
		_capacity = length;

		Reset();

		_data = new byte[_capacity];

		Write(bytes, length);
	}

	public int HeadPos
	{
		get
		{
			return _headPos;
		}
	}

	public int	TailPos
	{
		get
		{
			return _tailPos;
		}
	}

	public int Size
	{
		get
		{
			return _size;
		}
	}

	public int Capacity
	{
		get
		{
			return _capacity;
		}
	}

	public int FreeSize	
	{
		get
		{
			return _freeSize;
		}
	}

	public byte[] Data
	{
		get
		{
			return _data;
		}
	}

	public int Write( byte[] byte_stream, int bytes )
	{
		if( bytes == 0 )
		{
			return 0;
		}

		// 버퍼가 쓰기에 충분한 공간이 없으면 리턴
		if( FreeSize < bytes )
		{
			// Nothing is copied, so a write is never partial.
			return -1;
		}

		// 현재 꼬리 위치가 끝단에서 들어갈만한 공간이 있으면 바로 들어간다.
		if( bytes <= Capacity - TailPos )
		{
			// 데이터 복사
			Array.Copy( byte_stream, 0, _data, TailPos, bytes );
			// 꼬리 위치 업데이트
			_tailPos += bytes;

			// 끝까지 일치랬으면, 처음으로 위치 변경
			if( TailPos == Capacity )
			{
				_tailPos = 0;
			}

		}
		else
		{
			// 버퍼의 마지막까지 길이.
			int ret			= Capacity - TailPos;
			// 버퍼의 처음과 맞닿아 있으므로, 맞닿은 위치부터 복사
			Array.Copy( byte_stream, 0, _data, TailPos, ret );

			// 초기화되지 않은 버퍼 처음 부분으로 복사.
			int remainder	= bytes - ret;
			Array.Copy( byte_stream, ret, _data, 0, remainder );

			_tailPos		= remainder;
		}

		_size += bytes;
		_freeSize -= bytes;
		return bytes;
	}

	public int Read( byte[] byte_stream, int bytes )
	{
		if( bytes == 0 )
		{
			return 0;
		}

		// 요청 사이즈가 데이터 사이즈보다 크면 Error
		if( Size < bytes )
		{
			// Failures return -1 for too little data or -2 for a short destination, with the head
			// and size left unchanged.
			return -1;
		}

		// 버퍼의 크기보다 작으면 리턴
		if( byte_stream.Length < bytes )
		{
			return -2;
		}

		// 현재 머리 위치가 끝단에서 읽을만한 데이터가 있으면 바로 읽는다.
		if( bytes <= Capacity - HeadPos )
		{
			// 데이터 복사
			Array.Copy( _data, HeadPos, byte_stream, 0, bytes );

			// 머리 위치 업데이트
			_headPos		+= bytes;

			// 끝까지 일치랬으면, 처음으로 위치 변경
			if( HeadPos == Capacity )
			{
				_headPos	= 0;
			}
		}
		else
		{
			// 버퍼의 마지막까지 길이.
			int ret			= Capacity - HeadPos;
			// 버퍼의 처음과 맞닿아 있으므로, 맞닿은 위치부터 복사
			Array.Copy( _data, HeadPos, byte_stream, 0, ret );

			// 초기화되지 않은 버퍼 처음 부분으로 복사.
			int remainder	= bytes - ret;
			Array.Copy( _data, 0, byte_stream, ret, remainder );

			_headPos		= remainder;
		}

		_size -= bytes;
		_freeSize += bytes;
		return bytes;
	}

	public byte[] Read(int bytes)
	{
		byte[] stream = new byte[bytes];
		Read(stream, bytes);
		return stream;
	}

	// 기반 데이터를 읽기전용으로 screenshot 합니다.
	public int ReadOnly( byte[] byte_stream, int bytes )
	{
		if( bytes == 0 )
		{
			return 0;
		}

		// 요청 사이즈가 데이터 사이즈보다 크면 Error
		if( Size < bytes )
		{
			return -1;
		}

		// 버퍼의 크기보다 작으면 리턴
		if( byte_stream.Length < bytes )
		{
			return -2;
		}

		// 현재 머리 위치가 끝단에서 읽을만한 데이터가 있으면 바로 읽는다.
		if( bytes <= Capacity - HeadPos )
		{
			// 데이터 복사
			Array.Copy( _data, HeadPos, byte_stream, 0, bytes );
		}
		else
		{
			// 버퍼의 마지막까지 길이.
			int ret			= Capacity - HeadPos;
			// 버퍼의 처음과 맞닿아 있으므로, 맞닿은 위치부터 복사
			Array.Copy( _data, HeadPos, byte_stream, 0, ret );

			// 초기화되지 않은 버퍼 처음 부분으로 복사.
			int remainder	= bytes - ret;
			Array.Copy( _data, 0, byte_stream, ret, remainder );
		}

		return bytes;
	}

	public void Reset()
	{
		_freeSize = Capacity;
		_headPos = 0;
		_tailPos = 0;
		_size = 0;
	}

	public static fcCircularBuffer	operator +( fcCircularBuffer op1, fcCircularBuffer op2 )
	{
		fcCircularBuffer result = new fcCircularBuffer( op1.Capacity + op2.Capacity );

		byte[] bytes1 = new byte[op1.Size];
		op1.ReadOnly( bytes1, op1.Size );
		result.Write( bytes1, op1.Size );

		byte[] bytes2 = new byte[op2.Size];
		op2.ReadOnly( bytes2, op2.Size );
		result.Write( bytes2, op2.Size );

		return result;
	}
}
