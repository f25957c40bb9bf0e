namespace Model
{
    /// <summary>
    /// Commissioned-processing issue: the slip and its bill number.
    /// </summary>
    public class ClsKf_STJGOutBillMain_K3
    {
        public long HInterID;
        public string HBillNo;
    }
}
