/*
 * Ties one value to an inclusive key range, SidKey to FidKey, serialized by protobuf-net;
 * comparing with an int key gives 1 below the range, -1 above it and 0 inside it.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Indexes
{
    [ProtoContract]
    public struct OneValueMap<T> : IComparable<int>, IComparable
    {
        [ProtoMember(1)]
        internal int SidKey;

        [ProtoMember(2)]
        internal int FidKey;

        [ProtoMember(3)]
        internal T Value;

        public OneValueMap(int sid, int fid, T value)
        {
            SidKey = sid;
            FidKey = fid;
            Value = value;
        }

        public int CompareTo(int other)
        {
            if (other < SidKey)
                return 1;
            if (other > FidKey)
                return -1;
            return 0;
        }

        /// <summary>
        /// Anything other than an int, null included, yields 0, as if it matched.
        /// </summary>
        public int CompareTo(object obj)
        {
            int i = 0;

            if (obj is int)
                i = CompareTo((int)obj);

            return i;
        }
    }
}
