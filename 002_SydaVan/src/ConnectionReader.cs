/*
 * Runs an SQL statement on a background thread started by the constructor, stepping through every
 * returned row without keeping any values.
 */
using System.Data.SQLite;
using System.Threading;

internal class ConnectionReader
{
    private string m_Sql;
    private SQLiteConnection m_Connection = null;

    public ConnectionReader(string sql, SQLiteConnection connection)
    {
        m_Sql = sql;
        m_Connection = connection;
        // Both fields are assigned before the thread starts, so RunReader sees the statement and
        // connection.
        Thread readerThread = new Thread(new ThreadStart(RunReader));
        readerThread.Start();
    }

    public void RunReader()
    {
        SQLiteCommand command = new SQLiteCommand(m_Sql, m_Connection);
        SQLiteDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
        }
    }
}
