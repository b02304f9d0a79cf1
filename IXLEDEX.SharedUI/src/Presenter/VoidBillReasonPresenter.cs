/*
 * Shows a dialog for picking a void reason from a lookup and entering remarks.
 * txtReason_ButtonClick fills SelectedReasonId and SelectedReason from the chosen row. btnOK_Click
 * requires a reason before closing the host form with OK, after which the caller reads
 * SelectedReasonId, SelectedReason and Remarks. Cancel closes with Cancel, and Escape closes the
 * form without setting a result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using NPOS.Types.Reason;

namespace IXLEDEX.SharedUI.Presenter
{
    public class VoidBillReasonPresenter : PresenterBase
    {
        private xctlBillVoidReason _ui = null;
        /// <summary>
        /// Passed to the lookup as its type parameter and read at each button click, so changing
        /// ReasonType later affects the next lookup.
        /// </summary>
        private string _reasonType = string.Empty;

        public VoidBillReasonPresenter(string reasonType)
        {
            UI = new xctlBillVoidReason();
            _ui = (xctlBillVoidReason)UI;
            _reasonType = reasonType;
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(this._ui_KeyDown);
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.txtReason.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtReason_ButtonClick);
        }

        public string SelectedReasonId { get; private set; }
        public string SelectedReason { get; private set; }
        public string Remarks { get; private set; }
        public string ReasonType { get { return _reasonType; } set { _reasonType = value; } }

        private void txtReason_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The reader is resolved by the name ReasonLookup, with its constructor parameter
                // "type" overridden by ReasonType.
                ILookupReader ir = VeldeBex.Unity.Instance.Resolve<ILookupReader>("ReasonLookup",
                        new ParameterOverride("type", ReasonType));
                LookupManager lm = new LookupManager();
                lm.Show(ir, LookupSelectionModes.Single);
                // Closing the lookup without a choice keeps any earlier selection unchanged.
                if (lm.GetSelection().Length == 0)
                    return;
                DataRow drSelected = lm.GetSelection()[0];
                // Reloads the full reason by its numeric id, with 0 passed as the conversion
                // default for the ReasonId cell.
                ReasonInfo selInfo = ReasonInfo.Get(DBValueToCLRConverter.ToInt(drSelected["ReasonId"], 0));
                SelectedReasonId = selInfo.ReasonId;
                SelectedReason = selInfo.ReasonName;
                _ui.txtReason.Text = selInfo.ReasonName;
                // Focus moves to the remarks box only when the loaded reason has an id.
                if (!string.IsNullOrEmpty(SelectedReasonId))
                    _ui.txtRemarks.Focus();
            }
            catch (Exception exception)
            {
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine
                    + exception.Message, MessageBoxIcon.Error);
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Remarks is stored before the reason check, so it holds the latest text even when
                // OK is refused.
                Remarks = _ui.txtRemarks.Text;
                // A reason is mandatory, while remarks may be left empty.
                if (string.IsNullOrEmpty(SelectedReasonId))
                {
                    WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Please enter a reason.", MessageBoxIcon.Warning);
                    return;
                }
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception)
            {
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception exception)
            {
                bool rethrow = ExceptionPolicy.HandleException(exception, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
    }
}
