using DevExpress.XtraEditors;

namespace VeldeBex.Windows.Forms
{
    /// <summary>A presenter seen by its host: the control it drives, to show in a form or panel.</summary>
    public interface IUIPresenter
    {
        XtraUserControl UI { get; set; }
    }
}
