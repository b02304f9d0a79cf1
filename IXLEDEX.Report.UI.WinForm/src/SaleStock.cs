/*
 * A report-options view collects a date range, a stock date, a stock point, a copies count, a
 * view-or-print choice and an item-details flag, binding each control to a SaleStockPresentation
 * model. The constructor builds the controls, stores the model and binds them, and closing the
 * view unbinds, disposes and drops the model. OK hands the work to the model's FireReport, with
 * any exception passed to the "WinFormUIPolicy" exception policy. Cancel, or Escape forwarded from
 * the parent, removes the view from its host region. The stock point lookup and the radio clicks
 * push or pull binding values by hand so that control and model stay in step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex;
using IXLEDEX.Report.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm
{
    public class SaleStock : ViewPart
    {
        #region declare variables
        /// <summary>
        /// Set by the constructor and set to null by UnbindFromPresentationModel; the handlers use
        /// it without checking.
        /// </summary>
        SaleStockPresentation _pmodel;
        #endregion

        #region constructor
        /// <summary>
        /// InitializeComponent must run first so the controls exist before bindings are added to
        /// them.
        /// </summary>
        public SaleStock(SaleStockPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            BindToPresentationModel();
        }
        #endregion

        #region BindToPresentationModel()
        private void BindToPresentationModel()
        {
            // With no model the view keeps its designer defaults and gets no bindings.
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            SetDataBinding();
        }
        #endregion

        #region UnbindFromPresentationModel()
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
            // The handler is removed and the bindings cleared before the model is disposed, so no
            // control still reads a disposed model.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }
        #endregion

        #region SetDataBinding()
        private void SetDataBinding()
        {
            // Clearing first lets this method run again, since adding a second binding to an
            // already bound control property throws.
            WindowsHelper.ClearDataBinding(this);
            dtpFromDate.CustomFormat = AppContext.ShortDateFormat;
            // Passing true turns on formatting, so the binding converts between the model property
            // and the control's Value.
            this.dtpFromDate.DataBindings.Add("Value", _pmodel, "FromDate", true);
            dtpToDate.CustomFormat = AppContext.ShortDateFormat;
            this.dtpToDate.DataBindings.Add("Value", _pmodel, "ToDate", true);
            dtpStockOn.CustomFormat = AppContext.ShortDateFormat;
            this.dtpStockOn.DataBindings.Add("Value", _pmodel, "StockOn", true);
            // The text box is disabled in the designer, so only the stock point lookup changes
            // this value.
            this.txtStockPoint.DataBindings.Add("Text", this._pmodel, "StockPointName");


            txtNoOfCopies.CustomFormat = AppContext.NumberFormatQuantity;
            this.txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);


            // Each radio button has its own model flag; radio_Click writes the clicked one back.
            rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");
            chkViewItem.DataBindings.Add("Checked", _pmodel, "ViewItem");

            // Enabled follows the model, so the copies box can be switched off for one of the two
            // choices.
            this.txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        #endregion

        /// <summary>
        /// Dirtiness comes only from the model.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

        /// <summary>
        /// Closing is where the model is released, not Dispose.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            try
            {
            }
            catch (Exception ex)
            {
                // The policy decides whether the error goes on; throw keeps the original stack
                // trace.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        protected override void Register_Regions()
        {
        }

        protected override  void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape works as Cancel by clicking the button rather than removing the view here.
            if (e.KeyCode == Keys.Escape)
                this.btnCancel.PerformClick();
        }

        private void btnStockPoint_Click(object sender, EventArgs e)
        {
            // The lookup runs on the model; the control only shows the result.
            this._pmodel.LookupStockPoint();
            // Mono's Binding does not follow the model: the box reads the picked value again.
            txtStockPoint.DataBindings["Text"].ReadValue();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {

                // Report generation belongs to the model; this view only reports the exceptions it
                // throws.
                this._pmodel.FireReport();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }

        }

        /// <summary>
        /// Removing the view from its region is what ends up calling ViewPart_Closing.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // close the current view
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
        }

        private void radio_Click(object sender, EventArgs e)
        {
            // Shift+Tab then Tab moves focus back one control and forward again.
            SendKeys.Send("+{TAB}");
            SendKeys.Send("{TAB}");
            // The choice is written at once and the copies box reads the model again (Mono's
            // Binding does not follow the model by itself).
            ((System.Windows.Forms.RadioButton)sender).DataBindings["Checked"].WriteValue();
            this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
        }
        /// <summary>
        /// Only designer components are disposed here; the model is released on closing.
        /// </summary>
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
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.dtpFromDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.chkViewItem = new System.Windows.Forms.CheckBox();
            this.btnStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtStockPoint = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dtpStockOn = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtNoOfCopies = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.rbtnPrint = new System.Windows.Forms.RadioButton();
            this.rbtnView = new System.Windows.Forms.RadioButton();
            this.dtpToDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStockOn)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.dtpFromDate);
            this.veldeBexPanel1.Controls.Add(this.chkViewItem);
            this.veldeBexPanel1.Controls.Add(this.btnStockPoint);
            this.veldeBexPanel1.Controls.Add(this.txtStockPoint);
            this.veldeBexPanel1.Controls.Add(this.label5);
            this.veldeBexPanel1.Controls.Add(this.dtpStockOn);
            this.veldeBexPanel1.Controls.Add(this.label4);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.dtpToDate);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 11);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(281, 288);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpFromDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpFromDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpFromDate.Location = new System.Drawing.Point(84, 18);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(165, 20);
            this.dtpFromDate.TabIndex = 0;
            this.dtpFromDate.Tag = null;
            this.dtpFromDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpFromDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Top;
            this.dtpFromDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpFromDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // chkViewItem
            // 
            this.chkViewItem.AutoSize = true;
            this.chkViewItem.Location = new System.Drawing.Point(84, 125);
            this.chkViewItem.Name = "chkViewItem";
            this.chkViewItem.Size = new System.Drawing.Size(107, 17);
            this.chkViewItem.TabIndex = 4;
            this.chkViewItem.Text = "View Item Details";
            this.chkViewItem.UseVisualStyleBackColor = true;
            // 
            // btnStockPoint
            // 
            this.btnStockPoint.Location = new System.Drawing.Point(226, 94);
            this.btnStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnStockPoint.Name = "btnStockPoint";
            this.btnStockPoint.Size = new System.Drawing.Size(23, 23);
            this.btnStockPoint.TabIndex = 3;
            this.btnStockPoint.Text = "...";
            this.btnStockPoint.UseVisualStyleBackColor = true;
            this.btnStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;

            this.btnStockPoint.Click += new System.EventHandler(this.btnStockPoint_Click);
            // 
            // txtStockPoint
            // 
            this.txtStockPoint.BackColor = System.Drawing.Color.White;
            this.txtStockPoint.Enabled = false;
            this.txtStockPoint.Location = new System.Drawing.Point(84, 96);
            this.txtStockPoint.Name = "txtStockPoint";
            this.txtStockPoint.Size = new System.Drawing.Size(136, 20);
            this.txtStockPoint.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Stock Point:";
            // 
            // dtpStockOn
            // 
            this.dtpStockOn.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpStockOn.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpStockOn.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpStockOn.ErrorInfo.ShowErrorMessage = false;
            this.dtpStockOn.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpStockOn.Location = new System.Drawing.Point(84, 70);
            this.dtpStockOn.Name = "dtpStockOn";
            this.dtpStockOn.Size = new System.Drawing.Size(165, 20);
            this.dtpStockOn.TabIndex = 2;
            this.dtpStockOn.Tag = null;
            this.dtpStockOn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpStockOn.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Top;
            this.dtpStockOn.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpStockOn.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Stock On:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtNoOfCopies);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbtnPrint);
            this.groupBox1.Controls.Add(this.rbtnView);
            this.groupBox1.Location = new System.Drawing.Point(21, 148);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 122);
            this.groupBox1.TabIndex = 5;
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
            this.txtNoOfCopies.TabIndex = 4;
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
            // dtpToDate
            // 
            this.dtpToDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpToDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpToDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpToDate.Location = new System.Drawing.Point(84, 44);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(165, 20);
            this.dtpToDate.TabIndex = 1;
            this.dtpToDate.Tag = null;
            this.dtpToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpToDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Top;
            this.dtpToDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpToDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "To date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "From date:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(196, 309);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;

            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(90, 309);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;

            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // SaleStock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.Name = "SaleStock";
            this.Size = new System.Drawing.Size(298, 350);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpStockOn)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region variables declaration
        private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
        private GroupBox groupBox1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtNoOfCopies;
        private Label label3;
        private RadioButton rbtnPrint;
        private RadioButton rbtnView;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpToDate;
        private Label label2;
        private Label label1;
        private Label label5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpStockOn;
        private Label label4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStockPoint;
        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox txtStockPoint;
        private CheckBox chkViewItem;
        private VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit dtpFromDate;
        #endregion

    }
}
