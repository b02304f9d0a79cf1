/*
 * Builds a read-only list of terminals for a form, tracks the selected row's TerminalId, and opens
 * the terminal view to create or edit a terminal. The list configuration is read in the
 * constructor, but the terminal data is fetched only the first time List is read; the
 * configuration supplies the columns, criteria, sort order and display properties of each column.
 * A "TerminalUpdated" broker event re-queries that one terminal and merges it into the table that
 * is already loaded. Disposal detaches both handlers, then disposes the model and sets it to null.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Security;
using System.Collections.Generic;
using NPOS.Types.Terminal;
using IXLEDEX.Terminal.Business;

namespace IXLEDEX.Terminal.UI.Presentation
{
    public class TerminalListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Supplies every query through GetList; UnbindFromDomainModels disposes it and sets it to
        /// null.
        /// </summary>
        private ITerminalModel _terminalModel;

        /// <summary>
        /// Stays null until List is first read, and HandleTerminalUpdated ignores events while it
        /// is null.
        /// </summary>
        private DataSet _terminalList;
        private BindingSource _terminalListBindingSource;
        /// <summary>
        /// Stays 0 until a row becomes current, and Edit does nothing while it is 0 or less.
        /// </summary>
        private int _selectedTerminalId;
        /// <summary>
        /// Set only when a model was passed in; PrepareList and HandleTerminalUpdated both read it.
        /// </summary>
        private ConfiguredList listConfig;

        public event EventHandler<GlobalEventArgs> TerminalDeleted;

        public TerminalListPresentation(ITerminalModel terminalModel)
        {
            _terminalModel = terminalModel;

            this.DisplayName = "Terminals";

            _terminalListBindingSource = new BindingSource();
            _terminalListBindingSource.CurrentChanged += new EventHandler(_terminalListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber("TerminalUpdated", HandleTerminalUpdated);

            // Has to run here, because the first read of List calls PrepareList, which needs
            // listConfig.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // A new delegate for the same target and method compares equal, so this removes the
            // handler attached in the constructor.
            _terminalListBindingSource.CurrentChanged -= new EventHandler(_terminalListBindingSource_CurrentChanged);
            _terminalListBindingSource = null;

            ApplicationEventBroker.Instance.UnregisterSubscriber("TerminalUpdated", HandleTerminalUpdated);

            this.UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // Only the first read queries and raises the data-binding change; later reads
                // return the same source.
                if (_terminalList == null)
                {
                    this.PrepareList();
                    this.OnDataBindingChanged();
                }

                return _terminalListBindingSource;
            }
        }

        public int SelectedTerminalId
        {
            get { return _selectedTerminalId; }
        }

        public void Add()
        {
            UserAction action = new UserAction(UserActions.Create);
            // Add resolves the view by the name "TerminalView", while Edit resolves the TerminalUI
            // type; both register the view under that key.
            ViewPart part = Unity.Instance.Resolve<ViewPart>("TerminalView", new ParameterOverride("action", action), new ParameterOverride("isBackoffice", true));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(part, "TerminalView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("TerminalView");
        }

        public void Edit()
        {
            if (_selectedTerminalId > 0)
            {
                // For example, an id of 7 gives the filter "TerminalId = 7".
                FilterCriteria criteria = new FilterCriteria("TerminalId = " + _selectedTerminalId);
                UserAction action = new UserAction(UserActions.Edit, criteria);
                ViewPart part = Unity.Instance.Resolve<TerminalUI>(new ParameterOverride("action", action), new ParameterOverride("isBackoffice", true));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(part, "TerminalView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("TerminalView");
            }
        }

        public bool AddEnabled
        {
            get
            {
                return AuthorizationRules.CanCreateObject(typeof(TerminalModel));
            }
        }

        public string EditButtonText
        {
            get
            {
                if (AuthorizationRules.CanEditObject(typeof(TerminalModel)) == true)
                    return "&Edit";
                else
                    return "&View";
            }
        }

        #region BindingMethods

        protected override void BindToDomainModels()
        {
            if (_terminalModel == null)
                return;

            listConfig = BusinessListConfigReader.GetListConfiguration("TerminalList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_terminalModel == null)
                return;

            _terminalModel.Dispose();
            _terminalModel = null;
        }

        #endregion

        #region Methods to handle Property Source, Events, EventHandlers and Subscribers

        private void _terminalListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the table has no rows, and then the previous id is kept.
            if (_terminalListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_terminalListBindingSource.Current).Row;
                // Passes 0 as the fallback value for the conversion.
                _selectedTerminalId = DBValueToCLRConverter.ToInt(row["TerminalId"], 0);
                OnPropertyChanged("SelectedTerminalId");
            }
        }

        private void HandleTerminalUpdated(object sender, GlobalEventArgs e)
        {
            if (_terminalList == null)
                return;

            int id;
            // The event data is parsed from its string form, and values that are not numeric are
            // ignored.
            if (int.TryParse(e.EventData.ToString(), out id))
            {
                FilterCriteria criteria = new FilterCriteria("TerminalId = " + id);
                // Uses the same columns as the full list so that the merged table has a matching
                // schema; no sort order is needed for a single row.
                DataSet terminalList = _terminalModel.GetList(listConfig.Columns, criteria, null);
                // DataTable.Merge replaces rows that match on the primary key set in PrepareList
                // and adds the others as new rows.
                _terminalList.Tables[0].Merge(terminalList.Tables[0]);
            }
        }

        #endregion

        #region Private Methods

        private void PrepareList()
        {
            _terminalList = _terminalModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            // Copies the caption, format and width settings for each column from the
            // configuration, and forces a boolean display for columns set to the checkbox format.
            foreach (DataColumn column in _terminalList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));

                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_terminalList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_terminalList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // The key lets later merges from HandleTerminalUpdated update existing rows instead of
            // adding copies of them.
            Utilities.SetPrimaryKey(_terminalList.Tables[0], "TerminalId");

            // Binding the table raises CurrentChanged, which sets the selected id from the first
            // row.
            _terminalListBindingSource.DataSource = _terminalList.Tables[0];
        }
        #endregion
    }
}
