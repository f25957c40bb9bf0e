using System;
using SQLHelper;

namespace DBUtility
{
    /// <summary>
    /// Base of the bill classes: the header table (MvarItemKey), up to four line tables, the
    /// report title, bill type and subtype, and the connections to the WMS (oCn) and K3 (oCnK3)
    /// databases. A bill class overrides the operations it offers.
    /// </summary>
    public class ClsXt_BaseBill
    {
        public string MvarItemKey;
        public string MvarItemKeySub;
        public string MvarItemKeySub2;
        public string MvarItemKeySub3;
        public string MvarItemKeySub4;
        public string MvarReportTitle;
        public string BillType;
        public string HBillSubType;
        public ClsCN oCn = new ClsCN();
        public ClsCNK3 oCnK3 = new ClsCNK3();

        public virtual bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            return false;
        }

        public virtual bool ModifyBill(Int64 lngBillKey, ref string sReturn)
        {
            return false;
        }

        public virtual void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
        }
    }
}
