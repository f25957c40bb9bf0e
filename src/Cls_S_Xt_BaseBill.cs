using System;
using System.Data;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// Base of the list queries: the rows of ViewName, with the subclass's columns
    /// (sShowItemSql), fixed condition (sCondtion) and order (sOrderSql).
    /// </summary>
    public class Cls_S_Xt_BaseBill
    {
        public string ViewName;
        public string mvarReportTitle;
        public string mvarItemKey;
        public string sCondtion = "";
        public string sOrderSql = "";
        public string sKeyCol;
        public string sShowItemSql = " * ";
        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// sWhere is the caller's extra condition, starting with " and ", or "".
        /// </summary>
        public DataSet GetList(string sWhere)
        {
            try
            {
                return oCn.RunProcReturn("select " + sShowItemSql + " from " + ViewName + " where 1=1 " + sCondtion + " " + sWhere + " " + sOrderSql, ViewName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
