/*
 * Holds text as UTF-8 bytes in a single protobuf member, converting implicitly to and from string,
 * and compares instances by their decoded text. SixBits and FourBits pass fixed widths of six and
 * four to the Nibble base.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ProtoBuf;

namespace SydaVan.Core.Indexes.Compression
{
    [ProtoContract]
    public class lstring : IDisposable, IEqualityComparer<lstring>
    {
        [ProtoMember(1)]
        private byte[] data;
        public lstring()
        {

        }
        /// <summary>The text (LiteAddress reads a code's text under this name).</summary>
        public string Value => ToString();

        /// <summary>
        /// A null input leaves data null, so ToString returns null. Otherwise the UTF-16 bytes are
        /// converted to UTF-8, e.g. "é" becomes two bytes.
        /// </summary>
        public lstring(string s)
        {
            if (s == null)
                data = null;
            else
                data = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(s));
        }

        public override string ToString()
        {
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        public static implicit operator string(lstring l) => l?.ToString();

        public static implicit operator lstring(string s) => new lstring(s);

        public static object Convert(object o) => new lstring(o?.ToString());

        /// <summary>
        /// Only drops the buffer, so the instance then reads as null text.
        /// </summary>
        public void Dispose()
        {
            data = null;
        }

        #region IEqualityComparer<lstring>

        /// <summary>
        /// Compares decoded strings, so two null arguments, or instances with null data, count as
        /// equal.
        /// </summary>
        public bool Equals(lstring x, lstring y)
        {
            return string.Equals(x?.ToString(), y?.ToString());
        }

        public int GetHashCode(lstring obj)
        {
            return obj.GetHashCode();
        }
        #endregion
    }
    public class SixBits : Nibble
    {
        public SixBits(int c)
            : base(c, 6)
        {
        }
    }
    public class FourBits : Nibble
    {
        public FourBits(int c)
            : base(c, 4)
        {
        }
    }
}
