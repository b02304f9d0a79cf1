using System;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

namespace IXLEDEX.POS.Invoice.UI
{
    partial class TaskActionsForCC
    {

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTaskEnterOpening = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskEnterClosing = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskDrawerSummary = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskCloseSession = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskCloseSessionBlind = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskToggleOnlinePrint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskCreateSession = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskSwitchUser = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTakeDeposit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOpenCashDrawer = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskPayOut = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskPayIn = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTaskPayDrop = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 27);
            this.panel1.TabIndex = 53;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Select Action";
            // 
            // btnTaskEnterOpening
            // 
            this.btnTaskEnterOpening.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskEnterOpening.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskEnterOpening.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTaskEnterOpening.Location = new System.Drawing.Point(0, 71);
            this.btnTaskEnterOpening.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskEnterOpening.Name = "btnTaskEnterOpening";
            this.btnTaskEnterOpening.Size = new System.Drawing.Size(250, 40);
            this.btnTaskEnterOpening.TabIndex = 1;
            this.btnTaskEnterOpening.Text = "Enter Opening Amount";
            this.btnTaskEnterOpening.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskEnterOpening.UseVisualStyleBackColor = true;
            this.btnTaskEnterOpening.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskEnterOpening.Click += new System.EventHandler(this.btnTaskEnterOpening_Click);
            // 
            // btnTaskEnterClosing
            // 
            this.btnTaskEnterClosing.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskEnterClosing.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskEnterClosing.Location = new System.Drawing.Point(0, 113);
            this.btnTaskEnterClosing.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskEnterClosing.Name = "btnTaskEnterClosing";
            this.btnTaskEnterClosing.Size = new System.Drawing.Size(250, 40);
            this.btnTaskEnterClosing.TabIndex = 2;
            this.btnTaskEnterClosing.Text = "Enter Closing Amount";
            this.btnTaskEnterClosing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskEnterClosing.UseVisualStyleBackColor = true;
            this.btnTaskEnterClosing.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskEnterClosing.Click += new System.EventHandler(this.btnTaskEnterClosing_Click);
            // 
            // btnTaskDrawerSummary
            // 
            this.btnTaskDrawerSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskDrawerSummary.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskDrawerSummary.Location = new System.Drawing.Point(0, 320);
            this.btnTaskDrawerSummary.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskDrawerSummary.Name = "btnTaskDrawerSummary";
            this.btnTaskDrawerSummary.Size = new System.Drawing.Size(250, 40);
            this.btnTaskDrawerSummary.TabIndex = 7;
            this.btnTaskDrawerSummary.Text = "Drawer Summary";
            this.btnTaskDrawerSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskDrawerSummary.UseVisualStyleBackColor = true;
            this.btnTaskDrawerSummary.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskDrawerSummary.Click += new System.EventHandler(this.btnTaskDrawerSummary_Click);
            // 
            // btnTaskCloseSession
            // 
            this.btnTaskCloseSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCloseSession.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCloseSession.Location = new System.Drawing.Point(0, 362);
            this.btnTaskCloseSession.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCloseSession.Name = "btnTaskCloseSession";
            this.btnTaskCloseSession.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCloseSession.TabIndex = 8;
            this.btnTaskCloseSession.Text = "Close Session";
            this.btnTaskCloseSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCloseSession.UseVisualStyleBackColor = true;
            this.btnTaskCloseSession.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCloseSession.Click += new System.EventHandler(this.btnTaskCloseSession_Click);
            // 
            // btnTaskCloseSessionBlind
            // 
            this.btnTaskCloseSessionBlind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCloseSessionBlind.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCloseSessionBlind.Location = new System.Drawing.Point(0, 404);
            this.btnTaskCloseSessionBlind.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCloseSessionBlind.Name = "btnTaskCloseSessionBlind";
            this.btnTaskCloseSessionBlind.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCloseSessionBlind.TabIndex = 9;
            this.btnTaskCloseSessionBlind.Text = "Close Session (Blind)";
            this.btnTaskCloseSessionBlind.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCloseSessionBlind.UseVisualStyleBackColor = true;
            this.btnTaskCloseSessionBlind.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCloseSessionBlind.Click += new System.EventHandler(this.btnTaskCloseSessionBlind_Click);
            // 
            // btnTaskToggleOnlinePrint
            // 
            this.btnTaskToggleOnlinePrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskToggleOnlinePrint.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskToggleOnlinePrint.Location = new System.Drawing.Point(0, 446);
            this.btnTaskToggleOnlinePrint.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskToggleOnlinePrint.Name = "btnTaskToggleOnlinePrint";
            this.btnTaskToggleOnlinePrint.Size = new System.Drawing.Size(250, 40);
            this.btnTaskToggleOnlinePrint.TabIndex = 10;
            this.btnTaskToggleOnlinePrint.Text = "Online Printing On/Off";
            this.btnTaskToggleOnlinePrint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskToggleOnlinePrint.UseVisualStyleBackColor = true;
            this.btnTaskToggleOnlinePrint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskToggleOnlinePrint.Click += new System.EventHandler(this.btnTaskOnlinePrintOnOff_Click);
            // 
            // btnTaskCreateSession
            // 
            this.btnTaskCreateSession.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskCreateSession.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskCreateSession.Location = new System.Drawing.Point(0, 29);
            this.btnTaskCreateSession.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskCreateSession.Name = "btnTaskCreateSession";
            this.btnTaskCreateSession.Size = new System.Drawing.Size(250, 40);
            this.btnTaskCreateSession.TabIndex = 0;
            this.btnTaskCreateSession.Text = "Create Session";
            this.btnTaskCreateSession.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskCreateSession.UseVisualStyleBackColor = true;
            this.btnTaskCreateSession.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskCreateSession.Click += new System.EventHandler(this.btnTaskCreateSession_Click);
            // 
            // btnTaskSwitchUser
            // 
            this.btnTaskSwitchUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskSwitchUser.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskSwitchUser.Location = new System.Drawing.Point(0, 489);
            this.btnTaskSwitchUser.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskSwitchUser.Name = "btnTaskSwitchUser";
            this.btnTaskSwitchUser.Size = new System.Drawing.Size(250, 39);
            this.btnTaskSwitchUser.TabIndex = 11;
            this.btnTaskSwitchUser.Text = "Switch User";
            this.btnTaskSwitchUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskSwitchUser.UseVisualStyleBackColor = true;
            this.btnTaskSwitchUser.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskSwitchUser.Click += new System.EventHandler(this.btnTaskSwitchUser_Click);
            // 
            // btnTakeDeposit
            // 
            this.btnTakeDeposit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTakeDeposit.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTakeDeposit.Location = new System.Drawing.Point(0, 530);
            this.btnTakeDeposit.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTakeDeposit.Name = "btnTakeDeposit";
            this.btnTakeDeposit.Size = new System.Drawing.Size(250, 42);
            this.btnTakeDeposit.TabIndex = 12;
            this.btnTakeDeposit.Text = "Take Deposit";
            this.btnTakeDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTakeDeposit.UseVisualStyleBackColor = true;
            this.btnTakeDeposit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTakeDeposit.Click += new System.EventHandler(this.btnTakeDeposit_Click);
            // 
            // btnOpenCashDrawer
            // 
            this.btnOpenCashDrawer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpenCashDrawer.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenCashDrawer.Location = new System.Drawing.Point(0, 278);
            this.btnOpenCashDrawer.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnOpenCashDrawer.Name = "btnOpenCashDrawer";
            this.btnOpenCashDrawer.Size = new System.Drawing.Size(250, 40);
            this.btnOpenCashDrawer.TabIndex = 6;
            this.btnOpenCashDrawer.Text = "Open Cash Drawer";
            this.btnOpenCashDrawer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOpenCashDrawer.UseVisualStyleBackColor = true;
            this.btnOpenCashDrawer.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOpenCashDrawer.Click += new System.EventHandler(this.btnOpenCashDrawer_Click);
            // 
            // btnTaskPayOut
            // 
            this.btnTaskPayOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskPayOut.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskPayOut.Location = new System.Drawing.Point(0, 196);
            this.btnTaskPayOut.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskPayOut.Name = "btnTaskPayOut";
            this.btnTaskPayOut.Size = new System.Drawing.Size(250, 39);
            this.btnTaskPayOut.TabIndex = 4;
            this.btnTaskPayOut.Text = "Pay Out";
            this.btnTaskPayOut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskPayOut.UseVisualStyleBackColor = true;
            this.btnTaskPayOut.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskPayOut.Click += new System.EventHandler(this.btnTaskPayOut_Click);
            // 
            // btnTaskPayIn
            // 
            this.btnTaskPayIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskPayIn.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskPayIn.Location = new System.Drawing.Point(0, 155);
            this.btnTaskPayIn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskPayIn.Name = "btnTaskPayIn";
            this.btnTaskPayIn.Size = new System.Drawing.Size(250, 39);
            this.btnTaskPayIn.TabIndex = 3;
            this.btnTaskPayIn.Text = "Pay In";
            this.btnTaskPayIn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskPayIn.UseVisualStyleBackColor = true;
            this.btnTaskPayIn.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskPayIn.Click += new System.EventHandler(this.btnTaskPayIn_Click);
            // 
            // btnTaskPayDrop
            // 
            this.btnTaskPayDrop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTaskPayDrop.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTaskPayDrop.Location = new System.Drawing.Point(0, 237);
            this.btnTaskPayDrop.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnTaskPayDrop.Name = "btnTaskPayDrop";
            this.btnTaskPayDrop.Size = new System.Drawing.Size(250, 39);
            this.btnTaskPayDrop.TabIndex = 5;
            this.btnTaskPayDrop.Text = "Payment Drop";
            this.btnTaskPayDrop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTaskPayDrop.UseVisualStyleBackColor = true;
            this.btnTaskPayDrop.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnTaskPayDrop.Click += new System.EventHandler(this.btnTaskPayDrop_Click);
            // 
            // TaskActionsForCC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Linen;
            this.Controls.Add(this.btnTaskPayDrop);
            this.Controls.Add(this.btnTaskPayOut);
            this.Controls.Add(this.btnTaskPayIn);
            this.Controls.Add(this.btnOpenCashDrawer);
            this.Controls.Add(this.btnTakeDeposit);
            this.Controls.Add(this.btnTaskSwitchUser);
            this.Controls.Add(this.btnTaskCreateSession);
            this.Controls.Add(this.btnTaskToggleOnlinePrint);
            this.Controls.Add(this.btnTaskCloseSessionBlind);
            this.Controls.Add(this.btnTaskCloseSession);
            this.Controls.Add(this.btnTaskDrawerSummary);
            this.Controls.Add(this.btnTaskEnterClosing);
            this.Controls.Add(this.btnTaskEnterOpening);
            this.Controls.Add(this.panel1);
            this.Name = "TaskActionsForCC";
            this.Size = new System.Drawing.Size(250, 572);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Panel panel1;
       
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskEnterOpening;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskEnterClosing;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskDrawerSummary;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskCloseSession;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskCloseSessionBlind;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskToggleOnlinePrint;
		private System.Windows.Forms.Label label1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskCreateSession;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskSwitchUser;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTakeDeposit;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOpenCashDrawer;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskPayOut;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskPayIn;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTaskPayDrop;
    }
}
