/*
 * Packs text from a small character set into fixed-width codes laid end to end in a byte array,
 * and unpacks them again. The string constructor maps each accepted character to a code of 1 or
 * more and writes it through SetCompressedValueAtPosition. The byte constructor reads the codes
 * back with GetValueAt and stops at the first zero code. Code 0 is never written, so zero bits
 * left at the end of the array mark where the text stops. The shared bitLength fixes the slot
 * width for both the writer and the reader.
 */
using System;
using System.Text;

namespace SydaVan.Core.Indexes.Compression
{
    public class CompressedString
    {
        private byte[] compressedValues;
        private int bitLength;
        /// <summary>
        /// Holds the input exactly as given, so spaces and slashes skipped during packing still
        /// appear in String.
        /// </summary>
        private string asString;
        public byte[] CompressedValues
        {
            get
            {
                return compressedValues;
            }
        }

        public string String
        {
            get
            {
                return asString;
            }
        }

        public CompressedString(string str, int bitLength)
        {
            this.bitLength = bitLength;
            asString = str;
            // The array is sized for every input character, even skipped ones. For example, 5
            // characters at 6 bits need ceil(30/8) = 4 bytes; unused trailing slots stay zero.
            int length = (int)Math.Ceiling((double)(str.Length * bitLength / 8d));
            compressedValues = new byte[length];
            int k = -1;
            int position = 0;

            // Lowercase letters get codes 1–26, uppercase 27–52, digits 53–62 and '.' gets 63. For
            // example, 'B' becomes 66-65+26+1 = 28.
            if (bitLength >= 6)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    int j = (int)str[i];
                    k = -1;
                    if (j > 122) throw new ApplicationException("Invalid String");
                    if (j >= 97) k = j - 97;
                    else
                    {
                        if (j > 90) throw new ApplicationException("Invalid String");
                        if (j >= 65) k = j - 65 + 26;
                        else
                        {
                            if (j > 57) throw new ApplicationException("Invalid String");
                            if (j >= 48) k = j - 48 + 52;
                            else
                            {
                                // Space and '/' leave k at -1, so they are dropped without taking
                                // a slot, while any other character throws.
                                if (j == 46) k = 62;
                                else if ((j != 32) && (j != 47)) throw new ApplicationException("Invalid String");
                            }
                        }
                    }
                    // Adding 1 keeps every stored code nonzero, which the decoder relies on to
                    // find the end.
                    if (k != -1)
                    {
                        SixBits sixBits = new SixBits((byte)(k + 1));
                        SetCompressedValueAtPosition(sixBits, position++);
                    }
                }
            }
            else if (bitLength == 4)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    int j = (int)str[i];
                    if (j > 57) throw new ApplicationException("Invalid String");
                    if (j >= 48) k = j - 48;
                    else if (j == 44) k = 10;
                    else if (j == 45) k = 11;
                    else if (j == 46) k = 12;
                    else throw new ApplicationException("Invalid String");
                    // Digits get codes 1–10, and ',', '-' and '.' get 11, 12 and 13.
                    FourBits fourBits = new FourBits((byte)(k + 1));
                    SetCompressedValueAtPosition(fourBits, position++);
                }
            }
        }

        public CompressedString(byte[] val, int bitLength)
        {
            compressedValues = val;
            this.bitLength = bitLength;
            // Counts whole slots only. For example, 3 bytes at 6 bits gives 4 slots.
            int length = val.Length * 8 / bitLength;
            StringBuilder sb = new StringBuilder(length);
            for (int i=0;i<length;i++)
            {
                char c = ' ';
                byte k = (byte)GetValueAt(i).bits;
                if (bitLength == 6)
                {
                    // A zero code means the slot was never written, so decoding ends here.
                    if (k == 0) break;
                    if (k == 63) c = '.';
                    else if (k >= 53) c = (char)(k - 53 + (char)48);
                    else if (k >= 27) c = (char)(k - 27 + (char)65);
                    else c = (char)(k - 1 + 97);
                }
                else if (bitLength == 4)
                {
                    if (k == 0) break;
                    if (k == 11) c = ',';
                    else if (k == 12) c = '-';
                    else if (k == 13) c = '.';
                    else c = (char)(k - 1 + (char)48);
                }
                sb.Append(c);
            }
            asString = sb.ToString();
        }

        /// <summary>
        /// Writes a code least-significant bit first at bit offset position*bitLength. A code that
        /// crosses a byte boundary is split: at 6 bits, slot 1 starts at bit 6, so its low 2 bits
        /// go to bits 6–7 of byte 0 and its high 4 bits go to bits 0–3 of byte 1.
        /// </summary>
        private void SetCompressedValueAtPosition(Nibble hb, int position)
        {
            int arrayIndex0 = position * bitLength / 8;
            int arrayIndex1 = ((position + 1) * bitLength - 1) / 8;
            int startPosition = (position * bitLength) - (arrayIndex0 * 8);
            byte tempBits;
            int bitsShiftedAtEndOfArrayIndex0 = 8 - startPosition;
            int overflowBits = bitLength - bitsShiftedAtEndOfArrayIndex0;
            // Shifting left and then right clears every bit from startPosition upward and keeps
            // the lower bits, which belong to earlier slots.
            compressedValues[arrayIndex0] <<= (8 - startPosition);
            compressedValues[arrayIndex0] >>= (8 - startPosition);
            compressedValues[arrayIndex0] |= (byte)((byte)hb.bits << startPosition);
            if (bitLength > bitsShiftedAtEndOfArrayIndex0)
            {
                // Clears only the low overflowBits bits of the next byte, so later slots stored
                // above them survive.
                compressedValues[arrayIndex1] >>= overflowBits;
                compressedValues[arrayIndex1] <<= overflowBits;
                tempBits = (byte)((byte)hb.bits >> (8 - startPosition));
                compressedValues[arrayIndex1] |= tempBits;
            }
        }


        private Nibble GetValueAt(int position)
        {
            int arrayIndex0 = position * bitLength / 8;
            int arrayIndex1 = ((position + 1) * bitLength - 1) / 8;
            int startPosition = position * bitLength - arrayIndex0 * 8;
            int endPosition = startPosition + bitLength;
            byte mask = (byte)(Math.Pow(2,bitLength)-1);
            byte bits = 0;
            byte tempBits = 0;
            bool overlappingtByteArrays = endPosition > 8;

            // Because '&' binds looser than '<<', this masks the bits at startPosition and then
            // moves them down to bit 0.
            bits = (byte)(compressedValues[arrayIndex0] & mask << startPosition);
            bits >>= startPosition;

            if (!overlappingtByteArrays)
            {
                Nibble hb = new Nibble(bits, bitLength);
                return hb;
            }

            // mask >> (8 - startPosition) keeps only the overflow width. At 6 bits with start 6,
            // that is 63 >> 2 = 15, four bits, which are then moved above the two low bits already
            // read.
            tempBits = (byte)((byte)(compressedValues[arrayIndex1] & mask >> 8 - startPosition));
            tempBits <<= 8 - startPosition;
            bits |= tempBits;

            return new Nibble(bits, bitLength);
        }

        /// <summary>
        /// Prints each byte as eight 0/1 digits, highest bit first, so slot 0 shows at the right
        /// end of the first group.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(compressedValues.Length*bitLength);
            int x;
            for (int i=0;i<(compressedValues.Length);i++)
            {
                for (int j = 7; j >= 0; j--)
                {
                    x = (compressedValues[i] & 0x1 << j) >> j;
                    sb.Append(x.ToString()[0]);
                }
                sb.Append(' ');
            }
            return sb.ToString();
        }
    }
}
