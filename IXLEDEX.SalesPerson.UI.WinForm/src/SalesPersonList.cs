/*
 * Shows sales persons in a grid with Add, Edit, Delete and Close buttons and hands each action to
 * a SalesPersonListPresentation. The constructor subscribes to the presentation's
 * DataBindingChanged event, and every time it fires, all bindings are rebuilt. On closing, the
 * view unsubscribes, clears its bindings and disposes the presentation. Button handlers pass any
 * exception to the WinFormUIPolicy exception policy and rethrow it only when the policy asks for
 * that.
 */
using System;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using VeldeBex.Windows.Forms.Controls;

using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using IXLEDEX.SalesPerson.UI.WinForm.Presentation;
using VeldeBex.Windows.Forms;

namespace IXLEDEX.SalesPerson.UI.WinForm
{
	public class SalesPersonList :	ViewPart
	{
		#region Private fields

		SalesPersonListPresentation	_pmodel;

		BindingSource					_list;

		#endregion	// Private fields
		private VeldeBexC1Button btnDelete;
        private VeldeBexC1Button btnEdit;
        private VeldeBexC1Button btnAdd;
        private VeldeBexC1Button btnClose;
        private Panel panel1;
        private Panel panel2;
        private global::VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private System.ComponentModel.IContainer components = null;

		#region Constructor and disposer

		public SalesPersonList(	SalesPersonListPresentation	pmodel)
		{
			InitializeComponent();
			
			_pmodel = pmodel;
			// Double-clicking a grid row acts like clicking Edit.
			flexList.DoubleClickActionButton = btnEdit;
			flexList.ShowContextMenu( "SalesPersonList", true );
			BindToPresentationModel();
		}

		private void BindToPresentationModel()
		{
			if ( _pmodel == null )
				return;

			_pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
		}

		private void UnbindFromPresentationModel()
		{
			if ( _pmodel == null )
				return;

			_pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;

			WindowsHelper.ClearDataBinding( this );

			// The view owns the presentation and disposes it on close, and the field is set to
			// null so that a second call returns at the null check.
			_pmodel.Dispose();
			_pmodel = null;
		}

		void SetDataBinding()
		{
			// This runs on every DataBindingChanged, so existing bindings are cleared first,
			// because adding a second binding to an already bound property fails.
			WindowsHelper.ClearDataBinding( this );

			flexList.SetDataBinding( _pmodel.List, "" );

			btnAdd.DataBindings.Add( "Enabled", _pmodel, "AddEnabled" );
			// The Edit caption comes from the presentation, which replaces the designer text once
			// bindings are set.
			btnEdit.DataBindings.Add( "Text", _pmodel, "EditButtonText" );
			btnDelete.DataBindings.Add( "Enabled", _pmodel, "DeleteEnabled" );
			DataBindings.Add( "DisplayName", _pmodel, "DisplayName" );
		}

		#endregion

		#region Overriden Members

		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
			_list = _pmodel.List;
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

		#endregion

		#region User interface event handlers

		private void btnAdd_Click( object sender, EventArgs e )
		{
			try
			{
				_pmodel.Add();
			}
			catch ( Exception ex )
			{
				// HandleException reports whether the configured policy wants the exception
				// rethrown, and a bare throw keeps the original stack trace.
				bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
				if ( rethrow )
					throw;
			}
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			// btnClose is wired to this handler, which removes the view from its host region by
			// its registered name.
			HostRegion.RemoveView( RegisteredName );
		}

		private void btnEdit_Click( object sender, EventArgs e )
		{
			try
			{
				_pmodel.Edit();
			}
			catch ( Exception ex )
			{
				bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
				if ( rethrow )
					throw;
			}
		}

		private void _pmodel_DataBindingChanged( object sender, VeldeBex.DataBindingChangedEventArgs e )
		{
			SetDataBinding();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			try
			{
                _pmodel.Delete();
			}
			catch ( Exception ex )
			{
				bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
				if ( rethrow )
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
            if( disposing && (components != null) )
            {
	            components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.btnDelete = new VeldeBexC1Button();
            this.btnEdit = new VeldeBexC1Button();
            this.btnAdd = new VeldeBexC1Button();
            this.btnClose = new VeldeBexC1Button();
            this.panel1 = new Panel();
            this.panel2 = new Panel();
            this.flexList = new global::VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(220, 8);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 30);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDelete.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDelete.Click += btnDelete_Click;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(114, 8);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 30);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEdit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(8, 8);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 30);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAdd.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(470, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 360);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(578, 46);
            this.panel1.TabIndex = 38;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(578, 360);
            this.panel2.TabIndex = 39;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 8);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(562, 344);
            this.flexList.TabIndex = 1;
            // 
            // SalesPersonList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "SalesPersonList";
            this.Size = new System.Drawing.Size(578, 406);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code
    }
}
