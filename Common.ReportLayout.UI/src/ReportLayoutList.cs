/*
 * Hosts the report layout list as a view part, with a grid over the presentation model's List, a
 * filter panel, and Add, Edit or View, Export and Close buttons. Add, Edit and Export forward to
 * the presentation model under a shared exception policy. The constructor subscribes to the
 * model's DataBindingChanged event and hands it pnlFilter for the filter builder. Reading List in
 * ViewPart_Showing triggers the model's lazy load, whose data-binding notification leads to
 * SetDataBinding, which binds the grid and buttons. Closing unbinds and disposes the presentation
 * model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using VeldeBex.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex.Windows.Forms.Composite;
using Common.ReportLayout.UI.Presentation;
using VeldeBex;

namespace Common.ReportLayout.UI
{
	public class ReportLayoutList : ViewPart
	{
		/// <summary>
		/// Owned by this view: UnbindFromPresentationModel disposes it and sets it to null.
		/// </summary>
		ReportLayoutListPresentation _pmodel;
		private BindingSource _list;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnAdd;
		private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnEdit;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnExportReport;
        internal System.Windows.Forms.Panel pnlFilter;		
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button veldeBexC1Button1;
        private System.ComponentModel.IContainer components = null;

		public ReportLayoutList(ReportLayoutListPresentation pmodel)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			_pmodel = pmodel;

			// double click to Edit
			flexList.DoubleClickActionButton = btnEdit;

            // The context menu uses the same list code as the model's configuration and filter
            // builder.
            flexList.ShowContextMenu("ReportLayoutList", true);

			// Subscribing here, before anything reads List, lets the notification from the first
			// load reach SetDataBinding.
			BindToPresentationModel();

            // The filter builder's UI is docked into pnlFilter, above the grid.
            _pmodel.NewFilterCriteria(this.pnlFilter);

		}
		
		#region Databinding

		private void BindToPresentationModel()
		{

            if (_pmodel == null)
                return;

			this.Name = _pmodel.DisplayName;			

			// Event Subscriptions
			_pmodel.DataBindingChanged+=new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}


		private void UnbindFromPresentationModel()
		{
			if ( _pmodel == null )
				return;

			// Event Unsubscriptions
			_pmodel.DataBindingChanged-=new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings are cleared before the model is disposed, so no control keeps reading a
            // disposed model.
            WindowsHelper.ClearDataBinding(this);
			_pmodel.Dispose();
			_pmodel = null;
		}
		
		private void SetDataBinding()
		{
			// SetDataBinding runs on every DataBindingChanged; each call replaces the Enabled, Text
			// and DisplayName bindings.
			flexList.SetDataBinding(_pmodel.List,"");

			btnAdd.DataBindings.Clear();
			// Add is enabled only at the parent, through StateEnabled.
			btnAdd.DataBindings.Add("Enabled",_pmodel,"StateEnabled");

            btnEdit.DataBindings.Clear();
            btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");  

			this.DataBindings.Clear();
			this.DataBindings.Add("DisplayName",_pmodel,"DisplayName");
		}
        #endregion
		#region ViewPart Members
		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

		protected override void ViewPart_Showing()
		{
			// The first read of List makes the presentation model fetch the data and request a
			// rebind.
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
		#region User Interactions
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// add new record
				_pmodel.Add();
			} 
			catch(Exception exc) 
			{
				// The named policy handles the error and decides whether to rethrow; when it
				// returns false, the exception ends here.
				bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
				if(rethrow) 
				{
					throw;
				}
			}
		}

		// Presentation Model property changed
		//
		private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
		{
			SetDataBinding();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Close removes this view from its host region, using the name it was registered
			// under.
			HostRegion.RemoveView(RegisteredName);
		}

        private void btnEdit_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// edit existing record
				_pmodel.Edit();
			} 
			catch(Exception exc) 
			{
				// Same policy handling as btnAdd_Click.
				bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
				if(rethrow) 
				{
					throw;
				}
			}
		}

        private void btnExportReport_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ExportLayout();
            }
            catch (Exception exc)
            {
                // Same policy handling as btnAdd_Click.
                bool rethrow = ExceptionPolicy.HandleException(exc, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnAdd = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnEdit = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.veldeBexC1Button1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.btnExportReport = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnAdd.Location = new System.Drawing.Point(8, 8);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(100, 30);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "&Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnAdd.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnEdit.Location = new System.Drawing.Point(114, 8);
            this.btnEdit.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(100, 30);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "&Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnEdit.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // veldeBexC1Button1
            // 
            this.veldeBexC1Button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.veldeBexC1Button1.Location = new System.Drawing.Point(475, 8);
            this.veldeBexC1Button1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.veldeBexC1Button1.Name = "veldeBexC1Button1";
            this.veldeBexC1Button1.Size = new System.Drawing.Size(100, 30);
            this.veldeBexC1Button1.TabIndex = 2;
            this.veldeBexC1Button1.Text = "&Close";
            this.veldeBexC1Button1.UseVisualStyleBackColor = true;
            this.veldeBexC1Button1.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.veldeBexC1Button1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.veldeBexC1Button1.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnExportReport);
            this.panel1.Controls.Add(this.veldeBexC1Button1);
            this.panel1.Controls.Add(this.btnEdit);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 323);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(583, 46);
            this.panel1.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Controls.Add(this.pnlFilter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(583, 323);
            this.panel2.TabIndex = 0;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 48);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(567, 267);
            this.flexList.TabIndex = 0;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(8, 8);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(567, 40);
            this.pnlFilter.TabIndex = 47;
            // 
            // btnExportReport
            // 
            this.btnExportReport.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.btnExportReport.Location = new System.Drawing.Point(220, 8);
            this.btnExportReport.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnExportReport.Name = "btnExportReport";
            this.btnExportReport.Size = new System.Drawing.Size(100, 30);
            this.btnExportReport.TabIndex = 3;
            this.btnExportReport.Text = "&Export";
            this.btnExportReport.UseVisualStyleBackColor = true;
            this.btnExportReport.VisualStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnExportReport.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2013;
            this.btnExportReport.Click += new System.EventHandler(this.btnExportReport_Click);
            // 
            // ReportLayoutList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ReportLayoutList";
            this.Size = new System.Drawing.Size(583, 369);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
