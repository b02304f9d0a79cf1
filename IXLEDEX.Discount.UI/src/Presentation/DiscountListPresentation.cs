/*
 * Gives the discount list grid its rows and turns the selected row into an edit view. The first
 * read of List loads the rows through the domain model, using the "DiscountList" configuration
 * read in the constructor. It tags each column for the grid and raises DataBindingChanged. Moving
 * the binding source's current row updates SelectedDiscountId, which Edit uses to open DiscountUI
 * in the root window. Refresh reloads into the same DataSet, so List must have been read before
 * it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types.Discount;

namespace IXLEDEX.Discount.UI.Presentation
{
    /// <summary>
    /// Presentation model of the discount list ("DiscountList" list configuration). The rows are
    /// read on the first read of List; Edit opens the selected discount in DiscountUI.
    /// </summary>
    public class DiscountListPresentation : PresentationModelBase
    {
        /// <summary>
        /// Disposed and set to null when this model is disposed.
        /// </summary>
        private IDiscountModel _discountModel;
        /// <summary>
        /// Stays null until List is first read; that null is the only sign that the rows have not
        /// been loaded yet.
        /// </summary>
        private DataSet _discountList;
        private BindingSource _discountListBindingSource;
        /// <summary>
        /// Zero until a row becomes current; it keeps its last value when Current becomes null.
        /// </summary>
        private int _selectedDiscountId;
        private ConfiguredList _listConfig;

        /// <summary>
        /// The binding source is created here, before any rows exist, so a grid can bind to List at
        /// once and receive the table later in PrepareList.
        /// </summary>
        public DiscountListPresentation(IDiscountModel discountModel)
        {
            _discountModel = discountModel;
            DisplayName = "Discounts";
            _discountListBindingSource = new BindingSource();
            _discountListBindingSource.CurrentChanged += new EventHandler(_discountListBindingSource_CurrentChanged);
            BindToDomainModels();
        }

        /// <summary>
        /// Unsubscribing before the binding source is set to null stops a late CurrentChanged from
        /// reaching a handler that reads it.
        /// </summary>
        protected override void OnDispose()
        {
            _discountListBindingSource.CurrentChanged -= new EventHandler(_discountListBindingSource_CurrentChanged);
            _discountListBindingSource = null;
            UnbindFromDomainModels();
            base.OnDispose();
        }

        public BindingSource List
        {
            get
            {
                // Only the first read loads; later reads return the same binding source without
                // querying again.
                if (_discountList == null)
                {
                    PrepareList();
                    OnDataBindingChanged();
                }
                return _discountListBindingSource;
            }
        }

        public int SelectedDiscountId
        {
            get { return _selectedDiscountId; }
        }

        public string EditButtonText
        {
            // The caption depends on whether the domain model allows editing, so the same button
            // either edits or only views.
            get { return _discountModel.CanEditObject() ? "&Edit" : "&View"; }
        }

        /// <summary>Opens the selected discount; nothing happens while no row is selected.</summary>
        public void Edit()
        {
            if (_selectedDiscountId <= 0)
                return;

            // The id goes into a filter string; a selected id of 42 gives "DiscountId = 42", which
            // DiscountUI passes to its model's Get.
            FilterCriteria criteria = new FilterCriteria("DiscountId = " + _selectedDiscountId);
            UserAction action = new UserAction(UserActions.Modify, criteria);
            // The action is handed to the resolved DiscountUI as its "action" constructor
            // argument.
            ViewPart view = Unity.Instance.Resolve<DiscountUI>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "DiscountView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("DiscountView");
        }

        /// <summary>Reads the rows again into the same table, so the grid keeps its binding.</summary>
        public void Refresh()
        {
            _discountList.Clear();
            // Passing false replaces the cleared rows with incoming values, and
            // MissingSchemaAction.Ignore drops any column the existing table lacks, so the grid's
            // columns stay as they are.
            _discountList.Merge(_discountModel.GetList(_listConfig.Columns, _listConfig.Criteria, _listConfig.SortOrder),
                false, MissingSchemaAction.Ignore);
        }

        protected override void BindToDomainModels()
        {
            if (_discountModel == null)
                return;

            // Only the configuration is read here; the rows are read later by PrepareList.
            _listConfig = BusinessListConfigReader.GetListConfiguration("DiscountList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_discountModel == null)
                return;

            _discountModel.Dispose();
            _discountModel = null;
        }

        private void _discountListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            // Current is null when the table has no rows.
            if (_discountListBindingSource.Current == null)
                return;

            DataRow row = ((DataRowView)_discountListBindingSource.Current).Row;
            // A DBNull id becomes 0, which Edit treats as no selection.
            _selectedDiscountId = DBValueToCLRConverter.ToInt(row["DiscountId"], 0);
            OnPropertyChanged("SelectedDiscountId");
        }

        private void PrepareList()
        {
            // Every later step works on the first table of the returned set only.
            _discountList = _discountModel.GetList(_listConfig.Columns, _listConfig.Criteria, _listConfig.SortOrder);

            foreach (DataColumn column in _discountList.Tables[0].Columns)
            {
                // Each column gets its caption, format and width from the list configuration,
                // keyed by column name.
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Caption, _listConfig.GetCaption(column.ColumnName));
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.Format, _listConfig.GetFormat(column.ColumnName));
                if (_listConfig.IsCheckboxFormat(column.ColumnName))
                    Utilities.AddColumnProperty(column, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(column, ExtendedColumnProperties.WidthInPercentage, _listConfig.GetWidth(column.ColumnName));
            }

            Utilities.AddTableProperty(_discountList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // Marks the table read-only for the grid.
            Utilities.AddTableProperty(_discountList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // The key lets Refresh merge the rows in place.
            Utilities.SetPrimaryKey(_discountList.Tables[0], "DiscountId");
            // The table is bound only after its properties and key are set, so the grid sees them
            // on its first bind.
            _discountListBindingSource.DataSource = _discountList.Tables[0];
        }
    }
}
