using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace SQLHelper
{
    /// <summary>
    /// Connection to the WMS database: the config file's connectionStrings entry WMS, through the
    /// provider that the entry names. The connection opens on first use. BeginTran starts a
    /// transaction that the following RunProc and RunProcReturn calls join until Commit or
    /// RollBack. A failing statement throws; the ref overloads first copy its message.
    /// </summary>
    public class ClsCN
    {
        private string HEntry;
        private DbConnection HCn;
        private DbTransaction HTran;

        public ClsCN() : this("WMS")
        {
        }

        protected ClsCN(string sEntry)
        {
            HEntry = sEntry;
        }

        private DbConnection Cn()
        {
            if (HCn == null)
            {
                ConnectionStringSettings oSetting = ConfigurationManager.ConnectionStrings[HEntry];
                HCn = DbProviderFactories.GetFactory(oSetting.ProviderName).CreateConnection();
                HCn.ConnectionString = oSetting.ConnectionString;
            }
            if (HCn.State != ConnectionState.Open)
            {
                HCn.Open();
            }
            return HCn;
        }

        /// <summary>
        /// Values are bound in order as @p1, @p2, ...
        /// </summary>
        private DbCommand NewCommand(string sSQL, object[] oParams)
        {
            DbCommand oCmd = Cn().CreateCommand();
            oCmd.Transaction = HTran;
            oCmd.CommandText = sSQL;
            for (int i = 0; i < oParams.Length; i++)
            {
                DbParameter oParam = oCmd.CreateParameter();
                oParam.ParameterName = "@p" + (i + 1).ToString();
                oParam.Value = oParams[i];
                oCmd.Parameters.Add(oParam);
            }
            return oCmd;
        }

        public void BeginTran()
        {
            HTran = Cn().BeginTransaction();
        }

        public void Commit()
        {
            if (HTran != null)
            {
                HTran.Commit();
                HTran = null;
            }
        }

        public void RollBack()
        {
            if (HTran != null)
            {
                HTran.Rollback();
                HTran = null;
            }
        }

        public void RunProc(string sSQL)
        {
            using (DbCommand oCmd = NewCommand(sSQL, new object[0]))
            {
                oCmd.ExecuteNonQuery();
            }
        }

        public void RunProc(string sSQL, ref string sInfo)
        {
            try
            {
                RunProc(sSQL);
            }
            catch (Exception ex)
            {
                sInfo = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// The first result of the SQL, as the one table, named sTable, of a DataSet.
        /// </summary>
        public DataSet RunProcReturn(string sSQL, string sTable, params object[] oParams)
        {
            using (DbCommand oCmd = NewCommand(sSQL, oParams))
            using (DbDataReader oReader = oCmd.ExecuteReader())
            {
                DataSet ds = new DataSet();
                // A join can repeat a key column of its tables; the rows are read, not checked.
                ds.EnforceConstraints = false;
                ds.Tables.Add(sTable).Load(oReader);
                return ds;
            }
        }

        public DataSet RunProcReturn(string sSQL, string sTable, ref string sInfo)
        {
            try
            {
                return RunProcReturn(sSQL, sTable);
            }
            catch (Exception ex)
            {
                sInfo = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Closing ends an open transaction without committing it.
        /// </summary>
        public void CnClose()
        {
            HTran = null;
            if (HCn != null)
            {
                HCn.Close();
            }
        }

        public void CnDispose()
        {
            if (HCn != null)
            {
                HCn.Dispose();
                HCn = null;
            }
        }
    }
}
