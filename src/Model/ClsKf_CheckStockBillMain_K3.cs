namespace Model
{
    /// <summary>
    /// Check-stock bill posted to K3: the slip (HInterID), warehouse, place, keeper and biller.
    /// </summary>
    public class ClsKf_CheckStockBillMain_K3
    {
        public long HInterID;
        public long HWHID;
        public long HSPID;
        public long HFManagerID;
        public long HBillerID;
    }
}
