/*
 * Shows the promotions listed by the "ApplicablePromoList" list configuration. They load from the
 * promotion model on the first read of List and reload whenever the application event broker
 * reports new filter criteria for that list code. Moving the current row updates the selected ids
 * and rebuilds PromoDescription from line benefits fetched once at construction. Edit opens the
 * selected promotion's assortment view in the root window, while ViewPromoApplicableItems and
 * ViewItemPromotions open views in a modal region the constructor registers. OnDispose undoes the
 * subscription, the region registrations and the model binding.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Lists;
using VeldeBex.Lists.Business;
using VeldeBex.Lists.UI.WinForm.Presenter;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.Unity;
using NPOS.Types.Promotion;
using EventBroker = VeldeBex.EventBroker;


namespace IXLEDEX.Promotion.UI.Presentation
{
    public class ApplicablePromoListPresentation : PresentationModelBase
    {
        private IPromotion _promotionModel;
        private DataSet _promoList;
        private BindingSource _promoListBindingSource;
        private string _selectedPromoApplicableId;
        private string _selectedPromoMasterId;
        private string _selectedAssortmentId;
        private string _promoDescription;
        private DataSet linebenefits = null;
        
        private ConfiguredList listConfig;
        private FilterCriteria _currentCriteria;
        private Form itemListView;
        private Form itemPromotionsListView;
        private FilterCriteriaBuilderManagerPresenter _listFilterCriteriaBuilderManagerPresenter;

        public ApplicablePromoListPresentation(IPromotion promotionModel)
        {
            _promotionModel = promotionModel;
            base.DisplayName = "Applicable Promotions";
            _promoListBindingSource = new BindingSource();
            _promoListBindingSource.CurrentChanged += new EventHandler(_promotionListBindingSource_CurrentChanged);

            ApplicationEventBroker.Instance.RegisterSubscriber("FilterCriteriaChanged", new EventHandler<EventBroker.GlobalEventArgs>(HandleFilterCriteriaChanged));

            _listFilterCriteriaBuilderManagerPresenter = new FilterCriteriaBuilderManagerPresenter("ApplicablePromoList");

            // Must run before List is read, because it loads listConfig and the line benefits that
            // the other members rely on.
            BindToDomainModels();

            // Each modal region is registered only when no region of that name exists yet;
            // otherwise the matching form field stays null and the existing region is used.
            if (!RegionManager.Instance.ContainsRegion("PromApplicableItemListView"))
            {
                itemListView = new Form();
                itemListView.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("PromApplicableItemListView", itemListView);
                RegionManager.Instance.GetRegion("PromApplicableItemListView").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
            if (!RegionManager.Instance.ContainsRegion("ItemPromotionsListView"))
            {
                itemPromotionsListView = new Form();
                itemPromotionsListView.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("ItemPromotionsListView", itemPromotionsListView );
                RegionManager.Instance.GetRegion("ItemPromotionsListView").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
        }

        #region Dispose Code
        /// <summary>
        /// Override allowing Presenter to execute custom code when Dispose is called
        /// </summary>
        protected override void OnDispose()
        {
            // The filter builder control that NewFilterCriteria placed in a panel is disposed
            // before its presenter.
            _listFilterCriteriaBuilderManagerPresenter.UI.Dispose();
            _listFilterCriteriaBuilderManagerPresenter.Dispose();
            // A new delegate for the same instance and method compares equal to the one added in
            // the constructor, so this removes that handler.
            _promoListBindingSource.CurrentChanged -= new EventHandler(_promotionListBindingSource_CurrentChanged);
            _promoListBindingSource = null;
            ApplicationEventBroker.Instance.UnregisterSubscriber("FilterCriteriaChanged", new EventHandler<EventBroker.GlobalEventArgs>(HandleFilterCriteriaChanged));
            RegionManager.Instance.UnregisterRegion("PromApplicableItemListView");
            RegionManager.Instance.UnregisterRegion("ItemPromotionsListView");

            // Disposes and clears the promotion model, after which List, Refresh and the filter
            // handler have no model to query.
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion
        #region Interface



        public string PromoDescription
        {
            get { return _promoDescription; }
            private set
            {
                _promoDescription = value;
                OnPropertyChanged("PromoDescription");
            }
        }

        /// <summary>
        /// Retrieves the configured list of applicable promotions
        /// </summary>
        public BindingSource List
        {
            get
            {
                // The data set stays null until the first read or the first matching filter
                // change; only a load made here raises DataBindingChanged.
                if (_promoList == null)
                {
                    PrepareList(listConfig.Criteria);

                    //trigger binding
                    base.OnDataBindingChanged();
                }

                return _promoListBindingSource;
            }
        }

        public string SelectedPromoApplicableId
        {
            get { return _selectedPromoApplicableId; }
            private set
            {
                _selectedPromoApplicableId = value;
                OnPropertyChanged("SelectedPromoApplicableId");
            }
        }

        public string SelectedPromoMasterId
        {
            get { return _selectedPromoMasterId; }
            private set
            {
                _selectedPromoMasterId = value;
                OnPropertyChanged("SelectedPromoMasterId");
            }
        }

        public string SelectedAssortmentId
        {
            get { return _selectedAssortmentId; }
            private set
            {
                _selectedAssortmentId = value;
                OnPropertyChanged("SelectedAssortmentId");
            }
        }

        // Functions

        public void Edit()
        {
            // An empty id means no promotion is selected, so nothing opens.
            if (String.IsNullOrEmpty(_selectedPromoApplicableId))
                return;


            ParameterOverride pApplicableId = new ParameterOverride("promoApplicableId", this.SelectedPromoApplicableId);


            ViewPart view = (ViewPart)Unity.Instance.Resolve<IXLEDEX.Promotion.UI.AssortmentsViewUI>(pApplicableId);
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).AddView(view, "AssortmentView");
            RegionManager.Instance.GetRegion(SystemRegions.RootUIWindow).ShowView("AssortmentView");

        }

        public void ViewPromoApplicableItems()
        {
            if (String.IsNullOrEmpty(_selectedPromoApplicableId))
                return;
            // Unity applies a parameter override by name during the whole resolve, so the id
            // reaches the promoApplicableId parameter of PromoApplicableItemsListViewPresentation,
            // which PromoApplicableItemListViewUI takes as its model.
            ParameterOverride pApplicableId = new ParameterOverride("promoApplicableId", this.SelectedPromoApplicableId);

            // While the items view is already in the modal region, a repeated call does nothing
            // rather than adding a second copy.
            if (!RegionManager.Instance.GetRegion("PromApplicableItemListView").ContainsView("PromoApplicableItemListView"))
            {

                ViewPart promoApplicableItemListViewUI = (ViewPart)Unity.Instance.Resolve<IXLEDEX.Promotion.UI.PromoApplicableItemListViewUI>(pApplicableId);
                RegionManager.Instance.GetRegion("PromApplicableItemListView").AddView(promoApplicableItemListViewUI, "PromoApplicableItemListView");

                RegionManager.Instance.GetRegion("PromApplicableItemListView").ShowView("PromoApplicableItemListView");

            }
        }

        public void ViewItemPromotions()
        {


            // Needs no selected promotion and uses the same modal region as
            // ViewPromoApplicableItems, under its own view name.
            if (!RegionManager.Instance.GetRegion("PromApplicableItemListView").ContainsView("ItemPromotionsListView"))
            {
                ViewPart itemPromotionsListViewUI = (ViewPart)Unity.Instance.Resolve<IXLEDEX.Promotion.UI.ItemPromotionsViewUI>();
                RegionManager.Instance.GetRegion("PromApplicableItemListView").AddView(itemPromotionsListViewUI, "ItemPromotionsListView");
                RegionManager.Instance.GetRegion("PromApplicableItemListView").ShowView("ItemPromotionsListView");
            }
        }

        public void Refresh()
        {
            // Clearing and merging refills the loaded data set in place, so the grid stays bound;
            // rows come back under the last criteria PrepareList used, and new columns are
            // ignored. The list must have been loaded through List first.
            this._promoList.Clear();
            _promoList.Merge(_promotionModel.GetList(listConfig.Columns, _currentCriteria, listConfig.SortOrder), false, MissingSchemaAction.Ignore);
        }

        public void NewFilterCriteria(Panel panel)
        {
            // The builder's control is docked into the caller's panel; criteria changes are
            // applied by HandleFilterCriteriaChanged when the broker event carries this list's
            // code.
            _listFilterCriteriaBuilderManagerPresenter.Load();
            _listFilterCriteriaBuilderManagerPresenter.UI.Dock = DockStyle.Left;
            panel.Controls.Add(_listFilterCriteriaBuilderManagerPresenter.UI);
        }
        #endregion
        #region PersistentTransactionModel Glue Code

        protected override void BindToDomainModels()
        {
            if (_promotionModel == null)
                return;

            this.linebenefits = new DataSet();

            // Line benefits for all promotions are fetched once here and filtered in memory on
            // each row change, so benefits changed later show only in a new instance.
            this.linebenefits = this._promotionModel.GetAllPromoLineBenefits();

            // The configuration supplies the columns, default criteria, sort order and per-column
            // display settings used by PrepareList and Refresh.
            listConfig = BusinessListConfigReader.GetListConfiguration("ApplicablePromoList");
        }

        protected override void UnbindFromDomainModels()
        {
            if (_promotionModel == null)
                return;

            _promotionModel.Dispose();
            _promotionModel = null;
        }
        #endregion

        #region Event 

        private void _promotionListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            string promoDescription = string.Empty;

            // With no current row, for example in an empty list, the previous selection and
            // description stay as they were.
            if (_promoListBindingSource.Current == null)
                return;
            
            DataRow drPromo = ((DataRowView)_promoListBindingSource.Current).Row;

            SelectedPromoApplicableId = DBValueToCLRConverter.ToString(drPromo["PromoApplicableId"],"");
            SelectedPromoMasterId = DBValueToCLRConverter.ToString(drPromo["PromoMasterId"],"");

            DataRow [] drFind;

            // Select filters the in-memory first table of line benefits by the selected master id,
            // compared as a quoted string.
            drFind = this.linebenefits.Tables[0].Select("PromoMasterId = '" + this.SelectedPromoMasterId + "'");
            
            // With no benefits the description is reset to empty, so the previous promotion's text
            // is not left showing.
            if(drFind.Length == 0)
            {
                PromoDescription = promoDescription;
                return;
            }


            foreach (DataRow dr in drFind)
            {
                // Each line is the sequence number, a dot and the benefit text. Rows Seq 1 "Buy 2"
                // and Seq 2 "Get 1 free" give "1.Buy 2" and "2.Get 1 free" on separate lines, in
                // the order Select returns them; a missing Seq shows as 0.
                promoDescription += DBValueToCLRConverter.ToInt(dr["Seq"], 0) + "." + DBValueToCLRConverter.ToString(dr["Linebenefit"], "") + Environment.NewLine;
            }

            // Assigning once after the loop raises a single change notification for the finished
            // text.
            PromoDescription = promoDescription;
        }
        #endregion

        private void PrepareList(FilterCriteria criteria)
        {
            // A null criteria falls back to the configured default; either way the criteria used
            // is kept in _currentCriteria for Refresh.
            if (criteria == null)
            {
                criteria = listConfig.Criteria;
                _promoList = _promotionModel.GetList(listConfig.Columns, listConfig.Criteria, listConfig.SortOrder);
            }
            else _promoList = _promotionModel.GetList(listConfig.Columns, criteria, listConfig.SortOrder);
            _currentCriteria = criteria;

            // Captions, formats, checkbox display and widths are attached before the table becomes
            // the data source, so the grid sees them when it binds.
            foreach (DataColumn dc in _promoList.Tables[0].Columns)
            {
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Caption, listConfig.GetCaption(dc.ColumnName));
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.Format, listConfig.GetFormat(dc.ColumnName));
                if (listConfig.IsCheckboxFormat(dc.ColumnName))
                    Utilities.AddColumnProperty(dc, ExtendedColumnProperties.ForceBoolean, true);
                Utilities.AddColumnProperty(dc, ExtendedColumnProperties.WidthInPercentage, listConfig.GetWidth(dc.ColumnName));
            }
            Utilities.AddTableProperty(_promoList.Tables[0], ExtendedTableProperties.FilterStyle, 'D');
            Utilities.AddTableProperty(_promoList.Tables[0], ExtendedTableProperties.ReadOnly, true);

            // Each call replaces the data set and rebinds, unlike Refresh, which refills the
            // existing one.
            _promoListBindingSource.DataSource = _promoList.Tables[0];
        }
        #region Application eventhandling
        private void HandleFilterCriteriaChanged(object sender, EventBroker.GlobalEventArgs e)
        {
            ListFilterInfo listFilterInfo = (ListFilterInfo)e.EventData;

            // The broker delivers filter changes for every list, so only those tagged with this
            // list's short code are applied.
            if (listFilterInfo.ListShortCode == "ApplicablePromoList")
            {
                PrepareList(new FilterCriteria(listFilterInfo.FilterCriteria));
                // The reloaded table's row count is written back into the event data, where the
                // code that raised the event can read it.
                listFilterInfo.RecordCount = _promoList.Tables[0].Rows.Count;
            }
        }
        #endregion
    }
}
