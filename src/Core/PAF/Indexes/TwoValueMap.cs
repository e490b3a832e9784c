/*
 * Pairs two generic values with an inclusive SID to FID range for protobuf serialization. Its int
 * comparison reports whether a key falls below, inside or above that range.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Indexes
{
   [ProtoContract()]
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

      public TwoValueMap(int sid, int fid, T oid, U iid)
      {
         SID = sid;
         FID = fid;
         Value1 = oid;
         Value2 = iid;
      }

      #region IComparable implementation
      /// <summary>
      /// A key below SID gives 1, a key above FID gives -1, and a key inside the range gives 0.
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

      /// <summary>
      /// Unboxing fails on null or on a non-int argument.
      /// </summary>
      public int CompareTo(object obj)
      {
         return CompareTo((int) obj);
      }
      #endregion
   }
}
