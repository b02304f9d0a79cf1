/*
 * A view part for entering or editing a packet document: header fields sit on a Document tab and
 * the packet's items sit in a grid on a Packet Items tab. The constructor builds the controls,
 * keeps the presentation model and the user action, and subscribes to the model's
 * DataBindingChanged; each time that event fires, SetDataBinding clears and rebuilds every
 * binding. ViewPart_Showing then creates or loads the model according to the action. Button
 * handlers forward to the model and send exceptions through the "WinFormUIPolicy" exception
 * policy. Closing unsubscribes, clears the bindings, disposes the model and drops it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.Packet.UI.WinForm
{
	public class PacketUI : ViewPart
	{

        #region Designer Code
        #region Windows Form Designer Variables
    
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtOutwardStockPoint;


        private System.Windows.Forms.TextBox txtDocNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtId;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtRemarks;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label3;

        private C1.Win.C1Command.C1DockingTab tabctlPacket;
        private C1.Win.C1Command.C1DockingTabPage tbpgGRTDocument;
        private C1.Win.C1Command.C1DockingTabPage tbpgGRTItem;

        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpDocDate;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectStockPoint;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectNumberingScheme;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnScanItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexItems;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnRemoveItem;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider validationProvider1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBox1;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexSummary;
        private System.Windows.Forms.TextBox txtInStockPoint;
        private System.Windows.Forms.Label label4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectReplenishmentSource;
        private System.Windows.Forms.TextBox txtReplSource;
        private System.Windows.Forms.Label label20;
        
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion
		
		#region Dispose
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is only disposed on an explicit Dispose; errorProvider1 was
			// created inside it, so it is released with it.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion		
		
		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.label16 = new System.Windows.Forms.Label();
            this.txtOutwardStockPoint = new System.Windows.Forms.TextBox();
            this.txtDocNo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtRemarks = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabctlPacket = new C1.Win.C1Command.C1DockingTab();
            this.tbpgGRTDocument = new C1.Win.C1Command.C1DockingTabPage();
            this.btnSelectReplenishmentSource = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtReplSource = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtInStockPoint = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSelectNumberingScheme = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.dtpDocDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.tbpgGRTItem = new C1.Win.C1Command.C1DockingTabPage();
            this.btnSelectItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnRemoveItem = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexItems = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnScanItems = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.flexSummary = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.validationProvider1 = new Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms.ValidationProvider();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlPacket)).BeginInit();
            this.tabctlPacket.SuspendLayout();
            this.tbpgGRTDocument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).BeginInit();
            this.tbpgGRTItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 147);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(82, 13);
            this.label16.TabIndex = 147;
            this.label16.Text = "Out stock point:";
            // 
            // txtOutwardStockPoint
            // 
            this.txtOutwardStockPoint.BackColor = System.Drawing.Color.White;
            this.txtOutwardStockPoint.Enabled = false;
            this.txtOutwardStockPoint.Location = new System.Drawing.Point(141, 144);
            this.txtOutwardStockPoint.Name = "txtOutwardStockPoint";
            this.txtOutwardStockPoint.Size = new System.Drawing.Size(300, 20);
            this.txtOutwardStockPoint.TabIndex = 5;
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
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 145;
            this.label2.Text = "Packet number:";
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
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 130;
            this.label1.Text = "Packet ID:";
            // 
            // txtRemarks
            // 
            this.txtRemarks.Location = new System.Drawing.Point(21, 382);
            this.txtRemarks.Multiline = true;
            this.txtRemarks.Name = "txtRemarks";
            this.validationProvider1.SetPerformValidation(this.txtRemarks, true);
            this.txtRemarks.Size = new System.Drawing.Size(532, 98);
            this.validationProvider1.SetSourcePropertyName(this.txtRemarks, "Remarks");
            this.txtRemarks.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(21, 366);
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
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 133;
            this.label3.Text = "Packet date:";
            // 
            // tabctlPacket
            // 
            this.tabctlPacket.Controls.Add(this.tbpgGRTDocument);
            this.tabctlPacket.Controls.Add(this.tbpgGRTItem);
            this.tabctlPacket.Location = new System.Drawing.Point(8, 8);
            this.tabctlPacket.Name = "tabctlPacket";
            this.tabctlPacket.Size = new System.Drawing.Size(888, 527);
            this.tabctlPacket.TabIndex = 0;
            this.tabctlPacket.TabsSpacing = 0;
            this.tabctlPacket.TabStyle = (C1.Win.C1Command.TabStyleEnum)1;
            this.tabctlPacket.VisualStyle = (C1.Win.C1Command.VisualStyle)13;
            this.tabctlPacket.VisualStyleBase = (C1.Win.C1Command.VisualStyle)13;
            // 
            // tbpgGRTDocument
            // 
            this.tbpgGRTDocument.BackColor = System.Drawing.Color.Linen;
            this.tbpgGRTDocument.Controls.Add(this.btnSelectReplenishmentSource);
            this.tbpgGRTDocument.Controls.Add(this.txtReplSource);
            this.tbpgGRTDocument.Controls.Add(this.label20);
            this.tbpgGRTDocument.Controls.Add(this.txtInStockPoint);
            this.tbpgGRTDocument.Controls.Add(this.label4);
            this.tbpgGRTDocument.Controls.Add(this.label8);
            this.tbpgGRTDocument.Controls.Add(this.groupBox1);
            this.tbpgGRTDocument.Controls.Add(this.btnSelectNumberingScheme);
            this.tbpgGRTDocument.Controls.Add(this.btnSelectStockPoint);
            this.tbpgGRTDocument.Controls.Add(this.dtpDocDate);
            this.tbpgGRTDocument.Controls.Add(this.txtId);
            this.tbpgGRTDocument.Controls.Add(this.label1);
            this.tbpgGRTDocument.Controls.Add(this.txtDocNo);
            this.tbpgGRTDocument.Controls.Add(this.label2);
            this.tbpgGRTDocument.Controls.Add(this.txtRemarks);
            this.tbpgGRTDocument.Controls.Add(this.label11);
            this.tbpgGRTDocument.Controls.Add(this.label3);
            this.tbpgGRTDocument.Controls.Add(this.txtOutwardStockPoint);
            this.tbpgGRTDocument.Controls.Add(this.label16);
            this.tbpgGRTDocument.Location = new System.Drawing.Point(2, 25);
            this.tbpgGRTDocument.Name = "tbpgGRTDocument";
            this.tbpgGRTDocument.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgGRTDocument.Size = new System.Drawing.Size(882, 498);
            this.tbpgGRTDocument.TabIndex = 0;
            this.tbpgGRTDocument.Text = "Document";
            // 
            // btnSelectReplenishmentSource
            // 
            this.btnSelectReplenishmentSource.Location = new System.Drawing.Point(447, 202);
            this.btnSelectReplenishmentSource.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectReplenishmentSource.Name = "btnSelectReplenishmentSource";
            this.btnSelectReplenishmentSource.Size = new System.Drawing.Size(23, 23);
            this.btnSelectReplenishmentSource.TabIndex = 5;
            this.btnSelectReplenishmentSource.Text = "...";
            this.btnSelectReplenishmentSource.UseVisualStyleBackColor = true;
            this.btnSelectReplenishmentSource.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSelectReplenishmentSource.Click += new System.EventHandler(this.btnSelectReplenishmentSource_Click);
            // 
            // txtReplSource
            // 
            this.txtReplSource.BackColor = System.Drawing.Color.White;
            this.txtReplSource.Enabled = false;
            this.txtReplSource.Location = new System.Drawing.Point(141, 204);
            this.txtReplSource.Name = "txtReplSource";
            this.txtReplSource.Size = new System.Drawing.Size(300, 20);
            this.txtReplSource.TabIndex = 197;
            this.txtReplSource.TabStop = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(18, 207);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(115, 13);
            this.label20.TabIndex = 198;
            this.label20.Text = "Replenishment source:";
            // 
            // txtInStockPoint
            // 
            this.txtInStockPoint.BackColor = System.Drawing.Color.White;
            this.txtInStockPoint.Enabled = false;
            this.txtInStockPoint.Location = new System.Drawing.Point(141, 174);
            this.txtInStockPoint.Name = "txtInStockPoint";
            this.txtInStockPoint.Size = new System.Drawing.Size(300, 20);
            this.txtInStockPoint.TabIndex = 4;
            this.txtInStockPoint.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 177);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 195;
            this.label4.Text = "In stock point:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 120);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(56, 13);
            this.label8.TabIndex = 192;
            this.label8.Text = "Locations:";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(80, 125);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(389, 4);
            this.groupBox1.TabIndex = 193;
            this.groupBox1.TabStop = false;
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
            this.btnSelectNumberingScheme.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSelectNumberingScheme.Click += new System.EventHandler(this.btnSelectNumberingScheme_Click);
            // 
            // btnSelectStockPoint
            // 
            this.btnSelectStockPoint.Location = new System.Drawing.Point(447, 142);
            this.btnSelectStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnSelectStockPoint.Name = "btnSelectStockPoint";
            this.btnSelectStockPoint.Size = new System.Drawing.Size(23, 23);
            this.btnSelectStockPoint.TabIndex = 3;
            this.btnSelectStockPoint.Text = "...";
            this.btnSelectStockPoint.UseVisualStyleBackColor = true;
            this.btnSelectStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSelectStockPoint.Click += new System.EventHandler(this.btnStockPointLookUp_Click);
            // 
            // dtpDocDate
            // 
            // 
            // dtpDocDate.Calendar
            // 
            this.dtpDocDate.Calendar.DayNameLength = 1;
            this.dtpDocDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpDocDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpDocDate.Location = new System.Drawing.Point(141, 70);
            this.dtpDocDate.Name = "dtpDocDate";
            this.validationProvider1.SetPerformValidation(this.dtpDocDate, true);
            this.dtpDocDate.Size = new System.Drawing.Size(150, 20);
            this.validationProvider1.SetSourcePropertyName(this.dtpDocDate, "PacketDate");
            this.dtpDocDate.TabIndex = 2;
            this.dtpDocDate.Tag = null;
            this.dtpDocDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.validationProvider1.SetValidatedProperty(this.dtpDocDate, "Value");
            this.dtpDocDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Middle;
            this.dtpDocDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            // 
            // tbpgGRTItem
            // 
            this.tbpgGRTItem.BackColor = System.Drawing.Color.Linen;
            this.tbpgGRTItem.Controls.Add(this.btnSelectItem);
            this.tbpgGRTItem.Controls.Add(this.btnRemoveItem);
            this.tbpgGRTItem.Controls.Add(this.flexItems);
            this.tbpgGRTItem.Controls.Add(this.btnScanItems);
            this.tbpgGRTItem.Location = new System.Drawing.Point(2, 25);
            this.tbpgGRTItem.Name = "tbpgGRTItem";
            this.tbpgGRTItem.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgGRTItem.Size = new System.Drawing.Size(882, 498);
            this.tbpgGRTItem.TabBackColor = System.Drawing.Color.Linen;
            this.tbpgGRTItem.TabBackColorSelected = System.Drawing.Color.Linen;
            this.tbpgGRTItem.TabIndex = 0;
            this.tbpgGRTItem.Text = "Packet Items";
            // 
            // btnSelectItem
            // 
            this.btnSelectItem.Location = new System.Drawing.Point(125, 463);
            this.btnSelectItem.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnSelectItem.Name = "btnSelectItem";
            this.btnSelectItem.Size = new System.Drawing.Size(101, 23);
            this.btnSelectItem.TabIndex = 1;
            this.btnSelectItem.Text = "Select &Item";
            this.btnSelectItem.UseVisualStyleBackColor = true;
            this.btnSelectItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnSelectItem.Click += new System.EventHandler(this.btnSelectItem_Click);
            // 
            // btnRemoveItem
            // 
            this.btnRemoveItem.Location = new System.Drawing.Point(232, 463);
            this.btnRemoveItem.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnRemoveItem.Name = "btnRemoveItem";
            this.btnRemoveItem.Size = new System.Drawing.Size(101, 23);
            this.btnRemoveItem.TabIndex = 2;
            this.btnRemoveItem.Text = "&Remove Item";
            this.btnRemoveItem.UseVisualStyleBackColor = true;
            this.btnRemoveItem.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRemoveItem.Click += new System.EventHandler(this.btnRemoveItem_Click);
            // 
            // flexItems
            // 
            this.flexItems.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexItems.DoubleClickActionButton = null;
            this.flexItems.Location = new System.Drawing.Point(18, 18);
            this.flexItems.Name = "flexItems";
            this.flexItems.Rows.DefaultSize = 19;
            this.flexItems.Size = new System.Drawing.Size(846, 437);
            this.flexItems.TabIndex = 0;
            // 
            // btnScanItems
            // 
            this.btnScanItems.Location = new System.Drawing.Point(18, 463);
            this.btnScanItems.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnScanItems.Name = "btnScanItems";
            this.btnScanItems.Size = new System.Drawing.Size(101, 23);
            this.btnScanItems.TabIndex = 0;
            this.btnScanItems.Text = "&Scan Item";
            this.btnScanItems.UseVisualStyleBackColor = true;
            this.btnScanItems.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnScanItems.Click += new System.EventHandler(this.btnScanItems_Click);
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
            this.flexSummary.TabIndex = 28;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(690, 548);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(796, 548);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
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
            this.validationProvider1.SourceTypeName = "NPOS.Packet.UI.WinForm.Presentation.PacketPresentation,NPOS.Packet.UI.WinForm";
            // 
            // PacketUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabctlPacket);
            this.Name = "PacketUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(904, 593);
            ((System.ComponentModel.ISupportInitialize)(this.tabctlPacket)).EndInit();
            this.tabctlPacket.ResumeLayout(false);
            this.tbpgGRTDocument.ResumeLayout(false);
            this.tbpgGRTDocument.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpDocDate)).EndInit();
            this.tbpgGRTItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            

		}

		#endregion
        #endregion
        #region Presentation Model

        /// <summary>
        /// Set once in the constructor and nulled by UnbindFromPresentationModel; the bind and
        /// unbind methods return early while it is null.
        /// </summary>
        private IXLEDEX.Packet.UI.WinForm.Presentation.PacketPresentation _pmodel;

        #endregion

        #region WinUIPart Implementation

		/// <summary>
		/// The action is read here without a null check, so the constructor needs a non-null action
		/// even though ViewPart_Showing tests for null.
		/// </summary>
		public PacketUI(IXLEDEX.Packet.UI.WinForm.Presentation.PacketPresentation pmodel,UserAction action)
		{
			InitializeComponent();				

			_pmodel = pmodel;
			_action = action;

            // Runs after InitializeComponent so every control exists before the first
            // DataBindingChanged can rebind them.
            this.BindToPresentationModel();
			
			// A new packet starts on the numbering scheme button, so a scheme is picked first; any
			// other action starts on the date.
			if (action.Action == UserActions.New)
				this.InitialFocus = this.btnSelectNumberingScheme;
			else
				this.InitialFocus = this.dtpDocDate;
		}

        private void BindToPresentationModel()
        {
            if (this._pmodel == null) return;
            this._pmodel.DataBindingChanged += new System.EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

		private void UnbindFromPresentationModel()
		{
            if (this._pmodel == null) return;
			// A new delegate instance still removes the handler, because delegates compare equal
			// by target and method.
			this._pmodel.DataBindingChanged -= new System.EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			WindowsHelper.ClearDataBinding(this);
			this._pmodel.Dispose();
			// Nulled so a second close returns early at the guard above.
			this._pmodel = null;
		}

        private void SetDataBinding()
        {
            // This runs on every DataBindingChanged, so clearing first stops each rebind from
            // stacking duplicate bindings on the same controls.
            WindowsHelper.ClearDataBinding(this);

            // The grid is bound to the whole PacketItems list, which is why the data member is an
            // empty string.
            this.flexItems.SetDataBinding(_pmodel.PacketItems, "");
            

            WindowsHelper.AddDataBinding(txtId, _pmodel, "Text", "PacketDocId");

            WindowsHelper.AddDataBinding(txtDocNo, _pmodel, "Text", "PacketNo");
            // These nested paths show the name of the looked-up object; the lookup buttons change
            // the object and the text follows it.
            WindowsHelper.AddDataBinding(this.txtOutwardStockPoint, this._pmodel, "Text", "OutStockPoint.StockPointName");
            WindowsHelper.AddDataBinding(this.txtInStockPoint, this._pmodel, "Text", "InStockPoint.StockPointName");
            WindowsHelper.AddDataBinding(this.txtReplSource, this._pmodel, "Text", "ReplenishmentSource.ReplenishmentSourceName");
        
            // The format is set before binding so the first shown value already uses the
            // application date format.
            this.dtpDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(this.dtpDocDate, this._pmodel, "Value", "PacketDate", true);

            WindowsHelper.AddDataBinding(this.txtRemarks, this._pmodel, "Text", "Remarks");

            // The OK button and the item and lookup buttons share SaveEnabled, so they are enabled
            // or disabled together; only the scheme button follows its own flag.
            WindowsHelper.AddDataBinding(this.btnOK, this._pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnScanItems, this._pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectReplenishmentSource, this._pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectItem, this._pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnRemoveItem, this._pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectStockPoint, this._pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectNumberingScheme, this._pmodel, "Enabled", "DocNumberingLookupEnabled");

            // Binding DisplayName on the view itself makes the view's name follow the model's
            // DisplayName.
            this.DataBindings.Add("DisplayName", this._pmodel, "DisplayName");
        }
        #endregion

        #region Plumbing
        private VeldeBex.Core.UserAction _action;
		private bool _loaded;

        /// <summary>
        /// Dirty state belongs to the model; the view keeps no edit state of its own.
        /// </summary>
        public override bool IsDirty               
        {
            get
            {
                return this._pmodel.IsDirty;
            }
        }
		protected override void ViewPart_Closing()
		{
			this.UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
			// Errors while creating or loading go through the exception policy, which decides
			// whether they are shown and swallowed or rethrown.
			try
			{
                if (this._action != null)
                {
                    switch (this._action.Action)
                    {
                        case UserActions.New:
                            this._pmodel.New();
                            break;
                        // Read and Modify both load by filter; ActionData must be a
                        // FilterCriteria, or the cast throws and the policy above handles it.
                        case UserActions.Read:
                            this._pmodel.Get((FilterCriteria)this._action.ActionData);
                            break;
                        case UserActions.Modify:
                            this._pmodel.Get((FilterCriteria)this._action.ActionData);
                            break;
                    }
                }
			}
			catch (Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if (rethrow) throw;
			}
        }

		#endregion

		#region Plugin

		protected override void Register_Regions()
		{
			//Add region for the grid if exists only in views that supports it
		}

		protected override void Unregister_Regions()
		{
			//Remove region for the grid if exists only in views that supports it
		}

		protected override void Register_Actions()
		{
			//Add action processors if exists
		}

		#endregion

		#region Public Methods
		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			// Escape goes through the Cancel button so it closes the view the same way a click
			// does.
			if(e.KeyCode == Keys.Escape)
				this.btnCancel.PerformClick();
		}
		#endregion

        #region Event Handler
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            this.SetDataBinding();
        }

        private void btnStockPointLookUp_Click(object sender, System.EventArgs e)
        {
            try
            {
                this._pmodel.LookupOutStockPoint();
            }
            catch (System.Exception ex)
            {
                // The policy decides whether the error is shown and swallowed or rethrown; every
                // handler below uses the same policy name.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnSelectNumberingScheme_Click(object sender, System.EventArgs e)
        {
            try
            {
                this._pmodel.LookupDocScheme();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                //Validate and Save GRT Document
                bool OK = this._pmodel.Save();

                // A false result from Save leaves the view and its tab and focus as they are.
                if (!OK) return;

                // After a successful save the Document tab is shown again and focus returns to the
                // date field.
                this.tabctlPacket.SelectedTab = this.tabctlPacket.TabPages[0];
                this.dtpDocDate.Focus();
                // Only Read closes the view after saving; New and Modify keep it open.
                if (this._action.Action == UserActions.Read)
                    this.HostRegion.RemoveView(this.RegisteredName);
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnScanItems_Click(object sender, System.EventArgs e)
        {
            try
            {
                this._pmodel.ShowItemScanUI();
                // With one fixed header row and three item rows, Rows.Count is 4, which is more
                // than Rows.Fixed of 1, so when no row is current, Row is set to 1, the first item
                // row.
                if (this.flexItems.Rows.Count > this.flexItems.Rows.Fixed && this.flexItems.Row == -1) // put cursor in the grid on display
                    this.flexItems.Row = this.flexItems.Rows.Fixed;
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;

            }
        }

        private void btnSelectItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                this._pmodel.ShowItemSelectionUI();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;

            }
        }

        private void btnRemoveItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Which item is removed is decided by the model; the grid's selection is not
                // passed in here.
                this._pmodel.RemoveItem();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnSelectReplenishmentSource_Click(object sender, System.EventArgs e)
        {
            try
            {
                this._pmodel.LookupReplenishmentSource();
            }
            catch (System.Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }



        #endregion
	}
}
