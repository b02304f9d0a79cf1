/*
 * Shows the items of one included or excluded assortment of the current promotion as a read-only
 * BindingSource for a list view. The constructor resolves the promotion model from the Unity
 * container, stores the assortment type and id, then calls BindToDomainModels. That method fetches
 * the item table, sets column captions and a short date format, marks the whole table read-only
 * and raises OnDataBindingChanged. Disposal clears the binding source before unbinding.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using C1.Win.C1FlexGrid;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.Promotion;
using VeldeBex.Lists;
using NPOS.Types.Promotion.Assortments;


namespace IXLEDEX.Promotion.UI.Presentation {
    public class AssortmentItemListViewPresentation : PresentationModelBase {

        #region Private fields
        IPromotion _promotionModel;
        string _assortmentType;
        BindingSource _itemListBindingSource;
        string _assortmentId;

        #endregion
        #region Constructors
        public AssortmentItemListViewPresentation(string typeOfAssortment, string assortmentId) {
            // The model is looked up by the registration name "CurrentPromotionModelInstance"; if
            // it resolves to null, construction stops with a UIException before any binding
            // happens.
            _promotionModel = Unity.Instance.Resolve<IPromotion>("CurrentPromotionModelInstance");
            if (_promotionModel == null) throw new UIException("No model loaded");

            _assortmentType = typeOfAssortment;
            _assortmentId = assortmentId;

            DisplayName = "Items";
            // BindToDomainModels creates a fresh BindingSource and replaces this one, so ItemList
            // returns the instance made there.
            _itemListBindingSource = new BindingSource();

            this.BindToDomainModels();
        }

        #endregion
        #region Overriden methods
        protected override void OnDispose() {
            // After disposal ItemList returns null, so views must not read it past this point.
            _itemListBindingSource = null;
            this.UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion
        #region Public properties
        public BindingSource ItemList {
            get {
                return _itemListBindingSource;
            }
        }

        #endregion
        #region Public methods
        public void Get(FilterCriteria criteria) {
        }

        #endregion
        #region Protected methods
        protected override void BindToDomainModels() {
            if (_promotionModel == null)
                return;

            _itemListBindingSource = new BindingSource();
            // The type is compared case-sensitively; for a value other than "Include" or
            // "Exclude", this empty table is what gets bound.
            AssortedItemListDataTable itemTable = new AssortedItemListDataTable();
            if (_assortmentType == "Include")
                itemTable = _promotionModel.GetItemsInIncludedAssortments(_assortmentId);
            if (_assortmentType == "Exclude")
                itemTable = _promotionModel.GetItemsInExcludedAssortments(_assortmentId);

                
            _itemListBindingSource.DataSource = itemTable;

            Utilities.AddColumnProperty(itemTable.ItemIdColumn, ExtendedColumnProperties.Caption, "Item Id");
            Utilities.AddColumnProperty(itemTable.ItemNameColumn, ExtendedColumnProperties.Caption, "Item name");
            Utilities.AddColumnProperty(itemTable.ShortNameColumn, ExtendedColumnProperties.Caption, "Short name");
            Utilities.AddColumnProperty(itemTable.UOMColumn, ExtendedColumnProperties.Caption, "UOM");
            Utilities.AddColumnProperty(itemTable.SaleFactorColumn, ExtendedColumnProperties.Caption, "Sale Factor");
            Utilities.AddColumnProperty(itemTable.VatDescColumn, ExtendedColumnProperties.Caption, "Vat Desc.");
            // Calendar stuff
            Utilities.AddColumnProperty(itemTable.GeneratedColumn, ExtendedColumnProperties.Caption, "Created on");
            // The creation column gets both a caption and a display format taken from the
            // application's short date format.
            Utilities.AddColumnProperty(itemTable.GeneratedColumn, ExtendedColumnProperties.Format, VeldeBex.AppContext.ShortDateFormat);
            // whole table 
            Utilities.AddTableProperty(itemTable, ExtendedTableProperties.ReadOnly, true);

            // Raised last so listeners see the table only after its data source and column and
            // table properties are in place.
            OnDataBindingChanged();
        }

        protected override void UnbindFromDomainModels() {
            if (_promotionModel == null) {
            }


        }

        #endregion
    }
}
