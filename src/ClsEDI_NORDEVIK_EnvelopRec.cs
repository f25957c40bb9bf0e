/*
 * Loads a CSV-import envelope record and its entry lines by internal ID into a header model and a
 * list of entry models for the shared bill base class. Both tables are read through the oCnK3
 * connection. The constructor gives the base class the main and entry table keys. ShowBill reads
 * the header first and returns a not-found message if it is missing; only then does it rebuild
 * DetailColl from the entry table. DateIsNull turns a text value into a SQL literal, giving the
 * bare keyword null for blank input.
 */
using System;
using System.Collections.Generic;
using Model;
using System.Data;
using Pub_Class;
namespace DAL
{
    public class ClsEDI_NORDEVIK_EnvelopRec : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header model overwritten field by field on each successful ShowBill; only the envelope
        /// fields plus HMaker and HMakeDate are loaded into it.
        /// </summary>
        public Model.ClsEDI_NORDEVIK_EnvelopRec omodel = new Model.ClsEDI_NORDEVIK_EnvelopRec();
        /// <summary>
        /// Entry lines of the current record, rebuilt by each ShowBill call that finds a header.
        /// </summary>
        public List<Model.ClsEDI_NORDEVIK_EnvelopRecEntry> DetailColl = new List<Model.ClsEDI_NORDEVIK_EnvelopRecEntry>();
        /// <summary>
        /// Bill type and subtype are both 1204, and entries live in EDI_NORDEVIK_EnvelopRecEntry.
        /// </summary>
        public ClsEDI_NORDEVIK_EnvelopRec()
        {
            this.MvarItemKeySub = "EDI_NORDEVIK_EnvelopRecEntry";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "EDI_NORDEVIK_EnvelopRec";
            this.MvarReportTitle = "CSV导入";
            this.BillType = "1204";
            this.HBillSubType = "1204";
        }
        ~ClsEDI_NORDEVIK_EnvelopRec()
        {
            DetailColl = null;
        }

        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                sReturn = "修改单据成功！";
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

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header and entry queries both go through oCnK3, a different connection field
                // from the oCn that ModifyBill uses; the long key keeps the filter numeric, and
                // only row 0 is read.
                DataSet dSet = oCnK3.RunProcReturn("Select * from EDI_NORDEVIK_EnvelopRec Where HInterID=" + lngBillKey.ToString(), "EDI_NORDEVIK_EnvelopRec");
                if (dSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //主
                omodel.HInterID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HRelationInterID =ClsPub.isLong( dSet.Tables[0].Rows[0]["HRelationInterID"]);
                omodel.HFileName =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HFileName"]);
                omodel.HFilePath =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HFilePath"]);
                omodel.HMessageTypeCode =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HMessageTypeCode"]);
                omodel.HMessageType =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HMessageType"]);
                omodel.HSender =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HSender"]);
                omodel.HReceiver =ClsPub.isStrNull( dSet.Tables[0].Rows[0]["HReceiver"]);

                omodel.HMaker = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HMaker"]);
                // HMakeDate is kept as text through isStrNull rather than converted to a date.
                omodel.HMakeDate = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HMakeDate"]);

                //BillSub

                DataSet dSetSub = oCnK3.RunProcReturn("Select * from EDI_NORDEVIK_EnvelopRecEntry Where HInterID=" + lngBillKey.ToString(), "EDI_NORDEVIK_EnvelopRecEntry");
                // Cleared before filling because DetailColl lives on between calls; if the entry
                // query returns no rows, the list ends empty while omodel still holds the header.
                DetailColl.Clear();
                for (int i = 0; i < dSetSub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsEDI_NORDEVIK_EnvelopRecEntry osubModel = new Model.ClsEDI_NORDEVIK_EnvelopRecEntry();
                    osubModel.HInterID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HInterID"]);
                    osubModel.HEntryID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HEntryID"]);
                    osubModel.HSUPPLIERNO = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HSUPPLIERNO"]);
                    osubModel.HNAME = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HNAME"]);
                    osubModel.HPARTNO = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HPARTNO"]);
                    osubModel.HDESCRIPTION = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HDESCRIPTION"]);
                    osubModel.HPONO = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HPONO"]);
                    // HPOLINE is read as an int and the quantity columns as doubles; the period
                    // and date columns, including HDATEFROM, HDATETO, HLASTDELDATE and
                    // HCREATIONDATE, stay as text.
                    osubModel.HPOLINE = ClsPub.isInt( dSetSub.Tables[0].Rows[i]["HPOLINE"]);
                    osubModel.HRELEASENO = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HRELEASENO"]);
                    osubModel.HPERIOD =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HPERIOD"]);
                    osubModel.HDATEFROM = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HDATEFROM"]);
                    osubModel.HDATETO = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HDATETO"]);
                    osubModel.HQTY = ClsPub.isDoule( dSetSub.Tables[0].Rows[i]["HQTY"]);
                    osubModel.HCUMRELEASE = ClsPub.isDoule( dSetSub.Tables[0].Rows[i]["HCUMRELEASE"]);
                    osubModel.HCUMRECEIPT = ClsPub.isDoule( dSetSub.Tables[0].Rows[i]["HCUMRECEIPT"]);
                    osubModel.HLASTDELDATE = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HLASTDELDATE"]);
                    osubModel.HLASTDELQTY = ClsPub.isDoule( dSetSub.Tables[0].Rows[i]["HLASTDELQTY"]);
                    osubModel.HLASTDELNOTE =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HLASTDELNOTE"]);
                    osubModel.HCREATIONDATE = ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HCREATIONDATE"]);
                    osubModel.HPLANNER =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HPLANNER"]);
                    osubModel.HBBA_CUSTOMER =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HBBA_CUSTOMER"]);
                    osubModel.HBBAPLANT =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HBBAPLANT"]);
                    osubModel.HSLOC =ClsPub.isStrNull( dSetSub.Tables[0].Rows[i]["HSLOC"]);
                    osubModel.HRelationInterID =ClsPub.isInt( dSetSub.Tables[0].Rows[i]["HRelationInterID"]);
                   
                    DetailColl.Add(osubModel);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn receives the exception message before the rethrow; an exception during
                // the entry loop leaves DetailColl holding only the rows read so far.
                sReturn = ex.Message;
                throw ex;
            }
        }

        /// <summary>
        /// Builds a SQL literal from a text value. Blank or whitespace-only input gives the
        /// unquoted keyword null. Any other value is wrapped in single quotes with each embedded
        /// quote doubled, so O'Hara becomes 'O''Hara'. The trim is used only for the test, so " a "
        /// comes back as ' a '. s must not be null, because Trim is called on it first.
        /// </summary>
        public string DateIsNull(string s)
        {
            if (s.Trim() == "")
            { return "null"; }
            else
            {
                return "'" + s.Replace("'", "''") + "'";
            }
        }
    }
}
