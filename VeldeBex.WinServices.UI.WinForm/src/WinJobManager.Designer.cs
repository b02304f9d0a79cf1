namespace VeldeBex.WinServices.UI.WinForm
{
    partial class WinJobManager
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
            this.btnDeactivateJob = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnActivateJob = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnStartWinService = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnStopWinService = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtJobDescription = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDeactivateJob
            this.btnDeactivateJob.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeactivateJob.Location = new System.Drawing.Point(109, 354);
            this.btnDeactivateJob.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDeactivateJob.Name = "btnDeactivateJob";
            this.btnDeactivateJob.Size = new System.Drawing.Size(101, 27);
            this.btnDeactivateJob.TabIndex = 3;
            this.btnDeactivateJob.Text = "&Deactivate Job";
            this.btnDeactivateJob.UseVisualStyleBackColor = true;
            this.btnDeactivateJob.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDeactivateJob.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDeactivateJob.Click += new System.EventHandler(this.btnDeactivateJob_Click);
            // 
            // btnActivateJob
            this.btnActivateJob.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnActivateJob.Location = new System.Drawing.Point(4, 354);
            this.btnActivateJob.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnActivateJob.Name = "btnActivateJob";
            this.btnActivateJob.Size = new System.Drawing.Size(101, 27);
            this.btnActivateJob.TabIndex = 2;
            this.btnActivateJob.Text = "&Activate Job";
            this.btnActivateJob.UseVisualStyleBackColor = true;
            this.btnActivateJob.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnActivateJob.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnActivateJob.Click += new System.EventHandler(this.btnActivateJob_Click);
            // 
            // btnStartWinService
            this.btnStartWinService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStartWinService.Location = new System.Drawing.Point(216, 431);
            this.btnStartWinService.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStartWinService.Name = "btnStartWinService";
            this.btnStartWinService.Size = new System.Drawing.Size(101, 26);
            this.btnStartWinService.TabIndex = 4;
            this.btnStartWinService.Text = "&Start";
            this.btnStartWinService.UseVisualStyleBackColor = true;
            this.btnStartWinService.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnStartWinService.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnStartWinService.Click += new System.EventHandler(this.btnStartWinService_Click);
            // 
            // lblStatus
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatus.AutoSize = true;
            this.lblStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.Location = new System.Drawing.Point(106, 438);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(54, 13);
            this.lblStatus.TabIndex = 30;
            this.lblStatus.Text = "Running";
            // 
            // label1
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 438);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "Service status:";
            // 
            // btnStopWinService
            this.btnStopWinService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStopWinService.Location = new System.Drawing.Point(323, 431);
            this.btnStopWinService.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnStopWinService.Name = "btnStopWinService";
            this.btnStopWinService.Size = new System.Drawing.Size(95, 26);
            this.btnStopWinService.TabIndex = 5;
            this.btnStopWinService.Text = "S&top";
            this.btnStopWinService.UseVisualStyleBackColor = true;
            this.btnStopWinService.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnStopWinService.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnStopWinService.Click += new System.EventHandler(this.btnStopWinService_Click);
            // 
            // flexList
            this.flexList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 8);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 19;
            this.flexList.Size = new System.Drawing.Size(826, 248);
            this.flexList.TabIndex = 0;
            // 
            // groupBox1
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(142, 402);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(691, 7);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            // 
            // label2
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 400);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "Scheduling engine settings:";
            // 
            // txtJobDescription
            this.txtJobDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtJobDescription.BackColor = System.Drawing.Color.White;
            this.txtJobDescription.Location = new System.Drawing.Point(6, 262);
            this.txtJobDescription.Multiline = true;
            this.txtJobDescription.Name = "txtJobDescription";
            this.txtJobDescription.ReadOnly = true;
            this.txtJobDescription.Size = new System.Drawing.Size(825, 79);
            this.txtJobDescription.TabIndex = 1;
            // 
            // WinJobManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtJobDescription);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.flexList);
            this.Controls.Add(this.btnStartWinService);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnStopWinService);
            this.Controls.Add(this.btnDeactivateJob);
            this.Controls.Add(this.btnActivateJob);
            this.Name = "WinJobManager";
            this.Size = new System.Drawing.Size(834, 481);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
