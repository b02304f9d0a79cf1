/*
 * Presentation model for the charge list: loads charges from an ICharge domain model as a DataSet,
 * shapes its first table for the grid, and exposes that table through one BindingSource that lives
 * as long as the model. The list configuration named "ChargeList" is read in the constructor and
 * supplies columns, criteria, sort order and per-column captions, formats, checkbox flags and
 * widths. The data itself is fetched on the first read of List, which also raises
 * DataBindingChanged. The current row of the BindingSource is tracked as SelectedChargeId, which
 * Edit uses to open a charge view in the root window region.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Types.Lists;
using VeldeBex.Security;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Win32;
using NPOS.Types.Charge;

using Microsoft.Practices.Unity;
using IXLEDEX.Charge.UI.WinForm;

using IXLEDEX.Charge.Business;

namespace IXLEDEX.Charge.UI.WinForm.Presentation
{
    public class ChargeListPresentation : PresentationModelBase
    {
        #region Attributes

        private ICharge _chargeModel;
        private DataSet _chargeList;
        private BindingSource _chargeListBindingSource = null;
        private int _selectedChargeId;

        private ConfiguredList listConfig;

        #endregion // Attributes

        #region Constructor(s)

        public ChargeListPresentation(ICharge chargeModel)
        {

            _chargeModel = chargeModel;
            this.DisplayName = "Transfer Charges";

            // Created once here so views can hold it before any data exists; PrepareList sets its
            // DataSource later.
            _chargeListBindingSource = new BindingSource();
            _chargeListBindingSource.CurrentChanged += new EventHandler(_chargeListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Unsubscribed before release so a late position change cannot reach a disposed model.
            _chargeListBindingSource.CurrentChanged -= new EventHandler(_chargeListBindingSource_CurrentChanged);
            _chargeListBindingSource = null;

            UnbindFromDomainModels();

            base.OnDispose();
        }


        #endregion // Constructor(s)

        public BindingSource List
        {
            get
            {
                // On the first read the data is loaded and bound views are told to rebind; later
                // reads return the same BindingSource, whose table Refresh updates in place.
                if (_chargeList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _chargeListBindingSource;
            }
        }

        public int SelectedChargeId
        {
            get 
            {
                return _selectedChargeId;
            }
        }
        
        public void Edit()
        {
            // _selectedChargeId stays 0 until a row becomes current, so Edit does nothing before a
            // selection.
            if (_selectedChargeId > 0)
            {
                // For a selected id of 42 the filter text is "ChargeId = 42".
                FilterCriteria criteria = new FilterCriteria("ChargeId = " + _selectedChargeId);
                UserAction action = new UserAction(UserActions.Edit, criteria);

                // The charge view is resolved from the container, with the edit action passed as
                // its "action" constructor argument.
                ViewPart charge = Unity.Instance.Resolve<ChargeUI>(
                    new ParameterOverride("action", action));

                // Added to the root window region under the fixed name "ChargeView", then shown.
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(charge, "ChargeView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("ChargeView");
            }
        }

        public void Refresh()
        {
            // Refresh relies on List having been read first. Clear followed by Merge keeps the
            // same DataSet and table objects, so the BindingSource and grid stay bound;
            // MissingSchemaAction.Ignore drops incoming columns or tables not in the existing
            // schema.
            _chargeList.Clear();
            _chargeList.Merge(_chargeModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        public string EditButtonText
        {
            get
            {
                // Users without edit rights see the same button labelled View.
                return AuthorizationRules.CanEditObject(typeof(ChargeModel)) ? "&Edit" : "&View";
            }
        }

        public bool EditEnabled
        {
            get
            {
                return AuthorizationRules.CanEditObject(typeof(ChargeModel));
            }
        }

        protected override void BindToDomainModels()
        {
            if (_chargeModel == null) return;

            listConfig = BusinessListConfigReader.GetListConfiguration("ChargeList");
        }


        protected override void UnbindFromDomainModels()
        {
            if (_chargeModel == null) return;

            // The domain model is owned here and disposed with this presentation model.
            _chargeModel.Dispose();
            _chargeModel = null;
        }

        private void _chargeListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the list is empty; the previous id is then kept.
            if (_chargeListBindingSource.Current != null)
            {
                // The cast holds because DataSource is a DataTable, whose list items are
                // DataRowView objects.
                DataRow dr = ((DataRowView)_chargeListBindingSource.Current).Row;
                // A ChargeId that cannot be converted yields the fallback 0, which Edit treats as
                // no selection.
                _selectedChargeId = DBValueToCLRConverter.ToInt(dr["ChargeId"], 0);
                OnPropertyChanged("SelectedChargeId");
            }
        }

        private void PrepareList()
        {
            // Retrieve DataSet
            _chargeList = _chargeModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);

            // Each column gets caption, format, optional forced-boolean and width-percentage
            // properties from the list configuration, for the grid to read.
            foreach (DataColumn dc in _chargeList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                if (listConfig.IsCheckboxFormat(dc.ColumnName)) 
                    Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));   
            }

            // The table is marked read-only and given filter style 'D' through extended
            // properties.
            Utilities.AddTableProperty(_chargeList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            Utilities.AddTableProperty(_chargeList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');

            //Lists Will alsways have an Id Column which will be the list key.
            Utilities.SetPrimaryKey(_chargeList.Tables[0], "ChargeId");

            // DataSource is set last, so bound grids see the fully shaped table and CurrentChanged
            // can read ChargeId.
            _chargeListBindingSource.DataSource = _chargeList.Tables[0];
        }
    }
}
