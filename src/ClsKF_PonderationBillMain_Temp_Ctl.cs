/*
 * Reads and writes rows of a temporary table of scanned barcode lines, named by MvarItemKey, and
 * flags rows in a FIFO temporary table. Every statement is built by string concatenation, with
 * string values escaped through SqlText, and runs through a ClsCN connection. The insert methods
 * take their values from the shared oModel, which the caller fills first. Several of them first
 * query rows already stored for the same bill (HInterID) and overwrite fields of oModel, such as
 * HQtyMust, the source ids or the warehouse ids, before inserting. Each Add* method opens its own
 * ClsCN and transaction, commits on success and on validation returns, rolls back and rethrows on
 * an exception, and reports a message through sReturn. The Delete* methods use the inherited oCn
 * with no transaction of their own, and the IsBarCode checks only read.
 */
using System;
using System.Data;
using Pub_Class;
using SQLHelper;
namespace DAL
{
    /// <summary>
    ///ClsKF_PonderationBillMain_Temp_Ctl:操作类
    /// </summary>
    public class ClsKF_PonderationBillMain_Temp_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// Shared input and output of the insert methods. Callers set its fields before calling an
        /// Add* method, and AddNew, AddNew_FIFO, AddNew_Select and AddNew_Select_Check overwrite
        /// some of those fields from lookups, so a reused instance carries the overwritten values
        /// into the next call.
        /// </summary>
        public Model.ClsKF_PonderationBillMain_Temp oModel = new Model.ClsKF_PonderationBillMain_Temp();

        public string HOldNumber;

        public ClsKF_PonderationBillMain_Temp_Ctl()
        {
            // MvarItemKey holds the table name that most statements here splice in through
            // this.MvarItemKey, so changing it redirects those statements; IsBarCode and
            // IsBarCode_Pack name the table directly and would not follow.
            base.MvarItemKey = "KF_PonderationBillMain_Temp";
            base.MvarReportTitle = "出入库条码临时表";
            oModel = new Model.ClsKF_PonderationBillMain_Temp();
        }

        /// <summary>
        /// SQL 字符串值转义单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal, for
            // example a'b becomes a''b. A null passes through and then concatenates as nothing,
            // giving ''. Numeric values never pass through here and are spliced in with ToString.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Sets HInterID on every temp row whose HItemID matches, using its own connection and
        /// transaction; on an exception it rolls back and rethrows.
        /// </summary>
        public bool UPdateBillID(long HInterID, long HItemID)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();
                oCn.RunProc("update KF_PonderationBillMain_Temp set HInterID=" + HInterID.ToString() + " where HItemID=" + HItemID.ToString(), ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                return true;
            }
            catch (Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }

        /// <summary>
        /// 删除电子秤临时数据
        /// </summary>
        /// <param name="sHInterID"></param>
        /// <param name="sHBillType"></param>
        /// <returns></returns>
        public bool DeleteByInterID(Int64 sHInterID, string sHBillType)
        {
            try
            {
                // Runs on the inherited oCn with no transaction of its own and removes every row
                // of the bill with this bill type, whatever its barcode, material or source line.
                oCn.RunProc("Delete from " + this.MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlText(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// 删除电子秤临时数据 按条码 
        /// </summary>
        /// <param name="sHInterID"></param>
        /// <param name="sHBillType"></param>
        /// <returns></returns>
        public bool DeleteByBarCode(Int64 sHInterID, string sBarCode, string sHBillType)
        {
            try
            {
                // Narrower than DeleteByInterID: only rows of the bill that carry this exact
                // barcode and bill type are removed.
                oCn.RunProc("Delete from " + this.MvarItemKey + " where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlText(sHBillType) + "' and HBarCode='" + SqlText(sBarCode) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// 请删除电子秤临时数据  根据内码
        /// </summary>
        public bool DeleteByInterIDAndSource(Int64 sHInterID, Int64 sMaterID, Int64 sSInterID, Int64 sSEntryID, string sHBillType)
        {
            try
            {
                // The HQty<>0 filter keeps the zero-quantity rows for this material and source
                // line. AddNew reads HQty=0 rows for HQtyMust and the source fields, so removing
                // the filter would also remove what later scans copy from.
                oCn.RunProc("Delete from " + this.MvarItemKey + " where HInterID=" + sHInterID.ToString()
                    + " and HMaterID= " + sMaterID.ToString()
                    + " and HBillType='" + SqlText(sHBillType)
                    + "' and HSourceInterID=" + sSInterID.ToString()
                    + " and HSourceEntryID=" + sSEntryID.ToString()
                    + " and HQty<>0 ", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// 请删除电子秤临时数据
        /// </summary>
        public bool DeleteByInterID(Int64 sHInterID, Int64 sHEntryID, string sHBillType)
        {
            try
            {
                // Despite the parameter names, the first two arguments are compared with
                // HSourceInterID and HSourceEntryID, so this removes rows of any bill that points
                // at that source line with this bill type.
                oCn.RunProc("Delete from " + this.MvarItemKey + " where HSourceInterID=" + sHInterID.ToString() + " and HSourceEntryID=" + sHEntryID.ToString() + " and HBillType='" + SqlText(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// 请删除先进先出临时数据
        /// </summary>
        public bool DeleteFIFOByInterID(Int64 sHInterID, string sHBillType)
        {
            try
            {
                // Nothing is deleted: matching rows of Kf_ICInventory_FIFO_Tmp only get
                // HlineStatus set to 1.
                oCn.RunProc("update Kf_ICInventory_FIFO_Tmp set HlineStatus =1 where HInterID=" + sHInterID.ToString() + " and HBillType='" + SqlText(sHBillType) + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }



        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool AddNew(ref string sReturn)
        {
            // Uses a new connection rather than the inherited oCn, so the match check, the lookup
            // and the insert share one transaction.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                DataSet ds1 = new DataSet();
                Int64 hs = 0;
                Int64 he = 0;
                // Snapshot of the source line the caller put in oModel, taken before the later
                // lookup can overwrite those fields; the match check below compares against it.
                Int64 hsourceih = this.oModel.HSourceInterID;
                Int64 hsourceeh = this.oModel.HSourceEntryID;
                bool xianggui = false;//相桂判断

                oCn.BeginTran();

                // The match check runs only for these four bill type codes and only when
                // HRedBlueFlag is false; any other scan goes straight to the lookup and insert.
                if (this.oModel.HBillType == "2" || this.oModel.HBillType == "10" || this.oModel.HBillType == "5" || this.oModel.HBillType == "1")//判断相桂数据
                {
                    if (this.oModel.HRedBlueFlag == false)
                    {
                        // Collects each distinct source line already tied to the bill through rows
                        // with HQty=0, whatever their bill type or material; if there are none the
                        // check is skipped.
                        ds1 = oCn.RunProcReturn("select distinct HSourceInterID,HSourceEntryID from " + this.MvarItemKey + " where HInterID=" + this.oModel.HInterID.ToString() + " and HQty=0 ", "KF_PonderationBillMain_Temp");
                        if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j <= ds1.Tables[0].Rows.Count - 1; j++)//判断相桂
                            {
                                hs = ClsPub.isLong(ds1.Tables[0].Rows[j]["HSourceInterID"]);
                                he = ClsPub.isLong(ds1.Tables[0].Rows[j]["HSourceEntryID"]);
                                // A bill already tied to a source line refuses a scan whose source
                                // ids are both zero. Validation exits commit rather than roll back
                                // because nothing has been written in this transaction yet.
                                if (hs + he != 0 && hsourceih + hsourceeh == 0)
                                {
                                    oCn.Commit();
                                    oCn.CnClose();
                                    oCn.CnDispose();
                                    sReturn = "有源单单据，不允许扫描无源单条码！";
                                    return false;
                                }
                                // The match compares both ids. Only a match with a nonzero
                                // source ends the loop.
                                if (hs + he != 0 && (hsourceih != hs || hsourceeh != he))
                                {
                                    xianggui = false;
                                }
                                else if (hs + he != 0 && hsourceih == hs && hsourceeh == he)
                                {
                                    xianggui = true;
                                    break;
                                }
                            }
                            // Example: stored rows (100,1) and (100,2) with a scan for (100,2) set
                            // xianggui false on the first row, then true and break on the second,
                            // so the insert proceeds; a scan for (100,3) leaves it false and is
                            // refused. Rows whose ids sum to zero never set it true, so a bill
                            // holding only such rows also refuses here.
                            if (xianggui == false)
                            {
                                oCn.Commit();
                                oCn.CnClose();
                                oCn.CnDispose();
                                sReturn = "扫描条码源单，与所选源单不匹配！";
                                return false;
                            }
                        }
                    }
                }


                // Takes defaults from the first HQty=0 row for the same bill, bill type and
                // material. Its HQtyMust and source fields replace what the caller set. There is
                // no ORDER BY, so when several such rows exist the database decides which comes
                // first.
                ds = oCn.RunProcReturn("select HQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from " + this.MvarItemKey + " where HInterID=" + this.oModel.HInterID.ToString() + " and HBillType='" + SqlText(this.oModel.HBillType) + "'  and HMaterID=" + this.oModel.HMaterID.ToString() + " and HQty=0 ", "KF_PonderationBillMain_Temp");

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    this.oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQtyMust"]);
                    this.oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                    this.oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                    this.oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                    this.oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                }
                else
                {
                    // With no such row HQtyMust becomes 0 while the caller's source fields stay as
                    // given.
                    this.oModel.HQtyMust = 0;
                }


                // Unlike the other full inserts, this one writes the VDA columns as '', '' and 0
                // and ignores oModel's VDA fields. The flag goes in as 1 or 0, and HMakeDate comes
                // from the database clock through getdate().
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty " +
                    " ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate " +
                    " ,HVDAPack,HVDAMaterNum,HVDAQty " +
                    " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)" +
                    " Values(" + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "'," + this.oModel.HMaterID.ToString() + "," + this.oModel.HProcID.ToString() + "," +
                    this.oModel.HWhID.ToString() + "," + this.oModel.HSCWHID.ToString() + "," + this.oModel.HStockPlaceID.ToString() + "," + this.oModel.HOutStockPlaceID.ToString() + "," + this.oModel.HGroupID.ToString() + "," +
                    this.oModel.HQty.ToString() + "," + this.oModel.HQtyMust.ToString() + ","
                    + this.oModel.HPieceQty.ToString() + ",'" + SqlText(this.oModel.HBatchNo) + "','" + SqlText(this.oModel.HBarCode) + "','" + SqlText(this.oModel.HAddr) + "','" + SqlText(this.oModel.HMaker) + "',getdate()," +
                    "'','',0," +
                    this.oModel.HSourceInterID.ToString() + "," + this.oModel.HSourceEntryID.ToString() + ",'" + SqlText(this.oModel.HSourceBillType) + "','" + SqlText(this.oModel.HSourceBillNo) + "'," + this.oModel.HRelationInterID.ToString() + "," + this.oModel.HRelationEntryID.ToString() + ",'" + SqlText(this.oModel.HRelationBillNo) + "'," + Convert.ToString(this.oModel.HRedBlueFlag == true ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                // sReturn gets the message before the rollback and rethrow, so a caller that
                // catches the exception can still read it.
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }
        /// <summary>
        /// 增加一条数据先进先出
        /// </summary>
        public bool AddNew_FIFO(ref string sReturn)
        {
            // Follows the same connection and transaction pattern as AddNew, but it validates
            // against Kf_ICInventory_FIFO_Tmp instead of this table's HQty=0 rows.
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();
                oCn.BeginTran();
                double qtyT = 0;
                // Only these two bill type codes must match a FIFO list row. Any other type is
                // inserted from oModel unchanged, with no lookup.
                if (this.oModel.HBillType == "24")//如果是销售出库
                {
                    // The FIFO row is matched on bill, bill type, batch number and barcode, and
                    // only the first returned row is used.
                    ds = oCn.RunProcReturn("select HWHID,HSPID,HQty,HSumQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from Kf_ICInventory_FIFO_Tmp where HInterID=" + this.oModel.HInterID.ToString() + " and HBillType='" + SqlText(this.oModel.HBillType) + "'  and HBatchNo='" + SqlText(this.oModel.HBatchNo) + "' and HBarCode='" + SqlText(this.oModel.HBarCode) + "'", "Kf_ICInventory_FIFO_Tmp");
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        qtyT = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                        // The scanned quantity is capped at the FIFO row's HQty: scanning 12
                        // against a row holding 10 stores 10, while scanning 8 keeps 8.
                        if (this.oModel.HQty > qtyT)
                        {
                            this.oModel.HQty = qtyT;
                        }
                        // For this type, the FIFO warehouse and location fill HWhID and
                        // HStockPlaceID, and HSumQtyMust becomes HQtyMust.
                        this.oModel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                        this.oModel.HStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);
                        this.oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumQtyMust"]);
                        this.oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                        this.oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                        this.oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                        this.oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    }
                    else
                    {
                        // No FIFO row means the barcode is not on the list, so the scan is refused
                        // before anything is inserted.
                        oCn.Commit();
                        oCn.CnClose();
                        oCn.CnDispose();
                        sReturn = "请根据先进先出清单扫码！";
                        return false;
                    }
                }
                else if (this.oModel.HBillType == "41")// 如果是委外出库
                {
                    ds = oCn.RunProcReturn("select HWHID,HSPID,HQty,HSumQtyMust,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo  from Kf_ICInventory_FIFO_Tmp where HInterID=" + this.oModel.HInterID.ToString() + " and HBillType='" + SqlText(this.oModel.HBillType) + "'  and HBatchNo='" + SqlText(this.oModel.HBatchNo) + "' and HBarCode='" + SqlText(this.oModel.HBarCode) + "'", "Kf_ICInventory_FIFO_Tmp");
                    if (ds != null && ds.Tables[0].Rows.Count > 0)
                    {
                        qtyT = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                        if (this.oModel.HQty > qtyT)
                        {
                            this.oModel.HQty = qtyT;
                        }
                        // Here the same FIFO columns go to HSCWHID and HOutStockPlaceID instead,
                        // and HWhID and HStockPlaceID keep the caller's values.
                        this.oModel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                        this.oModel.HOutStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSPID"]);
                        this.oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HSumQtyMust"]);
                        this.oModel.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceInterID"]);
                        this.oModel.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSourceEntryID"]);
                        this.oModel.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillType"]);
                        this.oModel.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    }
                    else
                    {
                        oCn.Commit();
                        oCn.CnClose();
                        oCn.CnDispose();
                        sReturn = "请根据先进先出清单扫码！";
                        return false;
                    }
                }



                // Unlike AddNew, this insert writes oModel's own VDA values.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty " +
                    " ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate " +
                    " ,HVDAPack,HVDAMaterNum,HVDAQty " +
                    " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)" +
                    " Values(" + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "'," + this.oModel.HMaterID.ToString() + "," + this.oModel.HProcID.ToString() + "," +
                    this.oModel.HWhID.ToString() + "," + this.oModel.HSCWHID.ToString() + "," + this.oModel.HStockPlaceID.ToString() + "," + this.oModel.HOutStockPlaceID.ToString() + "," + this.oModel.HGroupID.ToString() + "," +
                    this.oModel.HQty.ToString() + "," + this.oModel.HQtyMust.ToString() + ","
                    + this.oModel.HPieceQty.ToString() + ",'" + SqlText(this.oModel.HBatchNo) + "','" + SqlText(this.oModel.HBarCode) + "','" + SqlText(this.oModel.HAddr) + "','" + SqlText(this.oModel.HMaker) + "',getdate()," +
                    "'" + SqlText(this.oModel.HVDAPack) + "','" + SqlText(this.oModel.HVDAMaterNum) + "'," + this.oModel.HVDAQty.ToString() + "," +
                    this.oModel.HSourceInterID.ToString() + "," + this.oModel.HSourceEntryID.ToString() + ",'" + SqlText(this.oModel.HSourceBillType) + "','" + SqlText(this.oModel.HSourceBillNo) + "'," + this.oModel.HRelationInterID.ToString() + "," + this.oModel.HRelationEntryID.ToString() + ",'" + SqlText(this.oModel.HRelationBillNo) + "'," + Convert.ToString(this.oModel.HRedBlueFlag == true ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }




        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool AddNew_More(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                // All lookup and insert work for this scan is left to the stored procedure. Its
                // result is not read, so the method reports success unless the call throws.
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Sell " + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "','" + SqlText(this.oModel.HBarCode) + "'," +
                            this.oModel.HWhID.ToString() + "," + this.oModel.HStockPlaceID.ToString() + "," + this.oModel.HSCWHID.ToString() + "," + this.oModel.HOutStockPlaceID.ToString() + ",'" + SqlText(this.oModel.HMaker) + "'," + Convert.ToString(this.oModel.HRedBlueFlag == true ? 1 : 0), ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条源单号
        /// </summary>
        public bool AddNew_Source(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                // The VDA columns are left out of the column list, so the database supplies their
                // values.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty " +
                    " ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate " +
                    " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)" +
                    " Values(" + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "'," + this.oModel.HMaterID.ToString() + "," + this.oModel.HProcID.ToString() + "," +
                    this.oModel.HWhID.ToString() + "," + this.oModel.HSCWHID.ToString() + "," + this.oModel.HStockPlaceID.ToString() + "," + this.oModel.HOutStockPlaceID.ToString() + "," + this.oModel.HGroupID.ToString() + "," +
                    this.oModel.HQty.ToString() + "," + this.oModel.HQtyMust.ToString() + ","
                    + this.oModel.HPieceQty.ToString() + ",'" + SqlText(this.oModel.HBatchNo) + "','" + SqlText(this.oModel.HBarCode) + "','" + SqlText(this.oModel.HAddr) + "','" + SqlText(this.oModel.HMaker) + "',getdate()," +
                    this.oModel.HSourceInterID.ToString() + "," + this.oModel.HSourceEntryID.ToString() + ",'" + SqlText(this.oModel.HSourceBillType) + "','" + SqlText(this.oModel.HSourceBillNo) + "'," + this.oModel.HRelationInterID.ToString() + "," + this.oModel.HRelationEntryID.ToString() + ",'" + SqlText(this.oModel.HRelationBillNo) + "'," + Convert.ToString(this.oModel.HRedBlueFlag == true ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条源单号
        /// </summary>
        public bool AddNew_Source(Int64 sNewInterID, string sNewBillType, string sSourceBillNo, string sSourceBillType, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();

                oCn.BeginTran();
                // The first cell of the procedure's result decides the outcome. A value of 1
                // returns false with the message asking for a fuller bill number, 9 returns true,
                // and any other value returns false with a generic message.
                ds = oCn.RunProcReturn("exec h_p_K3_SourceBill_Check_Add " + sNewInterID.ToString() + ",'" + SqlText(sNewBillType) + "','" + SqlText(sSourceBillNo) + "','" + SqlText(sSourceBillType) + "','" + SqlText(sRedBlueflag) + "'", "h_p_K3_SourceBill_Check_Add");

                // A null or empty result counts as a failure, not a success.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    // Every return path commits, so any rows the procedure wrote are kept even
                    // when false is returned.
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }
                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "else未知错误！";
                return false;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }



        /// <summary>
        /// 增加一条源单号 先进先出
        /// </summary>
        public bool AddNew_Source_FIFO(Int64 sNewInterID, string sNewBillType, string sSourceBillNo, string sSourceBillType, Int64 sHWHID, string sRedBlueflag, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();

                oCn.BeginTran();
                // Uses the same outcome codes and commit-on-every-path handling as AddNew_Source,
                // but calls the FIFO procedure and also passes sHWHID.
                ds = oCn.RunProcReturn("exec h_p_K3_SourceBill_Check_FIFO_Add " + sNewInterID.ToString() + ",'" + SqlText(sNewBillType) + "','" + SqlText(sSourceBillNo) + "','" + SqlText(sSourceBillType) + "'," + sHWHID.ToString(), "h_p_K3_SourceBill_Check_FIFO_Add");

                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "null未知错误！";
                    return false;
                }
                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 1)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "输入源单信息不准确，请输入较完整的单据号！";
                    return false;
                }

                if (ClsPub.isLong(ds.Tables[0].Rows[0][0]) == 9)
                {
                    oCn.Commit();
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "保存成功！";
                    return true;
                }

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "else未知错误！";
                return false;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }















        /// <summary>
        /// 增加一条 具体到盘点使用
        /// </summary>
        public bool AddNew_Check(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                // Passes the material and HQty to the procedure but no warehouse or source ids;
                // the procedure's result is not read.
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Check " + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "'," +
                            this.oModel.HMaterID.ToString() + "," + this.oModel.HQty.ToString() + ",'" + SqlText(this.oModel.HBarCode) + "','" + SqlText(this.oModel.HMaker) + "'", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条数据 普通 有源单
        /// </summary>
        public bool AddNew_Select_Check(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();

                oCn.BeginTran();

                // Finds the bill's row for the same material and source line, with no bill type or
                // HQty filter. From its first row it copies HQtyMust and all four warehouse and
                // location ids; with no match, oModel keeps the caller's values.
                ds = oCn.RunProcReturn("select HQtyMust,HWhID,HStockPlaceID,HSCWHID,HOutStockPlaceID   from " + this.MvarItemKey + " where HInterID=" + this.oModel.HInterID.ToString() + " and HMaterID=" + this.oModel.HMaterID.ToString() + " and HSourceInterID=" + this.oModel.HSourceInterID + " and HSourceEntryID=" + this.oModel.HSourceEntryID, "KF_PonderationBillMain_Temp");

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    this.oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQtyMust"]);
                    this.oModel.HWhID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWhID"]);
                    this.oModel.HStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HStockPlaceID"]);
                    this.oModel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                    this.oModel.HOutStockPlaceID = ClsPub.isLong(ds.Tables[0].Rows[0]["HOutStockPlaceID"]);
                }

                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty " +
                    " ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate " +
                    " ,HVDAPack,HVDAMaterNum,HVDAQty " +
                    " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)" +
                    " Values(" + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "'," + this.oModel.HMaterID.ToString() + "," + this.oModel.HProcID.ToString() + "," +
                    this.oModel.HWhID.ToString() + "," + this.oModel.HSCWHID.ToString() + "," + this.oModel.HStockPlaceID.ToString() + "," + this.oModel.HOutStockPlaceID.ToString() + "," + this.oModel.HGroupID.ToString() + "," +
                    this.oModel.HQty.ToString() + "," + this.oModel.HQtyMust.ToString() + ","
                    + this.oModel.HPieceQty.ToString() + ",'" + SqlText(this.oModel.HBatchNo) + "','" + SqlText(this.oModel.HBarCode) + "','" + SqlText(this.oModel.HAddr) + "','" + SqlText(this.oModel.HMaker) + "',getdate()," +
                    "'" + SqlText(this.oModel.HVDAPack) + "','" + SqlText(this.oModel.HVDAMaterNum) + "'," + this.oModel.HVDAQty.ToString() + "," +
                    this.oModel.HSourceInterID.ToString() + "," + this.oModel.HSourceEntryID.ToString() + ",'" + SqlText(this.oModel.HSourceBillType) + "','" + SqlText(this.oModel.HSourceBillNo) + "'," + this.oModel.HRelationInterID.ToString() + "," + this.oModel.HRelationEntryID.ToString() + ",'" + SqlText(this.oModel.HRelationBillNo) + "'," + Convert.ToString(this.oModel.HRedBlueFlag == true ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条数据 普通 有源单
        /// </summary>
        public bool AddNew_Select(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                DataSet ds = new DataSet();

                oCn.BeginTran();

                // Uses the same lookup as AddNew_Select_Check, but only HQtyMust is copied, so the
                // warehouse and location ids stay as the caller set them.
                ds = oCn.RunProcReturn("select HQtyMust from " + this.MvarItemKey + " where HInterID=" + this.oModel.HInterID.ToString() + " and HMaterID=" + this.oModel.HMaterID.ToString() + " and HSourceInterID=" + this.oModel.HSourceInterID + " and HSourceEntryID=" + this.oModel.HSourceEntryID, "KF_PonderationBillMain_Temp");

                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    this.oModel.HQtyMust = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQtyMust"]);
                }

                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HInterID,HBillType,HMaterID,HProcID,HWhID,HSCWHID,HStockPlaceID,HOutStockPlaceID,HGroupID,HQty,HQtyMust,HPieceQty " +
                    " ,HBatchNo,HBarCode,HAddr,HMaker,HMakeDate " +
                    " ,HVDAPack,HVDAMaterNum,HVDAQty " +
                    " ,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationInterID,HRelationEntryID,HRelationBillNo,HRedBlueFlag)" +
                    " Values(" + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "'," + this.oModel.HMaterID.ToString() + "," + this.oModel.HProcID.ToString() + "," +
                    this.oModel.HWhID.ToString() + "," + this.oModel.HSCWHID.ToString() + "," + this.oModel.HStockPlaceID.ToString() + "," + this.oModel.HOutStockPlaceID.ToString() + "," + this.oModel.HGroupID.ToString() + "," +
                    this.oModel.HQty.ToString() + "," + this.oModel.HQtyMust.ToString() + ","
                    + this.oModel.HPieceQty.ToString() + ",'" + SqlText(this.oModel.HBatchNo) + "','" + SqlText(this.oModel.HBarCode) + "','" + SqlText(this.oModel.HAddr) + "','" + SqlText(this.oModel.HMaker) + "',getdate()," +
                    "'" + SqlText(this.oModel.HVDAPack) + "','" + SqlText(this.oModel.HVDAMaterNum) + "'," + this.oModel.HVDAQty.ToString() + "," +
                    this.oModel.HSourceInterID.ToString() + "," + this.oModel.HSourceEntryID.ToString() + ",'" + SqlText(this.oModel.HSourceBillType) + "','" + SqlText(this.oModel.HSourceBillNo) + "'," + this.oModel.HRelationInterID.ToString() + "," + this.oModel.HRelationEntryID.ToString() + ",'" + SqlText(this.oModel.HRelationBillNo) + "'," + Convert.ToString(this.oModel.HRedBlueFlag == true ? 1 : 0) + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条数据 普通 有源单
        /// </summary>
        public bool AddNew_More_Select(ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                // Unlike AddNew_More, this passes the chosen source line instead of warehouse ids
                // and the flag; the procedure's result is not read.
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_Select " + this.oModel.HInterID.ToString() + ",'" + SqlText(this.oModel.HBillType) + "','" + SqlText(this.oModel.HBarCode) +
                            "','" + SqlText(this.oModel.HMaker) + "'," + this.oModel.HSourceInterID + "," + this.oModel.HSourceEntryID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条数据 根据长规框数量分拆条码
        /// </summary>
        public bool AddNew_More_ChangGui(Int64 HInterID, Int64 HMaterID, string sBillType, double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                // Only the bill, bill type, material and quantity reach the procedure, and the
                // numbers are spliced in with their default text form.
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_ChangGui " + HInterID + ",'" + SqlText(sBillType) + "'," + HMaterID + "," + sQty, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 增加一条数据 按批执行拆分
        /// </summary>
        public bool AddNew_More_ChangGui(Int64 HInterID, Int64 HMaterID, Int64 HWhID, Int64 HSPID, Int64 HSCWhID, Int64 HSCSPID, string HBatchNo, Int64 HSourceInterID, Int64 HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                oCn.BeginTran();

                // This overload passes a full position in this order: bill, bill type, material,
                // both warehouse and location pairs, batch number, source line, barcode and
                // finally sQty.
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Add_BatchNo " + HInterID + ",'" + SqlText(sBillType) + "'," + HMaterID + "," + HWhID + "," + HSPID + "," + HSCWhID + "," + HSCSPID + ",'" + SqlText(HBatchNo) + "'," + HSourceInterID + "," + HSourceEntryID + ",'" + SqlText(sBarCode) + "'," + sQty, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "保存成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 减少一条数据 按批执行拆分
        /// </summary>
        public bool AddNew_Clear_ChangGui(Int64 HInterID, Int64 HMaterID, Int64 HWhID, Int64 HSPID, Int64 HSCWhID, Int64 HSCSPID, string HBatchNo, Int64 HSourceInterID, Int64 HSourceEntryID, string sBarCode, string sBillType, double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {

                oCn.BeginTran();

                // Takes the same arguments in the same order as the batch overload of
                // AddNew_More_ChangGui but calls the Clear procedure, and its success message
                // differs.
                oCn.RunProc("exec h_p_KF_PonderationBillMain_Temp_Clear_BatchNo " + HInterID + ",'" + SqlText(sBillType) + "'," + HMaterID + "," + HWhID + "," + HSPID + "," + HSCWhID + "," + HSCSPID + ",'" + SqlText(HBatchNo) + "'," + HSourceInterID + "," + HSourceEntryID + ",'" + SqlText(sBarCode) + "'," + sQty, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "减少成功！";
                return true;
            }
            catch (System.Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack();
                throw E;
            }
        }

        /// <summary>
        /// 修改
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                oCn.BeginTran();

                oCn.CnClose();
                oCn.CnDispose();

                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }

        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }


        /// <summary>
        /// 判断条码是否已被扫描 
        /// </summary>
        public bool IsBarCode(string sBarCode, string sBillType, bool sRedBlueFlag, ref double sQty, ref string sReturn)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                // sQty is both input and output: its value is sent to the procedure and replaced
                // from the returned HQty. For example, HQty 3.5 sets sQty to 3.5 and returns true,
                // HQty 0 sets it to 0 and returns false, and no row leaves it unchanged and
                // returns true.
                DataSet ds = oCn.RunProcReturn("exec h_p_K3_IsBarCode '" + SqlText(sBarCode) + "'," + sQty.ToString(), "h_p_K3_IsBarCode", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "正常！";
                    return true;
                }

                // A returned HQty of zero or less means the barcode is reported as taken by
                // another bill, so the scan is refused.
                if (ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]) <= 0)
                {
                    sQty = 0;
                    oCn.CnClose();
                    oCn.CnDispose();
                    sReturn = "此条码已被其他单据扫描！";
                    return false;
                }

                sQty = ClsPub.isDoule(ds.Tables[0].Rows[0]["HQty"]);
                oCn.CnClose();
                oCn.CnDispose();
                sReturn = "已获取未扫描数量！";
                return true;
            }
            catch (System.Exception E)
            {
                // No transaction is opened here, so on error the message is copied, the
                // connection closed and the exception rethrown with nothing to roll back.
                sReturn = E.Message;
                oCn.CnClose();
                oCn.CnDispose();
                throw E;
            }
        }


        /// <summary>
        /// 判断条码是否已被扫描 指定单
        /// </summary>
        public bool IsBarCode(string sBarCode, Int64 HInterID, Int64 HErpClsID, string sBillType)
        {
            // Opens no transaction, and the connection is closed on every path, including the
            // exception path.
            ClsCN oCn = new ClsCN();
            try
            {
                // Returns true when the barcode is not yet on this bill for this bill type, and
                // false when at least one such row exists.
                DataSet ds = oCn.RunProcReturn("Select 1 from KF_PonderationBillMain_Temp Where HInterID=" + HInterID.ToString() + " and HBarCode='" + SqlText(sBarCode) + "' and HBillType='" + SqlText(sBillType) + "'", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception E)
            {
                oCn.CnClose();
                oCn.CnDispose();
                throw E;
            }
        }


        /// <summary>
        /// 判断外包装条码是否已被扫描 指定单
        /// </summary>
        public bool IsBarCode_Pack(string sBarCode_Pack, Int64 HInterID, string sBillType)
        {
            ClsCN oCn = new ClsCN();
            try
            {
                // Works like the bill-level IsBarCode but checks the HBarCode_Pack column instead
                // of HBarCode.
                DataSet ds = oCn.RunProcReturn("Select 1 from KF_PonderationBillMain_Temp Where HInterID=" + HInterID.ToString() + " and HBarCode_Pack='" + SqlText(sBarCode_Pack) + "' and HBillType='" + SqlText(sBillType) + "'", "KF_PonderationBillMain_Temp", ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return true;
                }
                else
                {
                    oCn.CnClose();
                    oCn.CnDispose();
                    return false;
                }
            }
            catch (System.Exception E)
            {
                oCn.CnClose();
                oCn.CnDispose();
                throw E;
            }
        }
    }
}
