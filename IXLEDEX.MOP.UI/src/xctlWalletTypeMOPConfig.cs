/*
 * Shows a read-only two-column grid of the name/value pairs stored in application settings under
 * the current short code plus "WalletConfig". The host calls load after construction to fill the
 * grid. Cancel or Escape closes the containing form.
 */
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;


namespace IXLEDEX.MOP.UI
{
    public partial class xctlWalletTypeMOPConfig : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Starts empty in load and is replaced only when a stored setting exists.
        /// </summary>
        Dictionary<string, string> dicWalletConfig = null;
        string WalletConfig = string.Empty;
        public xctlWalletTypeMOPConfig(string ShortCode)
        {
            InitializeComponent();
        }

        internal void load(string ShortCode)
        {
            dicWalletConfig = new Dictionary<string, string>();
            // The settings key is the short code with "WalletConfig" appended; for example, "ABC"
            // gives "ABCWalletConfig". With no stored setting, an empty table with no rows is
            // bound.
            if (VeldeBex.AppContext.HasSettings<Dictionary<string, string>>(ShortCode + "WalletConfig"))
                dicWalletConfig = VeldeBex.AppContext.GetSetting<Dictionary<string, string>>(ShortCode + "WalletConfig");

            // If the stored setting is null, the grid is left unbound.
            if (dicWalletConfig != null)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ConfigName");
                dt.Columns.Add("ConfigValue");

                foreach (var item in dicWalletConfig)
                {
                    dt.Rows.Add(item.Key, item.Value);
                }
                grdconfig.DataSource = dt;
            }
        }

        //Method to handle click event of cancel button
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }

        private void xctlWalletTypeMOPConfig_KeyDown(object sender, KeyEventArgs e)
        {
            // Failures go to the "WinFormUIPolicy" exception policy and are rethrown only when
            // that policy asks for it.
            try
            {
                if (e.KeyCode == Keys.Escape)
                    this.FindForm().Close();

                if (e.KeyData == Keys.Escape)
                    this.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
    }
}
