/*
 * Stores one protobuf-serialized address mapping: the inclusive int range SID to FID, with
 * outcode, incode, locality and optional TFare values. Comparing it to an int tells whether that
 * int lies below, inside or above the range. This lets entries sorted by range be searched by key.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Indexes
{
   [ProtoContract()]
   public struct AddressMap : IComparable<int>, IComparable
   {
      /// <summary>
      /// The ProtoMember tag numbers fix the wire layout, so renumbering them breaks reading of
      /// data already serialized.
      /// </summary>
      [ProtoMember(1)]
      public int SID;
      [ProtoMember(2)]
      public int FID;
      [ProtoMember(3)]
      public short OutcodeID;
      [ProtoMember(4)]
      public short IncodeID;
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

      public AddressMap(int sid, int fid, short outcodeID, short incodeID, int localityKey, int? tfareID, byte? tfareDescID, int? depTfareID, byte? depTfareDescID)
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

      #region IComparable implementation
      /// <summary>
      /// Both bounds are inclusive. With SID 10 and FID 20, the keys 5, 25 and 15 return 1, -1 and
      /// 0.
      /// </summary>
      public int CompareTo(int other)
      {
         int result;
         if (other < SID)
         {
            result = 1;
         }
         else if (other > FID)
         {
            result = -1;
         }
         else
         {
            result = 0;
         }

         return result;
      }

      public int CompareTo(object obj)
      {
         // Unboxes obj, so a null or any value that is not a boxed int throws.
         return ( CompareTo((int)obj));
      }
      #endregion
   }
}
