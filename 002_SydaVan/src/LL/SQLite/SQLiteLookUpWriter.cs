/*
 * Writes string records into a freshly recreated SQLite lookup table inside one transaction. The
 * first WriteRecord deletes the database file, reopens it and creates the table from the key field
 * names. It then builds one reusable parameterised insert, with a parameter per key field, inside
 * an open transaction. Each record fills those parameters and runs the insert. EndWriting commits
 * the transaction, and Finish releases the command, transaction and connection.
 */
namespace SydaVan.LL.SQLite
{
  using System;
  using System.IO;
  using System.Collections.Generic;

  using SydaVan.LL.Logger;
  using System.Data.SQLite;

  using _OperationLogger = SydaVan.LL.Logger.Logger;

  public class SQLiteLookUpWriter
  {
    /// <summary>
    /// Must be set before the first WriteRecord, because the name is fixed into the CREATE and
    /// INSERT text built then.
    /// </summary>
    public string LookUpTableName
    {
      get
      {
        return _lookUpTableName;
      }
      set
      {
        _lookUpTableName = value;
      }
    }


    private string _Database;
    /// <summary>
    /// Column names in the order record values are bound; their count fixes how many values each
    /// insert takes.
    /// </summary>
    private List<string> KeyFields;


    private SQLiteConnection connection;
    /// <summary>
    /// Nothing sets this back to true, so setup happens once per writer.
    /// </summary>
    private bool _firstWrite = true;
    private List<SQLiteParameter> _fileWriteParameters;
    private string _insertKeyValue;

    private string _lookUpTableName = "";
    /// <summary>
    /// Held open across all writes so every insert joins one transaction until EndWriting commits
    /// it.
    /// </summary>
    private SQLiteTransaction writerTransaction;
    private SQLiteCommand fileWriteCommand;

    public SQLiteLookUpWriter(string databaseName, List<string> fields)
    {
      _Database = databaseName;
      KeyFields = fields;
    }

    public void WriteRecord(List<string> record)
    {
      try
      {
        int i = 0;
        // The table, insert transaction and command are set up lazily, on the first record only.
        if (_firstWrite)
        {
          // OpenLookUpTable must run first, because it builds the insert text and parameter list
          // that CreateLookUpTable binds.
          OpenLookUpTable(null);
          CreateLookUpTable(null);
          _firstWrite = false;
        }

        // Values are matched by position. Record entries past the key field count are dropped, and
        // missing ones become empty strings: with three fields and record ["a"], the values are
        // "a", "", "".
        for (i = 0; i < this._fileWriteParameters.Count; i++)
        {
          if (i < record.Count)
          {
            this._fileWriteParameters[i].Value = record[i];
          }
          else
          {
            this._fileWriteParameters[i].Value = "";
          }
        }
        fileWriteCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        Logger.WriteException(this);
        throw new ApplicationException("Exception whilst writing lookup record", ex);
      }
    }


    void OpenLookUpTable(OperationLogger audit)
    {
      // An existing file at that path is deleted, so each writer starts from an empty database.
      if (File.Exists(_Database))
      {
        File.Delete(_Database);
      }
      connection = new SQLiteConnection("Data Source=" + _Database);
      connection.Open();

      string inserts = "";

      string columns = "";
      string values = "";

      int fieldCount = KeyFields.Count;


      if (fieldCount > 0)
      {
        // With fields A and B, columns become "A,data,B" while inserts become "A,B" with values
        // "?,?", each name formatted by ObjectDumper.FormatSQlite.
        columns = ObjectDumper.FormatSQlite(KeyFields[0]) + ",data";
        inserts = ObjectDumper.FormatSQlite(KeyFields[0]);
        values = "?";

        for (int i0 = 1; i0 < fieldCount; i0 += 1)
        {
          columns = columns + "," + ObjectDumper.FormatSQlite(KeyFields[i0]);
          inserts = inserts + "," + ObjectDumper.FormatSQlite(KeyFields[i0]);
          values = values + ",?";
        }
      }

      _insertKeyValue = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", LookUpTableName, inserts, values);

      // The table is created in its own short, committed transaction before the long write
      // transaction opens.
      using (var transaction = connection.BeginTransaction())
      {
        using (var cmd = new SQLiteCommand(connection))
        {
          cmd.CommandText = string.Format("CREATE table if not exists {0}({1})", LookUpTableName, columns);
          cmd.ExecuteNonQuery();
        }
        transaction.Commit();
      }
      // One unnamed parameter per key field, bound to the ? placeholders by position.
      _fileWriteParameters = new List<SQLiteParameter>(fieldCount);

      for (int i = 0; i < fieldCount; i++)
      {
        _fileWriteParameters.Add(new SQLiteParameter());
      }
    }

    void CreateLookUpTable(OperationLogger audit)
    {
      foreach (var p in _fileWriteParameters)
      {
        p.Value = "";
      }

      writerTransaction = connection.BeginTransaction();
      fileWriteCommand = new SQLiteCommand(connection);
      fileWriteCommand.CommandText = _insertKeyValue;

      if (audit != null)
      {
        audit.Info("SQL IS : " + fileWriteCommand.CommandText);
      }

      // The same parameter objects are added, so values set on the list in WriteRecord reach the
      // command.
      foreach (var p in _fileWriteParameters)
      {
        fileWriteCommand.Parameters.Add(p);
      }
    }


    public void EndWriting(OperationLogger audit)
    {
      try
      {
        // This is null if no record was written, in which case only the cleanup runs.
        if (writerTransaction != null)
        {
          writerTransaction.Commit();
        }
      }
      catch (Exception ex)
      {
        Logger.WriteException(this);
        throw new ApplicationException("Exception finishing AnyDup Writing", ex);
      }
      finally
      {
        // Runs even when the commit throws, so resources are still released.
        Finish();
      }
    }


    /// <summary>
    /// Releases the command, then the transaction, then the connection, nulling each so a second
    /// call does nothing.
    /// </summary>
    void Finish()
    {
      if (fileWriteCommand != null)
      {
        fileWriteCommand.Dispose();
        fileWriteCommand = null;
      }

      if (writerTransaction != null)
      {
        writerTransaction.Dispose();
        writerTransaction = null;
      }

      if (connection != null)
      {
        connection.Close();
        connection.Dispose();
        connection = null;
      }

      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    private void Writer_Progress(object sender, ProgressEventArgs e) { }
  }
}
