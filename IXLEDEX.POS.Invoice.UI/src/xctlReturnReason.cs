/*
 * Grid control listing bill items, each with an editable return reason.
 */
namespace IXLEDEX.POS.Invoice.UI
{
    public partial class xctlReturnReason : DevExpress.XtraEditors.XtraUserControl
    {
        public xctlReturnReason()
        {
            // Builds all child controls; their fields stay null until this runs.
            InitializeComponent();
        }
    }
}
