/*
 * Shows the sales-person list as a grid with a filter panel and Add, Edit, Delete and Close
 * buttons, driven entirely by the SalesPersonListPresentation given to the constructor. The
 * constructor subscribes to DataBindingChanged and hands the filter panel to the presentation.
 * When ViewPart_Showing first reads List, the data loads and the binding change fires, so
 * SetDataBinding binds the grid, button states and display name. Button clicks forward to the
 * presentation, and their exceptions go through the "WinFormUIPolicy" exception policy. Closing
 * the view unbinds everything and disposes the presentation.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.SalesPerson.UI.Presentation;
using IXLEDEX.SalesPerson;
using VeldeBex.Lists;

namespace IXLEDEX.SalesPerson.UI
{
	/// <summary>
	/// UI for the SalesPersonList involves all user interface, input handling and so forth,
	/// It uses the presentation model as needed to carry out the action.
	/// </summary>
	public class SalesPersonList : ViewPart
	{
		//Presentation Model & private members used by this UI
		private SalesPersonListPresentation _pmodel;
		/// <summary>
		/// This holds the BindingSource read in ViewPart_Showing; that read is what triggers the
		/// first load.
		/// </summary>
		private BindingSource _list;

        #region Constructors
		public SalesPersonList(SalesPersonListPresentation pmodel)
		{
			InitializeComponent();
			_pmodel = pmodel;
			flexList.DoubleClickActionButton = btnEdit;
            flexList.ShowContextMenu("SalesPersonList", true);
			// The subscription has to exist before List is first read, or the first
			// DataBindingChanged would be missed and nothing would be bound.
			BindToPresentationModel();
			_pmodel.NewFilterCriteria(pnlFilter);
		}
		#endregion 

		/// <summary>
		/// Bind this user controls events with corresponding event methods in the presentation
		/// model so that it gets notified properly
		/// </summary>
		private void BindToPresentationModel()
		{
			if(_pmodel == null) return;
			_pmodel.DataBindingChanged += new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}
		/// <summary>
		/// Unbind from all subject events to not get spurios methods called after the
		/// UI is closed
		/// </summary>
		private void UnbindFromPresentationModel()
		{
			// The null guard makes a repeated close a no-op.
			if(_pmodel == null) return;
			_pmodel.DataBindingChanged -= new EventHandler<VeldeBex.DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			// Bindings are cleared before the presentation is disposed, so no control reads from a
			// disposed model.
			WindowsHelper.ClearDataBinding(this);
			_pmodel.Dispose();
			_pmodel = null;
		}
		

		/// <summary>
		/// Set the datasource of the controls appropriately to the object
		/// of the presentation model
		/// </summary>
		private void SetDataBinding()
		{
			// SetDataBinding runs on every DataBindingChanged, and WinForms rejects a second
			// binding to the same control property, so old bindings are cleared first.
			WindowsHelper.ClearDataBinding(this);
			// The empty data member binds the grid to the whole table behind the BindingSource.
			this.flexList.SetDataBinding(_pmodel.List, "");

			//New Do.. Items
			btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");

            // Binding the text to EditButtonText makes the button read Edit or View depending on
            // rights.
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");

			btnDelete.DataBindings.Add("Enabled", _pmodel, "DeleteEnabled");

			//UI Related
			this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");

		}


		#region Implementation of Composite.ViewPart 

		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
			 // Reading List here performs the lazy first load and the first binding.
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

		#region Event Handling
		private void btnAdd_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.Add();
			}
			catch (Exception ex)
			{
				// HandleException returns true when the policy asks for a rethrow; the bare throw
				// keeps the original stack trace.
				if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}

		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The Close button removes this view from its host region by its registered name,
			// which leads to ViewPart_Closing.
			HostRegion.RemoveView(RegisteredName);
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.Edit();
			}
			catch (Exception ex)
			{
				if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
			SetDataBinding();
		}

		#endregion

		private void btnDelete_Click(object sender, EventArgs e)
		{
			try
			{
				_pmodel.Delete();
			}
			catch (Exception ex)
			{
				if(ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
					throw;
			}
		}

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnDelete = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnEdit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnAdd = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(220, 8);
            this.btnDelete.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(100, 30);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDelete.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEdit.Location = new System.Drawing.Point(114, 8);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 30);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnEdit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(8, 8);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 30);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnAdd.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(470, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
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
            this.panel2.Controls.Add(this.pnlFilter);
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
            this.flexList.Location = new System.Drawing.Point(8, 55);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(562, 297);
            this.flexList.TabIndex = 1;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(8, 8);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(562, 47);
            this.pnlFilter.TabIndex = 2;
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

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDelete;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnEdit;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAdd;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private System.Windows.Forms.Panel pnlFilter;
        private System.ComponentModel.IContainer components = null;
    }
}
