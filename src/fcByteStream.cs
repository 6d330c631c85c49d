/*
 * Byte stream built on the circular buffer: constructors size storage to a capacity or to given
 * bytes and copy them in, and + concatenates two streams.
 */
using UnityEngine;


public class fcByteStream : fcCircularBuffer
{
    // Constructor
    public fcByteStream()
    {
        Reset();
    }

    public fcByteStream(int capacity)
    {
        _capacity = capacity;
        Reset();
        _data = new byte[_capacity];
    }

    public fcByteStream(byte[] bytes)
    {
        _capacity = bytes.Length;
        Reset();
        _data = new byte[_capacity];
        Write(bytes, bytes.Length);
    }

    public fcByteStream(byte[] bytes, int length)
    {
        _capacity = length;
        Reset();
        _data = new byte[_capacity];
        Write(bytes, length);
    }

    // Operator override
    static public fcByteStream operator +(fcByteStream op1, fcByteStream op2)
    {
        // Result capacity is the sum, e.g. 4 + 6 gives 10; op1's Capacity bytes of Data go first,
        // then op2's.
        fcByteStream _stream = new fcByteStream(op1.Capacity + op2.Capacity);
        _stream.Write(op1.Data, op1.Capacity);
        _stream.Write(op2.Data, op2.Capacity);
        return _stream;
    }
}
