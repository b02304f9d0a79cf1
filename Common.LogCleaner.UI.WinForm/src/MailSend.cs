/*
 * A small view with two buttons. Send builds a fixed test message and sends it through SmtpClient
 * to a fixed mail host on port 25. Close removes the view from its host region. The view keeps no
 * editable state, so IsDirty always returns false and its lifecycle and region hooks do nothing.
 */
using System;
using System.Net.Mail;
namespace Common.LogCleaner.UI.WinForm {
    using System.Windows.Forms;

    public class MailSend : VeldeBex.Windows.Forms.Composite.ViewPart {
        public MailSend() {
            InitializeComponent();
        }

        public override bool IsDirty {
            get { return false; }
        }

        protected override void ViewPart_Showing() {
        }

        protected override void ViewPart_Closing() {
        }

        protected override void Register_Regions() {
        }

        protected override void Unregister_Regions() {
        }

        protected override void Register_Actions() {
        }

        /// <summary>
        /// SmtpClient.Send is synchronous, so the UI thread waits until the server accepts or
        /// rejects the message. An SmtpException from a failed send is not caught here and passes
        /// out to btnSend_Click.
        /// </summary>
        private void SendMessage(string server, int port)
        {
            MailAddress FromAddress = new MailAddress("sender@mailhost.example");
            MailAddress ToAddress = new MailAddress("recipient@mailhost.example");

            // specify the from and to e-mail addresses
            MailMessage TestMessage = new MailMessage(FromAddress, ToAddress);

            // provide message content
            TestMessage.Subject = "Using the SmtpClient class.";
            TestMessage.Body = "Using this feature, we can send an e-mail message from an application very easily.";

            // create the SmtpClient object
            SmtpClient SmtpServer = new SmtpClient(server, port);
            // send the message
            SmtpServer.Send(TestMessage);
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The host and port are fixed in code, and no credentials or SSL settings are applied
            // to the client.
            string server = "mail.mailhost.example";
            int port = 25;
            SendMessage(server, port);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region under its registered name, the same way the
            // log cleaner's Cancel button does.
            HostRegion.RemoveView(RegisteredName, true);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.btnSend = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(237, 180);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(76, 30);
            this.btnSend.TabIndex = 0;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(319, 180);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(73, 30);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "button1";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // MailSend
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSend);
            this.Name = "MailSend";
            this.Size = new System.Drawing.Size(395, 213);
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnClose;
        private System.ComponentModel.IContainer components = null;
    }
}
