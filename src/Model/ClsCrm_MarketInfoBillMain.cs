/*
 * Plain public fields with no behaviour, added to the shared header fields inherited from
 * ClsXt_BaseBillMain. BillTests expects ShowBill to read nulls here as empty strings and zero.
 */
namespace Model
{
    /// <summary>
    /// Market-intelligence bill header (Crm_MarketInfoBillMain).
    /// </summary>
    public class ClsCrm_MarketInfoBillMain : ClsXt_BaseBillMain
    {
        public long HEmpID;
        public long HDeptID;
        public string HInfoName;
        public long HInfoFromID;
        public long HInfoTypeID;
        public long HCounterWorkerID;
        public string HStatus;
        public string HInfoNote;
        public string HCouMeasure;
    }
}
