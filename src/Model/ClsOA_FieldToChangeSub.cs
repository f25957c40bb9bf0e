namespace Model
{
    /// <summary>
    /// Field-mapping line (OA_FieldToChangeSub).
    /// </summary>
    public class ClsOA_FieldToChangeSub : ClsXt_BaseBillSub
    {
    }
}
