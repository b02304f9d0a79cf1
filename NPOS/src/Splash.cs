/*
 * Builds a borderless start form in code. A title label docked at the top shows the application
 * name, and a details label fills the rest with the software version, the head-office
 * compatibility value and, when known, the store name. The two-second timer starts only when the
 * form is first shown, so the delay counts from display, not from construction. A timer tick, a
 * click on the form or either label, or any key all go through CloseSplash.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace NPOSMain
{
    /// <summary>
    /// Start screen with the program name, versions and store; closes itself after two seconds
    /// or on a click or key.
    /// </summary>
    public class Splash : Form
    {
        private Label lblTitle;
        private Label lblDetails;
        private Timer tmrClose;

        public Splash()
        {
            lblTitle = new Label();
            lblDetails = new Label();
            tmrClose = new Timer();
            SuspendLayout();

            lblTitle.Dock = DockStyle.Top;
            lblTitle.Font = new Font("Microsoft Sans Serif", 20F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitle.Height = 70;
            lblTitle.Text = AppContext.ApplicationName;
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;

            lblDetails.Dock = DockStyle.Fill;
            lblDetails.TextAlign = ContentAlignment.TopCenter;
            // The store line is added only when _myStoreInfo exists and has a non-empty StoreName.
            // Otherwise the version line is followed directly by a blank line and "Starting...".
            lblDetails.Text = "Version " + Program.SWVersion + ", HO compatibility: " + Program.CP
                + (Program._myStoreInfo != null && !string.IsNullOrEmpty(Program._myStoreInfo.StoreName)
                    ? Environment.NewLine + Program._myStoreInfo.StoreName : string.Empty)
                + Environment.NewLine + Environment.NewLine + "Starting...";

            tmrClose.Interval = 2000;
            tmrClose.Tick += new EventHandler(CloseSplash);

            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(420, 180);
            // lblDetails is added before lblTitle because docking lays out controls in reverse
            // z-order. The Top label takes its 70 pixels first, and the Fill label gets the
            // remaining space.
            Controls.Add(lblDetails);
            Controls.Add(lblTitle);
            FormBorderStyle = FormBorderStyle.None;
            // KeyPreview lets the form's own KeyDown handler see every key, so any key press
            // closes the splash.
            KeyPreview = true;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = AppContext.ApplicationName;
            Shown += delegate { tmrClose.Start(); };
            Click += new EventHandler(CloseSplash);
            lblTitle.Click += new EventHandler(CloseSplash);
            lblDetails.Click += new EventHandler(CloseSplash);
            KeyDown += delegate { CloseSplash(this, EventArgs.Empty); };
            ResumeLayout(false);
        }

        private void CloseSplash(object sender, EventArgs e)
        {
            // The timer is stopped before Close so that a later tick cannot call Close again on a
            // form that is already closing.
            tmrClose.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The timer was created without a component container, so the form must dispose of it
            // here.
            if (disposing)
                tmrClose.Dispose();
            base.Dispose(disposing);
        }
    }
}
