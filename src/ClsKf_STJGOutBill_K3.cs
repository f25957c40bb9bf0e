/*
 * Creates 受托加工领料单 bills (BillType "137") from barcode data passed in from WMS, leaving the actual
 * work to stored procedures run on oCn. The first AddBill_WMS_PDA builds a bill from
 * omodel.HInterID and omodel.HBillNo. The overload inserts one source row, given by its interior
 * and entry IDs, and then updates that source's status. Each method runs in its own transaction,
 * which rolls back, stores the message in sReturn and rethrows when an error occurs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
using DBUtility;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 物流账务受托加工部分功能
    /// </summary>
    public class ClsKf_STJGOutBill_K3 : ClsXt_BaseBill
    {
        /// <summary>
        /// Supplies HInterID and HBillNo to the first AddBill_WMS_PDA; set them before calling it.
        /// </summary>
        public ClsKf_STJGOutBillMain_K3 omodel = new ClsKf_STJGOutBillMain_K3();
        public List<ClsKf_STJGOutBillSub_K3> DetailColl = new List<ClsKf_STJGOutBillSub_K3>();
        public ClsCNK3 oCnK3 = new ClsCNK3();

        public ClsCN oCn = new ClsCN();
        public ClsKf_STJGOutBill_K3()
        {
            MvarItemKeySub = "ICSTJGBillEntry";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "ICSTJGBill";
            MvarReportTitle = "受托加工领料单";
            BillType = "137";
        }
        ~ClsKf_STJGOutBill_K3()
        {
            DetailColl = null;
        }


        #region 从WMS传入条码新增单据
        /// <summary>
        /// 从WMS传入条码新增单据
        /// </summary>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_Insert " 
                    + omodel.HInterID.ToString() + ",'" 
                    + BillType + "','"
                    + (omodel.HBillNo ?? "").Replace("'", "''") + "'");
                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion        

        #region 关联P库插入
        /// <summary>
        /// 关联P库插入
        /// </summary>
        /// <param name="sReturn"></param>
        /// <param name="sHSourceInterID"></param>
        /// <param name="sHSourceEntryID"></param>
        /// <returns></returns>
        public bool AddBill_WMS_PDA(Int64 sHSourceInterID, Int64 sHSourceEntryID, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // BillType is quoted here as a string argument, matching the call in the first
                // overload.
                oCn.RunProc("EXEC h_p_Kf_ICStockBillSub_WMS_RowInsert " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString()
                                                                        + ",'" + BillType + "'");

                // The status update runs after the row insert in the same transaction, so if the
                // update fails the inserted row is rolled back as well.
                oCn.RunProc("EXEC h_p_K3_STJGOut_Status_UPDate " + sHSourceInterID.ToString() + "," + sHSourceEntryID.ToString()
                                                                        + ",'" + BillType + "'");

                sReturn = "新增成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion
    }
}
