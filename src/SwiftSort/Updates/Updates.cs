using System;
using System.CodeDom.Compiler;
using System.Data;
using System.Diagnostics;

namespace SydaVan.SwiftSort.Updates
{
    public partial class Updates : DataSet
    {
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public class XslRowChangeEvent : EventArgs
        {
            private Updates.XslRow row;
            private DataRowAction action;

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public XslRowChangeEvent(Updates.XslRow row, DataRowAction action)
            {
                this.row = row;
                this.action = action;
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Updates.XslRow Row
            {
                get { return row; }
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public DataRowAction Action
            {
                get { return action; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public class UpdateXslRowChangeEvent : EventArgs
        {
            private Updates.UpdateXslRow row;
            private DataRowAction action;

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public UpdateXslRowChangeEvent(Updates.UpdateXslRow row, DataRowAction action)
            {
                this.row = row;
                this.action = action;
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Updates.UpdateXslRow Row
            {
                get { return row; }
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public DataRowAction Action
            {
                get { return action; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public class PafRowChangeEvent : EventArgs
        {
            private Updates.PafRow row;
            private DataRowAction action;

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public PafRowChangeEvent(Updates.PafRow row, DataRowAction action)
            {
                this.row = row;
                this.action = action;
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Updates.PafRow Row
            {
                get { return row; }
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public DataRowAction Action
            {
                get { return action; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public class UpdatePafRowChangeEvent : EventArgs
        {
            private Updates.UpdatePafRow row;
            private DataRowAction action;

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public UpdatePafRowChangeEvent(Updates.UpdatePafRow row, DataRowAction action)
            {
                this.row = row;
                this.action = action;
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Updates.UpdatePafRow Row
            {
                get { return row; }
            }

            [DebuggerNonUserCode]
            [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public DataRowAction Action
            {
                get { return action; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void PafRowChangeEventHandler(object sender, Updates.PafRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void RepositoryRowChangeEventHandler(object sender, Updates.RepositoryRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void UpdatePafRowChangeEventHandler(object sender, Updates.UpdatePafRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void UpdateRepositoryRowChangeEventHandler(object sender, Updates.UpdateRepositoryRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void UpdateXslRowChangeEventHandler(object sender, Updates.UpdateXslRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void XslRowChangeEventHandler(object sender, Updates.XslRowChangeEvent e);
    }
}
