using System;

namespace Model
{
    /// <summary>
    /// Line fields that the bill models share: the line, its source line and its closing.
    /// </summary>
    public class ClsXt_BaseBillSub
    {
        public long HInterID;
        public long HEntryID;
        public long HSourceInterID;
        public long HSourceEntryID;
        public string HSourceBillType;
        public string HSourceBillNo;
        public double HRelationQty;
        public double HRelationMoney;
        public string HCloseMan;
        public bool HCloseType;
        public DateTime HEntryCloseDate;
        public string HRemark;
    }
}
