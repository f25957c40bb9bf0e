/*
 * Checks the material and task-order lookup views against rows that the constructor seeds, both by
 * direct lookup by ID or number and through their help dialog. The dialog tests call Answer before
 * RefreshView or RefreshViewMul, because those calls do not return while the dialog is open.
 * Answer's timer finds the visible frmHlpInfo and drives it by clicking accept or cancel, or by
 * closing it. xUnit builds a new instance for each test, so every test starts from the same seed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Pub_Control;
using Xunit;

namespace DAL.Tests
{
    public class LookupTests : Db
    {
        public LookupTests()
        {
            // Item 1 links to item 3 and item 2 links to item 1 through t_WWMaterial, and MO8 is
            // cancelled (FCancellation 1), so the lookups below can be traced against these rows.
            Run("insert into t_ICItem (FItemID, FNumber, FName, FModel, FUnitID, FDeleted) values (1, '01.001', '螺丝', 'M3', 10, 0), (2, '01.002', '螺母', 'M4', 11, 0), (3, '02.001', '垫片', '', 10, 0);"
                + " insert into t_MeasureUnit (FMeasureUnitID, FNumber, FName) values (10, 'PCS', '个'), (11, 'KG', '千克'); insert into t_WWMaterial (FItemID, FDYItemID) values (1, 3), (2, 1);"
                + " insert into ICMO (FInterID, FBillNo, FItemID, FCancellation) values (7, 'MO7', 1, 0), (8, 'MO8', 2, 1), (9, 'MO6', 3, 0)");
        }

        /// <summary>
        /// Acts on the help dialog once it is shown.
        /// </summary>
        private static void Answer(Action<frmHlpInfo> oAct)
        {
            // This is a WinForms timer, so it ticks on the UI message loop and keeps firing while
            // the dialog runs its own modal loop, which starts only after Answer has returned.
            Timer oTimer = new Timer { Interval = 50 };
            oTimer.Tick += delegate
            {
                // The Visible filter and LastOrDefault pick the most recently opened dialog that
                // is actually shown, so a hidden form left behind is skipped.
                frmHlpInfo oForm = Application.OpenForms.OfType<frmHlpInfo>().LastOrDefault(o => o.Visible);
                if (oForm != null)
                {
                    // Stopping before the action makes it one-shot, so a later tick cannot act on
                    // the same dialog again.
                    oTimer.Stop();
                    oAct(oForm);
                }
            };
            oTimer.Start();
        }

        [Fact]
        public void MaterialIsLoadedWithItsMatchingMaterial()
        {
            ClsK3_WWMaterial_View oView = new ClsK3_WWMaterial_View();
            Assert.True(oView.GetInfoByID(1));
            // HMaterID mirrors item 1 itself, while the HDYMater fields come from its t_WWMaterial
            // link to item 3; item 3's blank model comes through as an empty string.
            Assert.Equal(new object[] { 1L, "01.001", "螺丝", "M3", 1L, "01.001", 3L, "02.001", "垫片", "" }, new object[] { oView.omodel.HItemID, oView.omodel.HNumber, oView.omodel.HName, oView.omodel.HModel, oView.omodel.HMaterID, oView.omodel.HMaterNumber, oView.omodel.HDYMaterID, oView.omodel.HDYMaterNumber, oView.omodel.HDYMaterName, oView.omodel.HDYMaterModel });
            Assert.True(oView.GetInfoByNumber("01.002"));
            Assert.Equal(new object[] { 2L, 1L }, new object[] { oView.omodel.HItemID, oView.omodel.HDYMaterID });
            // A number that matches no item makes the lookup return false instead of throwing.
            Assert.False(oView.GetInfoByNumber("0'9"));
            // ID 9 exists only as an ICMO bill, not as an item.
            Assert.False(oView.GetInfoByID(9));
        }

        [Fact]
        public void MaterialDialogCopiesThePickedRow()
        {
            ClsK3_WWMaterial_View oView = new ClsK3_WWMaterial_View();
            // The filter "01." leaves items 01.001 and 01.002, so grid row 1 is item 2.
            oView.WherePart = "01.";
            Answer(o =>
            {
                Assert.Equal(2, o.grdShow.Rows.Count);
                o.grdShow.CurrentCell = o.grdShow.Rows[1].Cells[0];
                o.AcceptButton.PerformClick();
            });
            Assert.True(oView.RefreshView());
            // The unit fields come from t_MeasureUnit through item 2's FUnitID 11.
            Assert.Equal(new object[] { 2L, "01.002", "螺母", "M4", "KG", "千克", 11L }, new object[] { oView.omodel.HItemID, oView.omodel.HNumber, oView.omodel.HName, oView.omodel.HModel, oView.omodel.HUnitNumber, oView.omodel.HUnitName, oView.omodel.HUnitID });
            Answer(o => o.CancelButton.PerformClick());
            Assert.False(oView.RefreshView());
        }

        [Fact]
        public void MaterialDialogCopiesEverySelectedRow()
        {
            ClsK3_WWMaterial_View oView = new ClsK3_WWMaterial_View();
            // An empty filter lists all three items, and the expected result assumes rows 0 and 2
            // hold 01.001 and 02.001.
            oView.WherePart = "";
            Answer(o =>
            {
                // Clearing first ensures that only rows 0 and 2 are selected, whatever the grid
                // selected on load.
                o.grdShow.ClearSelection();
                o.grdShow.Rows[0].Selected = true;
                o.grdShow.Rows[2].Selected = true;
                o.AcceptButton.PerformClick();
            });
            Assert.True(oView.RefreshViewMul());
            // The output is sorted because the order in which selected rows are returned is not
            // asserted.
            Assert.Equal(new[] { "01.001:PCS:10", "02.001:PCS:10" }, oView.omodelList.Select(o => o.HNumber + ":" + o.HUnitNumber + ":" + o.HUnitID).OrderBy(s => s));
            // Closing the form without either button also counts as no choice.
            Answer(o => o.Close());
            Assert.False(oView.RefreshViewMul());
        }

        [Fact]
        public void TaskOrderIsLoadedByIDOrNumber()
        {
            ClsK3_icmo_View oView = new ClsK3_icmo_View();
            Assert.True(oView.GetInfoByID(8));
            // MO8 takes its name from item 2, and its FCancellation of 1 shows up as HStopflag
            // true.
            Assert.Equal(new object[] { "MO8", "螺母", true }, new object[] { oView.omodel.HNumber, oView.omodel.HName, oView.omodel.HStopflag });
            Assert.True(oView.GetInfoByNumber("MO7"));
            // For task orders, HItemID holds the bill's FInterID 7, not the material ID 1.
            Assert.Equal(new object[] { 7L, false }, new object[] { oView.omodel.HItemID, oView.omodel.HStopflag });
            // 9 is the FInterID of MO6, not a bill number, so the number lookup finds nothing.
            Assert.False(oView.GetInfoByNumber("MO9"));
        }

        [Fact]
        public void TaskOrderDialogLoadsTheChosenOrder()
        {
            ClsK3_icmo_View oView = new ClsK3_icmo_View();
            oView.WherePart = "MO8";
            Answer(o =>
            {
                Assert.Equal("任务单设置", o.Text);
                // The grid starts empty because the filter MO8 only matches a cancelled order, and
                // cancelled orders are not listed.
                Assert.Equal(0, o.grdShow.Rows.Count);
                // Clearing the search text makes the dialog query again, as the next assertion
                // expects.
                o.txtFindInfo.Text = "";
                // Cell 1 holds the bill number, and the cancelled MO8 is absent from the
                // unfiltered list.
                Assert.Equal(new[] { "MO6", "MO7" }, o.grdShow.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value.ToString()));
                o.grdShow.CurrentCell = o.grdShow.Rows[1].Cells[0];
                o.AcceptButton.PerformClick();
            });
            Assert.True(oView.RefreshView());
            Assert.Equal(new object[] { 7L, "MO7" }, new object[] { oView.omodel.HItemID, oView.omodel.HNumber });
            Answer(o => o.CancelButton.PerformClick());
            Assert.False(oView.RefreshView());
        }
    }
}
