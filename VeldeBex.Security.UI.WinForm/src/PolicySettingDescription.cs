/*
 * Shows, read-only, the name and description of one setting, read from a LocalPolicyPresentation
 * once when the view is built. Close, or Escape from the parent window, removes the view from its
 * host region.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VeldeBex.Security.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex.Security.UI.WinForm
{
    /// <summary>
    /// Shows the name and description of the current available setting of a local policy:
    /// a user setting ("U") or a system setting ("S"). Opened in the modal "SettingDescription"
    /// region by LocalPolicyPresentation.
    /// </summary>
    public class PolicySettingDescription : ViewPart
    {
        private Label lblName;
        private TextBox txtName;
        private TextBox txtDescription;
        private VeldeBexC1Button btnClose;

        public PolicySettingDescription(LocalPolicyPresentation pmodel, string settingType)
        {
            InitializeComponent();
            if (pmodel == null) throw new ArgumentNullException("pmodel");

            // The comparison ignores case, so "S" or "s" selects the system setting; any other
            // value, including null or "U", selects the user setting.
            bool system = string.Equals(settingType, "S", StringComparison.OrdinalIgnoreCase);
            DisplayName = system ? "System Setting Description" : "User Setting Description";
            txtName.Text = system ? pmodel.CurrentAvailableSystemSettingName : pmodel.CurrentAvailableUserSettingName;
            txtDescription.Text = system ? pmodel.CurrentAvailableSystemSettingDescription : pmodel.CurrentAvailableUserSettingDescription;
            CancelButton = btnClose;
            InitialFocus = btnClose;
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing goes only through HostRegion, so the view must be hosted in a region when
            // Close is clicked.
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void InitializeComponent()
        {
            lblName = new Label();
            txtName = new TextBox();
            txtDescription = new TextBox();
            btnClose = new VeldeBexC1Button();
            SuspendLayout();

            lblName.AutoSize = true;
            lblName.Location = new Point(12, 15);
            lblName.Text = "Setting:";

            txtName.Location = new Point(80, 12);
            txtName.Name = "txtName";
            txtName.ReadOnly = true;
            txtName.Size = new Size(308, 20);
            txtName.TabStop = false;

            txtDescription.Location = new Point(12, 42);
            txtDescription.Multiline = true;
            txtDescription.Name = "txtDescription";
            txtDescription.ReadOnly = true;
            txtDescription.ScrollBars = ScrollBars.Vertical;
            txtDescription.Size = new Size(376, 150);
            txtDescription.TabStop = false;

            btnClose.Location = new Point(288, 202);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(100, 30);
            btnClose.TabIndex = 0;
            btnClose.Text = "&Close";
            btnClose.Click += new EventHandler(btnClose_Click);

            Controls.AddRange(new Control[] { lblName, txtName, txtDescription, btnClose });
            Name = "PolicySettingDescription";
            Size = new Size(400, 244);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
