/*
 * Loads the items of one applicable promotion from the promotion model once, during construction.
 * It labels their columns and exposes the read-only table through ItemList for the item list view.
 */
using System;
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
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.Promotion;
using NPOS.Types.Promotion.Assortments;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Promotion.UI.Presentation
{
	public class PromoApplicableItemsListViewPresentation : PresentationModelBase
    {
		private IPromotion _promotionModel;
		private string _promoApplicableId;

		private BindingSource _itemListBindingSource;
		
		public PromoApplicableItemsListViewPresentation(IPromotion promotionModel,string promoApplicableId ) : base()
        {
			_promotionModel = promotionModel;
			_promoApplicableId = promoApplicableId;
			base.DisplayName = "Promoted Items";
			
			_itemListBindingSource = new BindingSource();

			// Loading here means ItemList already holds the data when the view is built around
			// this model.
			BindToDomainModels();
		}
		
		#region Dispose Code
		/// <summary>
		/// Override allowing Presenter to execute custom code when Dispose is called
		/// </summary>
		protected override void OnDispose()
		{
		
			
			_itemListBindingSource = null;

			UnbindFromDomainModels();
			base.OnDispose ();
		}

		#endregion
		#region Interface

		// Properties

		public BindingSource ItemList 
		{
			get { return _itemListBindingSource; }

		}
		
		#endregion
		#region PersistentTransactionModel Glue Code
		
		protected override void BindToDomainModels()
		{
			if (_promotionModel == null)
				return;

			AssortedItemListDataTable dtbAssortments = new AssortedItemListDataTable();
			
			// This replaces the binding source made in the constructor, so ItemList returns the
			// one that receives the table.
			_itemListBindingSource = new BindingSource();

			dtbAssortments = this._promotionModel.GetPromoItems(this._promoApplicableId);

			// With no table the source stays empty and DataBindingChanged is not raised.
			if(dtbAssortments == null)
				return;


			_itemListBindingSource.DataSource = dtbAssortments;
			// The captions replace the raw column names in the grid header; only the columns
			// listed here get one.
			Utilities.AddColumnProperty(dtbAssortments.ItemIdColumn, ExtendedColumnProperties.Caption, "Item Id");			
			Utilities.AddColumnProperty(dtbAssortments.ItemNameColumn, ExtendedColumnProperties.Caption, "Item name");
			Utilities.AddColumnProperty(dtbAssortments.ShortNameColumn, ExtendedColumnProperties.Caption, "Short name");
			Utilities.AddColumnProperty(dtbAssortments.UOMColumn, ExtendedColumnProperties.Caption, "UOM");
			Utilities.AddColumnProperty(dtbAssortments.SaleFactorColumn, ExtendedColumnProperties.Caption, "Sale Factor");
			Utilities.AddColumnProperty(dtbAssortments.VatDescColumn, ExtendedColumnProperties.Caption, "Vat Desc.");
			Utilities.AddColumnProperty(dtbAssortments.GeneratedColumn, ExtendedColumnProperties.Caption, "Created on");
			Utilities.AddColumnProperty(dtbAssortments.GeneratedColumn, ExtendedColumnProperties.Format, AppContext.ShortDateFormat);


			Utilities.AddTableProperty(dtbAssortments, ExtendedTableProperties.ReadOnly, true);
			
			// Raised only after the table is bound, captioned and marked read-only, so listeners
			// see the finished table.
			base.OnDataBindingChanged();
		}
		
		protected override void UnbindFromDomainModels()
		{
			if (_promotionModel == null)
				return;

		}
		
		#endregion

	}
}
