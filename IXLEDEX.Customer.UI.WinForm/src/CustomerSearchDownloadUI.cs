/*
 * A view for searching customers and downloading the selected one. It resolves an ICustomer once
 * and binds the grid to a single CustomerWebDataTable that each search clears and refills. The
 * search method is chosen by ThirdPartyLoyalty: EMR and ERP each have their own method, and every
 * other value uses the general search. Download reads CustomerId, plus LPCardNo when that column
 * exists, from the current grid row and passes them to DownLoad. Closing the view detaches the
 * grid and disposes the customer object.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.Customer;
using NPOS.Types.Customer.CustomerSearch;

namespace IXLEDEX.Customer.UI.WinForm
{
    /// <summary>
    /// Searches the customers of the web database by name, mobile and card (or membership number
    /// under a third-party loyalty) and downloads the chosen one with its cards and benefits.
    /// </summary>
    public class CustomerSearchDownloadUI : ViewPart
    {
        /// <summary>
        /// Used by every search and download, and disposed and nulled in ViewPart_Closing.
        /// </summary>
        private ICustomer _customer;
        /// <summary>
        /// The grid stays bound to this one table for the view's lifetime, so searches refill it
        /// instead of replacing it.
        /// </summary>
        private CustomerWebDataTable _found;
        private TextBox txtName;
        private TextBox txtMobile;
        private TextBox txtCardNo;
        private DataGridView grdCustomers;
        private Button btnSearch;
        private Button btnDownload;
        private Button btnClose;

        public CustomerSearchDownloadUI()
        {
            // Resolved before InitializeComponent, which reads ThirdPartyLoyalty for the card
            // caption and the object's type for the Download permission check.
            _customer = Unity.Instance.Resolve<ICustomer>();
            _found = new CustomerWebDataTable();
            DisplayName = "Customer Search and Download";
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            bool thirdParty = _customer.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR || _customer.ThirdPartyLoyalty == ThirdPartyLoyalty.ERP;
            Label lblName = new Label { Text = "Name", Left = 8, Top = 12, Width = 60 };
            txtName = new TextBox { Left = 70, Top = 8, Width = 140 };
            Label lblMobile = new Label { Text = "Mobile", Left = 216, Top = 12, Width = 50 };
            txtMobile = new TextBox { Left = 268, Top = 8, Width = 110 };
            Label lblCard = new Label { Text = thirdParty ? "Membership" : "Card No", Left = 384, Top = 12, Width = 70 };
            txtCardNo = new TextBox { Left = 456, Top = 8, Width = 110 };
            btnSearch = new Button { Text = "Search", Left = 572, Top = 7, Width = 60 };
            grdCustomers = new DataGridView { Left = 8, Top = 40, Width = 624, Height = 300, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            btnDownload = new Button { Text = "Download", Left = 450, Top = 348, Width = 88 };
            btnClose = new Button { Text = "Close", Left = 544, Top = 348, Width = 88 };
            btnSearch.Click += new EventHandler(btnSearch_Click);
            btnDownload.Click += new EventHandler(btnDownload_Click);
            btnClose.Click += new EventHandler(btnClose_Click);
            grdCustomers.DataSource = _found;
            btnDownload.Enabled = AuthorizationRules.CanCreateObject(_customer.GetType()) || AuthorizationRules.CanEditObject(_customer.GetType());
            Controls.AddRange(new Control[] { lblName, txtName, lblMobile, txtMobile, lblCard, txtCardNo, btnSearch, grdCustomers, btnDownload, btnClose });
            Width = 640;
            Height = 380;
            CancelButton = btnClose;
            InitialFocus = txtName;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing first stops results from piling up across searches. Merging into the
                // bound table keeps the grid's DataSource unchanged.
                _found.Clear();
                if (_customer.ThirdPartyLoyalty == ThirdPartyLoyalty.EMR)
                    _found.Merge(_customer.SearchEMREnabledCustomers(txtName.Text, txtMobile.Text, txtCardNo.Text));
                else if (_customer.ThirdPartyLoyalty == ThirdPartyLoyalty.ERP)
                    _found.Merge(_customer.SearchEREnabledCustomers(txtName.Text, txtMobile.Text, txtCardNo.Text));
                else
                    _found.Merge(_customer.SearchCustomers(txtName.Text, txtMobile.Text, txtCardNo.Text));
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow. The bare throw
                // keeps the original stack.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            try
            {
                // The grid has no current row when a search found nothing.
                if (grdCustomers.CurrentRow == null)
                    return;
                System.Data.DataRowView row = (System.Data.DataRowView)grdCustomers.CurrentRow.DataBoundItem;
                string customerId = DBValueToCLRConverter.ToString(row["CustomerId"], "");
                // Result tables may lack the LPCardNo column, and then the card number is empty. A
                // DBNull value also becomes "".
                string cardNo = row.Row.Table.Columns.Contains("LPCardNo") ? DBValueToCLRConverter.ToString(row["LPCardNo"], "") : "";
                // A row without an id is skipped without a message.
                if (customerId.Length == 0)
                    return;
                _customer.DownLoad(customerId, cardNo);
                WindowsHelper.ShowMessage("Download completed successfully", MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        protected override void ViewPart_Closing()
        {
            grdCustomers.DataSource = null;
            // The null check makes a second close harmless.
            if (_customer != null)
            {
                _customer.Dispose();
                _customer = null;
            }
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Close button, so it follows the same removal path.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
