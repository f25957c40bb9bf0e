namespace Model
{
    /// <summary>
    /// Equipment-repair acceptance line (Sb_EquipRepairCheckBillSub).
    /// </summary>
    public class ClsSb_EquipRepairCheckBillSub : ClsXt_BaseBillSub
    {
        public long HRepairCheckID;
        public string HRepairCheckContent;
        public long HManagerID;
    }
}
