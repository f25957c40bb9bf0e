using System;

namespace Model
{
    /// <summary>
    /// Production packing bill line (Sc_PackUnionBillSub).
    /// </summary>
    public class ClsSc_PackUnionBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HMaterID;
        public long HUnitID;
        public double HQty;
        public long HSourceID;
        public long HEquipID;
        public long HGroupID;
        public long HWorkerID;
        public DateTime HScanDate;
        public string HBarCode;
        public string HBarCode_Pack;
        public string HRemark;
        public string HCloseMan;
        public bool HCloseType;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
    }
}
