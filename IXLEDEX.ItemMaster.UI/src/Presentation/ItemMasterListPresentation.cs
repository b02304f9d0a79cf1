/*
 * Presentation model for a grouped item list. It loads division, section and department data sets,
 * filters child groups by their parent id, and loads the items of a chosen group into a binding
 * source for a grid. BindToDomainModels runs from the constructor and reads the list
 * configuration, which LoadItems needs for columns, sort order and column hints. The group data
 * sets are filled by PrepareList, which runs when a public getter finds its field null or when
 * ReloadGroups is called. Row selection flows from the binding source's CurrentChanged into
 * SelectedItemId. ShowItemUI opens the selected item in a modal "Item" region, and ViewImage shows
 * its picture through the reader chosen by policy.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Lists.Business;

using NPOS.Types.ItemMaster;
using Microsoft.Practices.Unity;
using VeldeBex.Security.Business;
using IXLEDEX.SharedUI;
using IXLEDEX.SharedUI.ItemImageReader;
using NPOS.Types.ItemImageReader;
using VeldeBex.EventBroker;

namespace IXLEDEX.ItemMaster.UI.Presentation
{
    public class ItemMasterListPresentation : PresentationModelBase
    {
        #region Private Member(s)

        /// <summary>
        /// Supplies group and item data; UnbindFromDomainModels disposes it and sets it to null, so
        /// PrepareList and LoadItems must not run after disposal.
        /// </summary>
        private NPOS.Types.ItemMaster.IItemMasterModel _itemMasterModel;

        /// <summary>
        /// Each group data set is read through its first table; null means not yet loaded, and the
        /// getters below use that to trigger PrepareList.
        /// </summary>
        private DataSet _division;
        private DataSet _section;
        private DataSet _department;
        /// <summary>
        /// Result of the last LoadItems call; its first table becomes the binding source's data
        /// source.
        /// </summary>
        private DataSet _item;

        private BindingSource _itemListBindingSource;
        private DataView _itemView;

        private Dictionary<int, DataView> _dataViews = new Dictionary<int, DataView>();
        /// <summary>
        /// Set by LoadItems: level 1 is a division, 2 a section, 3 a department, and the id is the
        /// group's key at that level.
        /// </summary>
        private int _selectedGroupLevel;

        int _selectedGroupId;
        private string _selectedItemId;

        /// <summary>
        /// Layout for "ItemMasterList", read in BindToDomainModels; LoadItems dereferences it for
        /// columns, sort order, captions, formats and widths.
        /// </summary>
        private ConfiguredList listConfig;

        private Form _refreshItem;
        /// <summary>
        /// Host window for the "Item" region, centred on screen; ShowItemUI places the item view
        /// here.
        /// </summary>
        private Form _itemViewUI;

        /// <summary>
        /// Raw value of the "ItemImageView" policy, checked again by ViewImage.
        /// </summary>
        private string _imageReader = "";
        private IItemImageReader _itemImageReader = null;
        private ItemInfo _itemInfo = null;
        #endregion

        #region Constructor
        /// <summary>
        /// The handler is attached before any data exists, and the "Item" region is registered with
        /// window-modal behaviour before BindToDomainModels loads the list configuration.
        /// </summary>
        public ItemMasterListPresentation(NPOS.Types.ItemMaster.IItemMasterModel itemMasterModel)
        {
            _itemMasterModel = itemMasterModel;
            DisplayName = "Items";
            _itemListBindingSource = new BindingSource();

            _itemListBindingSource.CurrentChanged += new System.EventHandler(_itemListBindingSource_CurrentChanged);

            _itemViewUI = new Form();
            _itemViewUI.StartPosition = FormStartPosition.CenterScreen;
            _itemViewUI.ControlBox = true;

            // The policy value picks the image source; any value other than LOCAL or HOAPI leaves
            // _itemImageReader null, and ViewImage turns those values away before using it.
            _imageReader = (string)PolicySettingReader.Read("ItemImageView");
            // ToUpper makes the match case-insensitive, so "local" also selects the local reader.
            if(_imageReader.ToUpper() == "LOCAL")
            {
                _itemImageReader = new LocalImageReader();
            }
            else if(_imageReader.ToUpper() == "HOAPI")
            {
                _itemImageReader = new HOAPIImageReader();
            }

            RegionManager.Instance.RegisterRegion("Item", _itemViewUI);
            RegionManager.Instance.GetRegion("Item").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));

            BindToDomainModels();
        }

        /// <summary>
        /// The item view is removed from the region only if present, and then the region is
        /// unregistered; the model is disposed last, through UnbindFromDomainModels.
        /// </summary>
        protected override void OnDispose()
        {
            _itemListBindingSource.CurrentChanged -= new System.EventHandler(_itemListBindingSource_CurrentChanged);
            _itemListBindingSource = null;

            if (RegionManager.Instance.GetRegion("Item").ContainsView("ItemView"))
                RegionManager.Instance.GetRegion("Item").RemoveView("ItemView");
            RegionManager.Instance.UnregisterRegion("Item");

            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Interface
        /// <summary>
        /// PrepareList does not set _item, so this getter reloads the group data sets on every read
        /// until LoadItems has run; before that the source has no rows.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (null == _item)
                {
                    PrepareList();
                }
                return _itemListBindingSource;
            }
        }

        /// <summary>
        /// Division, Section and Department each load all three group sets together on first
        /// access, through PrepareList.
        /// </summary>
        public DataSet Division
        {
            get
            {
                if (null == _division)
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
                if (null == _section)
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
                if (null == _department)
                {
                    PrepareList();
                }
                return _department;
            }
        }

        public int SelectedGroupId
        {
            get
            {
                return _selectedGroupId;
            }
        }

        public int SelectedGroupLevel
        {
            get
            {
                return _selectedGroupLevel;
            }
        }

        public string SelectedItemId
        {
            get
            {
                return _selectedItemId;
            }
        }

        /// <summary>
        /// Builds a filter from the level, e.g. LoadItems(2, 15) gives "sectionId = 15"; any level
        /// other than 1 to 3 passes an empty condition. It then decorates every returned column
        /// from listConfig, rebinds the grid and notifies subscribers.
        /// </summary>
        public void LoadItems(int groupLevel, int groupId)
        {
            _selectedGroupLevel = groupLevel;
            _selectedGroupId = groupId;
            string sGroupCondition = string.Empty;

            if (groupLevel == 1)
            {
                sGroupCondition = "divisionId = " + _selectedGroupId;
            }
            else if (groupLevel == 2)
            {
                sGroupCondition = "sectionId = " + _selectedGroupId;
            }
            else if (groupLevel == 3)
            {
                sGroupCondition = "departmentId  = " + _selectedGroupId;
            }

            FilterCriteria filtercriteria = new FilterCriteria(sGroupCondition);

            
            _item = _itemMasterModel.GetItems(listConfig.Columns, filtercriteria, listConfig.SortOrder);

            // Each column carries its caption, format and width percentage for the grid; columns
            // configured as checkboxes are also forced to boolean.
            foreach (DataColumn c in _item.Tables[0].Columns)
            {
                c.AddColumnProperty(ExtendedColumnProperties.Caption, listConfig.GetCaption(c.ColumnName));
                c.AddColumnProperty(ExtendedColumnProperties.Format, listConfig.GetFormat(c.ColumnName));
                if (listConfig.IsCheckboxFormat(c.ColumnName))
                    c.AddColumnProperty(ExtendedColumnProperties.ForceBoolean, true);
                c.AddColumnProperty(ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(c.ColumnName));
            }
            // Table-level hints for the grid: a filter style and a flag that keeps column widths
            // from auto-sizing.
            _item.Tables[0].AddTableProperty(ExtendedTableProperties.FilterStyle, 'D');
            _item.Tables[0].AddTableProperty(ExtendedTableProperties.DoNotAutoSizeColumns, true);
            _itemListBindingSource.DataSource = _item.Tables[0];
            // If this is an 'OnDataBindingChanged' kind of a refresh, notify subscribers
            base.OnDataBindingChanged(BindingChangeAction.Taken);
        }

        /// <summary>
        /// Level 0 returns every division, level 1 the sections whose DivisionId equals groupId,
        /// and level 2 the departments under that section; any other level returns null. For
        /// example, GetChildGroups(1, 4) lists the sections of division 4. The group data sets must
        /// already be loaded.
        /// </summary>
        public DataView GetChildGroups(int groupLevel, int groupId)
        {

            DataView data;
            data = null;
            if (groupLevel == 0)
            {
                data = new DataView(_division.Tables[0], "", "", DataViewRowState.CurrentRows);
            }
            if (groupLevel == 1)
            {
                data = new DataView(_section.Tables[0], "DivisionId = " + groupId, "", DataViewRowState.CurrentRows);
            }
            else if (groupLevel == 2)
            {
                data = new DataView(_department.Tables[0], "SectionId = " + groupId, "", DataViewRowState.CurrentRows);
            }
            return data;
        }

        /// <summary>
        /// Re-reads all three group data sets; the item list and selection are left as they are.
        /// </summary>
        public void ReloadGroups()
        {
            PrepareList();
        }

        #region Presentation Modifiers

        /// <summary>
        /// Throws UIException when no row is current. Otherwise it resolves the ItemMaster view in
        /// Modify mode for the selected ItemId and shows it in the modal "Item" region.
        /// </summary>
        public void ShowItemUI()
        {
            if (_itemListBindingSource.Current == null)
                throw new UIException("No Item is selected.");

            //Get the selected Item ID
            DataRow dr = ((DataRowView)(_itemListBindingSource.Current)).Row;
            string itemID = DBValueToCLRConverter.ToString(dr["ItemId"], "");
            // Single quotes are doubled so the id stays one literal, e.g. AB'1 becomes
            // ItemId='AB''1'.
            FilterCriteria criteria = new FilterCriteria("ItemId='" + itemID.Replace("'", "''") + "'");
            UserAction action = new UserAction(UserActions.Modify, criteria);
            // The "action" parameter override hands the Modify action and filter to the resolved
            // view's constructor.
            ViewPart part = VeldeBex.Unity.Instance.Resolve<ItemMaster>(new ParameterOverride("action", action));
            RegionManager.Instance.GetRegion("Item").AddView(part, "ItemView");
            RegionManager.Instance.GetRegion("Item").ShowView( "ItemView");
            part.Focus();
        }

        #endregion
        /// <summary>
        /// The policy check comes first, so the warning is shown even when no row is selected. The
        /// item is then looked up by barcode, and the method returns silently when no information
        /// is found.
        /// </summary>
        public void ViewImage()
        {
            if (_imageReader.ToUpper() == "NONE" || _itemImageReader == null)
            {
                WindowsHelper.ShowMessage("User is not allowed to view the image as per policy [Display Item Image at POS].", MessageBoxIcon.Warning);
                return;
            }

            if (_itemListBindingSource.Current == null)
                throw new UIException("No Item is selected.");

            DataRow dr = ((DataRowView)(_itemListBindingSource.Current)).Row;

            string barcode = DBValueToCLRConverter.ToString(dr["Barcode"], "");
            _itemInfo = ItemInfo.Get(barcode);

            if (!_itemInfo.HasValue)
                return;

            string imageConvention = _itemInfo.ImageConvention;
            string barCode = _itemInfo.Barcode;
            string itemId = _itemInfo.ItemId;
            string cat1 = _itemInfo.Cat1;
            string cat2 = _itemInfo.Cat2;
            string cat3 = _itemInfo.Cat3;
            string cat4 = _itemInfo.Cat4;
            string cat5 = _itemInfo.Cat5;
            string cat6 = _itemInfo.Cat6;
            string desc1 = _itemInfo.Desc1;
            string desc2 = _itemInfo.Desc2;
            string desc3 = _itemInfo.Desc3;
            string desc4 = _itemInfo.Desc4;
            string desc5 = _itemInfo.Desc5;
            string desc6 = _itemInfo.Desc6;
            string articleId = _itemInfo.ArticleId;
            decimal rsp = _itemInfo.RSP;
            decimal mrp = _itemInfo.MRP;
            string division = _itemInfo.Division;
            string section = _itemInfo.Section;
            string department = _itemInfo.Department;

            // Arguments go in the order the reader expects: convention, barcode, article, six
            // categories, six descriptions, then item id.
            System.Drawing.Image img = _itemImageReader.GetItemImage(imageConvention, barCode, articleId, cat1, cat2, cat3, cat4, cat5, cat6,
                                                    desc1, desc2, desc3, desc4, desc5, desc6,
                                                    itemId);
            xctlImageViewer f = new xctlImageViewer(img, barCode, rsp, mrp, itemId, division, section, department, articleId);
            f.ShowDialog();
        }

        #region Presentation Properties
        /// <summary>
        /// Always false, so the list is read-only in the view.
        /// </summary>
        public bool ItemListEditingAllowed
        {
            get
            {
                return false;
            }
        }

        

        #endregion

        #endregion

        #region Protected Overrides

        /// <summary>
        /// Does nothing without a model; otherwise it only loads the list configuration.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (null == _itemMasterModel) return;

            listConfig = BusinessListConfigReader.GetListConfiguration("ItemMasterList");
        
        }

        protected override void UnbindFromDomainModels()
        {
            if (null == _itemMasterModel) return;

            _itemMasterModel.Dispose();
            _itemMasterModel = null;
        }

        #endregion
        #region EventHandler
        /// <summary>
        /// Copies the current row's ItemId into SelectedItemId and announces it; when Current
        /// becomes null, the previous id is kept.
        /// </summary>
        private void _itemListBindingSource_CurrentChanged(object sender, System.EventArgs e)
        {
            if (_itemListBindingSource.Current != null)
            {
                DataRow dr = ((DataRowView)(_itemListBindingSource.Current)).Row;
                _selectedItemId = DBValueToCLRConverter.ToString(dr["ItemId"], "");
                OnPropertyChanged("SelectedItemId");
            }
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Cleanup list objects
        /// </summary>
        private void Cleanup()
        {
            // Subscribers are told to reset before the data they are bound to is cleared.
            base.OnDataBindingChanged(BindingChangeAction.Reset);

            _division = null;
            _section = null;
            _department = null;
            _item = null;

            _itemListBindingSource.DataSource = null;
            _itemView = null;
            _dataViews = null;
        }

        /// <summary>
        /// All three calls pass null arguments and replace any previously loaded sets.
        /// </summary>
        private void PrepareList()
        {
            _division = _itemMasterModel.GetDivisions(null, null, null);
            _section = _itemMasterModel.GetSections(null, null, null);
            _department = _itemMasterModel.GetDepartments(null, null, null);
        }
        #endregion
    }
}
