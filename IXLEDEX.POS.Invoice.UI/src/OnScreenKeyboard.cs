/*
 * Hosts a fixed grid of keyboard-key buttons as a reusable control.
 */
namespace IXLEDEX.POS.Invoice.UI
{
    using System.Windows.Forms;

    public partial class OnScreenKeyboard : UserControl
    {
        public OnScreenKeyboard()
        {
            // Creates the sizer and all key buttons; without this the control shows nothing.
            InitializeComponent();
        }
    }
}
