namespace IXLEDEX.ItemPriceMgmt.UI.WinForm
{
    partial class ItemPriceMgmtUI
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            cntxtRemoveItem = new System.Windows.Forms.ContextMenuStrip(components);
            removeFromItemListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);
            veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            btnSelectItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            txtItem = new System.Windows.Forms.TextBox();
            label3 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label2 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            btnItemLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            txtLastN = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            label1 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            flxItemList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            label5 = new System.Windows.Forms.Label();
            btnLastApply = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            label6 = new System.Windows.Forms.Label();
            flxItemPrice = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            btnAllPriceAvailable = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnRemoveAllPrice = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnUncheckAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnCheckAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            btnSave = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            cntxtRemoveItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).BeginInit();
            veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(txtLastN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(flxItemList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(flxItemPrice)).BeginInit();
            SuspendLayout();
            // 
            // cntxtRemoveItem
            // 
            cntxtRemoveItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            removeFromItemListToolStripMenuItem});
            cntxtRemoveItem.Name = "contextMenuStrip1";
            cntxtRemoveItem.Size = new System.Drawing.Size(197, 26);
            cntxtRemoveItem.Click += new System.EventHandler(cntxtRemoveItem_Click);
            // 
            // removeFromItemListToolStripMenuItem
            // 
            removeFromItemListToolStripMenuItem.Name = "removeFromItemListToolStripMenuItem";
            removeFromItemListToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            removeFromItemListToolStripMenuItem.Text = "Remove From Item List";
            // 
            // validationProvider1
            // 
            validationProvider1.ErrorProvider = errorProvider1;
            validationProvider1.RulesetName = "";
            validationProvider1.SourceTypeName = "NPOS.ItemPriceMgmt.UI.WinForm.Presentation.ItemPriceMgmtRootPresentation,NPOS.ItemPriceMgmt.UI.WinForm";
            // 
            // errorProvider1
            // 
            errorProvider1.ContainerControl = this;
            // 
            // veldeBexPanel1
            // 
            veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            veldeBexPanel1.Controls.Add(btnSelectItem);
            veldeBexPanel1.Controls.Add(txtItem);
            veldeBexPanel1.Controls.Add(label3);
            veldeBexPanel1.Controls.Add(groupBox1);
            veldeBexPanel1.Controls.Add(label2);
            veldeBexPanel1.Controls.Add(label8);
            veldeBexPanel1.Controls.Add(btnItemLookup);
            veldeBexPanel1.Controls.Add(txtLastN);
            veldeBexPanel1.Controls.Add(label1);
            veldeBexPanel1.Controls.Add(label4);
            veldeBexPanel1.Controls.Add(flxItemList);
            veldeBexPanel1.Controls.Add(label5);
            veldeBexPanel1.Controls.Add(btnLastApply);
            veldeBexPanel1.Controls.Add(label6);
            veldeBexPanel1.Controls.Add(flxItemPrice);
            veldeBexPanel1.Controls.Add(btnAllPriceAvailable);
            veldeBexPanel1.Controls.Add(btnRemoveAllPrice);
            veldeBexPanel1.Controls.Add(btnUncheckAll);
            veldeBexPanel1.Controls.Add(btnCheckAll);
            veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            veldeBexPanel1.Name = "veldeBexPanel1";
            veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            veldeBexPanel1.Size = new System.Drawing.Size(959, 467);
            veldeBexPanel1.TabIndex = 0;
            // 
            // btnSelectItem
            // 
            btnSelectItem.Location = new System.Drawing.Point(379, 16);
            btnSelectItem.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            btnSelectItem.Name = "btnSelectItem";
            btnSelectItem.Size = new System.Drawing.Size(101, 23);
            btnSelectItem.TabIndex = 2;
            btnSelectItem.Text = "Select &Item";
            btnSelectItem.UseVisualStyleBackColor = true;
            btnSelectItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnSelectItem.Click += new System.EventHandler(btnSelectItem_Click);
            // 
            // txtItem
            // 
            txtItem.BackColor = System.Drawing.Color.White;
            txtItem.Location = new System.Drawing.Point(153, 18);
            txtItem.Name = "txtItem";
            txtItem.Size = new System.Drawing.Size(150, 20);
            txtItem.TabIndex = 0;
            txtItem.KeyDown += new System.Windows.Forms.KeyEventHandler(txtItem_KeyDown);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(15, 21);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(137, 13);
            label3.TabIndex = 11;
            label3.Text = "Select item with price chart:";
            // 
            // groupBox1
            // 
            groupBox1.Location = new System.Drawing.Point(281, 345);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(201, 7);
            groupBox1.TabIndex = 104;
            groupBox1.TabStop = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(496, 21);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(150, 13);
            label2.TabIndex = 0;
            label2.Text = "Available prices in Price Chart:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(15, 371);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(51, 13);
            label8.TabIndex = 102;
            label8.Text = "Allow last";
            // 
            // btnItemLookup
            // 
            btnItemLookup.Location = new System.Drawing.Point(309, 16);
            btnItemLookup.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnItemLookup.Name = "btnItemLookup";
            btnItemLookup.Size = new System.Drawing.Size(23, 23);
            btnItemLookup.TabIndex = 1;
            btnItemLookup.Text = "...";
            btnItemLookup.UseVisualStyleBackColor = true;
            btnItemLookup.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnItemLookup.Click += new System.EventHandler(btnItemLookup_Click);
            // 
            // txtLastN
            // 
            txtLastN.BorderColor = System.Drawing.Color.FromArgb(164, 164, 164);
            txtLastN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtLastN.Calculator.BackColor = System.Drawing.Color.FromArgb(240, 241, 242);
            txtLastN.Calculator.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            txtLastN.Calculator.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            txtLastN.EmptyAsNull = true;
            txtLastN.ErrorInfo.ShowErrorMessage = false;
            txtLastN.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            txtLastN.Location = new System.Drawing.Point(72, 369);
            txtLastN.Name = "txtLastN";
            txtLastN.Size = new System.Drawing.Size(50, 18);
            txtLastN.TabIndex = 7;
            txtLastN.Tag = null;
            txtLastN.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtLastN.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            txtLastN.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            txtLastN.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(15, 343);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(263, 13);
            label1.TabIndex = 97;
            label1.Text = "Quick update (applies prices for all Items listed above):";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(128, 371);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(169, 13);
            label4.TabIndex = 98;
            label4.Text = "prices from respective price chart: ";
            // 
            // flxItemList
            // 
            flxItemList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            flxItemList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            flxItemList.ContextMenuStrip = cntxtRemoveItem;
            flxItemList.DoubleClickActionButton = null;
            flxItemList.Location = new System.Drawing.Point(18, 46);
            flxItemList.Name = "flxItemList";
            flxItemList.Rows.DefaultSize = 17;
            flxItemList.Size = new System.Drawing.Size(462, 281);
            flxItemList.TabIndex = 3;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(15, 401);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(252, 13);
            label5.TabIndex = 99;
            label5.Text = "Allow all available prices from respective price chart:";
            // 
            // btnLastApply
            // 
            btnLastApply.Location = new System.Drawing.Point(303, 366);
            btnLastApply.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnLastApply.Name = "btnLastApply";
            btnLastApply.Size = new System.Drawing.Size(75, 23);
            btnLastApply.TabIndex = 8;
            btnLastApply.Text = "&Apply";
            btnLastApply.UseVisualStyleBackColor = true;
            btnLastApply.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnLastApply.Click += new System.EventHandler(btnLastApply_Click);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(15, 431);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(243, 13);
            label6.TabIndex = 100;
            label6.Text = "Do not allow any price from respective price chart:";
            // 
            // flxItemPrice
            // 
            flxItemPrice.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            flxItemPrice.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            flxItemPrice.ColumnInfo = "8,1,0,0,0,85,Columns:";
            flxItemPrice.DoubleClickActionButton = null;
            flxItemPrice.Location = new System.Drawing.Point(499, 47);
            flxItemPrice.Name = "flxItemPrice";
            flxItemPrice.Rows.DefaultSize = 17;
            flxItemPrice.Size = new System.Drawing.Size(442, 280);
            flxItemPrice.TabIndex = 4;
            // 
            // btnAllPriceAvailable
            // 
            btnAllPriceAvailable.Location = new System.Drawing.Point(303, 396);
            btnAllPriceAvailable.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnAllPriceAvailable.Name = "btnAllPriceAvailable";
            btnAllPriceAvailable.Size = new System.Drawing.Size(75, 23);
            btnAllPriceAvailable.TabIndex = 9;
            btnAllPriceAvailable.Text = "A&pply";
            btnAllPriceAvailable.UseVisualStyleBackColor = true;
            btnAllPriceAvailable.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnAllPriceAvailable.Click += new System.EventHandler(btnAllPriceAvailable_Click);
            // 
            // btnRemoveAllPrice
            // 
            btnRemoveAllPrice.Location = new System.Drawing.Point(303, 426);
            btnRemoveAllPrice.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnRemoveAllPrice.Name = "btnRemoveAllPrice";
            btnRemoveAllPrice.Size = new System.Drawing.Size(75, 23);
            btnRemoveAllPrice.TabIndex = 10;
            btnRemoveAllPrice.Text = "App&ly";
            btnRemoveAllPrice.UseVisualStyleBackColor = true;
            btnRemoveAllPrice.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnRemoveAllPrice.Click += new System.EventHandler(btnRemoveAllPrice_Click);
            // 
            // btnUncheckAll
            // 
            btnUncheckAll.Location = new System.Drawing.Point(605, 338);
            btnUncheckAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnUncheckAll.Name = "btnUncheckAll";
            btnUncheckAll.Size = new System.Drawing.Size(100, 23);
            btnUncheckAll.TabIndex = 6;
            btnUncheckAll.Text = "&Unmark All";
            btnUncheckAll.UseVisualStyleBackColor = true;
            btnUncheckAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnUncheckAll.Click += new System.EventHandler(btnUncheckAll_Click);
            // 
            // btnCheckAll
            // 
            btnCheckAll.Location = new System.Drawing.Point(499, 338);
            btnCheckAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnCheckAll.Name = "btnCheckAll";
            btnCheckAll.Size = new System.Drawing.Size(100, 23);
            btnCheckAll.TabIndex = 5;
            btnCheckAll.Text = "&Mark All";
            btnCheckAll.UseVisualStyleBackColor = true;
            btnCheckAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnCheckAll.Click += new System.EventHandler(btnCheckAll_Click);
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(867, 488);
            btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(100, 30);
            btnClose.TabIndex = 2;
            btnClose.Text = "&Close";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // btnSave
            // 
            btnSave.Location = new System.Drawing.Point(761, 488);
            btnSave.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(100, 30);
            btnSave.TabIndex = 1;
            btnSave.Text = "&Save";
            btnSave.UseVisualStyleBackColor = true;
            btnSave.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnSave.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // ItemPriceMgmtUI
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(veldeBexPanel1);
            Controls.Add(btnClose);
            Controls.Add(btnSave);
            Name = "ItemPriceMgmtUI";
            Padding = new System.Windows.Forms.Padding(5);
            Size = new System.Drawing.Size(975, 533);
            cntxtRemoveItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(errorProvider1)).EndInit();
            veldeBexPanel1.ResumeLayout(false);
            veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(txtLastN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(flxItemList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(flxItemPrice)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip cntxtRemoveItem;
        private System.Windows.Forms.ToolStripMenuItem removeFromItemListToolStripMenuItem;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.Label label8;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnItemLookup;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtLastN;
        private System.Windows.Forms.Label label1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Label label4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flxItemList;
        private System.Windows.Forms.Label label5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnLastApply;
        private System.Windows.Forms.Label label6;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSave;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flxItemPrice;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAllPriceAvailable;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveAllPrice;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnUncheckAll;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCheckAll;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtItem;
        private System.Windows.Forms.Label label3;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectItem;
    }
}
