/*
 * Loads one 字段对应表 record (BillType and HBillSubType "4527") into omodel and its rows into
 * DetailColl. ShowBill finds the main row by HItemID and copies each column through ClsPub
 * converters. It then reads every row of OA_FieldToChangeSub whose HInterID equals the same key,
 * builds a ClsOA_FieldToChangeSub for each, and reports the outcome in sReturn.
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
public class ClsOA_FieldToChange : ClsXt_BaseBill
{
	public ClsOA_FieldToChangeMain omodel = new ClsOA_FieldToChangeMain();
	public List<ClsOA_FieldToChangeSub> DetailColl = new List<ClsOA_FieldToChangeSub>();
	public ClsOA_FieldToChange()
	{
		MvarItemKeySub = "OA_FieldToChangeSub"; 
		MvarItemKeySub2 = "";
		MvarItemKeySub3 = "";
		MvarItemKeySub4 = "";
		MvarItemKey = "OA_FieldToChangeMain";
		MvarReportTitle = "字段对应表";
		BillType = "4527"; 
		// HBillSubType is set to the same value as BillType.
		HBillSubType = "4527";  
	}
	~ClsOA_FieldToChange()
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
			// The main row is keyed by HItemID rather than HInterID. The sub query below matches
			// the same number against HInterID.
			DataSet ds = oCn.RunProcReturn("Select * from OA_FieldToChangeMain Where HItemID=" + lngBillKey.ToString(), "OA_FieldToChangeMain");
			// When no main row exists, the method returns false and leaves omodel and DetailColl
			// as they were.
			if (ds.Tables[0].Rows.Count == 0)
			{
				sReturn = "单据未找到！";
				return false;
			}
			
			omodel.HItemID = ClsPub.isLong(ds.Tables[0].Rows[0]["HItemID"]);
			omodel.HStopflag = ClsPub.isBool(ds.Tables[0].Rows[0]["HStopflag"]);
			omodel.HRemark= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HRemark"]);
			omodel.HBillType= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
			omodel.HBillName= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillName"]);
			omodel.HText= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HText"]);
			omodel.HTableName= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HTableName"]);
			omodel.HType= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HType"]);
			omodel.HFieldName= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HFieldName"]);
			omodel.HBaseTable= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBaseTable"]);
			omodel.HShowFieldName= ClsPub.isStrNull(ds.Tables[0].Rows[0]["HShowFieldName"]);
			
			
			DataSet dsSon = oCn.RunProcReturn("Select * from OA_FieldToChangeSub Where HInterID=" + lngBillKey.ToString(), "OA_FieldToChangeSub");
			// Cleared before filling so that rows from a record shown earlier do not stay in the
			// list.
			DetailColl.Clear();
			for (int i = 0; i < dsSon.Tables[0].Rows.Count; i++)
			{
				ClsOA_FieldToChangeSub osubmodel = new ClsOA_FieldToChangeSub();
				osubmodel.HInterID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HInterID"]);
				osubmodel.HEntryID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HEntryID"]);
	
				osubmodel.HSourceInterID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HSourceInterID"]);
				osubmodel.HSourceEntryID = ClsPub.isLong(dsSon.Tables[0].Rows[i]["HSourceEntryID"]);
				// These columns use ToString().Trim() instead of isStrNull. A DBNull value gives
				// an empty string, and surrounding spaces are removed.
				osubmodel.HSourceBillType= dsSon.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
				osubmodel.HSourceBillNo= dsSon.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
	
				osubmodel.HRelationQty = ClsPub.isDoule(dsSon.Tables[0].Rows[i]["HRelationQty"]);
				osubmodel.HRelationMoney = ClsPub.isDoule(dsSon.Tables[0].Rows[i]["HRelationMoney"]);
				
				osubmodel.HCloseMan= ClsPub.isStrNull(dsSon.Tables[0].Rows[i]["HCloseMan"]);
				
				osubmodel.HCloseType = ClsPub.isBool(dsSon.Tables[0].Rows[i]["HCloseType"]);
				
				// isDate converts the close date; the other fields on this row go through isLong,
				// isDoule or isBool.
				osubmodel.HEntryCloseDate = ClsPub.isDate(dsSon.Tables[0].Rows[i]["HEntryCloseDate"]);
	
				osubmodel.HRemark= dsSon.Tables[0].Rows[i]["HRemark"].ToString().Trim();
	
				DetailColl.Add(osubmodel);
			}

			sReturn = "显示单据成功！";
			return true;
		}
		catch (Exception ex)
		{
			// The message is kept in sReturn and the exception is then rethrown, so the caller
			// gets both.
			sReturn = ex.Message;
			throw ex;
		}
		
	}

     
}
}
