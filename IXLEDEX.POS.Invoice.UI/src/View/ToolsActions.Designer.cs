namespace IXLEDEX.POS.Invoice.UI
{
    partial class ToolsActions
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
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnToolsCalculator = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOnScreenKeyBoard = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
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
            this.label1.TabIndex = 1;
            this.label1.Text = "Select Action";
            // 
            // btnToolsCalculator
            // 
            this.btnToolsCalculator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnToolsCalculator.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnToolsCalculator.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnToolsCalculator.Location = new System.Drawing.Point(0, 29);
            this.btnToolsCalculator.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnToolsCalculator.Name = "btnToolsCalculator";
            this.btnToolsCalculator.Size = new System.Drawing.Size(250, 40);
            this.btnToolsCalculator.TabIndex = 54;
            this.btnToolsCalculator.Text = "Calculator";
            this.btnToolsCalculator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnToolsCalculator.UseVisualStyleBackColor = true;
            this.btnToolsCalculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnToolsCalculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnToolsCalculator.Click += new System.EventHandler(this.btnToolsCalculator_Click);
            // 
            // btnOnScreenKeyBoard
            // 
            this.btnOnScreenKeyBoard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOnScreenKeyBoard.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOnScreenKeyBoard.Location = new System.Drawing.Point(0, 71);
            this.btnOnScreenKeyBoard.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnOnScreenKeyBoard.Name = "btnOnScreenKeyBoard";
            this.btnOnScreenKeyBoard.Size = new System.Drawing.Size(250, 40);
            this.btnOnScreenKeyBoard.TabIndex = 55;
            this.btnOnScreenKeyBoard.Text = "On Screen KeyBoard On/Off";
            this.btnOnScreenKeyBoard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOnScreenKeyBoard.UseVisualStyleBackColor = true;
            this.btnOnScreenKeyBoard.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOnScreenKeyBoard.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOnScreenKeyBoard.Click += new System.EventHandler(this.btnOnScreenKeyBoard_Click);
            // 
            // ToolsActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOnScreenKeyBoard);
            this.Controls.Add(this.btnToolsCalculator);
            this.Controls.Add(this.panel1);
            this.Name = "ToolsActions";
            this.Size = new System.Drawing.Size(250, 112);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnToolsCalculator;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOnScreenKeyBoard;
        private System.Windows.Forms.Label label1;
    }
}
