/*
 * Holds a field name with two integer orderings, a sort position and an address position, which
 * can be set through properties or partly through the two-argument constructor.
 */
using System;

namespace SydaVan.Core.PAF.Batch {
  public class FieldInfo {
    private String mkf;

    private int mkg, mkh;

    public int SortOrder {
      get {
        return mkg;
      }
      set {
        mkg = value;
      }
    }

    public String Field {
      get {
        return mkf;
      }
      set {
        mkf = value;
      }
    }

    public int AddressOrder {
      get {
        return mkh;
      }
      set {
        mkh = value;
      }
    }

    public FieldInfo() {
    }

    /// <summary>
    /// Sets only Field and SortOrder, so AddressOrder stays 0 until it is assigned.
    /// </summary>
    public FieldInfo(String Name, int ord)
         : this() {
      mkf = Name;
      SortOrder = ord;
    }

    public override string ToString() {
      return AddressOrder.ToString() + " Field=" + Field;
    }
  }
}
