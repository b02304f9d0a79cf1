/*
 * Designer-backed user control whose editors and buttons are driven by its presenter.
 */
namespace VeldeBex.Lists.UI.WinForm
{
    public partial class xctlFilterCriteriaBuilderManager : DevExpress.XtraEditors.XtraUserControl
    {
        #region --- Constructors ---

        public xctlFilterCriteriaBuilderManager()
        {
            InitializeComponent();
        }

        #endregion
    }
}
