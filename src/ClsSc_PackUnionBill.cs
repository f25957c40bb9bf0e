/*
 * Reads and queries 生产包装单 records stored in Sc_PackUnionBillMain and Sc_PackUnionBillSub. ShowBill
 * fills omodel from the main row and DetailColl from the sub rows for one HInterID.
 * GetInfoByID_View reads sub rows through the view h_v_Sc_PackUnionBillSub with an extra
 * caller-supplied filter. IsBarCode reports whether a scanned barcode is still free within one
 * bill. All queries go through oCn, and any exception is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
using DBUtility;

namespace DAL
{
public class ClsSc_PackUnionBill : ClsXt_BaseBill
{
	public ClsSc_PackUnionBillMain omodel = new ClsSc_PackUnionBillMain();
	public List<ClsSc_PackUnionBillSub> DetailColl = new List<ClsSc_PackUnionBillSub>();
	public ClsSc_PackUnionBill()
	{
		MvarItemKeySub = "Sc_PackUnionBillSub"; 
		MvarItemKeySub2 = "";
		MvarItemKeySub3 = "";
		MvarItemKeySub4 = "";
		MvarItemKey = "Sc_PackUnionBillMain";
		MvarReportTitle = "生产包装单";
		// BillType "3783" identifies this bill type; the queries shown here filter by HInterID,
		// not by BillType.
		BillType = "3783"; 
	}
	~ClsSc_PackUnionBill()
	{
		DetailColl = null;
	}
/// <summary>
/// 用所给的参数显示单据
/// </summary>
/// <param name="lngBillKey"></param>
	public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
	{
		try
		{
			DataSet ds = oCn.RunProcReturn("Select * from Sc_PackUnionBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_PackUnionBillMain");
			// When no main row exists, the method returns false and leaves omodel and DetailColl
			// unchanged.
			if (ds.Tables[0].Rows.Count == 0)
			{
				sReturn = "单据未找到！";
				return false;
			}
			
			omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
			omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
			omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
			// HDate uses Convert.ToDateTime instead of a ClsPub converter, and Convert.ToDateTime
			// throws on DBNull. A null HDate therefore ends up in the catch block and is rethrown.
			omodel.HDate = Convert.ToDateTime(ds.Tables[0].Rows[0]["HDate"]);
			omodel.HBillNo= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillNo"]);
			omodel.HRemark= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
			
			omodel.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HICMOInterID"]);
			omodel.HICMOBillNo= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HICMOBillNo"]);
			omodel.HBarCode_Pack= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBarCode_Pack"]);
			omodel.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMaterID"]);
			omodel.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[0]["HUnitID"]);
			omodel.HBacker= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBacker"]);
			// Back, check, make, update, close and delete dates are kept as strings through
			// isStrNull and are not parsed into dates.
			omodel.HBackDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBackDate"]);
			omodel.HChecker= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HChecker"]);
			omodel.HCheckDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCheckDate"]);
			omodel.HMaker= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMaker"]);
			omodel.HMakeDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HMakeDate"]);
			omodel.HUpDateDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDateDate"]);
			omodel.HUpDater= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HUpDater"]);
			omodel.HCloseDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseDate"]);
			omodel.HCloseMan= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCloseMan"]);
			omodel.HDeleteDate= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteDate"]);
			omodel.HDeleteMan= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HDeleteMan"]);
			
			
			DataSet dsSon = oCn.RunProcReturn("Select * from Sc_PackUnionBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_PackUnionBillSub");
			// Cleared before filling so that rows from a bill shown earlier do not stay.
			DetailColl.Clear();
			for (int i = 0; i < dsSon.Tables[0].Rows.Count; i++)
			{
				ClsSc_PackUnionBillSub osubmodel = new ClsSc_PackUnionBillSub();
				osubmodel.HInterID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HInterID"]);
				osubmodel.HEntryID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HEntryID"]);
			
				osubmodel.HMaterID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HMaterID"]);
				osubmodel.HUnitID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HUnitID"]);
				osubmodel.HQty = ClsPub.isDoule(dsSon.Tables[0].Rows[i]["HQty"]);
				osubmodel.HSourceID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HSourceID"]);
				osubmodel.HEquipID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HEquipID"]);
				osubmodel.HGroupID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HGroupID"]);
				osubmodel.HWorkerID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HWorkerID"]);
				
				// HScanDate is converted with Convert.ToDateTime, so a null scan date in any row
				// throws and stops the load.
				osubmodel.HScanDate = Convert.ToDateTime(dsSon.Tables[0].Rows[i]["HScanDate"]);
				
				osubmodel.HBarCode= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HBarCode"]);
				osubmodel.HBarCode_Pack= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HBarCode_Pack"]);
				osubmodel.HRemark= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HRemark"]);
				osubmodel.HCloseMan= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HCloseMan"]);
				
				osubmodel.HCloseType = ClsPub.isBool(dsSon.Tables[0].Rows[i]["HCloseType"]);
	
				osubmodel.HSourceInterID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HSourceInterID"]);
				osubmodel.HSourceEntryID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HSourceEntryID"]);
				// Unlike the ClsOA_FieldToChange loader, these source fields go through isStrNull
				// rather than ToString().Trim().
				osubmodel.HSourceBillType= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HSourceBillType"]);
				osubmodel.HSourceBillNo= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HSourceBillNo"]);
	
				osubmodel.HRelationQty = ClsPub.isDoule(dsSon.Tables[0].Rows[i]["HRelationQty"]);
				osubmodel.HRelationMoney = ClsPub.isDoule(dsSon.Tables[0].Rows[i]["HRelationMoney"]);
				DetailColl.Add(osubmodel);
			}

			sReturn = "显示单据成功！";
			return true;
		}
		catch (Exception ex)
		{
			sReturn = ex.Message;
			throw ex;
		}
		
	}

        #region 按单据HInterID取得单据(返回从表)
        /// <summary>
        /// 按单据HInterID取得单据
        /// </summary>
        /// <param name="HInterID"></param>
        /// <returns></returns>
        public DataSet GetInfoByID_View(Int64 HInterID, string sWhere)
        {
            try
            {
                // sWhere is added verbatim after the HInterID filter, so it must begin with a
                // connector. For example, " and HMaterID=5" gives "HInterID=7 and HMaterID=5"; an
                // empty string adds nothing.
                DataSet dsSon = oCn.RunProcReturn("Select * from h_v_Sc_PackUnionBillSub Where HInterID=" + HInterID.ToString() + " " + sWhere, "h_v_Sc_PackUnionBillSub", ref ClsPub.sExeReturnInfo);

                // An empty result returns null instead of an empty DataSet, so callers must check
                // for null before reading Tables.
                if (dsSon.Tables[0].Rows.Count == 0)
                    return null;
                else
                    return dsSon;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion


        #region 扫描的条码是否重复
        /// <summary>
        /// 扫描的条码是否重复
        /// </summary>
        /// <param name="HInterID"></param>
        /// <returns></returns>
        public bool IsBarCode(string sBarCode, Int64 HInterID, Int64 HErpClsID)
        {
            try
            {
                // When HErpClsID is 2, the lookup is skipped and the barcode is always reported as
                // free, so repeated scans are accepted.
                if (HErpClsID == 2)
                {
                    return true;
                }

                // Only rows of this HInterID are searched, so the same barcode in another bill
                // does not count as a repeat. Quotes are doubled for the SQL literal.
                DataSet dsSon = oCn.RunProcReturn("Select * from Sc_PackUnionBillSub Where HInterID=" + HInterID.ToString() + " and HBarCode='" + (sBarCode ?? "").Replace("'", "''") + "'", "Sc_PackUnionBillSub", ref ClsPub.sExeReturnInfo);

                // true means the barcode has not been scanned into this bill yet; false means it
                // is already there.
                if (dsSon.Tables[0].Rows.Count == 0)
                    return true;
                else
                    return false;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        
}
}
