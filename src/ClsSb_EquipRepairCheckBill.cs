/*
 * Loads one equipment repair acceptance bill for display. ShowBill reads the header row from
 * Sb_EquipRepairCheckBillMain by HInterID into omodel, then every matching row of
 * Sb_EquipRepairCheckBillSub into DetailColl. The constructor sets the table names, report title
 * and bill type 3911, and the database access goes through oCn from the base class.
 */
using System; 
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using SQLHelper;

using Model;
using Pub_Class;


namespace DAL
{    
     public class ClsSb_EquipRepairCheckBill:DBUtility.ClsXt_BaseBill 	
    {       
		//单据模型
	    public Model.ClsSb_EquipRepairCheckBillMain omodel = new ClsSb_EquipRepairCheckBillMain() ;
		//明细模型
	    public  System.Collections.Generic.List<Model.ClsSb_EquipRepairCheckBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsSb_EquipRepairCheckBillSub>();
	    #region 构造函数
	    /// <summary>
	    /// Sets the main and entry table names; the extra sub-table keys are empty.
	    /// </summary>
	    public ClsSb_EquipRepairCheckBill()
        {
            //单表据单据类对应的设置变量
            MvarItemKeySub = "Sb_EquipRepairCheckBillSub";
            MvarItemKeySub2 = "";// '默认为空
            MvarItemKeySub3 = "";// '默认为空
            MvarItemKeySub4 = ""; //'默认为空
            MvarItemKey = "Sb_EquipRepairCheckBillMain";
            MvarReportTitle = "设备维修验收单"; //'报表标题            
            this.BillType = "3911";
        }
	    #endregion

	    #region 析构函数
	    /// <summary>
	    /// The finalizer only drops the detail list reference.
	    /// </summary>
	    ~ClsSb_EquipRepairCheckBill()
        {
            
            this.DetailColl = null;
        }
	    #endregion

	    #region 显示单据
	    /// <summary>
	    /// Returns true with a success message when the header exists; a missing header returns
	    /// false; a read error sets sReturn and rethrows.
	    /// </summary>
	    public override bool ShowBill(System.Int64 lngBillKey,ref System.String sReturn)
        {
	        try
            {
                DataSet DS;
		        // lngBillKey is a long, so only digits and an optional minus sign enter the SQL
		        // text.
		        DS =oCn.RunProcReturn ("Select * from Sb_EquipRepairCheckBillMain Where HInterID="+lngBillKey, "Sb_EquipRepairCheckBillMain");
		        // A missing header returns before omodel or DetailColl change, so both keep the
		        // previous bill.
		        if(DS.Tables[0].Rows.Count==0)
		        {
		            sReturn = "单据未找到！";
		            return false;
		        }
                //读单据实现类的主属性
		        this.omodel.HYear = ClsPub.isLong(DS.Tables[0].Rows[0]["HYear"]);
		        this.omodel.HPeriod = ClsPub.isLong(DS.Tables[0].Rows[0]["HPeriod"]);
		        this.omodel.HBillType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillType"]);
		        this.omodel.HBillSubType = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HBillSubType"]);
		        this.omodel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[0]["HInterID"]);
		        this.omodel.HDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HDate"]);
		        this.omodel.HBillNo = DS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
		        this.omodel.HBillStatus =ClsPub.isInt(DS.Tables[0].Rows[0]["HBillStatus"]);
		        this.omodel.HCheckItemNowID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNowID"]);
		        this.omodel.HCheckItemNextID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckItemNextID"]);
		        this.omodel.HCheckFlowID =ClsPub.isLong(DS.Tables[0].Rows[0]["HCheckFlowID"]);
		        this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
		        // The back, check, make, update, close and delete dates are kept as trimmed text,
		        // not converted to dates.
		        this.omodel.HBackDate = DS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
		        this.omodel.HBacker = DS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
		        this.omodel.HCheckDate = DS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
		        this.omodel.HChecker = DS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
		        this.omodel.HMaker = DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
		        this.omodel.HMakeDate = DS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
		        this.omodel.HUpDateDate = DS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
		        this.omodel.HUpDater = DS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
		        this.omodel.HCloseDate = DS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
		        this.omodel.HCloseMan = DS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
		        this.omodel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[0]["HCloseType"]);
		        this.omodel.HDeleteDate = DS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
		        this.omodel.HDeleteMan = DS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
		        //读单据实现类的特定属性
		        this.omodel.HEquipID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEquipID"]);
		        this.omodel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[0]["HEmpID"]);
		        this.omodel.HManagerID = ClsPub.isLong(DS.Tables[0].Rows[0]["HManagerID"]);
		        this.omodel.HCheckBeginDate = ClsPub.isDate(DS.Tables[0].Rows[0]["HCheckBeginDate"]);
		        this.omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"]);
		        this.omodel.HCheckResult = DS.Tables[0].Rows[0]["HCheckResult"].ToString().Trim();
		        this.omodel.HExplanation = DS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
		        this.omodel.HInnerBillNo = DS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();


                //读单据实现类的明细属性
		        DataSet DS2;
		        // The query has no ORDER BY, so DetailColl follows whatever row order the server
		        // returns.
		        DS2 = oCn.RunProcReturn("Select * from Sb_EquipRepairCheckBillSub Where HInterID="+lngBillKey, "Sb_EquipRepairCheckBillSub");
		        // Cleared only after the header was found; an error inside the loop leaves a
		        // partial list behind.
		        this.DetailColl.Clear();
		        for (int i=0;i <DS2.Tables[0].Rows.Count ;i++)
                {
		            ClsSb_EquipRepairCheckBillSub omodelDetail= new ClsSb_EquipRepairCheckBillSub();
		            omodelDetail.HInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HInterID"]);
		            omodelDetail.HEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HEntryID"]);
		            omodelDetail.HSourceInterID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceInterID"]);
		            omodelDetail.HSourceEntryID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HSourceEntryID"]);
		            omodelDetail.HSourceBillType = DS2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
		            omodelDetail.HSourceBillNo = DS2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
		            // Quantities and money go through ClsPub.isDoule, and close, remark and dates
		            // through their own helpers.
		            omodelDetail.HRelationQty = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationQty"]);
		            omodelDetail.HRelationMoney = ClsPub.isDoule(DS2.Tables[0].Rows[i]["HRelationMoney"]);
		            omodelDetail.HCloseMan = ClsPub.isStrNull(DS2.Tables[0].Rows[i]["HCloseMan"]);
		            omodelDetail.HCloseType = ClsPub.isBool(DS2.Tables[0].Rows[i]["HCloseType"]);
		            omodelDetail.HEntryCloseDate = ClsPub.isDate(DS2.Tables[0].Rows[i]["HEntryCloseDate"]);
		            omodelDetail.HRemark = DS2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
		    		//读单据实现类的特定属性
		            omodelDetail.HRepairCheckID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HRepairCheckID"]);
		            omodelDetail.HRepairCheckContent =DS2.Tables[0].Rows[i]["HRepairCheckContent"].ToString().Trim();
		           	omodelDetail.HManagerID = ClsPub.isLong(DS2.Tables[0].Rows[i]["HManagerID"]);

                    this.DetailColl.Add(omodelDetail );


                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn gets the error text before the exception is rethrown, so the caller has
                // both.
                sReturn = e.Message;
                throw e;
            }
        }


	    #endregion
    }

}
