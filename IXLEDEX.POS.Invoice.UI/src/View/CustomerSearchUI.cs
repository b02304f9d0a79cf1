/*
 * Searches the store's customers and tags the chosen one to the current bill. Its customer,
 * invoice and terminal services come from Unity directly. Each search replaces the whole grid
 * through ShowFound, which reshapes the returned table before binding it. Tagging reads the grid's
 * current row through the shared BindingSource. Errors in search and tag go to the WinFormUIPolicy
 * exception policy and are rethrown only when that policy asks for it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.Customer;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The view part of the task pads' and InvoicePresentation's customer search, written from its callers: they resolve it through Unity
    /// (the overrides reach its presentation model's constructor) and show it in a region; they
    /// call nothing else of it. No presentation model of its own stands in the first commit: it
    /// searches the store's customers by name, mobile and card number (the POS customer's
    /// SearchCustomers), lists them in a grid and tags the chosen one to the bill (the invoice's
    /// AssignCustomer, as the customer addition's tagging does), laid out plainly.
    /// </summary>
    public class CustomerSearchUI : ViewPart
    {
        private IPOSCustomer _customer;
        private IInvoice _invoice;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// The table now shown; each search replaces it.
        /// </summary>
        private POSBillItemCollection.CustomersDataTable _found;
        /// <summary>
        /// This one binding source is reused for every result table and supplies the current row
        /// that tagging reads.
        /// </summary>
        private BindingSource _foundBindingSource;
        private TextBox txtName;
        private TextBox txtMobile;
        private TextBox txtCardNo;
        private Button btnSearch;
        private VeldeBexFlexGrid flexList;
        private Button btnTag;
        private Button btnClose;

        public CustomerSearchUI()
        {
            _customer = Unity.Instance.Resolve<IPOSCustomer>();
            _invoice = Unity.Instance.Resolve<IInvoice>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
            _foundBindingSource = new BindingSource();
            InitializeComponent();
            Name = "CustomerSearchUI";
            DisplayName = "Customer Search";
            // Starts from an empty table so the grid has its columns from the start. With no rows,
            // Current stays null and Tag does nothing.
            ShowFound(new POSBillItemCollection.CustomersDataTable());
        }

        private void InitializeComponent()
        {
            txtName = new TextBox();
            txtMobile = new TextBox();
            txtCardNo = new TextBox();
            btnSearch = new Button();
            flexList = new VeldeBexFlexGrid();
            btnTag = new Button();
            btnClose = new Button();
            Panel boxes = new Panel();
            SuspendLayout();

            txtName.Name = "txtName";
            txtMobile.Name = "txtMobile";
            txtCardNo.Name = "txtCardNo";
            string[] captions = { "Name", "Mobile", "Card No." };
            TextBox[] texts = { txtName, txtMobile, txtCardNo };
            for (int i = 0; i < texts.Length; i++)
            {
                boxes.Controls.Add(new Label { Text = captions[i], Left = 10, Top = 13 + i * 30, Width = 70 });
                texts[i].SetBounds(85, 10 + i * 30, 200, 22);
                boxes.Controls.Add(texts[i]);
            }
            btnSearch.Name = "btnSearch";
            btnSearch.Text = "Search";
            btnSearch.SetBounds(85, 100, 95, 30);
            btnSearch.Click += new EventHandler(btnSearch_Click);
            boxes.Controls.Add(btnSearch);
            boxes.Dock = DockStyle.Top;
            boxes.Height = 140;

            flexList.Name = "flexList";
            flexList.Dock = DockStyle.Fill;
            flexList.AllowEditing = false;
            btnTag.Name = "btnTag";
            btnTag.Dock = DockStyle.Bottom;
            btnTag.Height = 30;
            btnTag.Text = "Tag to Bill";
            btnTag.Click += new EventHandler(btnTag_Click);
            btnClose.Name = "btnClose";
            btnClose.Dock = DockStyle.Bottom;
            btnClose.Height = 30;
            btnClose.Text = "Close";
            btnClose.Click += new EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { flexList, boxes, btnTag, btnClose });
            Size = new System.Drawing.Size(420, 400);
            InitialFocus = txtMobile;
            ResumeLayout(false);
        }

        /// <summary>The customers found, with their name, mobile, card and where they were found.</summary>
        private void ShowFound(POSBillItemCollection.CustomersDataTable found)
        {
            _found = found;
            Utilities.AddTableProperty(_found, ExtendedTableProperties.ListMode, true);
            // Every column is hidden first, so only the four named below show.
            foreach (DataColumn column in _found.Columns)
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Visible, false);
            string[] shown = { "CustomerName", "Mobile", "LPCardNo", "Location" };
            string[] shownCaptions = { "Name", "Mobile", "Card No.", "Location" };
            // Percent widths that add up to 100 (35 + 25 + 25 + 15).
            int[] widths = { 35, 25, 25, 15 };
            for (int i = 0; i < shown.Length; i++)
            {
                // Each of the four names must be a column of the returned table. A missing name
                // yields null from the column indexer and fails at SetOrdinal.
                Utilities.AddColumnProperty(_found.Columns[shown[i]], ExtendedColumnProperties.Visible, true);
                Utilities.AddColumnProperty(_found.Columns[shown[i]], ExtendedColumnProperties.Caption, shownCaptions[i]);
                Utilities.AddColumnProperty(_found.Columns[shown[i]], ExtendedColumnProperties.WidthInPercentage, widths[i]);
                // SetOrdinal(i) moves the column to position i, so the shown columns lead in the
                // order listed.
                _found.Columns[shown[i]].SetOrdinal(i);
            }
            _foundBindingSource.DataSource = _found;
            flexList.SetDataBinding(_foundBindingSource, "");
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // The three criteria are trimmed, so a box holding only spaces is passed as empty.
                ShowFound(_customer.SearchCustomers(txtName.Text.Trim(), txtMobile.Text.Trim(), txtCardNo.Text.Trim(), false, false));
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy wants a rethrow; the bare throw
                // keeps the original stack trace.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnTag_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is selected, for example after a search that found no one.
                if (_foundBindingSource.Current == null)
                    return;
                DataRow row = ((DataRowView)_foundBindingSource.Current).Row;
                // A null CustomerId reads as an empty string. The terminal's IsCRMIntegrated flag
                // travels with the assignment.
                _invoice.AssignCustomer(CustomerInfo.Get(DBValueToCLRConverter.ToString(row["CustomerId"], "")), _terminal.IsCRMIntegrated);
                // The view closes only after AssignCustomer returns; if it throws, the search
                // stays open.
                HostRegion.RemoveView(RegisteredName, true);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

        protected override void ViewPart_Closing()
        {
            // After the first close the field is null, so the customer service is disposed only
            // once.
            if (_customer == null)
                return;
            _customer.Dispose();
            _customer = null;
        }
    }
}
