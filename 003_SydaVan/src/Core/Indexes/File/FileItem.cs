/*
 * Abstract base for index file entries holding raw bytes and an integer ID; each constructor
 * obtains an ID, and bytes where given, then passes the ID to Load, while subclasses serialize
 * through Write.
 */
using System.Data.SQLite;
using System.IO;

namespace SydaVan.Core.Indexes.File {
  public abstract partial class FileItem {
    protected byte[] bytes;
    int id;
    public int ID {
      get { return id; }
      set { id = value; }
    }

    public FileItem(SQLiteDataReader r) {
      Load(CharCodeConverter.ToInt32(BuilderText.ToText(ColumnReader.Read(r, CH.IX.IX_FILE_DATA))));
    }
    public FileItem(FileBaseWIO parent, int id) {
      // With a null parent, neither bytes nor Load is touched, so the item stays empty.
      if (parent != null) {
        // else loading directly w/ index connection instead.
        bytes = parent.LoadBytes(id, -1);
        Load(id);
      }
    }
    public FileItem(byte[] arr, int id) {
      if (arr != null) {
        bytes = arr;
        Load(id);
      }
    }
    public override string ToString() {
      string s = ID.ToString();
      return s;
    }
    public abstract long Write(BinaryWriter br);
  }
}
