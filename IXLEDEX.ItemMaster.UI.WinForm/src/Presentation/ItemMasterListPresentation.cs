/*
 * Supplies the item list screen with data from an IItemMasterModel. It provides three group tables
 * (divisions, sections and departments) for the tree, and a BindingSource over an item table
 * filtered by the chosen group. The view reads Division to fetch the group tables, calls
 * GetChildGroups to walk them, and calls LoadItems on each tree selection. LoadItems replaces the
 * item table and raises a Rebind so the view binds again. A modal window region named "Item" is
 * registered at construction for showing one item's detail, and is removed on dispose together
 * with the model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Composite;

using Microsoft.Practices.Unity;

using NPOS.Types.ItemMaster;


namespace IXLEDEX.ItemMaster.UI.WinForm.Presentation
{
    public class ItemMasterListPresentation : PresentationModelBase
    {
        private Dictionary<int, DataView> _dataViews = new Dictionary<int, DataView>();

        private IItemMasterModel _itemMasterModel;
        private DataSet _division;
        private DataSet _section;
        private DataSet _department;
        private DataSet _item;

        private BindingSource _itemListBindingSource;
        private DataView _itemView;

        private int _selectedGroupLevel;
        private int _selectedGroupId;
        private string _selectedItemId;

        /// <summary>
        /// Holds the column list, the sort order and the per-column caption, format, checkbox and
        /// width settings for the "ItemMasterList" list. It is set only by BindToDomainModels, so
        /// it stays null when the model is null.
        /// </summary>
        private ConfiguredList listConfig;

        private Form _refreshItem;
        private Form _itemViewUI;

        /// <summary>
        /// Registers the "Item" region, backed by a centred form, with a window-modal behavior.
        /// BindToDomainModels runs last and loads the list configuration that LoadItems needs.
        /// </summary>
        public ItemMasterListPresentation(IItemMasterModel itemMasterModel)
        {
            _itemMasterModel = itemMasterModel;

            this.DisplayName = "Items";

            _itemListBindingSource = new BindingSource();
            _itemListBindingSource.CurrentChanged += new EventHandler(_itemListBindingSource_CurrentChanged);

            _itemViewUI = new Form();
            _itemViewUI.StartPosition = FormStartPosition.CenterScreen;
            _itemViewUI.ControlBox = true;

            RegionManager.Instance.RegisterRegion("Item", _itemViewUI);
            RegionManager.Instance.GetRegion("Item").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            // Removes any open item view before unregistering the region, then disposes the model
            // through UnbindFromDomainModels.
            _itemListBindingSource.CurrentChanged -= new EventHandler(_itemListBindingSource_CurrentChanged);
            _itemListBindingSource = null;

            if (RegionManager.Instance.GetRegion("Item").ContainsView("ItemView")) RegionManager.Instance.GetRegion("Item").RemoveView("ItemView");
            RegionManager.Instance.UnregisterRegion("Item");

            UnbindFromDomainModels();
            base.OnDispose();
        }

        /// <summary>
        /// This is the grid's data source. The same BindingSource object is kept until dispose, and
        /// LoadItems only swaps its DataSource, so bindings already made to it see each new table.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_item == null)
                {
                    PrepareList();
                }
                return _itemListBindingSource;
            }
        }

        /// <summary>
        /// Reading any of the three group tables while it is null runs PrepareList, which fetches
        /// all three at once.
        /// </summary>
        public DataSet Division
        {
            get
            {
                if (_division == null)
                {
                    PrepareList();
                }
                return _division;
            }
        }

        public DataSet Section
        {
            get
            {
                if (_section == null)
                {
                    PrepareList();
                }
                return _section;
            }
        }

        public DataSet Department
        {
            get
            {
                if (_department == null)
                {
                    PrepareList();
                }
                return _department;
            }
        }

        public int SelectedGroupId
        {
            get { return _selectedGroupId; }
        }

        public int SelectedGroupLevel
        {
            get { return _selectedGroupLevel; }
        }

        public string SelectedItemId
        {
            get { return _selectedItemId; }
        }

        /// <summary>
        /// Maps the tree depth to a filter column: level 1 uses divisionId, 2 uses sectionId and 3
        /// uses departmentId. Any other level, such as the root's 0, leaves the filter string
        /// empty. For example, level 2 with id 7 gives sectionId = 7.
        /// </summary>
        public void LoadItems(int groupLevel, int groupId)
        {
            _selectedGroupLevel = groupLevel;
            _selectedGroupId = groupId;

            string filterStr = string.Empty;

            if (groupLevel == 1)
            {
                filterStr = "divisionId = " + _selectedGroupId;
            }
            else if (groupLevel == 2)
            {
                filterStr = "sectionId = " + _selectedGroupId;
            }
            else if (groupLevel == 3)
            {
                filterStr = "departmentId  = " + _selectedGroupId;
            }

            FilterCriteria criteria = new FilterCriteria(filterStr);
            // Fetches the items with the configured columns and sort order, so listConfig must
            // already have been loaded by BindToDomainModels.
            _item = _itemMasterModel.GetItems(listConfig.Columns, criteria, listConfig.SortOrder);

            // Tags every returned column with the caption, format, checkbox and width settings
            // from the list configuration.
            foreach (DataColumn dataColumn in _item.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.Caption, listConfig.GetCaption(dataColumn.ColumnName));
                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.Format, listConfig.GetFormat(dataColumn.ColumnName));

                if (listConfig.IsCheckboxFormat(dataColumn.ColumnName)) Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.ForceBoolean, true);

                Utilities.AddColumnProperty(dataColumn, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dataColumn.ColumnName));
            }

            Utilities.AddTableProperty(_item.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_item.Tables[0], ExtendedTableProperties.DoNotAutoSizeColumns, true);
            _itemListBindingSource.DataSource = _item.Tables[0];

            // Raised after the DataSource swap, so the view's handler binds to the newly loaded
            // table.
            this.OnDataBindingChanged(BindingChangeAction.Rebind);
        }

        /// <summary>
        /// Returns the children of one group: level 0 gives all divisions, level 1 the sections of
        /// division groupId, and level 2 the departments of section groupId. Any other level gives
        /// null. It reads the fields directly, so the tables must already be loaded, for example by
        /// reading Division. Example: (2, 12) gives a view of the departments with SectionId = 12.
        /// </summary>
        public DataView GetChildGroups(int groupLevel, int groupId)
        {
            DataView groupView = null;
            DataViewRowState rowState = DataViewRowState.CurrentRows;

            if (groupLevel == 0)
            {
                groupView = new DataView(_division.Tables[0], "", "", rowState);
            }

            if (groupLevel == 1)
            {
                groupView = new DataView(_section.Tables[0], "DivisionId = " + groupId, "", rowState);
            }
            else if (groupLevel == 2)
            {
                groupView = new DataView(_department.Tables[0], "SectionId = " + groupId, "", rowState);
            }

            return groupView;
        }

        public void ReloadGroups()
        {
            // Fetches all three group tables again; the item table and the binding source are left
            // as they are.
            PrepareList();

        }

        /// <summary>
        /// Opens the detail view for the grid's current row in the modal "Item" region. The id goes
        /// into a quoted filter with each single quote doubled, so A'1 becomes ItemId='A''1'. The
        /// ItemMaster view part is resolved from the Unity container, with the View action passed
        /// as the constructor argument named action.
        /// </summary>
        public void ShowItemUI()
        {
            if (_itemListBindingSource.Current == null) throw new UIException("No Item is selected.");

            DataRow ItemRow = ((DataRowView)_itemListBindingSource.Current).Row;
            string ItemId = DBValueToCLRConverter.ToString(ItemRow["ItemId"], "");

            FilterCriteria filterCriteria = new FilterCriteria("ItemId='" + ItemId.Replace("'", "''") + "'");
            UserAction action = new UserAction(UserActions.View, filterCriteria);

            // prepared ItemMaster ui.
            ViewPart itemMasterUI = Unity.Instance.Resolve<ItemMaster>(new ParameterOverride("action", action));

            // The view is added under the fixed name "ItemView", which OnDispose checks for and
            // removes; one left by a View that failed to load is removed first.
            if (RegionManager.Instance.GetRegion("Item").ContainsView("ItemView")) RegionManager.Instance.GetRegion("Item").RemoveView("ItemView");
            RegionManager.Instance.GetRegion("Item").AddView(itemMasterUI, "ItemView");
            RegionManager.Instance.GetRegion("Item").ShowView("ItemView");
            itemMasterUI.Focus();
        }

        public bool ItemListEditingAllowed
        {
            get
            {
                return false;
            }
        }

        protected override void BindToDomainModels()
        {
            if (_itemMasterModel == null) return;

            listConfig = BusinessListConfigReader.GetListConfiguration("ItemMasterList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_itemMasterModel == null) return;

            _itemMasterModel.Dispose();
            _itemMasterModel = null;
        }

        /// <summary>
        /// Keeps SelectedItemId in step with the grid's current row. When there is no current row,
        /// the last id is kept and no change is raised.
        /// </summary>
        private void _itemListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_itemListBindingSource.Current != null)
            {
                DataRow ItemRow = ((DataRowView)_itemListBindingSource.Current).Row;
                _selectedItemId = DBValueToCLRConverter.ToString(ItemRow["ItemId"], "");
                OnPropertyChanged("SelectedItemId");
            }
        }

        private void Cleanup()
        {
            this.OnDataBindingChanged(BindingChangeAction.Unbind);
            _division = null;
            _section = null;
            _department = null;
            _item = null;
            _itemListBindingSource.DataSource = null;
            _itemView = null;
            _dataViews = null;
        }

        /// <summary>
        /// Fetches the divisions, sections and departments with null for all three arguments,
        /// replacing whatever was loaded before.
        /// </summary>
        private void PrepareList()
        {
            _division = _itemMasterModel.GetDivisions(null, null, null);
            _section = _itemMasterModel.GetSections(null, null, null);
            _department = _itemMasterModel.GetDepartments(null, null, null);
        }
    }
}
