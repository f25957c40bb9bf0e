/*
 * Plain field holder that the header models inherit, so every bill model gets the shared header
 * fields from one place. Only HDate is a DateTime; the other dates and the maker, checker and
 * closer fields are strings, so HMakeDate comes back as the stored text. HCloseType is a bool and
 * reads true from a stored 1.
 */
using System;

namespace Model
{
    /// <summary>
    /// Header fields that the bill models share.
    /// </summary>
    public class ClsXt_BaseBillMain
    {
        public long HYear;
        public long HPeriod;
        public string HBillType;
        public string HBillSubType;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public int HBillStatus;
        public long HCheckItemNowID;
        public long HCheckItemNextID;
        public long HCheckFlowID;
        public string HRemark;
        public string HBackDate;
        public string HBacker;
        public string HCheckDate;
        public string HChecker;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public bool HCloseType;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
