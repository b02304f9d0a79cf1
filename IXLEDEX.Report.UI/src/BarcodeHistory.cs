/*
 * Windows Forms view, hosted as a ViewPart, where the user enters a barcode, picks a stock point
 * through a lookup, and chooses to view or print with a number of copies. Every field is
 * data-bound to a BarcodeHistoryPresentation model passed into the constructor. OK asks the model
 * to fire the report. Cancel or Escape removes the view from its host region. Closing clears the
 * bindings and disposes the model, so the model belongs to this view for its lifetime.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.C1InputPanel;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.Report.UI.Presentation;

using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Types;
using DevExpress;


using Common.Types;

using IXLEDEX.Report.UI;


namespace IXLEDEX.Report.UI
{
	/// <summary>
	/// Summary description for BarcodeHistory.
	/// </summary>
	public class BarcodeHistory : ViewPart
	{
		#region Presenation Model

		private IXLEDEX.Report.UI.Presentation.BarcodeHistoryPresentation _pmodel;

		#endregion

		#region WinForm Generated Code

		private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
		private System.Windows.Forms.TextBox txtBarcode;
		private System.Windows.Forms.Label lblBarcode;
		private System.Windows.Forms.GroupBox groupBox1;
		private VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit txtNoOfCopies;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton rbtnPrint;
		private System.Windows.Forms.RadioButton rbtnView;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;


		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region CodeBlock Region

		/// <summary>
		/// Binding happens inside the constructor, so the model must be ready when the view is
		/// created.
		/// </summary>
		public BarcodeHistory(IXLEDEX.Report.UI.Presentation.BarcodeHistoryPresentation pmodel) 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_pmodel = pmodel;

			// InitializeComponent must run first, because SetDataBinding adds bindings to controls
			// created there. _pmodel must be assigned before this call, because
			// BindToPresentationModel reads it.
			this.BindToPresentationModel();



		}

		private void BindToPresentationModel()
		{
			// A null model leaves the screen unbound, with no bindings and no event handler.
			if(_pmodel == null)
				return;

			//Subscribe to PModel events
			_pmodel.PropertyChanged += new PropertyChangedEventHandler(ParamControl_PropertyChanged);			
					
			//binding
			this.SetDataBinding();
		}

		/// <summary>
		/// The handler is subscribed in BindToPresentationModel but its body is empty, so model
		/// change notifications run no view code here.
		/// </summary>
		private void ParamControl_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{

		}

		/// <summary>
		/// Clears the bindings before disposing the model, so no control reads from it after
		/// disposal. Runs when the view closes.
		/// </summary>
		private void UnbindFromPresentationModel()
		{
			if(_pmodel == null)
				return;

			//Clear All Bindings
			WindowsHelper.ClearDataBinding(this);


			//Unwire the events from the pmodel
			_pmodel.Dispose();			

			// Setting the field to null turns a second call into a no-op through the guard above.
			_pmodel = null;
		}
		/// <summary>
		/// Binds seven properties, including the view's own DisplayName, so all displayed state
		/// comes from the model rather than from control values set here.
		/// </summary>
		private void SetDataBinding()
		{
			//Clear All Bindings 
			WindowsHelper.ClearDataBinding(this);
			// The clear above makes this method repeatable, because DataBindings.Add throws if the
			// same control property is already bound.
			this.txtNoOfCopies.CustomFormat = "##";
			// Formatting is enabled so values convert between the numeric edit and the type of the
			// NoOfCopies property.
			this.txtNoOfCopies.DataBindings.Add("Value",_pmodel,"NoOfCopies",true);
			// Each radio button has its own model flag. radio_Click writes the clicked button's
			// value straight away instead of waiting for validation.
			this.rbtnView.DataBindings.Add("Checked",_pmodel,"ViewChecked");
			this.rbtnPrint.DataBindings.Add("Checked",_pmodel,"PrintChecked");
			this.txtBarcode.DataBindings.Add("Text",_pmodel,"Barcode");
			// txtStockPoint is disabled and is not a tab stop, so its text changes only through
			// the bound StockPointName.
			this.txtStockPoint.DataBindings.Add("Text",_pmodel,"StockPointName",true);
			// Whether the copies box is enabled depends on the model, and radio_Click re-reads
			// this binding after each destination change.
			this.txtNoOfCopies.DataBindings.Add("Enabled",_pmodel,"NoOfCopiesEnabled");
			this.DataBindings.Add("DisplayName",_pmodel,"DisplayName");
		}


		
		#endregion

		#region ViewPart overridden implementations

		/// <summary>
		/// Dirty state comes only from the presentation model, and the view adds no tracking of its
		/// own.
		/// </summary>
		public override bool IsDirty
		{
			get{return _pmodel.IsDirty;}
		}

		/// <summary>
		/// After this runs, _pmodel is null and every binding has been cleared.
		/// </summary>
		protected override void ViewPart_Closing()
		{
			this.UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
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
		/// Only Escape is acted on, and every other key passes through untouched.
		/// </summary>
		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			try
			{
				if(e.KeyCode == Keys.Escape)
				{
					// Escape takes the same path as clicking Cancel, so either way the view is
					// removed from its host region.
					this.btnCancel.PerformClick();
				}
			}
			catch(Exception ex)
			{
				// HandleException returns true when the WinFormUIPolicy asks for a rethrow. The
				// bare throw keeps the original stack trace.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if(rethrow)
					throw;
			}
		}
		#endregion


		#region Even Methods


		/// <summary>
		/// Report generation is left entirely to the model. The view is not removed here, so it
		/// stays open after OK.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				_pmodel.FireReport();
			}
			catch(Exception ex)
			{
				// If the policy does not ask for a rethrow, the click simply ends and the view
				// stays as it was.
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if(rethrow)
					throw;
			}
		}

		/// <summary>
		/// Cancel does not consult the model or IsDirty; it removes the view by the name it was
		/// registered under.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.HostRegion.RemoveView(base.RegisteredName);
		}

		private void radio_Click(object sender, System.EventArgs e)
		{
			// Bindings update their source on validation by default, so a radio click would not
			// reach the model until focus left the button. Stepping focus back and forward forces
			// validation, which lets ViewChecked, PrintChecked and NoOfCopiesEnabled update at
			// once.
			SendKeys.Send("+{TAB}");
			SendKeys.Send("{TAB}");
			// The choice is written at once and the copies box reads the model again (Mono's
			// Binding does not follow the model by itself).
			((System.Windows.Forms.RadioButton)sender).DataBindings["Checked"].WriteValue();
			this.txtNoOfCopies.DataBindings["Enabled"].ReadValue();
		}

		/// <summary>
		/// Whatever stock point the model picks reaches the disabled txtStockPoint only through its
		/// StockPointName binding.
		/// </summary>
		private void btnStockPoint_Click(object sender, System.EventArgs e)
		{
			try
			{
				_pmodel.LookupStockPoint();
			}
			catch(Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if(rethrow)
					throw;
			}
		}

		/// <summary>
		/// The lookup runs in the model, and any change to Barcode shows up in txtBarcode through
		/// its Text binding.
		/// </summary>
		private void btnBarcode_Click(object sender, System.EventArgs e)
		{
			try
			{
				_pmodel.LookupBarCode();
			}
			catch(Exception ex)
			{
				bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
				if(rethrow)
					throw;
			}
		}
		#endregion

		

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// disposal does any work.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
			this.btnBarcode = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnStockPoint = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.txtStockPoint = new System.Windows.Forms.TextBox();
			this.lblStockPoint = new System.Windows.Forms.Label();
			this.txtBarcode = new System.Windows.Forms.TextBox();
			this.lblBarcode = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.txtNoOfCopies = new VeldeBex.Windows.Forms.Controls.VeldeBexNumericEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.rbtnPrint = new System.Windows.Forms.RadioButton();
			this.rbtnView = new System.Windows.Forms.RadioButton();
			this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
			this.veldeBexPanel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).BeginInit();
			this.SuspendLayout();
			// 
			// veldeBexPanel1
			// 
			this.veldeBexPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
			this.btnBarcode.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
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
			this.btnStockPoint.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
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
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(211, 265);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 30);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
			this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(103, 265);
			this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(100, 30);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
			this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// BarcodeHistory
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.veldeBexPanel1);
			this.Name = "BarcodeHistory";
			this.Size = new System.Drawing.Size(328, 312);
			this.veldeBexPanel1.ResumeLayout(false);
			this.veldeBexPanel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtNoOfCopies)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// These controls are declared outside the designer region but are still created, laid out
		/// and wired in InitializeComponent.
		/// </summary>
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnStockPoint;
		private System.Windows.Forms.TextBox txtStockPoint;
		private System.Windows.Forms.Label lblStockPoint;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnBarcode;

	}
}
