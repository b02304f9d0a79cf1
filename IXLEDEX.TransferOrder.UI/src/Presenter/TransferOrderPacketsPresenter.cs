/*
 * Shows the packets of one transfer order in a grid inside a dialog. LoadTransferOrderDocument
 * fetches the packets through this presenter's own business model and binds the first table. The
 * Close button or Escape closes the hosting form, so the control must already sit in a form when
 * either is used.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using System.Windows.Forms;
using VeldeBex.Core;

namespace IXLEDEX.TransferOrder.UI.Presenter
{
    public class TransferOrderPacketsPresenter : PresenterBase
    {
        private xctlOrderPackets _ui;
        private IXLEDEX.TransferOrder.Business.TransferOrderModel _transferOrderModel;

        #region Constructor
        public TransferOrderPacketsPresenter()
        {
            this.UI = new xctlOrderPackets();
            _ui = (xctlOrderPackets)UI;
            _transferOrderModel = new IXLEDEX.TransferOrder.Business.TransferOrderModel();

            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);
            _ui.btnClose.Click += new EventHandler(BtnClose_Click);
        }
        #endregion

        #region Public Methods
        public void LoadTransferOrderDocument(string GRTAdviceId)
        {
            DataSet ds = _transferOrderModel.GetTransferOrderPackets(GRTAdviceId);
            // Only the first table of the returned set is shown.
            _ui.xtraTransferOrderPackets.DataSource = ds.Tables[0];
        }

        private void BtnClose_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                // Errors go to the "WinFormUIPolicy" exception policy, which decides whether they
                // are rethrown.
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion
    }
}
