namespace IXLEDEX.POS.Invoice.UI
{
    partial class ItemSaleReturnButton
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
            this.btnItemSaleReturn = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.SuspendLayout();
            // 
            // btnItemSaleReturn
            // 
            this.btnItemSaleReturn.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnItemSaleReturn.Location = new System.Drawing.Point(0, 0);
            this.btnItemSaleReturn.Margin = new System.Windows.Forms.Padding(0);
            this.btnItemSaleReturn.Name = "btnItemSaleReturn";
            this.btnItemSaleReturn.Size = new System.Drawing.Size(65, 40);
            this.btnItemSaleReturn.TabIndex = 1;
            this.btnItemSaleReturn.Text = "R&eturn";
            this.btnItemSaleReturn.UseVisualStyleBackColor = true;
            this.btnItemSaleReturn.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnItemSaleReturn.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // ItemSaleReturnButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnItemSaleReturn);
            this.Name = "ItemSaleReturnButton";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Size = new System.Drawing.Size(65, 40);
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnItemSaleReturn;
    }
}
