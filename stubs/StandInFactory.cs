// Stands in for SQL Server, which can't be had here: the provider factory that the config's
// system.data/DbProviderFactories entry names, making connections over SQLite.
using System.Data.Common;

namespace SqlServerStandIn
{
    public class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection()
        {
            return new StandInConnection();
        }
    }
}
