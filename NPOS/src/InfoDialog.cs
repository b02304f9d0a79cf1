/*
 * Builds a fixed-size dialog with a read-only, scrollable message above a bottom button row laid
 * out right to left. Close therefore sits at the right edge, and buttons that subclasses add
 * through AddButton appear to its left. Subclasses can replace the shown text through MessageText.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NPOSMain
{
    /// <summary>
    /// Base of the startup's information dialogs: a read-only text and a button row whose first
    /// button is Close.
    /// </summary>
    public class InfoDialog : Form
    {
        private TextBox txtMessage;
        private FlowLayoutPanel pnlButtons;
        private Button btnClose;

        public InfoDialog(string caption, string message)
        {
            txtMessage = new TextBox();
            pnlButtons = new FlowLayoutPanel();
            btnClose = new Button();
            SuspendLayout();

            txtMessage.BorderStyle = BorderStyle.None;
            txtMessage.BackColor = SystemColors.Control;
            txtMessage.Dock = DockStyle.Fill;
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.TabStop = false;
            // Null becomes empty. "\r\n" is first reduced to "\n", and then every "\n" becomes
            // Environment.NewLine, so text with lone "\n" still breaks into lines in the box.
            txtMessage.Text = (message ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

            // Clicking Close ends a modal ShowDialog with Cancel, and Enter and Escape do the
            // same, since Close is both AcceptButton and CancelButton.
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(90, 25);
            btnClose.Text = "&Close";

            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 37;
            pnlButtons.Padding = new Padding(6);
            pnlButtons.Controls.Add(btnClose);

            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(480, 200);
            // The Fill box is added before the Bottom panel because docking lays out later-added
            // controls first, so the panel's strip is reserved before the text fills the rest.
            Controls.Add(txtMessage);
            Controls.Add(pnlButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Padding = new Padding(12, 12, 12, 0);
            StartPosition = FormStartPosition.CenterScreen;
            Text = caption;
            ResumeLayout(false);
        }

        /// <summary>
        /// Adds a button left of the earlier ones.
        /// </summary>
        protected Button AddButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Size = new Size(130, 25);
            button.Text = text;
            // The new button has no DialogResult, so the form stays open unless the caller's
            // handler closes it.
            button.Click += click;
            pnlButtons.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// The text shown.
        /// </summary>
        protected string MessageText
        {
            get { return txtMessage.Text; }
            // Unlike the constructor, this stores the value as given, without converting lone
            // "\n".
            set { txtMessage.Text = value; }
        }
    }
}
