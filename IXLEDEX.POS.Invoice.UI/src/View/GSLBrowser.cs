using System.Drawing;
using System.Windows.Forms;

namespace IXLEDEX.POS.Invoice.UI
{
    /// <summary>
    /// The browser EMRRedemptionPresenter opens on the EMR redemption page, written from its
    /// calls: ShowURL shows the page modally; RedemptionResponse holds the page's reply (the text
    /// of the page it ends on), empty when it is closed without one; UnloadBrowser
    /// lets it go.
    /// </summary>
    public class GSLBrowser : Form
    {
        private WebBrowser browser;

        public GSLBrowser()
        {
            browser = new WebBrowser();
            browser.Dock = DockStyle.Fill;
            Controls.Add(browser);
            Text = "Redemption";
            Size = new Size(900, 700);
            StartPosition = FormStartPosition.CenterScreen;
            RedemptionResponse = string.Empty;
        }

        public string RedemptionResponse { get; private set; }

        public void ShowURL(string url)
        {
            browser.Navigate(url);
            ShowDialog();
            if (browser.Document != null && browser.Document.Body != null)
                RedemptionResponse = browser.Document.Body.InnerText ?? string.Empty;
        }

        public void UnloadBrowser()
        {
            browser.Dispose();
            Dispose();
        }
    }
}
