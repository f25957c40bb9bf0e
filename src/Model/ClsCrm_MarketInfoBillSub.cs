namespace Model
{
    /// <summary>
    /// Market-intelligence bill line (Crm_MarketInfoBillSub).
    /// </summary>
    public class ClsCrm_MarketInfoBillSub : ClsXt_BaseBillSub
    {
    }
}
