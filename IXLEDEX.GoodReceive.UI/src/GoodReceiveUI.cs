/*
 * Connects a goods-receive document screen to a GoodReceivePresentation model and hands each
 * button click to a model method. The constructor only subscribes to the model's
 * DataBindingChanged event. Each time that event fires, SetDataBinding clears every binding and
 * rebinds the text fields, date and number editors, both grids and the buttons' Enabled states to
 * model properties. ViewPart_Showing starts the model with New or Get according to the user
 * action, and closing unsubscribes, clears the bindings and disposes the model. Every click
 * handler except cancel passes exceptions to the "WinFormUIPolicy" exception policy and rethrows
 * only when the policy says so.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using C1.Win.C1Input;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using IXLEDEX.GoodReceive.UI.Presentation;

namespace IXLEDEX.GoodReceive.UI
{
    public partial class GoodReceiveUI : ViewPart
	{
		/// <summary>
		/// The view owns this model: UnbindFromPresentationModel disposes it and sets it to null
		/// when the view closes.
		/// </summary>
		GoodReceivePresentation _pmodel = null;
        /// <summary>
        /// Decides what ViewPart_Showing loads and whether a successful OK closes the view.
        /// </summary>
        UserAction _action;
        bool _loaded = false;

        /// <summary>
        /// Read once in the constructor. When false, SetDataBinding never binds the summary amount
        /// and quantity editors, so they stay empty.
        /// </summary>
        bool _canReadPrice = false;

        #region Constructors


        public GoodReceiveUI(GoodReceivePresentation pmodel, UserAction action)
            : base()
        {
            // Must run first, because the InitialFocus assignments below refer to controls it
            // creates.
            InitializeComponent();

            _pmodel = pmodel;
            _action = action;

            //set up data bindings
            BindToPresentationModel();

            //set focus to the first control
            if (action.Action == UserActions.New)
                this.InitialFocus = btnSelectNumberingScheme;
            else
                this.InitialFocus = dtpDocDate;

            // SetDataBinding reads this flag on every rebind, so the value taken here applies for
            // the whole life of the view.
            _canReadPrice = _pmodel.CanReadPrice();
        }

        #endregion

        #region Data Bindings


        #region Presentation Model binding


        private void BindToPresentationModel()
        {
            // A missing model leaves the view unsubscribed, so SetDataBinding is never called and
            // no control is bound.
            if (_pmodel == null) return;

            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null) return;

            // The handler is removed before the bindings are cleared so that a late
            // DataBindingChanged cannot rebind controls to a model that is about to be disposed.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);

            WindowsHelper.ClearDataBinding(this);

            _pmodel.Dispose();
            // Setting the field to null makes a second call return at the guard above instead of
            // disposing the model twice.
            _pmodel = null;
        }

        /// <summary>
        /// Can be called many times, once per DataBindingChanged, because it starts by removing all
        /// existing bindings. Repeated calls therefore replace the bindings instead of stacking
        /// duplicates on the same control property.
        /// </summary>
        private void SetDataBinding()
        {
            // ensure all databindings has been removed
            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(txtId, _pmodel, "Text", "GRCId");
            WindowsHelper.AddDataBinding(txtDocNo, _pmodel, "Text", "DocNo");

            // The display format is set before binding so that the first value pushed into the
            // editor already uses it.
            dtpDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(dtpDocDate, _pmodel, "Value", "DocDate", true);
            WindowsHelper.AddDataBinding(txtStatus, _pmodel, "Text", "StatusDisplay");

            // Dotted paths such as "RefAdvice.DocNo" bind through the nested object. This text box
            // and txtGRAdviceDocNo in the summary show the same document number.
            WindowsHelper.AddDataBinding(txtRefGRAdviceDocNo, _pmodel, "Text", "RefAdvice.DocNo");
            WindowsHelper.AddDataBinding(txtReceiveStockPoint, _pmodel, "Text", "ReceiveStockPoint.StockPointName");
            WindowsHelper.AddDataBinding(txtDamagedStockPoint, _pmodel, "Text", "DamageStockPoint.StockPointName");
            WindowsHelper.AddDataBinding(txtRemarks, _pmodel, "Text", "Remarks");

			WindowsHelper.AddDataBinding(txtGRAdviceId, _pmodel, "Text", "RefAdvice.GRCAdviceDocId");
            WindowsHelper.AddDataBinding(txtGRAdviceDocNo, _pmodel, "Text", "RefAdvice.DocNo");
            WindowsHelper.AddDataBinding(txtReplenishFrom, _pmodel, "Text", "RefAdvice.ReplenishFrom");
            txtGRAdviceDocDate.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(txtGRAdviceDocDate, _pmodel, "Value", "RefAdvice.DocDate", true);

            txtGRCPacketCount.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
            WindowsHelper.AddDataBinding(txtGRCPacketCount, _pmodel, "Value", "GRCPacketCount", true);
            txtGRCItemCount.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
            WindowsHelper.AddDataBinding(txtGRCItemCount, _pmodel, "Value", "GRCItemCount", true);

            txtPostedOn.CustomFormat = VeldeBex.AppContext.ShortDateFormat;
            WindowsHelper.AddDataBinding(txtPostedOn, _pmodel, "Value", "ClosedOn", true);
            WindowsHelper.AddDataBinding(txtPostedBy, _pmodel, "Text", "ClosedBy.Name");

            // Both grids bind straight to the model's collections with an empty data member, so
            // the grids show whatever those lists hold after each rebind.
            flexPackets.SetDataBinding(_pmodel.GRCPackets, "");
            flexItems.SetDataBinding(_pmodel.GRCItems, "");

            // SaveEnabled drives OK, both stock point lookups, packet reconcile, packet removal
            // and the document date. ItemReconcileEnabled separately drives item reconcile and
            // packet editing.
            WindowsHelper.AddDataBinding(btnOK, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnReceiveStockPointLookUp, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnDamagedStockPointLookup, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnReconcilePackets, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(btnReconcileItems, _pmodel, "Enabled", "ItemReconcileEnabled");
            WindowsHelper.AddDataBinding(btnEditPackets, _pmodel, "Enabled", "ItemReconcileEnabled");
            WindowsHelper.AddDataBinding(btnRemovePacket, _pmodel, "Enabled", "SaveEnabled");
            WindowsHelper.AddDataBinding(dtpDocDate, _pmodel, "Enabled", "SaveEnabled");

            // Binds the view's own DisplayName, so the host shows the title the model supplies.
            WindowsHelper.AddDataBinding(this, _pmodel, "DisplayName", "DisplayName");
            WindowsHelper.AddDataBinding(btnSelectNumberingScheme, _pmodel, "Enabled", "DocNumberingLookupEnabled");

            WindowsHelper.AddDataBinding(btnRefGRAdviceLookup, _pmodel, "Enabled", "RefAdviceLookupEnabled");

            //item details
            if (_canReadPrice)
            {
                // The three amounts use the amount format and the three quantities below use the
                // quantity format. All six are bound only when prices may be read.
                txtReceiveAmount.CustomFormat = VeldeBex.AppContext.NumberFormatAmount;
                WindowsHelper.AddDataBinding(txtReceiveAmount, _pmodel, "Value", "ReceiveAmount", true);
                txtDamageAmount.CustomFormat = VeldeBex.AppContext.NumberFormatAmount;
                WindowsHelper.AddDataBinding(txtDamageAmount, _pmodel, "Value", "DamageAmount", true);
                txtShortExcessAmount.CustomFormat = VeldeBex.AppContext.NumberFormatAmount;
                WindowsHelper.AddDataBinding(txtShortExcessAmount, _pmodel, "Value", "ShortExcessAmount", true);

                txtReceiveQty.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
                WindowsHelper.AddDataBinding(txtReceiveQty, _pmodel, "Value", "ReceiveQty", true);
                txtDamageQty.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
                WindowsHelper.AddDataBinding(txtDamageQty, _pmodel, "Value", "DamageQty", true);
                txtShortExcessQty.CustomFormat = VeldeBex.AppContext.NumberFormatQuantity;
                WindowsHelper.AddDataBinding(txtShortExcessQty, _pmodel, "Value", "ShortExcessQty", true);
            }
        }


        /// <summary>
        /// The only caller of SetDataBinding: the view rebinds only when the model raises this
        /// event.
        /// </summary>
        private void _pmodel_DataBindingChanged(object sender, EventArgs e)
        {
            SetDataBinding();
        }

        #endregion
        #endregion

        #region Window state


		public override bool IsDirty
		{
			get
			{
				// Dirty state belongs entirely to the model; the view keeps none of its own.
				return _pmodel.IsDirty;
			}
		}

        #endregion

        #region View Lifecycle handling

        #region Container Hook Methods

        /// <summary>
        /// Handles the Closing event of the view host.
        /// </summary>
        protected override void ViewPart_Closing()
        {
            // This is the single teardown point, so the model is disposed when the view closes.
            UnbindFromPresentationModel();
        }

        protected override void ViewPart_Showing()
        {
            // Modify and Verify both load an existing document with Get, casting ActionData to
            // FilterCriteria, so ActionData must hold that type for those actions. New creates a
            // blank document. Any other action, or a null action, loads nothing.
            if (_action != null)
            {
                switch (_action.Action)
                {
                    case UserActions.New:
                        _pmodel.New();
                        break;
                    case UserActions.Modify:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                    case UserActions.Verify:
                        _pmodel.Get((FilterCriteria)_action.ActionData);
                        break;
                }
            }
        }

        #endregion

        #endregion

        #region Child View Management

        /// <summary>
        /// The region and action hooks are left empty because this view registers no child views or
        /// actions.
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

        #endregion

        #region Windows Base methods

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape does the same as clicking Cancel.
            if(e.KeyCode == Keys.Escape)
                cmdCancel_Click(btnCancel, EventArgs.Empty);
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Unlike the other handlers, this one has no exception policy wrapper, so a failure
            // here propagates to the caller.
            this.HostRegion.RemoveView(this.RegisteredName, true);
        }

        #endregion

        private void btnRefGRAdviceLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupAdvice();
            }
            catch (Exception ex)
            {
                // HandleException reports whether the policy wants the exception rethrown. The
                // bare throw keeps the original stack trace.
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnReceiveStockPointLookUp_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupReceiveStockPoint();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnDamagedStockPointLookup_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.LookupDamageStockPoint();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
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
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnReconcilePackets_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ReconcilePackets();

                // After reconciling, if a grid has data rows below its fixed header rows but no
                // current row (-1), the first data row is selected. For example, with Fixed = 1
                // and Count = 4, Row becomes 1. With Count = 1 the grid has only headers, so
                // nothing is selected.
                if (flexPackets.Rows.Count > flexPackets.Rows.Fixed &&
                    flexPackets.Row == -1) flexPackets.Row = flexPackets.Rows.Fixed;

                if (flexItems.Rows.Count > flexItems.Rows.Fixed &&
                    flexItems.Row == -1)
                {
                    flexItems.Row = flexItems.Rows.Fixed;
                }
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnReconcileItems_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same model call as Edit Packet but passes false. Edit Packet passes
                // true.
                _pmodel.ReconcileItems(false);

                if (flexPackets.Rows.Count > flexPackets.Rows.Fixed &&
                    flexPackets.Row == -1) flexPackets.Row = flexPackets.Rows.Fixed;

                if (flexItems.Rows.Count > flexItems.Rows.Fixed &&
                    flexItems.Row == -1) flexItems.Row = flexItems.Rows.Fixed;
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Save assigns this through its out parameter, so the initial false is always
                // overwritten.
                bool saved = false;

                //save document
                _pmodel.Save(out saved);

                if (saved)
                {
                    // On success the Document tab is shown and the date is focused for the next
                    // entry. On failure the Packets tab (index 1) is shown instead.
                    tabctlGRC.SelectedTab = tabctlGRC.TabPages[0];
                    this.dtpDocDate.Focus();
                }
                else
                    tabctlGRC.SelectedTab = tabctlGRC.TabPages[1];

                // Only a successful save goes on to the close step. A new document stays open
                // after saving.
                if (!saved)
                {
                    return;
                }

                //close document if called from the search screen
                //otherwise, remain open for next doument
                if (_action.Action == UserActions.Modify)
                    this.HostRegion.RemoveView(this.RegisteredName);
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnPostInventory_Click(object sender, EventArgs e)
        {
            try
            {
                // The true value is replaced, because Post must assign its out parameter before
                // returning.
                bool posted = true;

                //post document
                _pmodel.Post(out posted);

                // A failed post switches to the Packets tab. A successful post leaves the tab and
                // the view as they are.
                if (!posted)
                    tabctlGRC.SelectedTab = tabctlGRC.TabPages[1];
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnRemovePacket_Click(object sender, EventArgs e)
        {
            try
            {
                // No grid row is passed in, so the model decides which packet is removed.
                _pmodel.RemovePacket();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

        private void btnEditPackets_Click(object sender, EventArgs e)
        {
            try
            {
                // Passing true is the only difference from Reconcile Items, which calls the same
                // method with false.
                _pmodel.ReconcileItems(true);
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow) throw;
            }
        }

    }
}
