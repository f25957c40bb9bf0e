/*
 * Every test class here derives from Db, so xUnit runs this constructor before each test. It
 * rebuilds the SQLite file named by the WMS connection string. Parallel runs are off because every
 * test shares that one file.
 */
using System.Configuration;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
using SQLHelper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DAL.Tests
{
    /// <summary>
    /// A fresh stand-in database from sql/schema.sql for each test, and its rows.
    /// </summary>
    public class Db
    {
        public Db()
        {
            string sFile = new SqliteConnectionStringBuilder(ConfigurationManager.ConnectionStrings["WMS"].ConnectionString).DataSource;
            File.Delete(sFile);
            // The rollback journal is removed as well, so a leftover one cannot be applied to the
            // new file.
            File.Delete(sFile + "-journal");
            Run(File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
        }

        public static void Run(string sSQL)
        {
            new ClsCN().RunProc(sSQL);
        }

        public static DataRowCollection Rows(string sSQL)
        {
            return new ClsCN().RunProcReturn(sSQL, "t").Tables[0].Rows;
        }
    }
}
