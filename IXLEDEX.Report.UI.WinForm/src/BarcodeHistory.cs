/*
 * A WinForms view part that gathers a barcode, a stock point, a view-or-print choice and a copy
 * count, and binds each control to a presentation model that holds the values and runs the report.
 * The constructor builds the controls and then binds them to the model. The OK button calls the
 * model's FireReport, and the "..." buttons call its lookups. Closing the view clears the bindings
 * and disposes the model. Every handler passes exceptions to the "WinFormUIPolicy" exception
 * policy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Input;
using DevExpress.XtraEditors;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Report.UI.WinForm.Presentation;
using BarcodeHistoryPresentation = IXLEDEX.Report.UI.Presentation.BarcodeHistoryPresentation;

namespace IXLEDEX.Report.UI.WinForm
{
    public class BarcodeHistory : ViewPart
    {
        private VeldeBexPanel veldeBexPanel1;
        private System.Windows.Forms.TextBox txtBarcode;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.GroupBox groupBox1;
        private VeldeBexNumericEdit txtNoOfCopies;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbtnPrint;
        private System.Windows.Forms.RadioButton rbtnView;
        private VeldeBexC1Button btnCancel;
        private VeldeBexC1Button btnOK;
        private VeldeBexC1Button btnStockPoint;
        private System.Windows.Forms.TextBox txtStockPoint;
        private System.Windows.Forms.Label lblStockPoint;
        private VeldeBexC1Button btnBarcode;
        /// <summary>
        /// The view owns this model: it is disposed and set to null when the view closes.
        /// </summary>
        private BarcodeHistoryPresentation _pmodel;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.veldeBexPanel1 = new VeldeBexPanel();
            this.btnBarcode = new VeldeBexC1Button();
            this.btnStockPoint = new VeldeBexC1Button();
            this.txtStockPoint = new System.Windows.Forms.TextBox();
            this.lblStockPoint = new System.Windows.Forms.Label();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.lblBarcode = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtNoOfCopies = new VeldeBexNumericEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.rbtnPrint = new System.Windows.Forms.RadioButton();
            this.rbtnView = new System.Windows.Forms.RadioButton();
            this.btnCancel = new VeldeBexC1Button();
            this.btnOK = new VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.btnBarcode);
            this.veldeBexPanel1.Controls.Add(this.btnStockPoint);
            this.veldeBexPanel1.Controls.Add(this.txtStockPoint);
            this.veldeBexPanel1.Controls.Add(this.lblStockPoint);
            this.veldeBexPanel1.Controls.Add(this.txtBarcode);
            this.veldeBexPanel1.Controls.Add(this.lblBarcode);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(9, 6);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(302, 246);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // btnBarcode
            // 
            this.btnBarcode.Location = new System.Drawing.Point(258, 16);
            this.btnBarcode.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnBarcode.Name = "btnBarcode";
            this.btnBarcode.Size = new System.Drawing.Size(23, 23);
            this.btnBarcode.TabIndex = 1;
            this.btnBarcode.Text = "...";
            this.btnBarcode.UseVisualStyleBackColor = true;
            this.btnBarcode.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnBarcode.Click += new System.EventHandler(this.btnBarcode_Click);
            // 
            // btnStockPoint
            // 
            this.btnStockPoint.Location = new System.Drawing.Point(258, 42);
            this.btnStockPoint.Margin = new System.Windows.Forms.Padding(3, 15, 3, 15);
            this.btnStockPoint.Name = "btnStockPoint";
            this.btnStockPoint.Size = new System.Drawing.Size(23, 23);
            this.btnStockPoint.TabIndex = 2;
            this.btnStockPoint.Text = "...";
            this.btnStockPoint.UseVisualStyleBackColor = true;
            this.btnStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnStockPoint.Click += new System.EventHandler(this.btnStockPoint_Click);
            // 
            // txtStockPoint
            // 
            this.txtStockPoint.BackColor = System.Drawing.Color.White;
            this.txtStockPoint.Enabled = false;
            this.txtStockPoint.Location = new System.Drawing.Point(81, 44);
            this.txtStockPoint.Name = "txtStockPoint";
            this.txtStockPoint.Size = new System.Drawing.Size(171, 20);
            this.txtStockPoint.TabIndex = 12;
            this.txtStockPoint.TabStop = false;
            // 
            // lblStockPoint
            // 
            this.lblStockPoint.AutoSize = true;
            this.lblStockPoint.Location = new System.Drawing.Point(15, 47);
            this.lblStockPoint.Name = "lblStockPoint";
            this.lblStockPoint.Size = new System.Drawing.Size(65, 13);
            this.lblStockPoint.TabIndex = 11;
            this.lblStockPoint.Text = "Stock Point:";
            // 
            // txtBarcode
            // 
            this.txtBarcode.BackColor = System.Drawing.Color.White;
            this.txtBarcode.Location = new System.Drawing.Point(81, 18);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(171, 20);
            this.txtBarcode.TabIndex = 0;
            this.txtBarcode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBarcode_KeyPress);
            // 
            // lblBarcode
            // 
            this.lblBarcode.AutoSize = true;
            this.lblBarcode.Location = new System.Drawing.Point(15, 21);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(50, 13);
            this.lblBarcode.TabIndex = 0;
            this.lblBarcode.Text = "Barcode:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtNoOfCopies);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbtnPrint);
            this.groupBox1.Controls.Add(this.rbtnView);
            this.groupBox1.Location = new System.Drawing.Point(33, 98);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(232, 122);
            this.groupBox1.TabIndex = 3;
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
            this.txtNoOfCopies.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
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
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(211, 265);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(103, 265);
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
            // BarcodeHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "BarcodeHistory";
            this.Size = new System.Drawing.Size(320, 312);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent must run first, because SetDataBinding adds bindings to the controls
        /// it creates; a null model leaves the controls unbound.
        /// </summary>
        public BarcodeHistory(BarcodeHistoryPresentation pmodel)
        {
            InitializeComponent();

            _pmodel = pmodel;
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (null == _pmodel)
                return;

            _pmodel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_pmodel_PropertyChanged);

            SetDataBinding();
        }

        void _pmodel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            
        }

        private void UnbindFromPresentationModel()
        {
            if (null == _pmodel)
                return;

            // The bindings are cleared before the model is disposed, so no control still reads
            // from it; nulling the field makes a second call return at the guard.
            this.ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first stops a repeat call from adding a second binding to the same control
            // property, which WinForms rejects with an exception.
            this.ClearDataBinding();
            txtNoOfCopies.CustomFormat = "##";

            // Formatting is enabled only for the copy count and the stock point name; the other
            // bindings pass raw values.
            txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);
            rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");
            txtBarcode.DataBindings.Add("Text", _pmodel, "Barcode");
            this.txtStockPoint.DataBindings.Add("Text", _pmodel, "StockPointName", true);


            // The model decides when the copy count can be edited, for example only while Print is
            // chosen if it sets NoOfCopiesEnabled that way.
            txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");

            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get
            {
                return _pmodel.IsDirty;
            }
        }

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
                // HandleException returns true when the policy asks for a rethrow; the bare throw
                // keeps the original stack trace, and otherwise the exception is swallowed.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        /// <summary>
        /// Escape goes through the Cancel button, so it takes the same path as a click and removes
        /// the view.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.FireReport(); 
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void radio_Click(object sender, EventArgs e)
        {
            // Moving focus back one control and forward again makes the radio button lose focus
            // and validate, and under the default update mode validation writes Checked to the
            // model.
            System.Windows.Forms.SendKeys.Send("+{TAB}");
            System.Windows.Forms.SendKeys.Send("{TAB}");
        }

        private void btnStockPoint_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupStockPoint();
                // Mono's Binding does not follow the model: the box reads the picked value again.
                txtStockPoint.DataBindings["Text"].ReadValue();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnBarcode_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupBarCode();
                // Mono's Binding does not follow the model: the box reads the picked value again.
                txtBarcode.DataBindings["Text"].ReadValue();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void txtBarcode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key code 13 is Enter; moving focus to the stock point button validates the barcode
            // box, which pushes its text into the model's Barcode.
            if (e.KeyChar == 13)
            {
                this.btnStockPoint.Focus();
            }

        }
    }
}
