/*
 * Defines the status panel that SignatureDecoderPresenter drives. It has labels for the last
 * update time, status and updater, a numeric box for the new status, a masked password box, and
 * Update and Close buttons.
 */
namespace Common.DataExchange.UI
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using VeldeBex.Windows.Forms.CompositeUI;

    /// <summary>
    /// Controls are internal so that the presenter in the same assembly can read them and attach
    /// its own handlers.
    /// </summary>
    public class xctlSignatureDecoder : VeldeBex.Windows.Forms.CompositeUI.XtraUserControlBase
    {
        internal DevExpress.XtraEditors.GroupControl groupControl4;
        internal DevExpress.XtraEditors.LabelControl lblUpdatedBy;
        internal DevExpress.XtraEditors.LabelControl lblStatus;
        internal DevExpress.XtraEditors.LabelControl labelControl3;
        internal DevExpress.XtraEditors.LabelControl labelControl1;
        internal DevExpress.XtraEditors.TextEdit txtPassword;
        internal DevExpress.XtraEditors.LabelControl labelControl18;
        internal DevExpress.XtraEditors.LabelControl labelControl19;
        internal DevExpress.XtraEditors.SimpleButton btnClose;
        internal DevExpress.XtraEditors.SimpleButton btnUpdate;
        internal DevExpress.XtraEditors.LabelControl labelControl2;
        internal DevExpress.XtraEditors.LabelControl lblLastUpdatedOn;
        internal DevExpress.XtraEditors.TextEdit txtStatus;
        /// <summary>
        /// Starts hidden, because InitializeComponent sets Visible to false.
        /// </summary>
        internal DevExpress.XtraEditors.LabelControl lblValidStatusDetector;
        private IContainer components = null;

        public xctlSignatureDecoder()
        {
            this.InitializeComponent();
        }

        private void btnUpdate_Click(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Designer components are disposed only when disposing is true, and the base class then
        /// releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// txtStatus accepts only an n0 numeric mask of at most 3 characters, which limits the text
        /// the presenter passes to int.Parse. txtPassword shows '*' in place of typed characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.lblValidStatusDetector = new DevExpress.XtraEditors.LabelControl();
            this.txtStatus = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.lblLastUpdatedOn = new DevExpress.XtraEditors.LabelControl();
            this.lblUpdatedBy = new DevExpress.XtraEditors.LabelControl();
            this.lblStatus = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.txtPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnUpdate = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStatus.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl4
            // 
            this.groupControl4.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupControl4.AppearanceCaption.Options.UseFont = true;
            this.groupControl4.Controls.Add(this.lblValidStatusDetector);
            this.groupControl4.Controls.Add(this.txtStatus);
            this.groupControl4.Controls.Add(this.labelControl2);
            this.groupControl4.Controls.Add(this.lblLastUpdatedOn);
            this.groupControl4.Controls.Add(this.lblUpdatedBy);
            this.groupControl4.Controls.Add(this.lblStatus);
            this.groupControl4.Controls.Add(this.labelControl3);
            this.groupControl4.Controls.Add(this.labelControl1);
            this.groupControl4.Controls.Add(this.txtPassword);
            this.groupControl4.Controls.Add(this.labelControl18);
            this.groupControl4.Controls.Add(this.labelControl19);
            this.groupControl4.Location = new System.Drawing.Point(18, 18);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(409, 189);
            this.groupControl4.TabIndex = 0;
            this.groupControl4.Text = "Manage Data Status";
            // 
            // lblValidStatusDetector
            // 
            this.lblValidStatusDetector.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValidStatusDetector.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblValidStatusDetector.Location = new System.Drawing.Point(233, 66);
            this.lblValidStatusDetector.Name = "lblValidStatusDetector";
            this.lblValidStatusDetector.Size = new System.Drawing.Size(105, 13);
            this.lblValidStatusDetector.TabIndex = 57;
            this.lblValidStatusDetector.Text = "Manually changed.";
            this.lblValidStatusDetector.Visible = false;
            // 
            // txtStatus
            // 
            this.txtStatus.EditValue = "";
            this.txtStatus.Location = new System.Drawing.Point(118, 122);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.txtStatus.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtStatus.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtStatus.Properties.Mask.BeepOnError = true;
            this.txtStatus.Properties.Mask.EditMask = "n0";
            this.txtStatus.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.txtStatus.Properties.MaxLength = 3;
            this.txtStatus.Properties.ValidateOnEnterKey = true;
            this.txtStatus.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtStatus.Size = new System.Drawing.Size(166, 20);
            this.txtStatus.TabIndex = 0;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(12, 94);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(83, 13);
            this.labelControl2.TabIndex = 56;
            this.labelControl2.Text = "Last Updated By:";
            // 
            // lblLastUpdatedOn
            // 
            this.lblLastUpdatedOn.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastUpdatedOn.Location = new System.Drawing.Point(118, 38);
            this.lblLastUpdatedOn.Name = "lblLastUpdatedOn";
            this.lblLastUpdatedOn.Size = new System.Drawing.Size(141, 13);
            this.lblLastUpdatedOn.TabIndex = 55;
            this.lblLastUpdatedOn.Text = "10-03-2014, 10:15:00 AM";
            // 
            // lblUpdatedBy
            // 
            this.lblUpdatedBy.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdatedBy.Location = new System.Drawing.Point(118, 94);
            this.lblUpdatedBy.Name = "lblUpdatedBy";
            this.lblUpdatedBy.Size = new System.Drawing.Size(14, 13);
            this.lblUpdatedBy.TabIndex = 50;
            this.lblUpdatedBy.Text = "P1";
            // 
            // lblStatus
            // 
            this.lblStatus.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(118, 66);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(67, 13);
            this.lblStatus.TabIndex = 49;
            this.lblStatus.Text = "-10 : FAILED";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(12, 66);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(96, 13);
            this.labelControl3.TabIndex = 48;
            this.labelControl3.Text = "Last Update Status:";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 38);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(85, 13);
            this.labelControl1.TabIndex = 46;
            this.labelControl1.Text = "Last Updated On:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(118, 149);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this.txtPassword.Properties.Appearance.Options.UseBackColor = true;
            this.txtPassword.Properties.DisplayFormat.FormatString = "**********";
            this.txtPassword.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(166, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // labelControl18
            // 
            this.labelControl18.Location = new System.Drawing.Point(12, 152);
            this.labelControl18.Name = "labelControl18";
            this.labelControl18.Size = new System.Drawing.Size(50, 13);
            this.labelControl18.TabIndex = 43;
            this.labelControl18.Text = "Password:";
            // 
            // labelControl19
            // 
            this.labelControl19.Location = new System.Drawing.Point(12, 125);
            this.labelControl19.Name = "labelControl19";
            this.labelControl19.Size = new System.Drawing.Size(90, 13);
            this.labelControl19.TabIndex = 42;
            this.labelControl19.Text = "Change Status To:";
            // 
            // btnClose
            // 
            this.btnClose.Appearance.Options.UseTextOptions = true;
            this.btnClose.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnClose.Location = new System.Drawing.Point(327, 220);
            this.btnClose.LookAndFeel.UseWindowsXPTheme = true;
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Appearance.Options.UseTextOptions = true;
            this.btnUpdate.Appearance.TextOptions.HotkeyPrefix = DevExpress.Utils.HKeyPrefix.Show;
            this.btnUpdate.Location = new System.Drawing.Point(221, 220);
            this.btnUpdate.LookAndFeel.UseWindowsXPTheme = true;
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(100, 30);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.Text = "&Update";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // xctlSignatureDecoder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupControl4);
            this.Name = "xctlSignatureDecoder";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(445, 264);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.groupControl4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtStatus.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
