/*
 * Scanner view whose child controls are created by the designer's InitializeComponent.
 */
using VeldeBex.Windows.Forms.CompositeUI;

namespace RFIDReader.UI.WinForm
{
    public partial class xctlRFIDScanner : XtraUserControlBase
    {
        public xctlRFIDScanner()
        {
            InitializeComponent();
        }
    }
}
