/*
 * Shows the slab ranges of one VAT in a read-only grid, driven by a VATRangePresentation model and
 * the UserAction the view is created with. The constructor subscribes to the model's
 * DataBindingChanged. When the view is about to be shown, the action's data is passed to the
 * model's Get, which loads the ranges and raises that event, so SetDataBinding binds the grid.
 * Close or Escape removes the view from its host region, and closing unsubscribes and disposes the
 * model along with its business object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using NPOS.Types.LocalVAT;

using IXLEDEX.LocalVAT.UI.WinForm.Presentation;

namespace IXLEDEX.LocalVAT.UI.WinForm
{
    public class VATRangeUI : ViewPart
    {
        #region Private Variables
        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;

        private VATRangePresentation _pmodel;
        /// <summary>
        /// Decides what ViewPart_Showing loads; a null action leaves the grid unbound.
        /// </summary>
        UserAction _action;
        #endregion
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
        private void InitializeComponent() {
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
            this.flexList.ColumnInfo = "8,1,0,0,0,85,Columns:";
            this.flexList.DoubleClickActionButton = null;
            this.flexList.Location = new System.Drawing.Point(8, 8);
            this.flexList.Name = "flexList";
            this.flexList.Rows.DefaultSize = 17;
            this.flexList.Size = new System.Drawing.Size(446, 212);
            this.flexList.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(354, 233);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 38;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Blue;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // VATRangeUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Linen;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.flexList);
            this.Name = "VATRangeUI";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(462, 278);
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Never assigned in InitializeComponent, so Dispose only runs the base disposal.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        public VATRangeUI(VATRangePresentation pmodel, UserAction action)
        {
            InitializeComponent();
            _pmodel = pmodel;
            _action = action;
            // Subscribing here, before ViewPart_Showing calls Get, makes sure the event from the
            // first load reaches SetDataBinding.
            BindToPresentationModel();
        }

        //----------------------------------
        #region Private Methods
        //----------------------------------
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);

            // Disposing the model also disposes its ILocalVAT, so this view must not touch the
            // model after closing.
            _pmodel.Dispose();
            _pmodel = null;
        }
        private void SetDataBinding()
        {
            // Clearing first avoids a duplicate DisplayName binding if the model raises
            // DataBindingChanged more than once.
            WindowsHelper.ClearDataBinding(this);
            flexList.SetDataBinding(_pmodel.LocalVATRanges, "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        //----------------------------------
        #endregion
        //----------------------------------

        //public property for closeable RegionContainer
        public override bool IsDirty
        {
            // Passes on the model's value, which reflects the business object's dirty state.
            get { return _pmodel.IsDirty; }
        }

        //Called by the framework when the view is about to be unloaded
        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }
        //Called by the framework when the view is about to be shown
        protected override void ViewPart_Showing()
        {
            // Show and Print load the same way, and ActionData must be a FilterCriteria, as
            // ShowSlabs in the list presentation supplies. Any other action loads nothing.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.Show:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Print:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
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


        public override void ProcessParentKeyDownEvent(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Escape goes through the Close button, so it takes the same path as a click.
            if (e.KeyCode == Keys.Escape) btnClose.PerformClick();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName);
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
                try
                { 
                 // Removes the view only for a Show action; for any other action the click does
                 // nothing.
                 if (_action.Action == UserActions.Show)
                 this.HostRegion.RemoveView(this.RegisteredName);
                }
                catch (Exception x)
                {
                    if (ExceptionPolicy.HandleException(x, "WinFormUIPolicy"))
                        throw;
                }
        }



        //----------------------------------
        //Event handling
        //----------------------------------
        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }
    }
}
