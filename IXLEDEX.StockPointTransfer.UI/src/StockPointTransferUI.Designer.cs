namespace IXLEDEX.StockPointTransfer.UI
{
    partial class StockPointTransferUI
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
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tabctlSTF = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnTransferTo = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label17 = new System.Windows.Forms.Label();
            this.txtTransferTo = new System.Windows.Forms.TextBox();
            this.btnTransferFrom = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.lblTransferFrom = new System.Windows.Forms.Label();
            this.txtTranferFrom = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnSearchItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRemoveAllItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRemoveItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnScanItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexItem = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.txtGRAdviceDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label24 = new System.Windows.Forms.Label();
            this.txtGRCItemCount = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label22 = new System.Windows.Forms.Label();
            this.txtGRCPacketCount = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label23 = new System.Windows.Forms.Label();
            this.txtShortExcessAmount = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label19 = new System.Windows.Forms.Label();
            this.txtDamageAmount = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label18 = new System.Windows.Forms.Label();
            this.txtGRAdviceDocNo = new System.Windows.Forms.TextBox();
            this.txtReceiveAmount = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.txtPostedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtGRAdviceId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtPostedBy = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtDXID = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.txtDXDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.btnPostInventory = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlSTF)).BeginInit();
            this.tabctlSTF.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRAdviceDocDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCItemCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCPacketCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShortExcessAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDamageAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDXID)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDXDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btnCancel.Location = new System.Drawing.Point(784, 550);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.Location = new System.Drawing.Point(676, 550);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(-54, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(21, 13);
            this.label5.TabIndex = 105;
            this.label5.Text = "ID:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(-54, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(33, 13);
            this.label12.TabIndex = 113;
            this.label12.Text = "Date:";
            // 
            // tabctlSTF
            // 
            this.tabctlSTF.Controls.Add(this.c1DockingTabPage1);
            this.tabctlSTF.Controls.Add(this.c1DockingTabPage2);
            this.tabctlSTF.Location = new System.Drawing.Point(9, 8);
            this.tabctlSTF.Name = "tabctlSTF";
            this.tabctlSTF.Size = new System.Drawing.Size(875, 529);
            this.tabctlSTF.TabIndex = 0;
            this.tabctlSTF.TabsCanFocus = false;
            this.tabctlSTF.TabsSpacing = 0;
            this.tabctlSTF.TabStyle = C1.Win.C1Command.TabStyleEnum.Office2007;
            this.tabctlSTF.VisualStyle = C1.Win.C1Command.VisualStyle.Office2013;
            this.tabctlSTF.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2013;
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.dtpDocDate);
            this.c1DockingTabPage1.Controls.Add(this.btnSelectNumberingScheme);
            this.c1DockingTabPage1.Controls.Add(this.btnTransferTo);
            this.c1DockingTabPage1.Controls.Add(this.label17);
            this.c1DockingTabPage1.Controls.Add(this.txtTransferTo);
            this.c1DockingTabPage1.Controls.Add(this.btnTransferFrom);
            this.c1DockingTabPage1.Controls.Add(this.lblTransferFrom);
            this.c1DockingTabPage1.Controls.Add(this.txtTranferFrom);
            this.c1DockingTabPage1.Controls.Add(this.label15);
            this.c1DockingTabPage1.Controls.Add(this.groupBox1);
            this.c1DockingTabPage1.Controls.Add(this.txtDocNo);
            this.c1DockingTabPage1.Controls.Add(this.txtStatus);
            this.c1DockingTabPage1.Controls.Add(this.label6);
            this.c1DockingTabPage1.Controls.Add(this.label2);
            this.c1DockingTabPage1.Controls.Add(this.txtId);
            this.c1DockingTabPage1.Controls.Add(this.label1);
            this.c1DockingTabPage1.Controls.Add(this.txtRemarks);
            this.c1DockingTabPage1.Controls.Add(this.label11);
            this.c1DockingTabPage1.Controls.Add(this.label3);
            this.c1DockingTabPage1.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage1.Name = "c1DockingTabPage1";
            this.c1DockingTabPage1.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage1.Size = new System.Drawing.Size(869, 500);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Document";
            // 
            // dtpDocDate
            // 
            this.dtpDocDate.Calendar.DayNameLength = 1;
            this.dtpDocDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpDocDate.Location = new System.Drawing.Point(130, 70);
            this.dtpDocDate.Name = "dtpDocDate";
            this.validationProvider1.SetPerformValidation(this.dtpDocDate, true);
            this.dtpDocDate.Size = new System.Drawing.Size(150, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpDocDate, "DocDate");
            this.dtpDocDate.TabIndex = 2;
            this.dtpDocDate.Tag = null;
            this.dtpDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpDocDate, "Value");
            this.dtpDocDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // btnSelectNumberingScheme
            // 
            this.btnSelectNumberingScheme.Location = new System.Drawing.Point(336, 42);
            this.btnSelectNumberingScheme.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectNumberingScheme.Name = "btnSelectNumberingScheme";
            this.btnSelectNumberingScheme.Size = new System.Drawing.Size(100, 23);
            this.btnSelectNumberingScheme.TabIndex = 1;
            this.btnSelectNumberingScheme.Text = "&Select Scheme";
            this.btnSelectNumberingScheme.UseVisualStyleBackColor = true;
            this.btnSelectNumberingScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnSelectNumberingScheme.Click += new System.EventHandler(this.btnSelectNumberingScheme_Click);
            // 
            // btnTransferTo
            // 
            this.btnTransferTo.Location = new System.Drawing.Point(436, 201);
            this.btnTransferTo.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnTransferTo.Name = "btnTransferTo";
            this.btnTransferTo.Size = new System.Drawing.Size(23, 23);
            this.btnTransferTo.TabIndex = 5;
            this.btnTransferTo.Text = "...";
            this.btnTransferTo.UseVisualStyleBackColor = true;
            this.btnTransferTo.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnTransferTo.Click += new System.EventHandler(this.btnTransferTo_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(15, 206);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 13);
            this.label17.TabIndex = 117;
            this.label17.Text = "Transfer to:";
            // 
            // txtTransferTo
            // 
            this.txtTransferTo.BackColor = System.Drawing.Color.White;
            this.txtTransferTo.Enabled = false;
            this.txtTransferTo.Location = new System.Drawing.Point(130, 203);
            this.txtTransferTo.Name = "txtTransferTo";
            this.txtTransferTo.Size = new System.Drawing.Size(300, 20);
            this.txtTransferTo.TabIndex = 6;
            this.txtTransferTo.TabStop = false;
            // 
            // btnTransferFrom
            // 
            this.btnTransferFrom.Location = new System.Drawing.Point(436, 175);
            this.btnTransferFrom.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnTransferFrom.Name = "btnTransferFrom";
            this.btnTransferFrom.Size = new System.Drawing.Size(23, 23);
            this.btnTransferFrom.TabIndex = 4;
            this.btnTransferFrom.Text = "...";
            this.btnTransferFrom.UseVisualStyleBackColor = true;
            this.btnTransferFrom.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnTransferFrom.Click += new System.EventHandler(this.btnTransferFrom_Click);
            // 
            // lblTransferFrom
            // 
            this.lblTransferFrom.AutoSize = true;
            this.lblTransferFrom.Location = new System.Drawing.Point(15, 180);
            this.lblTransferFrom.Name = "lblTransferFrom";
            this.lblTransferFrom.Size = new System.Drawing.Size(72, 13);
            this.lblTransferFrom.TabIndex = 114;
            this.lblTransferFrom.Text = "Transfer from:";
            // 
            // txtTranferFrom
            // 
            this.txtTranferFrom.BackColor = System.Drawing.Color.White;
            this.txtTranferFrom.Enabled = false;
            this.txtTranferFrom.Location = new System.Drawing.Point(130, 177);
            this.txtTranferFrom.Name = "txtTranferFrom";
            this.txtTranferFrom.Size = new System.Drawing.Size(300, 20);
            this.txtTranferFrom.TabIndex = 5;
            this.txtTranferFrom.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(15, 147);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(69, 13);
            this.label15.TabIndex = 110;
            this.label15.Text = "Stock points:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(95, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 4);
            this.groupBox1.TabIndex = 111;
            this.groupBox1.TabStop = false;
            // 
            // txtDocNo
            // 
            this.txtDocNo.BackColor = System.Drawing.Color.White;
            this.txtDocNo.Enabled = false;
            this.txtDocNo.Location = new System.Drawing.Point(130, 44);
            this.txtDocNo.Name = "txtDocNo";
            this.txtDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtDocNo.TabIndex = 1;
            this.txtDocNo.TabStop = false;
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(130, 96);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(150, 20);
            this.txtStatus.TabIndex = 3;
            this.txtStatus.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 99);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Status:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Document number:";
            // 
            // txtId
            // 
            this.txtId.BackColor = System.Drawing.Color.White;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(130, 18);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(150, 20);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID:";
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(15, 312);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(528, 99);
            this.txtRemarks.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 293);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "Remarks:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Document date:";
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.btnSearchItem);
            this.c1DockingTabPage2.Controls.Add(this.btnSelectItem);
            this.c1DockingTabPage2.Controls.Add(this.btnRemoveAllItems);
            this.c1DockingTabPage2.Controls.Add(this.btnRemoveItem);
            this.c1DockingTabPage2.Controls.Add(this.btnScanItem);
            this.c1DockingTabPage2.Controls.Add(this.flexItem);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(869, 500);
            this.c1DockingTabPage2.TabIndex = 0;
            this.c1DockingTabPage2.Text = "Items";
            // 
            // btnSearchItem
            // 
            this.btnSearchItem.Location = new System.Drawing.Point(229, 460);
            this.btnSearchItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSearchItem.Name = "btnSearchItem";
            this.btnSearchItem.Size = new System.Drawing.Size(101, 23);
            this.btnSearchItem.TabIndex = 3;
            this.btnSearchItem.Text = "Search by &Name";
            this.btnSearchItem.UseVisualStyleBackColor = true;
            this.btnSearchItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnSearchItem.Click += new System.EventHandler(this.btnSearchItem_Click);
            // 
            // btnSelectItem
            // 
            this.btnSelectItem.Location = new System.Drawing.Point(123, 460);
            this.btnSelectItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelectItem.Name = "btnSelectItem";
            this.btnSelectItem.Size = new System.Drawing.Size(101, 23);
            this.btnSelectItem.TabIndex = 2;
            this.btnSelectItem.Text = "Se&lect Item";
            this.btnSelectItem.UseVisualStyleBackColor = true;
            this.btnSelectItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnSelectItem.Click += new System.EventHandler(this.btnSelectItem_Click);
            // 
            // btnRemoveAllItems
            // 
            this.btnRemoveAllItems.Location = new System.Drawing.Point(441, 460);
            this.btnRemoveAllItems.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemoveAllItems.Name = "btnRemoveAllItems";
            this.btnRemoveAllItems.Size = new System.Drawing.Size(101, 23);
            this.btnRemoveAllItems.TabIndex = 5;
            this.btnRemoveAllItems.Text = "Remove &All Items";
            this.btnRemoveAllItems.UseVisualStyleBackColor = true;
            this.btnRemoveAllItems.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnRemoveAllItems.Click += new System.EventHandler(this.btnRemoveAllItems_Click);
            // 
            // btnRemoveItem
            // 
            this.btnRemoveItem.Location = new System.Drawing.Point(335, 460);
            this.btnRemoveItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.Size = new System.Drawing.Size(101, 23);
            this.btnRemoveItem.TabIndex = 4;
            this.btnRemoveItem.Text = "&Remove Item";
            this.btnRemoveItem.UseVisualStyleBackColor = true;
            this.btnRemoveItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnRemoveItem.Click += new System.EventHandler(this.btnRemoveItem_Click);
            // 
            // btnScanItem
            // 
            this.btnScanItem.Location = new System.Drawing.Point(17, 460);
            this.btnScanItem.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnScanItem.Name = "btnScanItem";
            this.btnScanItem.Size = new System.Drawing.Size(101, 23);
            this.btnScanItem.TabIndex = 1;
            this.btnScanItem.Text = "&Scan Item";
            this.btnScanItem.UseVisualStyleBackColor = true;
            this.btnScanItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnScanItem.Click += new System.EventHandler(this.btnScanItem_Click);
            // 
            // flexItem
            // 
            this.flexItem.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flexItem.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexItem.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexItem.DoubleClickActionButton = null;
            this.flexItem.Location = new System.Drawing.Point(17, 8);
            this.flexItem.Name = "flexItem";
            this.flexItem.Rows.DefaultSize = 17;
            this.flexItem.Size = new System.Drawing.Size(834, 441);
            this.flexItem.TabIndex = 0;
            // 
            // txtGRAdviceDocDate
            // 
            this.txtGRAdviceDocDate.BackColor = System.Drawing.Color.White;
            this.txtGRAdviceDocDate.Calendar.DayNameLength = 1;
            this.txtGRAdviceDocDate.Enabled = false;
            this.txtGRAdviceDocDate.ErrorInfo.ShowErrorMessage = false;
            this.txtGRAdviceDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtGRAdviceDocDate.Location = new System.Drawing.Point(147, 93);
            this.txtGRAdviceDocDate.Name = "txtGRAdviceDocDate";
            this.txtGRAdviceDocDate.Size = new System.Drawing.Size(150, 20);
            this.txtGRAdviceDocDate.TabIndex = 2;
            this.txtGRAdviceDocDate.TabStop = false;
            this.txtGRAdviceDocDate.Tag = null;
            this.txtGRAdviceDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGRAdviceDocDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtGRAdviceDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(22, 96);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(86, 13);
            this.label24.TabIndex = 138;
            this.label24.Text = "GR Advice date:";
            // 
            // txtGRCItemCount
            // 
            this.txtGRCItemCount.BackColor = System.Drawing.Color.White;
            this.txtGRCItemCount.Enabled = false;
            this.txtGRCItemCount.ErrorInfo.ShowErrorMessage = false;
            this.txtGRCItemCount.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtGRCItemCount.Location = new System.Drawing.Point(147, 257);
            this.txtGRCItemCount.Name = "txtGRCItemCount";
            this.txtGRCItemCount.Size = new System.Drawing.Size(150, 20);
            this.txtGRCItemCount.TabIndex = 126;
            this.txtGRCItemCount.TabStop = false;
            this.txtGRCItemCount.Tag = null;
            this.txtGRCItemCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGRCItemCount.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtGRCItemCount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(22, 260);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(86, 13);
            this.label22.TabIndex = 137;
            this.label22.Text = "GRC Item count:";
            // 
            // txtGRCPacketCount
            // 
            this.txtGRCPacketCount.BackColor = System.Drawing.Color.White;
            this.txtGRCPacketCount.Enabled = false;
            this.txtGRCPacketCount.ErrorInfo.ShowErrorMessage = false;
            this.txtGRCPacketCount.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtGRCPacketCount.Location = new System.Drawing.Point(147, 231);
            this.txtGRCPacketCount.Name = "txtGRCPacketCount";
            this.txtGRCPacketCount.Size = new System.Drawing.Size(150, 20);
            this.txtGRCPacketCount.TabIndex = 124;
            this.txtGRCPacketCount.TabStop = false;
            this.txtGRCPacketCount.Tag = null;
            this.txtGRCPacketCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGRCPacketCount.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtGRCPacketCount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(22, 234);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(100, 13);
            this.label23.TabIndex = 136;
            this.label23.Text = "GRC Packet count:";
            // 
            // txtShortExcessAmount
            // 
            this.txtShortExcessAmount.BackColor = System.Drawing.Color.White;
            this.txtShortExcessAmount.Enabled = false;
            this.txtShortExcessAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtShortExcessAmount.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtShortExcessAmount.Location = new System.Drawing.Point(147, 187);
            this.txtShortExcessAmount.Name = "txtShortExcessAmount";
            this.txtShortExcessAmount.Size = new System.Drawing.Size(150, 20);
            this.txtShortExcessAmount.TabIndex = 123;
            this.txtShortExcessAmount.TabStop = false;
            this.txtShortExcessAmount.Tag = null;
            this.txtShortExcessAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtShortExcessAmount.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtShortExcessAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(22, 190);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(112, 13);
            this.label19.TabIndex = 135;
            this.label19.Text = "Short/Excess amount:";
            // 
            // txtDamageAmount
            // 
            this.txtDamageAmount.BackColor = System.Drawing.Color.White;
            this.txtDamageAmount.Enabled = false;
            this.txtDamageAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtDamageAmount.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtDamageAmount.Location = new System.Drawing.Point(147, 161);
            this.txtDamageAmount.Name = "txtDamageAmount";
            this.txtDamageAmount.Size = new System.Drawing.Size(150, 20);
            this.txtDamageAmount.TabIndex = 121;
            this.txtDamageAmount.TabStop = false;
            this.txtDamageAmount.Tag = null;
            this.txtDamageAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDamageAmount.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtDamageAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(22, 164);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(88, 13);
            this.label18.TabIndex = 134;
            this.label18.Text = "Damage amount:";
            // 
            // txtGRAdviceDocNo
            // 
            this.txtGRAdviceDocNo.BackColor = System.Drawing.Color.White;
            this.txtGRAdviceDocNo.Enabled = false;
            this.txtGRAdviceDocNo.Location = new System.Drawing.Point(147, 67);
            this.txtGRAdviceDocNo.Name = "txtGRAdviceDocNo";
            this.txtGRAdviceDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtGRAdviceDocNo.TabIndex = 117;
            this.txtGRAdviceDocNo.TabStop = false;
            this.txtGRAdviceDocNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtReceiveAmount
            // 
            this.txtReceiveAmount.BackColor = System.Drawing.Color.White;
            this.txtReceiveAmount.Enabled = false;
            this.txtReceiveAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtReceiveAmount.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtReceiveAmount.Location = new System.Drawing.Point(147, 135);
            this.txtReceiveAmount.Name = "txtReceiveAmount";
            this.txtReceiveAmount.Size = new System.Drawing.Size(150, 20);
            this.txtReceiveAmount.TabIndex = 1;
            this.txtReceiveAmount.TabStop = false;
            this.txtReceiveAmount.Tag = null;
            this.txtReceiveAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReceiveAmount.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtReceiveAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtPostedOn
            // 
            this.txtPostedOn.BackColor = System.Drawing.Color.White;
            this.txtPostedOn.Calendar.DayNameLength = 1;
            this.txtPostedOn.Enabled = false;
            this.txtPostedOn.ErrorInfo.ShowErrorMessage = false;
            this.txtPostedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtPostedOn.Location = new System.Drawing.Point(147, 300);
            this.txtPostedOn.Name = "txtPostedOn";
            this.txtPostedOn.Size = new System.Drawing.Size(150, 20);
            this.txtPostedOn.TabIndex = 128;
            this.txtPostedOn.TabStop = false;
            this.txtPostedOn.Tag = null;
            this.txtPostedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPostedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtPostedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtGRAdviceId
            // 
            this.txtGRAdviceId.BackColor = System.Drawing.Color.White;
            this.txtGRAdviceId.Enabled = false;
            this.txtGRAdviceId.Location = new System.Drawing.Point(147, 41);
            this.txtGRAdviceId.Name = "txtGRAdviceId";
            this.txtGRAdviceId.Size = new System.Drawing.Size(200, 20);
            this.txtGRAdviceId.TabIndex = 1;
            this.txtGRAdviceId.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 44);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 131;
            this.label4.Text = "GR Advice ID:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 303);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 132;
            this.label8.Text = "Posted on:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(22, 70);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(108, 13);
            this.label10.TabIndex = 133;
            this.label10.Text = "GR Advice Doc. No.:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 138);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(88, 13);
            this.label9.TabIndex = 127;
            this.label9.Text = "Receive amount:";
            // 
            // txtPostedBy
            // 
            this.txtPostedBy.BackColor = System.Drawing.Color.White;
            this.txtPostedBy.Enabled = false;
            this.txtPostedBy.Location = new System.Drawing.Point(147, 326);
            this.txtPostedBy.Name = "txtPostedBy";
            this.txtPostedBy.Size = new System.Drawing.Size(200, 20);
            this.txtPostedBy.TabIndex = 129;
            this.txtPostedBy.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(22, 329);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 125;
            this.label7.Text = "Posted by:";
            // 
            // txtDXID
            // 
            this.txtDXID.BackColor = System.Drawing.Color.White;
            this.txtDXID.Enabled = false;
            this.txtDXID.ErrorInfo.ShowErrorMessage = false;
            this.txtDXID.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtDXID.Location = new System.Drawing.Point(67, 41);
            this.txtDXID.Name = "txtDXID";
            this.txtDXID.Size = new System.Drawing.Size(150, 20);
            this.txtDXID.TabIndex = 0;
            this.txtDXID.TabStop = false;
            this.txtDXID.Tag = null;
            this.txtDXID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDXID.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtDXID.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtDXDate
            // 
            this.txtDXDate.BackColor = System.Drawing.Color.White;
            this.txtDXDate.Calendar.DayNameLength = 1;
            this.txtDXDate.Enabled = false;
            this.txtDXDate.ErrorInfo.ShowErrorMessage = false;
            this.txtDXDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtDXDate.Location = new System.Drawing.Point(67, 71);
            this.txtDXDate.Name = "txtDXDate";
            this.txtDXDate.Size = new System.Drawing.Size(150, 20);
            this.txtDXDate.TabIndex = 118;
            this.txtDXDate.TabStop = false;
            this.txtDXDate.Tag = null;
            this.txtDXDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDXDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtDXDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(22, 44);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(21, 13);
            this.label25.TabIndex = 122;
            this.label25.Text = "ID:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(22, 74);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(33, 13);
            this.label26.TabIndex = 130;
            this.label26.Text = "Date:";
            // 
            // btnPostInventory
            // 
            this.btnPostInventory.Location = new System.Drawing.Point(17, 550);
            this.btnPostInventory.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPostInventory.Name = "btnPostInventory";
            this.btnPostInventory.Size = new System.Drawing.Size(100, 30);
            this.btnPostInventory.TabIndex = 3;
            this.btnPostInventory.Text = "&Post";
            this.btnPostInventory.UseVisualStyleBackColor = true;
            this.btnPostInventory.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPostInventory.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnPostInventory.Click += new System.EventHandler(this.btnPostInventory_Click);
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "NPOS.StockPointTransfer.UI.Presentation.StockPointTransferPresentation, NPOS.Stoc" +
                "kPointTransfer.UI";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // StockPointTransferUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnPostInventory);
            this.Controls.Add(this.tabctlSTF);
            this.Controls.Add(this.txtGRAdviceDocDate);
            this.Controls.Add(this.label24);
            this.Controls.Add(this.txtGRCItemCount);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.txtGRCPacketCount);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.txtShortExcessAmount);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.txtDamageAmount);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtGRAdviceDocNo);
            this.Controls.Add(this.txtReceiveAmount);
            this.Controls.Add(this.txtPostedOn);
            this.Controls.Add(this.txtGRAdviceId);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.txtPostedBy);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.txtDXID);
            this.Controls.Add(this.txtDXDate);
            this.Controls.Add(this.label25);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Location = new System.Drawing.Point(8, 8);
            this.Name = "StockPointTransferUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(896, 593);
            ((System.ComponentModel.ISupportInitialize)(this.tabctlSTF)).EndInit();
            this.tabctlSTF.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRAdviceDocDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCItemCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCPacketCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShortExcessAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDamageAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDXID)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDXDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label12;
        private C1.Win.C1Command.C1DockingTab tabctlSTF;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTransferTo;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtTransferTo;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnTransferFrom;
        private System.Windows.Forms.Label lblTransferFrom;
        private System.Windows.Forms.TextBox txtTranferFrom;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtGRAdviceDocDate;
        private System.Windows.Forms.Label label24;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtGRCItemCount;
        private System.Windows.Forms.Label label22;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtGRCPacketCount;
        private System.Windows.Forms.Label label23;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtShortExcessAmount;
        private System.Windows.Forms.Label label19;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtDamageAmount;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtGRAdviceDocNo;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtReceiveAmount;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtPostedOn;
        private System.Windows.Forms.TextBox txtGRAdviceId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtPostedBy;
        private System.Windows.Forms.Label label7;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtDXID;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtDXDate;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPostInventory;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveItem;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnScanItem;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveAllItems;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectItem;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSearchItem;
    }
}
