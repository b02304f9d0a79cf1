/*
 * Shows the first table of the given data set in a read-only grid with single, full-row selection.
 * Double-clicking a data row or pressing OK calls Pick, which records the row and closes with OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WebDBStatusUpdater
{
    /// <summary>
    /// Lists the first table of a data set and closes with OK on the row that the user picks
    /// (double click or OK).
    /// </summary>
    public class frmLookup : Form
    {
        private DataGridView grdLookup;

        public frmLookup(DataSet data)
        {
            InitializeComponent();
            // With no tables, the grid stays unbound and Pick does nothing.
            if (data.Tables.Count > 0)
                grdLookup.DataSource = data.Tables[0];
        }

        /// <summary>
        /// The picked row (null until one is picked).
        /// </summary>
        public DataRow SelectedDataRow { get; private set; }

        private void Pick()
        {
            // With no current bound row, the method returns and the dialog stays open.
            DataRowView view = grdLookup.CurrentRow == null ? null : grdLookup.CurrentRow.DataBoundItem as DataRowView;
            if (view == null)
                return;
            SelectedDataRow = view.Row;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            grdLookup = new DataGridView();
            Button btnOK = new Button();
            Button btnCancel = new Button();

            grdLookup.Location = new Point(12, 12);
            grdLookup.Size = new Size(460, 300);
            grdLookup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdLookup.ReadOnly = true;
            grdLookup.AllowUserToAddRows = false;
            grdLookup.AllowUserToDeleteRows = false;
            grdLookup.MultiSelect = false;
            grdLookup.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdLookup.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdLookup.CellDoubleClick += (sender, e) => { if (e.RowIndex >= 0) Pick(); };
            btnOK.Location = new Point(316, 320);
            btnOK.Size = new Size(75, 25);
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Text = "&OK";
            btnOK.Click += (sender, e) => Pick();
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(397, 320);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Text = "&Cancel";

            CancelButton = btnCancel;
            ClientSize = new Size(484, 356);
            Controls.AddRange(new Control[] { grdLookup, btnOK, btnCancel });
            StartPosition = FormStartPosition.CenterParent;
            Text = "Lookup";
        }
    }
}
