/*
 * Shows a promotion's description text in a read-only style dialog. The text is set once from the
 * constructor argument, and the view can be closed by the Close button or Escape. Neither path
 * sets a DialogResult on the host form.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.Unity;


using IXLEDEX.POS.Invoice.Business;


using VeldeBex.EventBroker;

using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Types;
using VeldeBex.Security;

using IXLEDEX.Common;
using IXLEDEX.POS.Terminal.UI;

namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class PromoDescriptionPresenter : PresenterBase
    {

        xctlPromoDescription _ui = null;
        string _promoDescription = "";

        public PromoDescriptionPresenter(string promoDescription)
        {
            base.UI = new xctlPromoDescription();
            _ui = (xctlPromoDescription)base.UI;

            _ui.KeyDown += _ui_KeyDown;
            
            // The text comes from the constructor parameter, not from the _promoDescription field.
            _ui.txtPromoDescription.Text = promoDescription;

            _ui.btnClose.Click += btnClose_Click;
        }

        void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            _ui.FindForm().Close();
        }
    }
}
