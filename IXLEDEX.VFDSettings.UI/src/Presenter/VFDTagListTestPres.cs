/*
 * Drives a dialog that shows a table of VFD tags in a grid and, in lookup mode, lets the user
 * build a line of tag names. Callers construct it with the table, set IsLookupMode and
 * TagNameString, and call LoadVFDSettingTagList before showing the UI in a form. In lookup mode,
 * pressing Enter, double-clicking or clicking Select appends the focused row's tag name to the
 * line builder, and OK copies that text back into TagNameString. Row validation marks bad numeric
 * tag values with a RowError, and OK will not close the dialog while the table has errors.
 */
using System;
using System.Data;
using System.Windows.Forms;

using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;

using VeldeBex;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;



namespace IXLEDEX.VFDSettings.UI.Presenter
{
    struct VFDDisplayStructureTest
    {
        public string Division { get; set; }
        public string Section { get; set; }
        public string Department { get; set; }
        public string Article { get; set; }
        public string Barcode { get; set; }
        public string ItemName { get; set; }
        public string ShortName { get; set; }
        public string Cat1 { get; set; }
        public string Cat2 { get; set; }
        public string Cat3 { get; set; }
        public string Cat4 { get; set; }
        public string Cat5 { get; set; }
        public string Cat6 { get; set; }
        public string ItemPrice { get; set; }
        public string ItemQty { get; set; }
        public string ItemDiscount { get; set; }
        public string ItemNetAmt { get; set; }
        public string BillTotQty { get; set; }
        public string BillTotDiscount { get; set; }
        public string BillNetPayable { get; set; }
        public string BillTotalTender { get; set; }
        public string BillChange { get; set; }
        public string CustomerName { get; set; }
    }
    


    public class VFDSettingTagListPresenter : PresenterBase
    {
        /// <summary>
        /// Holds the same control as UI, typed so its grid, buttons and text boxes can be reached
        /// directly.
        /// </summary>
        private xctlVFDSettingsTestTagLists _ui;
        /// <summary>
        /// Can be set only. It is read when LoadVFDSettingTagList lays out the dialog and when OK
        /// is pressed.
        /// </summary>
        private bool _IsLookupMode;

        public VFDSettingTagListPresenter(DataTable dtVFDTagList)
        {
            this.UI = new xctlVFDSettingsTestTagLists();
            _ui = (xctlVFDSettingsTestTagLists)this.UI;
            _ui.btnOk.Click += new EventHandler(btnOk_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.gridView1.ValidateRow += new ValidateRowEventHandler(gridView1_ValidateRow);
            _ui.gridView1.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);

            _ui.btnSelect.Click += new EventHandler(btnSelect_Click);
            _ui.btnClear.Click += new EventHandler(btnClear_Click);
            _ui.gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
            _ui.gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
            _ui.xtraVFDTagList.DataSource = dtVFDTagList;
            // With more than two columns, the first two are locked, so only the later columns can
            // be edited in the grid.
            if (_ui.gridView1.Columns.Count > 2)
            {
                _ui.gridView1.Columns[0].OptionsColumn.AllowEdit = false;
                _ui.gridView1.Columns[1].OptionsColumn.AllowEdit = false;
            }
        }

        protected override void OnDispose()
        {
            _ui.btnOk.Click -= new EventHandler(btnOk_Click);
            _ui.btnCancel.Click -= new EventHandler(btnCancel_Click);
            _ui.KeyDown -= new KeyEventHandler(_ui_KeyDown);
            _ui.gridView1.ValidateRow -= new ValidateRowEventHandler(gridView1_ValidateRow);
            _ui.gridView1.FocusedRowChanged -= new FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            _ui.btnSelect.Click -= new EventHandler(btnSelect_Click);
            _ui.btnClear.Click -= new EventHandler(btnClear_Click);
            _ui.gridView1.KeyDown -= new KeyEventHandler(gridView1_KeyDown);
            // Each handler attached in the constructor is detached here before the base cleanup
            // runs.
            _ui.gridView1.DoubleClick -= new EventHandler(gridView1_DoubleClick);       
            base.OnDispose();
        }

        public bool IsLookupMode
        {
            set { _IsLookupMode = value; }
        }
        
        /// <summary>
        /// Serves as both input and output. It seeds the line builder in lookup mode, and after OK
        /// it holds the built text if the box was not empty.
        /// </summary>
        public string TagNameString
        {
            get;
            set;
        }

        /// <summary>
        /// Reads _IsLookupMode and TagNameString once, so both must be set before this call. Lookup
        /// mode shows the line builder with its Select and Clear buttons; otherwise only the
        /// description viewer is shown.
        /// </summary>
        public void LoadVFDSettingTagList()
        {
            if (_IsLookupMode)
            {
                _ui.lblLineCopy.Visible = true;
                _ui.txtLineBuilder.Visible = true;
                _ui.txtTegDescriptionViewer.Visible = false;
                _ui.btnSelect.Visible = true;
                _ui.btnClear.Visible = true;
                _ui.txtLineBuilder.Text = TagNameString;
            }
            else
            {
                _ui.lblLineCopy.Visible = false;
                _ui.txtLineBuilder.Visible = false;
                _ui.txtTegDescriptionViewer.Visible = true;
                _ui.btnSelect.Visible = false;
                _ui.btnClear.Visible = false;
            }

            // Widths and visibility are applied only when the grid has exactly three columns.
            // Lookup mode shows column 1 and hides column 2; the other mode does the reverse.
            if (_ui.gridView1.Columns.Count == 3)
            {
                _ui.gridView1.Columns[0].Width = 200;
                _ui.gridView1.Columns[1].Width = 310;
                _ui.gridView1.Columns[2].Width = 310;
                if (_IsLookupMode)
                {
                    _ui.gridView1.Columns[1].Visible = true;
                    _ui.gridView1.Columns[2].Visible = false;
                }
                else
                {
                    _ui.gridView1.Columns[1].Visible = false;
                    _ui.gridView1.Columns[2].Visible = true;
                }

            }
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // Check whether grid has error, if any then do not close the form
                if (((DataTable)_ui.xtraVFDTagList.DataSource).HasErrors)
                {
                    WindowsHelper.ShowMessage("VFD tag list has some error(s).", MessageBoxIcon.Hand);
                    return;
                }
                if (_IsLookupMode)
                {
                    // An empty builder leaves TagNameString unchanged, so pressing Clear and then
                    // OK returns the value the dialog was opened with.
                    if (!string.IsNullOrEmpty(_ui.txtLineBuilder.Text))
                        TagNameString = _ui.txtLineBuilder.Text;
                }

                // DialogResult is set before Close so that the caller's ShowDialog returns OK.
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The exception policy decides whether the exception is swallowed or rethrown to
                // the caller.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close the form; don't save any data
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting DialogResult; a modal form closed this way
            // reports Cancel.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }


        private void dtVFDTagList_RowChanged(object sender, System.Data.DataRowChangeEventArgs e)
        {
            if (e.Action == System.Data.DataRowAction.Add)
            {
                e.Row.AcceptChanges();
            }
            else if (e.Action == System.Data.DataRowAction.Change)
            {
                e.Row.AcceptChanges();

            }
        }

        /// <summary>
        /// Reads the tag name from grid column 0 and the value from grid column 2 by position. The
        /// result is written to the DataRow's RowError. e.Valid is left untouched, so the edit is
        /// kept and the error is only recorded on the row.
        /// </summary>
        private void gridView1_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            GridView view = sender as GridView;
            GridColumn colTagName = view.Columns[0];
            GridColumn colTagValue = view.Columns[2];
            string TagName = (string)view.GetRowCellValue(e.RowHandle, colTagName);
            string TagValue = (string)view.GetRowCellValue(e.RowHandle, colTagValue);
            string reason;
            bool isValid = IsVFDTagValid(TagName, TagValue, out reason);
            if (!isValid)
            {
                DataRow dr = view.GetDataRow(e.RowHandle);
                dr.RowError = reason;
            }
            else
            {
                ((DataRowView)e.Row).Row.RowError = string.Empty;
            }
        }

        private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            GridView view = sender as GridView;
            DataRow focusedRow = view.GetDataRow(e.FocusedRowHandle);
            // The text comes from the underlying table's column 1, and the viewer is cleared when
            // focus is on no data row.
            _ui.txtTegDescriptionViewer.Text = focusedRow == null ? string.Empty : focusedRow[1].ToString();
        }

        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.KeyCode == Keys.Return)
            {
                DataRow row = view.GetFocusedDataRow();
                if (row == null)
                    return;
                string tagName = VeldeBex.DBValueToCLRConverter.ToString(row[0], "");
                // Tag names are appended with no separator, so "<ITEMQTY>" followed by
                // "<ITEMPRICE>" gives "<ITEMQTY><ITEMPRICE>".
                _ui.txtLineBuilder.Text += tagName;
            }
        }
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            GridView view = sender as GridView;
            DataRow row = view.GetFocusedDataRow();
            if (row == null)
                return;
            // Does the same as pressing Enter: it appends the focused row's tag name to the line
            // builder.
            string tagName = VeldeBex.DBValueToCLRConverter.ToString(row[0], "");
            _ui.txtLineBuilder.Text += tagName;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            DataRow row = _ui.gridView1.GetFocusedDataRow();
            if (row == null)
                return;
            // Appends the focused tag name in the same way as Enter and double-click, and does
            // nothing when no data row is focused.
            string tagName = VeldeBex.DBValueToCLRConverter.ToString(row[0], "");
            _ui.txtLineBuilder.Text += tagName;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            _ui.txtLineBuilder.ResetText();
        }

        /// <summary>
        /// Only the listed numeric tags are checked; any other tag name is always valid. An empty
        /// value passes. "12.50" passes, "-1" fails the sign check, and "abc" makes decimal.Parse
        /// throw, which the catch also reports as invalid. Parsing follows the current culture.
        /// </summary>
        private bool IsVFDTagValid(string TagName, string TagValue, out string reason)
        {
            bool isValid = true;
            reason = "";

            switch (TagName)
            {
                case "<ITEMPRICE>":
                case "<ITEMQTY>":
                case "<ITEMDISCOUNT>":
                case "<ITEMNETAMT>":
                case "<BILLTOTQTY>":
                case "<BILLTOTDISCOUNT>":
                case "<BILLTOTTENDER>":
                case "<BILLCHANGE>":
                case "<BILLNETPAYABLE>":
                    if (!string.IsNullOrEmpty(TagValue))
                    {
                        try
                        {
                            if (decimal.Parse(TagValue) < 0)
                            {
                                reason = "Please provide any decimal value.";
                                isValid = false;
                            }
                        }
                        catch
                        {
                            reason = "Please provide any decimal value.";
                            isValid = false;

                        }
                    }
                    break;
                default:
                    isValid = true;
                    break;
            }

            return isValid;
        }

    }
}
