/*
 * Replaces the stored VAT and other-tax setup with the tables carried by a data exchange event.
 * For each kind, stored entries whose ID is missing from the event are first marked extinct. Each
 * event row is then upserted after its range rows are deleted, and the event's range rows are
 * inserted last. Because the range delete happens inside the upsert loop, each range insert must
 * follow its upsert, or the new ranges would be deleted again. All database work goes through the
 * data access object resolved from the Unity container in the constructor.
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
	public class DXVATAssignHandler : DXEventHandlerBase
	{
		
        
		IDataSyncEventHandlerDataAccess _DAL;

		public DXVATAssignHandler():base()
		{
			 _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
		}

		protected override void HandleEvent(IDataExchangeEvent dxEvent)
		{
			try
			{
				Logger.IndentLevel += 1;

				DataSet dsEventData = dxEvent.Data;
			
				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATAssignHandler: Updating VAT. Records = {0}..."
			, dsEventData.Tables["VAT"].Rows.Count), true);
				
				// Reads the stored VATs before UpdateVAT writes the event rows. With an empty VAT
				// table every stored VAT is marked extinct, because no filter finds a match.
				ExtinctVAT(dsEventData.Tables["VAT"]);
				UpdateVAT(dsEventData.Tables["VAT"]);
				

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATAssignHandler: Deleting and inserting VAT Range. Records = {0}..."
			, dsEventData.Tables["VATRANGE"].Rows.Count), true);

				// Must come after UpdateVAT, which has already deleted the ranges of every VAT
				// named in the event.
				InsertVATRange(dsEventData.Tables["VATRANGE"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXVATChangeHandler: Updating Extinct status for Other tax. Records = {0}..."
			, dsEventData.Tables["OtherTax"].Rows.Count), true);

				// Compares against the full stored other-tax list from GetOtherTax, with no tax
				// group filter. An empty OtherTax table marks every stored other tax extinct.
				ExtinctOtherTax(dsEventData.Tables["OtherTax"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXSiteResetMasterHandler: Updating Other Tax. Records = {0}..."
			, dsEventData.Tables["OtherTax"].Rows.Count), true);

				UpdateOtherTax(dsEventData.Tables["OtherTax"]);

				Logger.Log((int)LOGLEVELS.DEBUG, string.Format("DXSiteResetMasterHandler: Updating Other Tax Range. Records = {0}..."
			, dsEventData.Tables["OtherTaxRange"].Rows.Count), true);

				InsertOtherTaxRange(dsEventData.Tables["OtherTaxRange"]);
			}
			finally
			{
				Logger.IndentLevel -= 1;
			}
		}

		/// <summary>
		/// For each VAT row, clears that VAT's stored ranges and then upserts it with the row's
		/// IsExtinct value. lastModified is taken once from AppContext.CurrentDate, so all rows in
		/// one event get the same value.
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
			int isExtinct=0;//1- Extinct , 0- Not Extinct
			int? rangeAppl=null;
			string basis=null;
			DateTime lastModified=currentDate;

			
			foreach(DataRow row in vat.Rows)
			{
				vatid=DBValueToCLRConverter.ToString(row["VATID"]);
				vatcode=DBValueToCLRConverter.ToString(row["VATCODE"]);
				name=DBValueToCLRConverter.ToString(row["NAME"]);
				description=DBValueToCLRConverter.ToString(row["DESCRIPTION"]);
				effectivedate=DBValueToCLRConverter.ToDateTime(row["EffectiveDate"],currentDate);
				rate=DBValueToCLRConverter.ToDecimal(row["Rate"]);
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"]);
				rangeAppl=DBValueToCLRConverter.ToNullableInt(row["RangeAppl"]);
				basis=DBValueToCLRConverter.ToString(row["Basis"]);

				// Ranges are deleted even for a VAT with no VATRANGE rows in the event, which
				// leaves that VAT with no ranges.
				_DAL.DeleteVATRange(vatid); 
				_DAL.UpsertVAT(vatid,vatcode,name,description,effectivedate,rate,rangeAppl,basis,isExtinct,lastModified);
 			}
		}
		
		/// <summary>
		/// Marks extinct, with flag 1 and the application's current date, each stored VAT whose
		/// VATId has no row in the event table.
		/// </summary>
		private void ExtinctVAT(DataTable VATEventData)
		{
			DataSet ds=_DAL.GetVAT();

			DateTime effectiveDate = VeldeBex.AppContext.CurrentDate;
				
			foreach(DataRow row in ds.Tables[0].Rows)
			{
				string vatid=DBValueToCLRConverter.ToString(row["VATId"]);
				// Quotes are doubled so the ID stays a literal. A stored ID a'1 gives the filter
				// VATId='a''1'.
				if(VATEventData.Select("VATId='" + (vatid ?? string.Empty).Replace("'", "''") + "'").Length==0)
				{
					_DAL.ExtictVAT(vatid, 1, effectiveDate); 
				}
			}
		}

		private void ExtinctOtherTax(DataTable VATEventData)
		{
			DataSet ds=_DAL.GetOtherTax();

			DateTime effectiveDate = VeldeBex.AppContext.CurrentDate;

			foreach(DataRow row in ds.Tables[0].Rows)
			{
				string taxid=DBValueToCLRConverter.ToString(row["TaxId"]);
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
		/// Follows the same steps as UpdateVAT for other taxes, with two differences. LastModified
		/// is DateTime.Now read for each row, and RangeAppl is a plain int rather than nullable.
		/// The TRADEGROUPID column is sent as the trade tax group ID.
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
			string tradetaxgroupid = string.Empty;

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


				// Clears this tax's ranges before the upsert. InsertOtherTaxRange, which runs
				// after this method, refills them from the event.
				_DAL.DeleteOtherTaxRange(taxid); 
				_DAL.UpsertOtherTax(taxid,taxcode,name,description,effectivedate,Rate,IsExtinct,LastModified,Rangeappl,Basis,FormApplicable, TaxGroupId, tradetaxgroupid);
			}
		}
		
		/// <summary>
		/// Must run after UpdateOtherTax, or its rows would be removed by the range delete there.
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
