/*
 * Ties two values to an inclusive key range, SID to FID, serialized by protobuf-net; an int key
 * below SID compares as 1, above FID as -1, and inside as 0.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Indexes
{
    [ProtoContract]
    public struct TwoValueMap<T, U> : IComparable<int>, IComparable
    {
        [ProtoMember(1)]
        public int SID;

        [ProtoMember(2)]
        public int FID;

        [ProtoMember(3)]
        public T Value1;

        [ProtoMember(4)]
        public U Value2;

        /// <summary>
        /// oid goes into Value1 and iid into Value2.
        /// </summary>
        public TwoValueMap(int sid, int fid, T oid, U iid)
        {
            SID = sid;
            FID = fid;
            Value1 = oid;
            Value2 = iid;
        }

        public int CompareTo(int other)
        {
            if (other < SID)
                return 1;
            if (other > FID)
                return -1;
            return 0;
        }

        public int CompareTo(object obj)
        {
            int i = 0;

            if(obj is int)
                i = CompareTo((int)obj);

            return i;
        }
    }
}
