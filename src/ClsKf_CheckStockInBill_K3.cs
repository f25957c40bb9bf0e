/*
 * Handles 盘盈入库 bills stored in ICStockBill (header) and ICStockBillEntry (entries), sending all
 * SQL through oCnK3. IsExistBillNo checks that a bill number is unique among rows whose FTranType
 * equals BillType. DeleteBill removes the entries and then the header in one transaction.
 * AddBill_PDA also works in one transaction: it allocates an FInterID and a bill number, has a
 * stored procedure build the entries from omodel, inserts the header, and then runs a check
 * procedure. omodel must be filled before AddBill_PDA is called.
 */
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    /// <summary>
    /// 盘盈入库单
    /// </summary>
    public class ClsKf_CheckStockInBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Header values read by AddBill_PDA: HInterID, HWHID and HSPID go to the entry procedure,
        /// and HFManagerID and HBillerID go into the header insert.
        /// </summary>
        public ClsKf_CheckStockBillMain_K3 omodel = new ClsKf_CheckStockBillMain_K3();
        public ClsCNK3 oCnK3 = new ClsCNK3();
        public List<ClsKf_CheckStockBillSub_K3> DetailColl = new List<ClsKf_CheckStockBillSub_K3>();
        public ClsKf_CheckStockInBill_K3()
        {
            MvarItemKeySub = "ICStockBillEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "ICStockBill";
            MvarReportTitle = "盘盈入库";
            // BillType filters the duplicate check and is written into FTranType on insert, so
            // both steps always use the same type.
            BillType = "40";
        }
        ~ClsKf_CheckStockInBill_K3()
        {
            DetailColl = null;
        }

        #region 单号是否重复
        /// <summary>
        /// 单号是否重复
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="sBillNo"></param>
        /// <param name="oBillStatus"></param>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public virtual bool IsExistBillNo(ref string sReturn, string sBillNo, ClsPub.Enum_BillStatus oBillStatus, Int64 lngBillKey)
        {
            try
            {
                string sSql = "";
                DataSet oDataSet;
                // The number is placed inside a quoted SQL literal, so single quotes are doubled
                // (O'1 becomes O''1), and null is treated as an empty string.
                string sSafeBillNo = (sBillNo ?? "").Replace("'", "''");
                // For a new bill, any row with this number is a duplicate. When editing, the
                // bill's own FInterID is excluded, so saving an unchanged number does not flag the
                // bill against itself.
                if (oBillStatus == ClsPub.Enum_BillStatus.AddNew)
                {
                    sSql = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + sSafeBillNo + "'";
                }
                else
                {
                    sSql = "Select FInterID from ICStockBill where FTranType='" + BillType + "' and FBillNo ='" + sSafeBillNo + "' and FInterID<>" + lngBillKey.ToString();
                }
                oDataSet = oCnK3.RunProcReturn(sSql, "ICStockBill");
                if (oDataSet.Tables[0].Rows.Count != 0)
                {
                    sReturn = "单号重复";
                    return true;
                }
                else
                {
                    sReturn = "单号未重复";
                    return false;
                }
            }
            catch (Exception ex)
            {
                // A failed query also returns true, so callers treat an error like a duplicate and
                // stop the save; sReturn then holds the exception text.
                sReturn = ex.Message;
                return true;
            }
        }
        #endregion

        #region 删除单据
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual bool DeleteBill(Int64 lngBillKey, ref string sReturn)
        {
            DataSet ds;
            try
            {
                // Entries are deleted before their header inside one transaction. Any failure
                // rolls back both deletes, stores the message and rethrows.
                oCnK3.BeginTran();

                ds = oCnK3.RunProcReturn("select FSourceInterID from  ICStockBillEntry where finterid=" + lngBillKey, "ICStockBillEntry");

                oCnK3.RunProc("Delete From  ICStockBillEntry where FInterID=" + lngBillKey.ToString());
                oCnK3.RunProc("Delete From  icstockbill where FInterID=" + lngBillKey.ToString());

                sReturn = "删除单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }
        #endregion

        #region 删除关联关系
        /// <summary>
        /// 删除关联关系
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="lngBillKey"></param>
        public override void DeleteRelation(ref string sReturn, Int64 lngBillKey)
        {
        }
        #endregion 
       
        #region 新增PDA时生成单据
        /// <summary>
        /// 新增PDA时生成单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                DataSet ds;
                Int64 myInterID = 0;
                string sBillNo = "";

                oCnK3.BeginTran();

                // The procedure writes the next FInterID for ICStockBill into @InterID. If no row
                // comes back, myInterID stays 0.
                ds = oCnK3.RunProcReturn("declare @InterID int set @InterID=0 exec GetICMaxNumOld  'ICStockBill',@InterID output select ltrim(@InterID)", "xt_xtgnb");
                if (ds.Tables[0].Rows.Count != 0)
                {
                    myInterID = ClsPub.isLong(ds.Tables[0].Rows[0][0]);
                }

                sBillNo = Xt_BaseBillFun.get_MaxBillNo_K3(BillType, oCnK3);

                // Removes any header row already using the new FInterID so that the INSERT below
                // cannot collide with it.
                oCnK3.RunProc("Delete From ICStockBill  where FInterID=" + myInterID.ToString());


                // Entries are written before the header and keyed to myInterID. They are built
                // from source bill omodel.HInterID, warehouse HWHID and HSPID.
                oCnK3.RunProc("EXEC h_p_Kf_CheckStockInBillSub_Insert_K3 " 
                                + omodel.HInterID.ToString() + "," 
                                + myInterID.ToString() 
                                + "," 
                                + omodel.HWHID.ToString() + "," 
                                + omodel.HSPID.ToString());

                // The header gets today's date cut to yyyy-mm-dd by style 120. Status and hook
                // fields are 0 and the check date is Null; only the manager and the biller come
                // from omodel.
                oCnK3.RunProc("INSERT INTO ICStockBill(FInterID,FBillNo,FBrNo,FTranType,FCancellation,FStatus,FUpStockWhenSave,FHookStatus,Fdate,FCheckDate,FFManagerID,FBillerID,FMultiCheckDate1,FMultiCheckDate2,FMultiCheckDate3,FMultiCheckDate4,FMultiCheckDate5,FMultiCheckDate6,FBrID,FManagerID,FEmpID,FProcID,FVchInterID,FPrintCount,FInventoryType) VALUES ("
                                + myInterID.ToString() + ",'" + sBillNo + "','0',"
                                + BillType + ",0,0,0,0,convert(varchar(10),getdate(),120),Null,"
                                + omodel.HFManagerID + "," + omodel.HBillerID + ",Null,Null,Null,Null,Null,Null,0,0,0,0,0,0,36700) ");

                oCnK3.RunProc("UPDATE ICStockBill SET FUUID=NEWID() WHERE FInterID=" + myInterID.ToString());

                // The check procedure runs last, after both the header and the entries exist, and
                // still inside the transaction, so a failure here undoes the whole bill.
                oCnK3.RunProc("EXEC h_p_Kf_CheckStockInBill_Check_K3 " + myInterID.ToString()); 


                sReturn = "新增单据成功！";
                oCnK3.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCnK3.RollBack();
                throw ex;
            }
        }
        #endregion

    }
}
