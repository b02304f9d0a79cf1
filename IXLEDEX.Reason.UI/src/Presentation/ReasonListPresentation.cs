/*
 * Shows the configured "ReasonList" list of reasons through a BindingSource and opens the detail
 * view for the selected row. The constructor reads the list configuration. The first read of List
 * then loads rows with the configured criteria, decorates the columns and raises
 * DataBindingChanged so the view binds its grid. Row changes keep SelectedReasonId current, and
 * Edit turns it into a filter for a new ReasonUI. Filter changes from the application event broker
 * reload the list, and Refresh reloads rows for the last criteria used.
 */
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using IXLEDEX.Reason.Business;
using NPOS.Types.Reason;
using System;
using System.Data;
using System.Windows.Forms;

namespace IXLEDEX.Reason.UI.Presentation
{
    public class ReasonListPresentation : PresentationModelBase
    {
        private IReasonModel _reasonModel;

        private DataSet _reasonList;
        private BindingSource _reasonListBindingSource;

        /// <summary>
        /// Last REASONID read from the current row. It keeps its old value when the binding source
        /// has no current row, and Edit treats 0 as no selection.
        /// </summary>
        private int _selectedReasonId;

        private ConfiguredList listConfig;
        /// <summary>
        /// Criteria of the last load, reused by Refresh.
        /// </summary>
        private FilterCriteria _activeCriteria;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public ReasonListPresentation(IReasonModel reasonModel)
        {   
            _reasonModel = reasonModel;
            DisplayName = "Reasons";

            _reasonListBindingSource = new BindingSource();
            _reasonListBindingSource.CurrentChanged += new EventHandler(_reasonListBindingSource_CurrentChanged);
            // Registered here and unregistered in OnDispose. Every list that publishes this event
            // reaches HandleFilterCriteriaChanged, which filters by list code.
            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);
            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("ReasonList");            

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _reasonListBindingSource.CurrentChanged -= new EventHandler(_reasonListBindingSource_CurrentChanged);
            _reasonListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", HandleFilterCriteriaChanged);

            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get 
            {
                // Runs on the first read only. PrepareList assigns _reasonList before
                // OnDataBindingChanged runs, so when the view answers the event by reading List
                // again, this branch is skipped and nothing loads twice.
                if (_reasonList == null)
                {
                    PrepareList(listConfig.Criteria);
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
            // No row has been selected yet, or the row had no usable id.
            if (_selectedReasonId <= 0) return;

            // For example, id 7 gives the criteria text "REASONID = 7", which ReasonUI passes to
            // its model's Get when shown.
            FilterCriteria c = new FilterCriteria("REASONID = " + _selectedReasonId);
            UserAction action = new UserAction(UserActions.Edit, c);
            // The Unity parameter override fills the ReasonUI constructor argument named action,
            // and the container resolves the other argument.
            ViewPart v = VeldeBex.Unity.Instance.Resolve<ReasonUI>(new ParameterOverride("action", action));

            //i) add view to region, provide unique name
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(v, "ReasonView");

            //ii) show view
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ReasonView");
        }

        public void Refresh()
        {
            // Reloads rows for the active criteria into the existing DataSet so the binding source
            // survives. It needs the key set in PrepareList to match rows and throws if List was never
            // read.
            _reasonList.Tables[0].Clear();
            // MissingSchemaAction.Ignore drops columns the existing table lacks, so the column
            // properties set in PrepareList keep applying.
            _reasonList.Merge(_reasonModel.GetList(listConfig.Columns, _activeCriteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore); 
        }

        public void NewFilterCriteria(Panel panel)
        {
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }

        public bool AddEnabled
        {
            get { return AuthorizationRules.CanCreateObject(typeof(ReasonModel)); }
        }

        public string EditButtonText
        {
            get { return AuthorizationRules.CanEditObject(typeof(ReasonModel)) ? "&Edit" : "&View"; }
        }

        protected override void BindToDomainModels()
        {
            if (_reasonModel == null) return;
            // Reads the column, caption, format, width, criteria and sort settings that
            // PrepareList and Refresh use.
            listConfig = VeldeBex.Lists.Business.BusinessListConfigReader.GetListConfiguration("ReasonList"); 
        }

        protected override void UnbindFromDomainModels()
        {
            if (_reasonModel == null) return;            
            _reasonModel.Dispose();
            _reasonModel = null;
        }        

        private void _reasonListBindingSource_CurrentChanged(object sender, EventArgs e)
        {            
            if (_reasonListBindingSource.Current != null)
            {                
                DataRow row = ((DataRowView)_reasonListBindingSource.Current).Row;
                // The 0 passed in is the fallback value, which Edit treats as no selection.
                _selectedReasonId = DBValueToCLRConverter.ToInt(row["REASONID"], 0);                
                OnPropertyChanged("SelectedId");
            }
        }

        private void PrepareList(FilterCriteria criteria)
        {
            // A null argument falls back to the configured default criteria; either way the chosen
            // criteria are remembered for Refresh.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _reasonList = _reasonModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else
                _reasonList = _reasonModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            _activeCriteria = criteria;

            // Each column gets its caption, format and width from the list configuration, plus a
            // boolean flag for checkbox-format columns, stored as extended properties for the grid
            // to read.
            foreach (DataColumn dc in _reasonList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                if (listConfig.IsCheckboxFormat(dc.ColumnName))
                    Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }            
            Utilities.AddTableProperty(_reasonList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_reasonList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.SetPrimaryKey(_reasonList.Tables[0], "ReasonId");

            // Pointing the binding source at the newly loaded table makes the grid show the new
            // rows without the view rebinding.
            _reasonListBindingSource.DataSource = _reasonList.Tables[0];
        }

        private void HandleFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // List screens share this event, so only events for the "ReasonList" code are handled.
            ListFilterInfo flt = (ListFilterInfo)e.EventData;
            if (flt.ListShortCode == "ReasonList")
            {
                PrepareList(new FilterCriteria(flt.FilterCriteria));
                // Writes the row count back into the event data, where the publisher can read it
                // after raising the event.
                flt.RecordCount = _reasonList.Tables[0].Rows.Count;
            }
        }

    }
}
