using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.UI.Presentation;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of the invoice screen's return action panel, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Its action: the return search of saved bills (the invoice's
    /// ShowReturnBillSearchFromStores), laid out as the task actions are.
    /// </summary>
    public class ReturnActions : ViewPart
    {
        private InvoicePresentation _pmodel;
        private Invoice _invoiceUI;

        public ReturnActions(InvoicePresentation pmodel, Invoice invoiceUI)
        {
            _pmodel = pmodel;
            Name = "ReturnActions";
            _invoiceUI = invoiceUI;
            Label caption = new Label { Text = "Select Action", AutoSize = true, Location = new System.Drawing.Point(3, 5), ForeColor = System.Drawing.Color.White, BackColor = System.Drawing.Color.FromArgb(8, 97, 137) };
            Button btnReturnAgainstBill = new Button { Name = "btnReturnAgainstBill", Text = "Return Against Bill", Location = new System.Drawing.Point(0, 30), Size = new System.Drawing.Size(250, 40), TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            btnReturnAgainstBill.Click += (sender, e) => _invoiceUI.ShowReturnBillSearchFromStores();
            Controls.AddRange(new Control[] { caption, btnReturnAgainstBill });
            Size = new System.Drawing.Size(250, 72);
        }
    }
}
