/*
 * Loads a comma-separated text file into a grid, lets the user name its columns Barcode, Rate or
 * Quantity, and hands the rows to subscribers of the BarcodeImported event. The constructor builds
 * one DataTable, binds it to the view and wires the button, grid and menu handlers. Choosing a
 * file refills that table, and the right-click menu renames its columns. Load raises the event
 * with a copy of the table, then keeps only the rows that came back with a Remarks value. When
 * quantity input is restricted, the table starts with a fixed Barcode column and the column menu
 * is not wired.
 */
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace IXLEDEX.SharedUI.Presenter
{
     public class ImportBarcodeFromTextPresenter : PresenterBase
    {
        /// <summary>
        /// Raised from Load with a GlobalEventArgs wrapping a BarcodeImportedEventArgs; the
        /// constructor also registers it with the application event broker under the same name.
        /// </summary>
        public event EventHandler<GlobalEventArgs> BarcodeImported;
        private void OnBarcodeImported(object sender, GlobalEventArgs e)
        {
            // Skips raising the event when nothing has subscribed directly.
            if (BarcodeImported != null)
                BarcodeImported(sender, e);
        }
        #region Fields

        private xctlImportBarcodeFromText _ui;
        BindingSource _importBarCodeListBindingSource;
        /// <summary>
        /// The single table behind the grid: filled from the file, renamed by the column menu and
        /// trimmed after Load. It stays the same instance throughout, so the binding set in the
        /// constructor stays valid.
        /// </summary>
        DataTable dtblBarcodes;
        /// <summary>
        /// Grid column name, such as "colColumn1", under the last mouse-down on a cell or header.
        /// It is empty until then, and the column menu does nothing while it is empty.
        /// </summary>
        string _selectedColumnName;
        /// <summary>
        /// When true, the table holds only Barcode and Remarks, only the first field of each line
        /// is read, and columns cannot be remapped.
        /// </summary>
        bool _restrictQtyInput;
        #endregion        
        #region Constructor

        public ImportBarcodeFromTextPresenter(bool restrictQtyInput = false)
        {
            base.UI = new xctlImportBarcodeFromText();
            _ui = (xctlImportBarcodeFromText)this.UI;

            _importBarCodeListBindingSource = new BindingSource();
            dtblBarcodes = new DataTable();
            _restrictQtyInput = restrictQtyInput;
            
            // Columns must exist before the table is bound and before any row is added, because
            // rows are filled by position.
            BuildDatatable();

            _ui.ImportBarCodeBindingSource.DataSource = dtblBarcodes;
            
            // Pairs with UnregisterPublisher in OnDispose; the broker refers to the event by its
            // name string.
            ApplicationEventBroker.Instance.RegisterPublisher("BarcodeImported", this, "BarcodeImported");
            _ui.btnLoad.Click += new EventHandler(btnLoad_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);

            _ui.xtraGridItemInfo.MouseDown += new MouseEventHandler(xtraGridItemInfo_MouseDown);
            _ui.btnSelectBarcodeFile.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(btnSelectBarcodeFile_ButtonClick);
            // Remapping is only offered when a line may carry a second field; label2 is shown or
            // hidden to match.
            if (!restrictQtyInput)
            {
                _ui.cmsColumnList.Click += new EventHandler(cmsColumnList_Click);
                this._ui.label2.Visible = true;
            }
            else
            {
                this._ui.label2.Visible = false;
            }
        }

        #endregion      

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterPublisher("BarcodeImported", this, "BarcodeImported");
        }

        #region Button Click Events

        void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // DialogResult is set before Close so that whoever showed the host form sees
                // Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // WinFormUIPolicy decides whether the exception is swallowed or rethrown; a bare
                // throw keeps the original stack.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void btnSelectBarcodeFile_ButtonClick(object sender, EventArgs e)
        {
            string _filename = GetFileToFetchBarcode();
            // An empty name means the dialog was not confirmed; the current table is left
            // untouched.
            if (string.IsNullOrEmpty(_filename))
                return;
            string[] _barcodeList = System.IO.File.ReadAllLines(_filename);
            string[] _lines = null;
            // Clear drops rows but keeps columns, so names mapped earlier survive a reload.
            dtblBarcodes.Clear();
            foreach (string s in _barcodeList)
            {
                // Splits on commas with no quoting. Example: "8901234,5,x" gives three fields;
                // unrestricted mode keeps "8901234" and "5", restricted mode keeps only "8901234".
                _lines = s.Split(',');
                // A blank line splits into one empty field and is skipped; a line of only commas
                // is not skipped.
                if (_lines.Length == 1 && string.IsNullOrEmpty(_lines[0].ToString()))
                {
                    continue;
                }
                DataRow dr = dtblBarcodes.NewRow();
                if (!this._restrictQtyInput)
                {
                    // ItemArray fills columns from the left, so fields land in the first columns
                    // whatever they are now named, and Remarks stays null. A line with one field
                    // leaves the second column null.
                    dr.ItemArray = _lines.Take(2).ToArray();
                    dtblBarcodes.Rows.Add(dr);
                }
                else
                {
                    dr.ItemArray = _lines.Take(1).ToArray();
                    dtblBarcodes.Rows.Add(dr);
                }
            }
            _ui.ImportBarCodeBindingSource.DataSource = dtblBarcodes;
            // Shows the chosen path in the file edit box.
            _ui.btnSelectBarcodeFile.Text = _filename;
        }

        /// <summary>
        /// Offers only .txt files and returns string.Empty unless the user presses OK.
        /// </summary>
        private string GetFileToFetchBarcode()
        {
            string fileIs = string.Empty;
            OpenFileDialog _openFileDialog = new OpenFileDialog();
            _openFileDialog.Title = "Select Barcode File";
            _openFileDialog.InitialDirectory = @"c:\";
            _openFileDialog.Filter = "Text files(*.txt)|*.txt";
            _openFileDialog.RestoreDirectory = true;

            if (_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                fileIs = _openFileDialog.FileName;
            }

            return fileIs;
        }

        void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                // The copy keeps schema and rows. It is passed as-is in the event args, so changes
                // handlers make to it, such as filling Remarks, are seen by the lines below.
                DataTable dt = dtblBarcodes.Copy();
                BarcodeImportedEventArgs args = null;
                args = new BarcodeImportedEventArgs();
                args.ImportedBarcodes = dt;
                // Each flag is set only if a column has been renamed to that exact name; for
                // example, renaming Column1 to Barcode sets IsBarcodeColumnMapped.
                if (dt.Columns.Contains("Barcode"))
                    args.IsBarcodeColumnMapped = true;
                if (dt.Columns.Contains("Rate")) 
                    args.IsRateColumnMapped = true;
                if (dt.Columns.Contains("Quantity")) 
                    args.IsQuantityColumnMapped = true;

                GlobalEventArgs g = new GlobalEventArgs(args);
                OnBarcodeImported(this, g);
                // Without a Barcode column, the grid is left unchanged. Otherwise, rows whose
                // Remarks is still null after the handlers ran are dropped, and the grid table is
                // refilled from the rest.
                if (dt.Columns.Contains("Barcode"))
                {
                    // Select returns an array, so removing rows inside the loop does not disturb
                    // the enumeration.
                    DataRow[] dr = dt.Select("Remarks IS NULL");
                    foreach (DataRow d in dr)
                        dt.Rows.Remove(d);
                    
                    dtblBarcodes.Clear();
                    // ImportRow copies values into the bound table, whose column names match
                    // because Copy kept the schema.
                    foreach (DataRow d in dt.Rows)
                        dtblBarcodes.ImportRow(d);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes the form that contains the view; errors go through the same policy
                // as the buttons.
                if (e.KeyCode == Keys.Escape)
                    _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Applies the pressed context-menu item to the column under the last mouse-down. Only a
        /// column still named Column1 or Column2 is renamed, matched through the grid names
        /// colColumn1 and colColumn2. If the target name already exists, a message is shown and
        /// nothing changes, so each of Barcode, Rate and Quantity appears at most once.
        /// </summary>
        private void cmsColumnList_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_selectedColumnName))
                return;

            if (_ui.setAsBarcodeToolStripMenuItem.Pressed)
            {
                if (dtblBarcodes.Columns.Contains("Barcode"))
                {
                    _ui.cmsColumnList.Close();
                    WindowsHelper.ShowMessage("Column Barcode already specified. Column name can not be duplicate.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                }
                else
                {
                    if (dtblBarcodes.Columns.Contains("Column1") && _selectedColumnName.Trim() == "colColumn1")
                        dtblBarcodes.Columns["Column1"].ColumnName = "Barcode"; 
                    else if (dtblBarcodes.Columns.Contains("Column2") && _selectedColumnName.Trim() == "colColumn2")
                        dtblBarcodes.Columns["Column2"].ColumnName = "Barcode";

                    // PopulateColumns rebuilds the grid columns so the new name appears as a
                    // header.
                    _ui.gridView1.PopulateColumns();
                }
            }
            else if (_ui.setAsRateToolStripMenuItem.Pressed)
            {
                if (dtblBarcodes.Columns.Contains("Rate"))
                {
                    _ui.cmsColumnList.Close();
                    WindowsHelper.ShowMessage("Column Rate already specified. Column name can not be duplicate.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                }
                else
                {
                    if (dtblBarcodes.Columns.Contains("Column1") && _selectedColumnName.Trim() == "colColumn1")
                        dtblBarcodes.Columns["Column1"].ColumnName = "Rate";
                    else if (dtblBarcodes.Columns.Contains("Column2") && _selectedColumnName.Trim() == "colColumn2")
                        dtblBarcodes.Columns["Column2"].ColumnName = "Rate";
                    _ui.gridView1.PopulateColumns();
                }
            }
            else if (_ui.setAsQuantityToolStripMenuItem.Pressed)
            {
                if (dtblBarcodes.Columns.Contains("Quantity"))
                {
                    _ui.cmsColumnList.Close();
                    WindowsHelper.ShowMessage("Column quantity already specified. Column name can not be duplicate.", MessageBoxIcon.Hand, MessageBoxButtons.OK);
                }
                else
                {
                    if (dtblBarcodes.Columns.Contains("Column1") && _selectedColumnName.Trim() == "colColumn1")
                        dtblBarcodes.Columns["Column1"].ColumnName = "Quantity";
                    else if (dtblBarcodes.Columns.Contains("Column2") && _selectedColumnName.Trim() == "colColumn2")
                        dtblBarcodes.Columns["Column2"].ColumnName = "Quantity";
                    _ui.gridView1.PopulateColumns();
                }
            }
            else if (_ui.resetColumnsToolStripMenuItem.Pressed)
            {
                // Restores the positional names before rebuilding the grid columns.
                ResetColumnNames();
                _ui.gridView1.PopulateColumns();
            }
        }

        private void setAsBarcodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_selectedColumnName.Trim() == "colColumn1")
                dtblBarcodes.Columns["Column1"].ColumnName = "Barcode";
            _ui.gridView1.PopulateColumns();
        }

        private void setAsRateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_selectedColumnName.Trim() == "Column1")
                dtblBarcodes.Columns["Column1"].ColumnName = "Barcode";
        }

        private void xtraGridItemInfo_MouseDown(object sender, MouseEventArgs e)
        {
            // CalcHitInfo maps the mouse point to a grid element; clicks outside cells and headers
            // keep the previous selection.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = this._ui.gridView1.CalcHitInfo(e.Location);
            if (info.InRowCell || info.InColumn)
                _selectedColumnName = info.Column.Name;
        }

        private void ResetColumnNames()
        {
            int counter = 1;
            // Renames every column except the last, by position. Example: with Barcode, Quantity
            // and Remarks (Count 3), counter runs from 1 to 2, giving Column1 and Column2 while
            // Remarks stays unchanged.
            while (counter <= dtblBarcodes.Columns.Count - 1)
            {
                dtblBarcodes.Columns[counter - 1].ColumnName = "Column" + counter;
                ++counter;
            }
        }

        /// <summary>
        /// Called once from the constructor; the Contains checks skip columns already present.
        /// Remarks, captioned Import Status, is added last, and ResetColumnNames relies on that.
        /// </summary>
        private void BuildDatatable()
        {
            if (!this._restrictQtyInput)
            {
                if (!dtblBarcodes.Columns.Contains("Column1")) 
                    dtblBarcodes.Columns.Add("Column1", typeof(string));
                if (!dtblBarcodes.Columns.Contains("Column2")) 
                    dtblBarcodes.Columns.Add("Column2", typeof(string));
            }
            else
            {
                dtblBarcodes.Columns.Add("Barcode", typeof(string));
            }
            if (!dtblBarcodes.Columns.Contains("Remarks"))
            {
                dtblBarcodes.Columns.Add("Remarks", typeof(string));
                dtblBarcodes.Columns["Remarks"].Caption = "Import Status";
            }
        }
        #endregion
    }
}
