/*
 * Reads data from named database views and writes through stored procedures on the POS database
 * held in POSDB, with a group of loyalty-card queries and one balance update on a separate web
 * database. Most reads pass a view name, column list, filter and sort order to the base
 * GetDataSet; the loyalty reads build SQL text and send it through the single-string GetDataSet
 * overload. Writes build a stored-procedure command, add named parameters in a fixed set and
 * execute it; GenerateToken also reads back an output parameter. UpdateRedemptionInWeb opens its
 * own web connection, checks the card exists, then runs two dependent updates inside one
 * transaction scope.
 */
using System;
using System.Data;
using System.Transactions;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using IXLEDEX.POS.Terminal;
using IXLEDEX.Globalization;
using IXLEDEX.SharedBusiness;
using IXLEDEX.SharedUI;


namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
	public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
	{
		#region ---- Methods ----

		/// <summary>
		/// Returns the v_ItemStock rows chosen by the caller's columns, filter and sort, passed
		/// unchanged to the base class.
		/// </summary>
		public DataSet GetItemStock(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_ItemStock", columnList, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Reads customer sales history from the v_POSBill view; which customer is selected depends
		/// entirely on the caller's filter.
		/// </summary>
		public DataSet GetSalesHistoryForCustomer(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_POSBill", columnList, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Passes the bill id and number of copies to spPOSBillPrintCountUpd; how the count is
		/// stored is decided inside that procedure.
		/// </summary>
		public void UpdatePrintCount(int billId, int noOfCopies)
		{
			string cmdText = "spPOSBillPrintCountUpd";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);
			POSDB.AddInParameter(dbCmd, "POSBillId", DbType.Int32, billId);
			POSDB.AddInParameter(dbCmd, "Count", DbType.Int32, noOfCopies);
			POSDB.ExecuteNonQuery(dbCmd);
		}

		/// <summary>
		/// Same pattern as UpdatePrintCount, but for delivery slips through
		/// spDeliverySlipPrintCountUpd with a DeliveryslipId parameter.
		/// </summary>
		public void UpdateDeliverySlipPrintCount(int slipId, int noOfCopies)
		{
			string cmdText = "spDeliverySlipPrintCountUpd";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);
			POSDB.AddInParameter(dbCmd, "DeliveryslipId", DbType.Int32, slipId);
			POSDB.AddInParameter(dbCmd, "Count", DbType.Int32, noOfCopies);
			POSDB.ExecuteNonQuery(dbCmd);
		}
		#endregion

		public DataSet GetAuditJournal(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_AuditJournal", columnList, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Reads applicable promotions from v_PromoApplicable using the caller's column list,
		/// filter and sort.
		/// </summary>
		public DataSet GetPromotion(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_PromoApplicable", columnList, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Reads v_PromoSlab, the same view that GetBenefitDetails reads below.
		/// </summary>
		public DataSet GetSimpleFactorForPromotion(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_PromoSlab", columnList, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Makes the base class's raw-SQL GetDataSet public; the loyalty queries in this class call
		/// it with text they build themselves.
		/// </summary>
		public DataSet GetDataSet(string query)
		{
			return base.GetDataSet(query);
		}

		/// <summary>
		/// Passes the id through EscapeSqlLiteral before placing it inside the quoted literal, and
		/// sorts the detail rows by Seq.
		/// </summary>
		public DataSet GetPromoLineBenefitsById(string promoMasterId)
		{
			return GetDataSet("v_PromoDetail", null, 
				new FilterCriteria("PromoMasterId = '" + EscapeSqlLiteral(promoMasterId) + "'"), 
				new SortOrder("Seq"));
		}

		/// <summary>
		/// Reads v_PromoAssmtInclude with the caller's filter and sort; null is sent as the column
		/// list.
		/// </summary>
		public DataSet GetIncludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_PromoAssmtInclude", null,
				filterCriteria, sortOrder);
		}

		/// <summary>
		/// Mirrors GetIncludedAssortments for the v_PromoAssmtExclude view.
		/// </summary>
		public DataSet GetExcludedAssortments(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_PromoAssmtExclude", null,
				filterCriteria, sortOrder);
		}

		public DataSet GetBenefitDetails(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_PromoSlab", null,
				filterCriteria, sortOrder);
		}

		/// <summary>
		/// Reads credit-note rows from v_BillCN using only the caller's filter and sort.
		/// </summary>
		public DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_BillCN", null, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Reads debit-note rows from v_BillDN using only the caller's filter and sort.
		/// </summary>
		public DataSet GetDebitNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_BillDN", null, filterCriteria, sortOrder);
		}

		public DataSet GetDocSchemes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
		{
			return GetDataSet("v_DocScheme", null, filterCriteria, sortOrder);
		}

		/// <summary>
		/// Returns true when at least one v_POSBillItemHold row has RefPOSBillItemId equal to the
		/// given item id. The id is an int, so building the filter text cannot put quotes into it.
		/// </summary>
		public bool IsItemExistsInHeldBills(int posBillItemId)
		{
			DataSet ds = GetDataSet("v_POSBillItemHold", null, new FilterCriteria("RefPOSBillItemId = " + posBillItemId), null);
			// Reads only the first table of the result; any row count above zero gives true.
			return ds.Tables[0].Rows.Count == 0 ? false : true;
		}

		public DataSet GetLastTokenSequence()
		{
			// Returns one row with a single column, LastSeq, holding the highest
			// LPRedemptionTokenId. With no tokens, SQL MAX gives NULL, so LastSeq comes back as
			// DBNull rather than zero.
			return GetDataSet("v_LPRedemptionToken", new ColumnList("Max(LPRedemptionTokenId) LastSeq"), null, null);
		}

		/// <summary>
		/// Inserts a redemption token through spLPRedemptionTokenIns and returns the id the
		/// procedure writes to its NewId output parameter.
		/// </summary>
		public int GenerateToken(string tokenNo, DateTime redeemOn, string cardNo, string lpPointBenefitDetailId, decimal redeemedPoints, decimal rewardAmount)
		{
			string cmdText = "spLPRedemptionTokenIns";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);
			POSDB.AddInParameter(dbCmd, "TokenNo", DbType.String, tokenNo);
			POSDB.AddInParameter(dbCmd, "RedeemOn", DbType.DateTime, redeemOn);
			POSDB.AddInParameter(dbCmd, "CardNo", DbType.String, cardNo);
			POSDB.AddInParameter(dbCmd, "LPPointBenefitDetailId", DbType.String, lpPointBenefitDetailId);
			POSDB.AddInParameter(dbCmd, "RedeemPoint", DbType.Decimal, redeemedPoints);
			POSDB.AddInParameter(dbCmd, "RewardAmount", DbType.Decimal, rewardAmount);
			// Registers NewId as an Int32 output parameter so that its value can be read after the
			// command runs.
			POSDB.AddOutParameter(dbCmd, "NewId", DbType.Int32, 10);
			POSDB.ExecuteNonQuery(dbCmd);

			// Converts the output value to text and parses it. If the procedure leaves NewId NULL,
			// the text is empty and Int32.Parse throws a FormatException.
			return Int32.Parse(POSDB.GetParameterValue(dbCmd, "NewId").ToString());
		}

		/// <summary>
		/// Lists v_LPRedemptionToken rows matching the caller's criteria, with no column list and
		/// no sort order.
		/// </summary>
		public DataSet GetRedemptionTokenList(FilterCriteria criteria)
		{
			return GetDataSet("v_LPRedemptionToken", null, criteria, null);
		}

		/// <summary>
		/// Adds redeemed points to the card's ShadowRedeemed total in the web database and
		/// recomputes its Closing balance.
		/// </summary>
		public void UpdateRedemptionInWeb(string cardNo, decimal points)
		{
			// Builds a new SqlDatabase from the web connection string on each call, separate from
			// POSDB.
			Database webDb = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
			string sql;
			DbCommand cmd;

			// Existence check against v_LPCardPoint, with the card number sent as a parameter; it
			// runs before the transaction begins.
			sql = "Select * From v_LPCardPoint Where CardNo = @CardNo";
			cmd = webDb.GetSqlStringCommand(sql);
			webDb.AddInParameter(cmd, "@CardNo", DbType.String, cardNo);
			DataSet ds = webDb.ExecuteDataSet(cmd);

			// With no matching card the method throws DALException before any update runs, so
			// nothing is written.
			if (ds.Tables[0].Rows.Count == 0)
				throw new DALException("No card has been found in web to update redeemed points");

			// Both updates share the scope returned by TransactionScopeFactory, so the increment
			// and the recomputed closing commit together or not at all.
			using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
			{
				// IsNull treats a missing ShadowRedeemed as 0. From NULL, redeeming 50 stores 50;
				// a later call with 20 stores 70.
				sql = "Update LPCardPoint set ShadowRedeemed = IsNull(ShadowRedeemed, 0) + @Points where CardNo = @CardNo";
				cmd = webDb.GetSqlStringCommand(sql);
				webDb.AddInParameter(cmd, "@Points", DbType.Decimal, points);
				webDb.AddInParameter(cmd, "@CardNo", DbType.String, cardNo);
				webDb.ExecuteNonQuery(cmd);
				
				// Must run after the increment so that Closing includes the new shadow value.
				// Opening 100, Earned 40, Redeemed 30 and ShadowRedeemed 50 give Closing 100 + 40
				// - 30 - 50 = 60.
				sql = "Update LPCardPoint set Closing = IsNull(Opening, 0) + ISNull(Earned, 0) - IsNull(Redeemed, 0) - IsNull(ShadowRedeemed, 0)  where CardNo = @CardNo";
				cmd = webDb.GetSqlStringCommand(sql);
				webDb.AddInParameter(cmd, "@CardNo", DbType.String, cardNo);
				webDb.ExecuteNonQuery(cmd);

				// Without Complete, disposing the scope rolls back both updates.
				scope.Complete();
			}

		}
        /// <summary>
        /// Returns the v_MOP rows whose Type is 'RED'; an empty first table means no such row
        /// exists.
        /// </summary>
        public DataSet CheckIfRedemptionTokenExists()
        {
            return GetDataSet("v_MOP", null, new FilterCriteria("Type = 'RED'"), null);
        }

		#region Loyalty Related

		/// <summary>
		/// Uses a Database supplied by the caller rather than POSDB. Returns every v_LPCard row for
		/// the card number, or an empty table when there are none.
		/// </summary>
		public DataSet GetCardAtWeb(Database WebDB, string cardNo)
		{
			string cmdText = "Select * from v_LPCard where CardNo = @CardNo";
			DbCommand cmd = WebDB.GetSqlStringCommand(cmdText);
			WebDB.AddInParameter(cmd, "@CardNo", DbType.String, cardNo);
			DataSet ds = WebDB.ExecuteDataSet(cmd);
			return ds;
		}

		/// <summary>
		/// The DATEADD/DATEDIFF expression cuts the server's current time back to midnight, so the
		/// test works in whole days. A discount-mode ('D') benefit qualifies if it started on or
		/// before today and has no ValidUpto, or a ValidUpto of today or later. TOP 1 with
		/// EffectiveFrom DESC keeps the latest start: with open benefits starting on day 1 and day
		/// 10, the day 10 one is returned.
		/// </summary>
		public DataSet GetCurrentLoyaltyDiscountBenefitOnCard(string cardNo)
		{
			string sql = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'D' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) AND ((ValidUpto IS NULL) OR (ValidUpto IS NOT NULL AND ValidUpto >= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))))) ORDER BY EffectiveFrom DESC", EscapeSqlLiteral(cardNo));		
			return GetDataSet(sql);
		}

		/// <summary>
		/// Same date window and latest-start choice as the discount query, but for point-mode ('P')
		/// benefits.
		/// </summary>
		public DataSet GetCurrentLoyaltyPointBenefitOnCard(string cardNo)
		{
			string sql = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'P' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) AND ((ValidUpto IS NULL) OR (ValidUpto IS NOT NULL AND ValidUpto >= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))))) ORDER BY EffectiveFrom DESC", EscapeSqlLiteral(cardNo));	
			return GetDataSet(sql);
		}

		/// <summary>
		/// Returns every exception row for the benefit, ordered by LPBenefitExpDetailId from
		/// highest to lowest.
		/// </summary>
		public DataSet GetLoyaltyBenefitExceptions(string benefitId)
		{
			string sql = string.Format("Select * From v_LPBenefitExpDetail Where LPBenefitId = '{0}' Order By LPBenefitExpDetailId DESC", EscapeSqlLiteral(benefitId));
			return GetDataSet(sql);
		}

		public void InsertLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, int isApplicableForPromoItem)
		{
			string cmdText="";
			 cmdText = "spDxLPBenefitIns";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);
			POSDB.AddInParameter(dbCmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
			POSDB.AddInParameter(dbCmd, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
			POSDB.AddInParameter(dbCmd, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
			POSDB.AddInParameter(dbCmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
			POSDB.AddInParameter(dbCmd, "DisFactor", DbType.Decimal, disFactor);
			POSDB.AddInParameter(dbCmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
			POSDB.AddInParameter(dbCmd, "PntPointEarned", DbType.Decimal, pntPointEarned);
			// The pntPointRemeemed argument is sent as the PntPointRedeem parameter.
			POSDB.AddInParameter(dbCmd, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
			POSDB.AddInParameter(dbCmd, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
			POSDB.AddInParameter(dbCmd, "IsapplicableForPromoItem", DbType.Int32, isApplicableForPromoItem);
			POSDB.ExecuteNonQuery(dbCmd);
		}

		public void UpdateLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, int isApplicableForPromoItem)
		{
			string cmdText = "";
			cmdText = "spDxLPBenefitUpd";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);
			POSDB.AddInParameter(dbCmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
			POSDB.AddInParameter(dbCmd, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
			POSDB.AddInParameter(dbCmd, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
			POSDB.AddInParameter(dbCmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
			POSDB.AddInParameter(dbCmd, "DisFactor", DbType.Decimal, disFactor);
			POSDB.AddInParameter(dbCmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
			POSDB.AddInParameter(dbCmd, "PntPointEarned", DbType.Decimal, pntPointEarned);
			POSDB.AddInParameter(dbCmd, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
			POSDB.AddInParameter(dbCmd, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
			POSDB.AddInParameter(dbCmd, "IsapplicableForPromoItem", DbType.Int32, isApplicableForPromoItem);
			POSDB.ExecuteNonQuery(dbCmd);
		}

		public void DeleteBenefitExceptionDetail(string benefitId)
		{
			string cmdText = "spDxLPBenefitExpDetailDel";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);
			POSDB.AddInParameter(dbCmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
			POSDB.ExecuteNonQuery(dbCmd);
		}

		/// <summary>
		/// Adds one exception detail row. The hierarchy fields (Division, Section, Department,
		/// Article, CAT1 to CAT6 and Desc1 to Desc6) go through ConvertString; the three numeric
		/// factors are passed as nullable decimals.
		/// </summary>
		public void InsertBenefitExceptionDetail(string benefitExpDetailId, string benefitId, string division, string section, string department, string article, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned)
		{
			string cmdText = "spDxLPBenefitExpDetailIns";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);

			POSDB.AddInParameter(dbCmd, "LPBenefitExpDetailId", DbType.String, CLRToDBValueConverter.ConvertString(benefitExpDetailId));
			POSDB.AddInParameter(dbCmd, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
			POSDB.AddInParameter(dbCmd, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
			POSDB.AddInParameter(dbCmd, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
			POSDB.AddInParameter(dbCmd, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
			POSDB.AddInParameter(dbCmd, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
			POSDB.AddInParameter(dbCmd, "CAT1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
			POSDB.AddInParameter(dbCmd, "CAT2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
			POSDB.AddInParameter(dbCmd, "CAT3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
			POSDB.AddInParameter(dbCmd, "CAT4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
			POSDB.AddInParameter(dbCmd, "CAT5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
			POSDB.AddInParameter(dbCmd, "CAT6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
			POSDB.AddInParameter(dbCmd, "Desc1", DbType.String, CLRToDBValueConverter.ConvertString(desc1));
			POSDB.AddInParameter(dbCmd, "Desc2", DbType.String, CLRToDBValueConverter.ConvertString(desc2));
			POSDB.AddInParameter(dbCmd, "Desc3", DbType.String, CLRToDBValueConverter.ConvertString(desc3));
			POSDB.AddInParameter(dbCmd, "Desc4", DbType.String, CLRToDBValueConverter.ConvertString(desc4));
			POSDB.AddInParameter(dbCmd, "Desc5", DbType.String, CLRToDBValueConverter.ConvertString(desc5));
			POSDB.AddInParameter(dbCmd, "Desc6", DbType.String, CLRToDBValueConverter.ConvertString(desc6));
			POSDB.AddInParameter(dbCmd, "DisFactor", DbType.Decimal, disFactor);
			POSDB.AddInParameter(dbCmd, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
			POSDB.AddInParameter(dbCmd, "PntPointEarned", DbType.Decimal, pntPointEarned);
			POSDB.ExecuteNonQuery(dbCmd);
		}

		/// <summary>
		/// Writes one loyalty card with its member details through spLPCardDownloadIns. String
		/// fields go through ConvertString, while the nullable dates and ints are passed directly.
		/// </summary>
		public void InsertLPCard(string cardNo, int? sequence, string salutation, string status, string FName, string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks, int receiveMessage, string prefCommunicationMode)
		{
			string cmdText = "";
			cmdText = "spLPCardDownloadIns";
			var dbCmd = POSDB.GetStoredProcCommand(cmdText);

			POSDB.AddInParameter(dbCmd, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
			POSDB.AddInParameter(dbCmd, "Seq", DbType.Int32, sequence);
			POSDB.AddInParameter(dbCmd, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
			POSDB.AddInParameter(dbCmd, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
			POSDB.AddInParameter(dbCmd, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
			POSDB.AddInParameter(dbCmd, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
			POSDB.AddInParameter(dbCmd, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
			POSDB.AddInParameter(dbCmd, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
			POSDB.AddInParameter(dbCmd, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
			POSDB.AddInParameter(dbCmd, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
			POSDB.AddInParameter(dbCmd, "DOB", DbType.DateTime, DOB);
			POSDB.AddInParameter(dbCmd, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
			POSDB.AddInParameter(dbCmd, "DOA", DbType.DateTime, DOA);
			POSDB.AddInParameter(dbCmd, "Address", DbType.String, CLRToDBValueConverter.ConvertString(address));
			POSDB.AddInParameter(dbCmd, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
			// The parameter is named "CIty" here, and any change to the name must still match the
			// procedure's declaration.
			POSDB.AddInParameter(dbCmd, "CIty", DbType.String, CLRToDBValueConverter.ConvertString(city));
			POSDB.AddInParameter(dbCmd, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
			POSDB.AddInParameter(dbCmd, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
			POSDB.AddInParameter(dbCmd, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
			POSDB.AddInParameter(dbCmd, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
			POSDB.AddInParameter(dbCmd, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
			POSDB.AddInParameter(dbCmd, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
			POSDB.AddInParameter(dbCmd, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
			POSDB.AddInParameter(dbCmd, "Membersince", DbType.DateTime, memberSince);
			POSDB.AddInParameter(dbCmd, "ValidityInMonths", DbType.Int32, validityInMonths);
			POSDB.AddInParameter(dbCmd, "ValidUpto", DbType.DateTime, validUpto);
			POSDB.AddInParameter(dbCmd, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
			// ReceiveMessage is a plain int, unlike the nullable sequence and validity fields.
			POSDB.AddInParameter(dbCmd, "ReceiveMessage", DbType.Int32, receiveMessage);
			POSDB.AddInParameter(dbCmd, "PrefCommunicationmode", DbType.String, CLRToDBValueConverter.ConvertString(prefCommunicationMode));
			POSDB.ExecuteNonQuery(dbCmd);

		}

		#endregion
	}
}
