/*
 * Reads one stock audit journal from the v_AuditJournal view into an object that callers can only
 * read. The constructor is private, so instances come only from Get, which copies the first
 * matching row into the fields, converting database nulls to defaults, then loads the linked stock
 * point and sets HasValue. Reset_Values puts the defaults back.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.StockPoint;

namespace NPOS.Types.StockAudit
{
    /// <summary>
    /// One stock audit journal, read from v_AuditJournal. Status is "A" while the journal is
    /// active and "C" once closed.
    /// </summary>
    public class AuditJournalInfo : InfoObjectBase
    {
        int _auditJournalId;
        string _journalName;
        string _auditPlanName;
        DateTime _auditStartDate;
        DateTime _auditEndDate;
        DateTime _bookStockDate;
        string _status;
        StockPointInfo _stockPoint;

        public int AuditJournalId { get { return _auditJournalId; } }

        public string JournalName { get { return _journalName; } }

        public string AuditPlanName { get { return _auditPlanName; } }

        public DateTime AuditStartDate { get { return _auditStartDate; } }

        public DateTime AuditEndDate { get { return _auditEndDate; } }

        /// <summary>The book stock date; the audit start date when none is set.</summary>
        public DateTime BookStockDate { get { return _bookStockDate; } }

        public string Status { get { return _status; } }

        public StockPointInfo StockPoint { get { return _stockPoint; } }

        /// <summary>
        /// The journal with the id. HasValue is false when none has it.
        /// </summary>
        public static AuditJournalInfo Get(int auditJournalId)
        {
            // An id of 0 returns this empty object without querying the view.
            AuditJournalInfo info = new AuditJournalInfo();
            if (auditJournalId == 0)
                return info;

            // The id is an int, so the filter text is always a plain number such as
            // "AuditJournalId = 42". If several rows match, only the first is used.
            DataSet ds = new ViewReader().Read("v_AuditJournal", new FilterCriteria("AuditJournalId = " + auditJournalId));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            DataRow row = ds.Tables[0].Rows[0];
            info._auditJournalId = DBValueToCLRConverter.ToInt(row["AuditJournalId"], 0);
            info._journalName = DBValueToCLRConverter.ToString(row["AuditJournalName"], string.Empty);
            info._auditPlanName = DBValueToCLRConverter.ToString(row["AuditPlanName"], string.Empty);
            info._auditStartDate = DBValueToCLRConverter.ToDateTime(row["AuditStartDate"], DateTime.MinValue);
            info._auditEndDate = DBValueToCLRConverter.ToDateTime(row["AuditEndDate"], DateTime.MinValue);
            // Must stay after the start date line, because the start date already read is the
            // fallback. A null BookStockDate with a start of 1 March gives 1 March.
            info._bookStockDate = DBValueToCLRConverter.ToDateTime(row["BookStockDate"], info._auditStartDate);
            info._status = DBValueToCLRConverter.ToString(row["Status"], string.Empty);
            // A null StockPointId is passed on as 0; what StockPointInfo.Get returns for 0 is
            // decided there.
            info._stockPoint = StockPointInfo.Get(DBValueToCLRConverter.ToInt(row["StockPointId"], 0));
            // Set last, so HasValue becomes true only after every field has been filled.
            info.HasValue = true;
            return info;
        }

        private AuditJournalInfo()
        { }

        /// <summary>
        /// Unlike Get, this sets BookStockDate to DateTime.MinValue rather than to the start date,
        /// and sets StockPoint to null.
        /// </summary>
        protected override void Reset_Values()
        {
            _auditJournalId = 0;
            _journalName = string.Empty;
            _auditPlanName = string.Empty;
            _auditStartDate = DateTime.MinValue;
            _auditEndDate = DateTime.MinValue;
            _bookStockDate = DateTime.MinValue;
            _status = string.Empty;
            _stockPoint = null;
        }
    }
}
