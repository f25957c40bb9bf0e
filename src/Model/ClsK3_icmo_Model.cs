namespace Model
{
    /// <summary>
    /// Production task order (h_v_K3_icmo).
    /// </summary>
    public class ClsK3_icmo_Model
    {
        public long HItemID;
        public string HNumber;
        public string HName;
        public bool HStopflag;
    }
}
