/*
 * Loads the header of a daily-plan close bill by internal ID into omodel for the shared bill base
 * class. The constructor gives the base class the main and entry table keys, the report title and
 * the bill type. ShowBill returns false with a not-found message when no header row exists;
 * otherwise it copies the header fields and reports success. It reads no entry rows, so DetailColl
 * is neither cleared nor filled here.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using Pub_Class;
namespace DAL
{
    public class ClsSc_ICMOSortCloseBill : DBUtility.ClsXt_BaseBill
    {
         public ClsSc_ICMOSortCloseBillMain omodel=new ClsSc_ICMOSortCloseBillMain();
         public List<ClsSc_ICMOSortCloseBillMain> DetailColl = new List<ClsSc_ICMOSortCloseBillMain>();
        public ClsSc_ICMOSortCloseBill()
        {
            this.MvarItemKeySub = "Sc_ICMOSortCloseBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_ICMOSortCloseBillMain";
            this.MvarReportTitle = "日计划结案";
            this.BillType = "3733";
        }
        ~ClsSc_ICMOSortCloseBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The key is a long, so the filter is always numeric; only row 0 is read.
                DataSet dSet = oCn.RunProcReturn("Select * from Sc_ICMOSortCloseBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_ICMOSortCloseBillMain");
                if (dSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HInterID"]);
                // HDate, the IDs, the year and the period go through ClsPub converters; the other
                // columns use ToString().Trim(), which yields an empty string for DBNull.
                omodel.HBillNo = dSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
               omodel.HDate = ClsPub.isDate(dSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong( dSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod =ClsPub.isLong( dSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = dSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
               omodel.HDeptID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HMaker = dSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
               omodel.HMakeDate = dSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
               omodel.HUpDateDate = dSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
               omodel.HBackDate = dSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
               omodel.HBacker = dSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
               omodel.HCheckDate = dSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
               omodel.HChecker = dSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
               omodel.HDeleteDate = dSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
               omodel.HDeleteMan = dSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before the rethrow; if a column read fails partway, omodel
                // may already hold some fields from this bill.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
