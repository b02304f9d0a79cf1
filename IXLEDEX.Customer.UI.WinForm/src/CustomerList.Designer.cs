namespace IXLEDEX.Customer.UI.WinForm
{
    partial class CustomerList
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnDownLoad = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnEdit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnAdd = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(828, 349);
            this.panel2.TabIndex = 2;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 8);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(812, 333);
            this.flexList.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.btnDownLoad);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 349);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(828, 47);
            this.panel1.TabIndex = 3;
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDownLoad.Location = new System.Drawing.Point(220, 9);
            this.btnDownLoad.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.Size = new System.Drawing.Size(100, 30);
            this.btnDownLoad.TabIndex = 3;
            this.btnDownLoad.Text = "&Download";
            this.btnDownLoad.UseVisualStyleBackColor = true;
            this.btnDownLoad.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDownLoad.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(720, 9);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(114, 9);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 30);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEdit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(8, 9);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 30);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAdd.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // CustomerList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "CustomerList";
            this.Size = new System.Drawing.Size(828, 396);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private System.Windows.Forms.Panel panel1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnEdit;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAdd;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDownLoad;

    }
}
