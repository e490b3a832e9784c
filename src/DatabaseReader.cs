/*
 * Runs a SQL query on a background thread started from the constructor. It steps through every
 * returned row without using it, then disposes the reader and command.
 */
using System.Data.SQLite;
using System.Threading;

class DatabaseReader
{
    private string query = null;
    private SQLiteConnection connection = null;

    public DatabaseReader(string sql, SQLiteConnection conn)
    {
        query = sql;
        connection = conn;

        Thread thread = null;

        thread = new Thread(new ThreadStart(ReadRecords));

        thread.Start();
    }

    public void ReadRecords()
    {
        SQLiteCommand command = null;
        SQLiteDataReader reader = null;

        try
        {
            command = new SQLiteCommand(query, connection);
            reader = command.ExecuteReader();

            // The empty body only drains the result set, one row per Read.
            while (reader.Read() == true)
            {

            }
        }
        finally
        {
            // Only the command and reader are disposed; the connection stays with the caller.
            if (reader != null) reader.Dispose();
            if (command != null) command.Dispose();
        }

        return;
    }
}
