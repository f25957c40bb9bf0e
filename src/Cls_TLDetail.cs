namespace DAL
{
    /// <summary>
    /// 退料明细
    /// </summary>
    public class Cls_TLDetail
    {
        /// <summary>
        /// Plain field holder for one material-return line; field meanings are given only where
        /// noted.
        /// </summary>
        public string SCRWDH;//生产任务单号
        public string WLDM;//物料代码
        public string WLMC;//物料名称
        public string GGXH;//规格型号
        public float JHTLS;//计划退料数
        public float LLS;//领料数
        public float ZLPL;
        public float StockAmount;
    }
}
