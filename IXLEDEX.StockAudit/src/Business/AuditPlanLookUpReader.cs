/*
 * Supplies a lookup form with the list of audit plans. It fixes the form's size and title, and
 * fetches plan id, name and assortment type through the stock audit data access resolved from
 * Unity. It then tags the first returned table's columns with captions, visibility and width
 * shares for the grid. An optional leading boolean Selected column lets the caller mark rows.
 */
using Microsoft.Practices.Unity;
using System;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;

using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.Business {
	public class AuditPlanLookUpReader : ILookupReader {
		#region Local variables
		IStockAuditDataAccess _DAL;
		#endregion

		#region Constructor
		public AuditPlanLookUpReader() {
			// The data access is resolved once per reader instance, so every GetData call on this
			// reader uses the same implementation.
			_DAL = Unity.Instance.Resolve<IStockAuditDataAccess>();
		}
		#endregion

		#region ILookupReader Members
		public int LookupFormHeight {
			get { return 400; }
		}

		public int LookupFormWidth {
			get { return 300; }
		}

		public string DisplayName {
			get { return "Audit Plan Lookup"; }
		}

		public DataSet GetData() {
			// The parameterless overload returns the list without the Selected column.
			return GetData(false);
		}

		public DataSet GetData(bool withSelection) {
			DataSet dstTemp = new DataSet();
			// The empty DataSet is replaced by the call's result: a null filter with the name sort
			// order, limited to the four listed columns.
			dstTemp = _DAL.GetAuditPlans(
				false,
				new ColumnList(new string[] { "AuditPlanId", "AuditPlanName", "AssortmentType", "AssortmentTypeDisplay" }),
				new FilterCriteria((string)null),
				new SortOrder("AuditPlanName"));

			if (withSelection) {
				DataColumn dcTemp = new DataColumn("Selected", typeof(Boolean));
				dcTemp.DefaultValue = 0;           // Default value is false
				dstTemp.Tables[0].Columns.Add(dcTemp);
				// Moving the new column to ordinal 0 makes the selection box the first grid
				// column.
				dstTemp.Tables[0].Columns["Selected"].SetOrdinal(0);
			}

			Utilities.AddColumnProperty(dstTemp.Tables[0], "AuditPlanId", ExtendedColumnProperties.Caption, "Id");
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AuditPlanName", ExtendedColumnProperties.Caption, "Name");
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AssortmentTypeDisplay", ExtendedColumnProperties.Caption, "Type");

			// Id and the raw AssortmentType stay in the data so a caller can read them from a
			// chosen row, but only name and display type are shown.
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AuditPlanId", ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AssortmentType", ExtendedColumnProperties.Visible, false);
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AuditPlanName", ExtendedColumnProperties.Visible, true);
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AssortmentTypeDisplay", ExtendedColumnProperties.Visible, true);


			// The two visible columns split the width 70 and 30, which together make 100.
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AuditPlanName", ExtendedColumnProperties.WidthInPercentage, 70);
			Utilities.AddColumnProperty(dstTemp.Tables[0], "AssortmentTypeDisplay", ExtendedColumnProperties.WidthInPercentage, 30);

			return dstTemp;
		}
		#endregion
	}
}
