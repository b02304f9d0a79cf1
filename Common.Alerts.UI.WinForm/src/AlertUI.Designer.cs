namespace Common.Alerts.UI.WinForm
{
    partial class AlertUI
    {
     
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
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.chkShowAlert = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtSender = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnPrevious = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnNext = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtAlertTime = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPriority = new System.Windows.Forms.TextBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtAlert = new System.Windows.Forms.TextBox();
            this.flexAlert = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAlert)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(381, 472);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // chkShowAlert
            // 
            this.chkShowAlert.AutoSize = true;
            this.chkShowAlert.Location = new System.Drawing.Point(11, 199);
            this.chkShowAlert.Name = "chkShowAlert";
            this.chkShowAlert.Size = new System.Drawing.Size(157, 17);
            this.chkShowAlert.TabIndex = 7;
            this.chkShowAlert.Text = "Do not show this alert again";
            this.chkShowAlert.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(8, 208);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(473, 250);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtSender);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.btnPrevious);
            this.tabPage1.Controls.Add(this.btnNext);
            this.tabPage1.Controls.Add(this.txtAlertTime);
            this.tabPage1.Controls.Add(this.chkShowAlert);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtPriority);
            this.tabPage1.Controls.Add(this.txtCode);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.txtAlert);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(5);
            this.tabPage1.Size = new System.Drawing.Size(465, 224);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Alert Information:";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtSender
            // 
            this.txtSender.BackColor = System.Drawing.SystemColors.Window;
            this.txtSender.Location = new System.Drawing.Point(276, 38);
            this.txtSender.Name = "txtSender";
            this.txtSender.ReadOnly = true;
            this.txtSender.Size = new System.Drawing.Size(142, 20);
            this.txtSender.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(212, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 13);
            this.label4.TabIndex = 71;
            this.label4.Text = "Sender:";
            // 
            // btnPrevious
            // 
            this.btnPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrevious.Font = new System.Drawing.Font("Wingdings 3", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrevious.Location = new System.Drawing.Point(427, 72);
            this.btnPrevious.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(30, 30);
            this.btnPrevious.TabIndex = 4;
            this.btnPrevious.Text = "p";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Font = new System.Drawing.Font("Wingdings 3", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnNext.Location = new System.Drawing.Point(427, 109);
            this.btnNext.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(30, 30);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "q";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // txtAlertTime
            // 
            this.txtAlertTime.BackColor = System.Drawing.SystemColors.Window;
            this.txtAlertTime.Location = new System.Drawing.Point(276, 12);
            this.txtAlertTime.Name = "txtAlertTime";
            this.txtAlertTime.ReadOnly = true;
            this.txtAlertTime.Size = new System.Drawing.Size(142, 20);
            this.txtAlertTime.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(212, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 13);
            this.label3.TabIndex = 67;
            this.label3.Text = "Alert time:";
            // 
            // txtPriority
            // 
            this.txtPriority.BackColor = System.Drawing.SystemColors.Window;
            this.txtPriority.Location = new System.Drawing.Point(72, 38);
            this.txtPriority.Name = "txtPriority";
            this.txtPriority.ReadOnly = true;
            this.txtPriority.Size = new System.Drawing.Size(86, 20);
            this.txtPriority.TabIndex = 2;
            // 
            // txtCode
            // 
            this.txtCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtCode.Location = new System.Drawing.Point(72, 12);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(86, 20);
            this.txtCode.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 64;
            this.label2.Text = "Priority:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 63;
            this.label1.Text = "Alert code:";
            // 
            // txtAlert
            // 
            this.txtAlert.BackColor = System.Drawing.Color.White;
            this.txtAlert.ForeColor = System.Drawing.Color.Gray;
            this.txtAlert.Location = new System.Drawing.Point(11, 72);
            this.txtAlert.Margin = new System.Windows.Forms.Padding(0);
            this.txtAlert.Multiline = true;
            this.txtAlert.Name = "txtAlert";
            this.txtAlert.ReadOnly = true;
            this.txtAlert.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAlert.Size = new System.Drawing.Size(407, 118);
            this.txtAlert.TabIndex = 6;
            // 
            // flexAlert
            // 
            this.flexAlert.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexAlert.ColumnInfo = "10,1,0,0,0,85,Columns:";
            this.flexAlert.DoubleClickActionButton = null;
            this.flexAlert.Location = new System.Drawing.Point(8, 8);
            this.flexAlert.Name = "flexAlert";
            this.flexAlert.Rows.DefaultSize = 17;
            this.flexAlert.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
            this.flexAlert.Size = new System.Drawing.Size(473, 194);
            this.flexAlert.TabIndex = 0;
            // 
            // AlertUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flexAlert);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnClose);
            this.Name = "AlertUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(489, 521);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexAlert)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.CheckBox chkShowAlert;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtAlertTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPriority;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAlert;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexAlert;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPrevious;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnNext;
        private System.Windows.Forms.TextBox txtSender;
        private System.Windows.Forms.Label label4;
    }
}
