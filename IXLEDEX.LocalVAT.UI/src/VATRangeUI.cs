/*
 * Shows the slab ranges of one local VAT in a read-only grid with a Close button. The constructor
 * keeps the UserAction it is given and subscribes to the presentation model's DataBindingChanged.
 * When the view is shown, the action's criteria goes to the model's Get, and the rebind signal
 * that follows runs SetDataBinding. Closing the view unsubscribes, clears the bindings and
 * disposes the presentation model, which in turn disposes its domain model.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.LocalVAT;
using VeldeBex.Windows.Forms.CompositeUI;
using IXLEDEX.LocalVAT.UI;
using IXLEDEX.LocalVAT.UI.Presentation;

namespace IXLEDEX.LocalVAT.UI
{
    public class VATRangeUI : ViewPart
    {
        private VATRangePresentation _pmodel;
        /// <summary>
        /// Carries the load request; for Add and Find its ActionData is cast to a FilterCriteria.
        /// </summary>
        private VeldeBex.Core.UserAction _action;

        private VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid flexList;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button btnClose;

        public VATRangeUI(VATRangePresentation pmodel, VeldeBex.Core.UserAction action)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;
            this.BindToPresentationModel();
        }
        #region set and clear data binding
        private void BindToPresentationModel()
        {
            if (_pmodel == null) return;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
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
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            // Binds to the model's range BindingSource. Clearing first keeps a repeated rebind
            // from adding a second DisplayName binding, which WinForms would refuse.
            flexList.SetDataBinding(_pmodel.LocalVATRanges, "");
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }
        #endregion

        public override bool IsDirty
        {
            // Passes through to the presentation model, which reports the domain model's flag.
            get { return _pmodel.IsDirty; }
        }


        #region overloaded methods

        protected override void ViewPart_Closing()
        {
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // Add and Find load the same way. A null action or any other action leaves the grid
            // unbound.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case VeldeBex.UserActions.Add:
                        // From the list view this is a VATId filter such as VATId = 'A''1'. The
                        // cast throws if ActionData is not a FilterCriteria, while a null passes
                        // through to Get.
                        _pmodel.Get((VeldeBex.Core.FilterCriteria)_action.ActionData);
                        break;
                    case VeldeBex.UserActions.Find:
                        _pmodel.Get((VeldeBex.Core.FilterCriteria)_action.ActionData);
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

        public override void ProcessParentKeyDownEvent(object sender,KeyEventArgs e)
        {
            // Escape goes through PerformClick, so it takes exactly the Close button's path.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
        #endregion

        #region Event Handlers

        #region user interface - button and MenuItem clicks
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName);
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only an Add action closes the view; any other action leaves it open.
                if (_action.Action == UserActions.Add)
                    HostRegion.RemoveView(RegisteredName);
            }
            catch (Exception ex)
            {
                bool rethrow = Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
                else return;
            }
        }
        #endregion

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            HostRegion.RemoveView(RegisteredName, true);
        }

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
            this.flexList = new VeldeBex.Windows.Forms.Controls.VeldeBexFlexGrid();
            this.btnClose = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            ((System.ComponentModel.ISupportInitialize)(this.flexList)).BeginInit();
            this.SuspendLayout();
            // 
            // flexList
            // 
            this.flexList.AllowEditing = false;
            this.flexList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnClose.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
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
    }
}
