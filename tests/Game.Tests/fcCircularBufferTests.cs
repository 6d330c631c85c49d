/*
 * Checks fcCircularBuffer's wrap-around reads and writes, and its negative return codes for writes
 * that overflow or reads that cannot be satisfied.
 */
using Xunit;

[Collection("InProcess")]
public class fcCircularBufferTests
{
	[Fact]
	public void WriteAndReadWrapAroundTheEnd()
	{
		var buffer = new fcCircularBuffer(8);
		Assert.Equal(6, buffer.Write(new byte[] { 1, 2, 3, 4, 5, 6 }, 6));
		Assert.Equal(new byte[] { 1, 2, 3, 4 }, buffer.Read(4));
		// After 6 bytes are written and 4 read, 2 remain. These 5 bytes wrap past the end, leaving
		// 7 used and 1 free.
		Assert.Equal(5, buffer.Write(new byte[] { 7, 8, 9, 10, 11 }, 5));
		Assert.Equal(1, buffer.FreeSize);
		Assert.Equal(new byte[] { 5, 6, 7, 8, 9, 10, 11 }, buffer.Read(7));
		Assert.Equal(0, buffer.Size);
	}

	[Fact]
	public void RefusesWhatDoesNotFitOrIsNotThere()
	{
		var buffer = new fcCircularBuffer(4);
		// An oversized write returns -1 and stores nothing.
		Assert.Equal(-1, buffer.Write(new byte[5], 5));
		Assert.Equal(0, buffer.Size);
		buffer.Write(new byte[] { 1, 2 }, 2);
		// Asking for more bytes than are stored returns -1. A destination smaller than the request
		// returns -2. Neither consumes data.
		Assert.Equal(-1, buffer.Read(new byte[4], 3));
		Assert.Equal(-2, buffer.Read(new byte[1], 2));
		Assert.Equal(2, buffer.Size);
	}
}
