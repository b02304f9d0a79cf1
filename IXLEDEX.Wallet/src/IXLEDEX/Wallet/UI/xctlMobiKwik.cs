/*
 * User control for the designer-built wallet form: on load it focuses the mobile number box, and
 * Return on the control becomes a Tab to step through fields.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace IXLEDEX.Wallet.UI
{
    public partial class xctlMobiKwik : XtraUserControl
    {
        public xctlMobiKwik()
        {
            InitializeComponent();
        }

        private void xctlMobiKwik_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                SendKeys.Send("{TAB}");
        }

        private void xctlMobiKwik_Load(object sender, EventArgs e)
        {
            xctlMobileNumber.Focus();
        }
    }
}
