/*
 * Keeps a bit pattern in a 64-bit field with a separate bit count. Get tests one bit by mask,
 * ToString writes characters for indices Length-1 down to 0, and every explicit conversion narrows
 * through a byte cast.
 */
using System;
using System.Text;

namespace SydaVan.Core.Indexes.Compression
{
    public class Nibble
    {
        internal ulong bits;
        private int bitCount;

        public int Length {
            get {
                return bitCount;
            }
        }

        public ulong Byte
        {
            get 
            {
                return bits;
            }
        }

        public bool Get(int index)
        {
            ulong mask = 1ul;
            // C# masks ulong shift counts to six bits, so index 64 tests bit 0; with bits 1010 and
            // index 1, mask is 10, giving true.
            mask <<= index;
            ulong masked = bits & mask;

            if (masked != 0ul)
                return true;

            return false;
        }

        public Nibble(int c, int length) {
            // A negative c sign-extends, setting all high bits.
            bits = (ulong)c;
            bitCount = length;
        }

        public override string ToString() {
            StringBuilder stringBuilder;
            stringBuilder = InstanceHolder228.une(6);

            for (int j = bitCount - 1; j >= 0; j--) {
                InstanceHolder252.upa(stringBuilder, StaticHolder009.ynf(this, j) ? '1' : '0');
            }

            return SingletonHolder0662.sfz(stringBuilder);
        }

        public static explicit operator byte(Nibble i)
        {
            return (byte)StaticHolder002.ymr(i);
        }

        public static explicit operator int(Nibble i)
        {
            // The byte cast keeps only the low eight bits, even for int, long and ulong.
            return (byte)StaticHolder002.ymr(i);
        }

        public static explicit operator long (Nibble i)
        {
            return (byte)StaticHolder002.ymr(i);
        }

        public static explicit operator ulong(Nibble i)
        {
            return (byte)StaticHolder002.ymr(i);
        }
    }
}
