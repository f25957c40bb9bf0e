/*
 * Plain field holder that does not inherit ClsXt_BaseBillMain. ShowBill finds it by HItemID, and
 * its line rows carry that same value as HInterID.
 */
namespace Model
{
    /// <summary>
    /// Field-mapping header (OA_FieldToChangeMain), keyed by HItemID.
    /// </summary>
    public class ClsOA_FieldToChangeMain
    {
        public long HItemID;
        public bool HStopflag;
        public string HRemark;
        public string HBillType;
        public string HBillName;
        public string HText;
        public string HTableName;
        public string HType;
        public string HFieldName;
        public string HBaseTable;
        public string HShowFieldName;
    }
}
