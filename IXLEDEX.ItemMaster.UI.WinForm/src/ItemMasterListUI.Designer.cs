namespace IXLEDEX.ItemMaster.UI.WinForm
{
    partial class ItemMasterListUI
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ItemGroupsTree = new System.Windows.Forms.TreeView();
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.panelItemListBottom = new System.Windows.Forms.Panel();
            this.btnRefresh = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnView = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            this.panelItemListBottom.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(5, 5);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.ItemGroupsTree);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.flexItems);
            this.splitContainer1.Panel2.Controls.Add(this.panelItemListBottom);
            this.splitContainer1.Size = new System.Drawing.Size(825, 538);
            this.splitContainer1.SplitterDistance = 255;
            this.splitContainer1.TabIndex = 12;
            // 
            // ItemGroupsTree
            // 
            this.ItemGroupsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ItemGroupsTree.Location = new System.Drawing.Point(0, 0);
            this.ItemGroupsTree.Name = "ItemGroupsTree";
            this.ItemGroupsTree.Size = new System.Drawing.Size(255, 538);
            this.ItemGroupsTree.TabIndex = 1;
            // 
            // flexItems
            // 
            this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(0, 0);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 19;
            this.flexItems.Size = new System.Drawing.Size(566, 478);
            this.flexItems.TabIndex = 0;
            // 
            // panelItemListBottom
            // 
            this.panelItemListBottom.AutoSize = true;
            this.panelItemListBottom.Controls.Add(this.btnClose);
            this.panelItemListBottom.Controls.Add(this.btnView);
            this.panelItemListBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelItemListBottom.Location = new System.Drawing.Point(0, 478);
            this.panelItemListBottom.Name = "panelItemListBottom";
            this.panelItemListBottom.Padding = new System.Windows.Forms.Padding(5);
            this.panelItemListBottom.Size = new System.Drawing.Size(566, 60);
            this.panelItemListBottom.TabIndex = 0;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Location = new System.Drawing.Point(0, 15);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 30);
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(466, 15);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnView
            // 
            this.btnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnView.Location = new System.Drawing.Point(0, 15);
            this.btnView.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(100, 30);
            this.btnView.TabIndex = 1;
            this.btnView.Text = "&View";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnView.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 478);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(255, 60);
            this.panel1.TabIndex = 2;
            // 
            // ItemMasterListUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ItemMasterListUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(835, 548);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            this.panelItemListBottom.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panelItemListBottom;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnView;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefresh;
        private System.Windows.Forms.TreeView ItemGroupsTree;
        private System.Windows.Forms.Panel panel1;

    }
}
