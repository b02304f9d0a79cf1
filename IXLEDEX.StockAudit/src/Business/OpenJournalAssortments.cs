/*
 * Answers whether an item is under stock counting, for stock adjustment and for POS sale returns.
 * Each public check first looks for a journal of assortment type 'A', which returns true without
 * checking the item's codes. Otherwise it loads journal assortment rows into a typed table and
 * hands them to IsAssortmentMatchedItem. That method sets one BitVector32 flag per hierarchy level
 * and succeeds when all eleven are set. The mask fields are shared instance state, rebuilt by
 * InitializeAssortmentMatch before each match.
 */
using Microsoft.Practices.Unity;
using System;
using System.Collections.Specialized;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;

using NPOS.Types.StockAudit;
using NPOS.Types.ItemMaster;


namespace IXLEDEX.StockAudit.Business {
	public class OpenJournalAssortments : IOpenJournalAssortments {
		
		#region Local Variables

		/// <summary>
		/// The eleven fields hold successive single-bit masks, 1 up to 1024, one for each level
		/// from division to item id.
		/// </summary>
		private int assortmentBit1;
		private int assortmentBit2;
		private int assortmentBit3;
		private int assortmentBit4;
		private int assortmentBit5;
		private int assortmentBit6;
		private int assortmentBit7;
		private int assortmentBit8;
		private int assortmentBit9;
		private int assortmentBit10;
		private int assortmentBit11;

		private IStockAuditDataAccess _DAL;

		#endregion

		#region Constructor
		public OpenJournalAssortments() {
			_DAL = Unity.Instance.Resolve<IStockAuditDataAccess>();
		}

		#endregion
		
		#region IOpenJournalAssortments Members
		/// <summary>
		/// For overriden Add/Delete item in Stock Adjustment (To check any items falls in open journal assortment)
		/// </summary>
		public bool IsStockCountingInProgress(
		string div, string sec, string dep, string art,
		string cat1, string cat2, string cat3, string cat4, string cat5, string cat6,
		string itemId, DateTime docDate) {

			// The date becomes a SQL date literal spliced into the filter, so a journal qualifies
			// when Status is 'O', AssortmentType is 'A' and its audit window contains the date.
			string _docDate = Utilities.CreateSQLDateString(docDate, false);
			string filterCriteria = string.Format("Status = 'O' AND AssortmentType = 'A' AND "
				+ _docDate + " between AuditStartDate AND AuditEndDate");

			DataSet dstOpenAudit = _DAL.GetAuditJournal(null, new FilterCriteria(filterCriteria), null);
			// One such journal is enough to report counting in progress for any item.
			if (dstOpenAudit.Tables[0].Rows.Count > 0)
				return true;

			// With a null filter every row GetOpenJournalAssortments returns is considered; no
			// rows means nothing is being counted.
			DataSet dstAssortments = _DAL.GetOpenJournalAssortments(null);
			if (dstAssortments.Tables[0].Rows.Count == 0)
				return false;
			// Min and Max over all rows give one overall window, with DateTime.Now used if an
			// aggregate is null; a date outside it returns false before any per-row matching.
			DateTime firstAssortmentStart = DBValueToCLRConverter.ToDateTime(dstAssortments.Tables[0].Compute("Min(AuditStartDate)", ""), DateTime.Now);
			DateTime lastAssortmentEnd = DBValueToCLRConverter.ToDateTime(dstAssortments.Tables[0].Compute("Max(AuditEndDate)", ""), DateTime.Now);
			//filter to check
			if (docDate.Date < firstAssortmentStart.Date)
				return false;
			if (docDate.Date > lastAssortmentEnd.Date)
				return false;


			StockAuditCollection.AuditJournalAssortmentDataTable dtbAssortments =
										new StockAuditCollection.AuditJournalAssortmentDataTable();
			// The untyped rows are copied into the typed table so the typed accessors and
			// IsXxxNull checks can be used in the match.
			Utilities.BuildTypedDataTable(dtbAssortments, dstAssortments.Tables[0], true);
			return IsAssortmentMatchedItem(div, sec, dep, art, cat1, cat2, cat3, cat4, cat5, cat6, itemId, dtbAssortments);
		}
		#endregion
	
		#region IOpenJournalAssortments Members
		/// <summary>
		/// For overriden Sale Return in POS if there is any open assortment, it will opn UOM selection screen
		/// </summary>
		public bool IsAssortmentItem(int auditJournalId, ItemInfo item) {
			// A journal id of zero or below returns false without any query.
			if (auditJournalId > 0) {
				DataSet dstJournal = _DAL.GetAuditJournal(
					null,
					new FilterCriteria("AuditJournalId = " + auditJournalId + " AND AssortmentType = 'A'"),
					null);

				// If this journal is of type 'A', any item belongs to it.
				if (dstJournal.Tables[0].Rows.Count > 0)
					return true;
				DataSet dstAssortments = _DAL.GetOpenJournalAssortments(new FilterCriteria("AuditJournalId = " + auditJournalId));
				if (dstAssortments.Tables[0].Rows.Count == 0)
					return false;

				// An item without a value returns false, checked only after the assortment query.
				if (!item.HasValue)
					return false;

				StockAuditCollection.AuditJournalAssortmentDataTable dtbAssortments =
					new StockAuditCollection.AuditJournalAssortmentDataTable();
				Utilities.BuildTypedDataTable(dtbAssortments, dstAssortments.Tables[0], true);
				return IsAssortmentMatchedItem(item.Division, item.Section, item.Department, item.Article,
					item.Cat1, item.Cat2, item.Cat3, item.Cat4, item.Cat5, item.Cat6, item.ItemId, dtbAssortments);
			}
			return false;
		}
		#endregion

		#region For internal use

		/// <summary>
		/// Reports true when GetAuditJournalAssortmentItem returns at least one row for the item
		/// id.
		/// </summary>
		public bool IsStockCountingInProgress(string itemId) {
			DataSet dstJournals = _DAL.GetAuditJournalAssortmentItem(itemId);
			if (dstJournals.Tables[0].Rows.Count > 0)
				return true;
			return false;
		}
		#endregion
		#region For internal use
		private void InitializeAssortmentMatch(BitVector32 match) {
			match = new BitVector32(0);
			// CreateMask() yields 1 and each CreateMask(previous) yields the next bit up, so
			// assortmentBit11 is 1024 and all eleven masks together are 2047.
			assortmentBit1 = BitVector32.CreateMask();
			assortmentBit2 = BitVector32.CreateMask(assortmentBit1);
			assortmentBit3 = BitVector32.CreateMask(assortmentBit2);
			assortmentBit4 = BitVector32.CreateMask(assortmentBit3);
			assortmentBit5 = BitVector32.CreateMask(assortmentBit4);
			assortmentBit6 = BitVector32.CreateMask(assortmentBit5);
			assortmentBit7 = BitVector32.CreateMask(assortmentBit6);
			assortmentBit8 = BitVector32.CreateMask(assortmentBit7);
			assortmentBit9 = BitVector32.CreateMask(assortmentBit8);
			assortmentBit10 = BitVector32.CreateMask(assortmentBit9);
			assortmentBit11 = BitVector32.CreateMask(assortmentBit10);
		}


		private bool IsAssortmentMatchedItem(
		string div, string sec, string dep, string art,
		string cat1, string cat2, string cat3, string cat4, string cat5, string cat6,
		string itemId, StockAuditCollection.AuditJournalAssortmentDataTable assortments) {

			BitVector32 match = new BitVector32(0);
			this.InitializeAssortmentMatch(match);

			foreach (StockAuditCollection.AuditJournalAssortmentRow assortment in assortments) {
				// A null column in the assortment row acts as a wildcard; otherwise the codes are
				// compared ignoring case. For example, a row with only Division 'd1' set matches
				// any item whose division is 'D1'.
				match[assortmentBit1] = assortment.IsDivisionNull() || assortment.Division.ToUpper() == div.ToUpper();
				match[assortmentBit2] = assortment.IsSectionNull() || assortment.Section.ToUpper() == sec.ToUpper();
				match[assortmentBit3] = assortment.IsDepartmentNull() || assortment.Department.ToUpper() == dep.ToUpper();
				match[assortmentBit4] = assortment.IsArticleNull() || assortment.Article.ToUpper() == art.ToUpper();
				match[assortmentBit5] = assortment.IsCAT1Null() || assortment.CAT1.ToUpper() == cat1.ToUpper();
				match[assortmentBit6] = assortment.IsCAT2Null() || assortment.CAT2.ToUpper() == cat2.ToUpper();
				match[assortmentBit7] = assortment.IsCAT3Null() || assortment.CAT3.ToUpper() == cat3.ToUpper();
				match[assortmentBit8] = assortment.IsCAT4Null() || assortment.CAT4.ToUpper() == cat4.ToUpper();
				match[assortmentBit9] = assortment.IsCAT5Null() || assortment.CAT5.ToUpper() == cat5.ToUpper();
				match[assortmentBit10] = assortment.IsCAT6Null() || assortment.CAT6.ToUpper() == cat6.ToUpper();
				match[assortmentBit11] = assortment.IsItemIdNull() || assortment.ItemId.ToUpper() == itemId.ToUpper();

				// 2047 means all eleven bits are set. Each row rewrites every bit, so nothing
				// carries over from an earlier row, and the first fully matching row wins.
				if (match.Data == 2047)
					return true;
			}

			// No assortment row matched on every level.
			return false;
		}
		#endregion
	}
}
