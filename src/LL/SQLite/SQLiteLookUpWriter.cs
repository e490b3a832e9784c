namespace SydaVan.LL.SQLite
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.IO;
    using SydaVan.LL.Logger;

    /// <summary>
    /// Writes rows of strings into a new SQLite table whose columns come from the field list given
    /// at construction, and keeps every row in one transaction that EndWriting commits.
    /// </summary>
    public class SQLiteLookUpWriter
    {
        private string filePath;
        private List<string> fields;
        private SQLiteConnection db;
        private List<SQLiteParameter> parms;
        private string sqlInsert;
        /// <summary>
        /// Stays true until the first WriteRecord call builds the insert command and begins the
        /// transaction.
        /// </summary>
        private bool setupTable = true;
        private string tableName = "data";
        private SQLiteTransaction _trans;
        private SQLiteCommand _command;

        /// <summary>
        /// Only SetupTable reads this name, and the constructor runs it, so a value set after
        /// construction changes only what this getter returns.
        /// </summary>
        public string LookUpTableName
        {
            get
            {
                return this.tableName;
            }

            set
            {
                this.tableName = value;
            }
        }

        /// <summary>
        /// Any existing file at databaseName is deleted, and the new table exists before the
        /// constructor returns.
        /// </summary>
        public SQLiteLookUpWriter(string databaseName, List<string> fields)
        {
            this.filePath = databaseName;
            this.fields = fields;
            this.SetupTable(null);
        }

        public void WriteRecord(List<string> record)
        {
            try
            {
                // Prepare the insert command if it wasn't prepared yet.
                if (this.setupTable)
                {
                        this.PrepareInsert(null);
                        this.setupTable = false;
                }

                // Parameters are positional, one per field in field order. Missing trailing values
                // in a short record are written as empty strings, and values past the field count
                // are ignored. For fields [id, name] and record [7], id gets "7" and name gets "".
                for (int index = 0; index < this.parms.Count; index++)
                {
                        SQLiteParameter p = this.parms[index];
                        if (index >= record.Count)
                            p.Value = "";
                        else
                            p.Value = record[index];
                }

                this._command.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                   // The transaction is disposed here without a commit, so rows written since the
                   // first call are not committed. The connection is also closed, so this writer
                   // can't be used again.
                   this.CloseSystemFiles();
                   throw new Exception("Exception in LLFileWriter.WriteRecord", exc);
            }
        }

        private void SetupTable(OperationLogger audit)
        {
            if (File.Exists(this.filePath))
            {
                File.Delete(this.filePath);
            }

            this.db = new SQLiteConnection("data source=" + this.filePath);
            this.db.Open();

            // create the table
            string tableFields = "";
            string columnNames = "";
            string placeholders = "";
            int fieldCount = this.fields.Count;
            if (fieldCount > 0)
            {
                // Only the first column has a type and is the primary key. With REPLACE INTO, a
                // later record with the same first value replaces the earlier row. For example,
                // fields [" id", "name"] give CREATE TABLE data ("id" TEXT PRIMARY KEY, "name")
                // and REPLACE INTO data ("id", "name") VALUES (?, ?).
                tableFields = "\"" + this.fields[0].Trim() + "\" TEXT PRIMARY KEY";
                columnNames = "\"" + this.fields[0].Trim() + "\"";
                placeholders = "?";

                for (int index = 1; index < fieldCount; index++)
                {
                    // Fields after the first are quoted and trimmed as in the insert column list.
                    tableFields = tableFields + ", \"" + this.fields[index].Trim() + "\"";
                    columnNames = columnNames + ", \"" + this.fields[index].Trim() + "\"";
                    placeholders = placeholders + ", ?";
                }
            }

            this.sqlInsert = string.Format("REPLACE INTO {0} ({1}) VALUES ({2})", this.tableName, columnNames, placeholders);
            // The table creation is committed in its own transaction before any insert transaction
            // begins.
            SQLiteTransaction createTable = this.db.BeginTransaction();
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(this.db))
                {
                    command.CommandText = string.Format("CREATE TABLE {0} ({1})", this.tableName, tableFields);
                    command.ExecuteNonQuery();
                }

                createTable.Commit();
            }
            finally
            {
                if (createTable != null)
                {
                    createTable.Dispose();
                }
            }

            // These same parameter objects are later attached to the insert command, so
            // WriteRecord only sets their values for each row.
            this.parms = new List<SQLiteParameter>(fieldCount);

            for (int index = 0; index < fieldCount; index++)
            {
                this.parms.Add(new SQLiteParameter());
            }
        }

        private void PrepareInsert(OperationLogger audit)
        {
            foreach (SQLiteParameter p in this.parms)
            {
                p.Value = "";
            }

            // This transaction stays open across every WriteRecord call, and only EndWriting
            // commits it.
            this._trans = this.db.BeginTransaction();
            this._command = new SQLiteCommand(this.db);
            this._command.CommandText = this.sqlInsert;

            if (audit != null)
            {
                audit.LogMessage("Insert command: " + this._command.CommandText);
            }

            foreach (SQLiteParameter p in this.parms)
            {
                this._command.Parameters.Add(p);
            }
        }

        /// <summary>
        /// With no WriteRecord call the transaction was never begun, and there is nothing to commit.
        /// </summary>
        public void EndWriting(OperationLogger audit)
        {
            try
            {
                if (this._trans != null)
                {
                    // Rows written by WriteRecord reach the file only with this commit.
                    this._trans.Commit();
                }
                this.CloseSystemFiles();
            }
            catch (Exception exc)
            {
                  this.CloseSystemFiles();
                  throw new Exception("Exception in LLFileWriter.EndWriting", exc);
            }
        }

        private void CloseSystemFiles()
        {
            // Each member is disposed and set to null, so a second call does nothing beyond the
            // collection, for example from a catch block after a failure here.
            if (this._command != null)
            {
                this._command.Dispose();
                this._command = null;
            }

            if (this._trans != null)
            {
                this._trans.Dispose();
                this._trans = null;
            }
            if (this.db != null)
            {
                this.db.Close();
                this.db.Dispose();
                this.db = null;
            }

            // Runs after the connection is disposed, so pending finalizers have finished before
            // the method returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
