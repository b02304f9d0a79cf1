namespace Common.PivotLayoutManager.UI.WinForm
{
    partial class PivotLayoutCalculatedFieldDetails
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
            this.btnOk = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.btnSelectExpression = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.veldeBexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(140, 112);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(246, 112);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 31;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.txtExpression);
            this.veldeBexPanel1.Controls.Add(this.btnSelectExpression);
            this.veldeBexPanel1.Controls.Add(this.txtFieldName);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(9, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(337, 91);
            this.veldeBexPanel1.TabIndex = 33;
            // 
            // txtExpression
            // 
            this.txtExpression.Enabled = false;
            this.txtExpression.Location = new System.Drawing.Point(85, 45);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(205, 20);
            this.txtExpression.TabIndex = 7;
            // 
            // btnSelectExpression
            // 
            this.btnSelectExpression.Location = new System.Drawing.Point(296, 43);
            this.btnSelectExpression.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelectExpression.Name = "btnSelectExpression";
            this.btnSelectExpression.Size = new System.Drawing.Size(23, 23);
            this.btnSelectExpression.TabIndex = 6;
            this.btnSelectExpression.Text = "...";
            this.btnSelectExpression.UseVisualStyleBackColor = true;
            this.btnSelectExpression.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnSelectExpression.Click += new System.EventHandler(this.btnSelectExpression_Click);
            // 
            // txtFieldName
            // 
            this.txtFieldName.Location = new System.Drawing.Point(85, 18);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(171, 20);
            this.txtFieldName.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Expression:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Field name:";
            // 
            // PivotLayoutCalculatedFieldDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.veldeBexPanel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClose);
            this.Name = "PivotLayoutCalculatedFieldDetails";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(354, 157);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

      #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOk;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtExpression;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectExpression;
        private System.Windows.Forms.TextBox txtFieldName;
    }
}
