/*
 * A WinForms view part that collects options for a store performance report and binds them to a
 * StorePerformancePresentation. The options are from and to dates, a based-on choice in a combo
 * box, and view or print with a copy count. The constructor builds the controls and then binds
 * them. Closing the view removes the event handler, clears the bindings and disposes the model. OK
 * asks the model to fire the report and routes any exception through the "WinFormUIPolicy"
 * exception policy, while Cancel or Escape removes the view from its host region.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;
using IXLEDEX.Report.UI.WinForm.Presentation;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.UI.WinForm
{
    public class StorePerformance : ViewPart  
    {
        private StorePerformancePresentation _pmodel;

        public StorePerformance(StorePerformancePresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // Binding has to follow InitializeComponent, because the controls it binds are created
            // there.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With a null model the view shows controls with no bindings.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;

            SetDataBinding();
        }
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            WindowsHelper.ClearDataBinding(this);
            // The view owns the model. It is disposed here and the field is cleared, so it must
            // not be used after closing.
            _pmodel.Dispose(); _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Bindings are cleared before any are added, because WinForms refuses a second binding
            // to the same control property.
            WindowsHelper.ClearDataBinding(this);
            
            dtpFromDate.CustomFormat = AppContext.ShortDateFormat;
            dtpFromDate.DataBindings.Add("Value", _pmodel, "FromDate", true);
           
            dtpToDate.CustomFormat = AppContext.ShortDateFormat;
            dtpToDate.DataBindings.Add("Value", _pmodel, "ToDate", true);

            // The combo box lists the model's DisplayBasedOn items, showing DisplayBasedOn and
            // keeping BasedOnType as each item's value. Its SelectedValue is then bound to the
            // model's BasedOnType.
            cmbBasedOn.DataSource = _pmodel.DisplayBasedOn;
            cmbBasedOn.DisplayMember = "DisplayBasedOn";
            cmbBasedOn.ValueMember = "BasedOnType";

            WindowsHelper.AddDataBinding(cmbBasedOn, _pmodel, "SelectedValue", "BasedOnType");


            txtNoOfCopies.CustomFormat = AppContext.NumberFormatQuantity; 
            txtNoOfCopies.DataBindings.Add("Value", _pmodel, "NoOfCopies", true);

            rbtnView.DataBindings.Add("Checked", _pmodel, "ViewChecked");
            rbtnPrint.DataBindings.Add("Checked", _pmodel, "PrintChecked");
            // The copies box is enabled only while the model's NoOfCopiesEnabled is true, that is,
            // while print is chosen.
            txtNoOfCopies.DataBindings.Add("Enabled", _pmodel, "NoOfCopiesEnabled");           

            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get
            {
                // Dirtiness is read from the model, so the model's setters decide when the view
                // counts as changed.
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
            catch (Exception _ex)
            {
                // The "WinFormUIPolicy" policy decides whether the exception is rethrown after
                // handling.
                bool rethrow = ExceptionPolicy.HandleException(_ex, "WinFormUIPolicy");
                if (rethrow) throw;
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

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape acts like clicking Cancel, which removes this view from its host region.
            if (e.KeyCode == Keys.Escape) btnCancel.PerformClick();
        }

        #region event handlers
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // When the options fail validation, FireReport throws, and the catch below handles
                // that exception.
                _pmodel.FireReport();

            }
            catch (Exception _ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(_ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(this.RegisteredName);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
        }
        #endregion

        private void radio_Click(object sender, EventArgs e)
        {
            // The two keystrokes move focus back one control and then forward again.
            System.Windows.Forms.SendKeys.Send("+{TAB}");
            System.Windows.Forms.SendKeys.Send("{TAB}");
            // The choice is written at once and the copies box reads the model again (Mono's
            // Binding does not follow the model by itself).
            ((System.Windows.Forms.RadioButton)sender).DataBindings["Checked"].WriteValue();
            this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
        }

        #region Component Designer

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
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbBasedOn = new System.Windows.Forms.ComboBox();
            this.dtpFromDate = new VeldeBex.Windows.Forms.Controls.VeldeBexDateTimeEdit();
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
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).BeginInit();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.label4);
            this.veldeBexPanel1.Controls.Add(this.cmbBasedOn);
            this.veldeBexPanel1.Controls.Add(this.dtpFromDate);
            this.veldeBexPanel1.Controls.Add(this.groupBox1);
            this.veldeBexPanel1.Controls.Add(this.dtpToDate);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(271, 259);
            this.veldeBexPanel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Based On:";
            // 
            // cmbBasedOn
            // 
            this.cmbBasedOn.FormattingEnabled = true;
            this.cmbBasedOn.Location = new System.Drawing.Point(99, 70);
            this.cmbBasedOn.Name = "cmbBasedOn";
            this.cmbBasedOn.Size = new System.Drawing.Size(150, 21);
            this.cmbBasedOn.TabIndex = 2;
            // 
            // dtpFromDate
            // 
            // 
            // dtpFromDate.Calendar
            // 
            this.dtpFromDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpFromDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpFromDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpFromDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpFromDate.Location = new System.Drawing.Point(99, 18);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(150, 20);
            this.dtpFromDate.TabIndex = 0;
            this.dtpFromDate.Tag = null;
            this.dtpFromDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpFromDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpFromDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpFromDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtNoOfCopies);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.rbtnPrint);
            this.groupBox1.Controls.Add(this.rbtnView);
            this.groupBox1.Location = new System.Drawing.Point(18, 119);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(235, 122);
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
            this.txtNoOfCopies.TabIndex = 1;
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
            this.label3.UseWaitCursor = true;
            // 
            // rbtnPrint
            // 
            this.rbtnPrint.AutoSize = true;
            this.rbtnPrint.Location = new System.Drawing.Point(9, 53);
            this.rbtnPrint.Name = "rbtnPrint";
            this.rbtnPrint.Size = new System.Drawing.Size(46, 17);
            this.rbtnPrint.TabIndex = 0;
            this.rbtnPrint.TabStop = true;
            this.rbtnPrint.Text = "Print";
            this.rbtnPrint.UseVisualStyleBackColor = true;
            this.rbtnPrint.UseWaitCursor = true;
            this.rbtnPrint.Click += new System.EventHandler(radio_Click);
            // 
            // rbtnView
            // 
            this.rbtnView.AutoSize = true;
            this.rbtnView.Location = new System.Drawing.Point(9, 27);
            this.rbtnView.Name = "rbtnView";
            this.rbtnView.Size = new System.Drawing.Size(48, 17);
            this.rbtnView.TabIndex = 1;
            this.rbtnView.TabStop = true;
            this.rbtnView.Text = "View";
            this.rbtnView.UseVisualStyleBackColor = true;
            this.rbtnView.UseWaitCursor = true;
            this.rbtnView.Click += new System.EventHandler(radio_Click);
            // 
            // dtpToDate
            // 
            // 
            // dtpToDate.Calendar
            // 
            this.dtpToDate.Calendar.Font = new System.Drawing.Font("Tahoma", 8F);
            this.dtpToDate.Calendar.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.Calendar.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.dtpToDate.ErrorInfo.ShowErrorMessage = false;
            this.dtpToDate.FormatType = C1.Win.C1Input.FormatTypeEnum.CustomFormat;
            this.dtpToDate.Location = new System.Drawing.Point(99, 44);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(150, 20);
            this.dtpToDate.TabIndex = 1;
            this.dtpToDate.Tag = null;
            this.dtpToDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dtpToDate.VerticalAlign = C1.Win.C1Input.VerticalAlignEnum.Center;
            this.dtpToDate.VisibleButtons = C1.Win.C1Input.DropDownControlButtonFlags.DropDown;
            this.dtpToDate.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "To date:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "From date:";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(179, 280);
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
            this.btnOK.Location = new System.Drawing.Point(73, 280);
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
            // StorePerformance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "StorePerformance";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(287, 325);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtpFromDate)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtpToDate)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
        /// <summary>
        /// Designer-created controls; SetDataBinding binds the dates, combo box, copies box and
        /// radio buttons among them to the model.
        /// </summary>
        private VeldeBexPanel veldeBexPanel1;
        private VeldeBexDateTimeEdit dtpFromDate;
        private System.Windows.Forms.GroupBox groupBox1;
        private VeldeBexNumericEdit txtNoOfCopies;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton rbtnPrint;
        private System.Windows.Forms.RadioButton rbtnView;
        private VeldeBexDateTimeEdit dtpToDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private VeldeBexC1Button btnCancel;
        private VeldeBexC1Button btnOK;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbBasedOn;
    }

    
}
