/*
 * Backs the reason grid. It loads the reason rows chosen by the "ReasonList" list configuration
 * into a DataSet, adds captions, formats, widths and a read-only flag to its first table, and
 * exposes that table through one BindingSource. Loading is lazy: the first read of List needs the
 * configuration read in the constructor, and it then signals DataBindingChanged so the view binds.
 * Selecting a row records its REASONID. Edit and Add open ReasonUI in the root window region with
 * a UserAction that tells it which reason to load. Disposing detaches the row handler and disposes
 * the reason model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Security;
using NPOS.Types.Reason;
using VeldeBex.Windows.Forms.Composite;

namespace IXLEDEX.Reason.UI.WinForm.Presentation
{
    public partial class ReasonListPresentation : PresentationModelBase
    {
        #region Construction and Destruction
        public ReasonListPresentation(IReasonModel reasonModel)
        {
            _reasonModel = reasonModel;
            this.DisplayName = "Reasons";

            // The handler is attached before any data source exists, so the first row made current
            // in PrepareList already sets the selected id.
            _reasonListBindingSource = new BindingSource();
            _reasonListBindingSource.CurrentChanged += new EventHandler(_reasonListBindingSource_CurrentChanged);

            // Reads the list configuration that PrepareList and Refresh depend on; with a null
            // model it stays unset.
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Detached first so that row changes during teardown no longer update the selected id.
            _reasonListBindingSource.CurrentChanged -= new EventHandler(_reasonListBindingSource_CurrentChanged);
            _reasonListBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Interface
        public BindingSource List
        {
            get
            {
                // A null DataSet means nothing has been loaded yet. Later reads return the same
                // BindingSource without reloading, so only the first read raises
                // DataBindingChanged.
                if (_reasonList == null) {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _reasonListBindingSource;
            }
        }

        public int SelectedReasonId
        {
            get { return _selectedReasonId; }
        }

        public void Edit()
        {
            // Below 1 means no row has been selected yet, or the row's REASONID gave the
            // converter's 0 default; nothing opens.
            if (_selectedReasonId < 1) return;

            // The criteria is a text filter: for example, id 7 gives "REASONID = 7". ReasonUI
            // hands it to its presentation's Get.
            FilterCriteria criteria = new FilterCriteria("REASONID = " + _selectedReasonId);
            UserAction action = new UserAction(UserActions.Edit, criteria);
            IUnityContainer container = Unity.Instance;
            ViewPart view;

            // Unity builds ReasonUI and its ReasonPresentation, overriding only the constructor
            // parameter named action.
            view = container.Resolve<ReasonUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "ReasonView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ReasonView");
        }

        public void Refresh()
        {
            // Reloads the rows into the loaded data set instead of rebinding, keeping the grid's
            // binding; rows no longer listed at the source leave the list. New columns are ignored.
            _reasonList.Tables[0].Clear();
            _reasonList.Merge(_reasonModel.GetList(listConfig.Columns,
                            listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        public bool AddEnabled {
            // The button state follows create rights on the business ReasonModel type, not on any
            // particular row.
            get { return AuthorizationRules.CanCreateObject(typeof(IXLEDEX.Reason.Business.ReasonModel)); }
        }

        public string EditButtonText
        {
            get
            {
                // Users without edit rights see View instead; the ampersand marks the mnemonic
                // letter.
                return AuthorizationRules.CanEditObject(typeof(IXLEDEX.Reason.Business.ReasonModel)) ? "&Edit" : "&View";
            }
        }
        #endregion
        #region Domain Model Bindings
        protected override void BindToDomainModels()
        {
            if (_reasonModel == null) return;
            listConfig = BusinessListConfigReader.GetListConfiguration("ReasonList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_reasonModel == null) return;
            _reasonModel.Dispose();
            _reasonModel = null;
        }
        #endregion

        #region Private Helpers
        /// <summary>
        /// Keeps SelectedReasonId in step with the grid's current row. A null Current, as with an
        /// empty list, leaves the previous id in place.
        /// </summary>
        void _reasonListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_reasonListBindingSource.Current != null) {
                DataRow row = ((DataRowView)_reasonListBindingSource.Current).Row;
                _selectedReasonId = DBValueToCLRConverter.ToInt(row["REASONID"], 0);
                OnPropertyChanged("SelectedId");
            }
        }

        private void PrepareList()
        {
            // Columns, filter and sort order all come from the list configuration, so the grid
            // shows only the configured columns.
            _reasonList = _reasonModel.GetList(listConfig.Columns,
                            listConfig.Criteria, listConfig.SortOrder);

            // Each column gets its caption, format and width from the configuration by column
            // name. The boolean flag is added only for checkbox-formatted columns.
            foreach (DataColumn col in _reasonList.Tables[0].Columns) {
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                    if (listConfig.IsCheckboxFormat(col.ColumnName)) Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
            }
            Utilities.AddTableProperty(_reasonList.Tables[0],
                    ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_reasonList.Tables[0],
                    ExtendedTableProperties.ReadOnly, true);
            // The key gives the Merge in Refresh a column on which to match incoming rows.
            Utilities.SetPrimaryKey(_reasonList.Tables[0], "ReasonId");
            // Binding the table makes its first row current, which records that row's id as the
            // selection.
            _reasonListBindingSource.DataSource = _reasonList.Tables[0];
        }
        #endregion

        #region Private Class Members
        private IReasonModel _reasonModel;
        private DataSet _reasonList;
        private BindingSource _reasonListBindingSource;
        private int _selectedReasonId;
        private ConfiguredList listConfig;
        #endregion

        /// <summary>
        /// Opens the reason screen for a new reason, under the same view name as Edit.
        /// </summary>
        public void Add()
        {
            UserAction action = new UserAction(UserActions.Add, null);
            // The override passes this Add action to ReasonUI, whose showing step then starts a
            // new reason instead of loading one.
            ViewPart view = Unity.Instance.Resolve<ReasonUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "ReasonView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ReasonView");
        }
    }
}
