using System;
using System.Data;

namespace SydaVan.SwiftSort.Updates
{
    // The row and event types the Updates event declarations name. The manifest itself is read with
    // DataSet.ReadXml, which builds plain tables, so these only need to exist.
    public partial class Updates
    {
        public class PafRow : DataRow
        {
            internal PafRow(DataRowBuilder rb) : base(rb) { }
        }

        public class UpdatePafRow : DataRow
        {
            internal UpdatePafRow(DataRowBuilder rb) : base(rb) { }
        }

        public class XslRow : DataRow
        {
            internal XslRow(DataRowBuilder rb) : base(rb) { }
        }

        public class UpdateXslRow : DataRow
        {
            internal UpdateXslRow(DataRowBuilder rb) : base(rb) { }
        }

        public class RepositoryRowChangeEvent : EventArgs
        {
        }

        public class UpdateRepositoryRowChangeEvent : EventArgs
        {
        }
    }
}
