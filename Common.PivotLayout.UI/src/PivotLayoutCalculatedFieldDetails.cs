/*
 * Hosts an editor for a calculated pivot field's name and expression inside a parent form. The
 * constructor subscribes to the presentation model's DataBindingChanged event. When the parent
 * form loads, the user action chooses between creating a new field and loading one by filter
 * criteria, and each DataBindingChanged event then rebuilds the text box bindings. OK saves and
 * closes through the Close button. Closing the parent form unsubscribes, clears the bindings and
 * disposes the model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

using Common.PivotLayout.UI.Presentation;

namespace Common.PivotLayout.UI
{
	public class PivotLayoutCalculatedFieldDetails : VeldeBex.Windows.Forms.Composite.ViewPart
	{
		#region Fields
		
		private PivotLayoutCalculatedFieldPresentation	_pmodel;
		
		private VeldeBex.Core.UserAction				_action;
		
		private System.ComponentModel.IContainer components = null;

        // Design Time Variables 
        private VeldeBexC1Button btnOk;
        private VeldeBexC1Button btnClose;
        private VeldeBexPanel veldeBexPanel1;
        private Label label2;
        private Label label1;
        private TextBox txtExpression;
        private VeldeBexC1Button btnSelectExpression;
        private TextBox txtFieldName;

		#endregion

		public PivotLayoutCalculatedFieldDetails(PivotLayoutCalculatedFieldPresentation pmodel,
				VeldeBex.Core.UserAction action)
		{
			InitializeComponent();
			
			_pmodel = pmodel;
			_action = action;
			InitialFocus = txtFieldName;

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
			
			// A new delegate over the same target and method compares equal to the one added in
			// BindToPresentationModel, so this removes that subscription.
			_pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

			WindowsHelper.ClearDataBinding(this);

			// The view owns the presentation model: it is disposed and nulled here, so a later
			// call returns early at the null check.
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
			// A null action, or an action other than New or Edit, leaves the model unloaded.
			if (_action != null)
			{
				switch (_action.Action)
				{
					case UserActions.New:
						
						_pmodel.New();
						break;

					case UserActions.Edit:
						
						// Edit expects ActionData to be a FilterCriteria; any other type makes
						// this cast throw.
						_pmodel.Get((FilterCriteria)_action.ActionData);
						break;
				}
			}
		}

		public override void ProcessParentFormClosingEvent(object sender, FormClosingEventArgs e)
		{
			UnbindFromPresentationModel();
		}

		public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				btnClose.PerformClick();
		}

		#endregion
		
		#region Form Event Handling

		private void SetDataBinding()
		{
			// Clearing first lets this run on every DataBindingChanged event without adding a
			// second binding for the same control property, which Windows Forms rejects.
			WindowsHelper.ClearDataBinding(this);
			
			txtFieldName.DataBindings.Add("Text", _pmodel, "FieldName", true);
			txtExpression.DataBindings.Add("Text", _pmodel, "Expression", true);
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}

		#endregion

		
		#region Event Handlers
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.FindForm().Close();
		}

		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
			SetDataBinding();
		}
	
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
			{
				_pmodel.Save();
				btnClose.PerformClick();
			}
			catch (Exception ex)
			{
				// The policy decides how the error is handled, and only a true result rethrows it.
				// A failed Save skips the close, so the dialog stays open.
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy") == true)
				{
					throw;
				}
			}
		}

		private void btnSelectExpression_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The expression box is disabled, so this button is the only way to change
				// Expression from this view.
				_pmodel.OpenUnboundExpressionEditor();
			}
			catch (Exception ex)
			{
				if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy") == true)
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
        private void InitializeComponent()
        {
            this.btnOk = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexPanel1 = new VeldeBex.Windows.Forms.Controls.VeldeBexPanel();
            this.txtExpression = new System.Windows.Forms.TextBox();
            this.btnSelectExpression = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.veldeBexPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(140, 112);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 32;
            this.btnOk.Text = "&OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOk.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(246, 112);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 31;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // veldeBexPanel1
            // 
            this.veldeBexPanel1.AutoSize = true;
            this.veldeBexPanel1.BackColor = System.Drawing.Color.Linen;
            this.veldeBexPanel1.BorderColor = System.Drawing.Color.DarkGray;
            this.veldeBexPanel1.Controls.Add(this.txtExpression);
            this.veldeBexPanel1.Controls.Add(this.btnSelectExpression);
            this.veldeBexPanel1.Controls.Add(this.txtFieldName);
            this.veldeBexPanel1.Controls.Add(this.label2);
            this.veldeBexPanel1.Controls.Add(this.label1);
            this.veldeBexPanel1.Location = new System.Drawing.Point(9, 8);
            this.veldeBexPanel1.Name = "veldeBexPanel1";
            this.veldeBexPanel1.Padding = new System.Windows.Forms.Padding(15);
            this.veldeBexPanel1.Size = new System.Drawing.Size(337, 91);
            this.veldeBexPanel1.TabIndex = 33;
            // 
            // txtExpression
            // 
            this.txtExpression.Enabled = false;
            this.txtExpression.Location = new System.Drawing.Point(85, 45);
            this.txtExpression.Name = "txtExpression";
            this.txtExpression.Size = new System.Drawing.Size(205, 20);
            this.txtExpression.TabIndex = 7;
            // 
            // btnSelectExpression
            // 
            this.btnSelectExpression.Location = new System.Drawing.Point(296, 43);
            this.btnSelectExpression.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnSelectExpression.Name = "btnSelectExpression";
            this.btnSelectExpression.Size = new System.Drawing.Size(23, 23);
            this.btnSelectExpression.TabIndex = 6;
            this.btnSelectExpression.Text = "...";
            this.btnSelectExpression.UseVisualStyleBackColor = true;
            this.btnSelectExpression.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2010Blue;
            this.btnSelectExpression.Click += new System.EventHandler(this.btnSelectExpression_Click);
            // 
            // txtFieldName
            // 
            this.txtFieldName.Location = new System.Drawing.Point(85, 18);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(171, 20);
            this.txtFieldName.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Expression:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Field name:";
            // 
            // PivotLayoutCalculatedFieldDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.veldeBexPanel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnClose);
            this.Name = "PivotLayoutCalculatedFieldDetails";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(354, 157);
            this.veldeBexPanel1.ResumeLayout(false);
            this.veldeBexPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
		
		#endregion
	}
}
