/*
 * Holds an integer as a bit pattern of a chosen width, prints it as a binary string, converts its
 * low byte to numeric types, and passes text packing and unpacking to CompressedString.
 */
using System;
using System.Text;

namespace SydaVan.Core.Indexes.Compression
{
    public class Nibble
    {
        internal ulong bits;
        private int length = 0;

        public int Length
        {
            get { return length; }
        }

        public ulong Byte
        {
            get { return bits; }
        }

        public Nibble(int c, int length)
        {
            // A negative c sign-extends, so Nibble(-1, 4) sets all 64 bits, though ToString shows
            // only four.
            bits = (ulong)c;
            this.length = length;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Prints the highest shown bit first: Nibble(5, 4) gives "0101"; a length of zero or
            // less gives "".
            for (int n = length - 1; n >= 0; n--)
            {
                sb.Append(this.Get(n) ? '1' : '0');
            }
            return sb.ToString();
        }

        public static explicit operator byte(Nibble i)
        {
            // Each conversion keeps only the low 8 bits, so 0x1FF becomes 255.
            return (byte)i.Byte;
        }

        public static explicit operator int(Nibble i)
        {
            return (int)(byte)i.Byte;

        }

        public static explicit operator long(Nibble i)
        {
            return (long)(byte)i.Byte;
        }

        public static explicit operator ulong(Nibble i)
        {
            return (ulong)(byte)i.Byte;
        }
        public bool Get(int index)
        {
            ulong w = 1;
            // A ulong shift uses only the low 6 bits of index, so Get(64) tests bit 0.
            w <<= index;
            ulong wa = bits & w;
            bool a = wa != 0;
            if (a) 
                return true;
            else
                return false;
        }

        /// <summary>
        /// The text packed into codes of the given width (CompressedString).
        /// </summary>
        public static byte[] Compress(string text, int bits)
        {
            return new CompressedString(text, bits).CompressedValues;
        }

        public static string Decompress(byte[] packed, int bits)
        {
            return new CompressedString(packed, bits).String;
        }
    }
}
