/*
 * Shows the bill items whose discount breaks the allowed limits, next to the maximum discount
 * percent and amount. The constructor binds the given table to the grid and renames six of its
 * columns, so the table must contain SerialNo, BarCode, ItemName, IDiscountAmt,
 * BackCalculatedDiscountPercentage and InvalidDiscountReason. After the user confirms, the clear
 * button removes the item-level discount of every row through IInvoice. Cancel or Escape closes
 * the form with DialogResult.Cancel.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class MaxDiscountViolationPresenter : PresenterBase
    {
        #region Declarations
        private xctlMaxDiscountViolation _ui;
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// The table passed to the constructor is kept here so the clear button can walk over the
        /// same rows the grid shows.
        /// </summary>
        private DataTable _itemsHavingInvalidDiscount;
        #endregion Declarations
        #region Constructor
        public MaxDiscountViolationPresenter(DataTable itemsHavingInvalidDiscount, decimal? maxDiscountPercent,
                                                decimal? maxDiscountAmt)
        {
            this.UI = new xctlMaxDiscountViolation();
            _ui = (xctlMaxDiscountViolation)this.UI;

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            _ui.btnClearItemLevelDiscount.Click += new EventHandler(btnClearItemLevelDiscount_Click);
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);

            _ui.grdItemsHavingInvalidDiscount.DataSource = itemsHavingInvalidDiscount;
            _itemsHavingInvalidDiscount = itemsHavingInvalidDiscount;
            // A null nullable decimal gives an empty string, so the box is blank when no limit is
            // set.
            _ui.txtMaxDiscountPercent.Text = maxDiscountPercent.ToString();
            _ui.txtMaxDiscountAmt.Text = maxDiscountAmt.ToString();
            _ui.gridView1.Columns["SerialNo"].Caption = "Bill Serial";
            _ui.gridView1.Columns["BarCode"].Caption = "Barcode";
            _ui.gridView1.Columns["ItemName"].Caption = "Item name";
            _ui.gridView1.Columns["IDiscountAmt"].Caption = "Discount Amount";
            _ui.gridView1.Columns["BackCalculatedDiscountPercentage"].Caption = "Discount Percent";
            _ui.gridView1.Columns["InvalidDiscountReason"].Caption = "Violation";
        }
        #endregion Constructor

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
                if (rethrow)
                    throw;
            }
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) _ui.btnCancel.PerformClick();
            if (e.KeyCode == Keys.Return)
            {
                SendKeys.Send("{TAB}"); 
            }
        }

        /// <summary>
        /// Does nothing unless the user answers Yes.
        /// </summary>
        void btnClearItemLevelDiscount_Click(object sender, EventArgs e)
        {
            if (WindowsHelper.ShowMessage("Do you want to clear item level discount from these items?", MessageBoxIcon.Question, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                foreach (DataRow item in _itemsHavingInvalidDiscount.Rows)
                {
                    // Each row's SerialNo names the bill line whose discount
                    // ClearItemLevelDiscount removes, converted with 0 as the converter's second
                    // argument.
                    int iSerialNo = DBValueToCLRConverter.ToInt(item["SerialNo"], 0);
                    _invoice.ClearItemLevelDiscount(iSerialNo);
                }
            }
        }
    }
}
