/*
 * Builds a fixed modal dialog in code that shows its message in red and closes only when its
 * button is clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Common.ItemScan.UI.WinForm
{
    /// <summary>
    /// Modal stop after a rejected scan: further entries wait until the user clicks Acknowledge
    /// (a scanner's Enter keys do not close it).
    /// </summary>
    public class PauseEntry : Form
    {
        private readonly Label lblMessage;
        private readonly Button btnAcknowledge;

        public PauseEntry()
            : this("The scanned entry was rejected. All further entries are rejected until you click the 'Acknowledge' button.")
        {
        }

        public PauseEntry(string message)
        {
            Text = "Entry Paused";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            // Without a control box the title bar offers no close button.
            ControlBox = false;
            ClientSize = new Size(420, 130);
            // KeyPreview lets the form's OnKeyDown see each key before the focused control does,
            // which the key filter below needs.
            KeyPreview = true;

            lblMessage = new Label { Text = message, Location = new Point(12, 12), Size = new Size(396, 70), ForeColor = Color.Red };
            btnAcknowledge = new Button { Text = "&Acknowledge", Location = new Point(300, 92), Width = 108 };
            // Setting DialogResult closes a form shown with ShowDialog, and the caller gets OK.
            btnAcknowledge.Click += (s, e) => DialogResult = DialogResult.OK;
            Controls.Add(lblMessage);
            Controls.Add(btnAcknowledge);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Keys from the scanner are swallowed; only a click acknowledges.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Clears the focus once the window appears, so no control, the button included, holds
            // it.
            ActiveControl = null;
        }
    }
}
