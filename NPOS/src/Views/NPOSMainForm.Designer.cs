namespace NPOSMain.Views
{
    partial class NPOSMainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelBottom = new System.Windows.Forms.Panel();
            this.c1StatusBar1 = new C1.Win.C1Ribbon.C1StatusBar();
            this.ribbonLabel1 = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator1 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel2 = new C1.Win.C1Ribbon.RibbonLabel();
            this.ribbonSeparator2 = new C1.Win.C1Ribbon.RibbonSeparator();
            this.ribbonLabel3 = new C1.Win.C1Ribbon.RibbonLabel();
            this.c1CommandDock1 = new C1.Win.C1Command.C1CommandDock();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.veldeBexC1Button1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSlide = new C1.Win.C1Input.C1Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPOS = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnExit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnLock = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnBackOffice = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnAdmin = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnChangePwd = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panelMain = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock1)).BeginInit();
            this.c1CommandDock1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.c1StatusBar1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 608);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(1026, 25);
            this.panelBottom.TabIndex = 10;
            // 
            // c1StatusBar1
            // 
            this.c1StatusBar1.LeftPaneItems.Add(this.ribbonLabel1);
            this.c1StatusBar1.LeftPaneItems.Add(this.ribbonSeparator1);
            this.c1StatusBar1.LeftPaneItems.Add(this.ribbonLabel2);
            this.c1StatusBar1.LeftPaneItems.Add(this.ribbonSeparator2);
            this.c1StatusBar1.LeftPaneItems.Add(this.ribbonLabel3);
            this.c1StatusBar1.Name = "c1StatusBar1";
            // 
            // ribbonLabel1
            // 
            this.ribbonLabel1.Name = "ribbonLabel1";
            this.ribbonLabel1.Text = "Label";
            // 
            // ribbonSeparator1
            // 
            this.ribbonSeparator1.Name = "ribbonSeparator1";
            // 
            // ribbonLabel2
            // 
            this.ribbonLabel2.Name = "ribbonLabel2";
            this.ribbonLabel2.Text = "Label";
            // 
            // ribbonSeparator2
            // 
            this.ribbonSeparator2.Name = "ribbonSeparator2";
            // 
            // ribbonLabel3
            // 
            this.ribbonLabel3.Name = "ribbonLabel3";
            this.ribbonLabel3.Text = "Label";
            // 
            // c1CommandDock1
            // 
            this.c1CommandDock1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.c1CommandDock1.Controls.Add(this.c1DockingTab1);
            this.c1CommandDock1.Dock = System.Windows.Forms.DockStyle.Left;
            this.c1CommandDock1.Id = 1;
            this.c1CommandDock1.Location = new System.Drawing.Point(0, 0);
            this.c1CommandDock1.Name = "c1CommandDock1";
            this.c1CommandDock1.Size = new System.Drawing.Size(117, 608);
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.c1DockingTab1.AutoHiding = true;
            this.c1DockingTab1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.c1DockingTab1.CanAutoHide = true;
            this.c1DockingTab1.Controls.Add(this.c1DockingTabPage1);
            this.c1DockingTab1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1DockingTab1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.Size = new System.Drawing.Size(117, 608);
            this.c1DockingTab1.TabAreaBackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.c1DockingTab1.TabIndex = 10;
            this.c1DockingTab1.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
            this.c1DockingTab1.TabsSpacing = 5;
            this.c1DockingTab1.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2003;
            this.c1DockingTab1.VisualStyle = C1.Win.C1Command.VisualStyle.Custom;
            this.c1DockingTab1.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Silver;
            this.c1DockingTab1.Click += new System.EventHandler(this.c1DockingTab1_Click);
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.Controls.Add(this.veldeBexC1Button1);
            this.c1DockingTabPage1.Controls.Add(this.btnSlide);
            this.c1DockingTabPage1.Controls.Add(this.label1);
            this.c1DockingTabPage1.Controls.Add(this.btnPOS);
            this.c1DockingTabPage1.Controls.Add(this.btnExit);
            this.c1DockingTabPage1.Controls.Add(this.btnLock);
            this.c1DockingTabPage1.Controls.Add(this.btnBackOffice);
            this.c1DockingTabPage1.Controls.Add(this.btnAdmin);
            this.c1DockingTabPage1.Controls.Add(this.btnChangePwd);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Size = new System.Drawing.Size(114, 583);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Application Control";
            // 
            // veldeBexC1Button1
            // 
            this.veldeBexC1Button1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.veldeBexC1Button1.Location = new System.Drawing.Point(8, 432);
            this.veldeBexC1Button1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.veldeBexC1Button1.Name = "veldeBexC1Button1";
            this.veldeBexC1Button1.Size = new System.Drawing.Size(100, 40);
            this.veldeBexC1Button1.TabIndex = 8;
            this.veldeBexC1Button1.Text = "GC.Collect";
            this.veldeBexC1Button1.UseVisualStyleBackColor = true;
            this.veldeBexC1Button1.Visible = false;
            this.veldeBexC1Button1.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.veldeBexC1Button1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.veldeBexC1Button1.Click += new System.EventHandler(this.veldeBexC1Button1_Click);
            // 
            // btnSlide
            // 
            this.btnSlide.Font = new System.Drawing.Font("Wingdings 3", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnSlide.Location = new System.Drawing.Point(55, 325);
            this.btnSlide.Name = "btnSlide";
            this.btnSlide.Size = new System.Drawing.Size(53, 45);
            this.btnSlide.TabIndex = 5;
            this.btnSlide.Text = "Å";
            this.btnSlide.UseVisualStyleBackColor = true;
            this.btnSlide.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSlide.Click += new System.EventHandler(this.btnSlide_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Application Control";
            // 
            // btnPOS
            // 
            this.btnPOS.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPOS.Location = new System.Drawing.Point(8, 34);
            this.btnPOS.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPOS.Name = "btnPOS";
            this.btnPOS.Size = new System.Drawing.Size(100, 40);
            this.btnPOS.TabIndex = 0;
            this.btnPOS.Text = "POS";
            this.btnPOS.UseVisualStyleBackColor = true;
            this.btnPOS.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPOS.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnPOS.Click += new System.EventHandler(this.btnPOS_Click);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(8, 272);
            this.btnExit.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 40);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnExit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnLock
            // 
            this.btnLock.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnLock.Location = new System.Drawing.Point(8, 223);
            this.btnLock.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnLock.Name = "btnLock";
            this.btnLock.Size = new System.Drawing.Size(100, 40);
            this.btnLock.TabIndex = 5;
            this.btnLock.Text = "Lock";
            this.btnLock.UseVisualStyleBackColor = true;
            this.btnLock.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnLock.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnLock.Click += new System.EventHandler(this.btnLock_Click);
            // 
            // btnBackOffice
            // 
            this.btnBackOffice.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBackOffice.Location = new System.Drawing.Point(8, 81);
            this.btnBackOffice.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnBackOffice.Name = "btnBackOffice";
            this.btnBackOffice.Size = new System.Drawing.Size(100, 40);
            this.btnBackOffice.TabIndex = 1;
            this.btnBackOffice.Text = "Back Office";
            this.btnBackOffice.UseVisualStyleBackColor = true;
            this.btnBackOffice.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnBackOffice.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnBackOffice.Click += new System.EventHandler(this.btnBackOffice_Click);
            // 
            // btnAdmin
            // 
            this.btnAdmin.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdmin.Location = new System.Drawing.Point(8, 128);
            this.btnAdmin.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAdmin.Name = "btnAdmin";
            this.btnAdmin.Size = new System.Drawing.Size(100, 40);
            this.btnAdmin.TabIndex = 2;
            this.btnAdmin.Text = "Administration";
            this.btnAdmin.UseVisualStyleBackColor = true;
            this.btnAdmin.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAdmin.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAdmin.Click += new System.EventHandler(this.btnAdmin_Click);
            // 
            // btnChangePwd
            // 
            this.btnChangePwd.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnChangePwd.Location = new System.Drawing.Point(8, 175);
            this.btnChangePwd.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnChangePwd.Name = "btnChangePwd";
            this.btnChangePwd.Size = new System.Drawing.Size(100, 40);
            this.btnChangePwd.TabIndex = 3;
            this.btnChangePwd.Text = "Change Password";
            this.btnChangePwd.UseVisualStyleBackColor = true;
            this.btnChangePwd.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnChangePwd.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnChangePwd.Click += new System.EventHandler(this.btnChangePwd_Click);
            // 
            // panelMain
            // 
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(117, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(909, 608);
            this.panelMain.TabIndex = 0;
            // 
            // NPOSMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1026, 633);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.c1CommandDock1);
            this.Controls.Add(this.panelBottom);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "NPOSMainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORDARIX POS";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NPOSMainForm_FormClosing);
            this.Load += new System.EventHandler(this.NPOSMainForm_Load);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1StatusBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock1)).EndInit();
            this.c1CommandDock1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelBottom;
        private C1.Win.C1Ribbon.C1StatusBar c1StatusBar1;
        private C1.Win.C1Command.C1CommandDock c1CommandDock1;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private System.Windows.Forms.Panel panelMain;
        private C1.Win.C1Ribbon.RibbonLabel ribbonLabel1;
        private C1.Win.C1Ribbon.RibbonLabel ribbonLabel2;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator1;
        private C1.Win.C1Ribbon.RibbonSeparator ribbonSeparator2;
        private C1.Win.C1Ribbon.RibbonLabel ribbonLabel3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPOS;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnExit;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnLock;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnBackOffice;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAdmin;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnChangePwd;
        private C1.Win.C1Input.C1Button btnSlide;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button veldeBexC1Button1;
    }
}
