/*
 * Plain field holder for one warehouse barcode row. The DetailColl of ClsGy_BarCodeEdit_Ctl holds
 * these, AddNew writes each one to Kf_ICStockBillSub_WMS, and Show fills one back into omodel, as
 * BarCodeEditTests checks.
 */
namespace Model
{
    /// <summary>
    /// Warehouse barcode row (Kf_ICStockBillSub_WMS).
    /// </summary>
    public class ClsGy_BarCodeEdit_Model
    {
        public long HInterID;
        public long HEntryID;
        public string HBillType;
        public long HMaterID;
        public long HProcID;
        public long HWhID;
        public long HSCWhID;
        public long HStockPlaceID;
        public long HOutStockPlaceID;
        public long HGroupID;
        public double HQty;
        public string HBarCode;
        public string HAddr;
        public string HBatchNo;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public long HSourceItemID;
        public string HBarCodeType;
    }
}
