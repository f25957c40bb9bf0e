/*
 * Loads every row of a table or view once when the form loads. It then filters that in-memory copy
 * on each keystroke, so typing never goes back to the database. Callers must set sTitle, sBill and
 * sWhere before showing the form, because OnLoad reads them. After the form closes, callers read
 * OKTag and grdShow.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;

namespace Pub_Control
{
    /// <summary>
    /// Help dialog: lists the rows of the view named by sBill, chosen and ordered by sWhere, that
    /// contain the text of txtFindInfo in any cell, refreshed as the text changes. OK (button,
    /// Enter, double-click) sets OKTag to ForOK and closes; Cancel or closing leaves ForCancel.
    /// </summary>
    public class frmHlpInfo : Form
    {
        public string sTitle = "";
        public string sBill = "";
        public string sWhere = "";
        public string sOtherItem = "";
        public TextBox txtFindInfo = new TextBox();
        public DataGridView grdShow = new DataGridView();
        public ClsPub.Enum_OKTag OKTag = ClsPub.Enum_OKTag.ForCancel;
        private DataTable HList;

        public frmHlpInfo()
        {
            Button cmdOK = new Button();
            Button cmdCancel = new Button();
            cmdOK.Text = "确定";
            cmdCancel.Text = "取消";
            cmdOK.Click += cmdOK_Click;
            cmdCancel.Click += delegate { Close(); };
            FlowLayoutPanel pnlButton = new FlowLayoutPanel();
            pnlButton.Dock = DockStyle.Bottom;
            pnlButton.Height = 32;
            pnlButton.Controls.Add(cmdOK);
            pnlButton.Controls.Add(cmdCancel);
            txtFindInfo.Dock = DockStyle.Top;
            txtFindInfo.TextChanged += delegate { Display(); };
            grdShow.Dock = DockStyle.Fill;
            grdShow.ReadOnly = true;
            grdShow.AllowUserToAddRows = false;
            grdShow.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdShow.MultiSelect = true;
            grdShow.CellDoubleClick += cmdOK_Click;
            // WinForms docks the last-added control first. The grid is therefore added before the
            // text box and button panel, so it fills only the space they leave.
            Controls.Add(grdShow);
            Controls.Add(txtFindInfo);
            Controls.Add(pnlButton);
            AcceptButton = cmdOK;
            // CancelButton lets Escape close the form with OKTag left at ForCancel.
            CancelButton = cmdCancel;
            Width = 640;
            Height = 480;
        }

        protected override void OnLoad(EventArgs e)
        {
            Text = sTitle;
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            // sWhere is appended straight after the table name, so it must start with a space and
            // its own clause keyword. The second argument names the result table, and the
            // connection is closed once the rows are held in HList.
            HList = oCn.RunProcReturn("Select * from " + sBill + sWhere, sBill).Tables[0];
            oCn.CnClose();
            Display();
            base.OnLoad(e);
        }

        private void Display()
        {
            // TextChanged can fire before OnLoad, for example if the caller fills txtFindInfo
            // first. This check stops Display from reading a table that does not exist yet.
            if (HList == null)
            {
                return;
            }
            // Clone copies the columns but no rows, so ImportRow can add matches with the same
            // schema. An empty filter keeps every row, since every string contains the empty
            // string. A null cell turns into an empty string and never matches a non-empty filter.
            // For example, filter ab keeps a row with a cell xaby.
            DataTable oShow = HList.Clone();
            foreach (DataRow oRow in HList.Rows)
            {
                if (Array.Exists(oRow.ItemArray, o => o.ToString().Contains(txtFindInfo.Text)))
                {
                    oShow.ImportRow(oRow);
                }
            }
            grdShow.DataSource = oShow;
        }

        /// <summary>
        /// Enter in the grid is OK too.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                // Enter is caught here because a focused grid would otherwise use it to move to
                // the next row.
                cmdOK_Click(null, null);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            OKTag = ClsPub.Enum_OKTag.ForOK;
            Close();
        }
    }
}
