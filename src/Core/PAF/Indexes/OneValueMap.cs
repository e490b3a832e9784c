/*
 * Pairs one generic value with an inclusive SessionId to FragmentId range for protobuf
 * serialization. Its int comparison places a key below, inside or above that range.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Indexes
{
   [ProtoContract()]
   public struct OneValueMap<T> : IComparable<int>, IComparable
   {
      [ProtoMember(1)]
      internal int SessionId;
      [ProtoMember(2)]
      internal int FragmentId;
      [ProtoMember(3)]
      internal T Value;

      public OneValueMap(int sid, int fid, T value)
      {
         this.SessionId = sid;
         this.FragmentId = fid;
         this.Value = value;
      }
      #region IComparable implementation

      /// <summary>
      /// With SessionId 3 and FragmentId 7, key 2 returns 1, key 8 returns -1, and keys 3 to 7
      /// return 0.
      /// </summary>
      public int CompareTo(int other)
      {
         int result;
         if (other < SessionId)
         {
            result = 1;
         }
         else if (other > FragmentId)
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
         return CompareTo((int) obj);
      }

      #endregion IComparable implementation
   }
}
