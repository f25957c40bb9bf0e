/*
 * Plain field holder that adds the repair-acceptance fields to the inherited header.
 * HCheckBeginDate is a DateTime, so a stored date comes back typed, as EquipRepairCheckShowBill
 * checks.
 */
using System;

namespace Model
{
    /// <summary>
    /// Equipment-repair acceptance header (Sb_EquipRepairCheckBillMain).
    /// </summary>
    public class ClsSb_EquipRepairCheckBillMain : ClsXt_BaseBillMain
    {
        public long HEquipID;
        public long HEmpID;
        public long HManagerID;
        public DateTime HCheckBeginDate;
        public long HDeptID;
        public string HCheckResult;
        public string HExplanation;
        public string HInnerBillNo;
    }
}
