/*
 * Shows the local VAT list in a grid, with a filter panel above it and Refresh, View Slabs and
 * Close buttons below, and leaves all data work to a LocalVATListPresentation. The constructor
 * subscribes to the model's DataBindingChanged and installs the filter builder. The grid is first
 * bound when ViewPart_Showing reads the model's List, whose first read loads the rows and calls
 * OnDataBindingChanged. Closing the view unsubscribes, clears the bindings and disposes the model,
 * so a model handed to this view must not be reused afterwards.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;
using NPOS.Types.LocalVAT;
using IXLEDEX.LocalVAT.UI.Presentation;

namespace IXLEDEX.LocalVAT.UI
{
    public class LocalVATList : ViewPart
    {
        /// <summary>
        /// Owned by this view from construction until ViewPart_Closing, which disposes it and sets
        /// it to null.
        /// </summary>
        private LocalVATListPresentation _pmodel;
        private BindingSource _list;
        #region class level variable declarations
    
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private C1.Win.C1Input.C1Button btnRefresh;
        private C1.Win.C1Input.C1Button btnShowSlab;
        internal System.Windows.Forms.Panel pnlFilter;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public LocalVATList(LocalVATListPresentation pmodel)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            _pmodel = pmodel;

            // Hands the grid the View Slabs button as its double-click action, so a double-click
            // can open the slabs of the selected row.
            flexList.DoubleClickActionButton = btnShowSlab;
            //Add context menu manager
            flexList.ShowContextMenu("LocalVATList", true);
            // Subscribing before the view is shown lets the rebind that follows the first List
            // read in ViewPart_Showing reach SetDataBinding.
            BindToPresentationModel();
            // The model puts its filter builder UI into pnlFilter. Filter changes then reach the
            // model through the event broker, not through this view.
            _pmodel.NewFilterCriteria(pnlFilter);
        }
        #region set and clear data binding
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
            Name = _pmodel.DisplayName;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Cleared first because this handler can run more than once, and WinForms refuses a
            // second binding on the same DisplayName property.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            // Binds to the model's BindingSource rather than a table, so a filter change that
            // swaps its DataSource shows up without rebinding.
            flexList.SetDataBinding(_pmodel.List, "");
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        #endregion
        #region overloaded methods

        protected override void ViewPart_Showing()
        {
            // Reading List is what loads the data on first use; every read returns the same
            // BindingSource.
            _list = _pmodel.List;
        }

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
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

        #region Event Handlers

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        #region user interface - button and MenuItem clicks

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception, including the one Refresh raises before the list is loaded, goes
                // to the WinFormUIPolicy handler instead of escaping the click event.
                _pmodel.Refresh();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                // HandleException returns true when the policy asks for a rethrow; the bare throw
                // keeps the original stack trace.
                if (rethrow) throw;
                else return;
            }
        }

        private void btnShowSlab_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no row is selected, and shows a message instead of the slab
                // view when the VAT has no slab range.
                _pmodel.ShowSlabs();
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
                else return;
            }
        }

        #endregion

        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnShowSlab = new C1.Win.C1Input.C1Button();
            this.btnRefresh = new C1.Win.C1Input.C1Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(651, 8);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 37;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.btnShowSlab);
            this.panel1.Controls.Add(this.btnRefresh);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 311);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(759, 46);
            this.panel1.TabIndex = 38;
            // 
            // btnShowSlab
            // 
            this.btnShowSlab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnShowSlab.Location = new System.Drawing.Point(114, 8);
            this.btnShowSlab.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnShowSlab.Name = "btnShowSlab";
            this.btnShowSlab.Size = new System.Drawing.Size(100, 30);
            this.btnShowSlab.TabIndex = 41;
            this.btnShowSlab.Text = "&View Slabs";
            this.btnShowSlab.UseVisualStyleBackColor = true;
            this.btnShowSlab.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnShowSlab.Click += new System.EventHandler(this.btnShowSlab_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRefresh.Location = new System.Drawing.Point(8, 8);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(100, 30);
            this.btnRefresh.TabIndex = 40;
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Controls.Add(this.pnlFilter);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(759, 311);
            this.panel2.TabIndex = 39;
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
            this.flexList.Size = new System.Drawing.Size(743, 255);
            this.flexList.TabIndex = 1;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(8, 8);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(743, 40);
            this.pnlFilter.TabIndex = 43;
            // 
            // LocalVATList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "LocalVATList";
            this.Size = new System.Drawing.Size(759, 357);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
