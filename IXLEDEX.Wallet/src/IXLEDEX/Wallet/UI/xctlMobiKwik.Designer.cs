namespace IXLEDEX.Wallet.UI
{
    partial class xctlMobiKwik
    {
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraSplashScreen.SplashScreenManager xctlSplashScreenManager;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager2;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager3;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager4;
        internal DevExpress.XtraEditors.LabelControl xctllblAmount;
        private System.Windows.Forms.Label lblMobileNo;
        private System.Windows.Forms.Label lblOTP;
        protected internal DevExpress.XtraEditors.TextEdit txtOTP;
        protected internal DevExpress.XtraEditors.SimpleButton btnSendOTP;
        protected internal DevExpress.XtraEditors.LabelControl lblAmount;
        protected internal DevExpress.XtraEditors.SimpleButton btnWithdraw;
        protected internal DevExpress.XtraEditors.TextEdit xctlMobileNumber;
        protected internal DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSendOTP = new DevExpress.XtraEditors.SimpleButton();
            this.lblAmount = new DevExpress.XtraEditors.LabelControl();
            this.btnWithdraw = new DevExpress.XtraEditors.SimpleButton();
            this.xctllblAmount = new DevExpress.XtraEditors.LabelControl();
            this.xctlMobileNumber = new DevExpress.XtraEditors.TextEdit();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblMobileNo = new System.Windows.Forms.Label();
            this.txtOTP = new DevExpress.XtraEditors.TextEdit();
            this.lblOTP = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.xctlMobileNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOTP.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSendOTP
            // 
            this.btnSendOTP.Location = new System.Drawing.Point(246, 32);
            this.btnSendOTP.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.btnSendOTP.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btnSendOTP.Name = "btnSendOTP";
            this.btnSendOTP.Size = new System.Drawing.Size(77, 23);
            this.btnSendOTP.TabIndex = 1;
            this.btnSendOTP.Text = "&Send Request";
            // 
            // lblAmount
            // 
            this.lblAmount.Location = new System.Drawing.Point(92, 11);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(38, 13);
            this.lblAmount.TabIndex = 0;
            this.lblAmount.Text = "<0.00>";
            // 
            // btnWithdraw
            // 
            this.btnWithdraw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWithdraw.Location = new System.Drawing.Point(180, 170);
            this.btnWithdraw.Name = "btnWithdraw";
            this.btnWithdraw.Size = new System.Drawing.Size(84, 23);
            this.btnWithdraw.TabIndex = 0;
            this.btnWithdraw.Text = "&Proceed";
            // 
            // xctllblAmount
            // 
            this.xctllblAmount.Location = new System.Drawing.Point(8, 11);
            this.xctllblAmount.Name = "xctllblAmount";
            this.xctllblAmount.Size = new System.Drawing.Size(44, 13);
            this.xctllblAmount.TabIndex = 189;
            this.xctllblAmount.Text = "Amount: ";
            // 
            // xctlMobileNumber
            // 
            this.xctlMobileNumber.Location = new System.Drawing.Point(92, 35);
            this.xctlMobileNumber.Name = "xctlMobileNumber";
            this.xctlMobileNumber.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.xctlMobileNumber.Properties.Appearance.Options.UseTextOptions = true;
            this.xctlMobileNumber.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.xctlMobileNumber.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.xctlMobileNumber.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.xctlMobileNumber.Properties.Mask.EditMask = "##########";
            this.xctlMobileNumber.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.xctlMobileNumber.Properties.Mask.SaveLiteral = false;
            this.xctlMobileNumber.Properties.Mask.ShowPlaceHolders = false;
            this.xctlMobileNumber.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.xctlMobileNumber.Size = new System.Drawing.Size(148, 20);
            this.xctlMobileNumber.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(270, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "&Cancel";
            // 
            // lblMobileNo
            // 
            this.lblMobileNo.AutoSize = true;
            this.lblMobileNo.Location = new System.Drawing.Point(5, 38);
            this.lblMobileNo.Name = "lblMobileNo";
            this.lblMobileNo.Size = new System.Drawing.Size(81, 13);
            this.lblMobileNo.TabIndex = 192;
            this.lblMobileNo.Text = "Mobile Number:";
            // 
            // txtOTP
            // 
            this.txtOTP.Location = new System.Drawing.Point(92, 61);
            this.txtOTP.Name = "txtOTP";
            this.txtOTP.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.txtOTP.Properties.Appearance.Options.UseTextOptions = true;
            this.txtOTP.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.txtOTP.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtOTP.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.txtOTP.Properties.Mask.EditMask = "f0";
            this.txtOTP.Properties.Mask.SaveLiteral = false;
            this.txtOTP.Properties.Mask.ShowPlaceHolders = false;
            this.txtOTP.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.txtOTP.Size = new System.Drawing.Size(148, 20);
            this.txtOTP.TabIndex = 2;
            // 
            // lblOTP
            // 
            this.lblOTP.AutoSize = true;
            this.lblOTP.Location = new System.Drawing.Point(5, 64);
            this.lblOTP.Name = "lblOTP";
            this.lblOTP.Size = new System.Drawing.Size(31, 13);
            this.lblOTP.TabIndex = 195;
            this.lblOTP.Text = "OTP:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::IXLEDEX.Wallet.Properties.Resources.Mobikwik_Logo;
            this.pictureBox1.Location = new System.Drawing.Point(272, 6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(82, 27);
            this.pictureBox1.TabIndex = 197;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.xctlMobileNumber);
            this.panel1.Controls.Add(this.lblAmount);
            this.panel1.Controls.Add(this.txtOTP);
            this.panel1.Controls.Add(this.btnSendOTP);
            this.panel1.Controls.Add(this.lblOTP);
            this.panel1.Controls.Add(this.lblMobileNo);
            this.panel1.Controls.Add(this.xctllblAmount);
            this.panel1.Location = new System.Drawing.Point(8, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(346, 125);
            this.panel1.TabIndex = 0;
            // 
            // xctlMobiKwik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnWithdraw);
            this.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.Name = "xctlMobiKwik";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(363, 201);
            this.Load += new System.EventHandler(this.xctlMobiKwik_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xctlMobiKwik_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.xctlMobileNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtOTP.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
