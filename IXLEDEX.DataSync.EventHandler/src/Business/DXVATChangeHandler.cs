/*
 * Applies a VAT change event. Stored VATs and other taxes not listed in the event are marked
 * extinct, listed ones are upserted after their range rows are cleared, and the event's range rows
 * are inserted last. Range inserts follow the upserts because the upsert loops delete the ranges
 * of every tax they touch. VAT extinction is skipped entirely when the event has no VAT rows.
 * Other-tax extinction only considers stored taxes returned by GetRegionwiseOtherTax for the tax
 * group of the first OtherTax row.
 */
using System;
using System.Linq;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
	public class DXVATChangeHandler : DXEventHandlerBase
	{
		
        
		/// <summary>
		/// Resolved once from the Unity container in the constructor and shared by every method of
		/// the handler.
		/// </summary>
		IDataSyncEventHandlerDataAccess _DAL;

		public DXVATChangeHandler()
			: base()
		{
			 _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
		}

		protected override void HandleEvent(IDataExchangeEvent dxEvent)
		{
			try
			{
				Logger.IndentLevel += 1;

				DataSet dsEventData = dxEvent.Data;
			
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Updating Extinct status for VAT. Records = {0}..."
			, dsEventData.Tables["VAT"].Rows.Count), true);

				// Any ID present in the event always finds a match in the filter, so only stored
				// VATs absent from the event are marked extinct.
				ExtinctVAT(dsEventData.Tables["VAT"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Updating VAT. Records = {0}..."
			, dsEventData.Tables["VAT"].Rows.Count), true);
				
				UpdateVAT(dsEventData.Tables["VAT"]);
				

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Deleting and inserting VAT Range. Records = {0}..."
			, dsEventData.Tables["VATRANGE"].Rows.Count), true);

				// Runs after UpdateVAT, whose per-VAT range delete would otherwise remove these
				// new rows.
				InsertVATRange(dsEventData.Tables["VATRANGE"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Updating Extinct status for Other tax. Records = {0}..."
			, dsEventData.Tables["OtherTax"].Rows.Count), true);

				// Only stored taxes in the first row's tax group are compared, so taxes in other
				// groups keep their status.
				ExtinctOtherTax(dsEventData.Tables["OtherTax"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Updating Other Tax. Records = {0}..."
			, dsEventData.Tables["OtherTax"].Rows.Count), true);

				UpdateOtherTax(dsEventData.Tables["OtherTax"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Updating Other Tax Range. Records = {0}..."
			, dsEventData.Tables["OtherTaxRange"].Rows.Count), true);

				// Runs after UpdateOtherTax, whose per-tax range delete would otherwise remove
				// these new rows.
				InsertOtherTaxRange(dsEventData.Tables["OtherTaxRange"]);
			}
			finally
			{
				Logger.IndentLevel -= 1;
			}
		}

		/// <summary>
		/// lastModified is fixed once per call at AppContext.CurrentDate. The same date is passed
		/// as the second argument of each effective date conversion.
		/// </summary>
		private void  UpdateVAT(DataTable vat)
		{
			string vatid=string.Empty;
			string vatcode=string.Empty;
			string name=string.Empty;
			string description=string.Empty;
			DateTime currentDate = VeldeBex.AppContext.CurrentDate;
			DateTime effectivedate;
			decimal rate=0;
            int isExtinct = 0;
			int? rangeAppl=null;
			string basis=null;
			DateTime lastModified=currentDate;

			foreach(DataRow row in vat.Rows)
			{
				vatid=DBValueToCLRConverter.ToString(row["VATID"]);
				vatcode=DBValueToCLRConverter.ToString(row["VATCODE"]);
				name=DBValueToCLRConverter.ToString(row["NAME"]);
				description=DBValueToCLRConverter.ToString(row["Description"]);
				effectivedate = DBValueToCLRConverter.ToDateTime(row["EffectiveDate"], currentDate);
				rate=DBValueToCLRConverter.ToDecimal(row["Rate"]);
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);
				rangeAppl=DBValueToCLRConverter.ToNullableInt(row["RangeAppl"]);
				basis=DBValueToCLRConverter.ToString(row["Basis"]);

				// The delete comes before the upsert, and InsertVATRange, called later, refills
				// the ranges from the event.
				_DAL.DeleteVATRange(vatid); 
				_DAL.UpsertVAT(vatid,vatcode,name,description,effectivedate,rate,rangeAppl,basis,isExtinct,lastModified);
 			}
		}

		private void ExtinctVAT(DataTable VATEventData)
		{
			// An event without VAT rows returns before the stored list is read, so every stored
			// VAT keeps its current status.
			if(VATEventData.Rows.Count==0) return;

			DataSet ds=_DAL.GetVAT();
			
			DateTime effectiveDate = VeldeBex.AppContext.CurrentDate;

			foreach(DataRow row in ds.Tables[0].Rows)
			{
				string vatid=DBValueToCLRConverter.ToString(row["VATId"]);
				if(VATEventData.Select("VATId ='" + (vatid ?? string.Empty).Replace("'", "''") + "'").Length==0)
				{
					_DAL.ExtictVAT(vatid, 1, effectiveDate); 
				}
			}
		}

		/// <summary>
		/// Reads only the TaxGroupId of the first OtherTax row and fetches the stored taxes for
		/// that group. With no rows, groupid stays empty and is passed as it is. Every tax that
		/// call returns is then marked extinct, because the filter matches nothing.
		/// </summary>
		private void ExtinctOtherTax(DataTable VATEventData)
		{
			string groupid = string.Empty;
			if (VATEventData.Rows.Count > 0)
				groupid=DBValueToCLRConverter.ToString(VATEventData.Rows[0]["TaxGroupId"]);
			
			DataSet ds=_DAL.GetRegionwiseOtherTax(groupid);

			DateTime effectiveDate = VeldeBex.AppContext.CurrentDate;

			foreach(DataRow row in ds.Tables[0].Rows)
			{
				string taxid=DBValueToCLRConverter.ToString(row["TaxId"]);
				// Quotes are doubled so the ID stays a literal. A stored ID t'9 gives the filter
				// TaxId ='t''9'.
				if(VATEventData.Select("TaxId ='" + (taxid ?? string.Empty).Replace("'", "''") + "'").Length==0)
				{
					_DAL.ExtinctOtherTax(taxid, 1, effectiveDate); 
					
				}
			}
		}

		/// <summary>
		/// Inserts every VATRANGE row as converted. Bounds and rate are nullable decimals, and
		/// nothing here checks RANGEFROM against RANGETO.
		/// </summary>
		private void InsertVATRange(DataTable VATRange)
		{
			string vatid=string.Empty;
			string desc=string.Empty;
			decimal? rangeFrom=null;
			decimal? rangeTo=null;
			decimal? rate=null;
			
			foreach(DataRow row in VATRange.Rows)
			{
				vatid=DBValueToCLRConverter.ToString(row["VATID"]);
				desc=DBValueToCLRConverter.ToString(row["RANGEDESC"]);
				rangeFrom=DBValueToCLRConverter.ToNullableDecimal(row["RANGEFROM"]);
				rangeTo=DBValueToCLRConverter.ToNullableDecimal(row["RANGETO"]);
				rate=DBValueToCLRConverter.ToNullableDecimal(row["RATE"]);

				_DAL.InsertVATRange(vatid,desc,rangeFrom,rangeTo,rate);
			}
		}

		/// <summary>
		/// LastModified is DateTime.Now read for each row, unlike the single date used in
		/// UpdateVAT. The TRADEGROUPID column is sent as the trade tax group ID.
		/// </summary>
		private void UpdateOtherTax(DataTable OtherTax)
		{
			string taxid=string.Empty;
			string taxcode=string.Empty;
			string name = string.Empty;
			string description=string.Empty;
			DateTime effectivedate;
			decimal Rate=0;
			int IsExtinct=0;
			DateTime LastModified;
			int Rangeappl=0;
			string Basis=string.Empty;
			int FormApplicable=0;
			string TaxGroupId=string.Empty;
			string tradetaxgroupid=string.Empty;

			foreach(DataRow row in OtherTax.Rows)
			{
				taxid=DBValueToCLRConverter.ToString(row["TAXID"]);
				taxcode=DBValueToCLRConverter.ToString(row["TAXCODE"]);
				name=DBValueToCLRConverter.ToString(row["NAME"]);
				description=DBValueToCLRConverter.ToString(row["DESCRIPTION"]);
				effectivedate=DBValueToCLRConverter.ToDateTime(row["EFFECTIVEDATE"],VeldeBex.AppContext.CurrentDate);
				Rate=DBValueToCLRConverter.ToDecimal(row["RATE"]);
				IsExtinct=DBValueToCLRConverter.ToInt(row["ISEXTINCT"]);
				LastModified=DateTime.Now; 
				Rangeappl=DBValueToCLRConverter.ToInt(row["RANGEAPPL"]);
				Basis=DBValueToCLRConverter.ToString(row["BASIS"]);
				FormApplicable=DBValueToCLRConverter.ToInt(row["FORMAPPLICABLE"]);
				TaxGroupId = DBValueToCLRConverter.ToString(row["TAXGROUPID"]);
				tradetaxgroupid = DBValueToCLRConverter.ToString(row["TRADEGROUPID"]);

				// Clears this tax's ranges before the upsert, and InsertOtherTaxRange, called
				// after this method, refills them.
				_DAL.DeleteOtherTaxRange(taxid); 
				_DAL.UpsertOtherTax(taxid,taxcode,name,description,effectivedate,Rate,IsExtinct,LastModified,Rangeappl,Basis,FormApplicable, TaxGroupId, tradetaxgroupid);
			}
		}
		
		/// <summary>
		/// Inserts every OtherTaxRange row as converted, with nullable bounds and rate and no check
		/// of one bound against the other.
		/// </summary>
		private void InsertOtherTaxRange(DataTable OtherTaxRange)
		{
			string taxid=string.Empty;
			string desc=string.Empty;
			decimal? rangeFrom=null;
			decimal? rangeTo=null;
			decimal? rate=null;

			foreach(DataRow row in OtherTaxRange.Rows)
			{
				taxid=DBValueToCLRConverter.ToString(row["TAXID"]);
				desc=DBValueToCLRConverter.ToString(row["RANGEDESC"]);
				rangeFrom=DBValueToCLRConverter.ToNullableDecimal(row["RANGEFROM"]);
				rangeTo=DBValueToCLRConverter.ToNullableDecimal(row["RANGETO"]);
				rate=DBValueToCLRConverter.ToNullableDecimal(row["RATE"]);

				_DAL.InsertOtherTaxRange(taxid,desc,rangeFrom,rangeTo,rate);
			}
		}
	}
}
