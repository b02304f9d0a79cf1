/*
 * Shows log entries and error-log entries from a presentation model in two tabbed grids, and lets
 * the user tick rows, view a log file or clean logs. The constructor subscribes to the model's
 * DataBindingChanged event. Each time that event fires, both grids and the DisplayName property
 * are rebound to the model's current lists. Closing the view unsubscribes, clears the bindings,
 * then disposes the model and drops it, so the view owns its model. The Clean and View buttons
 * pass their work to the model, and errors from every button go through the Enterprise Library
 * "WinFormUIPolicy", which decides whether to rethrow.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Common.LogCleaner.UI.WinForm.Presentation;

namespace Common.LogCleaner.UI.WinForm {
    public class LogCleanerUI : ViewPart {
        public LogCleanerUI(LogCleanerPresentation pmodel) {
            InitializeComponent();
            _pmodel = pmodel;
            // A double-click on a row in either grid triggers btnView, so a log file opens the
            // same way from both tabs.
            flexLog.DoubleClickActionButton = btnView;
	        FlexErrorLog.DoubleClickActionButton = btnView;
            BindToPresentationModel();
        }

        private void BindToPresentationModel() {
            if (_pmodel == null) return;
            this.Name = "Log Cleaner";
            // No binding is made here; the grids are bound only when the model raises
            // DataBindingChanged, which runs SetDataBinding.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel() {
            if (_pmodel == null) return;
            // Unsubscribing first means disposing the model below cannot start a rebind on a view
            // that is being torn down.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            this.ClearDataBinding();
            _pmodel.Dispose();
            // Setting the field to null makes later calls to BindToPresentationModel or
            // UnbindFromPresentationModel return early instead of disposing the model twice.
            _pmodel = null;
        }

        private void SetDataBinding() {
            // This runs again on every DataBindingChanged event, so old bindings are cleared
            // before the grids and DisplayName are bound again.
            this.ClearDataBinding();
            flexLog.SetDataBinding(_pmodel.LogList, "");
            FlexErrorLog.SetDataBinding(_pmodel.LogErrorList, "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");

        }

        public override bool IsDirty {
            get {

                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Showing() {
            _list = _pmodel.LogList;
            _errorList = _pmodel.LogErrorList;

        }

        protected override void ViewPart_Closing() {
            UnbindFromPresentationModel();
        }

        protected override void Register_Regions() {
        }

        protected override void Unregister_Regions() {
        }

        protected override void Register_Actions() {
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e) {
            SetDataBinding();
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e) {

        }

        #region Component Designer generated code
        private void InitializeComponent() {
            this.flexLog = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnClean = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnCancel = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.tabctlItem = new C1.Win.C1Command.C1DockingTab();
            this.tbpgItemGeneral = new C1.Win.C1Command.C1DockingTabPage();
	        this.btnDeselectAllLogs = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectAllLogs = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.tbpgItemCategories = new C1.Win.C1Command.C1DockingTabPage();
	        this.btnDeselectAllErrorLogs = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.btnSelectAllErrorLogs = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.FlexErrorLog = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnView = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.flexLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlItem)).BeginInit();
            this.tabctlItem.SuspendLayout();
            this.tbpgItemGeneral.SuspendLayout();
	    this.tbpgItemCategories.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlexErrorLog)).BeginInit();
            this.SuspendLayout();
            // 
            // flexLog
            // 
            this.flexLog.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.flexLog.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.flexLog.DoubleClickActionButton = null;
            this.flexLog.Location = new System.Drawing.Point(18, 18);
            this.flexLog.Name = "flexLog";
            this.flexLog.Rows.DefaultSize = 19;
            this.flexLog.Size = new System.Drawing.Size(799, 369);
            this.flexLog.TabIndex = 0;
            // 
            // btnClean
            // 
            this.btnClean.Location = new System.Drawing.Point(653, 487);
            this.btnClean.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(100, 30);
            this.btnClean.TabIndex = 2;
            this.btnClean.Text = "C&lean";
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClean.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(759, 487);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnCancel.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabctlItem
            // 
            this.tabctlItem.Controls.Add(this.tbpgItemGeneral);
            this.tabctlItem.Controls.Add(this.tbpgItemCategories);
            this.tabctlItem.Location = new System.Drawing.Point(18, 18);
            this.tabctlItem.Name = "tabctlItem";
            this.tabctlItem.Size = new System.Drawing.Size(841, 456);
            this.tabctlItem.TabIndex = 0;
            this.tabctlItem.TabsSpacing = 0;
            this.tabctlItem.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.tabctlItem.VisualStyle = C1.Win.C1Command.VisualStyle.Office2010Black;
            this.tabctlItem.VisualStyleBase = C1.Win.C1Command.VisualStyle.Office2010Black;
            // 
            // tbpgItemGeneral
            // 
            this.tbpgItemGeneral.AllowDrop = true;
            this.tbpgItemGeneral.BackColor = System.Drawing.Color.Linen;
	    this.tbpgItemGeneral.Controls.Add(this.btnDeselectAllLogs);
            this.tbpgItemGeneral.Controls.Add(this.btnSelectAllLogs);
            this.tbpgItemGeneral.Controls.Add(this.flexLog);
            this.tbpgItemGeneral.Location = new System.Drawing.Point(2, 25);
            this.tbpgItemGeneral.Name = "tbpgItemGeneral";
            this.tbpgItemGeneral.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgItemGeneral.Size = new System.Drawing.Size(835, 427);
            this.tbpgItemGeneral.TabIndex = 0;
            this.tbpgItemGeneral.Text = "Logs";
	    this.btnDeselectAllLogs.Location = new System.Drawing.Point(125, (395));
            this.btnDeselectAllLogs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnDeselectAllLogs.Name = "btnDeselectAllLogs";
            this.btnDeselectAllLogs.Size = new System.Drawing.Size(101, 23);
            this.btnDeselectAllLogs.TabIndex = 2;
            this.btnDeselectAllLogs.Text = "&Deselect All";
            this.btnDeselectAllLogs.UseVisualStyleBackColor = true;
            this.btnDeselectAllLogs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDeselectAllLogs.Click += new System.EventHandler(this.btnDeselectAllLogs_Click);
            // 
            // btnSelectAllLogs
            // 
            this.btnSelectAllLogs.Location = new System.Drawing.Point(18, (395));
            this.btnSelectAllLogs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnSelectAllLogs.Name = "btnSelectAllLogs";
            this.btnSelectAllLogs.Size = new System.Drawing.Size(101, 23);
            this.btnSelectAllLogs.TabIndex = 1;
            this.btnSelectAllLogs.Text = "&Select All";
            this.btnSelectAllLogs.UseVisualStyleBackColor = true;
            this.btnSelectAllLogs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectAllLogs.Click += new System.EventHandler(this.btnSelectAllLogs_Click);
            // 
            // tbpgItemCategories
            // 
            this.tbpgItemCategories.BackColor = System.Drawing.Color.Linen;
            this.tbpgItemCategories.TabBackColor = System.Drawing.Color.Linen;
            this.tbpgItemCategories.TabBackColorSelected = System.Drawing.Color.Linen;
            this.tbpgItemCategories.TabForeColorSelected = System.Drawing.SystemColors.ControlText;
	    this.tbpgItemCategories.Controls.Add(this.btnDeselectAllErrorLogs);
            this.tbpgItemCategories.Controls.Add(this.btnSelectAllErrorLogs);
            this.tbpgItemCategories.Controls.Add(this.FlexErrorLog);
            this.tbpgItemCategories.Location = new System.Drawing.Point(2, 25);
            this.tbpgItemCategories.Name = "tbpgItemCategories";
            this.tbpgItemCategories.Padding = new System.Windows.Forms.Padding(15);
            this.tbpgItemCategories.Size = new System.Drawing.Size(835, 427);
            this.tbpgItemCategories.TabIndex = 0;
            this.tbpgItemCategories.Text = "Error logs";
	    this.btnDeselectAllErrorLogs.Location = new System.Drawing.Point(125, (393));
            this.btnDeselectAllErrorLogs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnDeselectAllErrorLogs.Name = "btnDeselectAllErrorLogs";
            this.btnDeselectAllErrorLogs.Size = new System.Drawing.Size(101, 23);
            this.btnDeselectAllErrorLogs.TabIndex = 2;
            this.btnDeselectAllErrorLogs.Text = "&Deselect All";
            this.btnDeselectAllErrorLogs.UseVisualStyleBackColor = true;
            this.btnDeselectAllErrorLogs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnDeselectAllErrorLogs.Click += new System.EventHandler(this.btnDeselectAllErrorLogs_Click);
            // 
            // btnSelectAllErrorLogs
            // 
            this.btnSelectAllErrorLogs.Location = new System.Drawing.Point(18, (393));
            this.btnSelectAllErrorLogs.Margin = new System.Windows.Forms.Padding(3, 5, 3, 10);
            this.btnSelectAllErrorLogs.Name = "btnSelectAllErrorLogs";
            this.btnSelectAllErrorLogs.Size = new System.Drawing.Size(101, 23);
            this.btnSelectAllErrorLogs.TabIndex = 1;
            this.btnSelectAllErrorLogs.Text = "&Select All";
            this.btnSelectAllErrorLogs.UseVisualStyleBackColor = true;
            this.btnSelectAllErrorLogs.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnSelectAllErrorLogs.Click += new System.EventHandler(this.btnSelectAllErrorLogs_Click);
            // 
            // FlexErrorLog
            // 
            this.FlexErrorLog.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.FlexErrorLog.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.FlexErrorLog.DoubleClickActionButton = null;
            this.FlexErrorLog.Location = new System.Drawing.Point(18, 18);
            this.FlexErrorLog.Name = "FlexErrorLog";
            this.FlexErrorLog.Rows.DefaultSize = 19;
            this.FlexErrorLog.Size = new System.Drawing.Size(799, 367);
            this.FlexErrorLog.TabIndex = 0;
            // 
            // btnView
            // 
            this.btnView.Location = new System.Drawing.Point(547, 487);
            this.btnView.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(100, 30);
            this.btnView.TabIndex = 1;
            this.btnView.Text = "&View";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnView.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // LogCleanerUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.tabctlItem);
            this.Controls.Add(this.btnClean);
            this.Controls.Add(this.btnCancel);
            this.Name = "LogCleanerUI";
            this.Padding = new System.Windows.Forms.Padding(15);
            this.Size = new System.Drawing.Size(877, 542);
            ((System.ComponentModel.ISupportInitialize)(this.flexLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabctlItem)).EndInit();
            this.tabctlItem.ResumeLayout(false);
            this.tbpgItemGeneral.ResumeLayout(false);
	    this.tbpgItemCategories.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlexErrorLog)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexLog;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClean;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnCancel;

        private System.ComponentModel.IContainer components = null;

        private LogCleanerPresentation _pmodel;
        private BindingSource _list;
        private BindingSource _errorList;
        private C1.Win.C1Command.C1DockingTab tabctlItem;
        private C1.Win.C1Command.C1DockingTabPage tbpgItemGeneral;
        private C1.Win.C1Command.C1DockingTabPage tbpgItemCategories;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid FlexErrorLog;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnView;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectAllLogs;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDeselectAllLogs;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnDeselectAllErrorLogs;
        public VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnSelectAllErrorLogs;

        private void btnCancel_Click(object sender, EventArgs e) {
            // Closes this view by removing it from its host region under its registered name.
            HostRegion.RemoveView(RegisteredName, true);
        }

        private void btnClean_Click(object sender, EventArgs e) {
            try {
                // Nothing is cleaned unless the user confirms the delete prompt.
                if (!WindowsHelper.ConfirmDelete()) return;
                _pmodel.CleanLogs();
            }
            catch (Exception ex) {
                // HandleException returns true when the policy asks for a rethrow; the bare throw
                // keeps the original stack trace.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnView_Click(Object sender, EventArgs e) {
            try {
                _pmodel.OpenLogFile();
            }
            catch (Exception ex) {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

	private void btnSelectAllLogs_Click(Object sender, EventArgs e) 
	{
		try {
    			// Header rows have indices below Rows.Fixed and are skipped. For example, with
    			// Fixed = 1, row 0 is left alone and rows 1 onward are ticked. Only visible rows
    			// are set to 1, so rows hidden in the grid keep their Selection value.
    			foreach(C1.Win.C1FlexGrid.Row flexRow in flexLog.Rows)
		    	{
       				if (flexRow.Index < flexLog.Rows.Fixed) continue; // not a row data
    			   	else 
    			   	{
    			   		if (flexRow.IsVisible == true)	flexRow["Selection"] = 1; // check it
    			    	}
    			}
		    }
		    catch (Exception ex) {
			if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
			    throw;
		    }
	}

	
	private void btnSelectAllErrorLogs_Click(Object sender, EventArgs e) 
	{
		try {
    			// Works the same way as btnSelectAllLogs_Click, but on the error-log grid.
    			foreach(C1.Win.C1FlexGrid.Row flexRow in FlexErrorLog.Rows)
		    	{
       				if (flexRow.Index < FlexErrorLog.Rows.Fixed) continue; // not a row data
    			   	else 
    			   	{
    			   		if (flexRow.IsVisible == true)	flexRow["Selection"] = 1; // check it
    			    	}
    			}
		    }
		    catch (Exception ex) {
			if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
			    throw;
		    }
	}
	
	private void btnDeselectAllLogs_Click(Object sender, EventArgs e) 
	{
		try {
    			// Mirrors btnSelectAllLogs_Click and writes 0, clearing the tick on visible data
    			// rows only.
    			foreach(C1.Win.C1FlexGrid.Row flexRow in flexLog.Rows)
		    	{
       				if (flexRow.Index < flexLog.Rows.Fixed) continue; // not a row data
    			   	else 
    			   	{
    			   		if (flexRow.IsVisible == true)	flexRow["Selection"] = 0; // uncheck it
    			    	}
    			}
		    }
		    catch (Exception ex) {
			if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
			    throw;
		    }
	}
	
	private void btnDeselectAllErrorLogs_Click(Object sender, EventArgs e) 
	{
		try {
    			// Clears the tick on visible data rows of the error-log grid, skipping the fixed
    			// header rows.
    			foreach(C1.Win.C1FlexGrid.Row flexRow in FlexErrorLog.Rows)
		    	{
       				if (flexRow.Index < FlexErrorLog.Rows.Fixed) continue; // not a row data
    			   	else 
    			   	{
    			   		if (flexRow.IsVisible == true)	flexRow["Selection"] = 0; // uncheck it
    			    	}
    			}
		    }
		    catch (Exception ex) {
			if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
			    throw;
		    }
	}
    }
}
