/*
 * Lets the cashier give a return reason to each bill item being returned and then save them. The
 * constructor places the caller's item table in the form's binding source, resolves services from
 * the Unity container and wires the grid and button events. Reasons are written into the grid
 * rows' ReturnReason column. They are picked through a single-selection lookup restricted to type
 * "POSRT" and stored as the reason name. txtReason mirrors the focused row's reason and supplies
 * the value for apply-all. Save passes the caller's table to UpdatePOSBillItems. Most handlers
 * send exceptions through the "WinFormUIPolicy" exception policy, which decides whether they
 * propagate.
 */
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    #region USING

    using Microsoft.Practices.Unity;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.CompositeUI;
    using VeldeBex.Windows.Forms.Lookup;
    using VeldeBex.Types.Lookup;

    using IXLEDEX.POS.Invoice.Business;
    using IXLEDEX.POS.Invoice.UI;
    using IXLEDEX.POS.Task.Business;
    using IXLEDEX.POS.Terminal.Business;
    using NPOS.Types.Reason;

    using System;
    using System.Data;
    using System.Linq;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using AppContext = VeldeBex.AppContext;

    #endregion

    public class ReturnReasonPresenter : PresenterBase
    {
        private xctlReturnReason _ui;
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private POSBillItemCollection.POSBillItemDataTable _returnItems;
        private POSBillItemCollection.POSBillItemDataTable _posBillItems;
        public ReturnReasonPresenter(POSBillItemCollection.POSBillItemDataTable posBillItems)
        {
            this.UI = new xctlReturnReason();
            _ui = (xctlReturnReason)this.UI;
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _posBillItems = posBillItems;
            _returnItems = new POSBillItemCollection.POSBillItemDataTable();
            _ui.btnSave.Click += new EventHandler(btnSave_Click);
            _ui.gvReturnReason.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            _ui.repItembtnReturnReason.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(RepositoryItemButtonEditReturnReason_ButtonClick);
            _ui.lnkApplyAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(lnkApplyAll_LinkClicked);
            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            LoadReturnBillItems();
        }
        /// <summary>
        /// Public, so a caller can rebind the grid after replacing or changing the item table.
        /// </summary>
        public void LoadReturnBillItems()
        {

            _ui.POSBillItemBindingSource.DataSource = _posBillItems;

        }
        /// <summary>
        /// Look up for Return POSCaptureReason
        /// </summary>
        /// <returns></returns>
        public string LookupReason()
        {
            int id = 0;
            // The reader is resolved by the named registration "ReasonLookup", and its constructor
            // parameter "type" is overridden with "POSRT".
            ILookupReader reader = VeldeBex.Unity.Instance.Resolve<ILookupReader>("ReasonLookup", new ParameterOverride("type", "POSRT"));

            LookupManager mgr = new LookupManager();
            // Show presents the lookup and lets the user pick one row.
            mgr.Show(reader, LookupSelectionModes.Single);

            // An empty selection returns "". The button handler writes that into the focused row,
            // which clears its reason.
            if (mgr.GetSelection().Length == 0)
                return "";

            else
            {
                DataRow dr = mgr.GetSelection()[0];
                // A null or non-numeric ReasonId becomes 0, and the Guard then rejects it as not
                // positive.
                id = DBValueToCLRConverter.ToInt(dr["ReasonId"], 0);

                // debug assert
                Guard.ArgumentMustBePositiveInteger(id, "reasonId");

                ReasonInfo source = null;
                source = ReasonInfo.Get(id);

                // An id with no reason record raises a BLLException. Its message is the
                // "GRT_InvalidReason" resource formatted with the id.
                if (!source.HasValue)
                    throw new BLLException(string.Format(AppContext.ResourceManager.GetString("GRT_InvalidReason"), id));



                return source.ReasonName;
            }
        }
        #region private methods


        #endregion


        #region events
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // The policy decides whether the exception propagates. When it returns true, the
                // bare throw rethrows the original exception and keeps its stack trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                    _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void lnkApplyAll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string reason = "";
            bool exit = false;
            try
            {
                // Walks the rows by index from 0 to RowCount - 1 and reads each data row's
                // ReturnReason.
                for (int rIndex = 0; rIndex < _ui.gvReturnReason.RowCount; rIndex++)
                {
                    // Every empty row is filled; rows that already have a reason are kept, and the
                    // empty rows stay filled even if the cashier then answers No.
                    reason = DBValueToCLRConverter.ToString(_ui.gvReturnReason.GetDataRow(rIndex)["ReturnReason"], "");
                    if (!string.IsNullOrEmpty(reason))
                    {
                        // Records that at least one row already had a reason, which triggers the
                        // overwrite question below.
                        exit = true;
                        continue;
                    }
                    else
                        _ui.gvReturnReason.GetDataRow(rIndex)["ReturnReason"] = _ui.txtReason.Text;
                }
                if(exit)
                {
                    System.Windows.Forms.DialogResult result = VeldeBex.Windows.Forms.WindowsHelper.ShowMessage("Return reason is already selected for few item(s). Do you want to overwrite the selection?",
                                     System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxButtons.YesNo);
                    // Yes overwrites every row. For example, rows "Damaged", "", "" with txtReason
                    // "Wrong size" become "Damaged", "Wrong size", "Wrong size" after the first
                    // pass, then all "Wrong size".
                    if (result == System.Windows.Forms.DialogResult.Yes)
                    {
                        for (int rIndex = 0; rIndex < _ui.gvReturnReason.RowCount; rIndex++)
                        {
                            _ui.gvReturnReason.GetDataRow(rIndex)["ReturnReason"] = _ui.txtReason.Text;
                        }
                    }
                    else
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
            finally
            {
                
            }
        }
        private void RepositoryItemButtonEditReturnReason_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The Combo button opens the reason lookup. Any other button kind clears the
                // focused row's reason.
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                {
                    // When the lookup is dismissed without a selection, LookupReason returns "",
                    // which clears this row.
                    _ui.gvReturnReason.GetFocusedDataRow()["ReturnReason"] = LookupReason();
                    _ui.txtReason.Text = _ui.gvReturnReason.GetFocusedDataRow()["ReturnReason"].ToString();
                    // RefreshRow makes the grid repaint the row with the value just written to the
                    // data row.
                    _ui.gvReturnReason.RefreshRow(_ui.gvReturnReason.FocusedRowHandle);
                }
                else
                {
                    _ui.gvReturnReason.GetFocusedDataRow()["ReturnReason"] = "";
                    _ui.txtReason.Text = "";
                    _ui.gvReturnReason.RefreshRow(_ui.gvReturnReason.FocusedRowHandle);
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the shared text box as well as every row, so a later apply-all does not
                // reuse the old reason.
                _ui.txtReason.Text = "";
                for (int rIndex = 0; rIndex < _ui.gvReturnReason.RowCount; rIndex++)
                {
                    _ui.gvReturnReason.GetDataRow(rIndex)["ReturnReason"] = "";
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The caller's table is saved in one call. If the update throws, the form stays
                // open and the exception policy decides whether it propagates.
                _invoice.UpdatePOSBillItems(_posBillItems);
                _ui.FindForm().DialogResult = System.Windows.Forms.DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void btnApply_Click(object sender, EventArgs e)
        {

        }
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            //Get the currently focused row
            if (e.FocusedRowHandle >= 0)
            {
                // ToString turns a DBNull reason into "". The focused row's reason is copied into
                // txtReason, which apply-all then uses.
                string returnReason = _ui.gvReturnReason.GetFocusedDataRow()["ReturnReason"].ToString();
                if (string.IsNullOrEmpty(returnReason))
                    _ui.txtReason.Text = string.Empty;
                else
                {
                    _ui.txtReason.Text = returnReason;
                }
            }
        }
        #endregion
    }
}
