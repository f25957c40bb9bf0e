using System;

namespace Model
{
    /// <summary>
    /// Production packing bill header (Sc_PackUnionBillMain).
    /// </summary>
    public class ClsSc_PackUnionBillMain
    {
        public long HYear;
        public long HPeriod;
        public long HInterID;
        public DateTime HDate;
        public string HBillNo;
        public string HRemark;
        public long HICMOInterID;
        public string HICMOBillNo;
        public string HBarCode_Pack;
        public long HMaterID;
        public long HUnitID;
        public string HBacker;
        public string HBackDate;
        public string HChecker;
        public string HCheckDate;
        public string HMaker;
        public string HMakeDate;
        public string HUpDateDate;
        public string HUpDater;
        public string HCloseDate;
        public string HCloseMan;
        public string HDeleteDate;
        public string HDeleteMan;
    }
}
