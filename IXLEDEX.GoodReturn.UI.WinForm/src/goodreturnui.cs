/*
 * Shows a goods return document in a WinForms view and leaves all data and actions to a
 * GoodReturnPresentation model. The constructor builds the controls, sets the first focus from the
 * user action and subscribes to the model's DataBindingChanged event. Each time that event is
 * raised, SetDataBinding clears every binding and binds the text boxes, grids and button states to
 * the model again. ViewPart_Showing then creates or loads a document, and each button forwards to
 * a model method inside the shared exception policy. Closing unbinds the view and disposes the
 * model, so nothing may use the model after that.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using IXLEDEX.GoodReturn.UI.WinForm.Presentation;
using NPOS.Themes;
using NPOS.Util;
using IXLEDEX.Report.UI.WinForm;

namespace IXLEDEX.GoodReturn.UI.WinForm
{
    /// <summary>
    /// A ViewPart shown inside a host region, which it leaves through HostRegion.RemoveView when
    /// cancelled, or after a successful save when editing.
    /// </summary>
    public class GoodReturnUI : ViewPart
    {
        #region Control Declaration

        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtReplSource;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtReason;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtOutwardStockPoint;
        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Unlike the other action buttons, this one is not bound to SaveEnabled, so it stays
        /// enabled whatever state the model is in.
        /// </summary>
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnPostInventory;
        private C1.Win.C1Command.C1DockingTab tabctlGRT;
        private C1.Win.C1Command.C1DockingTabPage tbpgGRTDocument;
        private C1.Win.C1Command.C1DockingTabPage tbpgGRTItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectReplenishmentSource;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectReason;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit txtPostedOn;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox txtPostedBy;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// Checks txtRemarks and dtpDocDate against the Remarks and DocDate rules of the type named
        /// in SourceTypeName, and shows failures through errorProvider1.
        /// </summary>
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private C1.Win.C1Command.C1DockingTabPage tbpgGRTCharge;
        private System.Windows.Forms.Label label12;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveCharge;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexCharges;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectCharges;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexSummary;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexPackets;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label13;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectPacket;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemovePacket;
       
        /// <summary>
        /// Disposes only the designer container; the presentation model is released separately in
        /// UnbindFromPresentationModel when the view closes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds three tab pages (Document, Return Items, Charges) and wires every button Click;
        /// btnOK_Click relies on Document being the first page.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.label20 = new System.Windows.Forms.Label();
            this.txtReplSource = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtOutwardStockPoint = new System.Windows.Forms.TextBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnPostInventory = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.tabctlGRT = new C1.Win.C1Command.C1DockingTab();
            this.tbpgGRTDocument = new C1.Win.C1Command.C1DockingTabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.flexSummary = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.txtPostedOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectReason = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectReplenishmentSource = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label25 = new System.Windows.Forms.Label();
            this.dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.txtPostedBy = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbpgGRTItem = new C1.Win.C1Command.C1DockingTabPage();
            this.btnRemovePacket = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectPacket = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.flexPackets = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.tbpgGRTCharge = new C1.Win.C1Command.C1DockingTabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.btnRemoveCharge = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexCharges = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnSelectCharges = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlGRT)).BeginInit();
            this.tabctlGRT.SuspendLayout();
            this.tbpgGRTDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).BeginInit();
            this.tbpgGRTItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexPackets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            this.tbpgGRTCharge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexCharges)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(18, 187);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(115, 13);
            this.label20.TabIndex = 149;
            this.label20.Text = "Replenishment source:";

            // 
            // txtReplSource
            // 
            this.txtReplSource.BackColor = System.Drawing.Color.White;
            this.txtReplSource.Enabled = false;
            this.txtReplSource.Location = new System.Drawing.Point(141, 184);
            this.txtReplSource.Name = "txtReplSource";
            this.txtReplSource.Size = new System.Drawing.Size(300, 20);
            this.txtReplSource.TabIndex = 7;
            this.txtReplSource.TabStop = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(18, 253);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(47, 13);
            this.label17.TabIndex = 148;
            this.label17.Text = "Reason:";

            // 
            // txtReason
            // 
            this.txtReason.BackColor = System.Drawing.Color.White;
            this.txtReason.Enabled = false;
            this.txtReason.Location = new System.Drawing.Point(141, 250);
            this.txtReason.Name = "txtReason";
            this.txtReason.Size = new System.Drawing.Size(300, 20);
            this.txtReason.TabIndex = 9;
            this.txtReason.TabStop = false;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 161);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(97, 13);
            this.label16.TabIndex = 147;
            this.label16.Text = "Return stock point:";

            // 
            // txtOutwardStockPoint
            // 
            this.txtOutwardStockPoint.BackColor = System.Drawing.Color.White;
            this.txtOutwardStockPoint.Enabled = false;
            this.txtOutwardStockPoint.Location = new System.Drawing.Point(141, 158);
            this.txtOutwardStockPoint.Name = "txtOutwardStockPoint";
            this.txtOutwardStockPoint.Size = new System.Drawing.Size(300, 20);
            this.txtOutwardStockPoint.TabIndex = 4;
            this.txtOutwardStockPoint.TabStop = false;
            // 
            // txtDocNo
            // 
            this.txtDocNo.BackColor = System.Drawing.Color.White;
            this.txtDocNo.Enabled = false;
            this.txtDocNo.Location = new System.Drawing.Point(141, 44);
            this.txtDocNo.Name = "txtDocNo";
            this.txtDocNo.Size = new System.Drawing.Size(200, 20);
            this.txtDocNo.TabIndex = 1;
            this.txtDocNo.TabStop = false;
            // 
            // txtStatus
            // 
            this.txtStatus.BackColor = System.Drawing.Color.White;
            this.txtStatus.Enabled = false;
            this.txtStatus.Location = new System.Drawing.Point(141, 96);
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.Size = new System.Drawing.Size(150, 20);
            this.txtStatus.TabIndex = 3;
            this.txtStatus.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(18, 99);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(40, 13);
            this.label6.TabIndex = 146;
            this.label6.Text = "Status:";

            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 13);
            this.label2.TabIndex = 145;
            this.label2.Text = "Document number:";

            // 
            // txtId
            // 
            this.txtId.BackColor = System.Drawing.Color.White;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(141, 18);
            this.txtId.Name = "txtId";
            this.txtId.Size = new System.Drawing.Size(150, 20);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(21, 13);
            this.label1.TabIndex = 130;
            this.label1.Text = "ID:";

            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(18, 382);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.validationProvider1.SetPerformValidation(this.txtRemarks, true);
            this.txtRemarks.Size = new System.Drawing.Size(532, 98);
            this.validationProvider1.SetSourcePropertyName(this.txtRemarks, "Remarks");
            this.txtRemarks.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(18, 366);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(52, 13);
            this.label11.TabIndex = 141;
            this.label11.Text = "Remarks:";

            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 133;
            this.label3.Text = "Document date:";

            // 
            // btnPostInventory
            // 
            this.btnPostInventory.Location = new System.Drawing.Point(8, 544);
            this.btnPostInventory.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnPostInventory.Name = "btnPostInventory";
            this.btnPostInventory.Size = new System.Drawing.Size(100, 30);
            this.btnPostInventory.TabIndex = 3;
            this.btnPostInventory.Text = "&Post Inventory";
            this.btnPostInventory.UseVisualStyleBackColor = false;
            this.btnPostInventory.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPostInventory.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnPostInventory.Click += new System.EventHandler(this.btnPostInventory_Click);
            // 
            // tabctlGRT
            // 
            this.tabctlGRT.Controls.Add(this.tbpgGRTDocument);
            this.tabctlGRT.Controls.Add(this.tbpgGRTItem);
            this.tabctlGRT.Controls.Add(this.tbpgGRTCharge);
            this.tabctlGRT.Location = new System.Drawing.Point(8, 8);
            this.tabctlGRT.Name = "tabctlGRT";
            this.tabctlGRT.Size = new System.Drawing.Size(974, 527);
            this.tabctlGRT.TabIndex = 0;
            this.tabctlGRT.TabsSpacing = 0;
            this.tabctlGRT.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.tabctlGRT.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Blue;
            this.tabctlGRT.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Blue;

            // 
            // tbpgGRTDocument
            // 
            this.tbpgGRTDocument.BackColor = System.Drawing.Color.Linen;
            this.tbpgGRTDocument.Controls.Add(this.label10);
            this.tbpgGRTDocument.Controls.Add(this.groupBox2);
            this.tbpgGRTDocument.Controls.Add(this.label8);
            this.tbpgGRTDocument.Controls.Add(this.groupBox1);
            this.tbpgGRTDocument.Controls.Add(this.ultraGroupBox1);
            this.tbpgGRTDocument.Controls.Add(this.txtPostedOn);
            this.tbpgGRTDocument.Controls.Add(this.btnSelectNumberingScheme);
            this.tbpgGRTDocument.Controls.Add(this.btnSelectReason);
            this.tbpgGRTDocument.Controls.Add(this.btnSelectReplenishmentSource);
            this.tbpgGRTDocument.Controls.Add(this.label25);
            this.tbpgGRTDocument.Controls.Add(this.dtpDocDate);
            this.tbpgGRTDocument.Controls.Add(this.txtId);
            this.tbpgGRTDocument.Controls.Add(this.label1);
            this.tbpgGRTDocument.Controls.Add(this.txtPostedBy);
            this.tbpgGRTDocument.Controls.Add(this.label28);
            this.tbpgGRTDocument.Controls.Add(this.txtDocNo);
            this.tbpgGRTDocument.Controls.Add(this.label2);
            this.tbpgGRTDocument.Controls.Add(this.txtStatus);
            this.tbpgGRTDocument.Controls.Add(this.txtRemarks);
            this.tbpgGRTDocument.Controls.Add(this.label11);
            this.tbpgGRTDocument.Controls.Add(this.label3);
            this.tbpgGRTDocument.Controls.Add(this.label6);
            this.tbpgGRTDocument.Controls.Add(this.txtOutwardStockPoint);
            this.tbpgGRTDocument.Controls.Add(this.label16);
            this.tbpgGRTDocument.Controls.Add(this.txtReason);
            this.tbpgGRTDocument.Controls.Add(this.label17);
            this.tbpgGRTDocument.Controls.Add(this.txtReplSource);
            this.tbpgGRTDocument.Controls.Add(this.label20);
            this.tbpgGRTDocument.Location = new System.Drawing.Point(2, 25);
            this.tbpgGRTDocument.Name = "tbpgGRTDocument";
            this.tbpgGRTDocument.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgGRTDocument.Size = new System.Drawing.Size(968, 498);
            this.tbpgGRTDocument.TabIndex = 0;
            this.tbpgGRTDocument.Text = "Document";

            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(18, 226);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 13);
            this.label10.TabIndex = 194;
            this.label10.Text = "Others:";

            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(65, 231);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(404, 4);
            this.groupBox2.TabIndex = 195;
            this.groupBox2.TabStop = false;

            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 134);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 192;
            this.label8.Text = "Locations:";

            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(80, 139);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(389, 4);
            this.groupBox1.TabIndex = 193;
            this.groupBox1.TabStop = false;

            // 
            // ultraGroupBox1
            // 
            appearance1.BackColor = System.Drawing.Color.Linen;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.DarkGray;
            this.ultraGroupBox1.ContentAreaAppearance = appearance1;
            this.ultraGroupBox1.Controls.Add(this.flexSummary);
            appearance2.BackColor = System.Drawing.Color.Cyan;
            appearance2.BackColor2 = System.Drawing.Color.White;
            appearance2.FontData.Name = "Tahoma";
            this.ultraGroupBox1.HeaderAppearance = appearance2;
            this.ultraGroupBox1.Location = new System.Drawing.Point(607, 19);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(343, 347);
            this.ultraGroupBox1.TabIndex = 20;
            this.ultraGroupBox1.Text = "Summary:";
            this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;

            // 
            // flexSummary
            // 
            this.flexSummary.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexSummary.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.None;
            this.flexSummary.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexSummary.DoubleClickActionButton = null;
            this.flexSummary.Location = new System.Drawing.Point(2, 19);
            this.flexSummary.Margin = new System.Windows.Forms.Padding(0);
            this.flexSummary.Name = "flexSummary";
            this.flexSummary.Rows.DefaultSize = 19;
            this.flexSummary.Size = new System.Drawing.Size(339, 326);
            this.flexSummary.TabIndex = 0;

            // 
            // txtPostedOn
            // 
            this.txtPostedOn.BackColor = System.Drawing.Color.White;
            this.txtPostedOn.Calendar.DayNameLength = 1;
            this.txtPostedOn.Enabled = false;
            this.txtPostedOn.ErrorInfo.ShowErrorMessage = false;
            this.txtPostedOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.txtPostedOn.Location = new System.Drawing.Point(739, 382);
            this.txtPostedOn.Name = "txtPostedOn";
            this.txtPostedOn.Size = new System.Drawing.Size(180, 20);
            this.txtPostedOn.TabIndex = 8;
            this.txtPostedOn.TabStop = false;
            this.txtPostedOn.Tag = null;
            this.txtPostedOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPostedOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.txtPostedOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.None;
            // 
            // btnSelectNumberingScheme
            // 
            this.btnSelectNumberingScheme.Location = new System.Drawing.Point(347, 42);
            this.btnSelectNumberingScheme.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectNumberingScheme.Name = "btnSelectNumberingScheme";
            this.btnSelectNumberingScheme.Size = new System.Drawing.Size(100, 23);
            this.btnSelectNumberingScheme.TabIndex = 1;
            this.btnSelectNumberingScheme.Text = "Select Sc&heme";
            this.btnSelectNumberingScheme.UseVisualStyleBackColor = true;
            this.btnSelectNumberingScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnSelectNumberingScheme.Click += new System.EventHandler(this.btnSelectNumberingScheme_Click);
            // 
            // btnSelectReason
            // 
            this.btnSelectReason.Location = new System.Drawing.Point(447, 248);
            this.btnSelectReason.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectReason.Name = "btnSelectReason";
            this.btnSelectReason.Size = new System.Drawing.Size(23, 23);
            this.btnSelectReason.TabIndex = 6;
            this.btnSelectReason.Text = "...";
            this.btnSelectReason.UseVisualStyleBackColor = true;
            this.btnSelectReason.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnSelectReason.Click += new System.EventHandler(this.btnSelectReason_Click);
            // 
            // btnSelectReplenishmentSource
            // 
            this.btnSelectReplenishmentSource.Location = new System.Drawing.Point(447, 182);
            this.btnSelectReplenishmentSource.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectReplenishmentSource.Name = "btnSelectReplenishmentSource";
            this.btnSelectReplenishmentSource.Size = new System.Drawing.Size(23, 23);
            this.btnSelectReplenishmentSource.TabIndex = 5;
            this.btnSelectReplenishmentSource.Text = "...";
            this.btnSelectReplenishmentSource.UseVisualStyleBackColor = true;
            this.btnSelectReplenishmentSource.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnSelectReplenishmentSource.Click += new System.EventHandler(this.btnSelectReplenishmentSource_Click);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(606, 385);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(58, 13);
            this.label25.TabIndex = 17;
            this.label25.Text = "Posted on:";
            // 
            // dtpDocDate
            // 
            this.dtpDocDate.Calendar.DayNameLength = 1;
            this.dtpDocDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpDocDate.Location = new System.Drawing.Point(141, 70);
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
            // txtPostedBy
            // 
            this.txtPostedBy.BackColor = System.Drawing.Color.White;
            this.txtPostedBy.Enabled = false;
            this.txtPostedBy.Location = new System.Drawing.Point(739, 408);
            this.txtPostedBy.Name = "txtPostedBy";
            this.txtPostedBy.Size = new System.Drawing.Size(180, 20);
            this.txtPostedBy.TabIndex = 9;
            this.txtPostedBy.TabStop = false;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(606, 411);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(57, 13);
            this.label28.TabIndex = 6;
            this.label28.Text = "Posted by:";
            // 
            // tbpgGRTItem
            // 
            this.tbpgGRTItem.BackColor = System.Drawing.Color.Linen;
            this.tbpgGRTItem.Controls.Add(this.btnRemovePacket);
            this.tbpgGRTItem.Controls.Add(this.btnSelectPacket);
            this.tbpgGRTItem.Controls.Add(this.label5);
            this.tbpgGRTItem.Controls.Add(this.label13);
            this.tbpgGRTItem.Controls.Add(this.flexPackets);
            this.tbpgGRTItem.Controls.Add(this.flexItems);
            this.tbpgGRTItem.Location = new System.Drawing.Point(2, 25);
            this.tbpgGRTItem.Name = "tbpgGRTItem";
            this.tbpgGRTItem.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgGRTItem.Size = new System.Drawing.Size(968, 498);
            this.tbpgGRTItem.TabBackColor = System.Drawing.Color.Linen;
            this.tbpgGRTItem.TabBackColorSelected = System.Drawing.Color.Linen;
            this.tbpgGRTItem.TabIndex = 0;
            this.tbpgGRTItem.Text = "Return Items";
            // 
            // btnRemovePacket
            // 
            this.btnRemovePacket.Location = new System.Drawing.Point(125, 463);
            this.btnRemovePacket.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnRemovePacket.Name = "btnRemovePacket";
            this.btnRemovePacket.Size = new System.Drawing.Size(101, 23);
            this.btnRemovePacket.TabIndex = 3;
            this.btnRemovePacket.Text = "&Remove Packet";
            this.btnRemovePacket.UseVisualStyleBackColor = true;
            this.btnRemovePacket.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnRemovePacket.Click += new System.EventHandler(this.btnRemovePacket_Click);
            // 
            // btnSelectPacket
            // 
            this.btnSelectPacket.Location = new System.Drawing.Point(18, 463);
            this.btnSelectPacket.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnSelectPacket.Name = "btnSelectPacket";
            this.btnSelectPacket.Size = new System.Drawing.Size(101, 23);
            this.btnSelectPacket.TabIndex = 2;
            this.btnSelectPacket.Text = "Select &Packet";
            this.btnSelectPacket.UseVisualStyleBackColor = true;
            this.btnSelectPacket.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnSelectPacket.Click += new System.EventHandler(this.btnSelectPacket_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(336, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 61;
            this.label5.Text = "Items:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(15, 15);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(49, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Packets:";
            // 
            // flexPackets
            // 
            this.flexPackets.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:1;}\t";
            this.flexPackets.DoubleClickActionButton = null;
            this.flexPackets.Location = new System.Drawing.Point(18, 31);
            this.flexPackets.Name = "flexPackets";
            this.flexPackets.Rows.DefaultSize = 19;
            this.flexPackets.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.flexPackets.Size = new System.Drawing.Size(315, 424);
            this.flexPackets.TabIndex = 1;

            // 
            // flexItems
            // 
            this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(339, 31);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 19;
            this.flexItems.Size = new System.Drawing.Size(611, 424);
            this.flexItems.TabIndex = 4;
            // 
            // tbpgGRTCharge
            // 
            this.tbpgGRTCharge.BackColor = System.Drawing.Color.Linen;
            this.tbpgGRTCharge.Controls.Add(this.label12);
            this.tbpgGRTCharge.Controls.Add(this.btnRemoveCharge);
            this.tbpgGRTCharge.Controls.Add(this.flexCharges);
            this.tbpgGRTCharge.Controls.Add(this.btnSelectCharges);
            this.tbpgGRTCharge.Location = new System.Drawing.Point(2, 25);
            this.tbpgGRTCharge.Name = "tbpgGRTCharge";
            this.tbpgGRTCharge.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgGRTCharge.Size = new System.Drawing.Size(968, 498);
            this.tbpgGRTCharge.TabIndex = 0;
            this.tbpgGRTCharge.Text = "Charges";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(18, 15);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Document charges:";
            // 
            // btnRemoveCharge
            // 
            this.btnRemoveCharge.Location = new System.Drawing.Point(125, 463);
            this.btnRemoveCharge.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnRemoveCharge.Name = "btnRemoveCharge";
            this.btnRemoveCharge.Size = new System.Drawing.Size(101, 23);
            this.btnRemoveCharge.TabIndex = 3;
            this.btnRemoveCharge.Text = "&Remove Charge";
            this.btnRemoveCharge.UseVisualStyleBackColor = true;
            this.btnRemoveCharge.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnRemoveCharge.Click += new System.EventHandler(this.btnRemoveCharge_Click);
            // 
            // flexCharges
            // 
            this.flexCharges.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.flexCharges.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexCharges.DoubleClickActionButton = null;
            this.flexCharges.Location = new System.Drawing.Point(18, 31);
            this.flexCharges.Name = "flexCharges";
            this.flexCharges.Rows.DefaultSize = 19;
            this.flexCharges.Size = new System.Drawing.Size(932, 424);
            this.flexCharges.TabIndex = 1;

            // 
            // btnSelectCharges
            // 
            this.btnSelectCharges.Location = new System.Drawing.Point(18, 463);
            this.btnSelectCharges.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnSelectCharges.Name = "btnSelectCharges";
            this.btnSelectCharges.Size = new System.Drawing.Size(101, 23);
            this.btnSelectCharges.TabIndex = 2;
            this.btnSelectCharges.Text = "&Add Charge";
            this.btnSelectCharges.UseVisualStyleBackColor = true;
            this.btnSelectCharges.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnSelectCharges.Click += new System.EventHandler(this.btnSelectCharges_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(776, 544);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Black;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(882, 544);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // validationProvider1
            // 
            this.validationProvider1.ErrorProvider = this.errorProvider1;
            this.validationProvider1.RulesetName = "";
            this.validationProvider1.SourceTypeName = "IXLEDEX.GoodReturn.UI.Presentation.GoodReturnPresentation,IXLEDEX.GoodReturn.UI";
            // 
            // GoodReturnUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabctlGRT);
            this.Controls.Add(this.btnPostInventory);
            this.Name = "GoodReturnUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(990, 589);
            ((System.ComponentModel.ISupportInitialize)(this.tabctlGRT)).EndInit();
            this.tabctlGRT.ResumeLayout(false);
            this.tbpgGRTDocument.ResumeLayout(false);
            this.tbpgGRTDocument.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPostedOn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).EndInit();
            this.tbpgGRTItem.ResumeLayout(false);
            this.tbpgGRTItem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexPackets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            this.tbpgGRTCharge.ResumeLayout(false);
            this.tbpgGRTCharge.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexCharges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Owns errorProvider1, the only component created with this container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
        #region Local Declaration

        /// <summary>
        /// Owned by this view: set in the constructor, then disposed and set to null on closing.
        /// </summary>
        private GoodReturnPresentation _pmodel;
        /// <summary>
        /// Picks the load path in ViewPart_Showing, the first focused control, and whether a
        /// successful OK closes the view.
        /// </summary>
        private UserAction _action;
        private bool _loaded = false;

        #endregion
        #region Constructors and Destructors

        public GoodReturnUI(GoodReturnPresentation pmodel, UserAction action)
        {
            // Must run before any control is used, because the binding and focus code below refer
            // to the created controls.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            BindToPresentationModel();
            // For a new document the user starts by picking a numbering scheme, so that button
            // gets focus; for any other action the document date does.
            if (action.Action == UserActions.New) this.InitialFocus = this.btnSelectNumberingScheme;
            else this.InitialFocus = this.dtpDocDate;

            flexSummary.AfterDataRefresh += new ListChangedEventHandler(flexSummary_AfterDataRefresh);
        }

        #endregion
        #region My Methods

        /// <summary>
        /// Only subscribes to the model's event; the controls are bound later, when the model
        /// raises DataBindingChanged.
        /// </summary>
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;

            //Bind PModel state change to UI state changed event
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // Unsubscribing first keeps a later model event from rebinding controls while the view
            // is being torn down.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed so that no control stays bound to
            // a disposed object.
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        /// <summary>
        /// Clearing first lets this run on every DataBindingChanged without stacking duplicate
        /// bindings on the same control property.
        /// </summary>
        private void SetDataBinding()
        {
            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(txtId, _pmodel, "Text", "GRTId");
            WindowsHelper.AddDataBinding(txtDocNo, _pmodel, "Text", "DocNo");

            // The display format is set before binding, so the first value pushed in already uses
            // the app's short date format.
            txtPostedOn.CustomFormat = AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(txtPostedOn, _pmodel, "Value", "ClosedOn", true); 
            // Dotted member paths read a property of a nested object, here the Name of the
            // ClosedBy object.
            WindowsHelper.AddDataBinding(txtPostedBy, _pmodel, "Text", "ClosedBy.Name");

            WindowsHelper.AddDataBinding(txtReplSource, _pmodel, "Text", "ReplenishmentSource.ReplenishmentSourceName");
            WindowsHelper.AddDataBinding(txtOutwardStockPoint, _pmodel, "Text", "OutwardStockPoint.StockPointName");
            WindowsHelper.AddDataBinding(txtReason, _pmodel, "Text", "Reason.ReasonName");
            
            dtpDocDate.CustomFormat = AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpDocDate, _pmodel, "Value", "DocDate", true);
            WindowsHelper.AddDataBinding(txtStatus, _pmodel, "Text", "StatusDisplay");
            WindowsHelper.AddDataBinding(txtRemarks, _pmodel, "Text", "Remarks");

            // The grids bind straight to the model's collections, with an empty data member.
            flexCharges.SetDataBinding(_pmodel.GRTCharge, "");
            flexItems.SetDataBinding(_pmodel.GRTItems, "");
            flexSummary.SetDataBinding(_pmodel.GRTSummary, "");
            flexPackets.SetDataBinding(_pmodel.GRTPackets, "");

            // SaveEnabled switches OK and all the add and remove buttons on or off together, so
            // one model flag locks the document against editing.
            WindowsHelper.AddDataBinding(btnOK, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnSelectReplenishmentSource, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnSelectCharges, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnRemoveCharge, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(tbpgGRTCharge, _pmodel, "TabVisible", "HeaderChargeTabVisible");
            WindowsHelper.AddDataBinding(btnSelectPacket, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnRemovePacket, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnSelectNumberingScheme, _pmodel, "Enabled", "DocNumberingLookupEnabled");

            // Binds the view's own DisplayName, so the title follows the model as well.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");

        }

        /// <summary>
        /// Goes through the summary grid and marks total rows; row 0 is skipped because it is the
        /// header row.
        /// </summary>
        private void HighlightTotals()
        {
            foreach (C1.Win.C1FlexGrid.Row row in flexSummary.Rows)
            {
                if (row.Index > 0)
                {
                    // Convert.ToInt32 accepts a bool or a number here, so an IsTotal of true or 1
                    // gives 1 and the row is highlighted, while false or 0 is left alone.
                    if (Convert.ToInt32(row["IsTotal"]) == 1)
                    {
                        row.StyleNew.BackColor = Color.LightCyan;
                        // Each highlighted row gets a new bold Font built from the view's font.
                        row.StyleNew.Font = new Font(this.Font, FontStyle.Bold);
                    }
                }
            }
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Defers to the model, so the host's unsaved-changes check shows the model's state.
        /// </summary>
        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
        }

        #endregion
        #region ViewPart Events

        protected override void ViewPart_Closing()
        {
            // Ends the view's ownership of the model; once this runs _pmodel is null.
            UnbindFromPresentationModel();
        }

        /// <summary>
        /// Loads data as the view is shown: New creates a blank document, while Edit and View both
        /// load by the FilterCriteria carried in ActionData.
        /// </summary>
        protected override void ViewPart_Showing()
        {
            try
            {
                if (_action != null)
                {
                    switch (_action.Action)
                    {
                        case UserActions.New:
                            _pmodel.New();
                            break;

                        case UserActions.Edit:
                            _pmodel.Get((FilterCriteria)_action.ActionData);
                            break;

                        case UserActions.View:
                            _pmodel.Get((FilterCriteria)_action.ActionData);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The named exception policy handles the error, and it is rethrown only when the
                // policy asks for that; every handler below follows the same pattern.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #endregion
        #region Message Receiver


        /// <summary>
        /// No regions or actions are registered by this view, so these overrides are empty.
        /// </summary>
        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        #endregion
        #region Event Handlers

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so it behaves exactly like clicking Cancel.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Removes this view from its host region by its registered name, without saving.
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            // Fires whenever the model swaps its data, so the controls are rebound to the current
            // objects.
            SetDataBinding();
        }

        private void btnSelectNumberingScheme_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result leaves the view as it was, with no tab change or close, so the
                // user can correct the input.
                bool result = _pmodel.Save();
                if (!result) return;

                // After a save, control returns to the Document tab and date field; for Edit the
                // view then closes, while New and View stay open.
                tabctlGRT.SelectedTab = tabctlGRT.TabPages[0];
                dtpDocDate.Focus();  //Return Focus To Fist Control
                if (_action.Action == UserActions.Edit)
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
         }

        private void btnPostInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // Posting is left entirely to the model.
                _pmodel.Post(false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSelectReason_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupReason();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSelectCharges_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupHeaderLevelCharge();

                // Picks the first data row if the lookup added rows but none is current; for
                // example, with Fixed = 1, Count = 3 and Row = -1, Row becomes 1.
                if (flexCharges.Rows.Count > flexCharges.Rows.Fixed &&
                flexCharges.Row == -1) flexCharges.Row = flexCharges.Rows.Fixed;
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSelectReplenishmentSource_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupReplenishmentSource();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }

        }

        private void btnRemoveCharge_Click(object sender, EventArgs e)
        {
            try
            {
                // The model decides which charge is removed.
                _pmodel.RemoveCharge();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void flexSummary_AfterDataRefresh(object sender, ListChangedEventArgs e)
        {
            // Totals are highlighted again after every data refresh of the summary grid, so new
            // rows get their styling too.
            HighlightTotals();
        }

        private void btnSelectPacket_Click(object sender, EventArgs e)
        {
            try
            {
                // The model opens the packet selection screen and adds whatever packets are
                // chosen.
                _pmodel.ShowPacketSelectionUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnRemovePacket_Click(object sender, EventArgs e)
        {
            try
            {
                // As with charges, the model works out which packet to remove.
                _pmodel.RemovePacket();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        #endregion
    }
}
