/*
 * Defines the scanner dialog's control and the event data that carries a scanned RFID to the
 * presenter's RFIDEntered subscribers. The child controls are internal fields so the presenter in
 * this assembly can wire the close button, write the scanned ID and update the last-scanned label.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VeldeBex.Windows.Forms.CompositeUI;

namespace RFIDReader.UI
{
    public class RFIDEnteredEventArgs:EventArgs
    {
        private string _RFID;

        public RFIDEnteredEventArgs(string RFID)
        {
            _RFID = RFID;
        }

        public string RFID
        {
            get
            {
                return _RFID;
            }
            set
            {
                _RFID = value;
            }
        }
    }

    public class xctlRFIDScanner : XtraUserControlBase
    {
        internal System.Windows.Forms.Label label1;
        /// <summary>
        /// Read-only, so only code fills it; while empty it shows the "Scan Loyalty Card" prompt.
        /// </summary>
        internal DevExpress.XtraEditors.TextEdit txtRFID;
        internal DevExpress.XtraEditors.SimpleButton btnCancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal System.Windows.Forms.Label label2;
        /// <summary>
        /// Starts with no text and grows through AutoSize when the presenter writes a card ID.
        /// </summary>
        internal System.Windows.Forms.Label lblLastScanItem;

        public xctlRFIDScanner()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        // The form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRFID = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.lblLastScanItem = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.txtRFID.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(361, 69);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 30);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Close";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(356, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Bring the RFID card close to the scanner. The RFID should reflect below.";
            // 
            // txtRFID
            // 
            this.txtRFID.EditValue = "";
            this.txtRFID.Location = new System.Drawing.Point(3, 33);
            this.txtRFID.Name = "txtRFID";
            this.txtRFID.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRFID.Properties.Appearance.Options.UseFont = true;
            this.txtRFID.Properties.NullValuePrompt = "Scan Loyalty Card";
            this.txtRFID.Properties.NullValuePromptShowForEmptyValue = true;
            this.txtRFID.Properties.ReadOnly = true;
            this.txtRFID.Size = new System.Drawing.Size(433, 26);
            this.txtRFID.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Last scanned card:";
            // 
            // lblLastScanItem
            // 
            this.lblLastScanItem.AutoSize = true;
            this.lblLastScanItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLastScanItem.Location = new System.Drawing.Point(107, 69);
            this.lblLastScanItem.Name = "lblLastScanItem";
            this.lblLastScanItem.Size = new System.Drawing.Size(0, 13);
            this.lblLastScanItem.TabIndex = 10;
            // 
            // xctlRFIDScanner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.lblLastScanItem);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtRFID);
            this.Controls.Add(this.btnCancel);
            this.Name = "xctlRFIDScanner";
            this.Size = new System.Drawing.Size(443, 102);
            ((System.ComponentModel.ISupportInitialize)(this.txtRFID.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
