namespace IXLEDEX.POS.Invoice.UI
{
    partial class CustomerActions
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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
            this.btnCustomerSearchByName = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCreateCustomer = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClearCustomer = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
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
            this.label1.TabIndex = 3;
            this.label1.Text = "Select Action";
            // 
            // btnCustomerSearchByName
            // 
            this.btnCustomerSearchByName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomerSearchByName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCustomerSearchByName.Location = new System.Drawing.Point(0, 28);
            this.btnCustomerSearchByName.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnCustomerSearchByName.Name = "btnCustomerSearchByName";
            this.btnCustomerSearchByName.Size = new System.Drawing.Size(250, 40);
            this.btnCustomerSearchByName.TabIndex = 1;
            this.btnCustomerSearchByName.Text = "Search Customer";
            this.btnCustomerSearchByName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCustomerSearchByName.UseVisualStyleBackColor = true;
            this.btnCustomerSearchByName.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCustomerSearchByName.Click += new System.EventHandler(this.btnCustomerSearchByName_Click);
            // 
            // btnCreateCustomer
            // 
            this.btnCreateCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCreateCustomer.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreateCustomer.Location = new System.Drawing.Point(0, 68);
            this.btnCreateCustomer.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnCreateCustomer.Name = "btnCreateCustomer";
            this.btnCreateCustomer.Size = new System.Drawing.Size(250, 40);
            this.btnCreateCustomer.TabIndex = 2;
            this.btnCreateCustomer.Text = "Add Customer";
            this.btnCreateCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCreateCustomer.UseVisualStyleBackColor = true;
            this.btnCreateCustomer.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCreateCustomer.Click += new System.EventHandler(this.btnCreateCustomer_Click);
            // 
            // btnClearCustomer
            // 
            this.btnClearCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearCustomer.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearCustomer.Location = new System.Drawing.Point(0, 108);
            this.btnClearCustomer.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnClearCustomer.Name = "btnClearCustomer";
            this.btnClearCustomer.Size = new System.Drawing.Size(250, 41);
            this.btnClearCustomer.TabIndex = 54;
            this.btnClearCustomer.Text = "Clear Customer";
            this.btnClearCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearCustomer.UseVisualStyleBackColor = true;
            this.btnClearCustomer.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClearCustomer.Click += new System.EventHandler(this.btnClearCustomer_Click);
            // 
            // CustomerActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cornsilk;
            this.Controls.Add(this.btnClearCustomer);
            this.Controls.Add(this.btnCreateCustomer);
            this.Controls.Add(this.btnCustomerSearchByName);
            this.Controls.Add(this.panel1);
            this.Name = "CustomerActions";
            this.Size = new System.Drawing.Size(250, 149);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCustomerSearchByName;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCreateCustomer;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClearCustomer;        
    }
}
