namespace SQLHelper
{
    /// <summary>
    /// ClsCN on the K3 database: the config file's connectionStrings entry K3.
    /// </summary>
    public class ClsCNK3 : ClsCN
    {
        public ClsCNK3() : base("K3")
        {
        }
    }
}
