/*
 * Collects the reason and remarks needed to void a bill, using a modal dialog with a reason
 * lookup. The reason box's button opens a single-choice lookup of VOID reasons and stores the
 * chosen id and name. OK requires a reason id, stores the remarks and closes with DialogResult.OK.
 * Cancel closes with DialogResult.Cancel. The caller reads SelectedReasonId, SelectedReason and
 * Remarks after the dialog closes.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.CompositeUI;
using DevExpress.XtraEditors;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using NPOS.Types.Reason;
using VeldeBex.Windows.Forms;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraEditors.Controls;
using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;

using IXLEDEX.SharedUI;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class VoidBillReasonPresenter : PresenterBase
    {
        xctlBillVoidReason _ui;

        public VoidBillReasonPresenter()
        {
            UI = new xctlBillVoidReason();
            _ui = (xctlBillVoidReason)UI;
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.txtReason.ButtonClick += new ButtonPressedEventHandler(txtReason_ButtonClick);
        }

        /// <summary>
        /// Filled only from the lookup; it stays null until a reason is picked.
        /// </summary>
        public string SelectedReasonId { get; private set; }
        public string SelectedReason { get; private set; }
        public string Remarks { get; private set; }

        #region UI Events

        void txtReason_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                // The lookup is resolved by name from the Unity container, with its "type"
                // parameter overridden to "VOID".
                ILookupReader lookup = VeldeBex.Unity.Instance.Resolve<ILookupReader>("ReasonLookup", new ParameterOverride("type", "VOID"));
                LookupManager lookupManager = new LookupManager();
                lookupManager.Show(lookup, LookupSelectionModes.SINGLE);
                // Closing the lookup without a choice returns early and leaves any earlier
                // selection unchanged.
                if (lookupManager.GetSelection().Length <= 0)
                    return;

                DataRow SelectedRow = lookupManager.GetSelection()[0];
                // The ReasonId column is converted to int, falling back to 0, and the full reason
                // record is then loaded by that id.
                ReasonInfo selectedReason = ReasonInfo.Get(DBValueToCLRConverter.ToInt(SelectedRow["ReasonId"], 0));
                this.SelectedReasonId = selectedReason.ReasonId;
                this.SelectedReason = selectedReason.ReasonName;
                _ui.txtReason.Text = selectedReason.ReasonName;

                //Goto remarks control if user has valide a reason
                if (!string.IsNullOrEmpty(this.SelectedReasonId))
                    _ui.txtRemarks.Focus();
            }
            catch (Exception ex)
            {
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Remarks are stored before the reason check, so they are set even when OK is
                // rejected.
                this.Remarks = _ui.txtRemarks.Text;

                //Make sure that user has enetered a reason to void
                if (string.IsNullOrEmpty(this.SelectedReasonId))
                {
                    WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Please enter a reason.", MessageBoxIcon.Warning);
                    return;
                }

                //Close the form go further
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception)
            {
            }
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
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

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting DialogResult; only the Cancel button sets it
            // explicitly.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        #endregion
    }
}
