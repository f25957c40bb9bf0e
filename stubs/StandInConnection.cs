// Stands in for a SQL Server connection: a SQLite connection that knows getdate() and NEWID()
// and gives each new command its open transaction.
using System;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class StandInConnection : SqliteConnection
    {
        public override void Open()
        {
            base.Open();
            CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant());
        }

        public override SqliteCommand CreateCommand()
        {
            return new StandInCommand { Connection = this, Transaction = Transaction };
        }
    }
}
