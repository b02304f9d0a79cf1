using VeldeBex.Windows.Forms.Controls;

namespace VeldeBex
{
    partial class WebDataBaseLocator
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.veldeBexPanel2 = new VeldeBexPanel();
            this.btnTestSQLWeb = new VeldeBexC1Button();
            this.label10 = new System.Windows.Forms.Label();
            this.btnReadConfiguration = new VeldeBexC1Button();
            this.txtSQLPortWeb = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtSQLHostWeb = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSQLUserWeb = new System.Windows.Forms.TextBox();
            this.txtSQLInstanceWeb = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtSQLPasswordWeb = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.btnClose = new VeldeBexC1Button();
            this.btnOK = new VeldeBexC1Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnCopyConnection = new VeldeBexC1Button();
            this.btnPasteConnection = new VeldeBexC1Button();
            this.veldeBexPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // veldeBexPanel2
            // 
            this.veldeBexPanel2.AutoSize = true;
            this.veldeBexPanel2.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel2.Controls.Add(this.btnTestSQLWeb);
            this.veldeBexPanel2.Controls.Add(this.label10);
            this.veldeBexPanel2.Controls.Add(this.btnReadConfiguration);
            this.veldeBexPanel2.Controls.Add(this.txtSQLPortWeb);
            this.veldeBexPanel2.Controls.Add(this.label11);
            this.veldeBexPanel2.Controls.Add(this.txtSQLHostWeb);
            this.veldeBexPanel2.Controls.Add(this.label12);
            this.veldeBexPanel2.Controls.Add(this.label13);
            this.veldeBexPanel2.Controls.Add(this.txtSQLUserWeb);
            this.veldeBexPanel2.Controls.Add(this.txtSQLInstanceWeb);
            this.veldeBexPanel2.Controls.Add(this.label17);
            this.veldeBexPanel2.Controls.Add(this.label18);
            this.veldeBexPanel2.Controls.Add(this.txtSQLPasswordWeb);
            this.veldeBexPanel2.Controls.Add(this.label19);
            this.veldeBexPanel2.Controls.Add(this.label20);
            this.veldeBexPanel2.Location = new System.Drawing.Point(12, 7);
            this.veldeBexPanel2.Name = "veldeBexPanel2";
            this.veldeBexPanel2.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel2.Size = new System.Drawing.Size(600, 240);
            this.veldeBexPanel2.TabIndex = 0;
            // 
            // btnTestSQLWeb
            // 
            this.btnTestSQLWeb.Location = new System.Drawing.Point(21, 183);
            this.btnTestSQLWeb.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnTestSQLWeb.Name = "btnTestSQLWeb";
            this.btnTestSQLWeb.Size = new System.Drawing.Size(106, 30);
            this.btnTestSQLWeb.TabIndex = 5;
            this.btnTestSQLWeb.Text = "&Test Connection";
            this.btnTestSQLWeb.UseVisualStyleBackColor = false;
            this.btnTestSQLWeb.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnTestSQLWeb.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnTestSQLWeb.Click += new System.EventHandler(this.cmdTestSQL_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(296, 84);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(106, 13);
            this.label10.TabIndex = 57;
            this.label10.Text = "(SQL authentication)";
            // 
            // btnReadConfiguration
            // 
            this.btnReadConfiguration.Location = new System.Drawing.Point(133, 183);
            this.btnReadConfiguration.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnReadConfiguration.Name = "btnReadConfiguration";
            this.btnReadConfiguration.Size = new System.Drawing.Size(106, 30);
            this.btnReadConfiguration.TabIndex = 6;
            this.btnReadConfiguration.Text = "&Load From File...";
            this.btnReadConfiguration.UseVisualStyleBackColor = false;
            this.btnReadConfiguration.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnReadConfiguration.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnReadConfiguration.Click += new System.EventHandler(this.btnReadConfiguration_Click);
            // 
            // txtSQLPortWeb
            // 
            this.txtSQLPortWeb.BackColor = System.Drawing.Color.White;
            this.txtSQLPortWeb.Location = new System.Drawing.Point(431, 55);
            this.txtSQLPortWeb.Name = "txtSQLPortWeb";
            this.txtSQLPortWeb.ReadOnly = true;
            this.txtSQLPortWeb.Size = new System.Drawing.Size(100, 20);
            this.txtSQLPortWeb.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(396, 58);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(31, 13);
            this.label11.TabIndex = 70;
            this.label11.Text = "Port:";
            // 
            // txtSQLHostWeb
            // 
            this.txtSQLHostWeb.BackColor = System.Drawing.Color.White;
            this.txtSQLHostWeb.Location = new System.Drawing.Point(90, 55);
            this.txtSQLHostWeb.Name = "txtSQLHostWeb";
            this.txtSQLHostWeb.ReadOnly = true;
            this.txtSQLHostWeb.Size = new System.Drawing.Size(300, 20);
            this.txtSQLHostWeb.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(18, 58);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(33, 13);
            this.label12.TabIndex = 66;
            this.label12.Text = "Host:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(18, 86);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(59, 13);
            this.label13.TabIndex = 67;
            this.label13.Text = "Username:";
            // 
            // txtSQLUserWeb
            // 
            this.txtSQLUserWeb.BackColor = System.Drawing.Color.White;
            this.txtSQLUserWeb.Location = new System.Drawing.Point(90, 83);
            this.txtSQLUserWeb.Name = "txtSQLUserWeb";
            this.txtSQLUserWeb.ReadOnly = true;
            this.txtSQLUserWeb.Size = new System.Drawing.Size(200, 20);
            this.txtSQLUserWeb.TabIndex = 2;
            // 
            // txtSQLInstanceWeb
            // 
            this.txtSQLInstanceWeb.BackColor = System.Drawing.Color.White;
            this.txtSQLInstanceWeb.Location = new System.Drawing.Point(90, 139);
            this.txtSQLInstanceWeb.Name = "txtSQLInstanceWeb";
            this.txtSQLInstanceWeb.ReadOnly = true;
            this.txtSQLInstanceWeb.Size = new System.Drawing.Size(200, 20);
            this.txtSQLInstanceWeb.TabIndex = 4;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(18, 114);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(57, 13);
            this.label17.TabIndex = 68;
            this.label17.Text = "Password:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(18, 144);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(57, 13);
            this.label18.TabIndex = 69;
            this.label18.Text = "Database:";
            // 
            // txtSQLPasswordWeb
            // 
            this.txtSQLPasswordWeb.BackColor = System.Drawing.Color.White;
            this.txtSQLPasswordWeb.Location = new System.Drawing.Point(90, 111);
            this.txtSQLPasswordWeb.Name = "txtSQLPasswordWeb";
            this.txtSQLPasswordWeb.PasswordChar = '*';
            this.txtSQLPasswordWeb.ReadOnly = true;
            this.txtSQLPasswordWeb.Size = new System.Drawing.Size(200, 20);
            this.txtSQLPasswordWeb.TabIndex = 3;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(103, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(142, 13);
            this.label19.TabIndex = 53;
            this.label19.Text = "SQL Server (2008 or above)";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(18, 20);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(82, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "Database type:";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(512, 259);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnClose.Click += new System.EventHandler(this.cmdClose_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(406, 259);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnCopyConnection
            // 
            this.btnCopyConnection.Location = new System.Drawing.Point(12, 259);
            this.btnCopyConnection.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCopyConnection.Name = "btnCopyConnection";
            this.btnCopyConnection.Size = new System.Drawing.Size(106, 30);
            this.btnCopyConnection.TabIndex = 71;
            this.btnCopyConnection.Text = "Copy Connection";
            this.btnCopyConnection.UseVisualStyleBackColor = false;
            this.btnCopyConnection.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnCopyConnection.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnCopyConnection.Click += new System.EventHandler(this.btnCopyConnection_Click);
            // 
            // btnPasteConnection
            // 
            this.btnPasteConnection.Location = new System.Drawing.Point(124, 259);
            this.btnPasteConnection.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPasteConnection.Name = "btnPasteConnection";
            this.btnPasteConnection.Size = new System.Drawing.Size(106, 30);
            this.btnPasteConnection.TabIndex = 72;
            this.btnPasteConnection.Text = "Paste Connection";
            this.btnPasteConnection.UseVisualStyleBackColor = false;
            this.btnPasteConnection.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnPasteConnection.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013White;
            this.btnPasteConnection.Click += new System.EventHandler(this.btnPasteConnection_Click);
            // 
            // WebDataBaseLocator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 301);
            this.Controls.Add(this.btnPasteConnection);
            this.Controls.Add(this.btnCopyConnection);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebDataBaseLocator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Web Database Locator";
            this.Load += new System.EventHandler(this.DatabaseLocator_Load);
            this.veldeBexPanel2.ResumeLayout(false);
            this.veldeBexPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VeldeBexPanel veldeBexPanel2;
        private VeldeBexC1Button btnReadConfiguration;
        private VeldeBexC1Button btnTestSQLWeb;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtSQLPortWeb;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtSQLHostWeb;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSQLUserWeb;
        private System.Windows.Forms.TextBox txtSQLInstanceWeb;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtSQLPasswordWeb;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private VeldeBexC1Button btnClose;
        private VeldeBexC1Button btnOK;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private VeldeBexC1Button btnCopyConnection;
        private VeldeBexC1Button btnPasteConnection;
    }
}
