using System.Windows.Forms;
using VeldeBex.AppSettings.UI.WinForm.Presentation;

namespace VeldeBex.AppSettings.UI.WinForm
{
    /// <summary>
    /// The settings page in a window of its own, as the Scheduled Jobs page's job log button
    /// (054 WinJobPresentation.ViewJobLog) resolves it: the Form "AppSettingsUI", its settings
    /// narrowed to one job by the jobName given to the presentation.
    /// </summary>
    public class AppSettingsUI : Form
    {
        public AppSettingsUI(AppSettingsPresentation pmodel)
        {
            AppSettings page = new AppSettings(pmodel);
            Text = pmodel.DisplayName;
            ClientSize = page.Size;
            StartPosition = FormStartPosition.CenterParent;
            page.Dock = DockStyle.Fill;
            Controls.Add(page);
            Load += delegate { pmodel.Get(); };
        }
    }
}
