/*
 * Presents a payment drop form whose data lives in a business object resolved from the Unity
 * container, choosing the back-office or POS implementation from the caller module. The grid is
 * bound to the object's per-MOP table. For the Amount cell, each row's IsCountApplicable flag
 * picks either a button editor that opens a denomination count dialog or a masked numeric editor.
 * Counts come back through the application event broker as a PopulateMOPDenomination event, which
 * updates the object and refreshes the grid. OK sums the Amount column into the object, saves it,
 * raises ResetPaymentDropList with the new id, optionally prints, and closes the form. Disposal
 * undoes the broker registrations.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.EventBroker;
using IXLEDEX.Report.UI;
using IXLEDEX.SharedUI.Presenter;
using Types = NPOS.Types;

namespace IXLEDEX.PaymentDrop.UI.Presenter
{
    /// <summary>
    /// Works with PresenterBase through the UI property, which the constructor sets, and through
    /// OnDispose, which releases the business object and the broker registrations.
    /// </summary>
    public class PaymentDropPresenter : PresenterBase
    {
        /// <summary>
        /// Typed view of the UI property, set once in the constructor so handlers can reach the
        /// named controls without casting.
        /// </summary>
        private xctlPaymentDrop _ui;
        /// <summary>
        /// Business object for the document being entered or edited. It is set to null by
        /// OnDispose, and that null is what makes a later OnDispose call return early.
        /// </summary>
        private NPOS.Types.PaymentDrop.IPaymentDrop _PaymentDrop;
        /// <summary>
        /// MOPId of the focused grid row, refreshed on load and on every focus change. The count
        /// button, the Enter key and a double-click all open the count dialog for this id.
        /// </summary>
        private string _currentMOPId;
        /// <summary>
        /// Created in _ui_Load. Index 0 is the button editor for countable rows and index 1 the
        /// masked text editor; GridViewMOP_CustomRowCellEdit relies on that order.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItem[] inplaceEditors;
        /// <summary>
        /// Id of the saved document. It is written after a save both by the PaymentDropGenerated
        /// handler and by BtnOK_Click, so callers can read it once the dialog has closed.
        /// </summary>
        private int _paymentDropId;
        /// <summary>
        /// Raised after a successful save. It is registered with the application event broker under
        /// the same name, so subscribers elsewhere are notified through the broker.
        /// </summary>
        public event System.EventHandler<GlobalEventArgs> ResetPaymentDropList;

        /// <summary>
        /// Raises ResetPaymentDropList only when a handler is attached, since invoking a null
        /// delegate would throw.
        /// </summary>
        private void OnResetPaymentDropList(object sender, GlobalEventArgs e)
        {
            if (this.ResetPaymentDropList != null)
                this.ResetPaymentDropList(sender, e);
        }

        public int PaymentDropId
        {
            get
            {
                return _paymentDropId;
            }
            set
            {
                _paymentDropId = value;
            }
        }

        public PaymentDropPresenter(Types.PaymentDrop.CallerModuleType callerModuleType)
        {
            // The caller module decides which implementation the container returns: BackOffice
            // gets IPaymentDropBackOffice, and any other value gets IPaymentDropPOS.
            if (callerModuleType == Types.PaymentDrop.CallerModuleType.BackOffice)
                _PaymentDrop = Unity.Instance.Resolve<NPOS.Types.PaymentDrop.IPaymentDropBackOffice>();
            else
                _PaymentDrop = Unity.Instance.Resolve<NPOS.Types.PaymentDrop.IPaymentDropPOS>();

            // Subscribed before any save can happen, so the generated id is captured by
            // _PaymentDrop_PaymentDropGenerated.
            _PaymentDrop.PaymentDropGenerated += new System.EventHandler(this._PaymentDrop_PaymentDropGenerated);
            this.UI = new xctlPaymentDrop();
            _ui = (xctlPaymentDrop)UI;

            _ui.Load += new EventHandler(_ui_Load);
            _ui.btnMOPCountDetails.Click += new EventHandler(BtnMOPCountDetails_Click);
            _ui.btnOK.Click += new EventHandler(BtnOK_Click);
            _ui.btnCancel.Click += new EventHandler(BtnCancel_Click);

            _ui.txtRemarks.Focus();
            _ui.txtRemarks.SelectAll();
            _ui.KeyDown += _ui_KeyDown;
            // Enter moves focus to the next column in the grid, not only committing the cell.
            _ui.gridViewMOP.OptionsNavigation.EnterMoveNextColumn =true;

            // Register publisher
            ApplicationEventBroker.Instance.RegisterPublisher("ResetPaymentDropList", this, "ResetPaymentDropList");

            // Register subscriber
            ApplicationEventBroker.Instance.RegisterSubscriber("PopulateMOPDenomination", HandlePopulateMOPDenomination);
        }

        /// <summary>
        /// After the first call, _PaymentDrop is null, so a second call returns early and the
        /// broker unregistrations below do not run again.
        /// </summary>
        protected override void OnDispose()
        {
            if (_PaymentDrop == null)
                return;

            _PaymentDrop.Dispose();
            _PaymentDrop = null;

            // Unregister publisher
            ApplicationEventBroker.Instance.UnregisterPublisher("ResetPaymentDropList", this, "ResetPaymentDropList");

            // Unregister subscriber
            ApplicationEventBroker.Instance.UnregisterSubscriber("PopulateMOPDenomination", HandlePopulateMOPDenomination);
        }


        public void AddNew()
        {
            // Prepares the business object for a new document. Call it before the form loads so
            // _ui_Load shows its number, date and MOP rows.
            _PaymentDrop.New();
        }

        public void Edit(int id)
        {
            // Loads the document whose BelroZaDropId equals id; for example, id 42 builds the
            // filter "BelroZaDropId = 42".
            _PaymentDrop.Get(new FilterCriteria("BelroZaDropId = " + id));

            // A read-only document can still be viewed, but OK is disabled and the business
            // object's reason is shown to the user.
            if (_PaymentDrop.IsReadOnly)
            {
                _ui.btnOK.Enabled = false;
                WindowsHelper.ShowReadOnlyInstanceMessage(_PaymentDrop.ReadOnlyReason);
            }

            _ui.txtDocNo.Text = _PaymentDrop.DocNo;
            _ui.txtDocDate.Text = _PaymentDrop.DocDate.ToShortDateString();
            _ui.txtRemarks.Text = _PaymentDrop.Remarks;
            _ui.gridMOP.DataSource = _PaymentDrop.BelroZaMOPCollection;
        }

        /// <summary>
        /// Checked before opening the form. It returns false with a warning when the session is not
        /// active. When an id is given, it also returns false, showing the lock holder text, if
        /// that document is locked. With no id, only the session is checked.
        /// </summary>
        public bool CanOpenPaymentDrop(int? PaymentDropId = null)
        {
            if (!_PaymentDrop.IsSessionActive())
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")), MessageBoxIcon.Warning);
                return false;
            }
            if (PaymentDropId.HasValue)
            {
                string lockedBy = "";
                if (_PaymentDrop.IsLocked(PaymentDropId.Value,out lockedBy))
                {
                    WindowsHelper.ShowMessage(lockedBy, MessageBoxIcon.Error);
                    return false;
                }
            }
           
            return true;
        }
        private void _ui_Load(object sender, EventArgs e)
        {
            // Fills the header fields and binds the grid to the MOP DataTable. The row lookups
            // elsewhere in this class use DataTable.Select on this same table.
            _ui.txtDocNo.Text = _PaymentDrop.DocNo.ToString();
            _ui.txtDocDate.Text = _PaymentDrop.DocDate.ToShortDateString();
            _ui.gridMOP.DataSource = _PaymentDrop.BelroZaMOPCollection.BelroZaMOP;

            // Two in-place editors for the Amount column, one per value of IsCountApplicable.
            // Adding them to the grid's RepositoryItems makes them available to its cells.
            DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            inplaceEditors = new DevExpress.XtraEditors.Repository.RepositoryItem[] { repButtonEdit, repTextEdit };
            _ui.gridMOP.RepositoryItems.Add(repButtonEdit);
            _ui.gridMOP.RepositoryItems.Add(repTextEdit);

            repButtonEdit.KeyDown += new KeyEventHandler(this.RepButtonEdit_KeyDown);
            repButtonEdit.KeyPress += new KeyPressEventHandler(this.RepButtonEdit_KeyPress);
            // With the button disabled and text editing off, an Amount on a countable row can't be
            // typed. It is set from the count dialog, opened by Enter or a double-click.
            repButtonEdit.Buttons[0].Enabled = false;
            repButtonEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            repButtonEdit.MaxLength = 10;
            repButtonEdit.DoubleClick += new EventHandler(this.RepButtonEdit_DoubleClick);

            repButtonEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric; ;
            // The n2 format shows two decimals, so 1500 displays as 1,500.00 under a culture that
            // uses comma group separators.
            repButtonEdit.DisplayFormat.FormatString = "n2";

            repTextEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            repTextEdit.DisplayFormat.FormatString = "n2";


            // The numeric n2 mask limits typed input on non-countable rows to numbers with at most
            // two decimals.
            repTextEdit.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            repTextEdit.Mask.EditMask = "n2";
            repTextEdit.MaxLength = 10;
            repTextEdit.AllowMouseWheel = false;
            // Shares the key filter used by the button editor.
            repTextEdit.KeyPress += new KeyPressEventHandler(this.RepButtonEdit_KeyPress);

            // Sorting, filtering and column moving are turned off for every column. MOPName's
            // header aligns left and every other header aligns right.
            foreach (DevExpress.XtraGrid.Columns.GridColumn col in _ui.gridViewMOP.Columns)
            {
                col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
                col.OptionsFilter.AllowFilter = false;
                col.OptionsColumn.AllowMove = false;
                if (col.FieldName == "MOPName") 
                {
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
                }
                else
                    col.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;

            }

            // Only MOPName and Amount stay on screen. The other table columns are hidden but
            // remain readable through GetDataRow.
            _ui.gridViewMOP.Columns["MOPId"].Visible = false;
            _ui.gridViewMOP.Columns["ShortCode"].Visible = false;
            _ui.gridViewMOP.Columns["Type"].Visible = false;
            _ui.gridViewMOP.Columns["CurrencyId"].Visible = false;
            _ui.gridViewMOP.Columns["DisplayOrder"].Visible = false;
            _ui.gridViewMOP.Columns["IsCountApplicable"].Visible = false;
            _ui.gridViewMOP.Columns["BelroZaMOPId"].Visible = false;
            // MOPName is read-only and skipped by Tab and focus, so keyboard entry lands only on
            // Amount.
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.ReadOnly =  true;
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.TabStop = false;
            _ui.gridViewMOP.Columns["MOPName"].OptionsFilter.AllowFilter = false;
            _ui.gridViewMOP.Columns["Amount"].OptionsFilter.AllowFilter = false;
            _ui.gridViewMOP.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridViewMOP_FocusedRowChanged);
            _ui.gridViewMOP.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.GridViewMOP_CustomRowCellEdit);
            _ui.gridViewMOP.DoubleClick += new EventHandler(this.GridViewMOP_DoubleClick);
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.AllowEdit = false;
            _ui.gridViewMOP.Columns["MOPName"].OptionsColumn.AllowFocus = false;
            _ui.gridViewMOP.Columns["MOPName"].Width = 100;
            _ui.gridViewMOP.Columns["Amount"].Width = 40;
            _ui.txtRemarks.Focus();
            _ui.txtRemarks.SelectAll();

            // Initialises _currentMOPId and the count button state for the row focused at load.
            // After that, GridViewMOP_FocusedRowChanged keeps them current.
            _currentMOPId = GetCurrentMOPId();
            SetbtnMOPCountDetailsEnableorDisable(_currentMOPId);
            _ui.gridViewMOP.KeyDown += GridViewMOP_KeyDown;
        }

        /// <summary>
        /// Tab on the last visible row sends focus to the count button, taking it out of the grid.
        /// </summary>
        private void GridViewMOP_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                if (_ui.gridViewMOP.IsLastVisibleRow)
                {
                    _ui.btnMOPCountDetails.Focus();
                }
            }
        }

        /// <summary>
        /// Double-clicking the Amount button editor opens the count dialog for the focused MOP.
        /// </summary>
        private void RepButtonEdit_DoubleClick(object sender, EventArgs e)
        {
            CallMOPCountModule(_currentMOPId);
        }

        private void GridViewMOP_DoubleClick(object sender, EventArgs e)
        {
            DevExpress.Utils.DXMouseEventArgs ea = e as DevExpress.Utils.DXMouseEventArgs;
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info;
            // Hit-tests the mouse position. When the click is not on a row cell, Handled is set to
            // false, so the event stays unhandled.
            info = view.CalcHitInfo(ea.Location);
            if (!info.InRowCell || !info.InRow)
            {
                ea.Handled = false;
            }
        }

        private void GridViewMOP_CustomRowCellEdit(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView view = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DevExpress.XtraGrid.Columns.GridColumn col = view.FocusedColumn;
            // Only the Amount column, matched by column Name, gets a custom editor; other columns
            // keep their defaults.
            if (e.Column.Name != "colAmount") return;

            // Looks up the row's flag by that row's own MOPId, which expects a matching row in the
            // table. "1" selects the button editor, "0" the masked text editor, and any other
            // value leaves the cell's default editor.
            string isCountApplicable = _PaymentDrop.BelroZaMOPCollection.BelroZaMOP.Select("MOPId = '" + GetCurrentMOPId(e.RowHandle) + "'")[0]["IsCountApplicable"].ToString();
            if (isCountApplicable == "1")
            {
                e.RepositoryItem = inplaceEditors[0];
            }
            else
                if (isCountApplicable == "0")
            {
                e.RepositoryItem = inplaceEditors[1];
            }
        }

        private void print_PaymentDropIdDocument()
        {
            try
            {
                int documentId = _PaymentDrop.PaymentDropId;
                bool isblindClosure = false;
                ReportType reporttype = ReportType.BelroZaDrop;
                TerminalPrintManager.Print(reporttype, documentId,isblindClosure);
            }

            catch (Exception ex)
            {
                Logger.LogToFile("Error while printing belroZaInOut document - PayInPayOutPresenter.Save()...");
                Logger.LogError(ex);
                string errorMsg = "Error occured while printing the document. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine
                                  + ex.GetType().Name + ": " + ex.Message;
                WindowsHelper.ShowMessage(errorMsg, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Starts a new document and refills the header fields and grid from it, binding the grid
        /// to the collection in the same way Edit does.
        /// </summary>
        private void ResetAdd()
        {
            _PaymentDrop.New();
            _ui.txtDocNo.Text = _PaymentDrop.DocNo;
            _ui.txtDocDate.Text = _PaymentDrop.DocDate.ToShortDateString();
            _ui.txtRemarks.Text = _PaymentDrop.Remarks;
            _ui.gridMOP.DataSource = _PaymentDrop.BelroZaMOPCollection;
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape anywhere in the control closes the host form.
            if (e.KeyCode == Keys.Escape)
                ((Form)_ui.FindForm()).Close();

        }
        private void RepButtonEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Accepts control characters such as Backspace, along with digits and '.', and
            // discards everything else. For example, typing "12a.5" leaves "12.5".
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
            {
                e.Handled = true;
            }

        }

        private void GridViewMOP_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Keeps _currentMOPId and the count button in step with the newly focused row.
            _currentMOPId = GetCurrentMOPId();
            SetbtnMOPCountDetailsEnableorDisable(_currentMOPId);
        }

        private string GetCurrentMOPId()
        {
            // Reads MOPId from the focused row. The overload below takes an explicit handle,
            // because when the grid asks for a cell editor, the row involved need not be the
            // focused one.
            DataRow dr = _ui.gridViewMOP.GetDataRow(_ui.gridViewMOP.FocusedRowHandle);
            return Convert.ToString(dr["MOPId"]);
        }

        private string GetCurrentMOPId(int rowhandle)
        {
            DataRow dr = _ui.gridViewMOP.GetDataRow(rowhandle);            
            return Convert.ToString(dr["MOPId"]);
        }


        private void RepButtonEdit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter on the button editor opens the count dialog, standing in for the disabled
            // editor button.
            if (e.KeyCode == Keys.Return)
            {
                CallMOPCountModule(_currentMOPId);
            }
        }

        private void CallMOPCountModule(string mopId)
        {
            try
            {
                // The dialog opens only when the MOP is countable ("1"); for any other flag
                // nothing happens.
                string isCountApplicable = _PaymentDrop.BelroZaMOPCollection.BelroZaMOP.Select("MOPId = '" + _currentMOPId + "'")[0]["IsCountApplicable"].ToString();
                if (isCountApplicable == "1")
                {
                    // The dialog is given the MOP id and the business object's count data.
                    // HandlePopulateMOPDenomination is the handler that applies counts posted on
                    // the broker.
                    MOPDenominationCountPresenter mopDenominationCountPresenter = new MOPDenominationCountPresenter(mopId, _PaymentDrop.BelroZaMOPCount);
                    // Shown modally in a fixed-border form without minimize or maximize. After
                    // ShowDialog returns, the control is unloaded from the form and the form is
                    // disposed.
                    Form ParentForm = WindowsHelper.LoadControlInForm(mopDenominationCountPresenter.UI, "MOP Count Details", true);
                    ParentForm.MaximizeBox = false;
                    ParentForm.MinimizeBox = false;
                    ParentForm.FormBorderStyle = FormBorderStyle.FixedSingle;
                    ParentForm.ShowDialog();
                    WindowsHelper.UnloadControlFromForm(ParentForm, mopDenominationCountPresenter.UI);
                    ParentForm.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown instead of propagating, so a failure here leaves the
                // payment drop form open.
                Logger.LogError(ex);
                string errorMsg = "Error occured while opening the Denomination module. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine
                                  + ex.GetType().Name + ": " + ex.Message;
                WindowsHelper.ShowMessage(errorMsg, MessageBoxIcon.Error);
            }
        }
       
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            try
            {

                // DialogResult is set to Cancel before closing so a caller reading it sees that
                // the form was dismissed.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The WinFormUIPolicy exception policy decides whether to rethrow. The bare throw
                // keeps the original stack trace; the same pattern is used by the other button
                // handlers.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            try
            {
                bool isNew = _PaymentDrop.IsNew;
                // Total of the Amount column over all MOP rows, since the empty filter matches
                // every row. For example, rows of 100.00 and 25.50 give 125.50. Compute returns
                // DBNull when no row has an Amount, and that result is passed to the converter
                // together with 0.
                decimal dAmount = VeldeBex.DBValueToCLRConverter.ToDecimal(_PaymentDrop.BelroZaMOPCollection.BelroZaMOP.Compute("Sum(Amount)", ""), 0);
                _PaymentDrop.Remarks = _ui.txtRemarks.Text;
                _PaymentDrop.Amount = dAmount;

                // Remarks and Amount are assigned before Save so they are persisted. The
                // PaymentDropId read after this point comes from the saved document.
                _PaymentDrop.Save();

                // Raise the event notifying about the Payment Drop generated
                OnResetPaymentDropList(this, new GlobalEventArgs(_PaymentDrop.PaymentDropId));
                // Stored so the caller can read the new id after the form closes.
                PaymentDropId = _PaymentDrop.PaymentDropId;

                //notify the user with the success message 
                WindowsHelper.ShowMessage("Payment Drop Transaction No. '" + _PaymentDrop.DocNo + "' generated successfully. ", MessageBoxIcon.Information);

               
                if (WindowsHelper.ShowMessage("Do you want to print this document ? ", MessageBoxIcon.Question, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Both buttons are disabled while printing, so OK or Cancel can't be pressed
                    // again during it.
                    _ui.btnOK.Enabled = false;
                    _ui.btnCancel.Enabled = false;
                    print_PaymentDropDocument();
                }

                // The form closes whether or not printing ran, because print errors are caught
                // inside print_PaymentDropDocument.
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

        private void HandlePopulateMOPDenomination(object sender, GlobalEventArgs e)
        {
            // The cast expects EventData to be PopulateMOPDenominationEventArgs; any other type
            // throws InvalidCastException, which reaches the broker's caller.
            PopulateMOPDenominationEventArgs eventArgs = (PopulateMOPDenominationEventArgs)e.EventData;
            // The business object stores the posted denominations for that MOP. The grid then
            // re-reads its source, and moving focus one row away and back re-focuses the current
            // row.
            _PaymentDrop.UpdateMOPCount(eventArgs.MOPId, eventArgs.DenoList);            
            
            _ui.gridMOP.RefreshDataSource();
            _ui.gridMOP.Refresh();
            (_ui.gridMOP.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle++;
            (_ui.gridMOP.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle--;

        }

        private void BtnMOPCountDetails_Click(object sender, EventArgs e)
        {
            try
            {
                CallMOPCountModule(_currentMOPId);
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
        /// Prints the saved document as a BelroZaDrop report with isblindClosure false. Failures
        /// are logged and shown rather than thrown, so the caller carries on.
        /// </summary>
        private void print_PaymentDropDocument()
        {
            try
            {
                int documentId = _PaymentDrop.PaymentDropId;
                bool isblindClosure = false;
                ReportType reporttype = ReportType.BelroZaDrop;
                TerminalPrintManager.Print(reporttype, documentId, isblindClosure);
            }

            catch (Exception ex)
            {
                Logger.LogToFile("Error while printing the Payment Drop document - PaymentDrop.Presenter.Save()...");
                Logger.LogError(ex);
                string errorMsg = "Error occured while printing the document. Reason is specified below. For detailed error information, refer the log file." + Environment.NewLine + Environment.NewLine
                                  + ex.GetType().Name + ": " + ex.Message;
                WindowsHelper.ShowMessage(errorMsg, MessageBoxIcon.Error);
            }
        }

        private void SetbtnMOPCountDetailsEnableorDisable(string mopId)
        {
            // Enables the count button for a countable MOP ("1") and disables it for "0". Any
            // other value leaves the button as it was.
            string isCountApplicable = _PaymentDrop.BelroZaMOPCollection.BelroZaMOP.Select("MOPId = '" + mopId + "'")[0]["IsCountApplicable"].ToString();
            if (isCountApplicable == "1")
            {
                _ui.btnMOPCountDetails.Enabled = true;
            }
            else
                if (isCountApplicable == "0")
            {
                _ui.btnMOPCountDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Keeps PaymentDropId current whenever the business object reports that a document was
        /// generated.
        /// </summary>
        private void _PaymentDrop_PaymentDropGenerated(object sender, EventArgs e)
        {
            _paymentDropId = _PaymentDrop.PaymentDropId;
        }
    }
}
