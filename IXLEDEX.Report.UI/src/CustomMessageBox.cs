/*
 * A small dialog that shows a message above a clickable path and opens that path when the link is
 * clicked. The constructor builds the controls, keeps the designer's default message unless a
 * non-blank one is given, and puts the path into the link text. The OK button only closes the
 * form.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace IXLEDEX.Report.UI
{
    public class CustomMessageBox : System.Windows.Forms.Form
    {
        public CustomMessageBox(string message, string offlinePath)
        {
            InitializeComponent();

            // The message must not be null, since Trim is called on it. A blank or whitespace-only
            // message keeps the default label text.
            if(message.Trim() != "")
                this.lblPrintMessage.Text = message;

            this.lnkOfflineLocation.Text = offlinePath;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();

        }

        private void lnkMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string targetLocation;

            // When no LinkData is attached, the target is the clicked span of the link text. For
            // the default single link, that span is the whole path.
            if (e.Link.LinkData != null)
                targetLocation = e.Link.LinkData.ToString();
            else
                targetLocation = this.lnkOfflineLocation.Text.Substring(e.Link.Start, e.Link.Length);
            
            ProcessStartInfo sInfo = new ProcessStartInfo(targetLocation);
            System.Diagnostics.Process.Start(sInfo);
            // Marks the link as visited so that it is drawn in the visited colour.
            this.lnkOfflineLocation.LinkVisited = true;                       
        }
             
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Generated Code

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lblPrintMessage;
        private LinkLabel lnkOfflineLocation;
        private Button btnOk;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomMessageBox));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblPrintMessage = new System.Windows.Forms.Label();
            this.lnkOfflineLocation = new System.Windows.Forms.LinkLabel();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblPrintMessage
            // 
            this.lblPrintMessage.Location = new System.Drawing.Point(54, 12);
            this.lblPrintMessage.Name = "lblPrintMessage";
            this.lblPrintMessage.Size = new System.Drawing.Size(348, 35);
            this.lblPrintMessage.TabIndex = 1;
            this.lblPrintMessage.Text = "Printer is set to OFF in your POS setting. PDF outputs of the selected documents " +
                "are kept in the following location.";
            // 
            // lnkOfflineLocation
            // 
            this.lnkOfflineLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lnkOfflineLocation.AutoSize = true;
            this.lnkOfflineLocation.Location = new System.Drawing.Point(54, 53);
            this.lnkOfflineLocation.Name = "lnkOfflineLocation";
            this.lnkOfflineLocation.Size = new System.Drawing.Size(62, 13);
            this.lnkOfflineLocation.TabIndex = 2;
            this.lnkOfflineLocation.TabStop = true;
            this.lnkOfflineLocation.Text = "Offline Path";
            this.lnkOfflineLocation.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkMessage_LinkClicked);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(167, 110);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(86, 27);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // CustomMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(422, 153);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lnkOfflineLocation);
            this.Controls.Add(this.lblPrintMessage);
            this.Controls.Add(this.pictureBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Offline Printing";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
