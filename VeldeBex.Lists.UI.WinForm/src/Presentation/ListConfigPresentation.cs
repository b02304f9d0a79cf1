/*
 * Presentation model that exposes a list configuration business object to a WinForms view and
 * manages that configuration's filter sets. The constructor creates a modal "ExpressionViewer"
 * region and binds the model's FilterSet table to a BindingSource sorted by SetId. The row that
 * becomes current in that source sets the selected set id, which EditSet and RemoveSet act on.
 * AddSet and EditSet resolve a FilterDefinition view through Unity and show it in the region.
 * OnDispose unbinds and unregisters the region.
 */
#region using

using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using static VeldeBex.Types.Lists.ListsCollections;
using VeldeBex.Lists.Business;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;

#endregion using

namespace VeldeBex.Lists.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation model for List Configuration, binds business model to view.
    /// </summary>
    public class ListConfigPresentation : PresentationModelBase
    {
        #region Instance Fields

        /// <summary>
        /// Cast to ISavableBusinessObject for Get and Save; disposed and set to null in
        /// UnbindFromDomainModels, after which both binding methods return early.
        /// </summary>
        private IListConfig _listConfig;
        private BindingSource _filterSetJoins;

        /// <summary>
        /// Changed only by the CurrentChanged handler; it is 0 when there is no current row, and
        /// EditSet and RemoveSet ignore any value not above zero.
        /// </summary>
        private int _selectedSetId;

        private UserAction _lastAction = null;
        private Form _filterExpressionViewer;

        private string _fieldName = "";
        private string _filterListText = "";

        #endregion Instance Fields

        #region Events

        public event EventHandler<GlobalEventArgs> ListConfigAdded;
        public event EventHandler<GlobalEventArgs> ListConfigUpdated;

        #endregion Events

        #region Constructors

        public ListConfigPresentation(IListConfig businessList)
        {
            _listConfig = businessList;
            this.DisplayName = "List Configuration";

            _filterSetJoins = new BindingSource();
            // Subscribed before BindToDomainModels assigns the DataSource, so selection changes
            // from the first binding already update the selected set id.
            _filterSetJoins.CurrentChanged += new EventHandler(_filterSetJoins_CurrentChanged);

            _filterExpressionViewer = new Form();
            _filterExpressionViewer.StartPosition = FormStartPosition.CenterScreen;
            // The region name must match the one used in AddSet, EditSet and OnDispose, which look
            // the region up again by this string.
            RegionManager.Instance.RegisterRegion("ExpressionViewer", _filterExpressionViewer);
            RegionManager.Instance.GetRegion("ExpressionViewer").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            // Called last because binding assigns the DataSource of the BindingSource created
            // above.
            this.BindToDomainModels();
        }

        #endregion Constructors

        #region Base class overrides

        /// <summary>
        /// Implement the actual disposing logic here. Is getting called by <see cref="IDisposable.Dispose (bool)"/>
        /// <para>
        /// Overwrite if you have to free non-managed resources or big managed ones. Do not forget to call this base
        /// implementation after releasing your resources on the derived implementation.
        /// </para>
        /// </summary>
        protected override void OnDispose()
        {
            // Removing a newly constructed delegate works because delegate equality compares
            // target and method, not instance.
            _filterSetJoins.CurrentChanged -= new EventHandler(_filterSetJoins_CurrentChanged);
            _filterSetJoins = null;

            this.UnbindFromDomainModels();

            // The view is removed before the region is unregistered, and only when AddSet or
            // EditSet actually added it under this key.
            if (RegionManager.Instance.GetRegion("ExpressionViewer").ContainsView("FilterDefinition"))
                RegionManager.Instance.GetRegion("ExpressionViewer").RemoveView("FilterDefinition");

            RegionManager.Instance.UnregisterRegion("ExpressionViewer");

            base.OnDispose();
        }

        #endregion Base class overrides

        #region Public Methods

        /// <summary>
        /// The model loads itself from the criteria, then the data binding notification lets bound
        /// controls read the reloaded tables.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _lastAction = new UserAction(UserActions.DetailEdit, null);
            ((ISavableBusinessObject)_listConfig).Get(criteria);
            OnDataBindingChanged();
        }

        public void Save()
        {
            ((ISavableBusinessObject)_listConfig).Save();
            // Reached only if Save returns without throwing, so the success message never follows
            // a failed save.
            WindowsHelper.ShowSaveSuccessful();
        }

        public void AddSet()
        {
            // A set id of 0 is passed to FilterDefinition for a new set (the model's
            // UpdateFilterSetDetail adds the set for 0). Existing sets have ids above zero.
            int setId = 0;

            UserAction userAction = new UserAction(UserActions.DetailAdd, null);

            ParameterOverrides parameterOverrides = new ParameterOverrides();
            parameterOverrides.Add("setId", setId);

            // Unity builds the view with its setId constructor argument overridden, then the view
            // is added under the key "FilterDefinition" and shown in the modal region.
            ViewPart filterDefinition = Unity.Instance.Resolve<FilterDefinition>(parameterOverrides);
            RegionManager.Instance.GetRegion("ExpressionViewer").AddView(filterDefinition, "FilterDefinition");
            RegionManager.Instance.GetRegion("ExpressionViewer").ShowView("FilterDefinition");
            // The data binding notification is raised after ShowView returns.
            OnDataBindingChanged();
        }

        public void EditSet()
        {
            // A set id of 0 or less means no current row or a new set, so there is nothing to
            // edit.
            if (_selectedSetId <= 0)
                return;

            ParameterOverrides param = new ParameterOverrides();
            param.Add("setId", _selectedSetId);

            UserAction userAction = new UserAction(UserActions.DetailEdit, null);

            ViewPart filterDefinition = Unity.Instance.Resolve<FilterDefinition>(param);
            RegionManager.Instance.GetRegion("ExpressionViewer").AddView(filterDefinition, "FilterDefinition");
            RegionManager.Instance.GetRegion("ExpressionViewer").ShowView("FilterDefinition");
        }

        public void RemoveSet()
        {
            if (_selectedSetId <= 0)
                return;

            // The model performs the removal; the selected id changes only when the binding source
            // moves to another current row.
            _listConfig.RemoveFilterSet(_selectedSetId);
        }

        public void BuildFilterString()
        {
            // Clears the text through the property, so PropertyChanged is raised even when no set
            // remains. The appended parts also notify through the property.
            FilterListText = "";

            // An empty filter returns every current row, sorted by SetId; the cast works because
            // the typed table creates arrays of its own row type.
            FilterSetRow[] rows = (FilterSetRow[])this.FilterSet.Select("", "SetId");
            foreach (FilterSetRow row in rows)
            {
                // Example: set 1 with "AND" and "A=1", then set 2 with "OR" and "B=2", yields "AND
                // (A=1) OR (B=2) " with a trailing space.
                if (row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached)
                    FilterListText += row.LogicalOperator + " (" + row.FilterExpression + ") ";
            }
        }

        #endregion Public Methods

        #region Public Properties

        public int Id
        {
            get { return _listConfig.Id; }
        }

        public string ListName
        {
            get { return _listConfig.ListName; }
        }

        public string ListShortCode
        {
            get { return _listConfig.ListShortCode; }
        }

        public string Description
        {
            get { return _listConfig.Description; }
        }

        public string ViewName
        {
            get { return _listConfig.ViewName; }
        }

        /// <summary>
        /// Plain storage that raises no change notification, unlike FilterListText.
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        public string FilterListText
        {
            get { return _filterListText; }
            set
            {
                _filterListText = value;
                // Raised on every assignment, so BuildFilterString raises it once for the reset
                // and once for each appended set.
                this.OnPropertyChanged("FilterListText");
            }
        }

        public int SelectedSetId
        {
            get { return _selectedSetId; }
        }

        public BindingSource FilterSetJoinsBindingsource
        {
            get { return _filterSetJoins; }
        }

        /// <summary>
        /// The getter reads the model's flag, so a value written through the setter to the base
        /// never shows up here.
        /// </summary>
        public override bool IsDirty
        {
            get { return _listConfig.IsDirty; }
            protected set { base.IsDirty = value; }
        }

        public ListDetailDataTable ListDetail
        {
            get { return _listConfig.ListDetail; }
        }

        public FilterSetDataTable FilterSet
        {
            get { return _listConfig.FilterSet; }
        }

        #endregion Public Properties

        #region Private Methods

        private void OnListConfigAdded(object sender, GlobalEventArgs e)
        {
            if (ListConfigAdded != null)
                ListConfigAdded(sender, e);
        }

        private void OnListConfigUpdated(object sender, GlobalEventArgs e)
        {
            if (ListConfigUpdated != null)
                ListConfigUpdated(sender, e);
        }

        /// <summary>
        /// Keeps the selected set id in step with the grid's current row and notifies bindings even
        /// when the value is unchanged.
        /// </summary>
        private void _filterSetJoins_CurrentChanged(Object sender, EventArgs e)
        {
            if (_filterSetJoins.Current != null)
            {
                DataRow row = ((DataRowView)_filterSetJoins.Current).Row;
                // The SetId cell is converted with DBValueToCLRConverter.ToInt, passing 0 as the
                // second argument.
                _selectedSetId = DBValueToCLRConverter.ToInt(row["SetId"], 0);
            }
            else
            {
                _selectedSetId = 0;
            }
            OnPropertyChanged("SelectedSetId");
        }

        #endregion Private Methods

        #region Properties for Databinding

        public bool SaveEnabled
        {
            // Evaluated against the authorization rules on each read, not cached.
            get { return AuthorizationRules.CanEditObject(typeof(ListConfigModel)); }
        }

        public bool CancelEnabled
        {
            // Cancel is enabled exactly when save is.
            get { return SaveEnabled; }
        }

        public Boolean DescriptionEnabled
        {
            // Always false, so the description is never editable through this binding.
            get { return false; }
        }

        #endregion Properties for Databinding

        #region Binding

        protected override void BindToDomainModels()
        {
            if (_listConfig == null)
                return;

            // Extended column properties for the grid: ListId is hidden and the other columns get
            // captions, read-only flags and widths.
            Utilities.AddColumnProperty(FilterSet.ListIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(FilterSet.SetIdColumn, ExtendedColumnProperties.Caption, "Set Id");
            Utilities.AddColumnProperty(FilterSet.FilterExpressionColumn, ExtendedColumnProperties.Caption, "Filter Expression");
            Utilities.AddColumnProperty(FilterSet.LogicalOperatorColumn, ExtendedColumnProperties.Caption, "Operator");

            Utilities.AddColumnProperty(FilterSet.SetIdColumn, ExtendedColumnProperties.ReadOnly, true);
            Utilities.AddColumnProperty(FilterSet.FilterExpressionColumn, ExtendedColumnProperties.ReadOnly, true);
            // Only the operator column stays editable in the grid; set ids and expressions change
            // through FilterDefinition.
            Utilities.AddColumnProperty(FilterSet.LogicalOperatorColumn, ExtendedColumnProperties.ReadOnly, false);

            // The widths 10, 80 and 10 add up to 100 percent.
            Utilities.AddColumnProperty(FilterSet.SetIdColumn, ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(FilterSet.FilterExpressionColumn, ExtendedColumnProperties.WidthInPercentage, 80);
            Utilities.AddColumnProperty(FilterSet.LogicalOperatorColumn, ExtendedColumnProperties.WidthInPercentage, 10);

            // Reorders the table's columns to SetId, operator, expression, which also sets their
            // display order.
            FilterSet.SetIdColumn.SetOrdinal(0);
            FilterSet.LogicalOperatorColumn.SetOrdinal(1);
            FilterSet.FilterExpressionColumn.SetOrdinal(2);

            _filterSetJoins.DataSource = FilterSet;
            // Sorting by SetId matches the order BuildFilterString uses.
            _filterSetJoins.Sort = FilterSet.SetIdColumn.ColumnName;

            // With an externally controlled lifetime, the container does not dispose the instance,
            // so this class stays responsible for disposing it in UnbindFromDomainModels.
            Unity.Instance.RegisterInstance<IListConfig>("CurrentListConfigModelInstance", _listConfig, new ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_listConfig == null)
                return;

            // After disposal the field is nulled, so any later call to either binding method
            // returns early.
            _listConfig.Dispose();
            _listConfig = null;
        }

        #endregion Binding
    }
}
