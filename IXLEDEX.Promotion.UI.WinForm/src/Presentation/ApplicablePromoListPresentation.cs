/*
 * A presentation model for the list of applicable promotions. The constructor loads every
 * promotion line benefit and the "ApplicablePromoList" list configuration, then registers two
 * modal window regions if they are not already present. The promotion list itself is fetched
 * lazily on the first read of List, using the configuration's columns, criteria and sort order.
 * Each change of the current row copies that row's ids into the Selected* properties and builds
 * PromoDescription from the matching line benefits. Edit and the View* methods resolve views
 * through Unity and show them in regions by name, and disposing unregisters both regions and
 * disposes the promotion model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Microsoft.Practices.Unity;

using VeldeBex;
using VeldeBex.Types;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Controls;
using VeldeBex.Windows.Forms.Composite;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;

using NPOS.Types;
using NPOS.Types.Promotion;

using IXLEDEX.Promotion.UI.WinForm;



using VeldeBex.Core;
namespace IXLEDEX.Promotion.UI.WinForm.Presentation
{
    public class ApplicablePromoListPresentation : PresentationModelBase
    {
        /// <summary>
        /// This model is owned by the presentation: UnbindFromDomainModels disposes it and sets the
        /// field to null.
        /// </summary>
        IPromotion _promotionModel;

        /// <summary>
        /// Stays null until List is first read, and that null is how List tells whether the data is
        /// loaded.
        /// </summary>
        DataSet _promoList;
        BindingSource _promoListBindingSource;
        int _selectedPromoApplicableId;
        int _selectedPromoMasterId;
        int _selectedAssortmentId;
        string _promoDescription;
        /// <summary>
        /// Holds benefits for all promotions, fetched once and filtered in memory on each selection
        /// change.
        /// </summary>
        DataSet linebenefits = null;
        ConfiguredList listConfig;
        
        /// <summary>
        /// Set only when this instance created the region itself.
        /// </summary>
        Form itemListView;
        Form itemPromotionsListView;

        public ApplicablePromoListPresentation(IPromotion promotionModel)
        {
            _promotionModel = promotionModel;
            this.DisplayName = "Applicable Promotions";
            
            _promoListBindingSource = new BindingSource();
            // Hooked before any data exists; it first fires when PrepareList assigns the
            // DataSource.
            _promoListBindingSource.CurrentChanged += new EventHandler(_promotionListBindingSource_CurrentChanged); 
            
            // Must run before List or Refresh is used, since both read listConfig.
            BindToDomainModels();

            // Region names are global in RegionManager, so an existing region is reused rather
            // than registered twice.
            bool isExist = RegionManager.Instance.ContainsRegion("PromApplicableItemListView");
            if (!isExist)
            {
                itemListView = new Form();
                itemListView.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("PromApplicableItemListView", itemListView);
                RegionManager.Instance.GetRegion("PromApplicableItemListView").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }

            isExist = RegionManager.Instance.ContainsRegion("ItemPromotionsListView");
            if (!isExist)
            {
                itemPromotionsListView = new Form();
                itemPromotionsListView.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("ItemPromotionsListView", itemPromotionsListView);
                RegionManager.Instance.GetRegion("ItemPromotionsListView").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
        }

        protected override void OnDispose()
        {
            _promoListBindingSource.CurrentChanged -= new EventHandler(_promotionListBindingSource_CurrentChanged);
            _promoListBindingSource = null;

            // Both region names are unregistered on dispose.
            RegionManager.Instance.UnregisterRegion("PromApplicableItemListView");
            RegionManager.Instance.UnregisterRegion("ItemPromotionsListView");            
            
            UnbindFromDomainModels();
            
            base.OnDispose();
        }

        #region Public Properties

        public string PromoDescription
        {
            get { return _promoDescription; }
            private set
            {
                _promoDescription = value;
                this.OnPropertyChanged("PromoDescription");
            }
        }

        /// <summary>
        /// On the first read the list is built and DataBindingChanged is raised so bound views
        /// rebind; later reads return the same BindingSource unchanged.
        /// </summary>
        public BindingSource List
        {
            get
            {
                if (_promoList == null)
                {
                    PrepareList();
                    this.OnDataBindingChanged();
                }

                return _promoListBindingSource;
            }
        }
 
        public int SelectedPromoApplicableId
        {
            get { return _selectedPromoApplicableId; }
            private set
            {
                _selectedPromoApplicableId = value;
                this.OnPropertyChanged("SelectedPromoApplicableId");
            }
        }

        public int SelectedPromoMasterId
        {
            get { return _selectedPromoMasterId; }
            private set
            {
                _selectedPromoMasterId = value;
                this.OnPropertyChanged("SelectedPromoMasterId");
            }
        }

        public int SelectedAssortmentId
        {
            get { return _selectedAssortmentId; }
            private set
            {
                _selectedAssortmentId = value;
                this.OnPropertyChanged("SelectedAssortmentId");
            }
        }

        #endregion
        #region Public Method

        public void Edit()
        {
            // A value of 0 means nothing is selected; a DBNull id also becomes 0 in the
            // CurrentChanged handler.
            if (SelectedPromoApplicableId > 0)
            {
                // The override name must match the view constructor's parameter name
                // "promoApplicableId" for Unity to apply it.
                ViewPart viewModule = VeldeBex.Unity.Instance.Resolve<AssortmentsViewUI>(new ParameterOverride("promoApplicableId", SelectedPromoApplicableId));
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(viewModule, "AssortmentView");
                RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AssortmentView");
            }
        }

        public void ViewPromoApplicableItems()
        {
            if (SelectedPromoApplicableId == 0) return ;

            ParameterOverride popOverride = new ParameterOverride("promoApplicableId", SelectedPromoApplicableId);

            // While an item list view is open, further calls do nothing, even if a different
            // promotion has since been selected.
            bool viewExist = RegionManager.Instance.GetRegion("PromApplicableItemListView").ContainsView("PromoApplicableItemListView");
            if (!viewExist)
            {
                ViewPart itemListModule = VeldeBex.Unity.Instance.Resolve<PromoApplicableItemListViewUI>(popOverride);
                RegionManager.Instance.GetRegion("PromApplicableItemListView").AddView(itemListModule, "PromoApplicableItemListView");
                RegionManager.Instance.GetRegion("PromApplicableItemListView").ShowView("PromoApplicableItemListView");
            }
        }

        public void ViewItemPromotions()
        {
            // This view goes into the same modal region as the item list and is added only when no
            // view of that name is present.
            bool viewExist = RegionManager.Instance.GetRegion("PromApplicableItemListView").ContainsView("ItemPromotionsListView");
            if (!viewExist)
            {
                ViewPart itemListModule = VeldeBex.Unity.Instance.Resolve<ItemPromotionsViewUI>();
                RegionManager.Instance.GetRegion("PromApplicableItemListView").AddView(itemListModule, "ItemPromotionsListView");
                RegionManager.Instance.GetRegion("PromApplicableItemListView").ShowView("ItemPromotionsListView");
            }
        }

        public void Refresh()
        {
            // Clear then Merge refills the existing DataSet, so the binding source and the
            // extended column properties stay in place; MissingSchemaAction.Ignore drops any
            // column not already in the schema.
            _promoList.Clear();
            _promoList.Merge(_promotionModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        #endregion
        #region Protected Methods

        protected override void BindToDomainModels()
        {
            if (_promotionModel == null) return;
            linebenefits = new DataSet();
            linebenefits = _promotionModel.GetAllPromoLineBenefits();
            // The configuration supplies the columns, criteria and sort order for GetList, plus
            // the caption, format and width of each column.
            listConfig = BusinessListConfigReader.GetListConfiguration("ApplicablePromoList");

        }

        protected override void UnbindFromDomainModels()
        {
            if (_promotionModel == null) return;
            _promotionModel.Dispose();
            _promotionModel = null;
        }

        #endregion
        private void _promotionListBindingSource_CurrentChanged(object sender, EventArgs e)
        {               
            string description = string.Empty;
            // With no current row, the Selected* properties and PromoDescription keep their
            // previous values.
            if (_promoListBindingSource.Current != null)
            {
                DataRow row = ((DataRowView)_promoListBindingSource.Current).Row;
                // ToInt falls back to 0, so a DBNull cell reads as "no selection".
                SelectedPromoApplicableId = DBValueToCLRConverter.ToInt(row["PromoApplicableId"], 0);
                SelectedPromoMasterId = DBValueToCLRConverter.ToInt(row["PromoMasterId"], 0);
                SelectedAssortmentId = DBValueToCLRConverter.ToInt(row["BuyAssortmentId"], 0);

                DataRow[] foundRows;
                // Use the Select method to find all rows matching the filter.
                foundRows = linebenefits.Tables[0].Select("PromoMasterId = '" + SelectedPromoMasterId + "'");
                if (foundRows.Length == 0)
                {
                    // A promotion with no line benefits clears any earlier description to an empty
                    // string.
                    PromoDescription = description; 
                }
                else
                {
                    foreach (DataRow currentRow in foundRows)
                    {
                        // Each benefit becomes "Seq.Text" plus a newline, in the order Select
                        // returns the rows. For example, Seq 1 "Buy 2" and Seq 2 "Get 1" give
                        // "1.Buy 2\n2.Get 1\n".
                        description += DBValueToCLRConverter.ToInt(currentRow["Seq"], 0)+"."+ DBValueToCLRConverter.ToString(currentRow["Linebenefit"], "") + Environment.NewLine;
                    }

                    PromoDescription = description;        
                }
            }
        }

        private void PrepareList()
        {
            _promoList = _promotionModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
                        
            // Every column receives a caption, format and width from the configuration, and the
            // checkbox flag only where the configuration marks one.
            foreach (DataColumn col in _promoList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Caption, listConfig.GetCaption(col.ColumnName));
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.Format, listConfig.GetFormat(col.ColumnName));
                if (listConfig.IsCheckboxFormat(col.ColumnName)) Utilities.AddColumnProperty(col, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(col, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(col.ColumnName));
            }

            Utilities.AddTableProperty(_promoList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            // The table is marked read-only and given filter style 'D' for the grids that display
            // it.
            Utilities.AddTableProperty(_promoList.Tables[0], ExtendedTableProperties.ReadOnly, true);
            // Rows are keyed by PromoApplicableId, the same id the selection handler reads.
            Utilities.SetPrimaryKey(_promoList.Tables[0], "PromoApplicableId");            

            // Assigning the table resets the binding source to its first row, which raises
            // CurrentChanged and fills the selection for that row.
            _promoListBindingSource.DataSource = _promoList.Tables[0];
        }
    }
}
