/*
 * Plain field holder for one packing line, added to the inherited line fields. HScanDate keeps the
 * time of day as well as the date, which PackUnionShowBill checks.
 */
using System;

namespace Model
{
    /// <summary>
    /// Production packing bill line (Sc_PackUnionBillSub).
    /// </summary>
    public class ClsSc_PackUnionBillSub : ClsXt_BaseBillSub
    {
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
    }
}
