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
    /// The view part of the task pads' and BillListPresentation's bill search, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. Laid out plainly from its presentation: the search boxes (the bill
    /// dates, each used when ticked, the bill number, the customer with its lookup, the item's
    /// barcode and the amounts), Search (the presentation's ShowBills, which shows the bills found
    /// in the task pad) and Close.
    /// </summary>
    public class BillSearch : ViewPart
    {
        private BillSearchPresentation _pmodel;
        private DateTimePicker dtFrom;
        private DateTimePicker dtUpto;
        private TextBox txtBillNo;
        private TextBox txtCustomer;
        private Button btnCustomer;
        private TextBox txtItemBarcode;
        private TextBox txtAmtFrom;
        private TextBox txtAmtTo;
        private Button btnSearch;
        private Button btnClose;

        public BillSearch(BillSearchPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            Name = "BillSearch";
        }

        private void InitializeComponent()
        {
            dtFrom = new DateTimePicker();
            dtUpto = new DateTimePicker();
            txtBillNo = new TextBox();
            txtCustomer = new TextBox();
            btnCustomer = new Button();
            txtItemBarcode = new TextBox();
            txtAmtFrom = new TextBox();
            txtAmtTo = new TextBox();
            btnSearch = new Button();
            btnClose = new Button();
            SuspendLayout();

            dtFrom.Name = "dtFrom";
            dtUpto.Name = "dtUpto";
            foreach (DateTimePicker date in new[] { dtFrom, dtUpto })
            {
                date.Format = DateTimePickerFormat.Custom;
                date.CustomFormat = "dd/MM/yyyy";
                date.ShowCheckBox = true;
                date.Checked = false;
            }
            txtBillNo.Name = "txtBillNo";
            txtCustomer.Name = "txtCustomer";
            btnCustomer.Name = "btnCustomer";
            btnCustomer.Text = "...";
            btnCustomer.Click += new System.EventHandler(btnCustomer_Click);
            txtItemBarcode.Name = "txtItemBarcode";
            txtAmtFrom.Name = "txtAmtFrom";
            txtAmtTo.Name = "txtAmtTo";
            btnSearch.Name = "btnSearch";
            btnSearch.Text = "Search";
            btnSearch.Click += new System.EventHandler(btnSearch_Click);
            btnClose.Name = "btnClose";
            btnClose.Text = "Close";
            btnClose.Click += new System.EventHandler(btnClose_Click);

            string[] captions = { "Date From", "Date Upto", "Bill No.", "Customer", "Item Barcode", "Amount From", "Amount To" };
            Control[] boxes = { dtFrom, dtUpto, txtBillNo, txtCustomer, txtItemBarcode, txtAmtFrom, txtAmtTo };
            for (int i = 0; i < boxes.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Left = 10, Top = 13 + i * 30, Width = 90 });
                boxes[i].SetBounds(105, 10 + i * 30, boxes[i] == txtCustomer ? 165 : 200, 22);
            }
            btnCustomer.SetBounds(275, 99, 30, 23);
            btnSearch.SetBounds(105, 220, 95, 30);
            btnClose.SetBounds(210, 220, 95, 30);

            Controls.AddRange(boxes);
            Controls.AddRange(new Control[] { btnCustomer, btnSearch, btnClose });
            Size = new System.Drawing.Size(320, 265);
            InitialFocus = txtBillNo;
            ResumeLayout(false);
        }

        private void btnCustomer_Click(object sender, System.EventArgs e)
        {
            _pmodel.LookUpCustomer();
            txtCustomer.Text = _pmodel.CustomerName;
        }

        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            _pmodel.BillSearchFrom = dtFrom.Checked ? dtFrom.Value.Date : (System.DateTime?)null;
            _pmodel.BillSearchUpto = dtUpto.Checked ? dtUpto.Value.Date : (System.DateTime?)null;
            _pmodel.BillNo = txtBillNo.Text.Trim();
            // A customer typed over the looked up one is searched by name.
            if (txtCustomer.Text != _pmodel.CustomerName)
                _pmodel.CustomerId = null;
            _pmodel.CustomerName = txtCustomer.Text.Trim();
            _pmodel.ItemBarcode = txtItemBarcode.Text.Trim();
            _pmodel.NetamtFrom = txtAmtFrom.Text.Trim();
            _pmodel.NetamtTo = txtAmtTo.Text.Trim();
            _pmodel.ShowBills();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
