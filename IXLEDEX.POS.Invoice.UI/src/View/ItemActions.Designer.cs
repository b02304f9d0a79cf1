using VeldeBex.Windows.Forms.Controls;

namespace IXLEDEX.POS.Invoice.UI
{
    partial class ItemActions
    {
        /// <summary> 
        /// Required private variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.btnItemSearchByName = new VeldeBexC1Button();
            this.btnItemAddComment = new VeldeBexC1Button();
            this.btnAssignSalesPerson = new VeldeBexC1Button();
            this.btnClearSalesPerson = new VeldeBexC1Button();
            this.btnDownLoadItem = new VeldeBexC1Button();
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
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Action";
            // 
            // btnItemSearchByName
            // 
            this.btnItemSearchByName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnItemSearchByName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnItemSearchByName.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnItemSearchByName.Location = new System.Drawing.Point(0, 29);
            this.btnItemSearchByName.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnItemSearchByName.Name = "btnItemSearchByName";
            this.btnItemSearchByName.Size = new System.Drawing.Size(250, 40);
            this.btnItemSearchByName.TabIndex = 0;
            this.btnItemSearchByName.Text = "Search By Name";
            this.btnItemSearchByName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnItemSearchByName.UseVisualStyleBackColor = true;
            this.btnItemSearchByName.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Gray;
            this.btnItemSearchByName.Click += new System.EventHandler(this.btnItemSearchByName_Click);
            // 
            // btnItemAddComment
            // 
            this.btnItemAddComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnItemAddComment.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnItemAddComment.Location = new System.Drawing.Point(0, 113);
            this.btnItemAddComment.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnItemAddComment.Name = "btnItemAddComment";
            this.btnItemAddComment.Size = new System.Drawing.Size(250, 40);
            this.btnItemAddComment.TabIndex = 2;
            this.btnItemAddComment.Text = "Add Comment";
            this.btnItemAddComment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnItemAddComment.UseVisualStyleBackColor = true;
            this.btnItemAddComment.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Gray;
            this.btnItemAddComment.Click += new System.EventHandler(this.btnItemAddComment_Click);
            // 
            // btnAssignSalesPerson
            // 
            this.btnAssignSalesPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAssignSalesPerson.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAssignSalesPerson.Location = new System.Drawing.Point(0, 155);
            this.btnAssignSalesPerson.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnAssignSalesPerson.Name = "btnAssignSalesPerson";
            this.btnAssignSalesPerson.Size = new System.Drawing.Size(250, 40);
            this.btnAssignSalesPerson.TabIndex = 3;
            this.btnAssignSalesPerson.Text = "Assign Sales Person";
            this.btnAssignSalesPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAssignSalesPerson.UseVisualStyleBackColor = true;
            this.btnAssignSalesPerson.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Gray;
            this.btnAssignSalesPerson.Click += new System.EventHandler(this.btnItemSalesPerson_Click);
            // 
            // btnClearSalesPerson
            // 
            this.btnClearSalesPerson.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSalesPerson.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClearSalesPerson.Location = new System.Drawing.Point(0, 197);
            this.btnClearSalesPerson.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnClearSalesPerson.Name = "btnClearSalesPerson";
            this.btnClearSalesPerson.Size = new System.Drawing.Size(250, 40);
            this.btnClearSalesPerson.TabIndex = 4;
            this.btnClearSalesPerson.Text = "Clear Sales Person";
            this.btnClearSalesPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClearSalesPerson.UseVisualStyleBackColor = true;
            this.btnClearSalesPerson.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Gray;
            this.btnClearSalesPerson.Click += new System.EventHandler(this.btnClearSalesPerson_Click);
            // 
            // btnDownLoadItem
            // 
            this.btnDownLoadItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDownLoadItem.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDownLoadItem.Location = new System.Drawing.Point(0, 71);
            this.btnDownLoadItem.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.btnDownLoadItem.Name = "btnDownLoadItem";
            this.btnDownLoadItem.Size = new System.Drawing.Size(250, 40);
            this.btnDownLoadItem.TabIndex = 1;
            this.btnDownLoadItem.Text = "Download Item";
            this.btnDownLoadItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDownLoadItem.UseVisualStyleBackColor = true;
            this.btnDownLoadItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Gray;
            this.btnDownLoadItem.Click += new System.EventHandler(this.btnDownLoadItem_Click);
            // 
            // ItemActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cornsilk;
            this.Controls.Add(this.btnDownLoadItem);
            this.Controls.Add(this.btnClearSalesPerson);
            this.Controls.Add(this.btnAssignSalesPerson);
            this.Controls.Add(this.btnItemAddComment);
            this.Controls.Add(this.btnItemSearchByName);
            this.Controls.Add(this.panel1);
            this.Name = "ItemActions";
            this.Size = new System.Drawing.Size(250, 238);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private VeldeBexC1Button btnItemSearchByName;
        private VeldeBexC1Button btnItemAddComment;
        private VeldeBexC1Button btnAssignSalesPerson;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private VeldeBexC1Button btnClearSalesPerson;
        private VeldeBexC1Button btnDownLoadItem;
    }
}
