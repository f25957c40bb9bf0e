/*
 * Tests ClsGy_BarCodeEdit_Ctl against the per-test database from Db. Each test fills DetailColl
 * through Add, which saves with AddNew, and then checks the stored rows with plain SQL. The tests
 * cover saved values, all-or-nothing saving, listing, showing, deleting and the barcode-bill
 * lookup.
 */
using System;
using Model;
using Pub_Class;
using Xunit;

namespace DAL.Tests
{
    public class BarCodeEditTests : Db
    {
        private ClsGy_BarCodeEdit_Ctl oCtl = new ClsGy_BarCodeEdit_Ctl();

        private void Add(params string[] sBarCodes)
        {
            // Clearing first means each call saves only the barcodes passed in, numbered 1, 2 and
            // so on by position.
            oCtl.DetailColl.Clear();
            foreach (string sBarCode in sBarCodes)
            {
                oCtl.DetailColl.Add(new ClsGy_BarCodeEdit_Model { HInterID = 1, HEntryID = oCtl.DetailColl.Count + 1, HBillType = "137", HMaterID = 100, HQty = 2.5, HBarCode = sBarCode, HBatchNo = "B1", HSourceInterID = 12 });
            }
            oCtl.AddNew();
        }

        [Fact]
        public void AddNewSavesEveryRow()
        {
            ClsPub.CurUserName = "zhang";
            Add("C1", "C'2");
            // A length(HMakeDate) of 19 matches a yyyy-MM-dd HH:mm:ss text. The barcode C'2 checks
            // that an apostrophe is saved as given.
            System.Data.DataRowCollection oRows = Rows("select HBarCode, HMaker, HQty, HEntryID, HSourceInterID, length(HMakeDate) from Kf_ICStockBillSub_WMS order by HItemID");
            Assert.Equal(new object[] { "C1", "zhang", 2.5, 1L, 12L, 19L, "C'2", 2L }, new[] { oRows[0][0], oRows[0][1], oRows[0][2], oRows[0][3], oRows[0][4], oRows[0][5], oRows[1][0], oRows[1][3] });
        }

        [Fact]
        public void AFailingRowSavesNone()
        {
            Run("create trigger NoBad before insert on Kf_ICStockBillSub_WMS when new.HBarCode = 'BAD' begin select raise(abort, 'bad barcode'); end");
            Assert.ThrowsAny<Exception>(() => Add("C1", "BAD"));
            Assert.Contains("bad barcode", ClsPub.sExeReturnInfo);
            Assert.Empty(Rows("select * from Kf_ICStockBillSub_WMS"));
            // A later save that succeeds shows the failed one left no open transaction behind.
            Add("C1");
            Assert.Single(Rows("select * from Kf_ICStockBillSub_WMS"));
        }

        [Fact]
        public void RowsAreListedShownAndDeleted()
        {
            // Both the list and Show must report nothing before any save.
            Assert.Null(oCtl.SetGridViewByBillNo("137"));
            Assert.False(oCtl.Show(100));
            Add("C1", "C2");
            Assert.Equal(2, oCtl.SetGridViewByBillNo("137").Tables[0].Rows.Count);
            Assert.True(oCtl.Show(100));
            Assert.Equal(new object[] { 100L, 2.5, "C1", "B1", 12L }, new object[] { oCtl.omodel.HMaterID, oCtl.omodel.HQty, oCtl.omodel.HBarCode, oCtl.omodel.HBatchNo, oCtl.omodel.HSourceInterID });
            Assert.True(oCtl.DeleteByID(1));
            Assert.Equal("C2", Rows("select HBarCode from Kf_ICStockBillSub_WMS")[0][0]);
        }

        [Fact]
        public void HavParentCarCodeLooksUpTheBarCodeBill()
        {
            Run("insert into Gy_BarCodeBill (HBarCode, HMaterID) values ('P1', 100)");
            Assert.True(oCtl.HavParentCarCode("P1"));
            // An apostrophe in the barcode has to give false, not a SQL error.
            Assert.False(oCtl.HavParentCarCode("P'2"));
        }
    }
}
