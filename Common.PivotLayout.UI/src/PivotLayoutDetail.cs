/*
 * Hosts an editor for a pivot layout's name and its owner, head office or site, inside a parent
 * form. Bindings are set once when the parent form loads. The presentation model's
 * DataBindingChanged event is subscribed, but its handler does nothing. OK saves through the model
 * and then closes through the Close button. Closing the parent form unsubscribes, clears the
 * bindings and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

using Common.Lookups;
using Common.PivotLayout.UI.Presentation;


namespace Common.PivotLayout.UI
{
	public class PivotLayoutDetail : VeldeBex.Windows.Forms.Composite.ViewPart
	{
		#region Fields
		
		private PivotLayoutDetailPresentation	_pmodel;
		/// <summary>
		/// Never read or written in the code shown.
		/// </summary>
		private string _modifiedLayoutData;
		private System.ComponentModel.IContainer components = null;

		private VeldeBex.Windows.Forms.Controls.VeldeBexPanel veldeBexPanel1;
		private System.Windows.Forms.RadioButton rdbForSite;
		private System.Windows.Forms.RadioButton rdbForHeadOffice;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtLayoutName;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnOK;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;

		#endregion

		public PivotLayoutDetail(PivotLayoutDetailPresentation pmodel)
		{
			InitializeComponent();
			
			_pmodel = pmodel;
			InitialFocus = txtLayoutName;

			BindToPresentationModel();
		}

		#region Methods

		private void BindToPresentationModel()
		{
			if (_pmodel == null)
				return;

			_pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}

		private void UnbindFromPresentationModel()
		{
			if (_pmodel == null)
				return;
			
			_pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

			WindowsHelper.ClearDataBinding(this);

			// The view disposes the model it was given; afterwards the null check turns a repeated
			// close into a no-op.
			_pmodel.Dispose();
			_pmodel = null;

		}
		#endregion

		#region Properties

		public override bool IsDirty
		{
			get
			{
				return _pmodel.IsDirty;
			}
		}

		#endregion

		#region ViewPart Event Handling

		public override void ProcessParentFormLoad(object sender, EventArgs e)
		{
			SetDataBinding();
		}

		public override void ProcessParentFormClosingEvent(object sender, FormClosingEventArgs e)
		{
			UnbindFromPresentationModel();
		}

		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			// Escape clicks the Close button, so it closes the form the same way the button does.
			if (e.KeyCode == Keys.Escape)
				btnClose.PerformClick();
		}

		#endregion
		
		#region Form Event Handling

		private void SetDataBinding()
		{
			// Clearing first means a repeated call does not add a second binding to the same
			// control property, which Windows Forms rejects.
			WindowsHelper.ClearDataBinding(this);
			
			DataBindings.Add("DisplayName", _pmodel, "DisplayName");

			WindowsHelper.AddDataBinding(txtLayoutName, 
					_pmodel, "Text", "LayoutName");

			// Each radio button binds Checked to its own model property. This method does not tie
			// the two together; only their shared panel makes checking one uncheck the other on
			// screen.
			WindowsHelper.AddDataBinding(rdbForHeadOffice, 
					_pmodel, "Checked", "HeadOfficeChecked");

			WindowsHelper.AddDataBinding(rdbForSite, 
					_pmodel, "Checked", "SiteChecked");

		}

		#endregion

		
		#region Event Handlers
		
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.FindForm().Close();
		}

		/// <summary>
		/// Left empty. Bindings are set only on form load, so model notifications do not rebuild
		/// them.
		/// </summary>
		private void _pmodel_DataBindingChanged(object sender, VeldeBex.DataBindingChangedEventArgs e)
		{
		}
	

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			try
			{
				_pmodel.Save();
				btnClose.PerformClick();
			}
			catch (Exception ex)
			{
				// Only a true result from the WinFormUIPolicy rethrows. In every other case the
				// close is skipped and the dialog stays open.
				if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy") == true)
				{
					throw;
				}
			}
		}

		#endregion
		
		#region Component Designer generated code
		
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent() {
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.rdbForSite = new System.Windows.Forms.RadioButton();
            this.rdbForHeadOffice = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtLayoutName = new System.Windows.Forms.TextBox();
            this.btnOK = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.rdbForSite);
            this.veldeBexPanel1.Controls.Add(this.rdbForHeadOffice);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Controls.Add(this.txtLayoutName);
            this.veldeBexPanel1.Location = new System.Drawing.Point(8, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(447, 105);
            this.veldeBexPanel1.TabIndex = 1;
            // 
            // rdbForSite
            // 
            this.rdbForSite.AutoSize = true;
            this.rdbForSite.Location = new System.Drawing.Point(183, 53);
            this.rdbForSite.Name = "rdbForSite";
            this.rdbForSite.Size = new System.Drawing.Size(43, 17);
            this.rdbForSite.TabIndex = 18;
            this.rdbForSite.TabStop = true;
            this.rdbForSite.Text = "Site";
            this.rdbForSite.UseVisualStyleBackColor = true;
            // 
            // rdbForHeadOffice
            // 
            this.rdbForHeadOffice.AutoSize = true;
            this.rdbForHeadOffice.Location = new System.Drawing.Point(95, 53);
            this.rdbForHeadOffice.Name = "rdbForHeadOffice";
            this.rdbForHeadOffice.Size = new System.Drawing.Size(82, 17);
            this.rdbForHeadOffice.TabIndex = 17;
            this.rdbForHeadOffice.TabStop = true;
            this.rdbForHeadOffice.Text = "Head Office";
            this.rdbForHeadOffice.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "Layout owner:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Layout name:";
            // 
            // txtLayoutName
            // 
            this.txtLayoutName.Location = new System.Drawing.Point(95, 18);
            this.txtLayoutName.Name = "txtLayoutName";
            this.txtLayoutName.Size = new System.Drawing.Size(334, 20);
            this.txtLayoutName.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(249, 126);
            this.btnOK.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 30);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(355, 126);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // PivotLayoutDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.veldeBexPanel1);
            this.Name = "PivotLayoutDetail";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(463, 171);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		
		#endregion
	}
}
