namespace Model
{
    /// <summary>
    /// Commissioned-processing issue line.
    /// </summary>
    public class ClsKf_STJGOutBillSub_K3
    {
    }
}
