/*
 * A WinForms view that lets a user create, view or modify a packet, handing all data work to a
 * PacketPresentation model. The constructor stores the model and the requested action, subscribes
 * to the "PacketSaving" broker event and listens for the model's DataBindingChanged event. When
 * the view is shown, ViewPart_Showing asks the model for a new packet or loads one by filter
 * criteria; each DataBindingChanged the model raises then runs SetDataBinding, which rebinds every
 * control. Button handlers forward to model methods and pass any exception to the
 * "WinFormUIPolicy" exception policy. On closing, the view unsubscribes, clears its bindings and
 * disposes the model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists;
using VeldeBex.Lists.UI.WinForm;
using VeldeBex.Types;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.Common;
using IXLEDEX.Packet.Business;
using IXLEDEX.Packet.UI.Presentation;
using C1.Win.C1Input;
using C1.Win.C1FlexGrid;

namespace IXLEDEX.Packet.UI
{
    public partial class PacketUI : ViewPart
    {
        /// <summary>
        /// Holds the packet data and every enable and visibility flag the controls bind to; it is
        /// disposed and set to null when the view closes.
        /// </summary>
        private PacketPresentation _pmodel;
        /// <summary>
        /// Its Action value picks the initial focus, the load path in ViewPart_Showing, and whether
        /// a successful OK removes the view; for View and Modify its ActionData is cast to
        /// FilterCriteria.
        /// </summary>
        private UserAction _action;
        private bool _loaded;

        public PacketUI( PacketPresentation pmodel, UserAction action )
        {
            // Must come first, because the lines below use controls and providers that it creates.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;
            // The subscription stays in place until UnbindFromPresentationModel removes it; each
            // "PacketSaving" event recolours the item rows.
            ApplicationEventBroker.Instance.RegisterSubscriber( "PacketSaving", HandlePacketSaving );

            // This only hooks DataBindingChanged; the control bindings themselves are attached
            // later, when the model raises that event.
            this.BindToPresentationModel();

            // A new packet starts with focus on the scheme button, and View or Modify starts on
            // the date picker.
            if ( action.Action == UserActions.New )
                this.InitialFocus = this.btnSelectNumberingScheme;
            else
                this.InitialFocus = this.dtpDocDate;
        }

        private void BindToPresentationModel()
        {
            // With no model there is nothing to listen to, and UnbindFromPresentationModel skips
            // its teardown for the same reason.
            if ( _pmodel == null )
                return;

            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void UnbindFromPresentationModel()
        {
            if ( _pmodel == null )
                return;

            // Listening stops first so that teardown cannot cause a rebind, and bindings are
            // cleared before Dispose so no control keeps reading the disposed model.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            ApplicationEventBroker.Instance.UnregisterSubscriber("PacketSaving", HandlePacketSaving);
            
            WindowsHelper.ClearDataBinding( this );

            _pmodel.Dispose();
            // Because of this null, a second call returns at the check above.
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets this method run on every DataBindingChanged, since WinForms
            // throws if a second binding is added for the same control property.
            WindowsHelper.ClearDataBinding( this );

            // The item grid shows the model's PacketItems collection directly, with an empty data
            // member.
            flexItems.SetDataBinding(_pmodel.PacketItems, "");

            WindowsHelper.AddDataBinding( this.txtId, _pmodel, "Text", "PacketDocId" );
            WindowsHelper.AddDataBinding( this.txtDocNo, _pmodel, "Text", "PacketNo" );

            // A dotted path such as OutStockPoint.StockPointName reads a property of a nested
            // object on the model.
            WindowsHelper.AddDataBinding( this.txtOutwardStockPoint, _pmodel, "Text", "OutStockPoint.StockPointName" );
            WindowsHelper.AddDataBinding( this.txtInStockPoint, _pmodel, "Text", "InStockPoint.StockPointName" );
            WindowsHelper.AddDataBinding( this.txtReplSource, _pmodel, "Text", "ReplenishmentSource.ReplenishmentSourceName" );

            // The format is set before the value binding so the bound date appears in the
            // application's short date format.
            this.dtpDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding( this.dtpDocDate, _pmodel, "Value", "PacketDate", true );

            WindowsHelper.AddDataBinding( this.txtRemarks, _pmodel, "Text", "Remarks" );

            // Display and value members are the same field, so the text the user picks is also the
            // value written back to SelectedPKTCreationMode.
            cmbPacketCreationMode.DataSource = _pmodel.PacketCreationModeList;
            cmbPacketCreationMode.DisplayMember = "PacketCreationMode";
            cmbPacketCreationMode.ValueMember = "PacketCreationMode";
            cmbPacketCreationMode.DataBindings.Add("SelectedValue", _pmodel, "SelectedPKTCreationMode");
            cmbPacketCreationMode.DataBindings.Add("Enabled", _pmodel, "SelectedPKTCreationModeEnabled");

            // One SaveEnabled flag switches OK, item select, search and remove, and the stock
            // point and replenishment source lookups on or off together.
            WindowsHelper.AddDataBinding(this.btnOK, _pmodel, "Enabled", "SaveEnabled");

            // to disable 'select item' button while in view mode.
            WindowsHelper.AddDataBinding(this.btnSelectItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSearchItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnRemoveItem, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(this.btnSelectStockPoint, _pmodel, "Enabled", "SaveEnabled");

            WindowsHelper.AddDataBinding(this.btnSelectNumberingScheme, _pmodel, "Enabled", "DocNumberingLookupEnabled");

            WindowsHelper.AddDataBinding(this.txtTransferOrder, _pmodel, "Text", "SelectedTransferOrder");
            WindowsHelper.AddDataBinding(this.txtPacketStatus, _pmodel, "Text", "PacketStatusDisplay");
            WindowsHelper.AddDataBinding(this.txtPacketSendingStatus, _pmodel, "Text", "PacketSentStatusDisplay");
            WindowsHelper.AddDataBinding(this.btnPost, _pmodel, "Enabled", "PostEnabled");
            // The GRT Advice lookup and its clear button share one flag, so both are on or both
            // are off.
            WindowsHelper.AddDataBinding(this.btnLookupTransferOrder, _pmodel, "Enabled", "TransferOrderLookupEnabled");
            WindowsHelper.AddDataBinding(this.btnClear, _pmodel, "Enabled", "TransferOrderLookupEnabled");
            WindowsHelper.AddDataBinding( this.btnSelectReplenishmentSource, _pmodel, "Enabled", "SaveEnabled" );

            // The two note labels sit almost at the same spot on the page; the model's two caption
            // flags decide which one is visible.
            WindowsHelper.AddDataBinding(this.lblTO, _pmodel, "Visible", "AgainstGRTCaptionVisible");
            WindowsHelper.AddDataBinding(this.lblAdhoc, _pmodel, "Visible", "AdhocCaptionVisible");

            WindowsHelper.AddDataBinding(this.dtpDocDate, _pmodel, "Enabled", "PacketDateEnabled");

            // Binding DisplayName lets the view's title follow the model's value.
            this.DataBindings.Add("DisplayName", _pmodel, "DisplayName");
        }

        public override bool IsDirty 
        { 
            // This reads the model directly, so it depends on _pmodel still being set, which holds
            // only until the view closes.
            get { return _pmodel.IsDirty; }
        }

        protected override void ViewPart_Closing()
        {
            // Closing runs the full teardown: broker unsubscription, binding removal and model
            // disposal.
            this.UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            try
            {
                // With a null action the model is neither created nor loaded.
                if (_action != null)
                {
                    switch (_action.Action)
                    {
                        case UserActions.New:
                            _pmodel.New();
                            break;
                        case UserActions.View:
                            // View and Modify load the packet the same way; in this class they
                            // differ only in that a successful OK removes the view for Modify.
                            _pmodel.Get((FilterCriteria)_action.ActionData);
                            break;
                        case UserActions.Modify:
                            _pmodel.Get((FilterCriteria)_action.ActionData);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The policy decides whether the exception is rethrown; the bare throw keeps the
                // original stack trace, and every handler below follows the same pattern.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }


        /// <summary>
        /// Region and action registration hooks from ViewPart are left empty for this view.
        /// </summary>
        protected override void Register_Regions()
        {
        }

        protected override void Unregister_Regions()
        {
        }

        protected override void Register_Actions()
        {
        }

        #region OverrideCancelButton

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through the Cancel button, so closing by keyboard takes the same path as
            // clicking it.
            if (e.KeyCode == Keys.Escape)
                this.btnCancel.PerformClick();
        }
        #endregion OverrideCancelButton

        #region event handlers
        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Removes this view from its host region, passing true where the OK path passes
            // nothing.
            HostRegion.RemoveView( RegisteredName, true );
        }

        void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            // Each model notification rebuilds every binding from scratch.
            SetDataBinding();   
        }

        private void btnStockPointLookUp_Click(object sender, EventArgs e)
        {
            try
            {
                // The designer wires btnSelectStockPoint to this handler; it looks up the out
                // stock point.
                _pmodel.LookupOutStockPoint();
            }
            catch ( Exception ex )
            {
                bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
                if ( rethrow )
                    throw;
            }
        }

        private void btnSelectNumberingScheme_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupDocScheme();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result leaves the tab, focus and view exactly as they were.
                bool success = _pmodel.Save();

                if ( !success )
                    return;

                // After a save the view returns to the first tab and the date picker; for Modify
                // the view is then removed, and for New or View it stays open.
                this.tabctlPacket.SelectedTab = this.tabctlPacket.TabPages[0];
                this.dtpDocDate.Focus();
                if ( _action.Action == UserActions.Modify )
                    HostRegion.RemoveView( RegisteredName );
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnScanItems_Click(object sender, EventArgs e)
        {
            try
            {
                // After scanning, if the grid has data rows but no current row (Row is -1), the
                // first row after the fixed rows becomes current; for example, with one fixed row
                // and three items, Row is set to 1.
                _pmodel.ShowItemScanUI();
                if (flexItems.Rows.Count > flexItems.Rows.Fixed && flexItems.Row == -1)
                    flexItems.Row = flexItems.Rows.Fixed;
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSelectItem_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ShowItemSelectionUI();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnRemoveItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Drawing on the parent form is paused during removal, and the finally block
                // resumes it even when RemoveItem throws.
                WindowsHelper.SuspendDrawing( ParentForm );
                _pmodel.RemoveItem();
            }
            catch ( Exception ex )
            {
                bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
                if ( rethrow )
                    throw;
            }
            finally
            {
                WindowsHelper.ResumeDrawing( ParentForm );
            }
        }

        private void btnSelectReplenishmentSource_Click( object sender, EventArgs e )
        {
            try
            {
                _pmodel.LookupReplenishmentSource();
            }
            catch ( Exception ex )
            {
                bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
                if ( rethrow )
                    throw;
            }
        }

        private void btnPost_Click(object sender, EventArgs e)
        {
            try
            {
                // The button's Enabled state comes from the model's PostEnabled flag.
                _pmodel.Post(false);
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnLookupTransferOrder_Click(object sender, EventArgs e)
        {
            try
            {
               // The selected GRT Advice appears in txtTransferOrder through the
               // SelectedTransferOrder binding.
               _pmodel.LookupTransferOrder();
            }
            catch ( Exception ex )
            {
                bool rethrow = ExceptionPolicy.HandleException( ex, "WinFormUIPolicy" );
                if ( rethrow )
                    throw;
            }
        }


        void HandlePacketSaving(object sender, GlobalEventArgs e)
        {
            try
            {
                 // Assumes the first two grid rows are header rows. Each row's SerialNo is looked
                 // up in the payload and the row itself is restyled.
                 foreach (Row row in flexItems.Rows)
                {
                    if (row.Index < 2)
                        continue;

                    // SerialNo is converted to an int and used as the key into the payload.
                    int index = Convert.ToInt32(flexItems.GetData(row.Index, "SerialNo"));

                    // A null or EventArgs.Empty payload resets each row to black on white; for
                    // example, with payload keys {3}, the row whose SerialNo is 3 turns red on
                    // beige and the other rows turn black on white.
                    if (e.EventData != null && e.EventData != EventArgs.Empty)
                    {
                        // Any other payload type makes this cast throw; the empty catch then ends
                        // the loop, and later rows keep their previous colours.
                        Dictionary<int, string> dict = (Dictionary<int, string>)e.EventData;

                        if (dict.ContainsKey(index))
                        {
                            row.StyleNew.BackColor = Color.Beige;
                            row.StyleNew.ForeColor = Color.Red;
                        }
                        else
                        {
                            row.StyleNew.BackColor = Color.White;
                            row.StyleNew.ForeColor = Color.Black;
                        }
                    }
                    else
                    {
                        row.StyleNew.BackColor = Color.White;
                        row.StyleNew.ForeColor = Color.Black;
                    }
                }
            }
            catch
            {
            }
        }

        private void btnRemoveAllItems_Click(object sender, EventArgs e)
        {
            try
            {
                // Asks the model to clear the packet's whole item list in one call.
                _pmodel.RemoveAllitems();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears the chosen GRT Advice on the model; the bound text box shows the change.
                _pmodel.ResetSelectedGRTAdvice();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }

        private void btnSearchItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts the model's item search by name, the second way to add items besides
                // Select Item.
                _pmodel.SearchItem();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                    throw;
            }
        }
        #endregion event handlers
    }
}
