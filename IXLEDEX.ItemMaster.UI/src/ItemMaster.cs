/*
 * A read-only item master view that shows one record across the General, Categories, Price,
 * Inventory, Additional and GST tabs, driven by an ItemMasterPresentation model. The constructor
 * caches the action and the price permission and subscribes to the model's DataBindingChanged
 * event. Whenever that event fires, SetDataBinding rebinds every control to the model. Data is
 * requested in ViewPart_Showing using the action's filter criteria. Closing unsubscribes, clears
 * the bindings and disposes the model. Focusing a row in the slab grid filters the GST detail grid
 * to that row's detail id.
 */
using System;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.Core;
using NPOS.Types;
using NPOS.Types.Security;
using IXLEDEX.ItemMaster.BusinessServices;
using IXLEDEX.ItemMaster.UI.Presentation;
using IXLEDEX.SharedUI;
using DevExpress.XtraGrid.Views.Base;

namespace IXLEDEX.ItemMaster.UI
{
    public partial class ItemMaster : ViewPart
    {
        ItemMasterPresentation _pmodel;
        UserAction _action;
        /// <summary>
        /// Read only once, in the constructor, and consulted by SetDataBinding to decide whether
        /// the last received price is bound.
        /// </summary>
        bool _canReadPrice;
        DataSet dstHSNSlabWiseDetail;
        
        public ItemMaster(ItemMasterPresentation pmodel, UserAction action)
        {
            InitializeComponent();

            _action = action;
            _pmodel = pmodel;
            // This must come after _pmodel is assigned, because it calls into the model.
            _canReadPrice = _pmodel.CanReadPrice();

            BindToPresentationModel();
        }

        private void BindToPresentationModel()
        {
            // With no model the view keeps its designer name and never subscribes, so
            // SetDataBinding is never reached.
            if (_pmodel == null)
                return;

            Name = _pmodel.DisplayName;

            // This subscription is the only route to SetDataBinding, so the controls stay empty
            // until the model raises the event.
            _pmodel.DataBindingChanged += new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
        }

        private void UnbindFromPresentationModel()
        {
            if (_pmodel == null)
                return;

            // Removing a freshly created delegate works because delegate equality compares the
            // target and the method, not the instance.
            _pmodel.DataBindingChanged -= new EventHandler<DataBindingChangedEventArgs>(_pmodel_DataBindingChanged);
            WindowsHelper.ClearDataBinding(this);

            // After this, _pmodel is null, so members that dereference it, such as IsDirty and
            // ViewPart_Showing, are valid only between construction and closing.
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void SetDataBinding()
        {
            // Clearing first lets a repeated DataBindingChanged rebuild the bindings without
            // adding a second binding to a control property that is already bound.
            WindowsHelper.ClearDataBinding(this);

            WindowsHelper.AddDataBinding(this.txtItemId, _pmodel, "Text", "ItemId");
            WindowsHelper.AddDataBinding(this.txtBarCode, _pmodel, "Text", "BarCode");
            WindowsHelper.AddDataBinding(this.txtName, _pmodel, "Text", "Name");
            WindowsHelper.AddDataBinding(this.txtDivision, _pmodel, "Text", "DivisionName");
            WindowsHelper.AddDataBinding(this.txtSection, _pmodel, "Text", "SectionName");
            WindowsHelper.AddDataBinding(this.txtDepartment, _pmodel, "Text", "DepartmentName");
            WindowsHelper.AddDataBinding(this.txtArticle, _pmodel, "Text", "ArticleName");
            WindowsHelper.AddDataBinding(this.txtArticleId, _pmodel, "Text", "ArticleId");
            WindowsHelper.AddDataBinding(this.txtDivisionAlias, _pmodel, "Text", "DivisionAlias");
            WindowsHelper.AddDataBinding(this.txtSectionAlias, _pmodel, "Text", "SectionAlias");
            WindowsHelper.AddDataBinding(this.txtDepartmentAlias, _pmodel, "Text", "DepartmentAlias");
            WindowsHelper.AddDataBinding(this.chkExtinct, _pmodel, "Checked", "ExtinctChecked");

            #region Additional Tab
            WindowsHelper.AddDataBinding(this.txtCategory1, _pmodel, "Text", "Category1");
            WindowsHelper.AddDataBinding(this.txtCategory2, _pmodel, "Text", "Category2");
            WindowsHelper.AddDataBinding(this.txtCategory3, _pmodel, "Text", "Category3");
            WindowsHelper.AddDataBinding(this.txtCategory4, _pmodel, "Text", "Category4");
            WindowsHelper.AddDataBinding(this.txtCategory5, _pmodel, "Text", "Category5");
            WindowsHelper.AddDataBinding(this.txtCategory6, _pmodel, "Text", "Category6");
            WindowsHelper.AddDataBinding(this.txtCategory7, _pmodel, "Text", "Category7");
            WindowsHelper.AddDataBinding(this.txtCategory8, _pmodel, "Text", "Category8");

            WindowsHelper.AddDataBinding(this.txtDescription1, _pmodel, "Text", "Description1");
            WindowsHelper.AddDataBinding(this.txtDescription2, _pmodel, "Text", "Description2");
            WindowsHelper.AddDataBinding(this.txtDescription3, _pmodel, "Text", "Description3");
            WindowsHelper.AddDataBinding(this.txtDescription4, _pmodel, "Text", "Description4");
            WindowsHelper.AddDataBinding(this.txtDescription5, _pmodel, "Text", "Description5");
            WindowsHelper.AddDataBinding(this.txtDescription6, _pmodel, "Text", "Description6");
            WindowsHelper.AddDataBinding(this.txtNumber1, _pmodel, "Text", "Number1");
            WindowsHelper.AddDataBinding(this.txtNumber2, _pmodel, "Text", "Number2");
            WindowsHelper.AddDataBinding(this.txtNumber3, _pmodel, "Text", "Number3");
            #endregion

            WindowsHelper.AddDataBinding(this.txtMRP, _pmodel, "Text", "MRP");
            WindowsHelper.AddDataBinding(this.txtRSP, _pmodel, "Text", "RSP");
            WindowsHelper.AddDataBinding(this.txtPriceChangeLimit, _pmodel, "Text", "PriceChangeLimit");

            // Without price read permission, txtLRP is left unbound and keeps whatever text it
            // already has, which is empty from the designer.
            if (_canReadPrice)
                WindowsHelper.AddDataBinding(this.txtLRP, _pmodel, "Text", "LRP");

            WindowsHelper.AddDataBinding(this.chkAllowPriceChangeInPOS, _pmodel, "Checked", "AllowPriceChangeInPOS");
            WindowsHelper.AddDataBinding(this.txtTaxName, _pmodel, "Text", "TaxName");
            WindowsHelper.AddDataBinding(this.chkIsPriceIncludesTax, _pmodel, "Checked", "IsPriceIncludesTax");

            WindowsHelper.AddDataBinding(this.txtUOM, _pmodel, "Text", "UOM");
            WindowsHelper.AddDataBinding(this.txtScanUnit, _pmodel, "Text", "ScanUnit");
            WindowsHelper.AddDataBinding(this.txtNegativeStockAlert, _pmodel, "Text", "NegativeStockAlert");

            // The format is assigned before each date binding so that the bound value is displayed
            // with the application's short date-time format.
            txtLastReceivedOn.CustomFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            WindowsHelper.AddDataBinding(this.txtLastReceivedOn, _pmodel, "Value", "LastReceivedOn", true);

            txtLastReturnedOn.CustomFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            WindowsHelper.AddDataBinding(this.txtLastReturnedOn, _pmodel, "Value", "LastReturnedOn", true);

            txtLastSaleOn.CustomFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            WindowsHelper.AddDataBinding(this.txtLastSaleOn, _pmodel, "Value", "LastSaleOn", true);

            txtLastAdjustmentOn.CustomFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            WindowsHelper.AddDataBinding(this.txtLastAdjustmentOn, _pmodel, "Value", "LastAdjustmentOn", true);

            txtLastModifiedOn.CustomFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            WindowsHelper.AddDataBinding(this.txtLastModifiedOn, _pmodel, "Value", "LastModifiedOn", true);

            txtCreatedOn.CustomFormat = VeldeBex.AppContext.ShortDateTimeFormat;
            WindowsHelper.AddDataBinding(this.txtCreatedOn, _pmodel, "Value", "CreatedOn", true);

            WindowsHelper.AddDataBinding(this.txtReturnBehaviour, _pmodel, "Text", "POSReturnBehaviourDisplay");
            // The label's visibility follows a model flag, so the "non-inventory item" notice
            // appears only when the model says so.
            WindowsHelper.AddDataBinding(this.lblnonInventoryItem, _pmodel, "Visible", "NonInventoryItemVisible");

            WindowsHelper.AddDataBinding(this.txtHSNCode, _pmodel, "Text", "HSNSACCode");
            WindowsHelper.AddDataBinding(this.txtHSNDesc, _pmodel, "Text", "HSNSACDescription");

            // The view's DisplayName is bound to the model, in addition to Name being copied once
            // in BindToPresentationModel.
            DataBindings.Add("DisplayName", _pmodel, "DisplayName");

            // Each grid is assigned only when its model table exists. Otherwise the grid keeps its
            // previous data source.
            if (_pmodel.HSNSACDetail != null)
                grdSlab.DataSource = _pmodel.HSNSACDetail;

            if (_pmodel.HSNSACSlabDetail != null)
                grdGstdet.DataSource = _pmodel.HSNSACSlabDetail;
        }

        public override bool IsDirty
        {
            get
            {
                // This reads the model directly, with no null check.
                return _pmodel.IsDirty;
            }
        }

        protected override void ViewPart_Showing()
        {
            // ActionData is cast to FilterCriteria, so an action carrying any other non-null type
            // throws InvalidCastException here.
            _pmodel.Get((FilterCriteria)_action.ActionData);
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

        /// <summary>
        /// The ProcessParentKeyDownEvent of ViewPart is overridden here to push the key press events received from the Shell.
        /// This overidden implementaion also allows to handle the individual keys at run time
        /// In this implementation, the Esc key press is captured.
        /// </summary>
        /// <param name="sender">The shell object</param>
        /// <param name="e">KeyEventArgs</param>
        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape is routed through the Cancel button, so it runs the same cmdCancel_Click
            // handler as a mouse click.
            if (e.KeyCode == Keys.Escape)
                btnCancel.PerformClick();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // The view removes itself from its host region under the name it was registered with.
            HostRegion.RemoveView(RegisteredName);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        private void txtLastModifiedOn_TextChanged(object sender, EventArgs e)
        {

        }

        private void gvSlab_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // GetFocusedDataRow returns null when no data row is focused, for example in an empty
            // grid. The handler then leaves the detail grid untouched.
            DataRow dr = gvSlab.GetFocusedDataRow();
            if (dr == null)
                return;

            // DBValueToCLRConverter substitutes the given default for database nulls, so a null
            // HSNSACDetailId becomes "" and a null Slabappl becomes 0.
            string HSNSACDetailId = DBValueToCLRConverter.ToString(dr["HSNSACDetailId"], "");
            int Slabappl = DBValueToCLRConverter.ToInt(dr["Slabappl"],0);            
                
            // The detail grid is pointed back at the model's slab detail each time, so it always
            // shows that source before the filter is applied.
            grdGstdet.DataSource = _pmodel.HSNSACSlabDetail;

            // The id goes into the filter unquoted, so it is compared as a number. For example, id
            // 12 gives "HSNSACDetailId = 12". An empty id skips this step, leaving the previous
            // filter in force.
            if (!string.IsNullOrEmpty(HSNSACDetailId))
                _pmodel.HSNSACSlabDetail.Filter = (string.Format("HSNSACDetailId = {0}", HSNSACDetailId));
        }
    }
}
