/*
 * A view part for choosing packets: the user types or scans a barcode into the text box and
 * presses Enter, or marks rows in the grid, then confirms with OK or leaves with Cancel or Escape.
 * The constructor subscribes to the presentation model's DataBindingChanged event. Bindings to the
 * model's PacketBarcode, Packets and DisplayName are rebuilt each time the view is shown or that
 * event fires. Closing unsubscribes, clears the bindings and disposes the model, so the view
 * cannot use it afterwards. The button handlers and the text box key handler pass exceptions to
 * the "WinFormUIPolicy" exception policy and rethrow only when the policy says so.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.GoodReturn.UI.Presentation;
namespace IXLEDEX.GoodReturn.UI
{
    public partial class PacketSelection : ViewPart
    {
        /// <summary>
        /// Set by the constructor and nulled by UnbindFromPresentationModel; IsDirty,
        /// ViewPart_Showing and the key handlers use it without a null check.
        /// </summary>
        private PacketSelectionPresentation _pmodel;
        public PacketSelection(PacketSelectionPresentation pmodel)
        {
            InitializeComponent();
            _pmodel = pmodel;
            BindToPresentationModel();
            txtPacketId.KeyDown += new KeyEventHandler(txtPacketId_KeyDown);
            flexPacket.KeyDown += new KeyEventHandler(flexPacket_KeyDown);
        }

        void flexPacket_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
            {
                // Rows below Rows.Fixed are header rows, so Return or Space on a header does
                // nothing.
                if (flexPacket.Row >= flexPacket.Rows.Fixed)
                    _pmodel.ToggleSelection();
            }
        }

        private void BindToPresentationModel()
        {
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            // Bindings are cleared before the model is disposed, so no control is left bound to a
            // disposed object.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets this run again on every DataBindingChanged without adding a
            // second binding for the same property, which WinForms rejects with an exception.
            VeldeBex.Windows.Forms.WindowsHelper.ClearDataBinding(this);
            VeldeBex.Windows.Forms.WindowsHelper.AddDataBinding(txtPacketId, _pmodel, "Text", "PacketBarcode");

            // The empty data member binds the grid to the Packets list itself.
            flexPacket.SetDataBinding(_pmodel.Packets, string.Empty);
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty
        {
            get { return _pmodel.IsDirty; }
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
        protected override void ViewPart_Showing()
        {
            SetDataBinding();
            // Moves the cursor to the first data row; with one fixed header row, it lands on row
            // 1.
            if (_pmodel.Packets.Count > 0)
                flexPacket.Select(flexPacket.Rows.Fixed, flexPacket.LeftCol);
        }
        // Process parent key down event
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape takes the same path as the Cancel button.
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(btnCancel, EventArgs.Empty);
        }

        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        private void btnMarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (C1.Win.C1FlexGrid.Row row in flexPacket.Rows)
                {
                    if (row.Index < flexPacket.Rows.Fixed)
                        continue;
                    // Only visible rows are marked, so while a filter is active, rows hidden by it
                    // keep their state.
                    if (row.IsVisible)
                        row["Selected"] = 1;
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnUnmarkAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (C1.Win.C1FlexGrid.Row row in flexPacket.Rows)
                {
                    if (row.Index < flexPacket.Rows.Fixed)
                        continue;
                    // Same rules as Mark All: header and filtered-out rows are left unchanged.
                    if (row.IsVisible)
                        row["Selected"] = 0;
                }
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The view is removed only after AddPacket returns; if AddPacket throws, the view
                // stays open.
                _pmodel.AddPacket();
                HostRegion.RemoveView(RegisteredName, true);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                HostRegion.RemoveView(RegisteredName, true);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }            
        }

        private void txtPacketId_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return)
                {
                    // The box is cleared only after SelectPacket succeeds, so text that causes an
                    // error stays there to be corrected.
                    _pmodel.SelectPacket(txtPacketId.Text);
                    txtPacketId.Text = "";         
                }                
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        } 
    }
}
