/*
 * Shows the list of stock audit plans, lets the user filter it and opens the selected plan. The
 * "AuditPlanList" configuration is read when binding. The first read of List loads the rows with
 * the configured criteria. A FilterCriteriaChanged broadcast for that same list reloads them with
 * the user's criteria. Moving the current row records the selected AuditPlanId, which View uses to
 * open the plan editor in the root window. On dispose the filter panel, the broker subscription
 * and the plan model are all released.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Data;
using VeldeBex.EventBroker;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Types.Lists;
using VeldeBex.Unity;
using VeldeBex.Utilities;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace IXLEDEX.StockAudit.UI.Presentation
{
    public class StockAuditPlanListPresentation : PresentationModelBase
    {
        #region _Constructors

        public StockAuditPlanListPresentation(IStockAuditPlan stockAuditModel)
        {
            // This presentation owns the model it is given: UnbindFromDomainModels disposes it.
            _stockAuditPlan = stockAuditModel;

            DisplayName = "Stock Audit Plan List";

            _stockAuditPlanListBindingSource = new BindingSource();


            // Keeps _selectedStockAuditPlanId in step with the current row of the binding source.
            _stockAuditPlanListBindingSource.CurrentChanged += new EventHandler(_stockAuditListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));


            // The filter builder, the list configuration and the filter handler all use the same
            // "AuditPlanList" short code, so they must stay in step.
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("AuditPlanList");
            // This sets listConfig. List and PrepareList use it without a null check, so a null
            // model leaves them with nothing to read.
            BindToDomainModels();
        }

        #region Destructor

        protected override void OnDispose()
        {
            // The filter builder's UI control is disposed before the presenter itself.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();

            // Removing the handler with a new delegate works because delegates are equal when they
            // have the same target and method.
            _stockAuditPlanListBindingSource.CurrentChanged -= new EventHandler(_stockAuditListBindingSource_CurrentChanged);
            _stockAuditPlanListBindingSource = null;
             ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));
           
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion

        #endregion

        #region _Business Properties

        public BindingSource List
        {
            get
            {
                // The load happens only on the first read. Later reloads come from
                // HandleFilterCriteriaChanged, not from here.
                if (_stockAuditPlanList == null)
                {
                    PrepareList(listConfig.Criteria);
                    this.OnDataBindingChanged();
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

        #region _PublicMethods
        // Opens the selected stock audit plan
        public void View()
        {
            // A value of 0 means no row has been selected yet, or the selected row had no usable
            // AuditPlanId, and in that case View does nothing.
            if (_selectedStockAuditPlanId > 0)
            {
                FilterCriteria criteria = null;
                UserAction action = null;

                // For plan 42 the criteria text is "AuditPlanId = 42". It is wrapped in an Edit
                // action and passed to StockAuditPlanUI as the "action" constructor parameter.
                criteria = new FilterCriteria("AuditPlanId = " + _selectedStockAuditPlanId);
                action = new UserAction(UserActions.Edit, criteria);

                ViewPart stockAuditView = AppContext.UnityContainer.Resolve<StockAuditPlanUI>
                                                    (new ParameterOverride("action", action));

                // The view is added to the root window region under "StockAuditPlanView" and then
                // shown by that same name.
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow)
                                        .AddView(stockAuditView, "StockAuditPlanView");

                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow)
                                        .ShowView("StockAuditPlanView");
            }
        }


        #region _Filtercriteria Related Methods

        public void NewFilterCriteria(Panel panel)
        {
            // The filter builder is loaded before its UI is docked to the left and placed in the
            // caller's panel.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            this._listFilterCriteriaBuilderManagerPresenter.UI.Dock = System.Windows.Forms.DockStyle.Left;
            panel.Controls.Add(this._listFilterCriteriaBuilderManagerPresenter.UI);
        }
        #endregion 
        #endregion

        #region _Private Methods

        #region _BindingSource & Evenots

        protected override void BindToDomainModels()
        {
            if (this._stockAuditPlan != null)
            {
                listConfig = BusinessListConfigReader.GetListConfiguration("AuditPlanList");
            }
        }
        protected override void UnbindFromDomainModels()
        {
            if (this._stockAuditPlan != null)
            {
                ((IDisposable)this._stockAuditPlan).Dispose();
                this._stockAuditPlan = null;
            }
        }
        #endregion

        private void _stockAuditListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_stockAuditPlanListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_stockAuditPlanListBindingSource.Current).Row;
                // A null or unconvertible AuditPlanId gives 0, which View treats as no selection.
                _selectedStockAuditPlanId = DBValueToCLRConverter.ToInt(row["AuditPlanId"], 0);
                OnPropertyChanged("SelectedAuditPlanId");
            }
        }

         //Find all stock audit plan based on passed criteria

        private void PrepareList(FilterCriteria criteria)
        {

            // A null criteria falls back to the configured default. The first load from List
            // passes that same default anyway.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _stockAuditPlanList = _stockAuditPlan.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _stockAuditPlanList = _stockAuditPlan.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            
                // Only the first table is used. Each column takes its caption, format and width
                // from the configuration; checkbox columns are forced to boolean and hidden
                // columns are marked not visible.
                foreach (DataColumn col in _stockAuditPlanList.Tables[0].Columns)
                {
                    col.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                    col.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));

                    if (listConfig.IsCheckboxFormat(col.ColumnName))
                        col.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

                    if (!listConfig.IsColumnVisible(col.ColumnName))
                        col.AddColumnProperty(ExtendedColumnProperties.Visible, false);

                    col.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
                }

                // The table is marked read-only and keyed on AuditPlanId, which is the same column
                // the row selection reads.
                _stockAuditPlanList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
                _stockAuditPlanList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
                _stockAuditPlanList.Tables[0].SetPrimaryKey("AuditPlanId");
                
            

            // Assigning the new table replaces the old data source, so bound grids show the
            // reloaded rows.
            _stockAuditPlanListBindingSource.DataSource = _stockAuditPlanList.Tables[0];
        }
        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The event data is cast to ListFilterInfo, and broadcasts for other lists are ignored
            // by the short code check.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;

            if (filterInfo.ListShortCode == "AuditPlanList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The row count is written back into the shared event data, so the publisher can
                // see how many plans matched.
                filterInfo.RecordCount = _stockAuditPlanList.Tables[0].Rows.Count;
            }
        }

        #endregion

        #region _Fields

        private IStockAuditPlan _stockAuditPlan;
        /// <summary>
        /// Stays null until the first load, which is how List tells whether the rows are loaded.
        /// </summary>
        private DataSet _stockAuditPlanList;
        private BindingSource _stockAuditPlanListBindingSource;
        private int _selectedStockAuditPlanId;

        // Configuration of a business list to be displayed in the UI
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;
        #endregion
    }
}
