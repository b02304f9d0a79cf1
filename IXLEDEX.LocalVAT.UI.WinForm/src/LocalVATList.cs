/*
 * Shows local VAT records in a read-only grid with Refresh, View Slabs and Close buttons, and
 * leaves all data work to LocalVATListPresentation. The constructor subscribes to the model's
 * DataBindingChanged before the view is shown. ViewPart_Showing then reads the model's List; the
 * first read loads the data and raises that event, so SetDataBinding binds the grid. Button
 * handlers call the model and pass exceptions through the "WinFormUIPolicy" exception policy.
 * ViewPart_Closing unsubscribes and disposes the model, which in turn disposes its domain model.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using NPOS.Types.LocalVAT;
using IXLEDEX.LocalVAT.UI.WinForm.Presentation;

namespace IXLEDEX.LocalVAT.UI.WinForm
{
    public class LocalVATList : ViewPart
    {
        private LocalVATListPresentation _pmodel;
        private BindingSource _list = null;


        public LocalVATList(LocalVATListPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            // Double-clicking a grid row acts like pressing View Slabs.
            flexList.DoubleClickActionButton = btnShowSlab;
            flexList.ShowContextMenu("LocalVATList", true);
            // Must run before ViewPart_Showing: the first read of the model's List raises
            // DataBindingChanged, and without this subscription the grid would never be bound.
            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            this.Name = _pmodel.DisplayName;
        }
        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            // A new delegate over the same method and target compares equal, so this removes the
            // handler added in BindToPresentationModel.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);

            // The view owns the model, and disposing it also disposes the ILocalVAT domain model,
            // so neither can be used after close.
            _pmodel.Dispose();
            _pmodel = null;
        }
        private void SetDataBinding()
        {
            // Clearing first keeps a repeated DataBindingChanged from adding a second DisplayName
            // binding, which Control.DataBindings would reject.
            WindowsHelper.ClearDataBinding(this);
            // Reading List here does not reload: the data set already exists, so no further event
            // is raised and there is no recursion.
            flexList.SetDataBinding(_pmodel.List, "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }


        //Called by the framework when the view is about to be shown
        protected override void ViewPart_Showing()
        {
            // The first read of List loads the rows and raises DataBindingChanged, which binds the
            // grid through SetDataBinding.
            _list = _pmodel.List;
        }
        //Called by the framework when the view is about to be unloaded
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


        //----------------------------------
        //Event handling
        //----------------------------------
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads rows into the same table behind the same BindingSource, so the grid
                // keeps its binding and no rebind is needed.
                _pmodel.Refresh();
            }
            catch (Exception x)
            {
                // HandleException returns true only when the policy asks for a rethrow; otherwise
                // the exception counts as handled and the view stays open.
                if (ExceptionPolicy.HandleException(x, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnShowSlab_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when no row is current.
                _pmodel.ShowSlabs();
            }
            catch (Exception x)
            {
                if (ExceptionPolicy.HandleException(x, "WinFormUIPolicy"))
                    throw;
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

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
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); this.btnClose.Location = new System.Drawing.Point(651, 8); this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10); this.btnClose.Name = "btnClose"; this.btnClose.Size = new System.Drawing.Size(100, 30); this.btnClose.TabIndex = 37; this.btnClose.Text = "&Close"; this.btnClose.UseVisualStyleBackColor = true; this.btnClose.VisualStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue; this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true; this.panel1.Controls.Add(this.btnShowSlab); this.panel1.Controls.Add(this.btnRefresh); this.panel1.Controls.Add(this.btnClose); this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom; this.panel1.Location = new System.Drawing.Point(0, 311); this.panel1.Name = "panel1"; this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(759, 46); this.panel1.TabIndex = 38;
            // 
            // btnShowSlab
            // 
            this.btnShowSlab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); this.btnShowSlab.Location = new System.Drawing.Point(114, 8); this.btnShowSlab.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10); this.btnShowSlab.Name = "btnShowSlab"; this.btnShowSlab.Size = new System.Drawing.Size(100, 30); this.btnShowSlab.TabIndex = 41; this.btnShowSlab.Text = "&View Slabs"; this.btnShowSlab.UseVisualStyleBackColor = true;
            this.btnShowSlab.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue; this.btnShowSlab.Click += new System.EventHandler(this.btnShowSlab_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); this.btnRefresh.Location = new System.Drawing.Point(8, 8); this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10); this.btnRefresh.Name = "btnRefresh"; this.btnRefresh.Size = new System.Drawing.Size(100, 30); this.btnRefresh.TabIndex = 40; this.btnRefresh.Text = "&Refresh"; this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue; this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.flexList);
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
            this.flexList.Dock = System.Windows.Forms.DockStyle.Fill; this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 8);
            this.flexList.Name = "flexList"; this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(743, 295); this.flexList.TabIndex = 1;
            // 
            // LocalVATList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1); this.Name = "LocalVATList";
            this.Size = new System.Drawing.Size(759, 357);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private C1.Win.C1Input.C1Button btnRefresh;
        private C1.Win.C1Input.C1Button btnShowSlab;
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose skips it and only the base disposal
        /// runs.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
