/*
 * Presentation model for one promotion's included and excluded assortment grids. Construction
 * loads both tables, binds them to two binding sources, registers the promotion model in the Unity
 * container, and sets up a shared modal "ItemListView" region backed by a new centered form if
 * none exists yet. LookupAssortments finds the promotion's PromoMasterId, lets the user pick one
 * assortment, and refills the matching table while remembering the chosen id and name. ViewItems
 * then resolves an ItemListViewUI for that id and shows it in the region. Disposal removes that
 * view, unregisters the region and disposes the model.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.Promotion;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Promotion.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Promotion.UI.Presentation
{
	public class AssortmentsViewPresentation : PresentationModelBase
    {

		/// <summary>
		/// Disposed and set to null by UnbindFromDomainModels, after which BindToDomainModels does
		/// nothing.
		/// </summary>
		private IPromotion _promotionModel;

		private string _promoApplicableId;
		private BindingSource _assortmentsIncludedBindingSource;
		private BindingSource _assortmentsExcludedBindingSource;
		/// <summary>
		/// Assigned only when this instance creates the region; afterwards it is reached only
		/// through the region.
		/// </summary>
		private Form itemListView;

		/// <summary>
		/// Both ids start as empty strings, but the two names stay null until a lookup sets them.
		/// </summary>
		private string _selectedIncludeAssortmentId;
		private string _selectedExcludeAssortmentId;
		private string _selectedIncludeAssmtName;
		private string _selectedExcludeAssmtName;
		
		/// <summary>
		/// Filled by BindToDomainModels and later cleared and merged in place by LookupAssortments,
		/// so the binding sources keep pointing at the same table objects.
		/// </summary>
		private DataTable _dtbIncludeAssortments;
		private DataTable _dtbExcludeAssortments;

		public AssortmentsViewPresentation(IPromotion promotionModel, string promoApplicableId ) : base()
		{
		
			_promotionModel = promotionModel;
			_promoApplicableId = promoApplicableId;
			_assortmentsIncludedBindingSource = new BindingSource();
			_assortmentsExcludedBindingSource = new BindingSource();
			_selectedIncludeAssortmentId = "";
			_selectedExcludeAssortmentId = "";

			base.DisplayName = "Assortments";
			
			// Must run after the binding sources are created, because it assigns their DataSource.
			BindToDomainModels();

            // RegionManager.Instance is shared, so the region is registered only once, with a
            // modal-window behavior.
            if (!RegionManager.Instance.ContainsRegion("ItemListView"))
            {
                itemListView = new Form();
                itemListView.StartPosition = FormStartPosition.CenterScreen;
                RegionManager.Instance.RegisterRegion("ItemListView", itemListView);
                RegionManager.Instance.GetRegion("ItemListView").AddBehavior(RegionBehaviorFactory.CreateWindowModalBehavior(true));
            }
		}
		
		#region Dispose Code
		/// <summary>
		/// Override allowing Presenter to execute custom code when Dispose is called
		/// </summary>
		protected override void OnDispose()
		{

            _assortmentsIncludedBindingSource = null;
            _assortmentsExcludedBindingSource = null;
            // Disposes the promotion model, so nothing may use it after this point.
            UnbindFromDomainModels();

            // The view is removed before the region is unregistered. The region is unregistered
            // whether or not this instance created it.
            if (RegionManager.Instance.GetRegion("ItemListView").ContainsView("AssortedItemListView"))
                RegionManager.Instance.GetRegion("ItemListView").RemoveView("AssortedItemListView");

            RegionManager.Instance.UnregisterRegion("ItemListView");

			base.OnDispose ();
		}

		#endregion
		#region Interface

		// Properties

		public BindingSource AssortmentIncludedList 
		{
			get { return _assortmentsIncludedBindingSource; }
			set
			{
				// Only the DataSource of the existing binding source is replaced, so the getter
				// keeps returning the same object.
				_assortmentsIncludedBindingSource.DataSource = value;
				OnPropertyChanged("AssortmentIncludedList");
			}
		}

		public BindingSource AssortmentExcludedList
		{
			get { return _assortmentsExcludedBindingSource; }
			set
			{
				_assortmentsExcludedBindingSource.DataSource = value;
				OnPropertyChanged("AssortmentExcludedList");
			}
		}

		public String SelectedIncludeAssortment
		{
			get { return _selectedIncludeAssmtName; }
		}

		public string SelectedExcludeAssortment
		{
			get { return _selectedExcludeAssmtName; }
		}
		
		// Functions
		
		public void Get()
		{
		
		}

		/// <summary>
		/// assortmentType is compared with "Include" and "Exclude". Any other value skips the
		/// empty-table guard and passes the exclude id.
		/// </summary>
		public void ViewItems(string assortmentType)
		{
			if((assortmentType == "Include" && _dtbIncludeAssortments.Rows.Count == 0 )|| (assortmentType == "Exclude" && _dtbExcludeAssortments.Rows.Count == 0))
				return;
            

			// ParameterOverride matches by constructor parameter name, so "typeOfAssortment" and
			// "assortmentId" must match ItemListViewUI's constructor.
			ParameterOverride pAssortmentType = new ParameterOverride("typeOfAssortment", assortmentType);
			ParameterOverride pAssortmentId = new ParameterOverride("assortmentId", assortmentType == "Include" ? this._selectedIncludeAssortmentId:this._selectedExcludeAssortmentId);

			// If the view is already in the region, the call shows nothing new.
			if (!RegionManager.Instance.GetRegion("ItemListView").ContainsView("AssortedItemListView"))
			{
				ViewPart assortedItemListViewUI = (ViewPart)Unity.Instance.Resolve<ItemListViewUI>(pAssortmentType,pAssortmentId);
				RegionManager.Instance.GetRegion("ItemListView").AddView(assortedItemListViewUI, "AssortedItemListView");
				RegionManager.Instance.GetRegion("ItemListView").ShowView("AssortedItemListView");
			}

		}

		public void LookupAssortments(bool includeAssortments)
		{
			LookupManager lookupManager = new LookupManager();

			// Only the first row of the first returned table is read. With no rows, no lookup is
			// shown.
			DataSet result = this._promotionModel.GetPromotion(this._promoApplicableId);

			if (result.Tables[0].Rows.Count == 0)
				return;

			string promoMasterId = DBValueToCLRConverter.ToString(result.Tables[0].Rows[0]["PromoMasterId"], "");

			AssortmentLookupReader assortmentReader = new AssortmentLookupReader(promoMasterId);

			lookupManager.Show(assortmentReader, LookupSelectionModes.SingleSelection);

			// Cancelling or picking nothing leaves both tables and the selected ids unchanged.
			if (lookupManager.GetSelection().Length == 0)
				return;

			DataRow selectedRow = lookupManager.GetSelection()[0];


			string assortmentId = DBValueToCLRConverter.ToString(selectedRow["AssortmentId"], "");
			string assortmentName = DBValueToCLRConverter.ToString(selectedRow["AssortmentName"], "");

			// Clearing before Merge makes the table hold only the chosen assortment's rows rather
			// than adding to earlier ones.
			if (includeAssortments)
				_dtbIncludeAssortments.Clear();
			else
				_dtbExcludeAssortments.Clear();
			
			if(includeAssortments)
			{
				_selectedIncludeAssortmentId = assortmentId;
				_selectedIncludeAssmtName = assortmentName;
				_dtbIncludeAssortments.Merge(this._promotionModel.GetIncludeAssortments(assortmentId).Tables[0]);

				this.AssortmentIncludedList.DataSource = _dtbIncludeAssortments;

				// Column properties are re-applied because Merge can bring columns in from the
				// fetched table.
				PrepareList(_dtbIncludeAssortments,true);

				// Tells bound controls that the displayed assortment name changed.
				OnPropertyChanged("SelectedIncludeAssortment");
			}
			else
			{
				_selectedExcludeAssortmentId = assortmentId;
				_selectedExcludeAssmtName = assortmentName;
				_dtbExcludeAssortments.Merge(this._promotionModel.GetExcludeAssortments(assortmentId).Tables[0]);
				this.AssortmentExcludedList.DataSource = _dtbExcludeAssortments;
				PrepareList(_dtbExcludeAssortments,false);

				OnPropertyChanged("SelectedExcludeAssortment");
			}
		}

		public bool AssortmentListEditingAllowed
		{
			// The grid is always read-only.
			get { return (false); }
			
		}
		
		#endregion
		#region PersistentTransactionModel Glue Code
		
		/// <summary>
		/// Does nothing when the constructor received a null model, leaving both tables unset.
		/// </summary>
		protected override void BindToDomainModels()
		{
			if (_promotionModel == null)
				return;

			// The initial tables come from the model with an empty id. LookupAssortments later
			// refills these same objects.
			_dtbIncludeAssortments = _promotionModel.GetIncludeAssortments("").Tables[0];
			_dtbExcludeAssortments = _promotionModel.GetExcludeAssortments("").Tables[0];


			_assortmentsIncludedBindingSource.DataSource = _dtbIncludeAssortments;

			_assortmentsExcludedBindingSource.DataSource = _dtbExcludeAssortments;

			PrepareList(_dtbIncludeAssortments,true);
			PrepareList(_dtbExcludeAssortments, false);

			// Registered under a name with ExternallyControlledLifetimeManager, so the container
			// does not dispose the model. UnbindFromDomainModels does that.
			Unity.Instance.RegisterInstance<IPromotion>("CurrentPromotionModelInstance", _promotionModel,new ExternallyControlledLifetimeManager());


		}
		
		protected override void UnbindFromDomainModels()
		{
			if (_promotionModel == null)
				return;
			_promotionModel.Dispose();
			_promotionModel = null;
		}
	
		#endregion


		/// <summary>
		/// Expects AssortmentId, PriceRangeBasis, PriceRangeBasisDisplay, item, price-range and
		/// creation-date columns, plus Qty for include tables. It hides the id, basis and Qty
		/// columns, sets captions, and formats both creation dates with the application's short
		/// date format.
		/// </summary>
		public void PrepareList(DataTable dtbAssortments,bool includeAssortments)
		{
			
			Utilities.AddColumnProperty(dtbAssortments.Columns["AssortmentId"], ExtendedColumnProperties.Visible, false);

			if (includeAssortments)
				Utilities.AddColumnProperty(dtbAssortments.Columns["Qty"], ExtendedColumnProperties.Visible,false);
		
			Utilities.AddColumnProperty(dtbAssortments.Columns["PriceRangeBasis"], ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(dtbAssortments.Columns["PriceRangeBasisDisplay"], ExtendedColumnProperties.Caption, "Price range basis");

			Utilities.AddColumnProperty(dtbAssortments.Columns["ItemId"], ExtendedColumnProperties.Caption, "Item Id");
			Utilities.AddColumnProperty(dtbAssortments.Columns["ItemName"], ExtendedColumnProperties.Caption, "Item name");
			Utilities.AddColumnProperty(dtbAssortments.Columns["PriceRangeFrom"], ExtendedColumnProperties.Caption, "Price range from");
			Utilities.AddColumnProperty(dtbAssortments.Columns["PriceRangeTo"], ExtendedColumnProperties.Caption, "Price range to");
			Utilities.AddColumnProperty(dtbAssortments.Columns["CreationDateFrom"], ExtendedColumnProperties.Caption, "Creation date from");
			Utilities.AddColumnProperty(dtbAssortments.Columns["CreationDateTo"], ExtendedColumnProperties.Caption, "Creation date to");			
			Utilities.AddColumnProperty(dtbAssortments.Columns["CreationDateFrom"], ExtendedColumnProperties.Format, AppContext.ShortDateFormat);
			Utilities.AddColumnProperty(dtbAssortments.Columns["CreationDateTo"], ExtendedColumnProperties.Format, AppContext.ShortDateFormat);
			
		}
    }
}
