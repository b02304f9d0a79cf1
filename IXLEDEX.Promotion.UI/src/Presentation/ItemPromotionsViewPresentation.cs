/*
 * Presentation model that lists the promotions applying to one item and shows the line benefits of
 * the promotion in the current row. Binding loads all line benefits once, loads an initial
 * promotion list with a null barcode, and sets captions and read-only on the model's
 * ItemPromotions table. ViewItemPromotions reloads the list for a barcode. Each change of the
 * current row rebuilds PromoDescription by filtering the cached benefits. LookupItem only sets
 * Barcode and ItemName; the list reloads only through ViewItemPromotions.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.Promotion;

namespace IXLEDEX.Promotion.UI.Presentation
{
    public class ItemPromotionsViewPresentation : PresentationModelBase
    {
		private IPromotion _promotionModel;		
		/// <summary>
		/// The constructor creates one instance, then BindToDomainModels replaces it. Only the
		/// replacement has the CurrentChanged handler, which OnDispose detaches.
		/// </summary>
		private BindingSource _promoListBindingSource;
		private string _barcode;
		private string _itemName;
		private string _promoDescription;
		/// <summary>
		/// Cached once at binding. Descriptions are filtered from its first table in memory, not
		/// fetched per row.
		/// </summary>
		private DataSet _lineBenefits;

		public ItemPromotionsViewPresentation(IPromotion promotionModel) : base()
        {
			_promotionModel = promotionModel;
			base.DisplayName = "Item Promotions";
			_promoListBindingSource = new BindingSource();
			BindToDomainModels();
		}
		
		#region Dispose Code
		/// <summary>
		/// Override allowing Presenter to execute custom code when Dispose is called
		/// </summary>
		protected override void OnDispose()
		{
			// The handler is detached before the reference is dropped, so no further row changes
			// reach this instance.
			_promoListBindingSource.CurrentChanged -= new EventHandler(_promoListBindingSource_CurrentChanged);
			_promoListBindingSource = null;
			UnbindFromDomainModels();
			base.OnDispose ();
		}

		#endregion
		#region Interface

		// Properties

		public BindingSource PromoList
		{
			get { return _promoListBindingSource; }
		}

		public string Barcode
		{
			get { return _barcode; }
			set {


				// Leading zeros are dropped: "000123" becomes "123", and "000" becomes "".
				_barcode = value.TrimStart('0');
				OnPropertyChanged("Barcode");
			}
		}	

		public string ItemName
		{
			get { return _itemName; }
			set {
				_itemName = value;
				OnPropertyChanged("ItemName");
			}
		}

		public string PromoDescription
		{
			get { return _promoDescription; }
            set
            {
                _promoDescription = value;
                OnPropertyChanged("PromoDescription");
            }
		}

		// Functions

		public void ViewItemPromotions(string barcode)
		{
			string itemName = String.Empty;
            // Set first so that the promotion query uses the zero-trimmed barcode.
            Barcode = barcode;

			// The result is cast to DataTable, so GetItemPromotions must return a table here.
			_promoListBindingSource.DataSource = _promotionModel.GetItemPromotions(Barcode,null, out itemName);
			// With no rows, Current is null and the handler returns early, so the old description
			// must be cleared here.
			if (((DataTable)_promoListBindingSource.DataSource).Rows.Count == 0)
					PromoDescription = string.Empty;

			ItemName = itemName;
			// Assigns the raw barcode again, which re-trims it and raises Barcode's change
			// notification once more.
			Barcode = barcode;



			base.OnDataBindingChanged();
		}

		public void LookupItem()
		{
			LookupManager lookupManager = new LookupManager();
			string barcode = string.Empty; ;

			lookupManager.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.SingleSelection);
			DataRow [] selection = lookupManager.GetSelection();

			if (selection.Length == 0)
				return;

			if (lookupManager.GetSelection().Length == 0)
				return;

			// A DBNull barcode or name becomes "".
			barcode = DBValueToCLRConverter.ToString(selection[0]["Barcode"],"");

			Barcode = barcode;
			ItemName = DBValueToCLRConverter.ToString(selection[0]["ItemName"], "");
		}

		public bool PromoListEditingAllowed
		{
			// The promotion list is always read-only.
			get { return (false); }
			
		}
		
		#endregion
		#region PersistentTransactionModel Glue Code
		
		protected override void BindToDomainModels()
		{
			string itemName = string.Empty;			

			if (_promotionModel == null)
				return;

			this._lineBenefits = new DataSet();
			// Holds every promotion's line benefits for the handler's in-memory Select.
			this._lineBenefits = _promotionModel.GetAllPromoLineBenefits();

			_promoListBindingSource = new BindingSource();
			_promoListBindingSource.CurrentChanged += new EventHandler(_promoListBindingSource_CurrentChanged);
			// The initial list uses a null barcode. The item name it returns is not used.
			_promoListBindingSource.DataSource = _promotionModel.GetItemPromotions(null, null, out itemName);

			// column properties
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.PromoTypeDisplayColumn, ExtendedColumnProperties.Caption, "Promo type");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.StatusDisplayColumn, ExtendedColumnProperties.Caption, "Status");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.PromoBasisColumn, ExtendedColumnProperties.Caption, "Promo basis");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.ActionTypeColumn, ExtendedColumnProperties.Caption, "Action type");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.BuyAssortmentNameColumn, ExtendedColumnProperties.Caption, "Buy assortment name");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.StartDateColumn, ExtendedColumnProperties.Caption, "Start date");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.EndDateColumn, ExtendedColumnProperties.Caption, "End date");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.StartTimeColumn, ExtendedColumnProperties.Caption, "Start time");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.EndTimeColumn, ExtendedColumnProperties.Caption, "End time");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.PromoNameColumn, ExtendedColumnProperties.Caption, "Promo name");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.PromoNoColumn, ExtendedColumnProperties.Caption, "Promo no.");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.LastModifiedOnColumn, ExtendedColumnProperties.Caption, "Last modified on");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.PromoMasterIdColumn, ExtendedColumnProperties.Caption, "Promo master id");
			Utilities.AddColumnProperty(_promotionModel.ItemPromotions.PromoApplicableIdColumn, ExtendedColumnProperties.Caption, "Promo applicable id");
			

			// table properties
			Utilities.AddTableProperty(_promotionModel.ItemPromotions, ExtendedTableProperties.ReadOnly, true);
			base.OnDataBindingChanged();
		}
		
		/// <summary>
		/// Only checks for null. Unlike the assortments presentation, it does not dispose the
		/// model.
		/// </summary>
		protected override void UnbindFromDomainModels()
		{
			if (_promotionModel == null)
				return;
		}

		#endregion

		#region Event 

		/// <summary>
		/// Joins matching benefit rows as "Seq.Linebenefit" lines. For example, rows (1, "Buy 2")
		/// and (2, "Get 1") give "1.Buy 2", a newline, "2.Get 1" and a trailing newline, in the
		/// order Select returns them.
		/// </summary>
		private void _promoListBindingSource_CurrentChanged(object sender, EventArgs e)
		{
			string promoDescription = string.Empty;
			

			// Current is null when the list is empty.
			if (_promoListBindingSource.Current == null)
				return;


			DataRow drPromoItems = ((DataRowView)_promoListBindingSource.Current).Row;


			DataRow [] drFind;

			// The PromoMasterId is placed in quotes inside the filter expression. A DBNull id
			// becomes "".
			drFind = _lineBenefits.Tables[0].Select("PromoMasterId = '" + DBValueToCLRConverter.ToString(drPromoItems["PromoMasterId"], "") + "'");
			
			// With no matching benefits, the description becomes an empty string.
			if(drFind.Length == 0)
            {
				PromoDescription = promoDescription;
				return;
			}


			foreach (DataRow dr in drFind)
            {
				promoDescription += DBValueToCLRConverter.ToInt(dr["Seq"], 0) + "." + DBValueToCLRConverter.ToString(dr["Linebenefit"],"") + Environment.NewLine;
            }

			PromoDescription = promoDescription;
		}

		#endregion
    }
}
