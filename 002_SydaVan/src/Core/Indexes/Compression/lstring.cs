/*
 * Holds a string as a byte array made by LSK.lsk64, which protobuf serializes as member 1. Strings
 * convert in and out through LSK helpers, ToString decodes the bytes through LSK.Value, and
 * Dispose drops the array.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace SydaVan.Core.Indexes.Compression
{
    [ProtoContract]
    /// <summary>
    /// Lightweight Compressed String
    /// </summary>
    public class lstring
        : IDisposable, IEqualityComparer<lstring>
    {
        [ProtoMember(1)]
        private byte[] lsk;

        public override string ToString()
        {
            string z = null == lsk ? null : LSK.Value<LSK>(lsk).ToString();
            return z;
        }

        public static implicit operator string(lstring l)
        {


            return LSK.lskS(l);
        }

        public static implicit operator lstring(string s)
        {
            return LSK.lskL(s);
        }

        public lstring()
        {

            lsk = null;

        }

        public lstring(string s)
        {


            // A null string leaves lsk null, so ToString then returns null.
            lsk = null == s ? null : LSK.lsk64(s);


        }

        public static object Convert(object o)
        {
            var z = LSK.lskL(LSK.lskS(o));
            return z;
        }

        public void Dispose()
        {
            lsk = null;
        }

        public bool Equals(lstring x, lstring y)
        {
            var z = LSK.Equals(x, y);
            return z;
        }

        public int GetHashCode(lstring obj)
        {
            // Throws NullReferenceException on a null obj and uses the object's own hash rather
            // than LSK.
            var z = obj.GetHashCode();
            return z;
        }
    }
}
