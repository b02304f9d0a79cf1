/*
 * Hosts a PurchaseDocumentListPresentation as a view part with a filter panel, a grid and View and
 * Close buttons. The constructor subscribes to the presentation's DataBindingChanged event and
 * hands it pnlFilter for the filter UI. When the part is shown it reads List, which on first read
 * loads the data and raises DataBindingChanged, so SetDataBinding binds the grid, the View button
 * text and DisplayName. On closing, the part unbinds and disposes the presentation it was given.
 * View and Refresh run through the WinFormUIPolicy exception policy.
 */
using System;
using System.Collections.Generic;
using NPOS.Types.Purchase;
using VeldeBex.Windows.Forms;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Purchase.UI.Presentation;
using System.ComponentModel;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace IXLEDEX.Purchase.UI
{
    public class PurchaseDocumentList : ViewPart
    {
        #region Class Variables and Properties Declaration
        private PurchaseDocumentListPresentation _pmodel;
        private BindingSource _list;
        #endregion

        #region Constructor and Disposal
        public PurchaseDocumentList(PurchaseDocumentListPresentation pmodel)
            : base()
        {
            this.InitializeComponent();
            this._pmodel = pmodel;

            // Double-clicking a grid row acts as a click on btnView, which opens the selected
            // document.
            this.flexList.DoubleClickActionButton = this.btnView;
            this.flexList.ShowContextMenu("PurchaseList", true);

            // Must subscribe before ViewPart_Showing reads List; otherwise the first
            // DataBindingChanged is missed and the grid is never bound.
            this.BindToPresentationModel();

            // The presentation docks its filter UI inside pnlFilter.
            this._pmodel.NewFilterCriteria(this.pnlFilter);
        }

        void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            this.SetDataBinding();
        }

        private void BindToPresentationModel()
        {
            if (this._pmodel == null)
                return;

            this._pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (this._pmodel == null)
                return;

            this._pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            // Bindings on this control still point at the presentation, so they are cleared before
            // it is disposed.
            WindowsHelper.ClearDataBinding(this);

            // The view part owns the presentation it was given: closing disposes it, which also
            // disposes its view model.
            this._pmodel.Dispose();
            this._pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets this run again; adding a second binding for the same property
            // would throw.
            WindowsHelper.ClearDataBinding(this);

            // List is already loaded here, so this returns the binding source without another
            // query.
            this.flexList.SetDataBinding(this._pmodel.List, "");
            // The button shows "&Edit" or "&View" from the presentation's EditButtonText.
            this.btnView.DataBindings.Add("Text", this._pmodel, "EditButtonText");

            this.DataBindings.Add("DisplayName", this._pmodel, "DisplayName");
        }

        protected override void ViewPart_Closing()
        {
            this.UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // Reading List is what triggers the first load and, through DataBindingChanged, the
            // bindings.
            this._list = this._pmodel.List;
        }
        #endregion

        #region Register Region and Action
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

        #region Class Events

        private void btnCancel_Click(object sender, EventArgs e)
        {

            // The Close button is wired to this handler and removes the part from its host region
            // by its registered name.
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Merges fresh rows into the loaded table; it expects List to have been read
                // already.
                _pmodel.Refresh();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }

        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup of components created by InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClose = new C1.Win.C1Input.C1Button();
            this.btnView = new C1.Win.C1Input.C1Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.pnlFilter = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnView);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 346);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(578, 60);
            this.panel1.TabIndex = 39;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(470, 15);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 25;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnClose.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnView
            // 
            this.btnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnView.Location = new System.Drawing.Point(8, 15);
            this.btnView.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(100, 30);
            this.btnView.TabIndex = 24;
            this.btnView.Text = "&View";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            this.btnView.Click += new System.EventHandler(btnView_Click);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.flexList);
            this.panel2.Controls.Add(this.pnlFilter);
            this.panel2.Location = new System.Drawing.Point(0, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(575, 337);
            this.panel2.TabIndex = 40;
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(0, 40);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(575, 297);
            this.flexList.TabIndex = 2;
            // 
            // pnlFilter
            // 
            this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilter.Location = new System.Drawing.Point(0, 0);
            this.pnlFilter.Name = "pnlFilter";
            this.pnlFilter.Size = new System.Drawing.Size(575, 40);
            this.pnlFilter.TabIndex = 43;
            // 
            // PurchaseDocumentList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "PurchaseDocumentList";
            this.Size = new System.Drawing.Size(578, 406);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Add Listeners

        private void btnView_Click(object sender, EventArgs e)
        {
            try
            {
                // View does nothing when no row is selected; errors go to the WinFormUIPolicy
                // policy.
                this._pmodel.View();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }


        #endregion

        #region Class control declarations
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        public C1.Win.C1Input.C1Button btnClose;
        private C1.Win.C1Input.C1Button btnView;
        /// <summary>
        /// Internal so the filter panel can be reached from within the assembly; it receives the
        /// filter UI in the constructor.
        /// </summary>
        internal System.Windows.Forms.Panel pnlFilter;
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
