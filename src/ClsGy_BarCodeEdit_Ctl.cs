/*
 * Writes, reads and deletes barcode records in Kf_ICStockBillSub_WMS and checks related barcode
 * sources through its own connection, building each statement by string concatenation. AddNew
 * inserts every model in DetailColl inside one transaction, so a failure on any row rolls back the
 * rows before it. Show copies part of one matching row into omodel, and SetGridViewByBillNo
 * returns a whole DataSet for display. HavParentCarCode checks a single barcode and DeleteByID
 * removes a single record. Text values pass through SqlText before they are placed inside quotes.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
namespace DAL
{
    public class ClsGy_BarCodeEdit_Ctl
    {
        /// <summary>
        /// Each instance creates its own connection object; BeginTran, RunProc, Commit and RollBack
        /// in AddNew all go through it.
        /// </summary>
        SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
        public ClsGy_BarCodeEdit_Model omodel = new ClsGy_BarCodeEdit_Model();
        public List<ClsGy_BarCodeEdit_Model> DetailColl = new List<ClsGy_BarCodeEdit_Model>();

        /// <summary>
        /// Doubles each single quote so a value stays inside its SQL string literal, and turns null
        /// into an empty string, so a missing text field is stored as ''.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // An empty DetailColl still opens and commits the transaction and returns true
                // with nothing inserted.
                foreach (ClsGy_BarCodeEdit_Model osubModel in DetailColl)
                {
                    // HInterID is quoted while the other IDs and HQty are concatenated bare;
                    // HMaker comes from the current user name and HMakeDate from the database
                    // server's getdate().
                    oCn.RunProc("INSERT INTO [Kf_ICStockBillSub_WMS] ([HInterID],[HEntryID],[HBillType],[HMaterID],[HProcID] ,[HWhID],[HSCWhID],[HStockPlaceID],[HOutStockPlaceID],[HGroupID] ,[HQty],[HBarCode],[HAddr],[HBatchNo],[HMaker],[HMakeDate] ,[HSourceInterID],[HSourceEntryID],[HSourceBillType],[HSourceItemID],[HBarCodeType])  Values ('" +
                        osubModel.HInterID + "'," +
                        osubModel.HEntryID.ToString() + ",'" +
                        SqlText(osubModel.HBillType) + "'," +
                        osubModel.HMaterID.ToString() + "," +
                        osubModel.HProcID + "," +
                        osubModel.HWhID.ToString() + "," +
                        osubModel.HSCWhID.ToString() + "," +
                        osubModel.HStockPlaceID.ToString() + "," +
                        osubModel.HOutStockPlaceID.ToString() + "," +
                        osubModel.HGroupID.ToString() + "," +
                        osubModel.HQty.ToString() + ",'" +
                        SqlText(osubModel.HBarCode) + "','" +
                        SqlText(osubModel.HAddr) + "','" +
                        SqlText(osubModel.HBatchNo) + "','" +
                        SqlText(ClsPub.CurUserName) + "',getdate()," +
                        osubModel.HSourceInterID.ToString() + "," +
                        osubModel.HSourceEntryID.ToString() + ",'" +
                        SqlText(osubModel.HSourceBillType) + "'," +
                        osubModel.HSourceItemID.ToString() + ",'" +
                        SqlText(osubModel.HBarCodeType) +"')",
                        ref ClsPub.sExeReturnInfo);
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back every row this call inserted before rethrowing.
                oCn.RollBack();
                throw ex;
            }
        }
        public bool DeleteByID(long sItemID)
        {
            try
            {
                // Runs outside any transaction and writes the ID as a quoted literal; it returns
                // true whether or not a row matched.
                oCn.RunProc("Delete from Kf_ICStockBillSub_WMS where HItemID='" + sItemID + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public DataSet SetGridViewByBillNo(string sBillNo)
        {
            try
            {
                // The argument is matched against the view's HBillType column. Both an empty
                // result and any exception return null, so callers must check for null before
                // using the DataSet.
                DataSet dSetSub = oCn.RunProcReturn("Select * from h_v_Kf_StockBarCodeList Where HBillType='" + SqlText(sBillNo) + "'", "h_v_Kf_StockBarCodeList", ref ClsPub.sExeReturnInfo);
                if (dSetSub.Tables[0].Rows.Count == 0) return null;
                return dSetSub; 
                
            }
            catch (Exception)
            {
               return null;
            }
        }
        public bool HavParentCarCode(string sCode)
        {
            try
            {
                // True when at least one Gy_BarCodeBill row has this barcode; unlike
                // SetGridViewByBillNo, errors are rethrown instead of being turned into a result.
                DataSet dSetSub = oCn.RunProcReturn("Select * from Gy_BarCodeBill Where hbarcode='" + SqlText(sCode) + "'", "Gy_BarCodeBill", ref ClsPub.sExeReturnInfo);
                if (dSetSub.Tables[0].Rows.Count == 0) return false;
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool Show(long sMater)
        {
            try
            {
                // With no ORDER BY, row 0 is whichever matching row the database returns first.
                // Only seven fields are copied, and the rest of omodel keep their earlier values;
                // a miss returns false with omodel unchanged.
                DataSet dSetSub = oCn.RunProcReturn("Select * from Kf_ICStockBillSub_WMS Where HMaterID='" + sMater + "'", "Kf_ICStockBillSub_WMS", ref ClsPub.sExeReturnInfo);
                if (dSetSub.Tables[0].Rows.Count == 0) return false;
                omodel.HMaterID = ClsPub.isLong(dSetSub.Tables[0].Rows[0]["HMaterID"]);
                omodel.HQty = ClsPub.isDoule(dSetSub.Tables[0].Rows[0]["HQty"]);
                omodel.HBarCode = ClsPub.isStrNull(dSetSub.Tables[0].Rows[0]["HBarCode"]);
                omodel.HBatchNo = ClsPub.isStrNull(dSetSub.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HSourceInterID = ClsPub.isLong(dSetSub.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(dSetSub.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillType = ClsPub.isStrNull(dSetSub.Tables[0].Rows[0]["HSourceBillType"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
    
}
