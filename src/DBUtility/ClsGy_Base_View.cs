using System;
using System.Data;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// Base of the lookups over a view (MvarItemKey): SQL pieces for the list and the type-ahead
    /// dropdown, and the help dialog that loads the chosen row.
    /// </summary>
    public abstract class ClsGy_Base_View
    {
        public string MvarItemKey;
        public string MvarReportTitle;
        public string SQLName;
        public string SQLWhere;
        public string SQLOrder;
        public string SQLList;
        public string SQLNameForDown;
        public string SQLWhereForDown;
        public string SQLOrderForDown;
        public string WherePart;

        public abstract bool GetInfoByID(Int64 sItemID);

        public abstract bool GetInfoByNumber(string sNumber);

        public abstract bool GetInfo(DataSet DS);

        /// <summary>
        /// Shows the view's rows chosen by SQLWhere in SQLOrder and filtered by WherePart; OK loads
        /// the current row through GetInfoByID of its first cell, cancel returns false.
        /// </summary>
        public virtual bool RefreshView()
        {
            try
            {
                Pub_Control.frmHlpInfo frmHlpInfo1 = new Pub_Control.frmHlpInfo();
                frmHlpInfo1.sTitle = MvarReportTitle;
                frmHlpInfo1.sBill = MvarItemKey;
                frmHlpInfo1.sWhere = SQLWhere + SQLOrder;
                frmHlpInfo1.txtFindInfo.Text = WherePart;
                frmHlpInfo1.ShowDialog();
                if (frmHlpInfo1.OKTag == ClsPub.Enum_OKTag.ForCancel || frmHlpInfo1.grdShow.CurrentRow == null)
                {
                    frmHlpInfo1.Dispose();
                    return false;
                }
                bool bFound = GetInfoByID(ClsPub.isLong(frmHlpInfo1.grdShow.CurrentRow.Cells[0].Value));
                frmHlpInfo1.Dispose();
                return bFound;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
