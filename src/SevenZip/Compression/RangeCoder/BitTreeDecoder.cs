/*
 * BitTreeDecoder reads an n-bit symbol from a range decoder one bit at a time. Each bit uses its
 * own adaptive bit model, picked by the tree path taken so far. Decode fills the symbol from the
 * high bit down, and both ReverseDecode forms fill it from the low bit up.
 */
namespace SevenZip.Compression.RangeCoder
{
	struct BitTreeDecoder
	{
		BitDecoder[] Models;
		int NumBitLevels;

		public BitTreeDecoder(int numBitLevels)
		{
			NumBitLevels = numBitLevels;
			// Slot 0 is never read: the path index starts at 1 and stays below 1 << n, so n levels
			// need 2^n - 1 models.
			Models = new BitDecoder[1 << numBitLevels];
		}

		public void Init()
		{
			for (uint i = 1; i < (1 << NumBitLevels); i++)
				Models[i].Init();
		}

		public uint Decode(Decoder rangeDecoder)
		{
			uint m = 1;
			// m walks the tree and gains one bit per level, ending in [2^n, 2^(n+1)); for n=3 and
			// bits 1,0,1, m goes 1,3,6,13, and 13-8 gives 5.
			for (int bitIndex = NumBitLevels; bitIndex > 0; bitIndex--)
				m = (m << 1) + Models[m].Decode(rangeDecoder);
			return m - ((uint)1 << NumBitLevels);
		}

		public uint ReverseDecode(Decoder rangeDecoder)
		{
			uint m = 1;
			uint symbol = 0;
			// The path index grows as in Decode, but bit k lands at position k, so bits 1,0,1 give
			// 1|0|4 = 5.
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				uint bit = Models[m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}

		public static uint ReverseDecode(BitDecoder[] Models, uint startIndex,
				Decoder rangeDecoder, int NumBitLevels)
		{
			uint m = 1;
			uint symbol = 0;
			for (int bitIndex = 0; bitIndex < NumBitLevels; bitIndex++)
			{
				// startIndex offsets into a shared model array, so several trees can live in one
				// array.
				uint bit = Models[startIndex + m].Decode(rangeDecoder);
				m <<= 1;
				m += bit;
				symbol |= (bit << bitIndex);
			}
			return symbol;
		}
	}
}
