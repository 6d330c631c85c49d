// Stand-in for the LZMA SDK's decoder (SevenZip.Compression.LZMA.Decoder, the range coder and ICodeProgress): decoding is handed on to SharpCompress's LzmaStream.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip
{
	public interface ICodeProgress
	{
		void SetProgress(long inSize, long outSize);
	}
}

namespace SevenZip.Compression.LZMA
{
	public class Decoder
	{
		byte[] _properties;

		public void SetDecoderProperties(byte[] properties)
		{
			// Fewer than 5 bytes throws ArgumentException here; the LZMA SDK throws its own
			// InvalidParamException.
			if (properties == null || properties.Length < 5) throw new ArgumentException("LZMA properties need 5 bytes");
			_properties = (byte[])properties.Clone();
		}

		public void Code(Stream inStream, Stream outStream, long inSize, long outSize, ICodeProgress progress)
		{
			// With outSize 0 nothing is read from inStream here, while the LZMA SDK decoder still
			// reads the range coder's first five bytes.
			if (outSize == 0) return;
			long start = outStream.CanSeek ? outStream.Position : 0L;
			using (LzmaStream lzma = new LzmaStream(_properties, inStream, inSize, outSize))
			{
				lzma.CopyTo(outStream);
			}
			if (progress != null) progress.SetProgress(inSize, outStream.CanSeek ? outStream.Position - start : outSize);
		}
	}
}

namespace SevenZip.Compression.RangeCoder
{
	public class Decoder
	{
		public const uint kTopValue = 1 << 24;
		public uint Range;
		public uint Code;
		public Stream Stream;

		public void Init(Stream stream)
		{
			Stream = stream;
			Code = 0;
			Range = 0xFFFFFFFF;
			for (int i = 0; i < 5; i++) Code = (Code << 8) | (byte)Stream.ReadByte();
		}

		public void ReleaseStream() { Stream = null; }

		public void Normalize()
		{
			while (Range < kTopValue)
			{
				Code = (Code << 8) | (byte)Stream.ReadByte();
				Range <<= 8;
			}
		}

		public uint DecodeDirectBits(int numTotalBits)
		{
			uint result = 0;
			for (int i = numTotalBits; i > 0; i--)
			{
				Range >>= 1;
				uint t = (Code - Range) >> 31;
				Code -= Range & (t - 1);
				result = (result << 1) | (1 - t);
				Normalize();
			}
			return result;
		}
	}

	public struct BitDecoder
	{
		public const int kNumBitModelTotalBits = 11;
		public const uint kBitModelTotal = 1 << kNumBitModelTotalBits;
		const int kNumMoveBits = 5;

		uint Prob;

		public void Init() { Prob = kBitModelTotal >> 1; }

		public uint Decode(Decoder rangeDecoder)
		{
			uint newBound = (rangeDecoder.Range >> kNumBitModelTotalBits) * Prob;
			uint bit;
			if (rangeDecoder.Code < newBound)
			{
				rangeDecoder.Range = newBound;
				Prob += (kBitModelTotal - Prob) >> kNumMoveBits;
				bit = 0;
			}
			else
			{
				rangeDecoder.Range -= newBound;
				rangeDecoder.Code -= newBound;
				Prob -= Prob >> kNumMoveBits;
				bit = 1;
			}
			rangeDecoder.Normalize();
			return bit;
		}
	}
}
