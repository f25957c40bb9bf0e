namespace Model
{
    /// <summary>
    /// Production packing bill header (Sc_PackUnionBillMain).
    /// </summary>
    public class ClsSc_PackUnionBillMain : ClsXt_BaseBillMain
    {
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HBarCode_Pack;
        public long HMaterID;
        public long HUnitID;
    }
}
