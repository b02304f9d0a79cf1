/*
 * Builds a fixed-size window whose read-only grid shows the API transaction log returned for one
 * GUID. The bill number only labels the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IXLEDEX.POSBillModification.DataAccess.SQL;

namespace IXLEDEX.POSBillModification.UI
{
    /// <summary>
    /// The EMR API calls made for a bill (its transaction GUID): request and response, by request
    /// time, read-only.
    /// </summary>
    public class EMRAPITransactionLog : Form
    {
        private readonly DataGridView grdLog = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };
        private readonly Button btnClose = new Button { Text = "&Close", Dock = DockStyle.Bottom };

        public EMRAPITransactionLog(string guid, string billNo)
        {
            Text = "API Transaction Log - Bill No. " + billNo;
            Size = new Size(760, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            // The grid is added before the button, so the bottom-docked button is laid out first
            // and the filled grid leaves room for it.
            Controls.Add(grdLog);
            Controls.Add(btnClose);
            btnClose.Click += (s, e) => Close();
            // Setting CancelButton lets Escape close the window through the same button.
            CancelButton = btnClose;

            // Only the first table of the returned data set is bound.
            grdLog.DataSource = new POSBillModificationDataAccess().GetAPITransactionLog(guid).Tables[0];
        }
    }
}
