namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    using System;
    using System.Data;
    using Microsoft.Practices.Unity;
    using VeldeBex.Windows.Forms.CompositeUI;
    using IXLEDEX.POS.Invoice.Business;

    /// <summary>
    /// Presenter for the bill detail dialog of the bill search and bill list, written from its
    /// callers: it is made for a bill, loads that bill's items (LoadBillDet) and hands its UI to
    /// the dialog.
    /// </summary>
    public class BillDetailPresenter : PresenterBase
    {
        private xctlBillDetail _ui;
        private IInvoice _invoice;

        public BillDetailPresenter(int billId)
        {
            this.UI = new xctlBillDetail();
            _ui = (xctlBillDetail)this.UI;
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _ui.btnClose.Click += new EventHandler(btnClose_Click);
        }

        public void LoadBillDet(int billId)
        {
            DataSet ds = _invoice.GetPOSBillItemList(billId);
            if (ds != null && ds.Tables.Count > 0)
                _ui.grdBillDetail.DataSource = ds.Tables[0];
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            _ui.FindForm().Close();
        }
    }
}
