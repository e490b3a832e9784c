/*
 * Ties an inclusive key range, SID to FID, to an address's outcode, incode, locality key and
 * optional TFare and DepTFare ids, serialized by protobuf-net under the numbered members.
 * Comparing with an int tells whether that key lies below, inside or above the range, so ranges
 * sorted by SID can be binary-searched.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Indexes
{
    [ProtoContract]
    public struct AddressMap : IComparable<int>, IComparable
    {
        [ProtoMember(1)]
        public int SID;

        [ProtoMember(2)]
        public int FID;

        [ProtoMember(3)]
        public Int16 OutcodeID;
    
        [ProtoMember(4)]
        public Int16 IncodeID;

        [ProtoMember(5)]
        public int LocalityKey;

        [ProtoMember(6)]
        public int? TFareID;

        [ProtoMember(7)]
        public byte? TFareDescID;

        [ProtoMember(8)]
        public int? DepTFareID;

        [ProtoMember(9)]
        public byte? DepTFareDescID;

        public AddressMap(int sid, int fid, Int16 outcodeID, Int16 incodeID, int localityKey, int? tfareID, byte? tfareDescID, int? depTfareID, byte? depTfareDescID)
        {
            SID = sid;
            FID = fid;
            OutcodeID = outcodeID;
            IncodeID = incodeID;
            LocalityKey = localityKey;
            TFareID = tfareID;
            TFareDescID = tfareDescID;
            DepTFareID = depTfareID;
            DepTFareDescID = depTfareDescID;
        }

        /// <summary>
        /// Both bounds are inclusive: with SID 10 and FID 20, keys 5, 10, 20 and 25 give 1, 0, 0
        /// and -1.
        /// </summary>
        public int CompareTo(int other)
        {
            if (other < SID)
                return 1;
            if (other > FID)
                return -1;
            return 0;
        }

        /// <summary>
        /// Non-int arguments, null included, compare as 0.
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
