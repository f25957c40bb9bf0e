namespace Model
{
    /// <summary>
    /// Check-stock bill line.
    /// </summary>
    public class ClsKf_CheckStockBillSub_K3
    {
    }
}
