/*
 * Supplies the data and state behind the scheme list view. The List property loads scheme rows
 * lazily: on first read PrepareList fetches a DataSet through the domain model, using the
 * "DocNumberingList" configuration loaded in BindToDomainModels. It then annotates the first
 * table's columns and binds that table to a single BindingSource, after which bound views are told
 * to rebind. Moving the current row records its DOCSCHEMEID, which Edit turns into a filtered edit
 * view in the root window region. Refresh refetches into the same DataSet, and disposing detaches
 * the binding source handler and disposes the domain model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NPOS.Types.DocNumberingScheme;
using System.Data;
using IXLEDEX.DocNumberingScheme.UI.WinForm;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using Microsoft.Practices.Unity;

namespace IXLEDEX.DocNumberingScheme.UI.WinForm.Presentation
{
    public class DocNumberingSchemeListPresentation : VeldeBex.Core.PresentationModelBase
    {
        private NPOS.Types.DocNumberingScheme.IDocNumberingScheme _docNumberingModel;
        private DataSet _docNumberingList;
        /// <summary>
        /// Created once in the constructor and returned by List on every read, so a grid bound to
        /// it stays bound across refreshes.
        /// </summary>
        private BindingSource _docNumberingListBindingSource;
        private int _selectedDocNumberingId;
        private ConfiguredList listConfig;

        #region 'Constructor'
        public DocNumberingSchemeListPresentation(NPOS.Types.DocNumberingScheme.IDocNumberingScheme docNumberingModel)
        {
            _docNumberingModel = docNumberingModel;
            DisplayName = "Document Numbering Schemes";

            _docNumberingListBindingSource = new BindingSource();
            _docNumberingListBindingSource.CurrentChanged += new EventHandler(_docNumberingListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _docNumberingListBindingSource.CurrentChanged -= new EventHandler(_docNumberingListBindingSource_CurrentChanged);
            _docNumberingListBindingSource = null;

            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region 'Properties'
        public BindingSource List
        {
            get
            {
                // _docNumberingList stays null until the first read, so the fetch and column setup
                // happen once; later reads only return the binding source.
                if (_docNumberingList == null)
                {
                    PrepareList();
                    base.OnDataBindingChanged();
                }
                return _docNumberingListBindingSource;
            }
        }

        public int SelectedDocNumberingSchemeId
        {
            get { return _selectedDocNumberingId; }
        }
        #endregion

        #region 'Methods'
        public void Edit()
        {
            if (_selectedDocNumberingId > 0)
            {
                // For an id of 7 the criteria text is "DOCSCHEMEID = 7"; an id of 0 or less opens
                // nothing.
                VeldeBex.Core.FilterCriteria criteria = new VeldeBex.Core.FilterCriteria("DOCSCHEMEID = " + _selectedDocNumberingId);
                VeldeBex.Core.UserAction action = new VeldeBex.Core.UserAction(VeldeBex.UserActions.Edit, criteria);
                // The edit UI is resolved from the Unity container with this action supplied as
                // its "action" parameter, then added to and shown in the root window under
                // "DocNumberingSchemeView".
                VeldeBex.Windows.Forms.Composite.ViewPart view = VeldeBex.Unity.Instance.Resolve<DocNumberingSchemeUI>(new Microsoft.Practices.Unity.ParameterOverride("action", action));
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).AddView(view, "DocNumberingSchemeView");
                VeldeBex.Windows.Forms.Composite.RegionManager.Instance.GetRegion(VeldeBex.Windows.Forms.Composite.SystemRegions.RootUIWindow).ShowView("DocNumberingSchemeView");
            }
        }

        public void Refresh()
        {
            // List must be read first, since _docNumberingList is only created there. Clearing and
            // merging into the existing DataSet keeps the same table, so its column properties and
            // the binding source stay attached. MissingSchemaAction.Ignore drops fetched columns
            // that the table lacks.
            _docNumberingList.Clear();
            _docNumberingList.Merge(_docNumberingModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }
        #endregion

        #region 'Presentation Properties'
        public bool AddEnabled
        {
            get { return VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(IXLEDEX.DocNumberingScheme.Business.DocNumberingSchemeModel)); }
        }

        public string EditButtonText
        {
            // The view binds its Edit button caption to this value.
            get { return VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(IXLEDEX.DocNumberingScheme.Business.DocNumberingSchemeModel)) ? "&Edit" : "&View"; }
        }
        #endregion

        #region 'DomainModel Bind/Unbind'
        protected override void BindToDomainModels()
        {
            if (_docNumberingModel == null) return;
            // The configuration supplies the columns, criteria and sort order passed to every
            // GetList call, plus the captions, formats, checkbox flags and widths applied in
            // PrepareList.
            listConfig = BusinessListConfigReader.GetListConfiguration("DocNumberingList");            
        }

        protected override void UnbindFromDomainModels()
        {
            if (_docNumberingModel == null) return;
            _docNumberingModel.Dispose();
            _docNumberingModel = null;
        }
        #endregion

        #region 'Events'
        private void _docNumberingListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; the previously selected id is then kept.
            if (_docNumberingListBindingSource.Current != null)
            {
                DataRow dr = ((DataRowView)_docNumberingListBindingSource.Current).Row;
                // The second argument, 0, is the fallback value, and Edit treats 0 as no
                // selection.
                _selectedDocNumberingId = VeldeBex.DBValueToCLRConverter.ToInt(dr["DOCSCHEMEID"], 0);                
                OnPropertyChanged("SelectedDocNumberingSchemeId");
            }
        }
        #endregion

        #region 'Set DataSources'
        private void PrepareList()
        {
            _docNumberingList = _docNumberingModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            // Only the first table of the DataSet is configured and bound.
            foreach (DataColumn c in _docNumberingList.Tables[0].Columns)
            {
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Caption, listConfig.GetCaption(c.ColumnName));
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.Format, listConfig.GetFormat(c.ColumnName));
                // ForceBoolean is added only for checkbox-formatted columns, while caption, format
                // and width are set on every column.
                if (listConfig.IsCheckboxFormat(c.ColumnName)) VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.ForceBoolean, true);
                VeldeBex.Utilities.AddColumnProperty(c, VeldeBex.ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(c.ColumnName));
            }

            VeldeBex.Utilities.AddTableProperty(_docNumberingList.Tables[0], VeldeBex.ExtendedTableProperties.ReadOnly, true);
            VeldeBex.Utilities.AddTableProperty(_docNumberingList.Tables[0], VeldeBex.ExtendedTableProperties.FilterStyle, 'D');            
            // DOCSCHEMEID is the key column, the same one CurrentChanged reads and Edit filters
            // on.
            VeldeBex.Utilities.SetPrimaryKey(_docNumberingList.Tables[0], "DOCSCHEMEID");
            _docNumberingListBindingSource.DataSource = _docNumberingList.Tables[0];
        }
        #endregion
    }
}
