namespace Model
{
    /// <summary>
    /// Daily production-plan closing header (Sc_ICMOSortCloseBillMain).
    /// </summary>
    public class ClsSc_ICMOSortCloseBillMain : ClsXt_BaseBillMain
    {
        public long HDeptID;
    }
}
