/*
 * Writes inventory-loss bills of transaction type 43 into ICStockBill and ICStockBillEntry through
 * oCnK3. IsExistBillNo checks a bill number against existing bills of the same type. DeleteBill
 * removes a bill's entries and header in one transaction. AddBill_PDA also runs in one
 * transaction: it allocates an internal ID and bill number, has a stored procedure insert entries
 * from the source bill in omodel, inserts the header, sets its FUUID and runs the check procedure.
 * A failure rolls everything back and rethrows.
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
     public class ClsKf_CheckStockOutBill_K3:DBUtility.ClsXt_BaseBill 	
    {       
		//单据模型
	    public Model.ClsKf_CheckStockBillMain_K3 omodel = new ClsKf_CheckStockBillMain_K3() ;

		//明细模型
	    public  System.Collections.Generic.List<Model.ClsKf_CheckStockBillSub_K3> DetailColl = new System.Collections.Generic.List<Model.ClsKf_CheckStockBillSub_K3>();

	    /// <summary>
	    /// Shared by every method here; the transactional methods call BeginTran, Commit and
	    /// RollBack on this same object.
	    /// </summary>
	    public ClsCNK3 oCnK3 = new ClsCNK3();
	    #region 构造函数
	    public ClsKf_CheckStockOutBill_K3()
        {
            //单表据单据类对应的设置变量
            MvarItemKeySub = "ICStockBillEntry";
            MvarItemKeySub2 = "";// '默认为空
            MvarItemKeySub3 = "";// '默认为空
            MvarItemKeySub4 = ""; //'默认为空
            MvarItemKey = "ICStockBill";
            MvarReportTitle = "盘亏毁损"; //'报表标题            
            // Written as FTranType on new headers and used to limit the duplicate check to this
            // bill type.
            this.BillType = "43";
        }
	    #endregion

	    #region 析构函数
	    /// <summary>
	    /// The finalizer only drops the detail list reference.
	    /// </summary>
	    ~ClsKf_CheckStockOutBill_K3()
        {
            
            this.DetailColl = null;
        }
	    #endregion

	    #region 新增单据是否重复
	    /// <summary>
	    /// Returns true when the number is taken and sets sReturn to a message; lngBillKey is only
	    /// used when the status is not bsAdd.
	    /// </summary>
	    public virtual bool IsExistBillNo(ref string sReturn,string sBillNo, ClsPub.Enum_BillStatus oBillStatus,long lngBillKey)
        {
	        string ls_CommandText;
	        DataSet ods;
	        try
            {
	            // Null becomes an empty string and quotes are doubled, so the number cannot end
	            // the SQL literal.
	            string lsBillNo = (sBillNo ?? "").Replace("'", "''");
	            if(oBillStatus==ClsPub.Enum_BillStatus.bsAdd)
                {
	                // FTranType is compared with BillType, so only a bill of the same type counts.
	                ls_CommandText="Select FInterID from ICStockBill where "
		                +" FTranType='"+BillType+"' and FBillNo ='"+lsBillNo+"'";
                }
                else
                {
	                // When editing, the bill's own FInterID is excluded, so saving it again under
	                // its unchanged number is not a duplicate.
	                ls_CommandText="Select FInterID from ICStockBill where "
		                +" FTranType='"+BillType+"' and FBillNo ='"+lsBillNo+"' and FInterID<>"+lngBillKey;
                }
	            ods=oCnK3.RunProcReturn(ls_CommandText,"ICStockBill");
	            if (ods.Tables [0].Rows .Count >0) 
                {
                    sReturn  = "单号重复";
		            return true;
                }
                else
                {
                    sReturn  = "单号未重复";
		            return false;
                }
            }
            catch (Exception ex)
            {
                // A query failure counts as a duplicate (true), so no bill is saved on an unchecked
                // number; sReturn holds the error.
                sReturn  = ex.Message;
		        return true;
            }
        }

	    #endregion	
        
	    #region 删除单据	    
        public virtual bool DeleteBill(long lngBillKey ,ref string sReturn)
        {
            DataSet odsView;

            //数据库事务开始
            try
            {
                oCnK3.BeginTran();
                odsView = oCnK3.RunProcReturn("select FSourceInterID from  ICStockBillEntry where finterid=" + lngBillKey, "ICStockBillEntry");

                // Entry rows are deleted before the header, and both deletions commit together or
                // not at all.
                oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey);
                oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey);
                sReturn = "删除单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The transaction is rolled back, sReturn keeps the error text, and the exception
                // still reaches the caller.
                oCnK3.RollBack();
                throw e;
            }
        }

	    #endregion
        
	    #region 设置单据作废
        public override void DeleteRelation(ref  string sReturn,long lngBillKey)
        {
		

        }  
        
	    #endregion
        
	    #region 新增单据
        /// <summary>
        /// Creates the loss bill from omodel (source HInterID, warehouse HWHID, HSPID, manager and
        /// biller IDs) and returns true after commit.
        /// </summary>
        public bool AddBill_PDA(ref  string sReturn)
        {

            long lngInterID;
            string strBillNo;

            //数据库事务开始
            try
            {
                oCnK3.BeginTran();
                //获取内码
                DataSet ods;
                lngInterID = 0;

                strBillNo = "";

                // GetICMaxNumOld fills the output parameter for ICStockBill, and ltrim returns it
                // as text; with no row returned, lngInterID stays 0.
                ods = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "xt_xtgnb");
                if (ods.Tables[0].Rows.Count != 0)
                    lngInterID = ClsPub.isLong(ods.Tables[0].Rows[0][0]);
                //单据号

                strBillNo = DBUtility.Xt_BaseBillFun.get_MaxBillNo_K3(this.BillType, oCnK3);

                // Clears any header already using the allocated ID so the insert below does not
                // collide with it.
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + lngInterID);
                // Arguments in order: source bill HInterID, new FInterID, warehouse ID, HSPID.
                // Entries are written before the header exists.
                oCnK3.RunProc("EXEC h_p_Kf_CheckStockOutBillSub_Insert_K3 " + this.omodel.HInterID.ToString() + "," + lngInterID.ToString() +
                              "," + this.omodel.HWHID.ToString() + "," + this.omodel.HSPID.ToString() );
               
                // Fdate is today's date as yyyy-mm-dd text (convert style 120), FCheckDate and the
                // multi-check dates are Null, and FTranType comes from BillType.
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate,FFManagerID,FBillerID,"
                                +"FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6"
                                +",FBrID,FManagerID,FEmpID,FProcID,FVchInterID,FPrintCount,FInventoryType) "
                                +"VALUES ("+lngInterID.ToString()+",'"+strBillNo + "','0',"+this.BillType+",0,0,0,0,convert(varchar(10),getdate(),120),Null,"+
                                this.omodel.HFManagerID+ ","+this.omodel.HBillerID+",Null,Null,Null,Null,Null,Null,0,0,0,0,0,0,36700) ");


                // FUUID is set by a separate update once the header row exists.
                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + lngInterID.ToString());
                // The check procedure runs inside the same transaction, so its failure also undoes
                // the entries and header.
                oCnK3.RunProc("EXEC h_p_Kf_CheckStockOutBill_Check_K3 " + lngInterID.ToString());



                sReturn = "新增单据成功！";
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                this.oCnK3.RollBack();
                throw e;
            }
        }       
	    #endregion
    }

}
