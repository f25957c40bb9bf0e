/*
 * Loads one market-information bill by its internal ID into a header model and a list of entry
 * models for the shared bill base class. The constructor gives the base class the main and entry
 * table keys, the report title, and the bill type and subtype. ShowBill reads the header row first
 * and stops with a not-found message if it is missing. Only then does it read the entry rows and
 * rebuild DetailColl from scratch. Both public fields are reused across calls, so after a
 * successful ShowBill they hold only the latest bill.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using Pub_Class;
namespace DAL
{
    public class ClsCrm_MarketInfoBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model that ShowBill fills in place; a not-found result leaves it holding whatever
        /// the previous successful call loaded.
        /// </summary>
        public ClsCrm_MarketInfoBillMain omodel =new ClsCrm_MarketInfoBillMain();
        /// <summary>
        /// Entry rows of the current bill, one model per Crm_MarketInfoBillSub row in the order the
        /// query returns them; empty when the bill has no entries.
        /// </summary>
        public List<ClsCrm_MarketInfoBillSub> DetailColl = new List<ClsCrm_MarketInfoBillSub>();
        public ClsCrm_MarketInfoBill()
        {
            // Table keys passed to the base class; only the first entry slot is used, and the
            // other three are set to empty strings.
            this.MvarItemKeySub = "Crm_MarketInfoBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Crm_MarketInfoBillMain";
            this.MvarReportTitle = "市场情报";
            this.BillType = "4012";
            this.HBillSubType = "4012";
        }
        ~ClsCrm_MarketInfoBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so the concatenated filter is always a number; only row 0
                // is read even if several rows match.
                DataSet dSet = oCn.RunProcReturn("Select * from Crm_MarketInfoBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_MarketInfoBillMain");
                if (dSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //主
                omodel.HYear = ClsPub.isLong( dSet.Tables[0].Rows[0]["HYear"]);
                // Numeric, date and some text columns go through the ClsPub converters, while most
                // audit columns use ToString().Trim(); DBNull.ToString() gives an empty string, so
                // those fields become empty text.
                omodel.HPeriod = ClsPub.isLong( dSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong( dSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate( dSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = dSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt( dSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong( dSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong( dSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong( dSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool( dSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //个性化部份
                omodel.HEmpID =ClsPub.isLong(dSet.Tables[0].Rows[0]["HEmpID"]);
                // Fields specific to this bill: the employee, department, source, type and
                // counter-worker references are kept as long IDs, and the rest as text.
                omodel.HDeptID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HInfoName =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HInfoName"]);
                omodel.HInfoFromID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HInfoFromID"]);
                omodel.HInfoTypeID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HInfoTypeID"]);
                omodel.HCounterWorkerID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HCounterWorkerID"]);
                omodel.HStatus =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HStatus"]);
                omodel.HInfoNote =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HInfoNote"]);
                omodel.HCouMeasure =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HCouMeasure"]);
                // The entries are fetched only after the header is found, so a missing header
                // never touches DetailColl.
                DataSet dSetSub = oCn.RunProcReturn("Select * from Crm_MarketInfoBillSub Where HInterID=" + lngBillKey.ToString(), "Crm_MarketInfoBillSub");
                // DetailColl is cleared first because it persists between calls; without this,
                // showing bill 5 and then bill 6 would leave bill 5's entries ahead of bill 6's.
                DetailColl.Clear();
                for (int i = 0; i < dSetSub.Tables[0].Rows.Count; i++)
                {
                    ClsCrm_MarketInfoBillSub osubModel = new ClsCrm_MarketInfoBillSub();
                    osubModel.HInterID =ClsPub.isLong( dSetSub.Tables[0].Rows[i]["HInterID"]);
                    osubModel.HEntryID =ClsPub.isLong( dSetSub.Tables[0].Rows[i]["HEntryID"]);
                    osubModel.HSourceInterID =ClsPub.isLong( dSetSub.Tables[0].Rows[i]["HSourceInterID"]);
                    osubModel.HSourceEntryID =ClsPub.isLong( dSetSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    osubModel.HSourceBillType = dSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    osubModel.HSourceBillNo = dSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    osubModel.HRelationQty =ClsPub.isDoule( dSetSub.Tables[0].Rows[i]["HRelationQty"]);
                    osubModel.HRelationMoney =ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HRelationMoney"]);
                    osubModel.HCloseMan =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HCloseMan"]);
                    osubModel.HCloseType =ClsPub.isBool( dSetSub.Tables[0].Rows[i]["HCloseType"]);
                    osubModel.HEntryCloseDate =ClsPub.isDate( dSetSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    osubModel.HRemark = dSetSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                   
                    DetailColl.Add(osubModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message goes into sReturn before the rethrow, so a caller that catches the
                // exception can still read it; a failure inside the entry loop leaves omodel
                // updated and DetailColl holding only the rows read so far.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
