/*
 * Abstract base for indexed file records that hold an integer ID and an optional raw byte buffer,
 * with subclasses serializing through Write. Instances come from an SQLite row, from a parent
 * store looked up by ID, or from a supplied array.
 */
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;

namespace SydaVan.Core.Indexes.File
{
    public abstract class FileItem
    {
        protected byte[] bytes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        public abstract long Write(BinaryWriter br);

        public int ID { get => id; set => id = value; }

        public FileItem(SQLiteDataReader r)
        {
            // Only the ID is taken from the row, so bytes stays null.
            ID = r.GetInt32(0);
        }

        public FileItem(FileBaseWIO parent, int id)
        {
            // With a null parent nothing is assigned, so ID stays 0 and bytes stays null.
            if (parent!=null)
            {
                bytes = parent.GetBytesAtID(id);
                ID = id;
            }
        }

        public FileItem(byte[] arr, int id)
        {
            // A null array likewise leaves ID at 0, even when a nonzero id is passed.
            if (arr != null)
            {
                bytes = arr;
                ID = id;
            }
        }

        public override string ToString()
        {
            return ID.ToString();
        }
    }
}
