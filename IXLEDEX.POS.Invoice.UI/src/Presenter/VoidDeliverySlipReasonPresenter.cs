/*
 * Collects a required reason and optional remarks before a delivery slip is voided, and exposes
 * them to the caller through properties. The reason box's button opens a single-select lookup of
 * reasons of type "VOIDDS". The chosen row's ReasonId is resolved through ReasonInfo to fill
 * SelectedReasonId and the shown name. OK keeps the dialog open until a reason id is set. Cancel
 * and Escape close it without one.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types.Reason;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using VeldeBex;
using System.Data;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class VoidDeliverySlipReasonPresenter : PresenterBase
    {
        #region "Fields"
        /// <summary>
        /// Same object as base.UI, typed so the handlers can reach the reason and remarks boxes.
        /// </summary>
        private xctlDSVoidReason _ui;
        #endregion

        #region "Constructor"
        public VoidDeliverySlipReasonPresenter()
        {
            //Initialize UI
            base.UI = new xctlDSVoidReason();
            _ui = (xctlDSVoidReason)base.UI;

            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnOK.Click += new EventHandler(btnOK_Click);
            _ui.txtReason.ButtonClick +=new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtReason_ButtonClick);
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Set only from ReasonInfo after a lookup selection, and never cleared by this presenter.
        /// </summary>
        public string SelectedReasonId { get; private set; }
        public string SelectedReason { get; private set; }
        /// <summary>
        /// Captured on every OK press, including one refused for a missing reason.
        /// </summary>
        public string Remarks { get; private set; }
        #endregion

        #region "Methods"
        #endregion
        #region "Event Handlers"

        private void txtReason_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The named "ReasonLookup" registration is resolved with its "type" parameter
                // overridden, so the lookup only offers void-delivery-slip reasons.
                ILookupReader reader = Unity.Instance.Resolve<ILookupReader>("ReasonLookup"
                                            , new ParameterOverride("type", "VOIDDS")
                                            );

                LookupManager lm = new LookupManager();
                lm.Show(reader, LookupSelectionModes.SingleSelect);

                //Selection has been cancelled.
                if (lm.GetSelection().Length == 0)
                    return;

                // In single-select mode, only the first selected row is used.
                System.Data.DataRow schemeRow = lm.GetSelection()[0];

                // ReasonId is converted to int with 0 passed as the converter's fallback before
                // the reason is fetched.
                ReasonInfo info = ReasonInfo.Get(DBValueToCLRConverter.ToInt(schemeRow["ReasonId"], 0));
                SelectedReasonId = info.ReasonId;
                _ui.txtReason.Text = info.ReasonName;

                // Focus moves on to remarks only when the lookup produced a reason id.
                if(!string.IsNullOrEmpty(SelectedReasonId))
                    _ui.txtRemarks.Focus();

            }
            catch (Exception ex)
            {
                // A failure keeps any earlier selection and leaves the dialog open.
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {

                Remarks = _ui.txtRemarks.Text;
                // The reason is mandatory; remarks may be empty.
                if (string.IsNullOrEmpty(SelectedReasonId))
                {
                    WindowsHelper.ShowMessage("Reason entry is mandatory to void a bill as per policy. Please enter a reason.", MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // Setting the result before Close lets the caller see OK.
                    _ui.FindForm().DialogResult = DialogResult.OK;
                    _ui.FindForm().Close();
                }
            }
            catch (Exception)
            {
            }
        }
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is set before Close so the caller sees Cancel.
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form without setting DialogResult here.
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion
    }
}
