/*
 * Plain field holder for one row of KF_PonderationBillMain_Temp, keyed by the HInterID of the slip
 * it belongs to. In K3BillTests, AddNew_Check saves oModel as such a row, and issue posting copies
 * a slip's rows that have a quantity and barcode into the WMS table. HSourceInterID and
 * HSourceEntryID tie a row to one source bill line.
 */
namespace Model
{
    /// <summary>
    /// Buffered scan or source-line placeholder of a slip (KF_PonderationBillMain_Temp).
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp
    {
        public long HInterID;
        public string HBillType;
        public long HMaterID;
        public long HProcID;
        public long HWhID;
        public long HSCWHID;
        public long HStockPlaceID;
        public long HOutStockPlaceID;
        public long HGroupID;
        public double HQty;
        public double HQtyMust;
        public double HPieceQty;
        public string HBatchNo;
        public string HBarCode;
        public string HAddr;
        public string HMaker;
        public string HVDAPack;
        public string HVDAMaterNum;
        public double HVDAQty;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public long HRelationInterID;
        public long HRelationEntryID;
        public string HRelationBillNo;
        public bool HRedBlueFlag;
    }
}
