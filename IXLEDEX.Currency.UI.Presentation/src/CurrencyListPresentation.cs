/*
 * Runs a read-only list of currencies: rows come from the currency model using the "CurrencyList"
 * list configuration, each column gets a caption, format and width, and the table is shown through
 * a BindingSource. The rows load on the first read of List. A filter-criteria broker event reloads
 * them with new criteria, and a currency-updated event merges one re-read row into the loaded
 * table. Moving the current row updates the selected currency id, which Edit uses to open a
 * currency view in the root window. Subscriptions made in the constructor are undone in OnDispose.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Lists.UI.WinForm.Presenter;
using NPOS.Types.Currency;
using IXLEDEX.Currency.Business;
using SortOrder = VeldeBex.Core.SortOrder;

namespace IXLEDEX.Currency.UI.Presentation
{
    public class CurrencyListPresentation : PresentationModelBase
    {
        private ICurrencyModel _currencyModel;
        private DataSet _currencyList;
        private BindingSource _currencyListBindingSource;
        /// <summary>
        /// Stays 0 until a row becomes current, and keeps its last value when the list empties;
        /// Edit treats 0 or less as no selection.
        /// </summary>
        private int _selectedCurrencyId;
        /// <summary>
        /// Set only by BindToDomainModels when a model is present; List, PrepareList and
        /// HandleCurrencyUpdated dereference it without a null check.
        /// </summary>
        private ConfiguredList listConfig;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public CurrencyListPresentation(ICurrencyModel currencyModel)
        {
            _currencyModel = currencyModel;
            DisplayName = "Currencies";
            _currencyListBindingSource = new BindingSource();
            // Every change of the current row refreshes SelectedCurrencyId through this handler.
            _currencyListBindingSource.CurrentChanged += new EventHandler(_currencyListBindingSource_CurrentChanged);
            ApplicationEventBroker.Instance.RegisterSubscriber("CurrencyUpdated", new EventHandler<GlobalEventArgs>(this.HandleCurrencyUpdated));
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("CurrencyList");
            // Reads the list configuration now, so it is ready before List is first read.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            // Removing a new delegate instance works because delegates for the same method and
            // target compare equal.
            _currencyListBindingSource.CurrentChanged -= new EventHandler(_currencyListBindingSource_CurrentChanged);
            _currencyListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("CurrencyUpdated", new EventHandler<GlobalEventArgs>(this.HandleCurrencyUpdated));
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<GlobalEventArgs>(this.HandleFilterCriteriaChanged));
            // Disposes the currency model and clears the reference, so no later event can reach
            // it.
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // A null table means nothing has been loaded yet, so only the first read loads
                // rows and raises the data-binding change. Later reads return the same source,
                // which filter and update events refresh in place.
                if (_currencyList == null)
                {
                    PrepareList(listConfig.Criteria);
                    OnDataBindingChanged();
                }
                return _currencyListBindingSource;
            }
        }

        public int SelectedCurrencyId
        {
            get
            {
                return _selectedCurrencyId;
            }
        }

        public void Edit()
        {
            if (_selectedCurrencyId <= 0)
                return;

            // For example, a selected id of 7 gives the criteria "CurrencyId = 7".
            FilterCriteria criteria = new FilterCriteria("CurrencyId = " + _selectedCurrencyId);
            UserAction action = new UserAction(VeldeBex.UserActions.Edit, criteria);
            // The edit action reaches the resolved CurrencyUI as its "action" constructor
            // argument.
            ViewPart view = VeldeBex.Unity.Instance.Resolve<CurrencyUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "CurrencyView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("CurrencyView");
        }

        public void NewFilterCriteria(Panel panel)
        {
            // The filter builder is loaded before its UI is docked and added to the caller's
            // panel.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public string EditButtonText
        {
            get
            {
                // The caption reads Edit for users who may edit currencies and View otherwise; the
                // ampersand marks the keyboard mnemonic.
                if (AuthorizationRules.CanEditObject(typeof(CurrencyModel)))
                    return "&Edit";
                else
                    return "&View";
            }
        }


        protected override void BindToDomainModels()
        {
            // With no model, listConfig stays null.
            if (_currencyModel == null)
                return;

            listConfig = BusinessListConfigReader.GetListConfiguration("CurrencyList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_currencyModel == null)
                return;

            _currencyModel.Dispose();
            _currencyModel = null;
        }

        private void _currencyListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the bound table has no rows.
            if (_currencyListBindingSource.Current != null)
            {
                DataRow selectedRow = ((DataRowView)_currencyListBindingSource.Current).Row;
                _selectedCurrencyId = DBValueToCLRConverter.ToInt(selectedRow["CurrencyId"], 0);
                OnPropertyChanged("SelectedCurrencyId");
            }
        }

        private void HandleCurrencyUpdated(object sender, GlobalEventArgs e)
        {
            int id;

            // The event payload is parsed from its text form, so an integer id such as 7 matches
            // and a non-numeric payload is ignored.
            if (_currencyList != null && int.TryParse(e.EventData.ToString(), out id))
            {
                FilterCriteria criteria = new FilterCriteria("CurrencyId = " + id);
                DataSet tempList = _currencyModel.GetList(listConfig.Columns, criteria, (SortOrder)null);
                // Merge matches on the "CurrencyId" primary key set in PrepareList, so the saved
                // row replaces the old one instead of being added twice. A list not yet loaded is
                // skipped; its first load reads the saved row anyway.
                _currencyList.Tables[0].Merge(tempList.Tables[0]);
            }
        }

        private void PrepareList(FilterCriteria criteria)
        {
            // With no criteria, the configured criteria are used; the configured sort order
            // applies in both branches.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _currencyList = _currencyModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _currencyList = _currencyModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);

            // Each column takes its display caption, format and width from the configuration; only
            // checkbox-format columns are forced to boolean.
            foreach (DataColumn column in _currencyList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_currencyList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The table is marked read-only and keyed on CurrencyId; HandleCurrencyUpdated relies
            // on that key for its merge.
            Utilities.AddTableProperty(_currencyList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.SetPrimaryKey(_currencyList.Tables[0], "CurrencyId");
            // Rebinding to the newly loaded table replaces whatever rows the list showed before.
            _currencyListBindingSource.DataSource = _currencyList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The cast assumes every FilterCriteriaChanged payload is a ListFilterInfo.
            ListFilterInfo filterInfo = (ListFilterInfo)e.EventData;

            // The same event serves every list, so only payloads for "CurrencyList" reload this
            // one.
            if (filterInfo.ListShortCode == "CurrencyList")
            {
                PrepareList(new FilterCriteria(filterInfo.FilterCriteria));
                // The row count is written back into the event payload, where the publisher that
                // raised it can read it.
                filterInfo.RecordCount = _currencyList.Tables[0].Rows.Count;
            }
        }
    }
}
