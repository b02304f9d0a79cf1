/*
 * Presentation model for one item's detail view. It wraps an item master model and exposes its
 * fields as read-only properties, plus two HSN/SAC lists through binding sources.
 * BindToDomainModels runs from the constructor. It forwards the model's property changes,
 * registers the model in the Unity container under "CurrentItemMasterModelInstance" for other
 * parts that resolve that name, and points the binding sources at the model's collections.
 * Get(criteria) loads the item and then signals a data-binding change. OnDispose unhooks the
 * model, disposes it and drops the reference.
 */
using System;
using System.Windows.Forms;
using VeldeBex.Core;
using NPOS.Types.ItemMaster;
using System.ComponentModel;
using Microsoft.Practices.Unity;

namespace IXLEDEX.ItemMaster.UI.Presentation
{
    /// <summary>
    /// Nearly every member passes a model value through unchanged; only POSReturnBehaviourDisplay
    /// and NonInventoryItemVisible compute anything.
    /// </summary>
    public class ItemMasterPresentation : PresentationModelBase
    {
        #region Private Member(s)

        /// <summary>
        /// The single item being shown; this class owns it and disposes it in
        /// UnbindFromDomainModels.
        /// </summary>
        private IItemMasterModel _item;
        private BindingSource _hsnsacmaster;
        /// <summary>
        /// Created once in the constructor, so views can bind to the same objects while
        /// BindToDomainModels changes only their DataSource.
        /// </summary>
        private BindingSource _hsnsacdetail;
        private BindingSource _hsnSlabWiseDetail;

        #endregion

        #region Constructor
        /// <summary>
        /// The binding sources must exist before BindToDomainModels assigns their data sources,
        /// hence this order.
        /// </summary>
        public ItemMasterPresentation(IItemMasterModel item)
        {
            _item = item;
            DisplayName = "Item";
            _hsnsacmaster = new BindingSource();
            _hsnsacdetail = new BindingSource();
            _hsnSlabWiseDetail = new BindingSource();

            BindToDomainModels();
        }

        /// <summary>
        /// Unbinding runs before the base disposal, so the model's event is detached while the
        /// object is still intact.
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Interface
        /// <summary>
        /// Values reflect whatever the model holds, which after Get is the item matched by the
        /// criteria.
        /// </summary>
        public string ItemId
        {
            get
            {
                return _item.ItemId;
            }
        }
        public string BarCode
        {
            get
            {
                return _item.BarCode;
            }
        }
        public string Name
        {
            get
            {
                return _item.Name;
            }
        }

        /// <summary>
        /// Division, section and department each expose an id, name and alias from the model.
        /// </summary>
        public string DivisionId
        {
            get
            {
                return _item.DivisionId;
            }
        }
        public string DivisionName
        {
            get
            {
                return _item.DivisionName;
            }
        }
        public string DivisionAlias
        {
            get
            {
                return _item.DivisionAlias;
            }
        }

        public string SectionId
        {
            get
            {
                return _item.SectionId;
            }
        }
        public string SectionName
        {
            get
            {
                return _item.SectionName;
            }
        }
        public string SectionAlias
        {
            get
            {
                return _item.SectionAlias;
            }
        }

        public string DepartmentId
        {
            get
            {
                return _item.DepartmentId;
            }
        }
        public string DepartmentName
        {
            get
            {
                return _item.DepartmentName;
            }
        }
        public string DepartmentAlias
        {
            get
            {
                return _item.DepartmentAlias;
            }
        }

        /// <summary>
        /// Article id and name come straight from the model.
        /// </summary>
        public string ArticleId
        {
            get
            {
                return _item.ArticleId;
            }
        }
        public string ArticleName
        {
            get
            {
                return _item.ArticleName;
            }
        }

        public string ShortCode
        {
            get
            {
                return _item.ShortCode;
            }
        }
        /// <summary>
        /// Category1 to Category8 pass the model's category strings through unchanged.
        /// </summary>
        public string Category1
        {
            get
            {
                return _item.Category1;
            }
        }
        public string Category2
        {
            get
            {
                return _item.Category2;
            }
        }
        public string Category3
        {
            get
            {
                return _item.Category3;
            }
        }
        public string Category4
        {
            get
            {
                return _item.Category4;
            }
        }
        public string Category5
        {
            get
            {
                return _item.Category5;
            }
        }
        public string Category6
        {
            get
            {
                return _item.Category6;
            }
        }
        public string Category7
        {
            get
            {
                return _item.Category7;
            }
        }
        public string Category8
        {
            get
            {
                return _item.Category8;
            }
        }

        /// <summary>
        /// Description1 to Description6 are returned as the model holds them.
        /// </summary>
        public string Description1
        {
            get
            {
                return _item.Description1;
            }
        }
        public string Description2
        {
            get
            {
                return _item.Description2;
            }
        }
        public string Description3
        {
            get
            {
                return _item.Description3;
            }
        }
        public string Description4
        {
            get
            {
                return _item.Description4;
            }
        }
        public string Description5
        {
            get
            {
                return _item.Description5;
            }
        }
        public string Description6
        {
            get
            {
                return _item.Description6;
            }
        }

        /// <summary>
        /// Number1 to Number3 are decimals passed through without rounding or formatting.
        /// </summary>
        public decimal Number1
        {
            get
            {
                return _item.Number1;
            }
        }

        public decimal Number2
        {
            get
            {
                return _item.Number2;
            }
        }
        public decimal Number3
        {
            get
            {
                return _item.Number3;
            }
        }
        /// <summary>
        /// Price values are passed through as decimals; any display formatting is left to the view.
        /// </summary>
        public decimal MRP
        {
            get
            {
                return _item.MRP;
            }
        }
        public decimal RSP
        {
            get
            {
                return _item.RSP;
            }
        }
        public decimal LRP
        {
            get
            {
                return _item.LRP;
            }
        }
        public bool AllowPriceChangeInPOS
        {
            get { return _item.AllowPriceChangeInPOS; }
        }
        /// <summary>
        /// Tax name and the price-includes-tax flag are both read from the model.
        /// </summary>
        public string TaxName
        {
            get
            {
                return _item.TaxName;
            }
        }
        public bool IsPriceIncludesTax
        {
            get
            {
                return _item.IsPriceIncludesTax;
            }
        }
        public string UOM
        {
            get
            {
                return _item.UOM;
            }
        }
        public decimal ScanUnit
        {
            get
            {
                return _item.ScanUnit;
            }
        }
        public string NegativeStockAlert
        {
            get
            {
                return _item.NegativeStockAlert;
            }
        }
        public bool IsInventoryItem
        {
            get
            {
                return _item.IsInventoryItem;
            }
        }

        /// <summary>
        /// These dates are nullable, so a view must handle items that have no such date;
        /// LastModifiedOn, by contrast, is always a value.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return _item.CreatedOn; }
        }

        public DateTime? LastReceivedOn
        {
            get { return _item.LastReceivedOn; }
        }

        public DateTime? LastReturnedOn
        {
            get { return _item.LastReturnedOn; }
        }

        public DateTime? LastSaleOn
        {
            get { return _item.LastSaleOn; }
        }

        public DateTime? LastAdjustmentOn
        {
            get { return _item.LastAdjustmentOn; }
        }

        public DateTime LastModifiedOn
        {
            get { return _item.LastModifiedOn; }
        }

        /// <summary>
        /// Maps the model's return code to text: "R" gives "only against bill", "N" gives "Do not
        /// allow", and "P" or any other value, including null, gives "Based on user policy".
        /// </summary>
        public string POSReturnBehaviourDisplay
        {
            get
            {
                if (_item.POSReturnBehaviour == "R")
                    return "only against bill";
                else if (_item.POSReturnBehaviour == "P")
                    return "Based on user policy";
                else if (_item.POSReturnBehaviour == "N")
                    return "Do not allow";
                else
                    return "Based on user policy";
            }
        }

        public decimal PriceChangeLimit
        {
            get { return _item.PriceChangeLimit; }
        }

        /// <summary>
        /// Bound to the model's HSNSACDetail in BindToDomainModels.
        /// </summary>
        public BindingSource HSNSACDetail
        {
            get { return _hsnsacdetail; }
        }

        public string HSNSACCode
        {
            get { return _item.HSNSACCode; }
        }

        public string HSNSACDescription
        {
            get { return _item.HSNSACDescription; }
        }

        /// <summary>
        /// Bound to the model's HSNSACSlabDetail in BindToDomainModels.
        /// </summary>
        public BindingSource HSNSACSlabDetail
        {
            get { return _hsnSlabWiseDetail; }
        }

        /// <summary>
        /// Loads the model first, then signals the binding change, so subscribers rebind against
        /// the loaded values.
        /// </summary>
        public void Get(FilterCriteria criteria)
        {
            _item.Get(criteria);
            // Notify subscribers that data is ready
            base.OnDataBindingChanged();
        }

        /// <summary>
        /// Reads the model's price permission flag at call time.
        /// </summary>
        public bool CanReadPrice()
        {
            return _item.CanReadPrice;
        }
        #region Presentation Properties

        /// <summary>
        /// The inverse of IsInventoryItem: true only for items that are not inventory items.
        /// </summary>
        public bool NonInventoryItemVisible
        {
            get
            {
                if (_item.IsInventoryItem)
                    return false;
                else
                    return true;
            }
        }

        public bool ExtinctChecked
        {
            get
            {
                return _item.IsExtinct;
            }
        }

        #endregion
        #endregion

        #region Protected Overrides

        /// <summary>
        /// The ExternallyControlledLifetimeManager means the container does not take over disposal
        /// of the model; disposal stays with UnbindFromDomainModels.
        /// </summary>
        protected override void BindToDomainModels()
        {
            if (null == _item) return;

            _item.PropertyChanged += new PropertyChangedEventHandler(_item_PropertyChanged);
            //Register instance as IItemMasterModel
            VeldeBex.Unity.Instance.RegisterInstance<IItemMasterModel>("CurrentItemMasterModelInstance", _item, new ExternallyControlledLifetimeManager());

            _hsnsacdetail.DataSource = _item.HSNSACDetail;
            _hsnSlabWiseDetail.DataSource = _item.HSNSACSlabDetail;
        }

        /// <summary>
        /// The handler is removed before the model is disposed, and the reference is then cleared
        /// so a second call returns early.
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
            if (null == _item) return;

            _item.PropertyChanged -= new PropertyChangedEventHandler(_item_PropertyChanged);
            _item.Dispose();
            _item = null;
        }


        #endregion

        #region Private Handlers

        /// <summary>
        /// Re-raises the model's change under the same name. This refreshes properties whose names
        /// match the model's, such as Name or ItemId.
        /// </summary>
        private void _item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        #endregion
    }
}
