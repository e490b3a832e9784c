/*
 * Packs text from a small alphabet into a byte array at 4 or 6 bits per character, and unpacks
 * such an array back into text. The string constructor maps each character to a code, keeping 0
 * free as padding, and stores it with WriteNibble. The byte-array constructor reads each slot with
 * ReadNibble and maps codes back until it meets a 0. Both helpers use mValues and mBitsPerChar, so
 * these are set before any slot is touched. Codes fill each byte from bit 0 upward and may
 * straddle two bytes.
 */
using System;
using System.Text;

namespace SydaVan.Core.Indexes.Compression
{
    public class CompressedString
    {
        public byte[] CompressedValues
        {
            get { return this.mValues; }
        }

        public string String
        {
            get { return this.mString; }
        }

        private byte[] mValues;
        private int mBitsPerChar;
        private string mString;

        public CompressedString(string str, int bitLength)
        {
            //Determine the byte size, allocate and store the length
            this.mBitsPerChar = bitLength;
            this.mString = str;
            // Rounds the bit total up to whole bytes, e.g. 5 characters at 6 bits is 30 bits, so 4
            // bytes; the new array starts all zero, which reads back as padding.
            int byteSize = (int)Math.Ceiling(str.Length * bitLength / 8d);
            this.mValues = new byte[byteSize];

            // Counts written slots rather than characters read, since skipped characters take no
            // slot.
            int bytePos = 0;
            for (int chrRead = 0; chrRead < str.Length; chrRead++)
            {
                int c = str[chrRead];

                if (bitLength == 4)
                {
                    FourBits n;

                    //check for error
                    if (c > 57)
                    {
                        //Input value not valid
                        throw new System.Exception("Bad input string");
                    }
                    else if (c >= 48)
                    { //Attempt to parse 0-9
                        // Digits take codes 1 to 10 so that 0 stays free as the end marker; ','
                        // '-' '.' follow as 11 to 13.
                        n = new FourBits((byte)(c - 48 + 1));
                    }
                    else if (c == 44)
                    { //Attempt to parse ,
                        n = new FourBits((byte)(10 + 1));
                    }
                    else if (c == 45)
                    { //Attempt to parse -
                        n = new FourBits((byte)(11 + 1));
                    }
                    else if (c == 46)
                    { //Attempt to parse .
                        n = new FourBits((byte)(12 + 1));
                    }
                    else
                    { //Input value not valid
                        throw new System.Exception("Bad input string");
                    }

                    //Save Value
                    this.WriteNibble(n, bytePos++);
                }
                if (bitLength >= 6)
                {
                    SixBits s;
                    // Codes run a-z 1 to 26, A-Z 27 to 52, 0-9 53 to 62 and '.' 63, e.g. 'C' gives
                    // 67 - 65 + 27 = 29.
                    if (c >= 97 && c <= 122)
                    { //Attempt to parse a-z
                        s = new SixBits((byte)(c - 97 + 1));
                    }
                    else if (c >= 65 && c <= 90)
                    { //Attempt to parse A-Z
                        s = new SixBits((byte)(c - 65 + 26 + 1));
                    }
                    else if (c >= 48 && c <= 57)
                    { //Attempt to parse 0-9
                        s = new SixBits((byte)(c - 48 + 52 + 1));
                    }
                    else if (c == 46)
                    { //Attempt to parse .
                        s = new SixBits((byte)(62 + 1));
                    }
                    else if (c == 47 || c == 32)
                    { //Skip / and space
                        // bytePos does not advance, so the unused slots at the end stay zero and
                        // decoding stops there.
                        continue;
                    }
                    else
                    { //Input value not valid
                        throw new System.Exception("Bad input string");
                    }

                    //save the value
                    this.WriteNibble(s, bytePos++);
                }
            }
        }

        /// <summary>
        /// The caller's array becomes mValues itself rather than a copy.
        /// </summary>
        public CompressedString(byte[] val, int bitLength)
        {
            this.mValues = val;
            this.mBitsPerChar = bitLength;

            //Determine the string length
            int strLen = val.Length * 8 / mBitsPerChar;

            //compose the string
            StringBuilder sb = new StringBuilder(strLen);

            for (int i = 0; i < strLen; i++)
            {
                char c = ' ';
                Nibble n = this.ReadNibble(i);
                byte v = (byte)n.bits;

                if (bitLength == 6)
                {
                    // Checks ranges from the top down, so code 29 fails >= 53, passes >= 27 and
                    // gives 29 + 65 - 27 = 'C'.
                    if (v == 0)
                    { //Attempt to parse pad
                        break;
                    }
                    else if (v == 63)
                    { //Attempt to parse .
                        c = '.';
                    }
                    else if (v >= 53)
                    { //Attempt to parse 0-9
                        c = (char)(v + 48 - 53);
                    }
                    else if (v >= 27)
                    { //Attempt to parse A-Z
                        c = (char)(v + 65 - 27);
                    }
                    else
                    { //Attempt to parse a-z
                        c = (char)(v + 97 - 1);
                    }
                }
                else if (bitLength == 4)
                {
                    // A 0 code ends the text even when later bytes remain.
                    if (v == 0)
                    { //Attempt to parse pad
                        break;
                    }
                    else if (v == 11)
                    { //Attempt to parse ,
                        c = ',';
                    }
                    else if (v == 12)
                    { //Attempt to parse -
                        c = '-';
                    }
                    else if (v == 13)
                    { //Attempt to parse .
                        c = '.';
                    }
                    else
                    { //Attempt to parse 0-9
                        c = (char)(v + 48 - 1);
                    }
                }

                //save the byte
                sb.Append(c);
            }

            this.mString = sb.ToString();
        }

        /// <summary>
        /// E.g. 6 bits at index 1 give byteIndex 0, bitOffset 6, overlap 4, so the value's low 2
        /// bits go to the top of byte 0 and its high 4 bits to the bottom of byte 1.
        /// </summary>
        private void WriteNibble(Nibble a, int index)
        {
            int byteIndex = index * mBitsPerChar / 8;
            int bitOffset = index * mBitsPerChar - byteIndex * 8;
            int overlap = mBitsPerChar - (8 - bitOffset);

            //clear the bits from the offset on and store the value
            this.mValues[byteIndex] <<= 8 - bitOffset;
            this.mValues[byteIndex] >>= 8 - bitOffset;
            this.mValues[byteIndex] |= (byte)((byte)a.bits << bitOffset);

            if (overlap > 0)
            {
                // Clears the low overlap bits before ORing in the value's remaining high bits.
                this.mValues[byteIndex + 1] >>= overlap;
                this.mValues[byteIndex + 1] <<= overlap;
                this.mValues[byteIndex + 1] |= (byte)((byte)a.bits >> (8 - bitOffset));
            }
        }

        private Nibble ReadNibble(int index)
        {
            int byte_index = (int)(index*mBitsPerChar/8d);
            int bit_offset = index*mBitsPerChar - byte_index*8;
            int overlap = mBitsPerChar - (8 - bit_offset);
            byte b,b2 = 0;
            bool isOverLap = overlap > 0;
            // Holds mBitsPerChar one-bits, e.g. 63 for 6 bits.
            byte mask = (byte)(Math.Pow(2,mBitsPerChar)-1);

            b = (byte)( mValues[byte_index] & (mask << bit_offset) );
            b >>= bit_offset;

            if (isOverLap)
            {
                // Precedence makes this mask >> (mBitsPerChar - overlap); at 6 bits and offset 6
                // that is 63 >> 2 = 15, and the result moves up by 2.
                b2 = (byte)( (byte)( mValues[byte_index + 1] & (mask >> mBitsPerChar - overlap ) ) );
                b2 <<= mBitsPerChar - overlap;
                b |= b2;
            }


            return new Nibble(b, mBitsPerChar);
        }

        /// <summary>
        /// Prints each byte from bit 7 down to bit 0, so the first packed code sits at the right
        /// end of the first group.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(mValues.Length * mBitsPerChar);

            for (int i = 0; i < mValues.Length; i++)
            {
                for (int j = 7; j >= 0; j--)
                {
                    var b = mValues[i] & (0x1 << j);
                    byte t = (byte)((b & (0x1 << j)) >> j);
                    sb.Append((char)(
                        '0' + t
                        ));
                }
                sb.Append(' ');
            }
            return sb.ToString();
        }
    }


}
