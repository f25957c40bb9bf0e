/*
 * Checks ClsKF_PonderationBillMain_Temp_Ctl, which buffers scanned barcodes per slip (HInterID) in
 * KF_PonderationBillMain_Temp and keeps a FIFO pick list in Kf_ICInventory_FIFO_Tmp. Loading a
 * source bill adds one placeholder row per bill line with HQty 0 and the planned quantity in
 * HQtyMust. Scans go in through oModel and one of the AddNew variants, and the tests tell scans
 * from placeholders by a nonzero HQty. One controller and one sReturn are shared across calls, so
 * each call overwrites the previous message.
 */
using System.Data;
using Model;
using Xunit;

namespace DAL.Tests
{
    public class ScanBufferTests : Db
    {
        /// <summary>
        /// Each test gets a fresh controller, and its oModel is replaced before each add.
        /// </summary>
        private ClsKF_PonderationBillMain_Temp_Ctl oCtl = new ClsKF_PonderationBillMain_Temp_Ctl();
        /// <summary>
        /// This field receives the message of the most recent call that takes it by ref.
        /// </summary>
        private string sReturn = "";

        /// <summary>
        /// Source bill XOUT1 (12) of type 21: line 34 of material 100 (10 planned, warehouses 3 and 4,
        /// places 30 and 40), line 35 of 200 (5).
        /// </summary>
        public ScanBufferTests()
        {
            Run("insert into ICStockBill (FInterID, FBillNo, FTranType) values (12, 'XOUT1', 21); insert into ICStockBillEntry (FInterID, FEntryID, FItemID, FQty, FBatchNo, FDCStockID, FDCSPID, FSCStockID, FSCSPID) values (12, 34, 100, 10, 'B1', 3, 30, 4, 40), (12, 35, 200, 5, 'B2', 0, 0, 0, 0);"
                + " insert into Gy_BarCodeBill (HBarCode, HMaterID, HQty, HBatchNo, HWhID, HSPID) values ('C1', 100, 4, 'B1', 3, 30), ('C2', 100, 6, 'B0', 3, 31), ('C3', 100, 2, 'B2', 8, 80), ('C4', 200, 5, 'B9', 3, 32)");
        }

        private static DataRowCollection Temp(string sWhere)
        {
            // Rows come back in HItemID order, which the tests index as the order of insertion.
            return Rows("select * from KF_PonderationBillMain_Temp where " + sWhere + " order by HItemID");
        }

        private bool Scan(string sBillType, long lSourceInterID, long lSourceEntryID, bool bRed = false)
        {
            // This is a 4-unit scan of C1 for material 100 on slip 1, and the source IDs decide
            // whether it matches a loaded line.
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 1, HBillType = sBillType, HMaterID = 100, HQty = 4, HBarCode = "C1", HSourceInterID = lSourceInterID, HSourceEntryID = lSourceEntryID, HRedBlueFlag = bRed };
            return oCtl.AddNew(ref sReturn);
        }

        [Fact]
        public void LoadingASourceBillAddsAPlaceholderPerLine()
        {
            // The source type "21" must equal the bill's FTranType; the call at the end of this
            // test passes "24" and fails.
            Assert.True(oCtl.AddNew_Source(1, "1", "XOUT1", "21", "0", ref sReturn));
            Assert.Equal("保存成功！", sReturn);
            DataRowCollection oRows = Temp("HInterID=1");
            Assert.Equal(2, oRows.Count);
            Assert.Equal(new object[] { 100L, 0.0, 10.0, 12L, 34L, "XOUT1", "1" }, new[] { oRows[0]["HMaterID"], oRows[0]["HQty"], oRows[0]["HQtyMust"], oRows[0]["HSourceInterID"], oRows[0]["HSourceEntryID"], oRows[0]["HSourceBillNo"], oRows[0]["HBillType"] });
            Assert.False(oCtl.AddNew_Source(1, "1", "XOUT9", "21", "0", ref sReturn));
            Assert.Equal("输入源单信息不准确，请输入较完整的单据号！", sReturn);
            Assert.False(oCtl.AddNew_Source(1, "1", "XOUT1", "24", "0", ref sReturn));
        }

        [Fact]
        public void LoadingASourceBillForFifoFillsThePickListOldestBatchFirst()
        {
            // Slip 1 gets one placeholder per line, and the pick list is filled as well.
            Assert.True(oCtl.AddNew_Source_FIFO(1, "24", "XOUT1", "21", 3, "0", ref sReturn));
            Assert.Equal("保存成功！", sReturn);
            Assert.Equal(2, Temp("HInterID=1 and HQty=0").Count);
            // Ordering by rowid gives the order in which the pick list was written: C2, then C1,
            // then C4.
            DataRowCollection oPick = Rows("select HBarCode, HSumQtyMust from Kf_ICInventory_FIFO_Tmp where HInterID=1 order by rowid");
            Assert.Equal(new object[] { "C2", "C1", "C4" }, new[] { oPick[0][0], oPick[1][0], oPick[2][0] });
            Assert.Equal(5.0, oPick[2][1]);
            Assert.False(oCtl.AddNew_Source_FIFO(1, "24", "XOUT9", "21", 3, "0", ref sReturn));
            Assert.Equal("输入源单信息不准确，请输入较完整的单据号！", sReturn);
        }

        [Fact]
        public void AddNewSourceAddsTheModelsRow()
        {
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 5, HBillType = "2", HMaterID = 100, HQtyMust = 8, HSourceInterID = 12, HSourceEntryID = 34, HSourceBillNo = "XOUT1" };
            // This overload inserts the model itself as a placeholder, and HQty comes out 0
            // although the model gives only HQtyMust 8.
            Assert.True(oCtl.AddNew_Source(ref sReturn));
            DataRow oRow = Temp("HInterID=5")[0];
            Assert.Equal(new object[] { 0.0, 8.0, 34L, "XOUT1" }, new[] { oRow["HQty"], oRow["HQtyMust"], oRow["HSourceEntryID"], oRow["HSourceBillNo"] });
        }

        [Theory]
        [InlineData("1")]
        [InlineData("2")]
        [InlineData("5")]
        [InlineData("10")]
        public void ScansOfSourceBillTypesMustMatchASourceLine(string sBillType)
        {
            // Each of these bill types loads line placeholders, and scans of these types are then
            // checked against those lines.
            oCtl.AddNew_Source(1, sBillType, "XOUT1", "21", "0", ref sReturn);
            // A scan with no source IDs is refused while the slip has source lines.
            Assert.False(Scan(sBillType, 0, 0));
            Assert.Equal("有源单单据，不允许扫描无源单条码！", sReturn);
            // Source 123/4 matches no loaded line, so the scan is refused.
            Assert.False(Scan(sBillType, 123, 4));
            Assert.Equal("扫描条码源单，与所选源单不匹配！", sReturn);
            // The refused scans added no rows.
            Assert.Empty(Temp("HQty<>0"));
            Assert.True(Scan(sBillType, 12, 34));
            Assert.Equal("保存成功！", sReturn);
            DataRow oRow = Temp("HQty<>0")[0];
            Assert.Equal(new object[] { 4.0, 10.0, 12L, 34L, "XOUT1", "C1" }, new[] { oRow["HQty"], oRow["HQtyMust"], oRow["HSourceInterID"], oRow["HSourceEntryID"], oRow["HSourceBillNo"], oRow["HBarCode"] });
        }

        [Fact]
        public void ScansOfOtherTypesAndRedScansSkipTheSourceCheck()
        {
            oCtl.AddNew_Source(1, "1", "XOUT1", "21", "0", ref sReturn);
            // Type 24 is outside the checked types, and a red scan (bRed) of type 1 passes the
            // source check, so both are accepted with no source.
            Assert.True(Scan("24", 0, 0));
            Assert.True(Scan("1", 0, 0, true));
            // With no source line, HQtyMust stays at 0.
            Assert.Equal(0.0, Temp("HQty<>0 and HBillType='24'")[0]["HQtyMust"]);
        }

        [Fact]
        public void SelectScansTakeThePlannedQuantityOfTheirSourceLine()
        {
            oCtl.AddNew_Source(1, "2", "XOUT1", "21", "0", ref sReturn);
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 1, HBillType = "2", HMaterID = 100, HQty = 4, HWhID = 9, HStockPlaceID = 90, HSourceInterID = 12, HSourceEntryID = 34 };
            Assert.True(oCtl.AddNew_Select(ref sReturn));
            DataRow oRow = Temp("HQty<>0")[0];
            Assert.Equal(new object[] { 10.0, 9L, 90L, 0L }, new[] { oRow["HQtyMust"], oRow["HWhID"], oRow["HStockPlaceID"], oRow["HOutStockPlaceID"] });
            // With HQtyMust zeroed on the model, the 10 checked below can only come from the
            // source line.
            oCtl.oModel.HQtyMust = 0;
            Assert.True(oCtl.AddNew_Select_Check(ref sReturn));
            oRow = Temp("HQty<>0")[1];
            Assert.Equal(new object[] { 10.0, 3L, 30L, 4L, 40L }, new[] { oRow["HQtyMust"], oRow["HWhID"], oRow["HStockPlaceID"], oRow["HSCWHID"], oRow["HOutStockPlaceID"] });
            oCtl.oModel.HBarCode = "C1";
            Assert.True(oCtl.AddNew_More_Select(ref sReturn));
            oRow = Temp("HQty<>0")[2];
            Assert.Equal(new object[] { 100L, 4.0, 10.0, "B1", 34L, "XOUT1" }, new[] { oRow["HMaterID"], oRow["HQty"], oRow["HQtyMust"], oRow["HBatchNo"], oRow["HSourceEntryID"], oRow["HSourceBillNo"] });
        }

        [Fact]
        public void FifoScansFollowThePickList()
        {
            // Slips 1 and 2 each load the source bill with a different type, so each has its own
            // pick list.
            oCtl.AddNew_Source_FIFO(1, "24", "XOUT1", "21", 3, "0", ref sReturn);
            oCtl.AddNew_Source_FIFO(2, "41", "XOUT1", "21", 3, "0", ref sReturn);
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 1, HBillType = "24", HMaterID = 100, HQty = 50, HBarCode = "C1", HBatchNo = "B1" };
            // The model asks for 50, but the row holds 4, which is the quantity on barcode C1.
            Assert.True(oCtl.AddNew_FIFO(ref sReturn));
            DataRow oRow = Temp("HQty<>0")[0];
            // For type 24, C1's warehouse 3 and place 30 fill HWhID and HStockPlaceID, and HSCWHID
            // stays 0.
            Assert.Equal(new object[] { 4.0, 10.0, 3L, 30L, 0L, 34L }, new[] { oRow["HQty"], oRow["HQtyMust"], oRow["HWhID"], oRow["HStockPlaceID"], oRow["HSCWHID"], oRow["HSourceEntryID"] });
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 2, HBillType = "41", HMaterID = 100, HQty = 1, HBarCode = "C2", HBatchNo = "B0" };
            // For type 41, C2's warehouse 3 and place 31 go to HSCWHID and HOutStockPlaceID, and
            // the model's quantity 1 is kept although C2 holds 6.
            Assert.True(oCtl.AddNew_FIFO(ref sReturn));
            oRow = Temp("HQty<>0")[1];
            Assert.Equal(new object[] { 1.0, 0L, 3L, 31L }, new[] { oRow["HQty"], oRow["HWhID"], oRow["HSCWHID"], oRow["HOutStockPlaceID"] });
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 1, HBillType = "24", HBarCode = "C3", HBatchNo = "B2" };
            // C3 is not on the pick list, so the scan is refused and no row is added.
            Assert.False(oCtl.AddNew_FIFO(ref sReturn));
            Assert.Equal("请根据先进先出清单扫码！", sReturn);
            Assert.Equal(2, Temp("HQty<>0").Count);
        }

        [Fact]
        public void ProcedureScansAddTheirRows()
        {
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 1, HBillType = "24", HBarCode = "C1", HWhID = 3, HStockPlaceID = 30, HMaker = "li" };
            // AddNew_More fills material 100, quantity 4 and batch B1 from barcode C1, and keeps
            // the model's warehouse, place and maker.
            Assert.True(oCtl.AddNew_More(ref sReturn));
            DataRow oRow = Temp("HInterID=1")[0];
            Assert.Equal(new object[] { 100L, 4.0, "B1", 3L, 30L, "li" }, new[] { oRow["HMaterID"], oRow["HQty"], oRow["HBatchNo"], oRow["HWhID"], oRow["HStockPlaceID"], oRow["HMaker"] });
            oCtl.oModel = new ClsKF_PonderationBillMain_Temp { HInterID = 2, HBillType = "40", HMaterID = 200, HQty = 7, HBarCode = "C4" };
            // AddNew_Check keeps the model's quantity 7 although C4 holds 5.
            Assert.True(oCtl.AddNew_Check(ref sReturn));
            Assert.Equal(7.0, Temp("HInterID=2 and HMaterID=200")[0]["HQty"]);
            // This short overload adds 2.5 of material 100 on slip 3 without a barcode.
            Assert.True(oCtl.AddNew_More_ChangGui(3, 100, "1", 2.5, ref sReturn));
            Assert.Equal(2.5, Temp("HInterID=3 and HMaterID=100")[0]["HQty"]);
        }

        [Fact]
        public void BatchSplitIsAddedAndCleared()
        {
            Assert.True(oCtl.AddNew_More_ChangGui(4, 100, 3, 30, 0, 0, "B1", 12, 34, "C1", "1", 4, ref sReturn));
            Assert.True(oCtl.AddNew_More_ChangGui(4, 100, 3, 30, 0, 0, "B0", 12, 34, "C2", "1", 6, ref sReturn));
            DataRow oRow = Temp("HInterID=4")[0];
            Assert.Equal(new object[] { 3L, 30L, "B1", 34L, "C1", 4.0 }, new[] { oRow["HWhID"], oRow["HStockPlaceID"], oRow["HBatchNo"], oRow["HSourceEntryID"], oRow["HBarCode"], oRow["HQty"] });
            // Passing the same values as the first split removes that row and leaves only C2's.
            Assert.True(oCtl.AddNew_Clear_ChangGui(4, 100, 3, 30, 0, 0, "B1", 12, 34, "C1", "1", 4, ref sReturn));
            Assert.Equal("减少成功！", sReturn);
            Assert.Equal("C2", Temp("HInterID=4")[0]["HBarCode"]);
        }

        [Fact]
        public void IsBarCodeGivesWhatTheSlipsLeaveOfTheBarCode()
        {
            // dQty goes in as 9 and is left unchanged while no other slip holds C1.
            double dQty = 9;
            Assert.True(oCtl.IsBarCode("C1", "1", false, ref dQty, ref sReturn));
            Assert.Equal(new object[] { 9.0, "正常！" }, new object[] { dQty, sReturn });
            Run("insert into KF_PonderationBillMain_Temp (HInterID, HBarCode, HQty) values (7, 'C1', 1)");
            Assert.True(oCtl.IsBarCode("C1", "1", false, ref dQty, ref sReturn));
            // Slip 7 holds 1 of C1's 4 units, so 4 - 1 = 3 is returned.
            Assert.Equal(new object[] { 3.0, "已获取未扫描数量！" }, new object[] { dQty, sReturn });
            Run("insert into KF_PonderationBillMain_Temp (HInterID, HBarCode, HQty) values (8, 'C1', 3)");
            Assert.False(oCtl.IsBarCode("C1", "1", false, ref dQty, ref sReturn));
            // Slip 8's 3 units use up the remaining 3, so the result is 0 and the call returns
            // false.
            Assert.Equal(new object[] { 0.0, "此条码已被其他单据扫描！" }, new object[] { dQty, sReturn });
        }

        [Fact]
        public void BarCodeAndPackCheckWithinTheSlip()
        {
            Run("insert into KF_PonderationBillMain_Temp (HInterID, HBillType, HBarCode, HBarCode_Pack, HQty) values (1, '1', 'C1', 'BOX1', 4)");
            // C1 is already on slip 1 with type "1", so false; another slip or another type gives
            // true.
            Assert.False(oCtl.IsBarCode("C1", 1, 0, "1"));
            Assert.True(oCtl.IsBarCode("C1", 2, 0, "1"));
            Assert.True(oCtl.IsBarCode("C1", 1, 0, "2"));
            // The pack check works the same way: BOX1 is already on slip 1, and BOX2 is not.
            Assert.False(oCtl.IsBarCode_Pack("BOX1", 1, "1"));
            Assert.True(oCtl.IsBarCode_Pack("BOX2", 1, "1"));
        }

        [Fact]
        public void DeletesRemoveTheirRows()
        {
            oCtl.AddNew_Source(1, "1", "XOUT1", "21", "0", ref sReturn);
            Scan("1", 12, 34);
            Scan("1", 12, 34);
            // The last scan model is reused with its barcode changed, which adds a C2 scan.
            oCtl.oModel.HBarCode = "C2";
            oCtl.AddNew(ref sReturn);
            // Both C1 scans are removed, and C2 remains.
            Assert.True(oCtl.DeleteByBarCode(1, "C1", "1"));
            Assert.Equal("C2", Temp("HQty<>0")[0]["HBarCode"]);
            Assert.True(oCtl.DeleteByInterIDAndSource(1, 100, 12, 34, "1"));
            Assert.Equal(2, Temp("HInterID=1 and HQty=0").Count);
            Assert.Empty(Temp("HQty<>0"));
            Assert.True(oCtl.DeleteByInterID(12, 34, "1"));
            Assert.Equal(35L, Temp("HInterID=1")[0]["HSourceEntryID"]);
            Assert.Equal(1, Temp("HInterID=1").Count);
            oCtl.AddNew_Source(2, "1", "XOUT1", "21", "0", ref sReturn);
            // Only slip 1 is cleared, and slip 2's two placeholders remain.
            Assert.True(oCtl.DeleteByInterID(1, "1"));
            Assert.Empty(Temp("HInterID=1"));
            Assert.Equal(2, Temp("HInterID=2").Count);
        }

        [Fact]
        public void PickListRowsAreMarkedAndScansMoved()
        {
            oCtl.AddNew_Source_FIFO(1, "24", "XOUT1", "21", 3, "0", ref sReturn);
            oCtl.AddNew_Source_FIFO(2, "41", "XOUT1", "21", 3, "0", ref sReturn);
            // Slip 1's three pick rows are marked with HlineStatus 1 rather than deleted, and slip
            // 2's rows are untouched.
            Assert.True(oCtl.DeleteFIFOByInterID(1, "24"));
            Assert.Equal(3L, Rows("select count(*) from Kf_ICInventory_FIFO_Tmp where HlineStatus=1 and HInterID=1")[0][0]);
            Assert.Equal(0L, Rows("select count(*) from Kf_ICInventory_FIFO_Tmp where HlineStatus=1 and HInterID=2")[0][0]);
            long lItemID = (long)Temp("HInterID=2")[0]["HItemID"];
            // The row with this HItemID is moved to slip 9.
            Assert.True(oCtl.UPdateBillID(9, lItemID));
            Assert.Equal(9L, Temp("HItemID=" + lItemID)[0]["HInterID"]);
        }
    }
}
