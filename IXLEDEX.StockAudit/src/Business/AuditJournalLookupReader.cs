using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using System.Data;
using Microsoft.Practices.Unity;
using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.Business
{
    /// <summary>
    /// Used for Result as open lookup type.
    /// Business Layer - Audit Journal Lookup for selecting Audit Journal based on certain material in result.
    /// </summary>
    ///
    /// <remarks>
    /// Serves as Looup Reader for retrieving Audit Journals based on result.
    /// </remarks>
    public class AuditJournalLookupReader : ILookupReader
    {
        /// <summary>
        /// Resolved once per reader instance and reused by every GetData call.
        /// </summary>
        IStockAuditDataAccess _DAL;

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public AuditJournalLookupReader()
        {
            // Resolution goes through the shared VeldeBex.Unity container, so whichever
            // IStockAuditDataAccess is registered there at construction time is the one used.
            _DAL = VeldeBex.Unity.Instance.Resolve<IStockAuditDataAccess>();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Looup Form Height
        /// </summary>
        public int LookupFormHeight { get { return 400; } }

        /// <summary>
        /// Looup Form Width
        /// </summary>
        public int LookupFormWidth { get { return 550; } }

        /// <summary>
        /// Lookup Dialog Name
        /// </summary>
        public string DisplayName { get { return "Audit Journal Lookup"; } }

        #endregion Properties

        #region GetData region

        /// <summary>
        /// Gets Audit Journal Id, AuditPlanName and AuditJournalName
        /// </summary>
        /// <returns></returns>
        public DataSet GetData()
        {
            return GetData(false);
        }

        /// <summary>
        /// Gets Audit Journal Id, AuditPlanName and AuditJournalName and adds "Selected" column for selecting a row.
        /// </summary>
        /// <param name="withSelection"></param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            DataSet auditJournals = new DataSet();
            // The empty DataSet created above is replaced by the returned one. Only journals with
            // Status 'A' come back, ordered by AuditJournalId, so the dialog lists them in Id
            // order.
            auditJournals = _DAL.GetAuditJournal(
                new ColumnList(
                    "AuditJournalId",
                    "AuditPlanName",
                    "AuditJournalName"),
                new FilterCriteria("Status ='A'"),
                new SortOrder("AuditJournalId"));

            // The Selected column is added after the query, so every row starts unticked through
            // DefaultValue. SetOrdinal(0) moves it to the front. A table that already has a
            // Selected column would make Columns.Add throw.
            if (withSelection)
            {
                DataColumn col = new DataColumn("Selected", typeof(bool));
                col.DefaultValue = false;
                auditJournals.Tables[0].Columns.Add(col);
                auditJournals.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Captions, visibility and widths are set in the same way whether or not Selected was
            // added. Because they go through Utilities.AddColumnProperty, the names used here must
            // match the ColumnList names above.
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditJournalId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditPlanName", ExtendedColumnProperties.Caption, "Plan Name");
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditJournalName", ExtendedColumnProperties.Caption, "Journal Name");

            // The Id stays in the table so the row can be resolved after a pick, but it is hidden
            // in the dialog.
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditJournalId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditPlanName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditJournalName", ExtendedColumnProperties.Visible, true);

            // The widths 10, 30 and 60 add up to 100, so all three columns share the full width
            // even though the Id column is hidden.
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditJournalId", ExtendedColumnProperties.WidthInPercentage, 10);
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditPlanName", ExtendedColumnProperties.WidthInPercentage, 30);
            Utilities.AddColumnProperty(auditJournals.Tables[0], "AuditJournalName", ExtendedColumnProperties.WidthInPercentage, 60);

            return auditJournals;
        }

        #endregion
    }
}
