/*
 * Edits the organisation-wide policy through a MasterPolicyPresentation. BindControls binds two
 * grids to the model's user and system setting lists. It also binds each description box, the Save
 * button's Enabled state and the display name to model properties. ViewPart_Showing calls
 * Model.Get to load the values. Save converts the schedule strings in both grids and then calls
 * Model.Save, Cancel calls CancelChanges, and both run through RunWithPolicy. The layout is built
 * in code by InitializeComponent with two small factory helpers.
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
    /// The master policy screen (Administration): the user settings and the system settings of
    /// the organisation-wide policy in two grids whose values are edited in place, each with the
    /// description of its current setting. Save stores the values, Cancel reloads them.
    /// </summary>
    public class MasterPolicy : RecordView<MasterPolicyPresentation>
    {
        private TabControl tabSettings;
        private TabPage tabUserSettings;
        private TabPage tabSystemSettings;
        private VeldeBexFlexGrid flexUserSettings;
        private VeldeBexFlexGrid flexSystemSettings;
        private TextBox txtUserSettingDescription;
        private TextBox txtSystemSettingDescription;
        private VeldeBexC1Button btnSave;
        private VeldeBexC1Button btnCancel;
        private VeldeBexC1Button btnClose;
        private Panel panelButtons;

        public MasterPolicy(MasterPolicyPresentation pmodel)
            : base(pmodel, null)
        {
            InitializeComponent();
        }

        protected override void BindControls()
        {
            // The empty data member binds each grid to the whole list object.
            flexUserSettings.SetDataBinding(Model.UserSettings, "");
            flexSystemSettings.SetDataBinding(Model.SystemSettings, "");
            // Called after binding so the grid's columns match the bound list; the Contains check
            // leaves a grid without that column untouched.
            SetNameColumnReadOnly(flexUserSettings);
            SetNameColumnReadOnly(flexSystemSettings);
            txtUserSettingDescription.DataBindings.Add("Text", Model, "UserSettingsDescription");
            txtSystemSettingDescription.DataBindings.Add("Text", Model, "SystemSettingsDescription");
            btnSave.DataBindings.Add("Enabled", Model, "SaveEnabled");
            this.DataBindings.Add("DisplayName", Model, "DisplayName");
        }

        /// <summary>Only the values are edited; the setting names stay as they are.</summary>
        private static void SetNameColumnReadOnly(VeldeBexFlexGrid grid)
        {
            if (grid.Cols.Contains("PolicySettingName"))
                grid.Cols["PolicySettingName"].AllowEditing = false;
        }

        #region Overridden members
        protected override void ViewPart_Showing()
        {
            Model.Get();
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape in the host window acts like a click on Close.
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }
        #endregion

        #region Event handlers
        private void btnSave_Click(object sender, EventArgs e)
        {
            RunWithPolicy(delegate
            {
                // The conversion runs before Model.Save so that it applies to the values being
                // saved.
                flexUserSettings.TranslateScheduleStringToCron();
                flexSystemSettings.TranslateScheduleStringToCron();
                Model.Save();
            });
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            RunWithPolicy(Model.CancelChanges);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseView();
        }
        #endregion

        /// <summary>
        /// Each button is 100 by 30, 8 pixels down in the 46-pixel panel, and is anchored to the
        /// bottom plus the given side. For example, Close at x 642 with Right ends at 742, so it
        /// stays 8 pixels from the right edge of the 750-wide panel as the panel resizes.
        /// </summary>
        private static VeldeBexC1Button NewButton(string name, string text, int x, AnchorStyles anchor, int tabIndex)
        {
            VeldeBexC1Button button = new VeldeBexC1Button();
            button.Anchor = AnchorStyles.Bottom | anchor;
            button.Location = new Point(x, 8);
            button.Name = name;
            button.Size = new Size(100, 30);
            button.TabIndex = tabIndex;
            button.Text = text;
            return button;
        }

        private static TabPage NewSettingsPage(string name, string text, VeldeBexFlexGrid grid, TextBox description)
        {
            TabPage page = new TabPage(text);
            page.Name = name;
            page.Padding = new Padding(8);

            grid.Dock = DockStyle.Fill;
            grid.Name = name + "Grid";
            grid.TabIndex = 0;

            description.Dock = DockStyle.Bottom;
            description.Multiline = true;
            description.ReadOnly = true;
            description.Height = 60;
            description.Name = name + "Description";
            description.TabStop = false;

            // The grid is added before the description, so the Bottom-docked box takes its 60
            // pixels first and the Fill-docked grid gets the rest of the page.
            page.Controls.Add(grid);
            page.Controls.Add(description);
            return page;
        }

        private void InitializeComponent()
        {
            flexUserSettings = new VeldeBexFlexGrid();
            flexSystemSettings = new VeldeBexFlexGrid();
            txtUserSettingDescription = new TextBox();
            txtSystemSettingDescription = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(flexUserSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(flexSystemSettings)).BeginInit();
            SuspendLayout();

            tabUserSettings = NewSettingsPage("tabUserSettings", "User Settings", flexUserSettings, txtUserSettingDescription);
            tabSystemSettings = NewSettingsPage("tabSystemSettings", "System Settings", flexSystemSettings, txtSystemSettingDescription);

            tabSettings = new TabControl();
            tabSettings.Dock = DockStyle.Fill;
            tabSettings.Name = "tabSettings";
            tabSettings.TabIndex = 0;
            tabSettings.TabPages.Add(tabUserSettings);
            tabSettings.TabPages.Add(tabSystemSettings);

            btnSave = NewButton("btnSave", "&Save", 8, AnchorStyles.Left, 1);
            btnSave.Click += new EventHandler(btnSave_Click);
            btnCancel = NewButton("btnCancel", "C&ancel", 114, AnchorStyles.Left, 2);
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnClose = NewButton("btnClose", "&Close", 642, AnchorStyles.Right, 3);
            btnClose.Click += new EventHandler(btnClose_Click);

            panelButtons = new Panel();
            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.Name = "panelButtons";
            panelButtons.Size = new Size(750, 46);
            panelButtons.Controls.Add(btnSave);
            panelButtons.Controls.Add(btnCancel);
            panelButtons.Controls.Add(btnClose);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabSettings);
            Controls.Add(panelButtons);
            Name = "MasterPolicy";
            Padding = new Padding(5);
            Size = new Size(750, 520);
            ((System.ComponentModel.ISupportInitialize)(flexUserSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(flexSystemSettings)).EndInit();
            ResumeLayout(false);
        }
    }
}
