namespace IXLEDEX.GoodReceive.UI
{
    partial class GoodReceiveUI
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            this.dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtReceiveStockPoint = new System.Windows.Forms.TextBox();
            this.txtDamagedStockPoint = new System.Windows.Forms.TextBox();
            this.txtRefGRAdviceDocNo = new System.Windows.Forms.TextBox();
            this.txtPostedBy = new System.Windows.Forms.TextBox();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.txtId = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.tabctlGRC = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage1 = new C1.Win.C1Command.C1DockingTabPage();
            this.txtReplenishFrom = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.btnRefGRAdviceLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnDamagedStockPointLookup = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label17 = new System.Windows.Forms.Label();
            this.btnReceiveStockPointLookUp = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtShortExcessQty = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.txtDamageQty = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtReceiveQty = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label12 = new System.Windows.Forms.Label();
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
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.btnEditPackets = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnRemovePacket = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.flexPackets = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnReconcileItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnReconcilePackets = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label13 = new System.Windows.Forms.Label();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnPostInventory = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlGRC)).BeginInit();
            this.tabctlGRC.SuspendLayout();
            this.c1DockingTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtShortExcessQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDamageQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveQty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRAdviceDocDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCItemCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCPacketCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShortExcessAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDamageAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveAmount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).BeginInit();
            this.c1DockingTabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexPackets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            this.SuspendLayout();
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // validationProvider1
            // 
            this.validationProvider1.DXErrorProvider = null;
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "IXLEDEX.GoodReceive.UI.Presentation.GoodReceivePresentation, IXLEDEX.GoodReceive.UI";
            // 
            // dtpDocDate
            // 
            this.dtpDocDate.Calendar.DayNameLength = 1;
            this.dtpDocDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpDocDate.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.dtpDocDate.Location = new System.Drawing.Point(140, 70);
            this.dtpDocDate.Name = "dtpDocDate";
            this.validationProvider1.SetPerformValidation(this.dtpDocDate, true);
            this.dtpDocDate.Size = new System.Drawing.Size(150, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpDocDate, "DocDate");
            this.dtpDocDate.TabIndex = 3;
            this.dtpDocDate.Tag = null;
            this.dtpDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpDocDate, "Value");
            this.dtpDocDate.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.dtpDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // txtReceiveStockPoint
            // 
            this.txtReceiveStockPoint.BackColor = System.Drawing.Color.White;
            this.txtReceiveStockPoint.Enabled = false;
            this.txtReceiveStockPoint.Location = new System.Drawing.Point(140, 250);
            this.txtReceiveStockPoint.Name = "txtReceiveStockPoint";
            this.txtReceiveStockPoint.Size = new System.Drawing.Size(300, 20);
            this.txtReceiveStockPoint.TabIndex = 8;
            this.txtReceiveStockPoint.TabStop = false;
            // 
            // txtDamagedStockPoint
            // 
            this.txtDamagedStockPoint.BackColor = System.Drawing.Color.White;
            this.txtDamagedStockPoint.Enabled = false;
            this.txtDamagedStockPoint.Location = new System.Drawing.Point(140, 276);
            this.txtDamagedStockPoint.Name = "txtDamagedStockPoint";
            this.txtDamagedStockPoint.Size = new System.Drawing.Size(300, 20);
            this.txtDamagedStockPoint.TabIndex = 10;
            this.txtDamagedStockPoint.TabStop = false;
            // 
            // txtRefGRAdviceDocNo
            // 
            this.txtRefGRAdviceDocNo.BackColor = System.Drawing.Color.White;
            this.txtRefGRAdviceDocNo.Enabled = false;
            this.txtRefGRAdviceDocNo.Location = new System.Drawing.Point(140, 159);
            this.txtRefGRAdviceDocNo.Name = "txtRefGRAdviceDocNo";
            this.txtRefGRAdviceDocNo.Size = new System.Drawing.Size(300, 20);
            this.txtRefGRAdviceDocNo.TabIndex = 5;
            this.txtRefGRAdviceDocNo.TabStop = false;
            // 
            // txtPostedBy
            // 
            this.txtPostedBy.BackColor = System.Drawing.Color.White;
            this.txtPostedBy.Enabled = false;
            this.txtPostedBy.Location = new System.Drawing.Point(140, 440);
            this.txtPostedBy.Name = "txtPostedBy";
            this.txtPostedBy.Size = new System.Drawing.Size(200, 20);
            this.txtPostedBy.TabIndex = 9;
            this.txtPostedBy.TabStop = false;
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(18, 379);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.txtRemarks.Size = new System.Drawing.Size(532, 111);
            this.txtRemarks.TabIndex = 12;
            // 
            // txtId
            // 
            this.txtId.BackColor = System.Drawing.Color.White;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(140, 18);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(150, 20);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 363);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "Remarks:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 113);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(87, 13);
            this.label9.TabIndex = 8;
            this.label9.Text = "Received Item(s)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 443);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Posted by:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Document date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID:";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(882, 544);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = ((C1.Win.C1Input.VisualStyle)(3));
            this.btnCancel.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // tabctlGRC
            // 
            this.tabctlGRC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabctlGRC.Controls.Add(this.c1DockingTabPage1);
            this.tabctlGRC.Controls.Add(this.c1DockingTabPage2);
            this.tabctlGRC.Location = new System.Drawing.Point(8, 8);
            this.tabctlGRC.Name = "tabctlGRC";
            this.tabctlGRC.Size = new System.Drawing.Size(974, 527);
            this.tabctlGRC.TabIndex = 0;
            this.tabctlGRC.TabsCanFocus = false;
            this.tabctlGRC.TabsSpacing = 0;
            this.tabctlGRC.TabStyle = ((C1.Win.C1Command.TabStyleEnum)(1));
            this.tabctlGRC.VisualStyle = ((C1.Win.C1Command.VisualStyle)(13));
            this.tabctlGRC.VisualStyleBase = ((C1.Win.C1Command.VisualStyle)(13));
            // 
            // c1DockingTabPage1
            // 
            this.c1DockingTabPage1.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage1.Controls.Add(this.txtReplenishFrom);
            this.c1DockingTabPage1.Controls.Add(this.label14);
            this.c1DockingTabPage1.Controls.Add(this.btnRefGRAdviceLookup);
            this.c1DockingTabPage1.Controls.Add(this.label20);
            this.c1DockingTabPage1.Controls.Add(this.txtRefGRAdviceDocNo);
            this.c1DockingTabPage1.Controls.Add(this.label21);
            this.c1DockingTabPage1.Controls.Add(this.groupBox2);
            this.c1DockingTabPage1.Controls.Add(this.btnSelectNumberingScheme);
            this.c1DockingTabPage1.Controls.Add(this.dtpDocDate);
            this.c1DockingTabPage1.Controls.Add(this.btnDamagedStockPointLookup);
            this.c1DockingTabPage1.Controls.Add(this.label17);
            this.c1DockingTabPage1.Controls.Add(this.txtDamagedStockPoint);
            this.c1DockingTabPage1.Controls.Add(this.btnReceiveStockPointLookUp);
            this.c1DockingTabPage1.Controls.Add(this.label16);
            this.c1DockingTabPage1.Controls.Add(this.txtReceiveStockPoint);
            this.c1DockingTabPage1.Controls.Add(this.label15);
            this.c1DockingTabPage1.Controls.Add(this.groupBox1);
            this.c1DockingTabPage1.Controls.Add(this.ultraGroupBox1);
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
            this.c1DockingTabPage1.Size = new System.Drawing.Size(968, 498);
            this.c1DockingTabPage1.TabIndex = 0;
            this.c1DockingTabPage1.Text = "Document";
            // 
            // txtReplenishFrom
            // 
            this.txtReplenishFrom.BackColor = System.Drawing.Color.White;
            this.txtReplenishFrom.Enabled = false;
            this.txtReplenishFrom.Location = new System.Drawing.Point(140, 185);
            this.txtReplenishFrom.Name = "txtReplenishFrom";
            this.txtReplenishFrom.Size = new System.Drawing.Size(300, 20);
            this.txtReplenishFrom.TabIndex = 7;
            this.txtReplenishFrom.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(19, 188);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(115, 13);
            this.label14.TabIndex = 130;
            this.label14.Text = "Replenishment source:";
            // 
            // btnRefGRAdviceLookup
            // 
            this.btnRefGRAdviceLookup.Location = new System.Drawing.Point(446, 157);
            this.btnRefGRAdviceLookup.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnRefGRAdviceLookup.Name = "btnRefGRAdviceLookup";
            this.btnRefGRAdviceLookup.Size = new System.Drawing.Size(23, 23);
            this.btnRefGRAdviceLookup.TabIndex = 6;
            this.btnRefGRAdviceLookup.Text = "...";
            this.btnRefGRAdviceLookup.UseVisualStyleBackColor = true;
            this.btnRefGRAdviceLookup.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnRefGRAdviceLookup.Click += new System.EventHandler(this.btnRefGRAdviceLookup_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(18, 162);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(82, 13);
            this.label20.TabIndex = 129;
            this.label20.Text = "GR Advice No.:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(18, 135);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(114, 13);
            this.label21.TabIndex = 125;
            this.label21.Text = "Reference GR advice:";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(95, 140);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(374, 4);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // btnSelectNumberingScheme
            // 
            this.btnSelectNumberingScheme.Location = new System.Drawing.Point(346, 42);
            this.btnSelectNumberingScheme.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectNumberingScheme.Name = "btnSelectNumberingScheme";
            this.btnSelectNumberingScheme.Size = new System.Drawing.Size(100, 23);
            this.btnSelectNumberingScheme.TabIndex = 2;
            this.btnSelectNumberingScheme.Text = "Select Sc&heme";
            this.btnSelectNumberingScheme.UseVisualStyleBackColor = true;
            this.btnSelectNumberingScheme.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnSelectNumberingScheme.Click += new System.EventHandler(this.btnSelectNumberingScheme_Click);
            // 
            // btnDamagedStockPointLookup
            // 
            this.btnDamagedStockPointLookup.Location = new System.Drawing.Point(446, 274);
            this.btnDamagedStockPointLookup.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnDamagedStockPointLookup.Name = "btnDamagedStockPointLookup";
            this.btnDamagedStockPointLookup.Size = new System.Drawing.Size(23, 23);
            this.btnDamagedStockPointLookup.TabIndex = 11;
            this.btnDamagedStockPointLookup.Text = "...";
            this.btnDamagedStockPointLookup.UseVisualStyleBackColor = true;
            this.btnDamagedStockPointLookup.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnDamagedStockPointLookup.Click += new System.EventHandler(this.btnDamagedStockPointLookup_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(18, 279);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(111, 13);
            this.label17.TabIndex = 117;
            this.label17.Text = "Damaged stock point:";
            // 
            // btnReceiveStockPointLookUp
            // 
            this.btnReceiveStockPointLookUp.Location = new System.Drawing.Point(446, 248);
            this.btnReceiveStockPointLookUp.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnReceiveStockPointLookUp.Name = "btnReceiveStockPointLookUp";
            this.btnReceiveStockPointLookUp.Size = new System.Drawing.Size(23, 23);
            this.btnReceiveStockPointLookUp.TabIndex = 9;
            this.btnReceiveStockPointLookUp.Text = "...";
            this.btnReceiveStockPointLookUp.UseVisualStyleBackColor = true;
            this.btnReceiveStockPointLookUp.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnReceiveStockPointLookUp.Click += new System.EventHandler(this.btnReceiveStockPointLookUp_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 253);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(105, 13);
            this.label16.TabIndex = 114;
            this.label16.Text = "Receive stock point:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 226);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 13);
            this.label15.TabIndex = 110;
            this.label15.Text = "Locations:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(95, 231);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 4);
            this.groupBox1.TabIndex = 111;
            this.groupBox1.TabStop = false;
            // 
            // ultraGroupBox1
            // 
            appearance1.BackColor = System.Drawing.Color.Linen;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            this.ultraGroupBox1.ContentAreaAppearance = appearance1;
            this.ultraGroupBox1.ContentPadding.Bottom = 10;
            this.ultraGroupBox1.ContentPadding.Left = 10;
            this.ultraGroupBox1.ContentPadding.Right = 10;
            this.ultraGroupBox1.ContentPadding.Top = 10;
            this.ultraGroupBox1.Controls.Add(this.label29);
            this.ultraGroupBox1.Controls.Add(this.txtShortExcessQty);
            this.ultraGroupBox1.Controls.Add(this.groupBox5);
            this.ultraGroupBox1.Controls.Add(this.label28);
            this.ultraGroupBox1.Controls.Add(this.label27);
            this.ultraGroupBox1.Controls.Add(this.txtDamageQty);
            this.ultraGroupBox1.Controls.Add(this.groupBox4);
            this.ultraGroupBox1.Controls.Add(this.label26);
            this.ultraGroupBox1.Controls.Add(this.groupBox3);
            this.ultraGroupBox1.Controls.Add(this.label25);
            this.ultraGroupBox1.Controls.Add(this.txtReceiveQty);
            this.ultraGroupBox1.Controls.Add(this.label12);
            this.ultraGroupBox1.Controls.Add(this.txtGRAdviceDocDate);
            this.ultraGroupBox1.Controls.Add(this.label24);
            this.ultraGroupBox1.Controls.Add(this.txtGRCItemCount);
            this.ultraGroupBox1.Controls.Add(this.label22);
            this.ultraGroupBox1.Controls.Add(this.txtGRCPacketCount);
            this.ultraGroupBox1.Controls.Add(this.label23);
            this.ultraGroupBox1.Controls.Add(this.txtShortExcessAmount);
            this.ultraGroupBox1.Controls.Add(this.label19);
            this.ultraGroupBox1.Controls.Add(this.txtDamageAmount);
            this.ultraGroupBox1.Controls.Add(this.label18);
            this.ultraGroupBox1.Controls.Add(this.txtGRAdviceDocNo);
            this.ultraGroupBox1.Controls.Add(this.txtReceiveAmount);
            this.ultraGroupBox1.Controls.Add(this.txtPostedOn);
            this.ultraGroupBox1.Controls.Add(this.txtGRAdviceId);
            this.ultraGroupBox1.Controls.Add(this.label4);
            this.ultraGroupBox1.Controls.Add(this.label8);
            this.ultraGroupBox1.Controls.Add(this.label10);
            this.ultraGroupBox1.Controls.Add(this.label9);
            this.ultraGroupBox1.Controls.Add(this.txtPostedBy);
            this.ultraGroupBox1.Controls.Add(this.label7);
            appearance2.BackColor = System.Drawing.Color.Cyan;
            appearance2.BackColor2 = System.Drawing.Color.White;
            appearance2.FontData.Name = "Tahoma";
            this.ultraGroupBox1.HeaderAppearance = appearance2;
            this.ultraGroupBox1.Location = new System.Drawing.Point(588, 18);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(362, 472);
            this.ultraGroupBox1.TabIndex = 13;
            this.ultraGroupBox1.Text = "Summary:";
            this.ultraGroupBox1.ViewStyle = ((Infragistics.Win.Misc.GroupBoxViewStyle)(2));
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(55, 279);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(49, 13);
            this.label29.TabIndex = 122;
            this.label29.Text = "Quantity:";
            // 
            // txtShortExcessQty
            // 
            this.txtShortExcessQty.BackColor = System.Drawing.Color.White;
            this.txtShortExcessQty.Enabled = false;
            this.txtShortExcessQty.ErrorInfo.ShowErrorMessage = false;
            this.txtShortExcessQty.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtShortExcessQty.Location = new System.Drawing.Point(140, 275);
            this.txtShortExcessQty.Name = "txtShortExcessQty";
            this.txtShortExcessQty.Size = new System.Drawing.Size(150, 20);
            this.txtShortExcessQty.TabIndex = 121;
            this.txtShortExcessQty.TabStop = false;
            this.txtShortExcessQty.Tag = null;
            this.txtShortExcessQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtShortExcessQty.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtShortExcessQty.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.BackColor = System.Drawing.Color.Linen;
            this.groupBox5.Location = new System.Drawing.Point(126, 261);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(214, 8);
            this.groupBox5.TabIndex = 120;
            this.groupBox5.TabStop = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(15, 259);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(105, 13);
            this.label28.TabIndex = 119;
            this.label28.Text = "Short/Excess Item(s)";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(55, 208);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(49, 13);
            this.label27.TabIndex = 118;
            this.label27.Text = "Quantity:";
            // 
            // txtDamageQty
            // 
            this.txtDamageQty.BackColor = System.Drawing.Color.White;
            this.txtDamageQty.Enabled = false;
            this.txtDamageQty.ErrorInfo.ShowErrorMessage = false;
            this.txtDamageQty.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtDamageQty.Location = new System.Drawing.Point(140, 204);
            this.txtDamageQty.Name = "txtDamageQty";
            this.txtDamageQty.Size = new System.Drawing.Size(150, 20);
            this.txtDamageQty.TabIndex = 117;
            this.txtDamageQty.TabStop = false;
            this.txtDamageQty.Tag = null;
            this.txtDamageQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDamageQty.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtDamageQty.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.BackColor = System.Drawing.Color.Linen;
            this.groupBox4.Location = new System.Drawing.Point(102, 185);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(238, 8);
            this.groupBox4.TabIndex = 116;
            this.groupBox4.TabStop = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(15, 183);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(87, 13);
            this.label26.TabIndex = 115;
            this.label26.Text = "Damaged Item(s)";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.BackColor = System.Drawing.Color.Linen;
            this.groupBox3.Location = new System.Drawing.Point(102, 115);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(238, 8);
            this.groupBox3.TabIndex = 114;
            this.groupBox3.TabStop = false;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(55, 160);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(46, 13);
            this.label25.TabIndex = 37;
            this.label25.Text = "Amount:";
            // 
            // txtReceiveQty
            // 
            this.txtReceiveQty.BackColor = System.Drawing.Color.White;
            this.txtReceiveQty.Enabled = false;
            this.txtReceiveQty.ErrorInfo.ShowErrorMessage = false;
            this.txtReceiveQty.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtReceiveQty.Location = new System.Drawing.Point(140, 130);
            this.txtReceiveQty.Name = "txtReceiveQty";
            this.txtReceiveQty.Size = new System.Drawing.Size(150, 20);
            this.txtReceiveQty.TabIndex = 36;
            this.txtReceiveQty.TabStop = false;
            this.txtReceiveQty.Tag = null;
            this.txtReceiveQty.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReceiveQty.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtReceiveQty.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(55, 134);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 13);
            this.label12.TabIndex = 35;
            this.label12.Text = "Quantity:";
            // 
            // txtGRAdviceDocDate
            // 
            this.txtGRAdviceDocDate.BackColor = System.Drawing.Color.White;
            this.txtGRAdviceDocDate.Calendar.DayNameLength = 1;
            this.txtGRAdviceDocDate.Enabled = false;
            this.txtGRAdviceDocDate.ErrorInfo.ShowErrorMessage = false;
            this.txtGRAdviceDocDate.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtGRAdviceDocDate.Location = new System.Drawing.Point(140, 84);
            this.txtGRAdviceDocDate.Name = "txtGRAdviceDocDate";
            this.txtGRAdviceDocDate.Size = new System.Drawing.Size(150, 20);
            this.txtGRAdviceDocDate.TabIndex = 2;
            this.txtGRAdviceDocDate.TabStop = false;
            this.txtGRAdviceDocDate.Tag = null;
            this.txtGRAdviceDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGRAdviceDocDate.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtGRAdviceDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(15, 87);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(86, 13);
            this.label24.TabIndex = 34;
            this.label24.Text = "GR Advice date:";
            // 
            // txtGRCItemCount
            // 
            this.txtGRCItemCount.BackColor = System.Drawing.Color.White;
            this.txtGRCItemCount.Enabled = false;
            this.txtGRCItemCount.ErrorInfo.ShowErrorMessage = false;
            this.txtGRCItemCount.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtGRCItemCount.Location = new System.Drawing.Point(140, 371);
            this.txtGRCItemCount.Name = "txtGRCItemCount";
            this.txtGRCItemCount.Size = new System.Drawing.Size(150, 20);
            this.txtGRCItemCount.TabIndex = 7;
            this.txtGRCItemCount.TabStop = false;
            this.txtGRCItemCount.Tag = null;
            this.txtGRCItemCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGRCItemCount.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtGRCItemCount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(15, 374);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(86, 13);
            this.label22.TabIndex = 32;
            this.label22.Text = "GRC Item count:";
            // 
            // txtGRCPacketCount
            // 
            this.txtGRCPacketCount.BackColor = System.Drawing.Color.White;
            this.txtGRCPacketCount.Enabled = false;
            this.txtGRCPacketCount.ErrorInfo.ShowErrorMessage = false;
            this.txtGRCPacketCount.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtGRCPacketCount.Location = new System.Drawing.Point(140, 345);
            this.txtGRCPacketCount.Name = "txtGRCPacketCount";
            this.txtGRCPacketCount.Size = new System.Drawing.Size(150, 20);
            this.txtGRCPacketCount.TabIndex = 6;
            this.txtGRCPacketCount.TabStop = false;
            this.txtGRCPacketCount.Tag = null;
            this.txtGRCPacketCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGRCPacketCount.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtGRCPacketCount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(15, 348);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(100, 13);
            this.label23.TabIndex = 30;
            this.label23.Text = "GRC Packet count:";
            // 
            // txtShortExcessAmount
            // 
            this.txtShortExcessAmount.BackColor = System.Drawing.Color.White;
            this.txtShortExcessAmount.Enabled = false;
            this.txtShortExcessAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtShortExcessAmount.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtShortExcessAmount.Location = new System.Drawing.Point(140, 301);
            this.txtShortExcessAmount.Name = "txtShortExcessAmount";
            this.txtShortExcessAmount.Size = new System.Drawing.Size(150, 20);
            this.txtShortExcessAmount.TabIndex = 5;
            this.txtShortExcessAmount.TabStop = false;
            this.txtShortExcessAmount.Tag = null;
            this.txtShortExcessAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtShortExcessAmount.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtShortExcessAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(55, 305);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(46, 13);
            this.label19.TabIndex = 28;
            this.label19.Text = "Amount:";
            // 
            // txtDamageAmount
            // 
            this.txtDamageAmount.BackColor = System.Drawing.Color.White;
            this.txtDamageAmount.Enabled = false;
            this.txtDamageAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtDamageAmount.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtDamageAmount.Location = new System.Drawing.Point(140, 230);
            this.txtDamageAmount.Name = "txtDamageAmount";
            this.txtDamageAmount.Size = new System.Drawing.Size(150, 20);
            this.txtDamageAmount.TabIndex = 4;
            this.txtDamageAmount.TabStop = false;
            this.txtDamageAmount.Tag = null;
            this.txtDamageAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDamageAmount.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtDamageAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(55, 234);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(46, 13);
            this.label18.TabIndex = 26;
            this.label18.Text = "Amount:";
            // 
            // txtGRAdviceDocNo
            // 
            this.txtGRAdviceDocNo.BackColor = System.Drawing.Color.White;
            this.txtGRAdviceDocNo.Enabled = false;
            this.txtGRAdviceDocNo.Location = new System.Drawing.Point(140, 58);
            this.txtGRAdviceDocNo.Name = "txtGRAdviceDocNo";
            this.txtGRAdviceDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtGRAdviceDocNo.TabIndex = 1;
            this.txtGRAdviceDocNo.TabStop = false;
            this.txtGRAdviceDocNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtReceiveAmount
            // 
            this.txtReceiveAmount.BackColor = System.Drawing.Color.White;
            this.txtReceiveAmount.Enabled = false;
            this.txtReceiveAmount.ErrorInfo.ShowErrorMessage = false;
            this.txtReceiveAmount.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtReceiveAmount.Location = new System.Drawing.Point(140, 156);
            this.txtReceiveAmount.Name = "txtReceiveAmount";
            this.txtReceiveAmount.Size = new System.Drawing.Size(150, 20);
            this.txtReceiveAmount.TabIndex = 3;
            this.txtReceiveAmount.TabStop = false;
            this.txtReceiveAmount.Tag = null;
            this.txtReceiveAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtReceiveAmount.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtReceiveAmount.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtPostedOn
            // 
            this.txtPostedOn.BackColor = System.Drawing.Color.White;
            this.txtPostedOn.Calendar.DayNameLength = 1;
            this.txtPostedOn.Enabled = false;
            this.txtPostedOn.ErrorInfo.ShowErrorMessage = false;
            this.txtPostedOn.FormatType = ((C1.Win.C1Input.FormatTypeEnum)(2));
            this.txtPostedOn.Location = new System.Drawing.Point(140, 414);
            this.txtPostedOn.Name = "txtPostedOn";
            this.txtPostedOn.Size = new System.Drawing.Size(150, 20);
            this.txtPostedOn.TabIndex = 8;
            this.txtPostedOn.TabStop = false;
            this.txtPostedOn.Tag = null;
            this.txtPostedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPostedOn.VerticalAlign = ((C1.Win.C1Input.VerticalAlignEnum)(1));
            this.txtPostedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // txtGRAdviceId
            // 
            this.txtGRAdviceId.BackColor = System.Drawing.Color.White;
            this.txtGRAdviceId.Enabled = false;
            this.txtGRAdviceId.Location = new System.Drawing.Point(140, 32);
            this.txtGRAdviceId.Name = "txtGRAdviceId";
            this.txtGRAdviceId.Size = new System.Drawing.Size(200, 20);
            this.txtGRAdviceId.TabIndex = 0;
            this.txtGRAdviceId.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 13;
            this.label4.Text = "GR Advice ID:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 417);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Posted on:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(15, 61);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(108, 13);
            this.label10.TabIndex = 19;
            this.label10.Text = "GR Advice Doc. No.:";
            // 
            // txtDocNo
            // 
            this.txtDocNo.BackColor = System.Drawing.Color.White;
            this.txtDocNo.Enabled = false;
            this.txtDocNo.Location = new System.Drawing.Point(140, 44);
            this.txtDocNo.Name = "txtDocNo";
            this.txtDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtDocNo.TabIndex = 1;
            this.txtDocNo.TabStop = false;
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(140, 96);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(150, 20);
            this.txtStatus.TabIndex = 4;
            this.txtStatus.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 99);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Status:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Document number:";
            // 
            // c1DockingTabPage2
            // 
            this.c1DockingTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.c1DockingTabPage2.BackColor = System.Drawing.Color.Linen;
            this.c1DockingTabPage2.Controls.Add(this.btnEditPackets);
            this.c1DockingTabPage2.Controls.Add(this.label5);
            this.c1DockingTabPage2.Controls.Add(this.btnRemovePacket);
            this.c1DockingTabPage2.Controls.Add(this.splitContainer1);
            this.c1DockingTabPage2.Controls.Add(this.btnReconcileItems);
            this.c1DockingTabPage2.Controls.Add(this.btnReconcilePackets);
            this.c1DockingTabPage2.Controls.Add(this.label13);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(2, 25);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Padding = new System.Windows.Forms.Padding(15);
            this.c1DockingTabPage2.Size = new System.Drawing.Size(968, 498);
            this.c1DockingTabPage2.TabIndex = 0;
            this.c1DockingTabPage2.Text = "Packets";
            // 
            // btnEditPackets
            // 
            this.btnEditPackets.Location = new System.Drawing.Point(162, 459);
            this.btnEditPackets.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnEditPackets.Name = "btnEditPackets";
            this.btnEditPackets.Size = new System.Drawing.Size(135, 23);
            this.btnEditPackets.TabIndex = 1;
            this.btnEditPackets.Text = "&Edit Packet...";
            this.btnEditPackets.UseVisualStyleBackColor = true;
            this.btnEditPackets.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnEditPackets.Click += new System.EventHandler(this.btnEditPackets_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(308, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Items:";
            // 
            // btnRemovePacket
            // 
            this.btnRemovePacket.Location = new System.Drawing.Point(303, 459);
            this.btnRemovePacket.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnRemovePacket.Name = "btnRemovePacket";
            this.btnRemovePacket.Size = new System.Drawing.Size(135, 23);
            this.btnRemovePacket.TabIndex = 2;
            this.btnRemovePacket.Text = "&Remove Packet";
            this.btnRemovePacket.UseVisualStyleBackColor = true;
            this.btnRemovePacket.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnRemovePacket.Click += new System.EventHandler(this.btnRemovePacket_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(21, 31);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.flexPackets);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.flexItems);
            this.splitContainer1.Size = new System.Drawing.Size(929, 420);
            this.splitContainer1.SplitterDistance = 281;
            this.splitContainer1.TabIndex = 58;
            // 
            // flexPackets
            // 
            this.flexPackets.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:1;}\t";
            this.flexPackets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexPackets.DoubleClickActionButton = null;
            this.flexPackets.Location = new System.Drawing.Point(0, 0);
            this.flexPackets.Name = "flexPackets";
            this.flexPackets.Rows.DefaultSize = 19;
            this.flexPackets.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flexPackets.Size = new System.Drawing.Size(281, 420);
            this.flexPackets.TabIndex = 0;
            // 
            // flexItems
            // 
            this.flexItems.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexItems.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(0, 0);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 17;
            this.flexItems.Size = new System.Drawing.Size(644, 420);
            this.flexItems.TabIndex = 0;
            // 
            // btnReconcileItems
            // 
            this.btnReconcileItems.Location = new System.Drawing.Point(444, 459);
            this.btnReconcileItems.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnReconcileItems.Name = "btnReconcileItems";
            this.btnReconcileItems.Size = new System.Drawing.Size(135, 23);
            this.btnReconcileItems.TabIndex = 3;
            this.btnReconcileItems.Text = "Reconcile &Items...";
            this.btnReconcileItems.UseVisualStyleBackColor = true;
            this.btnReconcileItems.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnReconcileItems.Click += new System.EventHandler(this.btnReconcileItems_Click);
            // 
            // btnReconcilePackets
            // 
            this.btnReconcilePackets.Location = new System.Drawing.Point(21, 459);
            this.btnReconcilePackets.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnReconcilePackets.Name = "btnReconcilePackets";
            this.btnReconcilePackets.Size = new System.Drawing.Size(135, 23);
            this.btnReconcilePackets.TabIndex = 0;
            this.btnReconcilePackets.Text = "Reconcile &Packets...";
            this.btnReconcilePackets.UseVisualStyleBackColor = true;
            this.btnReconcilePackets.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnReconcilePackets.Click += new System.EventHandler(this.btnReconcilePackets_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(18, 15);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(49, 13);
            this.label13.TabIndex = 29;
            this.label13.Text = "Packets:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(776, 544);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = ((C1.Win.C1Input.VisualStyle)(2));
            this.btnOK.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnPostInventory
            // 
            this.btnPostInventory.Location = new System.Drawing.Point(8, 544);
            this.btnPostInventory.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPostInventory.Name = "btnPostInventory";
            this.btnPostInventory.Size = new System.Drawing.Size(100, 30);
            this.btnPostInventory.TabIndex = 3;
            this.btnPostInventory.Text = "&Post Inventory";
            this.btnPostInventory.UseVisualStyleBackColor = true;
            this.btnPostInventory.VisualStyle = ((C1.Win.C1Input.VisualStyle)(2));
            this.btnPostInventory.VisualStyleBaseStyle = ((C1.Win.C1Input.VisualStyle)(4));
            this.btnPostInventory.Click += new System.EventHandler(this.btnPostInventory_Click);
            // 
            // GoodReceiveUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnPostInventory);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tabctlGRC);
            this.Controls.Add(this.btnCancel);
            this.Name = "GoodReceiveUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(990, 589);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlGRC)).EndInit();
            this.tabctlGRC.ResumeLayout(false);
            this.c1DockingTabPage1.ResumeLayout(false);
            this.c1DockingTabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtShortExcessQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDamageQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveQty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRAdviceDocDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCItemCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtGRCPacketCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtShortExcessAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDamageAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReceiveAmount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).EndInit();
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage2.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexPackets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtPostedBy;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.TextBox txtId;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private C1.Win.C1Command.C1DockingTab tabctlGRC;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage1;
        private C1.Win.C1Command.C1DockingTabPage c1DockingTabPage2;
        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.TextBox txtGRAdviceId;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.TextBox txtGRAdviceDocNo;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtReceiveAmount;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtPostedOn;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.GroupBox groupBox1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnReceiveStockPointLookUp;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtReceiveStockPoint;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDamagedStockPointLookup;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtDamagedStockPoint;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtShortExcessAmount;
        private System.Windows.Forms.Label label19;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtDamageAmount;
        private System.Windows.Forms.Label label18;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtGRCItemCount;
        private System.Windows.Forms.Label label22;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtGRCPacketCount;
        private System.Windows.Forms.Label label23;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnReconcileItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnReconcilePackets;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPostInventory;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtGRAdviceDocDate;
        private System.Windows.Forms.Label label24;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRefGRAdviceLookup;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtRefGRAdviceDocNo;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexPackets;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePacket;
        private System.Windows.Forms.TextBox txtReplenishFrom;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnEditPackets;
        private System.Windows.Forms.Label label25;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtReceiveQty;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label29;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtShortExcessQty;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtDamageQty;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.GroupBox groupBox3;
    }
}
