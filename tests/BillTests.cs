/*
 * Checks the ShowBill readers of several bill classes and some list and helper methods against the
 * per-test database. Each test inserts rows through Db.Run, calls one method and compares omodel,
 * DetailColl, sReturn or the returned DataSet. The market-intelligence tests also fix how ShowBill
 * treats nulls, padding, a repeated call and a failing query.
 */
using System;
using Xunit;

namespace DAL.Tests
{
    public class BillTests : Db
    {
        /// <summary>
        /// Shared ref target for the status text. xUnit builds a new instance for each test, so it
        /// starts empty every time.
        /// </summary>
        private string sReturn = "";

        [Fact]
        public void MarketInfoShowBillReadsHeaderAndLines()
        {
            // The bill number is padded, and HRemark and HDeptID are left null. The asserts
            // therefore show that text is trimmed and that nulls become an empty string and zero.
            // The line with HInterID 6 belongs to another bill and must be left out.
            Run("insert into Crm_MarketInfoBillMain (HInterID, HYear, HBillNo, HDate, HBillStatus, HCloseType, HInfoName, HEmpID, HMakeDate) values (5, 2026, ' SC01 ', '2026-12-01', 2, 1, '降价', 7, '2026-12-01 08:00:00');"
                + " insert into Crm_MarketInfoBillSub (HInterID, HEntryID, HRelationQty, HSourceBillNo, HEntryCloseDate) values (5, 1, 2.5, 'XS1', '2026-12-02'), (5, 2, 3, null, null), (6, 1, 9, 'other', null)");
            ClsCrm_MarketInfoBill oBill = new ClsCrm_MarketInfoBill();
            Assert.True(oBill.ShowBill(5, ref sReturn));
            Assert.Equal("显示单据成功！", sReturn);
            Assert.Equal("SC01", oBill.omodel.HBillNo);
            Assert.Equal(new DateTime(2026, 12, 1), oBill.omodel.HDate);
            Assert.Equal(2026, oBill.omodel.HYear);
            Assert.Equal(2, oBill.omodel.HBillStatus);
            Assert.True(oBill.omodel.HCloseType);
            Assert.Equal("降价", oBill.omodel.HInfoName);
            Assert.Equal(7, oBill.omodel.HEmpID);
            Assert.Equal("2026-12-01 08:00:00", oBill.omodel.HMakeDate);
            Assert.Equal("", oBill.omodel.HRemark);
            Assert.Equal(0, oBill.omodel.HDeptID);
            Assert.Equal(2, oBill.DetailColl.Count);
            Assert.Equal(2.5, oBill.DetailColl[0].HRelationQty);
            Assert.Equal(new DateTime(2026, 12, 2), oBill.DetailColl[0].HEntryCloseDate);
            Assert.Equal("", oBill.DetailColl[1].HSourceBillNo);
            Assert.Equal(DateTime.MinValue, oBill.DetailColl[1].HEntryCloseDate);
        }

        [Fact]
        public void ShowBillOfMissingBillGivesFalse()
        {
            // 404 is just an id with no header row. The call gives false and the not-found text
            // without throwing.
            Assert.False(new ClsCrm_MarketInfoBill().ShowBill(404, ref sReturn));
            Assert.Equal("单据未找到！", sReturn);
        }

        [Fact]
        public void SecondShowBillDropsTheFirstBillsLines()
        {
            Run("insert into Crm_MarketInfoBillMain (HInterID) values (1), (2); insert into Crm_MarketInfoBillSub (HInterID, HEntryID) values (1, 1), (1, 2), (2, 7)");
            ClsCrm_MarketInfoBill oBill = new ClsCrm_MarketInfoBill();
            // The first call loads two lines. The second call must clear them before adding bill
            // 2's single line, or DetailColl would hold three.
            oBill.ShowBill(1, ref sReturn);
            Assert.True(oBill.ShowBill(2, ref sReturn));
            Assert.Equal(7, Assert.Single(oBill.DetailColl).HEntryID);
        }

        [Fact]
        public void ShowBillCopiesAFailureIntoSReturnAndRethrows()
        {
            // With the header present but the line table gone, the call fails inside the database.
            // The error text, which names the table, must reach sReturn before the exception
            // propagates.
            Run("drop table Crm_MarketInfoBillSub; insert into Crm_MarketInfoBillMain (HInterID) values (1)");
            Assert.ThrowsAny<Exception>(() => new ClsCrm_MarketInfoBill().ShowBill(1, ref sReturn));
            Assert.Contains("Crm_MarketInfoBillSub", sReturn);
        }

        [Fact]
        public void FieldToChangeShowBillFindsTheHeaderByHItemID()
        {
            // The header is keyed by HItemID while the line links by HInterID 3. The padded remark
            // shows that line text is trimmed too.
            Run("insert into OA_FieldToChangeMain (HItemID, HStopflag, HTableName, HFieldName) values (3, 0, 'Gy_Material', 'HName'); insert into OA_FieldToChangeSub (HInterID, HEntryID, HRemark) values (3, 1, ' a ')");
            ClsOA_FieldToChange oBill = new ClsOA_FieldToChange();
            Assert.True(oBill.ShowBill(3, ref sReturn));
            Assert.Equal("Gy_Material", oBill.omodel.HTableName);
            Assert.False(oBill.omodel.HStopflag);
            Assert.Equal("a", Assert.Single(oBill.DetailColl).HRemark);
        }

        [Fact]
        public void EquipRepairCheckShowBill()
        {
            Run("insert into Sb_EquipRepairCheckBillMain (HInterID, HBillNo, HEquipID, HCheckBeginDate, HCheckResult) values (8, 'WX8', 12, '2026-11-30', '合格');"
                + " insert into Sb_EquipRepairCheckBillSub (HInterID, HEntryID, HRepairCheckID, HRepairCheckContent, HManagerID) values (8, 1, 4, '外观', 9)");
            ClsSb_EquipRepairCheckBill oBill = new ClsSb_EquipRepairCheckBill();
            Assert.True(oBill.ShowBill(8, ref sReturn));
            Assert.Equal(12, oBill.omodel.HEquipID);
            Assert.Equal(new DateTime(2026, 11, 30), oBill.omodel.HCheckBeginDate);
            Assert.Equal("合格", oBill.omodel.HCheckResult);
            Assert.Equal("外观", Assert.Single(oBill.DetailColl).HRepairCheckContent);
            Assert.Equal(9, oBill.DetailColl[0].HManagerID);
        }

        [Fact]
        public void ICMOSortCloseShowBillReadsTheHeaderOnly()
        {
            // Only a header is inserted, so afterwards DetailColl must be an empty collection, not
            // null.
            Run("insert into Sc_ICMOSortCloseBillMain (HInterID, HBillNo, HDate, HDeptID, HChecker) values (4, 'JA4', '2026-12-03', 6, 'wang')");
            ClsSc_ICMOSortCloseBill oBill = new ClsSc_ICMOSortCloseBill();
            Assert.True(oBill.ShowBill(4, ref sReturn));
            Assert.Equal("JA4", oBill.omodel.HBillNo);
            Assert.Equal(6, oBill.omodel.HDeptID);
            Assert.Equal("wang", oBill.omodel.HChecker);
            Assert.Empty(oBill.DetailColl);
        }

        [Fact]
        public void PackUnionShowBill()
        {
            Run("insert into Sc_PackUnionBillMain (HInterID, HDate, HBillNo, HBarCode_Pack, HICMOInterID) values (2, '2026-12-04', 'BZ2', 'BOX1', 30);"
                + " insert into Sc_PackUnionBillSub (HInterID, HEntryID, HQty, HScanDate, HBarCode, HCloseType) values (2, 1, 5, '2026-12-04 10:00:00', 'C1', 0)");
            ClsSc_PackUnionBill oBill = new ClsSc_PackUnionBill();
            Assert.True(oBill.ShowBill(2, ref sReturn));
            Assert.Equal("BOX1", oBill.omodel.HBarCode_Pack);
            Assert.Equal(30, oBill.omodel.HICMOInterID);
            Assert.Equal(new DateTime(2026, 12, 4, 10, 0, 0), Assert.Single(oBill.DetailColl).HScanDate);
            Assert.Equal("C1", oBill.DetailColl[0].HBarCode);
        }

        [Fact]
        public void PackUnionLinesAndBarCodeCheck()
        {
            ClsSc_PackUnionBill oBill = new ClsSc_PackUnionBill();
            // With no lines yet, the call gives null rather than an empty DataSet. Its second
            // argument is appended as an extra condition, as the HBarCode filter below shows.
            Assert.Null(oBill.GetInfoByID_View(2, ""));
            Run("insert into Sc_PackUnionBillSub (HInterID, HEntryID, HBarCode) values (2, 1, 'C1'), (2, 2, 'C2')");
            Assert.Equal(1, oBill.GetInfoByID_View(2, " and HBarCode='C2'").Tables[0].Rows.Count);
            // C1 sits on bill 2, entry 1. IsBarCode is false for that exact bill and entry, and
            // true for an unknown code or for the same code asked about entry 2.
            Assert.False(oBill.IsBarCode("C1", 2, 1));
            Assert.True(oBill.IsBarCode("C3", 2, 1));
            Assert.True(oBill.IsBarCode("C1", 2, 2));
        }

        [Fact]
        public void EnvelopRecShowBillThroughK3()
        {
            // The envelope uses its own field holders but keeps the same ShowBill contract: true
            // with both parts filled, and false for id 10, which has no row.
            Run("insert into EDI_NORDEVIK_EnvelopRec (HInterID, HFileName, HMakeDate) values (9, 'a.csv', '2026-12-05'); insert into EDI_NORDEVIK_EnvelopRecEntry (HInterID, HEntryID, HPARTNO, HPOLINE, HQTY, HRelationInterID) values (9, 1, 'P-1', 3, 12.5, 77)");
            ClsEDI_NORDEVIK_EnvelopRec oBill = new ClsEDI_NORDEVIK_EnvelopRec();
            Assert.True(oBill.ShowBill(9, ref sReturn));
            Assert.Equal("a.csv", oBill.omodel.HFileName);
            Assert.Equal("2026-12-05", oBill.omodel.HMakeDate);
            Assert.Equal(3, Assert.Single(oBill.DetailColl).HPOLINE);
            Assert.Equal(12.5, oBill.DetailColl[0].HQTY);
            Assert.Equal(77, oBill.DetailColl[0].HRelationInterID);
            Assert.False(oBill.ShowBill(10, ref sReturn));
        }

        [Fact]
        public void EnvelopRecModifyBillWritesNothingAndSucceeds()
        {
            // Runs on an empty database with an id that has no row, and still reports success.
            Assert.True(new ClsEDI_NORDEVIK_EnvelopRec().ModifyBill(9, ref sReturn));
            Assert.Equal("修改单据成功！", sReturn);
        }

        [Fact]
        public void DateIsNullQuotesOrGivesNull()
        {
            ClsEDI_NORDEVIK_EnvelopRec oBill = new ClsEDI_NORDEVIK_EnvelopRec();
            // Blank or whitespace-only text gives the bare SQL word null. Anything else is wrapped
            // in single quotes with each inner quote doubled, so O'N becomes 'O''N'.
            Assert.Equal("null", oBill.DateIsNull(" "));
            Assert.Equal("'2-1'", oBill.DateIsNull("2-1"));
            Assert.Equal("'O''N'", oBill.DateIsNull("O'N"));
        }

        [Fact]
        public void ClueListTakesTheCallersCondition()
        {
            // The caller's condition is appended as given, so HMainID>1 drops bill 1. Rows come
            // newest bill first, and within bill 2 by line id. Bill 3 has no line yet still gives
            // one row.
            Run("insert into Crm_ClueBillMain (HInterID, HBillNo) values (1, 'XS1'), (2, 'XS2'), (3, 'XS3'); insert into Crm_ClueBillSub (HInterID, HEntryID) values (1, 1), (2, 2), (2, 1)");
            System.Data.DataRowCollection oRows = new Cls_S_Crm_ClueBill().GetList(" and HMainID>1").Tables[0].Rows;
            Assert.Equal(new object[] { "XS3", "XS2", "XS2" }, new object[] { oRows[0]["单据号"], oRows[1]["单据号"], oRows[2]["单据号"] });
            Assert.Equal(1L, oRows[1]["hsubid"]);
        }

        [Fact]
        public void POOrderBackListGivesTheTenNewest()
        {
            // Bills 1 to 12 get the numbers TH11 to TH22. Bill 99 has FROB 1 and must not appear,
            // even though it is the newest.
            for (int i = 1; i <= 12; i++)
            {
                Run("insert into ICStockBill (FInterID, FBillNo, FTranType, FROB) values (" + i + ", 'TH" + (i + 10) + "', 1, -1); insert into ICStockBillEntry (FInterID, FEntryID) values (" + i + ", 1)");
            }
            Run("insert into ICStockBill (FInterID, FBillNo, FTranType, FROB) values (99, 'TH99', 1, 1); insert into ICStockBillEntry (FInterID, FEntryID) values (99, 1)");
            System.Data.DataRowCollection oRows = new Cls_S_K3_POOrderBackBill_Lite().GetList("").Tables[0].Rows;
            // Only ten rows come back, newest first: FInterID 12 gives TH22 at the top and
            // FInterID 3 gives TH13 at the bottom, so bills 1 and 2 are cut off.
            Assert.Equal(10, oRows.Count);
            Assert.Equal("TH22", oRows[0]["单据号"]);
            Assert.Equal("TH13", oRows[9]["单据号"]);
        }
    }
}
