/*
 * Supplies the local VAT list to the list view and opens the slab view for the selected VAT. The
 * column layout, captions, criteria and sort order come from the "LocalVATList" list
 * configuration, which is read at construction. The rows are fetched lazily on the first read of
 * List, and PrepareList adds their display properties. A BindingSource wraps the first table, and
 * its CurrentChanged handler keeps SelectedId in step with the current row, which ShowSlabs reads.
 * Disposing unhooks that handler and disposes the ILocalVAT model.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;

using NPOS.Types.LocalVAT;

namespace IXLEDEX.LocalVAT.UI.WinForm.Presentation
{
    public class LocalVATListPresentation : PresentationModelBase
    {
        #region Private Declarations
        private ILocalVAT _localVATModel;
        private DataSet _localVATList;
        private BindingSource _localVATListBindingSource;
        /// <summary>
        /// VATId of the current grid row as a string, or null when no row is current.
        /// </summary>
        private string _selectedId;
        /// <summary>
        /// Read once in BindToDomainModels; PrepareList and Refresh both query with it, so both ask
        /// for the same columns, criteria and order.
        /// </summary>
        private ConfiguredList listConfig;
        #endregion


        //----------------------------------
        //Construction and Dispose
        //----------------------------------
        public LocalVATListPresentation(ILocalVAT localVATModel)
        {
            _localVATModel = localVATModel;
            DisplayName = "Local VATs";

            _localVATListBindingSource = new BindingSource();
            // Subscribed before any data source is set, so the row that becomes current on the
            // first load already updates SelectedId.
            _localVATListBindingSource.CurrentChanged += new EventHandler(_localVATListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            _localVATListBindingSource.CurrentChanged -= new EventHandler(_localVATListBindingSource_CurrentChanged);
            _localVATListBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }


        //Public methods and properties

        //----------------------------------
        //Public properties
        //----------------------------------
        public BindingSource List
        {
            get
            {
                // Null until the first read. For example, the view's first read loads the data and
                // raises DataBindingChanged; its handler reads List again, finds the data set
                // present and just gets the binding source.
                if (_localVATList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                // The same BindingSource instance is returned on every read, so the grid binding
                // survives Refresh.
                return _localVATListBindingSource;
            }
        }
        public string SelectedId
        {
            get { return _selectedId; }
        }


        //----------------------------------
        //Public Methods
        //----------------------------------
        public void ShowSlabs()
        {
            if (String.IsNullOrEmpty(_selectedId)) return;
            // A VAT without slab ranges gets an information message instead of an empty slab view.
            if (!_localVATModel.isRangeApplicable(_selectedId))
                { WindowsHelper.ShowMessage("VAT slab range is not applicable for this VAT", MessageBoxIcon.Information); return; }
            // Single quotes are doubled for the filter expression, e.g. an id A'B becomes VATId =
            // 'A''B'.
            FilterCriteria criteria = new FilterCriteria(String.Format("VATId = '{0}'", _selectedId.Replace("'", "''")));

            UserAction action = new UserAction(UserActions.Show, criteria);
            // The override name "action" matches the action parameter of VATRangeUI's constructor,
            // and the container resolves the presentation model parameter itself.
            ViewPart p = VeldeBex.Unity.Instance.Resolve<VATRangeUI>(new ParameterOverride("action",action));
            // The view is added under the fixed name "VATView" and then shown by that name.
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(p, "VATView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("VATView");
        }
        public void Refresh()
        {
            // Clearing and merging into the existing data set keeps the table, its column
            // properties and the BindingSource's data source in place.
            _localVATList.Clear();
            // With preserveChanges false the fetched rows overwrite the old ones, and
            // MissingSchemaAction.Ignore drops any column not already in the table instead of
            // adding one without a caption or width.
            _localVATList.Merge(_localVATModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }
        #region PresentationModelBase methods

        protected override void BindToDomainModels()
        {
            if (_localVATModel == null) return;
            listConfig = BusinessListConfigReader.GetListConfiguration("LocalVATList");
        }
        protected override void UnbindFromDomainModels()
        {
            if (_localVATModel == null) return;

            _localVATModel.Dispose();
            _localVATModel = null;
        }

        #endregion



        //----------------------------------
        //Private Members
        //----------------------------------
        private void _localVATListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            DataRowView view = _localVATListBindingSource.Current as DataRowView;
            if (view == null) { _selectedId = null; OnPropertyChanged("SelectedId"); return; }
            DataRow row = view.Row;
            // A DBNull VATId is converted with "" passed as the fallback, and ShowSlabs treats an
            // empty id like no selection.
            _selectedId = DBValueToCLRConverter.ToString(row["VATId"], "");
            OnPropertyChanged("SelectedId");
        }
        private void PrepareList()
        {
            // Only the first table is decorated and bound, so the view shows no other table in the
            // result.
            _localVATList = _localVATModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            foreach (DataColumn column in _localVATList.Tables[0].Columns)
            {
                // Each column takes its caption, format and width from the list configuration, and
                // checkbox columns are also forced to show as booleans.
                column.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(column.ColumnName));
                column.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(column.ColumnName));
                if (listConfig.IsCheckboxFormat(column.ColumnName))
                    column.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);

                column.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(column.ColumnName));
            }
            _localVATList.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');

            _localVATList.Tables[0].AddTableProperty(ExtendedTableProperties.ReadOnly, true);
            // The primary key lets Refresh's Merge match incoming rows to existing ones.
            _localVATList.Tables[0].SetPrimaryKey("VatId");

            // When the table has rows, setting the data source makes one current, which fires
            // CurrentChanged and fills SelectedId.
            _localVATListBindingSource.DataSource = _localVATList.Tables[0];

        }
    }
}
