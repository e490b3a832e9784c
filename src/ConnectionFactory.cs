/*
 * Opens a SQLite connection through Engine.MoveDBToMemory and passes it to any subscribed
 * ConnectionOpened handlers. The constructors store the SQL text and two optional string arrays,
 * and Open forwards all three unchanged. Open does not keep or return the connection, so callers
 * can reach it only through the event.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.Xml.Serialization;

internal class ConnectionFactory {
    internal delegate void ConnectionOpenedHandler(string sql, SQLiteConnection conn);
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private ConnectionOpenedHandler myeventb;
    internal event ConnectionOpenedHandler ConnectionOpened {
        add {
            ConnectionOpenedHandler handler2;
            ConnectionOpenedHandler myevent = this.myeventb;
            // Lock-free subscribe: the handler is combined onto the delegate that was read, and
            // the loop retries if another thread replaced the field before CompareExchange.
            do {
                handler2 = myevent;
                ConnectionOpenedHandler handler3 = (ConnectionOpenedHandler) System.Delegate.Combine(handler2, value);
                myevent = System.Threading.Interlocked.CompareExchange<ConnectionOpenedHandler>(ref this.myeventb, handler3, handler2);
            } while (myevent != handler2);
        }
        remove {
            ConnectionOpenedHandler objA;
            ConnectionOpenedHandler myevent = this.myeventb;
            // The same retry loop for unsubscribing, so a change made by another thread at the
            // same moment is not overwritten.
            do {
                objA = myevent;
                ConnectionOpenedHandler handler3 = (ConnectionOpenedHandler) System.Delegate.Remove(objA, value);
                myevent = System.Threading.Interlocked.CompareExchange<ConnectionOpenedHandler>(ref this.myeventb, handler3, objA);
            } while (myevent != objA);
        }
    }

    internal ConnectionFactory(string SQL, string[] values = null, string[] ids = null) {
        this.SQL = SQL;
        this.pragmas = values;
        this.statements = ids;
    }

    internal ConnectionFactory(string SQL, ConnectionOpenedHandler myevent, string[] values = null, string[] ids = null) {
        this.SQL = SQL;
        this.statements = ids;
        this.ConnectionOpened += myevent;
        this.pragmas = values;
    }
    internal string[] statements;
    internal string[] pragmas;
    string SQL;
    internal void Open() {
        SQLiteConnection myConn = null; bool final;
        myConn = SydaVan.Core.Indexes.SQLLite.Engine.MoveDBToMemory(this.SQL, this.pragmas, this.statements);
        // The handlers run only when at least one is subscribed, and each receives "Analyze" as
        // its sql argument together with the new connection.
        final = this.myeventb == null;

        if (final == false) {
            this.myeventb("Analyze", myConn);
        }
    }
}
