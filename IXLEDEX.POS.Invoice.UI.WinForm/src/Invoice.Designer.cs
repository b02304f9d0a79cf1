namespace IXLEDEX.POS.Invoice.UI.WinForm
{
    partial class Invoice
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
            this.components = new System.ComponentModel.Container();
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Invoice));
            System.Drawing.Drawing2D.Blend blend2 = new System.Drawing.Drawing2D.Blend();
            System.Drawing.Drawing2D.Blend blend3 = new System.Drawing.Drawing2D.Blend();
            System.Drawing.Drawing2D.Blend blend4 = new System.Drawing.Drawing2D.Blend();
            System.Drawing.Drawing2D.Blend blend5 = new System.Drawing.Drawing2D.Blend();
            this.panelRightMiddle = new System.Windows.Forms.Panel();
            this.panelItems = new C1.Win.C1Sizer.C1Sizer();
            this.flexPOSBillItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.scrollItem = new System.Windows.Forms.VScrollBar();
            this.panelLeftMiddle = new System.Windows.Forms.Panel();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panelLeftTop = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panelRightBottomMember = new System.Windows.Forms.Panel();
            this.panelItemDetail = new C1.Win.C1Sizer.C1Sizer();
            this.lblRSP = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblPromoApplied = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblMDiscountAmt = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblSalesPerson = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lblGroupDisplay = new System.Windows.Forms.Label();
            this.lblItemBarcode = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panelRightBottom = new System.Windows.Forms.Panel();
            this.panelRightBottomMiddle = new System.Windows.Forms.Panel();
            this.panelCustomer = new C1.Win.C1Sizer.C1Sizer();
            this.lblCardno = new System.Windows.Forms.Label();
            this.btnCustomerDetail = new C1.Win.C1Input.C1Button();
            this.lblCustomerEmail = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.lblCustomerMobile = new System.Windows.Forms.Label();
            this.panelRightBottomRight = new System.Windows.Forms.Panel();
            this.panelAmount = new C1.Win.C1Sizer.C1Sizer();
            this.lblCurrencyCaption = new System.Windows.Forms.Label();
            this.lblInvoiceAmount = new System.Windows.Forms.Label();
            this.lblReturnQty = new System.Windows.Forms.Label();
            this.btnAmountDetail = new C1.Win.C1Input.C1Button();
            this.lblSaleQty = new System.Windows.Forms.Label();
            this.lblReturnQtyCaption = new System.Windows.Forms.Label();
            this.lblSaleQtyCaption = new System.Windows.Forms.Label();
            this.panelRightBottomLeft = new System.Windows.Forms.Panel();
            this.panelTerminal = new C1.Win.C1Sizer.C1Sizer();
            this.lblLoginTime = new System.Windows.Forms.Label();
            this.lblBillsOnHold = new System.Windows.Forms.Label();
            this.lblCashierName = new System.Windows.Forms.Label();
            this.lblTerminalName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnTerminalDetail = new C1.Win.C1Input.C1Button();
            this.panelRightTop = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelMainBottom = new System.Windows.Forms.Panel();
            this.c1SizerBottom = new C1.Win.C1Sizer.C1Sizer();
            this.ControlPadButton7 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.ControlPadButton6 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.ControlPadButton5 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.ControlPadButton4 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.ControlPadButton3 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.ControlPadButton2 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.ControlPadButton1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSlide = new C1.Win.C1Input.C1Button();
            this.ultraPopupControlContainer1 = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
            this.panelRightMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelItems)).BeginInit();
            this.panelItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexPOSBillItems)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panelLeftTop.SuspendLayout();
            this.panelRightBottomMember.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelItemDetail)).BeginInit();
            this.panelItemDetail.SuspendLayout();
            this.panelRightBottom.SuspendLayout();
            this.panelRightBottomMiddle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelCustomer)).BeginInit();
            this.panelCustomer.SuspendLayout();
            this.panelRightBottomRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelAmount)).BeginInit();
            this.panelAmount.SuspendLayout();
            this.panelRightBottomLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelTerminal)).BeginInit();
            this.panelTerminal.SuspendLayout();
            this.panelRightTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelMainBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1SizerBottom)).BeginInit();
            this.c1SizerBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRightMiddle
            // 
            this.panelRightMiddle.Controls.Add(this.panelItems);
            this.panelRightMiddle.Controls.Add(this.scrollItem);
            this.panelRightMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightMiddle.Location = new System.Drawing.Point(0, 74);
            this.panelRightMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightMiddle.Name = "panelRightMiddle";
            this.panelRightMiddle.Padding = new System.Windows.Forms.Padding(2);
            this.panelRightMiddle.Size = new System.Drawing.Size(671, 366);
            this.panelRightMiddle.TabIndex = 2;
            // 
            // panelItems
            // 
            this.panelItems.BackColor = System.Drawing.Color.AliceBlue;
            this.panelItems.Border.Color = System.Drawing.Color.Gray;
            this.panelItems.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.panelItems.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.panelItems.Controls.Add(this.flexPOSBillItems);
            this.panelItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItems.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend1.Factors = new float[] {
        0F,
        0.51F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.panelItems.Gradient.Blend = blend1;
            this.panelItems.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.panelItems.GridDefinition = "0.552486187845304:False:True;96.6850828729282:False:False;0:False:True;\t0.30769230" +
                "7692308:False:True;97.8461538461538:False:False;0.307692307692308:False:True;";
            this.panelItems.Location = new System.Drawing.Point(2, 2);
            this.panelItems.Name = "panelItems";
            this.panelItems.Padding = new System.Windows.Forms.Padding(0);
            this.panelItems.Size = new System.Drawing.Size(650, 362);
            this.panelItems.TabIndex = 3;
            this.panelItems.Text = "c1Sizer5";
            // 
            // flexPOSBillItems
            // 
            this.flexPOSBillItems.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.flexPOSBillItems.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexPOSBillItems.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.Light3D;
            this.flexPOSBillItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexPOSBillItems.DoubleClickActionButton = null;
            this.flexPOSBillItems.Location = new System.Drawing.Point(7, 7);
            this.flexPOSBillItems.Name = "flexPOSBillItems";
            this.flexPOSBillItems.Rows.DefaultSize = 19;
            this.flexPOSBillItems.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.flexPOSBillItems.ShowErrors = true;
            this.flexPOSBillItems.Size = new System.Drawing.Size(636, 350);
            this.flexPOSBillItems.StyleInfo = resources.GetString("flexPOSBillItems.StyleInfo");
            this.flexPOSBillItems.TabIndex = 7;
            // 
            // scrollItem
            // 
            this.scrollItem.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollItem.Location = new System.Drawing.Point(652, 2);
            this.scrollItem.Name = "scrollItem";
            this.scrollItem.Size = new System.Drawing.Size(17, 362);
            this.scrollItem.TabIndex = 1;
            // 
            // panelLeftMiddle
            // 
            this.panelLeftMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLeftMiddle.Location = new System.Drawing.Point(0, 74);
            this.panelLeftMiddle.Name = "panelLeftMiddle";
            this.panelLeftMiddle.Size = new System.Drawing.Size(325, 521);
            this.panelLeftMiddle.TabIndex = 0;
            // 
            // txtBarcode
            // 
            this.txtBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBarcode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBarcode.Location = new System.Drawing.Point(6, 26);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(316, 26);
            this.txtBarcode.TabIndex = 0;
            this.txtBarcode.Enter += new System.EventHandler(this.txtBarcode_Enter);
            this.txtBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBarcode_KeyPress);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panelLeftMiddle);
            this.splitContainer1.Panel1.Controls.Add(this.panelLeftTop);
            this.splitContainer1.Panel1MinSize = 325;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panelRightMiddle);
            this.splitContainer1.Panel2.Controls.Add(this.panelRightBottomMember);
            this.splitContainer1.Panel2.Controls.Add(this.panelRightBottom);
            this.splitContainer1.Panel2.Controls.Add(this.panelRightTop);
            this.splitContainer1.Size = new System.Drawing.Size(1000, 595);
            this.splitContainer1.SplitterDistance = 325;
            this.splitContainer1.TabIndex = 5;
            this.splitContainer1.TabStop = false;
            // 
            // panelLeftTop
            // 
            this.panelLeftTop.Controls.Add(this.label1);
            this.panelLeftTop.Controls.Add(this.txtBarcode);
            this.panelLeftTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLeftTop.Location = new System.Drawing.Point(0, 0);
            this.panelLeftTop.Name = "panelLeftTop";
            this.panelLeftTop.Size = new System.Drawing.Size(325, 74);
            this.panelLeftTop.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Enter Barcode here:";
            // 
            // panelRightBottomMember
            // 
            this.panelRightBottomMember.Controls.Add(this.panelItemDetail);
            this.panelRightBottomMember.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelRightBottomMember.Location = new System.Drawing.Point(0, 440);
            this.panelRightBottomMember.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightBottomMember.Name = "panelRightBottomMember";
            this.panelRightBottomMember.Padding = new System.Windows.Forms.Padding(1);
            this.panelRightBottomMember.Size = new System.Drawing.Size(671, 68);
            this.panelRightBottomMember.TabIndex = 2;
            // 
            // panelItemDetail
            // 
            this.panelItemDetail.BackColor = System.Drawing.Color.White;
            this.panelItemDetail.Border.Color = System.Drawing.Color.Gray;
            this.panelItemDetail.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.panelItemDetail.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.panelItemDetail.Controls.Add(this.lblRSP);
            this.panelItemDetail.Controls.Add(this.label7);
            this.panelItemDetail.Controls.Add(this.lblPromoApplied);
            this.panelItemDetail.Controls.Add(this.label6);
            this.panelItemDetail.Controls.Add(this.lblMDiscountAmt);
            this.panelItemDetail.Controls.Add(this.label20);
            this.panelItemDetail.Controls.Add(this.lblSalesPerson);
            this.panelItemDetail.Controls.Add(this.label18);
            this.panelItemDetail.Controls.Add(this.lblGroupDisplay);
            this.panelItemDetail.Controls.Add(this.lblItemBarcode);
            this.panelItemDetail.Controls.Add(this.label5);
            this.panelItemDetail.Controls.Add(this.label8);
            this.panelItemDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelItemDetail.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend2.Factors = new float[] {
        0F,
        1F};
            blend2.Positions = new float[] {
        0F,
        1F};
            this.panelItemDetail.Gradient.Blend = blend2;
            this.panelItemDetail.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.panelItemDetail.GridDefinition = "84.8484848484848:False:False;\t98.5052316890882:False:False;";
            this.panelItemDetail.Location = new System.Drawing.Point(1, 1);
            this.panelItemDetail.Name = "panelItemDetail";
            this.panelItemDetail.Size = new System.Drawing.Size(669, 66);
            this.panelItemDetail.TabIndex = 2;
            this.panelItemDetail.TabStop = false;
            this.panelItemDetail.Text = "c1Sizer3";
            // 
            // lblRSP
            // 
            this.lblRSP.BackColor = System.Drawing.Color.Transparent;
            this.lblRSP.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRSP.Location = new System.Drawing.Point(307, 6);
            this.lblRSP.Name = "lblRSP";
            this.lblRSP.Size = new System.Drawing.Size(75, 13);
            this.lblRSP.TabIndex = 38;
            this.lblRSP.Text = "RSP";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(277, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(32, 13);
            this.label7.TabIndex = 37;
            this.label7.Text = "RSP:";
            // 
            // lblPromoApplied
            // 
            this.lblPromoApplied.BackColor = System.Drawing.Color.Transparent;
            this.lblPromoApplied.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPromoApplied.Location = new System.Drawing.Point(147, 44);
            this.lblPromoApplied.Name = "lblPromoApplied";
            this.lblPromoApplied.Size = new System.Drawing.Size(510, 13);
            this.lblPromoApplied.TabIndex = 36;
            this.lblPromoApplied.Text = "promoApplied";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(4, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 13);
            this.label6.TabIndex = 35;
            this.label6.Text = "Current item promotion:";
            // 
            // lblMDiscountAmt
            // 
            this.lblMDiscountAmt.BackColor = System.Drawing.Color.Transparent;
            this.lblMDiscountAmt.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMDiscountAmt.Location = new System.Drawing.Point(542, 6);
            this.lblMDiscountAmt.Name = "lblMDiscountAmt";
            this.lblMDiscountAmt.Size = new System.Drawing.Size(116, 13);
            this.lblMDiscountAmt.TabIndex = 34;
            this.lblMDiscountAmt.Text = "discount";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(395, 6);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(149, 13);
            this.label20.TabIndex = 33;
            this.label20.Text = "Bill discount apportioned:";
            // 
            // lblSalesPerson
            // 
            this.lblSalesPerson.BackColor = System.Drawing.Color.Transparent;
            this.lblSalesPerson.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSalesPerson.Location = new System.Drawing.Point(475, 25);
            this.lblSalesPerson.Name = "lblSalesPerson";
            this.lblSalesPerson.Size = new System.Drawing.Size(184, 13);
            this.lblSalesPerson.TabIndex = 32;
            this.lblSalesPerson.Text = "salesPerson";
            this.lblSalesPerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(395, 25);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(82, 13);
            this.label18.TabIndex = 31;
            this.label18.Text = "Sales person:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGroupDisplay
            // 
            this.lblGroupDisplay.BackColor = System.Drawing.Color.Transparent;
            this.lblGroupDisplay.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroupDisplay.Location = new System.Drawing.Point(46, 25);
            this.lblGroupDisplay.Name = "lblGroupDisplay";
            this.lblGroupDisplay.Size = new System.Drawing.Size(330, 13);
            this.lblGroupDisplay.TabIndex = 30;
            this.lblGroupDisplay.Text = "GroupDisplay";
            this.lblGroupDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblItemBarcode
            // 
            this.lblItemBarcode.BackColor = System.Drawing.Color.Transparent;
            this.lblItemBarcode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItemBarcode.Location = new System.Drawing.Point(59, 3);
            this.lblItemBarcode.Name = "lblItemBarcode";
            this.lblItemBarcode.Size = new System.Drawing.Size(204, 19);
            this.lblItemBarcode.TabIndex = 28;
            this.lblItemBarcode.Text = "Barcode";
            this.lblItemBarcode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(4, 6);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 27;
            this.label5.Text = "Barcode:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(4, 25);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(44, 13);
            this.label8.TabIndex = 29;
            this.label8.Text = "Group:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelRightBottom
            // 
            this.panelRightBottom.Controls.Add(this.panelRightBottomMiddle);
            this.panelRightBottom.Controls.Add(this.panelRightBottomRight);
            this.panelRightBottom.Controls.Add(this.panelRightBottomLeft);
            this.panelRightBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelRightBottom.Location = new System.Drawing.Point(0, 508);
            this.panelRightBottom.Name = "panelRightBottom";
            this.panelRightBottom.Size = new System.Drawing.Size(671, 87);
            this.panelRightBottom.TabIndex = 1;
            // 
            // panelRightBottomMiddle
            // 
            this.panelRightBottomMiddle.Controls.Add(this.panelCustomer);
            this.panelRightBottomMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightBottomMiddle.Location = new System.Drawing.Point(252, 0);
            this.panelRightBottomMiddle.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightBottomMiddle.Name = "panelRightBottomMiddle";
            this.panelRightBottomMiddle.Padding = new System.Windows.Forms.Padding(1);
            this.panelRightBottomMiddle.Size = new System.Drawing.Size(175, 87);
            this.panelRightBottomMiddle.TabIndex = 1;
            // 
            // panelCustomer
            // 
            this.panelCustomer.BackColor = System.Drawing.Color.White;
            this.panelCustomer.Border.Color = System.Drawing.Color.Gray;
            this.panelCustomer.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.panelCustomer.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.panelCustomer.Controls.Add(this.lblCardno);
            this.panelCustomer.Controls.Add(this.btnCustomerDetail);
            this.panelCustomer.Controls.Add(this.lblCustomerEmail);
            this.panelCustomer.Controls.Add(this.label2);
            this.panelCustomer.Controls.Add(this.lblCustomerName);
            this.panelCustomer.Controls.Add(this.lblCustomerMobile);
            this.panelCustomer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelCustomer.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend3.Factors = new float[] {
        0F,
        1F};
            blend3.Positions = new float[] {
        0F,
        1F};
            this.panelCustomer.Gradient.Blend = blend3;
            this.panelCustomer.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.panelCustomer.GridDefinition = "88.2352941176471:False:False;\t94.2196531791908:False:False;";
            this.panelCustomer.Location = new System.Drawing.Point(1, 1);
            this.panelCustomer.Name = "panelCustomer";
            this.panelCustomer.Size = new System.Drawing.Size(173, 85);
            this.panelCustomer.TabIndex = 0;
            this.panelCustomer.TabStop = false;
            this.panelCustomer.Text = "c1Sizer2";
            // 
            // lblCardno
            // 
            this.lblCardno.AutoSize = true;
            this.lblCardno.BackColor = System.Drawing.Color.Transparent;
            this.lblCardno.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCardno.Location = new System.Drawing.Point(4, 34);
            this.lblCardno.Name = "lblCardno";
            this.lblCardno.Size = new System.Drawing.Size(50, 13);
            this.lblCardno.TabIndex = 21;
            this.lblCardno.Text = "Card no.:";
            this.lblCardno.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnCustomerDetail
            // 
            this.btnCustomerDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCustomerDetail.Font = new System.Drawing.Font("Wingdings 3", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnCustomerDetail.Location = new System.Drawing.Point(142, 6);
            this.btnCustomerDetail.Name = "btnCustomerDetail";
            this.btnCustomerDetail.Size = new System.Drawing.Size(25, 25);
            this.btnCustomerDetail.TabIndex = 20;
            this.btnCustomerDetail.TabStop = false;
            this.btnCustomerDetail.Text = "p";
            this.btnCustomerDetail.UseVisualStyleBackColor = true;
            this.btnCustomerDetail.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCustomerDetail.Click += new System.EventHandler(this.btnCustomerDetail_Click);
            // 
            // lblCustomerEmail
            // 
            this.lblCustomerEmail.AutoSize = true;
            this.lblCustomerEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerEmail.Location = new System.Drawing.Point(4, 63);
            this.lblCustomerEmail.Name = "lblCustomerEmail";
            this.lblCustomerEmail.Size = new System.Drawing.Size(128, 13);
            this.lblCustomerEmail.TabIndex = 19;
            this.lblCustomerEmail.Text = "jane.doe@mail.example";
            this.lblCustomerEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(4, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(116, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Customer Information:";
            // 
            // lblCustomerName
            // 
            this.lblCustomerName.AutoSize = true;
            this.lblCustomerName.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerName.Location = new System.Drawing.Point(4, 20);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(111, 13);
            this.lblCustomerName.TabIndex = 16;
            this.lblCustomerName.Text = "Jane Doe";
            // 
            // lblCustomerMobile
            // 
            this.lblCustomerMobile.AutoSize = true;
            this.lblCustomerMobile.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomerMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerMobile.Location = new System.Drawing.Point(4, 47);
            this.lblCustomerMobile.Name = "lblCustomerMobile";
            this.lblCustomerMobile.Size = new System.Drawing.Size(88, 13);
            this.lblCustomerMobile.TabIndex = 18;
            this.lblCustomerMobile.Text = "+1 555 0100";
            this.lblCustomerMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelRightBottomRight
            // 
            this.panelRightBottomRight.Controls.Add(this.panelAmount);
            this.panelRightBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelRightBottomRight.Location = new System.Drawing.Point(427, 0);
            this.panelRightBottomRight.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightBottomRight.Name = "panelRightBottomRight";
            this.panelRightBottomRight.Padding = new System.Windows.Forms.Padding(1);
            this.panelRightBottomRight.Size = new System.Drawing.Size(244, 87);
            this.panelRightBottomRight.TabIndex = 2;
            // 
            // panelAmount
            // 
            this.panelAmount.BackColor = System.Drawing.Color.DimGray;
            this.panelAmount.Border.Color = System.Drawing.Color.Gray;
            this.panelAmount.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.panelAmount.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.panelAmount.Controls.Add(this.lblCurrencyCaption);
            this.panelAmount.Controls.Add(this.lblInvoiceAmount);
            this.panelAmount.Controls.Add(this.lblReturnQty);
            this.panelAmount.Controls.Add(this.btnAmountDetail);
            this.panelAmount.Controls.Add(this.lblSaleQty);
            this.panelAmount.Controls.Add(this.lblReturnQtyCaption);
            this.panelAmount.Controls.Add(this.lblSaleQtyCaption);
            this.panelAmount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAmount.Gradient.BackColor2 = System.Drawing.Color.Black;
            blend4.Factors = new float[] {
        0F,
        1F};
            blend4.Positions = new float[] {
        0F,
        1F};
            this.panelAmount.Gradient.Blend = blend4;
            this.panelAmount.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.panelAmount.GridDefinition = "88.2352941176471:False:False;\t95.8677685950413:False:False;";
            this.panelAmount.Location = new System.Drawing.Point(1, 1);
            this.panelAmount.Name = "panelAmount";
            this.panelAmount.Size = new System.Drawing.Size(242, 85);
            this.panelAmount.TabIndex = 2;
            this.panelAmount.TabStop = false;
            this.panelAmount.Text = "c1Sizer4";
            // 
            // lblCurrencyCaption
            // 
            this.lblCurrencyCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrencyCaption.Font = new System.Drawing.Font("Arial Narrow", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrencyCaption.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblCurrencyCaption.Location = new System.Drawing.Point(2, 44);
            this.lblCurrencyCaption.Name = "lblCurrencyCaption";
            this.lblCurrencyCaption.Size = new System.Drawing.Size(60, 37);
            this.lblCurrencyCaption.TabIndex = 25;
            this.lblCurrencyCaption.Text = "Rs.";
            this.lblCurrencyCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblInvoiceAmount
            // 
            this.lblInvoiceAmount.BackColor = System.Drawing.Color.Transparent;
            this.lblInvoiceAmount.Font = new System.Drawing.Font("Arial Narrow", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInvoiceAmount.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblInvoiceAmount.Location = new System.Drawing.Point(76, 44);
            this.lblInvoiceAmount.Name = "lblInvoiceAmount";
            this.lblInvoiceAmount.Size = new System.Drawing.Size(164, 37);
            this.lblInvoiceAmount.TabIndex = 28;
            this.lblInvoiceAmount.Text = "540.00";
            this.lblInvoiceAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblReturnQty
            // 
            this.lblReturnQty.AutoSize = true;
            this.lblReturnQty.BackColor = System.Drawing.Color.Transparent;
            this.lblReturnQty.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReturnQty.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblReturnQty.Location = new System.Drawing.Point(112, 23);
            this.lblReturnQty.Name = "lblReturnQty";
            this.lblReturnQty.Size = new System.Drawing.Size(22, 16);
            this.lblReturnQty.TabIndex = 30;
            this.lblReturnQty.Text = "28";
            this.lblReturnQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAmountDetail
            // 
            this.btnAmountDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAmountDetail.Font = new System.Drawing.Font("Wingdings 3", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnAmountDetail.Location = new System.Drawing.Point(212, 5);
            this.btnAmountDetail.Name = "btnAmountDetail";
            this.btnAmountDetail.Size = new System.Drawing.Size(25, 25);
            this.btnAmountDetail.TabIndex = 24;
            this.btnAmountDetail.TabStop = false;
            this.btnAmountDetail.Text = "p";
            this.btnAmountDetail.UseVisualStyleBackColor = true;
            this.btnAmountDetail.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAmountDetail.Click += new System.EventHandler(this.btnAmountDetail_Click);
            // 
            // lblSaleQty
            // 
            this.lblSaleQty.AutoSize = true;
            this.lblSaleQty.BackColor = System.Drawing.Color.Transparent;
            this.lblSaleQty.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSaleQty.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblSaleQty.Location = new System.Drawing.Point(112, 5);
            this.lblSaleQty.Name = "lblSaleQty";
            this.lblSaleQty.Size = new System.Drawing.Size(22, 16);
            this.lblSaleQty.TabIndex = 29;
            this.lblSaleQty.Text = "14";
            this.lblSaleQty.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblReturnQtyCaption
            // 
            this.lblReturnQtyCaption.AutoSize = true;
            this.lblReturnQtyCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblReturnQtyCaption.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReturnQtyCaption.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblReturnQtyCaption.Location = new System.Drawing.Point(4, 23);
            this.lblReturnQtyCaption.Name = "lblReturnQtyCaption";
            this.lblReturnQtyCaption.Size = new System.Drawing.Size(82, 16);
            this.lblReturnQtyCaption.TabIndex = 27;
            this.lblReturnQtyCaption.Text = "Return Qty.:";
            // 
            // lblSaleQtyCaption
            // 
            this.lblSaleQtyCaption.AutoSize = true;
            this.lblSaleQtyCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblSaleQtyCaption.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSaleQtyCaption.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblSaleQtyCaption.Location = new System.Drawing.Point(4, 5);
            this.lblSaleQtyCaption.Name = "lblSaleQtyCaption";
            this.lblSaleQtyCaption.Size = new System.Drawing.Size(73, 16);
            this.lblSaleQtyCaption.TabIndex = 26;
            this.lblSaleQtyCaption.Text = "Sale Qty.: ";
            // 
            // panelRightBottomLeft
            // 
            this.panelRightBottomLeft.Controls.Add(this.panelTerminal);
            this.panelRightBottomLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelRightBottomLeft.Location = new System.Drawing.Point(0, 0);
            this.panelRightBottomLeft.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightBottomLeft.Name = "panelRightBottomLeft";
            this.panelRightBottomLeft.Padding = new System.Windows.Forms.Padding(1);
            this.panelRightBottomLeft.Size = new System.Drawing.Size(252, 87);
            this.panelRightBottomLeft.TabIndex = 0;
            // 
            // panelTerminal
            // 
            this.panelTerminal.BackColor = System.Drawing.Color.White;
            this.panelTerminal.Border.Color = System.Drawing.Color.Gray;
            this.panelTerminal.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.panelTerminal.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.panelTerminal.Controls.Add(this.lblLoginTime);
            this.panelTerminal.Controls.Add(this.lblBillsOnHold);
            this.panelTerminal.Controls.Add(this.lblCashierName);
            this.panelTerminal.Controls.Add(this.lblTerminalName);
            this.panelTerminal.Controls.Add(this.label4);
            this.panelTerminal.Controls.Add(this.label3);
            this.panelTerminal.Controls.Add(this.label11);
            this.panelTerminal.Controls.Add(this.label10);
            this.panelTerminal.Controls.Add(this.btnTerminalDetail);
            this.panelTerminal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTerminal.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend5.Factors = new float[] {
        0F,
        1F};
            blend5.Positions = new float[] {
        0F,
        1F};
            this.panelTerminal.Gradient.Blend = blend5;
            this.panelTerminal.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.panelTerminal.GridDefinition = "88.2352941176471:False:False;\t96:False:False;";
            this.panelTerminal.Location = new System.Drawing.Point(1, 1);
            this.panelTerminal.Name = "panelTerminal";
            this.panelTerminal.Size = new System.Drawing.Size(250, 85);
            this.panelTerminal.TabIndex = 0;
            this.panelTerminal.TabStop = false;
            this.panelTerminal.Text = "c1Sizer1";
            // 
            // lblLoginTime
            // 
            this.lblLoginTime.AutoSize = true;
            this.lblLoginTime.BackColor = System.Drawing.Color.Transparent;
            this.lblLoginTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoginTime.Location = new System.Drawing.Point(100, 46);
            this.lblLoginTime.Name = "lblLoginTime";
            this.lblLoginTime.Size = new System.Drawing.Size(34, 13);
            this.lblLoginTime.TabIndex = 40;
            this.lblLoginTime.Text = "Name";
            // 
            // lblBillsOnHold
            // 
            this.lblBillsOnHold.AutoSize = true;
            this.lblBillsOnHold.BackColor = System.Drawing.Color.Transparent;
            this.lblBillsOnHold.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBillsOnHold.Location = new System.Drawing.Point(101, 65);
            this.lblBillsOnHold.Name = "lblBillsOnHold";
            this.lblBillsOnHold.Size = new System.Drawing.Size(34, 13);
            this.lblBillsOnHold.TabIndex = 39;
            this.lblBillsOnHold.Text = "Name";
            // 
            // lblCashierName
            // 
            this.lblCashierName.AutoSize = true;
            this.lblCashierName.BackColor = System.Drawing.Color.Transparent;
            this.lblCashierName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCashierName.Location = new System.Drawing.Point(100, 28);
            this.lblCashierName.Name = "lblCashierName";
            this.lblCashierName.Size = new System.Drawing.Size(34, 13);
            this.lblCashierName.TabIndex = 38;
            this.lblCashierName.Text = "Name";
            // 
            // lblTerminalName
            // 
            this.lblTerminalName.AutoSize = true;
            this.lblTerminalName.BackColor = System.Drawing.Color.Transparent;
            this.lblTerminalName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTerminalName.Location = new System.Drawing.Point(100, 10);
            this.lblTerminalName.Name = "lblTerminalName";
            this.lblTerminalName.Size = new System.Drawing.Size(34, 13);
            this.lblTerminalName.TabIndex = 37;
            this.lblTerminalName.Text = "Name";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(5, 46);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 13);
            this.label4.TabIndex = 36;
            this.label4.Text = "Login Date/Time:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 13);
            this.label3.TabIndex = 35;
            this.label3.Text = "Terminal Name:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(5, 65);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 13);
            this.label11.TabIndex = 34;
            this.label11.Text = "Bills on hold: ";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(5, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 13);
            this.label10.TabIndex = 33;
            this.label10.Text = "Cashier Name:";
            // 
            // btnTerminalDetail
            // 
            this.btnTerminalDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTerminalDetail.Font = new System.Drawing.Font("Wingdings 3", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnTerminalDetail.Location = new System.Drawing.Point(219, 6);
            this.btnTerminalDetail.Name = "btnTerminalDetail";
            this.btnTerminalDetail.Size = new System.Drawing.Size(25, 25);
            this.btnTerminalDetail.TabIndex = 32;
            this.btnTerminalDetail.TabStop = false;
            this.btnTerminalDetail.Text = "p";
            this.btnTerminalDetail.UseVisualStyleBackColor = true;
            this.btnTerminalDetail.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnTerminalDetail.Click += new System.EventHandler(this.btnTerminalDetail_Click);
            // 
            // panelRightTop
            // 
            this.panelRightTop.Controls.Add(this.pictureBox1);
            this.panelRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelRightTop.Location = new System.Drawing.Point(0, 0);
            this.panelRightTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelRightTop.Name = "panelRightTop";
            this.panelRightTop.Padding = new System.Windows.Forms.Padding(2);
            this.panelRightTop.Size = new System.Drawing.Size(671, 74);
            this.panelRightTop.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Image = global::IXLEDEX.POS.Invoice.UI.WinForm.Properties.Resources.Banner_Flowing;
            this.pictureBox1.Location = new System.Drawing.Point(2, 2);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(667, 70);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // panelMainBottom
            // 
            this.panelMainBottom.Controls.Add(this.c1SizerBottom);
            this.panelMainBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMainBottom.Location = new System.Drawing.Point(0, 595);
            this.panelMainBottom.Name = "panelMainBottom";
            this.panelMainBottom.Size = new System.Drawing.Size(1000, 55);
            this.panelMainBottom.TabIndex = 4;
            // 
            // c1SizerBottom
            // 
            this.c1SizerBottom.Controls.Add(this.ControlPadButton7);
            this.c1SizerBottom.Controls.Add(this.ControlPadButton6);
            this.c1SizerBottom.Controls.Add(this.ControlPadButton5);
            this.c1SizerBottom.Controls.Add(this.ControlPadButton4);
            this.c1SizerBottom.Controls.Add(this.ControlPadButton3);
            this.c1SizerBottom.Controls.Add(this.ControlPadButton2);
            this.c1SizerBottom.Controls.Add(this.ControlPadButton1);
            this.c1SizerBottom.Controls.Add(this.btnSlide);
            this.c1SizerBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1SizerBottom.GridDefinition = "81.8181818181818:False:True;\t5.3:False:True;1.1:False:True;12.8:False:False;12.8:Fals" +
                "e:False;12.8:False:False;12.8:False:False;12.8:False:False;12.8:False:False;12.8" +
                ":False:False;";
            this.c1SizerBottom.Location = new System.Drawing.Point(0, 0);
            this.c1SizerBottom.Name = "c1SizerBottom";
            this.c1SizerBottom.Size = new System.Drawing.Size(1000, 55);
            this.c1SizerBottom.TabIndex = 2;
            this.c1SizerBottom.TabStop = false;
            this.c1SizerBottom.Text = "c1Sizer1";
            // 
            // ControlPadButton7
            // 
            this.ControlPadButton7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton7.Location = new System.Drawing.Point(868, 4);
            this.ControlPadButton7.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton7.Name = "ControlPadButton7";
            this.ControlPadButton7.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton7.TabIndex = 8;
            this.ControlPadButton7.TabStop = false;
            this.ControlPadButton7.Tag = "F8";
            this.ControlPadButton7.Text = "Button7";
            this.ControlPadButton7.UseVisualStyleBackColor = true;
            this.ControlPadButton7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton7.Click += new System.EventHandler(this.ControlPadButton7_Click);
            // 
            // ControlPadButton6
            // 
            this.ControlPadButton6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton6.Location = new System.Drawing.Point(736, 4);
            this.ControlPadButton6.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton6.Name = "ControlPadButton6";
            this.ControlPadButton6.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton6.TabIndex = 22;
            this.ControlPadButton6.TabStop = false;
            this.ControlPadButton6.Tag = "F7";
            this.ControlPadButton6.Text = "Button6";
            this.ControlPadButton6.UseVisualStyleBackColor = true;
            this.ControlPadButton6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton6.Click += new System.EventHandler(this.ControlPadButton6_Click);
            // 
            // ControlPadButton5
            // 
            this.ControlPadButton5.Enabled = false;
            this.ControlPadButton5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton5.Location = new System.Drawing.Point(604, 4);
            this.ControlPadButton5.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton5.Name = "ControlPadButton5";
            this.ControlPadButton5.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton5.TabIndex = 7;
            this.ControlPadButton5.TabStop = false;
            this.ControlPadButton5.Tag = "F6";
            this.ControlPadButton5.Text = "Button5";
            this.ControlPadButton5.UseVisualStyleBackColor = true;
            this.ControlPadButton5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton5.Click += new System.EventHandler(this.ControlPadButton5_Click);
            // 
            // ControlPadButton4
            // 
            this.ControlPadButton4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton4.Location = new System.Drawing.Point(472, 4);
            this.ControlPadButton4.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton4.Name = "ControlPadButton4";
            this.ControlPadButton4.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton4.TabIndex = 5;
            this.ControlPadButton4.TabStop = false;
            this.ControlPadButton4.Tag = "F5";
            this.ControlPadButton4.Text = "Button4";
            this.ControlPadButton4.UseVisualStyleBackColor = true;
            this.ControlPadButton4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton4.Click += new System.EventHandler(this.ControlPadButton4_Click);
            // 
            // ControlPadButton3
            // 
            this.ControlPadButton3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton3.Location = new System.Drawing.Point(340, 4);
            this.ControlPadButton3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton3.Name = "ControlPadButton3";
            this.ControlPadButton3.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton3.TabIndex = 4;
            this.ControlPadButton3.TabStop = false;
            this.ControlPadButton3.Tag = "F4";
            this.ControlPadButton3.Text = "Button3";
            this.ControlPadButton3.UseVisualStyleBackColor = true;
            this.ControlPadButton3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton3.Click += new System.EventHandler(this.ControlPadButton3_Click);
            // 
            // ControlPadButton2
            // 
            this.ControlPadButton2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton2.Location = new System.Drawing.Point(208, 4);
            this.ControlPadButton2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton2.Name = "ControlPadButton2";
            this.ControlPadButton2.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton2.TabIndex = 3;
            this.ControlPadButton2.TabStop = false;
            this.ControlPadButton2.Tag = "F3";
            this.ControlPadButton2.Text = "Button2";
            this.ControlPadButton2.UseVisualStyleBackColor = true;
            this.ControlPadButton2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton2.Click += new System.EventHandler(this.ControlPadButton2_Click);
            // 
            // ControlPadButton1
            // 
            this.ControlPadButton1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ControlPadButton1.Location = new System.Drawing.Point(76, 4);
            this.ControlPadButton1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.ControlPadButton1.Name = "ControlPadButton1";
            this.ControlPadButton1.Size = new System.Drawing.Size(128, 45);
            this.ControlPadButton1.TabIndex = 2;
            this.ControlPadButton1.TabStop = false;
            this.ControlPadButton1.Tag = "F2";
            this.ControlPadButton1.Text = "Button1";
            this.ControlPadButton1.UseVisualStyleBackColor = true;
            this.ControlPadButton1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.ControlPadButton1.Click += new System.EventHandler(this.ControlPadButton1_Click);
            // 
            // btnSlide
            // 
            this.btnSlide.Font = new System.Drawing.Font("Wingdings 3", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnSlide.Location = new System.Drawing.Point(4, 4);
            this.btnSlide.Name = "btnSlide";
            this.btnSlide.Size = new System.Drawing.Size(53, 45);
            this.btnSlide.TabIndex = 1;
            this.btnSlide.TabStop = false;
            this.btnSlide.Text = "Æ";
            this.btnSlide.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSlide.UseVisualStyleBackColor = true;
            this.btnSlide.Click += new System.EventHandler(this.btnSlide_Click);
            // 
            // ultraPopupControlContainer1
            // 
            this.ultraPopupControlContainer1.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.ultraPopupControlContainer1.Opened += new System.EventHandler(this.ultraPopupControlContainer1_Opened);
            // 
            // Invoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelMainBottom);
            this.Name = "Invoice";
            this.Size = new System.Drawing.Size(1000, 650);
            this.panelRightMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelItems)).EndInit();
            this.panelItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexPOSBillItems)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panelLeftTop.ResumeLayout(false);
            this.panelLeftTop.PerformLayout();
            this.panelRightBottomMember.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelItemDetail)).EndInit();
            this.panelItemDetail.ResumeLayout(false);
            this.panelItemDetail.PerformLayout();
            this.panelRightBottom.ResumeLayout(false);
            this.panelRightBottomMiddle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelCustomer)).EndInit();
            this.panelCustomer.ResumeLayout(false);
            this.panelCustomer.PerformLayout();
            this.panelRightBottomRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelAmount)).EndInit();
            this.panelAmount.ResumeLayout(false);
            this.panelAmount.PerformLayout();
            this.panelRightBottomLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelTerminal)).EndInit();
            this.panelTerminal.ResumeLayout(false);
            this.panelTerminal.PerformLayout();
            this.panelRightTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelMainBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1SizerBottom)).EndInit();
            this.c1SizerBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelRightMiddle;
        private System.Windows.Forms.Panel panelLeftMiddle;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panelLeftTop;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelRightBottom;
        private System.Windows.Forms.Panel panelRightTop;
        private System.Windows.Forms.Panel panelMainBottom;
        private System.Windows.Forms.Panel panelRightBottomMiddle;
        private System.Windows.Forms.Panel panelRightBottomRight;
        private System.Windows.Forms.Panel panelRightBottomLeft;
        private C1.Win.C1Sizer.C1Sizer c1SizerBottom;
        private C1.Win.C1Input.C1Button btnSlide;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton7;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button ControlPadButton6;
        private Infragistics.Win.Misc.UltraPopupControlContainer ultraPopupControlContainer1;
        private System.Windows.Forms.VScrollBar scrollItem;
        private System.Windows.Forms.PictureBox pictureBox1;
        private C1.Win.C1Sizer.C1Sizer panelTerminal;
        private System.Windows.Forms.Label lblLoginTime;
        private System.Windows.Forms.Label lblBillsOnHold;
        private System.Windows.Forms.Label lblCashierName;
        private System.Windows.Forms.Label lblTerminalName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private C1.Win.C1Input.C1Button btnTerminalDetail;
        private C1.Win.C1Sizer.C1Sizer panelAmount;
        private C1.Win.C1Sizer.C1Sizer panelCustomer;
        private C1.Win.C1Input.C1Button btnCustomerDetail;
        private System.Windows.Forms.Label lblCustomerEmail;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCustomerMobile;
        private System.Windows.Forms.Label lblCustomerName;
        private System.Windows.Forms.Label lblCurrencyCaption;
        private System.Windows.Forms.Label lblInvoiceAmount;
        private System.Windows.Forms.Label lblReturnQty;
        private C1.Win.C1Input.C1Button btnAmountDetail;
        private System.Windows.Forms.Label lblSaleQty;
        private System.Windows.Forms.Label lblReturnQtyCaption;
        private System.Windows.Forms.Label lblSaleQtyCaption;
        private C1.Win.C1Sizer.C1Sizer panelItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexPOSBillItems;
        private System.Windows.Forms.Panel panelRightBottomMember;
        private C1.Win.C1Sizer.C1Sizer panelItemDetail;
        private System.Windows.Forms.Label lblPromoApplied;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblMDiscountAmt;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lblSalesPerson;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lblGroupDisplay;
        private System.Windows.Forms.Label lblItemBarcode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblCardno;
        private System.Windows.Forms.Label lblRSP;
        private System.Windows.Forms.Label label7;
    }
}
