using System;
using SQLHelper;

namespace DBUtility
{
    /// <summary>
    /// Base of the table-maintenance classes: the table (MvarItemKey), its title and the WMS
    /// connection.
    /// </summary>
    public class ClsGy_Base_Ctl
    {
        public string MvarItemKey;
        public string MvarReportTitle;
        public ClsCN oCn = new ClsCN();

        public virtual bool ModifyByID(Int64 sItemID)
        {
            return false;
        }

        public virtual bool HavParentCode(string sCode, Int64 sItemID)
        {
            return false;
        }
    }
}
