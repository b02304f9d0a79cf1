/*
 * Presents the read-only stock audit plan list and opens a selected plan for viewing. The `List`
 * getter loads and tags the rows on first read, and current-row changes in the `BindingSource`
 * record the selected plan id. `View` uses that id to open the plan view in the root window.
 * Unlike the audit count list, it subscribes to no broker events, and disposing releases the
 * domain model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using VeldeBex;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex.Types.Lists;
using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    public class StockAuditPlanListPresentation : VeldeBex.Core.PresentationModelBase
    {
        #region Attributes
        private IStockAuditPlan _stockAuditPlan;
        private DataSet _stockAuditPlanList;
        private BindingSource _stockAuditPlanListBindingSource;
        /// <summary>
        /// Holds the `AuditPlanId` of the current row; `View` does nothing while it is &lt;= 0.
        /// </summary>
        private int _selectedStockAuditPlanId;
        private ConfiguredList listConfig;
        #endregion

        #region Properties

        public BindingSource List
        {
            get
            {
				// Lazy load on first read, followed by `DataBindingChanged` so the view can bind
				// to the filled source.
				if (_stockAuditPlanList == null)
                {
                    PrepareList();
                    base.OnDataBindingChanged();
                }
                return _stockAuditPlanListBindingSource;
            }
        }

        public int SelectedStockAuditPlanId
        {
            get
            {
                return _selectedStockAuditPlanId;
            }
        }

        #endregion

        #region Actions

        public void View()
        {
            if (_selectedStockAuditPlanId <= 0) return;

            VeldeBex.Core.FilterCriteria c = null;
            VeldeBex.Core.UserAction action = null;
            // For plan 15 the filter is "AuditPlanId = 15".
            c = new VeldeBex.Core.FilterCriteria("AuditPlanId = " + _selectedStockAuditPlanId);

            // Uses the `View` user action, so the plan opens for viewing rather than editing.
            action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.View, c);

            // The action reaches the resolved view through its constructor parameter named
            // "action"; the region key used in `AddView` and `ShowView` must be the same.
            ViewPart p = Unity.Instance.Resolve<StockAuditPlanUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(p, "StockAuditPlanView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("StockAuditPlanView");
        }
        #endregion

        #region Constructors

        public StockAuditPlanListPresentation(IStockAuditPlan stockAuditModel)
        {
            _stockAuditPlan = stockAuditModel;
            DisplayName = "Stock Audit Plan List";

            _stockAuditPlanListBindingSource = new BindingSource();
            // This handler is removed by an equal delegate in `OnDispose`.
            _stockAuditPlanListBindingSource.CurrentChanged += new EventHandler(_stockAuditListBindingSource_CurrentChanged);

            //propagate the model
            BindToDomainModels();
        }


        #endregion

        #region Binding

        protected override void OnDispose()
        {
            _stockAuditPlanListBindingSource.CurrentChanged -= new EventHandler(_stockAuditListBindingSource_CurrentChanged);
            _stockAuditPlanListBindingSource = null;

            // Disposes the domain model and sets it to null once the binding source is detached.
            UnbindFromDomainModels();

            base.OnDispose();
        }

        protected override void BindToDomainModels()
        {
            if (_stockAuditPlan == null) return;

            // The "AuditPlanList" configuration is loaded only when a model is present;
            // `PrepareList` depends on it.
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("AuditPlanList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_stockAuditPlan == null) return;

            _stockAuditPlan.Dispose();
            _stockAuditPlan = null;            
        }

        #endregion

        #region Events
        
        private void _stockAuditListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_stockAuditPlanListBindingSource.Current != null)
            {
                DataRow currentRow = ((DataRowView)_stockAuditPlanListBindingSource.Current).Row;
                // A DB null or missing `AuditPlanId` becomes 0, which `View` treats as no
                // selection.
                _selectedStockAuditPlanId = DBValueToCLRConverter.ToInt(currentRow["AuditPlanId"], 0);
                OnPropertyChanged("SelectedStockAuditPlanId");
            }
        }
        #endregion

        #region Helpers

        private void PrepareList()
        {
            _stockAuditPlanList = _stockAuditPlan.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            foreach (DataColumn c in _stockAuditPlanList.Tables[0].Columns)
            {
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Caption, listConfig.GetCaption(c.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Format, listConfig.GetFormat(c.ColumnName));

                if (listConfig.IsCheckboxFormat(c.ColumnName))
                    VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.ForceBoolean, true);

                // Columns the configuration marks as hidden stay in the table but are flagged as
                // not visible.
                if (!listConfig.IsColumnVisible(c.ColumnName))
                    VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Visible, false);

                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(c.ColumnName));
            }
            VeldeBex.Utilities.AddTableProperty(_stockAuditPlanList.Tables[0], VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddTableProperty(_stockAuditPlanList.Tables[0], VeldeBex.ExtendedTableProperties.FilterStyle, 'D');

            // Sets `AuditPlanId` as the table's primary key.
            VeldeBex.Utilities.SetPrimaryKey(_stockAuditPlanList.Tables[0], "AuditPlanId");

            _stockAuditPlanListBindingSource.DataSource = _stockAuditPlanList.Tables[0];
        }
        #endregion
    }
}
