/*
 * Lets the user pick a salesperson in one of two views of the same control, a scan view with an id
 * box and a list view with a searchable grid. It then stores the choice in SalesPersonNo and
 * closes the host form with DialogResult.OK. Loadvalues opens the scan view, and the Show List and
 * Show Scan buttons switch views through LoadUserControl, which toggles the two groups and calls
 * ResizeUserControl to fit the form to the visible one. In the list view, typing in the find box
 * runs btnFind_Click after a pause, and Enter, a double-click or the add button picks the focused
 * row.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation.CompositeValidation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Report.Business;
using NPOS.Types;
using IXLEDEX.POS.Invoice.UI;
using IXLEDEX.POS.Task.Business;
using System.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using IXLEDEX.ServiceClient;
using System.Data.SqlClient;
using DevExpress.Data;
using Newtonsoft.Json;
using VeldeBex.Types;
using DevExpress.XtraEditors.Controls;

#endregion Using Directives

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class SalespersonTaggingPresenter : PresenterBase
    {
        #region Private Members

        xctlOnlineSalespersonTagging _ui;
        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Serves as both input and output: the scan view pre-fills its id box from it, and both
        /// add buttons write the chosen number here before closing the form. If the list is empty,
        /// it keeps its earlier value.
        /// </summary>
        public string SalesPersonNo { get; set; }

        #endregion

        #region CONSTRUCTOR

        public SalespersonTaggingPresenter()
        {
            UI = new xctlOnlineSalespersonTagging();
            _ui = (xctlOnlineSalespersonTagging)UI;

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            // Only the buttons and keys shared by both views are wired here; the find-box and
            // grid-list handlers are attached when the list view is loaded.
            _ui.btnShowList.Click += new EventHandler(btnShowList_Click);
            _ui.btnShowScan.Click += new EventHandler(btnShowScan_Click);
            _ui.btnFind.Click += new EventHandler(btnFind_Click);
            _ui.btnClear.Click += new EventHandler(btnClear_Click);
            _ui.btnScanAddSalesperson.Click += new EventHandler(btnScanAddSalesperson_Click);
            _ui.btnListAddSalesperson.Click += new EventHandler(btnListAddSalesperson_Click);

            _ui.txtSalesPersonId.KeyDown += new KeyEventHandler(txtSalesPersonId_KeyDown);
            _ui.gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
        }
        #endregion CONSTRUCTOR

        #region Load UserControl
        /// <summary>
        /// Entry point that always opens the scan view; set SalesPersonNo first if the id box
        /// should show an existing value.
        /// </summary>
        public void Loadvalues()
        {
            LoadUserControl(true);
        }
        #endregion

        #region Load UserControl

        private void LoadUserControl(bool isScanViewVisible)
        {
            try
            {
                if (isScanViewVisible)
                {
                    _ui.grpScan.Visible = true;
                    _ui.grpSelect.Visible = false;
                    // Shows the current SalesPersonNo so the user can confirm or overwrite it,
                    // with focus placed in the id box for immediate entry.
                    _ui.txtSalesPersonId.Text = SalesPersonNo;
                    _ui.txtSalesPersonId.Focus();
                    ResizeUserControl(true);
                }
                else
                {
                    // Buffered mode with a 1000 ms delay raises EditValueChanged only after typing
                    // pauses for about a second, so the search runs once per pause instead of once
                    // per keystroke.
                    _ui.txtFind.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
                    _ui.txtFind.Properties.EditValueChangedDelay = 1000;
                    _ui.txtFind.EditValueChanged += new EventHandler(txtFind_EditValueChanged);
                    _ui.txtFind.KeyUp += new KeyEventHandler(txtFind_KeyUp);

                    _ui.gridView1.OptionsView.WaitAnimationOptions = DevExpress.XtraEditors.WaitAnimationOptions.Indicator;
                    _ui.gridView1.OptionsFind.AllowFindPanel = false;
                    // The find filter searches only SearchString; that column is squeezed to 1
                    // pixel wide below, so it is searched while barely visible.
                    _ui.gridView1.OptionsFind.FindFilterColumns = "SearchString";
                    _ui.gridView1.DoubleClick += new EventHandler(gridView1_DoubleClick);
                    _ui.grdSalesperson.ProcessGridKey += new KeyEventHandler(gridControl1_ProcessGridKey);
                    // The salesperson list is fetched again each time the list view is shown.
                    _ui.grdSalesperson.DataSource = _invoice.GetSalesPersons();

                    // The grid is read-only; a row is chosen by focusing it and pressing Enter,
                    // double-clicking it or using the add button.
                    _ui.gridView1.OptionsBehavior.Editable = false;
                    _ui.gridView1.OptionsCustomization.AllowColumnMoving = false;
                    _ui.gridView1.OptionsCustomization.AllowFilter = false;
                    _ui.gridView1.OptionsCustomization.AllowGroup = false;
                    _ui.gridView1.OptionsMenu.EnableFooterMenu = false;
                    _ui.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
                    _ui.gridView1.OptionsNavigation.AutoMoveRowFocus = false;
                    _ui.gridView1.OptionsView.ColumnAutoWidth = false;
                    _ui.gridView1.OptionsView.ShowGroupPanel = false;

                    _ui.gridView1.Columns.ColumnByFieldName("SpNo").VisibleIndex = 0;
                    _ui.gridView1.Columns.ColumnByFieldName("SalesPersonName").VisibleIndex = 1;
                    _ui.gridView1.Columns.ColumnByFieldName("Mobile").VisibleIndex = 2;
                    _ui.gridView1.Columns.ColumnByFieldName("SearchString").VisibleIndex = 3;

                    _ui.gridView1.Columns.ColumnByFieldName("SpNo").Width = 100;
                    _ui.gridView1.Columns.ColumnByFieldName("SalesPersonName").Width = 200;
                    _ui.gridView1.Columns.ColumnByFieldName("Mobile").Width = 100;
                    _ui.gridView1.Columns.ColumnByFieldName("SearchString").Width =1;

                    _ui.gridView1.Columns.ColumnByFieldName("SpNo").Caption = "Sales Person No."; _ui.gridView1.Columns.ColumnByFieldName("SalesPersonName").Caption = "Name";
                    _ui.gridView1.Columns.ColumnByFieldName("Mobile").Caption = "Mobile";

                    _ui.grpScan.Visible = false;
                    _ui.grpSelect.Visible = true;
                    _ui.txtFind.Focus();
                    ResizeUserControl(false);
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void ResizeUserControl(bool isScanViewVisible)
        {
            try
            {
                _ui.Location = new Point(3, 3);
                if (isScanViewVisible)
                {

                    // When the control has a host form, the form is sized to the visible group
                    // plus fixed margins of 13 and 35; for example, a group of 380 by 80 gives a
                    // form of 393 by 115. Without a form, only the control itself is resized.
                    _ui.Size = new Size(390, 87);
                    if (_ui.FindForm() != null)
                    {
                        // Resizing happens between SuspendDrawing and ResumeDrawing on the same
                        // form, so the pair must stay balanced.
                        WindowsHelper.SuspendDrawing(_ui.FindForm());
                        _ui.FindForm().Width = _ui.grpScan.Width + 13;
                        _ui.FindForm().Height = _ui.grpScan.Height + 35;
                        WindowsHelper.ResumeDrawing(_ui.FindForm());
                    }
                }
                else
                {
                    _ui.Size = new Size(400, 374);
                    _ui.grpSelect.Location = new Point(3, 3);
                    if (_ui.FindForm() != null)
                    {
                        WindowsHelper.SuspendDrawing(_ui.FindForm());
                        _ui.FindForm().Width = _ui.grpSelect.Width + 13;
                        _ui.FindForm().Height = _ui.grpSelect.Height + 35;
                        WindowsHelper.ResumeDrawing(_ui.FindForm());
                    }
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion Load UserControl

        #region Events

        void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty find filter shows all salespeople again before the find box is cleared.
                _ui.gridView1.ApplyFindFilter("");
                _ui.txtFind.ResetText();
                _ui.txtFind.Focus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                string filter = "";
                // Builds the filter by quoting each space-separated word and joining with '+':
                // "ann 98" becomes "ann"+"98". Consecutive spaces produce empty words, so "ann
                // 98" gives "ann"+""+"98", and blank input gives a single pair of quotes.
                string[] vals = (_ui.txtFind.Text.Trim()).Split(' ');
                foreach (string v in vals)
                    filter = filter + "\"" + v.Trim() + "\"" + "+";
                // The loop appends '+' after every word, so the trailing one is removed here.
                filter=filter.TrimEnd('+');
                _ui.gridView1.ApplyFindFilter(filter);
                _ui.txtFind.Focus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        void btnShowScan_Click(object sender, EventArgs e)
        {
            try
            {
                LoadUserControl(true);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        void btnShowList_Click(object sender, EventArgs e)
        {
            try
            {
                LoadUserControl(false);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void gridControl1_ProcessGridKey(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Ctrl+F in the grid sends focus back to the find box; txtFind_KeyUp does the reverse
            // with the Down arrow, letting the keyboard move between the two.
            if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
            {
               _ui.txtFind.Focus();
                e.Handled = true;
            }                        
        }

        void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                GridView view = (GridView)sender;
                // Hit-tests the mouse position so that double-clicks on headers, blank space or
                // other non-row parts do nothing; only a click on a row or cell makes a selection.
                Point pt = view.GridControl.PointToClient(Control.MousePosition);
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);
                if (!info.InRow && !info.InRowCell)
                    return;

                // Reuses the list add button's handler so that double-click, Enter and the button
                // share the same selection logic.
                _ui.btnListAddSalesperson.PerformClick();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void txtFind_EditValueChanged(object sender, EventArgs e)
        {
            // Fires after the buffered delay set in LoadUserControl, running the same search as
            // the Find button.
            _ui.btnFind.PerformClick();
        }

        private void txtFind_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                _ui.grdSalesperson.Focus();
                e.Handled = true;
            }
        }

        void btnListAddSalesperson_Click(object sender, EventArgs e)
        {
            try
            {
                // The cast yields null when no row is focused or the focused row is not a
                // SalespersonsRow.
                var spRow = _ui.gridView1.GetFocusedDataRow() as POSBillItemCollection.SalespersonsRow;
                // If the grid has rows but none is usable, the form stays open. If the grid is
                // empty, the form still closes with OK, and SalesPersonNo keeps whatever it held
                // before.
                if (_ui.gridView1.RowCount > 0 && spRow == null)
                    return;

                if (spRow != null)
                SalesPersonNo = spRow.SpNo;
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        void btnScanAddSalesperson_Click(object sender, EventArgs e)
        {
            try
            {
                // The id box is checked only when salespersons are available and tagging is
                // mandatory; otherwise any text, even an empty box, is accepted as SalesPersonNo.
                if (_invoice.IsSalesPersonAvailable() && _invoice.IsSalesPersonTaggingMandatory())
                {
                    if (string.IsNullOrEmpty(_ui.txtSalesPersonId.Text))
                    {
                        WindowsHelper.ShowMessage("This field cannot be left blank. User has to provide sales person as per policy.", System.Windows.Forms.MessageBoxIcon.Error);
                        _ui.txtSalesPersonId.Focus();
                        _ui.txtSalesPersonId.SelectAll();
                        return;
                    }

                    // A result whose HasValue is false is treated as an invalid number: the error
                    // is shown, and the text is selected so the user can enter it again.
                    SalesPersonInfo spinfo = SalesPersonInfo.Get(_ui.txtSalesPersonId.Text);
                    if (!spinfo.HasValue)
                    {
                        WindowsHelper.ShowMessage("Invalid sales person number scanned.", System.Windows.Forms.MessageBoxIcon.Error);
                        _ui.txtSalesPersonId.Focus();
                        _ui.txtSalesPersonId.SelectAll();
                        return;
                    }
                }
                SalesPersonNo = _ui.txtSalesPersonId.Text;
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void txtSalesPersonId_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter in the id box submits through the scan add button, running the same checks as
            // a click.
            if (e.KeyCode == Keys.Return)
                _ui.btnScanAddSalesperson.PerformClick();
            // Alt+F4 is flagged as handled here and also in the control-level KeyDown handler.
            if (e.Alt && e.KeyCode == Keys.F4)
                e.Handled = true;
        }

        private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter on the grid picks the focused row through the list add button, with the same
            // empty-grid rule.
            if (e.KeyCode == Keys.Return)
            {
                _ui.btnListAddSalesperson.PerformClick();
            }
        }

        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Alt && e.KeyCode == Keys.F4)
                e.Handled = true;
            if (e.Alt && e.KeyCode == Keys.L && e.KeyCode == Keys.O)
            {
                var spRow = _ui.gridView1.GetFocusedDataRow() as POSBillItemCollection.SalespersonsRow;
                if (spRow != null)
                    SalesPersonNo = spRow.SpNo;
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
        }

        #endregion Events
    }
}
