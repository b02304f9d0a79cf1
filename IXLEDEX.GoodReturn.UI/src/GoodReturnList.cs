/*
 * A list view for goods returns that hands every action to a GoodReturnListPresentation model. The
 * constructor builds the controls, subscribes to the model's DataBindingChanged event and then
 * asks the model to fill pnlFilter with filter criteria. Each time the model raises
 * DataBindingChanged, SetDataBinding rebinds the grid and the button properties to the model.
 * Button clicks call the model, and any exception goes through the "WinFormUIPolicy" policy. On
 * closing, the view unsubscribes, clears its bindings and disposes the model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using VeldeBex;
using VeldeBex.Types;
using VeldeBex.EventBroker;
using Common.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Controls;

using IXLEDEX.Inventory.UI;
using IXLEDEX.SharedUI;
using IXLEDEX.GoodReturn.UI.Presentation;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using C1.Win.C1Input;

namespace IXLEDEX.GoodReturn.UI
{
	public class GoodReturnList : ViewPart
	{
		/// <summary>
		/// Set by the constructor. UnbindFromPresentationModel disposes it and sets it to null.
		/// </summary>
		private GoodReturnListPresentation _pmodel;
		private BindingSource _list;
		private C1Button btnDelete;
		private C1Button btnEdit;
		private C1Button btnClose;
		private C1Button btnAdd;
		private Panel panel1;
		private Panel panel2;
		private VeldeBexFlexGrid flexList;
		private C1Button btnPrintReport;
		internal Panel pnlFilter;
		private C1Button btnExportReportData;
		private IContainer components = null;

		#region Constructors
        public GoodReturnList(GoodReturnListPresentation pmodel)
		{
			InitializeComponent();

            _pmodel = pmodel;

            flexList.DoubleClickActionButton = (Button)btnEdit;
            flexList.ShowContextMenu("GoodsReturnList", true);
           
			// Subscribing before NewFilterCriteria means any DataBindingChanged event it raises
			// already reaches SetDataBinding.
			BindToPresentationModel();
            _pmodel.NewFilterCriteria(pnlFilter);
        }
		#endregion

		#region Private Methods
		private void BindToPresentationModel()
		{
			// No point in continuing if the presentation model didn't get set by the constructor.
			if( _pmodel == null )
				return;

			// Name is copied once here. SetDataBinding later binds DisplayName so that it follows
			// the model.
			Name = _pmodel.DisplayName;

			// Register for changes to presentation model's data binding
			_pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
		}

		private void UnbindFromPresentationModel()
		{
			// No point in continuing if the presentation model didn't get set by the constructor.
			if( _pmodel == null )
				return;

			// Unregister for changes to presentation model's data binding
			_pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
			
			// Clear all of the data bindings
			WindowsHelper.ClearDataBinding(this);

			// Dispose of the presentation model.  It is no longer needed
			_pmodel.Dispose();
			// After this, the null checks in both bind methods return early, so a second unbind
			// does nothing.
			_pmodel = null;
        }

        /// <summary>
        /// Bindings are cleared first because Windows Forms throws if a property that is already
        /// bound is bound again, which would happen on the second DataBindingChanged event.
        /// </summary>
        private void SetDataBinding()
		{
			// Clear all of the data bindings
			WindowsHelper.ClearDataBinding(this);
			
			// Set data bindings
			flexList.SetDataBinding(_pmodel.List, "");
			// The model properties are matched by name string, so renaming AddEnabled,
			// DeleteEnabled, EditButtonText, PrintEnabled or DisplayName breaks binding at run
			// time.
			btnAdd.DataBindings.Add("Enabled", _pmodel, "AddEnabled");
			btnDelete.DataBindings.Add("Enabled", _pmodel, "DeleteEnabled");
			btnEdit.DataBindings.Add("Text", _pmodel, "EditButtonText");
			btnPrintReport.DataBindings.Add("Enabled", _pmodel, "PrintEnabled");
			DataBindings.Add("DisplayName", _pmodel, "DisplayName");
		}

		#endregion

		#region Event Handlers
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            try
            {
                _pmodel.Add();
            }
            catch (Exception ex)
            {
                // Call Exception Manager for handling unhandled exceptions.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                // HandleException returns true when the policy asks for a rethrow. The bare throw
                // keeps the original stack trace; otherwise the exception is swallowed here.
                if (rethrow)
                    throw;
            }
        }

		private void _pmodel_DataBindingChanged(object sender, EventArgs e)
		{
			SetDataBinding();
		}

		/// <summary>
		/// RegisteredName is the key this view was added under in its host region.
		/// </summary>
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// Remove self from host region's collection of views.
			HostRegion.RemoveView(RegisteredName);
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
		{
            try
            {
                _pmodel.Edit();
            }
            catch (Exception ex)
            {
                // Call Exception Manager for handling unhandled exceptions.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

		/// <summary>
		/// Like the other buttons, this handler passes an exception from Delete through the
		/// WinFormUIPolicy.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
            try
            {
                _pmodel.Delete();
            }
            catch (Exception ex)
            {
                // Call Exception Manager for handling unhandled exceptions.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
		}

		private void btnPrintReport_Click(object sender, EventArgs e)
		{
            try
            {
                _pmodel.ShowGRTReport();
            }
            catch (Exception ex)
            {
                // Call Exception Manager for handling unhandled exceptions.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }


        private void btnExportReportData_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ExportReportDesignData();
            }
            catch (Exception ex)
            {
                // Call Exception Manager for handling unhandled exceptions.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

		#endregion
		
		#region ViewPart Event Methods
		/// <summary>
		/// This releases the model for good, because _pmodel is null from here on.
		/// </summary>
		protected override void ViewPart_Closing()
		{
			UnbindFromPresentationModel();
		}

        protected override void Register_Regions()
		{}

        protected override void Unregister_Regions()
		{}

        protected override void Register_Actions()
		{}
			
        /// <summary>
        /// The list is read again from the model each time the view is shown.
        /// </summary>
        protected override void ViewPart_Showing()
		{
            _list = _pmodel.List;
		}

        /// <summary>
        /// Escape closes the view through the same path as the Close button.
        /// </summary>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(btnClose, EventArgs.Empty);
        }

        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Only the designer container is disposed here. The presentation model is disposed when
		/// the view closes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The buttons sit in panel1, which is docked to the bottom. The grid fills panel2 below
		/// pnlFilter, which is docked to the top and filled by NewFilterCriteria. The tab order
		/// runs Add, Edit, Delete, Print, Export, Close.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnDelete = new C1Button();
			this.btnEdit = new C1Button();
			this.btnClose = new C1Button();
			this.btnAdd = new C1Button();
			this.panel1 = new Panel();
			this.btnExportReportData = new C1Button();
			this.btnPrintReport = new C1Button();
			this.panel2 = new Panel();
			this.flexList = new VeldeBexFlexGrid();
			this.pnlFilter = new Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			((ISupportInitialize)(this.flexList)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnDelete.Location = new Point(220, 15);
			this.btnDelete.Margin = new Padding(3, 10, 3, 10);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(100, 30);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.VisualStyleBaseStyle = VisualStyle.Office2007Black;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnEdit.Location = new Point(114, 15);
			this.btnEdit.Margin = new Padding(3, 10, 3, 10);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new Size(100, 30);
			this.btnEdit.TabIndex = 1;
			this.btnEdit.Text = "&Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.VisualStyleBaseStyle = VisualStyle.Office2007Black;
			this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.Location = new Point(619, 15);
			this.btnClose.Margin = new Padding(3, 10, 3, 10);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(100, 30);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "&Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.VisualStyleBaseStyle = VisualStyle.Office2007Black;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnAdd.Location = new Point(8, 15);
			this.btnAdd.Margin = new Padding(3, 10, 3, 10);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(100, 30);
			this.btnAdd.TabIndex = 0;
			this.btnAdd.Text = "&Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.VisualStyleBaseStyle = VisualStyle.Office2007Black;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.btnExportReportData);
			this.panel1.Controls.Add(this.btnPrintReport);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnAdd);
			this.panel1.Controls.Add(this.btnEdit);
			this.panel1.Dock = DockStyle.Bottom;
			this.panel1.Location = new Point(0, 462);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new Padding(5);
			this.panel1.Size = new Size(729, 59);
			this.panel1.TabIndex = 1;
			// 
			// btnExportReportData
			// 
			this.btnExportReportData.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnExportReportData.Location = new Point(433, 15);
			this.btnExportReportData.Margin = new Padding(3, 10, 3, 10);
			this.btnExportReportData.Name = "btnExportReportData";
			this.btnExportReportData.Size = new Size(180, 30);
			this.btnExportReportData.TabIndex = 4;
			this.btnExportReportData.Text = "E&xport Data for Report Design";
			this.btnExportReportData.UseVisualStyleBackColor = true;
			this.btnExportReportData.VisualStyleBaseStyle = VisualStyle.Office2007Black;
			this.btnExportReportData.Click += new EventHandler(this.btnExportReportData_Click);
			// 
			// btnPrintReport
			// 
			this.btnPrintReport.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnPrintReport.Location = new Point(326, 15);
			this.btnPrintReport.Margin = new Padding(3, 10, 3, 10);
			this.btnPrintReport.Name = "btnPrintReport";
			this.btnPrintReport.Size = new Size(100, 30);
			this.btnPrintReport.TabIndex = 3;
			this.btnPrintReport.Text = "&Print";
			this.btnPrintReport.UseVisualStyleBackColor = true;
			this.btnPrintReport.VisualStyleBaseStyle = VisualStyle.Office2007Black;
			this.btnPrintReport.Click += new EventHandler(this.btnPrintReport_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.flexList);
			this.panel2.Controls.Add(this.pnlFilter);
			this.panel2.Dock = DockStyle.Fill;
			this.panel2.Location = new Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Padding = new Padding(8);
			this.panel2.Size = new Size(729, 462);
			this.panel2.TabIndex = 0;
			// 
			// flexList
			// 
			this.flexList.AllowEditing = false;
			this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.flexList.ColumnInfo = "9,1,0,0,0,85,Columns:";
			this.flexList.Dock = DockStyle.Fill;
			this.flexList.DoubleClickActionButton = null;
			this.flexList.Location = new Point(8, 48);
			this.flexList.Name = "flexList";
			this.flexList.Rows.DefaultSize = 17;
			this.flexList.Size = new Size(713, 406);
			this.flexList.TabIndex = 1;
			// 
			// pnlFilter
			// 
			this.pnlFilter.Dock = DockStyle.Top;
			this.pnlFilter.Location = new Point(8, 8);
			this.pnlFilter.Name = "pnlFilter";
			this.pnlFilter.Size = new Size(713, 40);
			this.pnlFilter.TabIndex = 0;
			// 
			// GoodReturnList
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "GoodReturnList";
			this.Size = new Size(729, 521);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((ISupportInitialize)(this.flexList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
