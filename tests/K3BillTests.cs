/*
 * Tests the K3 stock-bill posting classes against the per-test database. The constructor seeds the
 * bill-number table and one stocktaking slip with two scans. Each test then posts or queries and
 * checks ICStockBill, ICStockBillEntry or the WMS rows with plain SQL, and AssertBill holds the
 * shared expectations for a posted slip.
 */
using System;
using System.Data;
using Model;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    public class K3BillTests : Db
    {
        private string sReturn = "";
        /// <summary>
        /// Compared with the stored FDate and FCheckDate, which must hold the posting day in this
        /// form.
        /// </summary>
        private static readonly string sToday = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// Stocktaking slip 1 counts 3 of material 100 and 2 of 200; bill numbers PY and PK follow 7 and 0.
        /// </summary>
        public K3BillTests()
        {
            // PY starts at 7, so the first in-bill is PY8. PK starts at 0, so the first out-bill
            // is PK1.
            Run("insert into ICBillNo (FBillID, FPreLetter, FCurNo) values (40, 'PY', 7), (43, 'PK', 0)");
            ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 1, HBillType = "40", HMaterID = 100, HQty = 3, HBarCode = "C1" };
            oCtl.AddNew_Check(ref sReturn);
            // The same oModel is changed and saved again, so the slip's second row differs only in
            // material and quantity.
            oCtl.oModel.HMaterID = 200;
            oCtl.oModel.HQty = 2;
            oCtl.AddNew_Check(ref sReturn);
        }

        private static ClsKf_CheckStockBillMain_K3 Slip()
        {
            // HInterID 1 selects the seeded slip. Warehouse 3 and place 30 must reach every entry,
            // and 5 and 6 go to the header's manager and biller.
            return new ClsKf_CheckStockBillMain_K3 { HInterID = 1, HWHID = 3, HSPID = 30, HFManagerID = 5, HBillerID = 6 };
        }

        private static void AssertBill(long lInterID, string sBillNo, long lTranType, string sStock)
        {
            DataRow oHead = Rows("select * from ICStockBill where FInterID=" + lInterID)[0];
            Assert.Equal(new object[] { sBillNo, lTranType, 5L, 6L, sToday, 1L, sToday }, new[] { oHead["FBillNo"], oHead["FTranType"], oHead["FFManagerID"], oHead["FBillerID"], oHead["FDate"], oHead["FStatus"], oHead["FCheckDate"] });
            // 36 characters is the length of a hyphenated GUID string.
            Assert.Equal(36, oHead["FUUID"].ToString().Length);
            // sStock names the warehouse and place columns to read, because in-bills and out-bills
            // store them in different columns.
            DataRowCollection oEntries = Rows("select FItemID, FQty, " + sStock + " from ICStockBillEntry where FInterID=" + lInterID + " order by FEntryID");
            Assert.Equal(new object[] { 100L, 3.0, 3L, 30L, 200L, 2.0, 3L, 30L }, new[] { oEntries[0][0], oEntries[0][1], oEntries[0][2], oEntries[0][3], oEntries[1][0], oEntries[1][1], oEntries[1][2], oEntries[1][3] });
        }

        [Fact]
        public void CheckStockInBillIsPostedFromTheSlip()
        {
            ClsKf_CheckStockInBill_K3 oBill = new ClsKf_CheckStockInBill_K3();
            oBill.omodel = Slip();
            // Posting twice from one slip gives FInterID 1 then 2 and PY8 then PY9, so each post
            // takes the next number.
            Assert.True(oBill.AddBill_PDA(ref sReturn));
            Assert.Equal("新增单据成功！", sReturn);
            AssertBill(1, "PY8", 40, "FDCStockID, FDCSPID");
            Assert.True(oBill.AddBill_PDA(ref sReturn));
            AssertBill(2, "PY9", 40, "FDCStockID, FDCSPID");
        }

        [Fact]
        public void CheckStockOutBillIsPostedFromTheSlip()
        {
            ClsKf_CheckStockOutBill_K3 oBill = new ClsKf_CheckStockOutBill_K3();
            oBill.omodel = Slip();
            Assert.True(oBill.AddBill_PDA(ref sReturn));
            AssertBill(1, "PK1", 43, "FSCStockID, FSCSPID");
            Assert.True(oBill.AddBill_PDA(ref sReturn));
            AssertBill(2, "PK2", 43, "FSCStockID, FSCSPID");
        }

        [Fact]
        public void AFailingPostLeavesNothingBehind()
        {
            // The trigger aborts every update of ICStockBill, which makes the posting fail inside
            // the database.
            Run("create trigger NoUuid before update on ICStockBill begin select raise(abort, 'no uuid'); end");
            ClsKf_CheckStockInBill_K3 oBill = new ClsKf_CheckStockInBill_K3();
            oBill.omodel = Slip();
            Assert.ThrowsAny<Exception>(() => oBill.AddBill_PDA(ref sReturn));
            Assert.Contains("no uuid", sReturn);
            // A total of zero rows and an unchanged counter of 7 show that the header, entries,
            // ICMaxNum row and number step are undone together.
            Assert.Equal(0L, Rows("select (select count(*) from ICStockBill) + (select count(*) from ICStockBillEntry) + (select count(*) from ICMaxNum)")[0][0]);
            Assert.Equal(7L, Rows("select FCurNo from ICBillNo where FBillID=40")[0][0]);
        }

        [Fact]
        public void IsExistBillNoLooksAtBillsOfTheSameType()
        {
            Run("insert into ICStockBill (FInterID, FBillNo, FTranType) values (1, 'PY1', 40), (2, 'PK1', 43)");
            ClsKf_CheckStockInBill_K3 oIn = new ClsKf_CheckStockInBill_K3();
            // A new bill clashes with a stored bill of the same type and number. With status value
            // 2, the bill's own id 1 is excluded while id 5 still clashes. PK1 is type 43 and
            // never clashes for the in-bill class.
            Assert.True(oIn.IsExistBillNo(ref sReturn, "PY1", ClsPub.Enum_BillStatus.AddNew, 0));
            Assert.Equal("单号重复", sReturn);
            Assert.False(oIn.IsExistBillNo(ref sReturn, "PY1", (ClsPub.Enum_BillStatus)2, 1));
            Assert.Equal("单号未重复", sReturn);
            Assert.True(oIn.IsExistBillNo(ref sReturn, "PY1", (ClsPub.Enum_BillStatus)2, 5));
            Assert.False(oIn.IsExistBillNo(ref sReturn, "PK1", ClsPub.Enum_BillStatus.AddNew, 0));
            ClsKf_CheckStockOutBill_K3 oOut = new ClsKf_CheckStockOutBill_K3();
            Assert.True(oOut.IsExistBillNo(ref sReturn, "PK1", ClsPub.Enum_BillStatus.bsAdd, 0));
            Assert.False(oOut.IsExistBillNo(ref sReturn, "PK1", (ClsPub.Enum_BillStatus)2, 2));
            Assert.False(oOut.IsExistBillNo(ref sReturn, "PY1", ClsPub.Enum_BillStatus.bsAdd, 0));
        }

        [Fact]
        public void DeleteBillRemovesHeaderAndEntries()
        {
            // Bills 2 and 3 share type 43, so deleting bill 2 must leave bill 3 and its entry
            // untouched.
            Run("insert into ICStockBill (FInterID, FTranType) values (1, 40), (2, 43), (3, 43); insert into ICStockBillEntry (FInterID, FEntryID) values (1, 1), (1, 2), (2, 1), (3, 1)");
            Assert.True(new ClsKf_CheckStockInBill_K3().DeleteBill(1, ref sReturn));
            Assert.Equal("删除单据成功！", sReturn);
            Assert.True(new ClsKf_CheckStockOutBill_K3().DeleteBill(2, ref sReturn));
            Assert.Equal(3L, Rows("select FInterID from ICStockBill")[0][0]);
            Assert.Equal(3L, Rows("select FInterID from ICStockBillEntry")[0][0]);
            Assert.Equal(1, Rows("select * from ICStockBillEntry").Count);
        }

        [Fact]
        public void IssueCopiesTheSlipsScansIntoTheWmsRows()
        {
            // On slip 2, the first row has zero quantity and no barcode, and the last row belongs
            // to slip 3. Neither row may be copied, and the apostrophe in HBillNo must be stored
            // as given.
            Run("insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HBarCode) values (2, '137', 100, 0, null), (2, '137', 100, 4, 'C1'), (2, '137', 200, 2, 'C2'), (3, '137', 100, 9, 'C3')");
            ClsKf_STJGOutBill_K3 oBill = new ClsKf_STJGOutBill_K3();
            oBill.omodel = new ClsKf_STJGOutBillMain_K3 { HInterID = 2, HBillNo = "JG'2" };
            Assert.True(oBill.AddBill_WMS_PDA(ref sReturn));
            Assert.Equal("新增成功！", sReturn);
            DataRowCollection oRows = Rows("select HBarCode, HQty, HBillType, HBillNo from Kf_ICStockBillSub_WMS order by HItemID");
            Assert.Equal(2, oRows.Count);
            Assert.Equal(new object[] { "C1", 4.0, "137", "JG'2", "C2" }, new[] { oRows[0][0], oRows[0][1], oRows[0][2], oRows[0][3], oRows[1][0] });
        }

        [Fact]
        public void IssueOfASourceLineCopiesItsScansAndSetsItsIssuedQuantity()
        {
            Run("insert into ICSTJGBillEntry (FInterID, FEntryID, FItemID, FQty) values (12, 34, 100, 10), (12, 35, 200, 5), (34, 34, 100, 10);"
                + " insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HMaterID, HQty, HBarCode, HSourceInterID, HSourceEntryID) values (2, '137', 100, 4, 'C1', 12, 34), (2, '137', 100, 3, 'C2', 12, 34), (2, '137', 200, 5, 'C4', 12, 35), (2, '137', 100, 1, 'C5', 34, 34)");
            Assert.True(new ClsKf_STJGOutBill_K3().AddBill_WMS_PDA(12, 34, ref sReturn));
            DataRowCollection oRows = Rows("select HBarCode from Kf_ICStockBillSub_WMS order by HItemID");
            Assert.Equal(new object[] { 2, "C1", "C2" }, new[] { oRows.Count, oRows[0][0], oRows[1][0] });
            oRows = Rows("select ifnull(FOutQty, 0) from ICSTJGBillEntry order by FInterID, FEntryID");
            Assert.Equal(new object[] { 7.0, 0.0, 0.0 }, new[] { oRows[0][0], oRows[1][0], oRows[2][0] });
        }
    }
}
