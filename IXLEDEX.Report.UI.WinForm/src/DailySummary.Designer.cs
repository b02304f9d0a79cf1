namespace IXLEDEX.Report.UI.WinForm
{
    partial class DailySummary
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
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.ChkPTCBill = new System.Windows.Forms.CheckBox();
            this.chkDuplicatePTCBill = new System.Windows.Forms.CheckBox();
            this.ChkduplicateDepRefBill = new System.Windows.Forms.CheckBox();
            this.chkDebitNoteSummary = new System.Windows.Forms.CheckBox();
            this.ChkPOSDepRefBill = new System.Windows.Forms.CheckBox();
            this.chkDeprRefbillCollection = new System.Windows.Forms.CheckBox();
            this.chkDuplicateGVBills = new System.Windows.Forms.CheckBox();
            this.ChkGVBill = new System.Windows.Forms.CheckBox();
            this.chkGVBillCollection = new System.Windows.Forms.CheckBox();
            this.chkUOMWiseSaleSummary = new System.Windows.Forms.CheckBox();
            this.chkCreditNoteSummary = new System.Windows.Forms.CheckBox();
            this.ChkDuplicateBillSummary = new System.Windows.Forms.CheckBox();
            this.ChkDiscountSummary = new System.Windows.Forms.CheckBox();
            this.ChkDiscountedBillSummary = new System.Windows.Forms.CheckBox();
            this.ChkSaleOverTime = new System.Windows.Forms.CheckBox();
            this.ChkTaxSummary = new System.Windows.Forms.CheckBox();
            this.ChkSettlementSummary = new System.Windows.Forms.CheckBox();
            this.ChkHoldBillSummary = new System.Windows.Forms.CheckBox();
            this.ChkVoidBillSummary = new System.Windows.Forms.CheckBox();
            this.ChkBillSummary = new System.Windows.Forms.CheckBox();
            this.ChkTerminalsummary = new System.Windows.Forms.CheckBox();
            this.ChkVoidBillCollectionSummary = new System.Windows.Forms.CheckBox();
            this.ChkBillCollectionSummary = new System.Windows.Forms.CheckBox();
            this.ChkCashiersummary = new System.Windows.Forms.CheckBox();
            this.ChkDaystatistics = new System.Windows.Forms.CheckBox();
            this.dtpBillDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtNoOfCopies = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.rbtnPrint = new System.Windows.Forms.RadioButton();
            this.rbtnView = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnUnmarkAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnMarkAll = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.chkVoidDEPREFBill = new System.Windows.Forms.CheckBox();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBillDate)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(478, 446);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(372, 446);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.chkVoidDEPREFBill);
            this.veldeBexPanel1.Controls.Add(this.ChkPTCBill);
            this.veldeBexPanel1.Controls.Add(this.chkDuplicatePTCBill);
            this.veldeBexPanel1.Controls.Add(this.ChkduplicateDepRefBill);
            this.veldeBexPanel1.Controls.Add(this.chkDebitNoteSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkPOSDepRefBill);
            this.veldeBexPanel1.Controls.Add(this.chkDeprRefbillCollection);
            this.veldeBexPanel1.Controls.Add(this.chkDuplicateGVBills);
            this.veldeBexPanel1.Controls.Add(this.ChkGVBill);
            this.veldeBexPanel1.Controls.Add(this.chkGVBillCollection);
            this.veldeBexPanel1.Controls.Add(this.chkUOMWiseSaleSummary);
            this.veldeBexPanel1.Controls.Add(this.chkCreditNoteSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkDuplicateBillSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkDiscountSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkDiscountedBillSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkSaleOverTime);
            this.veldeBexPanel1.Controls.Add(this.ChkTaxSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkSettlementSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkHoldBillSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkVoidBillSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkBillSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkTerminalsummary);
            this.veldeBexPanel1.Controls.Add(this.ChkVoidBillCollectionSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkBillCollectionSummary);
            this.veldeBexPanel1.Controls.Add(this.ChkCashiersummary);
            this.veldeBexPanel1.Controls.Add(this.ChkDaystatistics);
            this.veldeBexPanel1.Controls.Add(this.dtpBillDate);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(570, 425);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // ChkPTCBill
            // 
            this.ChkPTCBill.AutoSize = true;
            this.ChkPTCBill.Location = new System.Drawing.Point(213, 103);
            this.ChkPTCBill.Name = "ChkPTCBill";
            this.ChkPTCBill.Size = new System.Drawing.Size(93, 17);
            this.ChkPTCBill.TabIndex = 12;
            this.ChkPTCBill.Text = "Petty Cash Bill";
            this.ChkPTCBill.UseVisualStyleBackColor = true;
            // 
            // chkDuplicatePTCBill
            // 
            this.chkDuplicatePTCBill.AutoSize = true;
            this.chkDuplicatePTCBill.Location = new System.Drawing.Point(380, 173);
            this.chkDuplicatePTCBill.Name = "chkDuplicatePTCBill";
            this.chkDuplicatePTCBill.Size = new System.Drawing.Size(141, 17);
            this.chkDuplicatePTCBill.TabIndex = 24;
            this.chkDuplicatePTCBill.Text = "Duplicate Petty Cash Bill";
            this.chkDuplicatePTCBill.UseVisualStyleBackColor = true;
            // 
            // ChkduplicateDepRefBill
            // 
            this.ChkduplicateDepRefBill.AutoSize = true;
            this.ChkduplicateDepRefBill.Location = new System.Drawing.Point(380, 151);
            this.ChkduplicateDepRefBill.Name = "ChkduplicateDepRefBill";
            this.ChkduplicateDepRefBill.Size = new System.Drawing.Size(172, 17);
            this.ChkduplicateDepRefBill.TabIndex = 23;
            this.ChkduplicateDepRefBill.Text = "Duplicate Deposit / Refund Bill";
            this.ChkduplicateDepRefBill.UseVisualStyleBackColor = true;
            // 
            // chkDebitNoteSummary
            // 
            this.chkDebitNoteSummary.AutoSize = true;
            this.chkDebitNoteSummary.Location = new System.Drawing.Point(213, 214);
            this.chkDebitNoteSummary.Name = "chkDebitNoteSummary";
            this.chkDebitNoteSummary.Size = new System.Drawing.Size(116, 17);
            this.chkDebitNoteSummary.TabIndex = 17;
            this.chkDebitNoteSummary.Text = "Debitnote summary";
            this.chkDebitNoteSummary.UseVisualStyleBackColor = true;
            // 
            // ChkPOSDepRefBill
            // 
            this.ChkPOSDepRefBill.AutoSize = true;
            this.ChkPOSDepRefBill.Location = new System.Drawing.Point(18, 186);
            this.ChkPOSDepRefBill.Name = "ChkPOSDepRefBill";
            this.ChkPOSDepRefBill.Size = new System.Drawing.Size(153, 17);
            this.ChkPOSDepRefBill.TabIndex = 7;
            this.ChkPOSDepRefBill.Text = "POS Deposit / Refund bills";
            this.ChkPOSDepRefBill.UseVisualStyleBackColor = true;
            // 
            // chkDeprRefbillCollection
            // 
            this.chkDeprRefbillCollection.AutoSize = true;
            this.chkDeprRefbillCollection.Location = new System.Drawing.Point(18, 209);
            this.chkDeprRefbillCollection.Name = "chkDeprRefbillCollection";
            this.chkDeprRefbillCollection.Size = new System.Drawing.Size(189, 17);
            this.chkDeprRefbillCollection.TabIndex = 8;
            this.chkDeprRefbillCollection.Text = "POS Deposit Refund bill Collection";
            this.chkDeprRefbillCollection.UseVisualStyleBackColor = true;
            // 
            // chkDuplicateGVBills
            // 
            this.chkDuplicateGVBills.AutoSize = true;
            this.chkDuplicateGVBills.Location = new System.Drawing.Point(380, 128);
            this.chkDuplicateGVBills.Name = "chkDuplicateGVBills";
            this.chkDuplicateGVBills.Size = new System.Drawing.Size(109, 17);
            this.chkDuplicateGVBills.TabIndex = 22;
            this.chkDuplicateGVBills.Text = "Duplicate GV bills";
            this.chkDuplicateGVBills.UseVisualStyleBackColor = true;
            // 
            // ChkGVBill
            // 
            this.ChkGVBill.AutoSize = true;
            this.ChkGVBill.Location = new System.Drawing.Point(18, 140);
            this.ChkGVBill.Name = "ChkGVBill";
            this.ChkGVBill.Size = new System.Drawing.Size(86, 17);
            this.ChkGVBill.TabIndex = 5;
            this.ChkGVBill.Text = "POS GV bills";
            this.ChkGVBill.UseVisualStyleBackColor = true;
            // 
            // chkGVBillCollection
            // 
            this.chkGVBillCollection.AutoSize = true;
            this.chkGVBillCollection.Location = new System.Drawing.Point(18, 163);
            this.chkGVBillCollection.Name = "chkGVBillCollection";
            this.chkGVBillCollection.Size = new System.Drawing.Size(134, 17);
            this.chkGVBillCollection.TabIndex = 6;
            this.chkGVBillCollection.Text = "POS GV bill collections";
            this.chkGVBillCollection.UseVisualStyleBackColor = true;
            // 
            // chkUOMWiseSaleSummary
            // 
            this.chkUOMWiseSaleSummary.AutoSize = true;
            this.chkUOMWiseSaleSummary.Location = new System.Drawing.Point(213, 170);
            this.chkUOMWiseSaleSummary.Name = "chkUOMWiseSaleSummary";
            this.chkUOMWiseSaleSummary.Size = new System.Drawing.Size(148, 17);
            this.chkUOMWiseSaleSummary.TabIndex = 15;
            this.chkUOMWiseSaleSummary.Text = "UOM Wise Sale Summary";
            this.chkUOMWiseSaleSummary.UseVisualStyleBackColor = true;
            // 
            // chkCreditNoteSummary
            // 
            this.chkCreditNoteSummary.AutoSize = true;
            this.chkCreditNoteSummary.Location = new System.Drawing.Point(213, 192);
            this.chkCreditNoteSummary.Name = "chkCreditNoteSummary";
            this.chkCreditNoteSummary.Size = new System.Drawing.Size(118, 17);
            this.chkCreditNoteSummary.TabIndex = 16;
            this.chkCreditNoteSummary.Text = "Creditnote summary";
            this.chkCreditNoteSummary.UseVisualStyleBackColor = true;
            // 
            // ChkDuplicateBillSummary
            // 
            this.ChkDuplicateBillSummary.AutoSize = true;
            this.ChkDuplicateBillSummary.Location = new System.Drawing.Point(380, 102);
            this.ChkDuplicateBillSummary.Name = "ChkDuplicateBillSummary";
            this.ChkDuplicateBillSummary.Size = new System.Drawing.Size(155, 17);
            this.ChkDuplicateBillSummary.TabIndex = 21;
            this.ChkDuplicateBillSummary.Text = "Duplicate POS bill summary";
            this.ChkDuplicateBillSummary.UseVisualStyleBackColor = true;
            // 
            // ChkDiscountSummary
            // 
            this.ChkDiscountSummary.AutoSize = true;
            this.ChkDiscountSummary.Location = new System.Drawing.Point(380, 79);
            this.ChkDiscountSummary.Name = "ChkDiscountSummary";
            this.ChkDiscountSummary.Size = new System.Drawing.Size(135, 17);
            this.ChkDiscountSummary.TabIndex = 20;
            this.ChkDiscountSummary.Text = "POS discount summary";
            this.ChkDiscountSummary.UseVisualStyleBackColor = true;
            // 
            // ChkDiscountedBillSummary
            // 
            this.ChkDiscountedBillSummary.AutoSize = true;
            this.ChkDiscountedBillSummary.Location = new System.Drawing.Point(213, 80);
            this.ChkDiscountedBillSummary.Name = "ChkDiscountedBillSummary";
            this.ChkDiscountedBillSummary.Size = new System.Drawing.Size(164, 17);
            this.ChkDiscountedBillSummary.TabIndex = 11;
            this.ChkDiscountedBillSummary.Text = "Discounted POS bill summary";
            this.ChkDiscountedBillSummary.UseVisualStyleBackColor = true;
            // 
            // ChkSaleOverTime
            // 
            this.ChkSaleOverTime.AutoSize = true;
            this.ChkSaleOverTime.Location = new System.Drawing.Point(380, 220);
            this.ChkSaleOverTime.Name = "ChkSaleOverTime";
            this.ChkSaleOverTime.Size = new System.Drawing.Size(93, 17);
            this.ChkSaleOverTime.TabIndex = 26;
            this.ChkSaleOverTime.Text = "Sale over time";
            this.ChkSaleOverTime.UseVisualStyleBackColor = true;
            // 
            // ChkTaxSummary
            // 
            this.ChkTaxSummary.AutoSize = true;
            this.ChkTaxSummary.Location = new System.Drawing.Point(380, 197);
            this.ChkTaxSummary.Name = "ChkTaxSummary";
            this.ChkTaxSummary.Size = new System.Drawing.Size(88, 17);
            this.ChkTaxSummary.TabIndex = 25;
            this.ChkTaxSummary.Text = "Tax summary";
            this.ChkTaxSummary.UseVisualStyleBackColor = true;
            // 
            // ChkSettlementSummary
            // 
            this.ChkSettlementSummary.AutoSize = true;
            this.ChkSettlementSummary.Location = new System.Drawing.Point(213, 124);
            this.ChkSettlementSummary.Name = "ChkSettlementSummary";
            this.ChkSettlementSummary.Size = new System.Drawing.Size(120, 17);
            this.ChkSettlementSummary.TabIndex = 13;
            this.ChkSettlementSummary.Text = "Settlement summary";
            this.ChkSettlementSummary.UseVisualStyleBackColor = true;
            // 
            // ChkHoldBillSummary
            // 
            this.ChkHoldBillSummary.AutoSize = true;
            this.ChkHoldBillSummary.Location = new System.Drawing.Point(213, 57);
            this.ChkHoldBillSummary.Name = "ChkHoldBillSummary";
            this.ChkHoldBillSummary.Size = new System.Drawing.Size(132, 17);
            this.ChkHoldBillSummary.TabIndex = 10;
            this.ChkHoldBillSummary.Text = "Hold POS bill summary";
            this.ChkHoldBillSummary.UseVisualStyleBackColor = true;
            // 
            // ChkVoidBillSummary
            // 
            this.ChkVoidBillSummary.AutoSize = true;
            this.ChkVoidBillSummary.Location = new System.Drawing.Point(17, 232);
            this.ChkVoidBillSummary.Name = "ChkVoidBillSummary";
            this.ChkVoidBillSummary.Size = new System.Drawing.Size(131, 17);
            this.ChkVoidBillSummary.TabIndex = 9;
            this.ChkVoidBillSummary.Text = "Void POS bill summary";
            this.ChkVoidBillSummary.UseVisualStyleBackColor = true;
            // 
            // ChkBillSummary
            // 
            this.ChkBillSummary.AutoSize = true;
            this.ChkBillSummary.Location = new System.Drawing.Point(18, 94);
            this.ChkBillSummary.Name = "ChkBillSummary";
            this.ChkBillSummary.Size = new System.Drawing.Size(108, 17);
            this.ChkBillSummary.TabIndex = 3;
            this.ChkBillSummary.Text = "POS Bill summary";
            this.ChkBillSummary.UseVisualStyleBackColor = true;
            // 
            // ChkTerminalsummary
            // 
            this.ChkTerminalsummary.AutoSize = true;
            this.ChkTerminalsummary.Location = new System.Drawing.Point(213, 147);
            this.ChkTerminalsummary.Name = "ChkTerminalsummary";
            this.ChkTerminalsummary.Size = new System.Drawing.Size(110, 17);
            this.ChkTerminalsummary.TabIndex = 14;
            this.ChkTerminalsummary.Text = "Terminal summary";
            this.ChkTerminalsummary.UseVisualStyleBackColor = true;
            // 
            // ChkVoidBillCollectionSummary
            // 
            this.ChkVoidBillCollectionSummary.AutoSize = true;
            this.ChkVoidBillCollectionSummary.Location = new System.Drawing.Point(380, 56);
            this.ChkVoidBillCollectionSummary.Name = "ChkVoidBillCollectionSummary";
            this.ChkVoidBillCollectionSummary.Size = new System.Drawing.Size(179, 17);
            this.ChkVoidBillCollectionSummary.TabIndex = 19;
            this.ChkVoidBillCollectionSummary.Text = "Void POS bill collection summary";
            this.ChkVoidBillCollectionSummary.UseVisualStyleBackColor = true;
            // 
            // ChkBillCollectionSummary
            // 
            this.ChkBillCollectionSummary.AutoSize = true;
            this.ChkBillCollectionSummary.Location = new System.Drawing.Point(18, 117);
            this.ChkBillCollectionSummary.Name = "ChkBillCollectionSummary";
            this.ChkBillCollectionSummary.Size = new System.Drawing.Size(156, 17);
            this.ChkBillCollectionSummary.TabIndex = 4;
            this.ChkBillCollectionSummary.Text = "POS Bill collection summary";
            this.ChkBillCollectionSummary.UseVisualStyleBackColor = true;
            // 
            // ChkCashiersummary
            // 
            this.ChkCashiersummary.AutoSize = true;
            this.ChkCashiersummary.Location = new System.Drawing.Point(18, 71);
            this.ChkCashiersummary.Name = "ChkCashiersummary";
            this.ChkCashiersummary.Size = new System.Drawing.Size(130, 17);
            this.ChkCashiersummary.TabIndex = 2;
            this.ChkCashiersummary.Text = "POS Cashier summary";
            this.ChkCashiersummary.UseVisualStyleBackColor = true;
            // 
            // ChkDaystatistics
            // 
            this.ChkDaystatistics.AutoSize = true;
            this.ChkDaystatistics.Location = new System.Drawing.Point(18, 48);
            this.ChkDaystatistics.Name = "ChkDaystatistics";
            this.ChkDaystatistics.Size = new System.Drawing.Size(88, 17);
            this.ChkDaystatistics.TabIndex = 1;
            this.ChkDaystatistics.Text = "Day statistics";
            this.ChkDaystatistics.UseVisualStyleBackColor = true;
            // 
            // dtpBillDate
            // 
            this.dtpBillDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpBillDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpBillDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpBillDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpBillDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpBillDate.Location = new System.Drawing.Point(57, 18);
            this.dtpBillDate.Name = "dtpBillDate";
            this.dtpBillDate.Size = new System.Drawing.Size(150, 20);
            this.dtpBillDate.TabIndex = 0;
            this.dtpBillDate.Tag = null;
            this.dtpBillDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpBillDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Top;
            this.dtpBillDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpBillDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtNoOfCopies);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbtnPrint);
            this.groupBox1.Controls.Add(this.rbtnView);
            this.groupBox1.Location = new System.Drawing.Point(14, 257);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(545, 152);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Destination";
            // 
            // txtNoOfCopies
            // 
            this.txtNoOfCopies.ErrorInfo.ShowErrorMessage = false;
            this.txtNoOfCopies.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtNoOfCopies.Location = new System.Drawing.Point(107, 83);
            this.txtNoOfCopies.Name = "txtNoOfCopies";
            this.txtNoOfCopies.Size = new System.Drawing.Size(100, 20);
            this.txtNoOfCopies.TabIndex = 2;
            this.txtNoOfCopies.Tag = null;
            this.txtNoOfCopies.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNoOfCopies.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Top;
            this.txtNoOfCopies.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.UpDown;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "No. of copies:";
            // 
            // rbtnPrint
            // 
            this.rbtnPrint.AutoSize = true;
            this.rbtnPrint.Location = new System.Drawing.Point(9, 53);
            this.rbtnPrint.Name = "rbtnPrint";
            this.rbtnPrint.Size = new System.Drawing.Size(46, 17);
            this.rbtnPrint.TabIndex = 1;
            this.rbtnPrint.TabStop = true;
            this.rbtnPrint.Text = "Print";
            this.rbtnPrint.UseVisualStyleBackColor = true;
            this.rbtnPrint.Click += new System.EventHandler(this.radio_Click);
            // 
            // rbtnView
            // 
            this.rbtnView.AutoSize = true;
            this.rbtnView.Location = new System.Drawing.Point(9, 27);
            this.rbtnView.Name = "rbtnView";
            this.rbtnView.Size = new System.Drawing.Size(48, 17);
            this.rbtnView.TabIndex = 0;
            this.rbtnView.TabStop = true;
            this.rbtnView.Text = "View";
            this.rbtnView.UseVisualStyleBackColor = true;
            this.rbtnView.Click += new System.EventHandler(this.radio_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Date:";
            // 
            // btnUnmarkAll
            // 
            this.btnUnmarkAll.Location = new System.Drawing.Point(89, 446);
            this.btnUnmarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnUnmarkAll.Name = "btnUnmarkAll";
            this.btnUnmarkAll.Size = new System.Drawing.Size(75, 30);
            this.btnUnmarkAll.TabIndex = 4;
            this.btnUnmarkAll.Text = "&Unmark All";
            this.btnUnmarkAll.UseVisualStyleBackColor = true;
            this.btnUnmarkAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnUnmarkAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnUnmarkAll.Click += new System.EventHandler(this.btnUnmarkAll_Click);
            // 
            // btnMarkAll
            // 
            this.btnMarkAll.Location = new System.Drawing.Point(8, 446);
            this.btnMarkAll.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnMarkAll.Name = "btnMarkAll";
            this.btnMarkAll.Size = new System.Drawing.Size(75, 30);
            this.btnMarkAll.TabIndex = 3;
            this.btnMarkAll.Text = "&Mark All";
            this.btnMarkAll.UseVisualStyleBackColor = true;
            this.btnMarkAll.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnMarkAll.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnMarkAll.Click += new System.EventHandler(this.btnMarkAll_Click);
            // 
            // chkVoidDEPREFBill
            // 
            this.chkVoidDEPREFBill.AutoSize = true;
            this.chkVoidDEPREFBill.Location = new System.Drawing.Point(213, 237);
            this.chkVoidDEPREFBill.Name = "chkVoidDEPREFBill";
            this.chkVoidDEPREFBill.Size = new System.Drawing.Size(152, 17);
            this.chkVoidDEPREFBill.TabIndex = 18;
            this.chkVoidDEPREFBill.Text = "Void DEPREF bill summary";
            this.chkVoidDEPREFBill.UseVisualStyleBackColor = true;
            // 
            // DailySummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnUnmarkAll);
            this.Controls.Add(this.btnMarkAll);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "DailySummary";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(586, 489);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpBillDate)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).EndInit();
            this.ResumeLayout(false);

        }

		#endregion
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
		private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtNoOfCopies;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton rbtnPrint;
		private System.Windows.Forms.RadioButton rbtnView;
		private System.Windows.Forms.Label label1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpBillDate;
		private System.Windows.Forms.CheckBox ChkDiscountedBillSummary;
		private System.Windows.Forms.CheckBox ChkSaleOverTime;
		private System.Windows.Forms.CheckBox ChkTaxSummary;
		private System.Windows.Forms.CheckBox ChkSettlementSummary;
		private System.Windows.Forms.CheckBox ChkHoldBillSummary;
		private System.Windows.Forms.CheckBox ChkVoidBillSummary;
		private System.Windows.Forms.CheckBox ChkBillSummary;
		private System.Windows.Forms.CheckBox ChkTerminalsummary;
		private System.Windows.Forms.CheckBox ChkVoidBillCollectionSummary;
		private System.Windows.Forms.CheckBox ChkBillCollectionSummary;
		private System.Windows.Forms.CheckBox ChkCashiersummary;
		private System.Windows.Forms.CheckBox ChkDaystatistics;
        private System.Windows.Forms.CheckBox ChkDuplicateBillSummary;
        private System.Windows.Forms.CheckBox ChkDiscountSummary;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnUnmarkAll;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnMarkAll;
        private System.Windows.Forms.CheckBox chkCreditNoteSummary;
        private System.Windows.Forms.CheckBox chkUOMWiseSaleSummary;
        private System.Windows.Forms.CheckBox chkDuplicateGVBills;
        private System.Windows.Forms.CheckBox ChkGVBill;
        private System.Windows.Forms.CheckBox chkGVBillCollection;
        private System.Windows.Forms.CheckBox ChkduplicateDepRefBill;
        private System.Windows.Forms.CheckBox chkDebitNoteSummary;
        private System.Windows.Forms.CheckBox ChkPOSDepRefBill;
        private System.Windows.Forms.CheckBox chkDeprRefbillCollection;
        private System.Windows.Forms.CheckBox ChkPTCBill;
        private System.Windows.Forms.CheckBox chkDuplicatePTCBill;
        private System.Windows.Forms.CheckBox chkVoidDEPREFBill;


    }
}
