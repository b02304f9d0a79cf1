/*
 * Loads one debit note by id into an info object built on InfoObjectBase. Get resolves
 * IInvoiceDataAccess from the Unity container, queries debit notes with a filter on POSBillDNId,
 * and copies the first returned row into the private fields through DBValueToCLRConverter, which
 * supplies defaults for missing values. When the note's DNABillType is POSBILL, a second query
 * fetches the invoice with that bill id to fill DNABillNo. HasValue becomes true only after a row
 * is found, so callers can tell a loaded note from an empty one.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.DataAccess;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Exposes only getters; all state is written by Get or Reset_Values.
    /// </summary>
    public class DebitNoteInfo : InfoObjectBase
    {
        private int _posBillDNId;
        private int _DNIBillId;
        /// <summary>
        /// Null when the note has no adjusting bill; IsAdjusted is derived from this.
        /// </summary>
        private int? _DNABillId;
        private string _customerId;
        private string _DNNo;
        private string _customerName;
        private string _remarks;
        private string _DNIBillNo;
        /// <summary>
        /// Set by Get only for POSBILL adjusting bills; for other types Get leaves it unassigned.
        /// </summary>
        private string _DNABillNo;
        private string _DNIBillType;
        private string _DNABillType;

        private DateTime _DNDate;
        private DateTime? _DNADate;
        private decimal _amount;

        private bool _isAdjusted;

        /// <summary>
        /// Row version read from the DataVersion column and exposed as DataVersion.
        /// </summary>
        private long _timestamp;

        public int POSBillDNId
        {
            get { return _posBillDNId; }
        }

        public string CustomerId
        {
            get { return _customerId; }
        }
        
        public string DNIBillType
        {
            get { return _DNIBillType; }
        }

        public int DNIBillId
        {
            get { return _DNIBillId; }
        }

        public string DNABillType
        {
            get { return _DNABillType; }
        }

        public int? DNABillId
        {
            get { return _DNABillId; }
        }
        public string DNNo
        {
            get { return _DNNo; }
        }

        public string CustomerName
        {
            get { return _customerName; }
        }

        public string Remarks
        {
            get { return _remarks; }
        }

        public string DNIBillNo
        {
            get { return _DNIBillNo; }
        }

        public string DNABillNo
        {
            get { return _DNABillNo; }
        }

        public DateTime DNDate
        {
            get { return _DNDate; }
        }

        public DateTime? DNADate
        {
            get { return _DNADate; }
        }

        public decimal Amount
        {
            get { return _amount; }
        }

        public bool IsAdjusted
        {
            get { return _isAdjusted; }
        }

        public long DataVersion
        {
            get { return _timestamp; }
        }
        /// <summary>
        /// Sets the empty defaults: zero ids, empty strings, null optional values, and the current
        /// time as DNDate.
        /// </summary>
        protected override void Reset_Values()
        {
            _posBillDNId = 0;
            _customerId = "";
            _DNIBillId = 0;
            _DNABillId = null;
            _DNNo = "";
            _customerName = "";
            _remarks = "";
            _DNIBillNo = "";
            _DNABillNo = "";
            _DNDate = DateTime.Now;
            _DNADate = null;
            _amount = 0.00m;
            _isAdjusted = false;

            _timestamp = 0;

            _DNIBillType = string.Empty;
            _DNABillType = string.Empty;

        }

        /// <summary>
        /// An id of 0 returns the new object without touching the database; any other id runs the
        /// query, and HasValue is set only if a row matches.
        /// </summary>
        public static DebitNoteInfo Get(int posBillDNId)
        {
            DebitNoteInfo debitNoteInfo = new DebitNoteInfo();

            if (posBillDNId == 0)
                return debitNoteInfo;

            IInvoiceDataAccess posDAL = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();

            // The filter is built by appending the integer id, so 42 gives "POSBillDNId = 42";
            // only the first row of the first table is read.
            DataSet dsDebitNote = posDAL.GetDebitNotes(null, new FilterCriteria("POSBillDNId = " + posBillDNId), null);
            if (dsDebitNote.Tables[0].Rows.Count > 0)
            {
                debitNoteInfo._posBillDNId = DBValueToCLRConverter.ToInt(dsDebitNote.Tables[0].Rows[0]["POSBillDNId"], 0);
                debitNoteInfo._customerId = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["CustomerId"], "");
                debitNoteInfo._DNIBillId = DBValueToCLRConverter.ToInt(dsDebitNote.Tables[0].Rows[0]["DNIBillId"], 0);
                debitNoteInfo._DNABillId = DBValueToCLRConverter.ToNullableInt(dsDebitNote.Tables[0].Rows[0]["DNABillId"]);

                debitNoteInfo._DNNo = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["DNNo"], "");
                debitNoteInfo._customerName = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["CustomerName"], "");
                debitNoteInfo._remarks = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["Remarks"], "");

                debitNoteInfo._DNIBillNo = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["DNIBillNo"], "");
                debitNoteInfo._DNIBillType = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["DNIBillType"], "");
                debitNoteInfo._DNABillType = DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["DNABillType"], "");
                // An exact, case-sensitive match on the raw column text decides whether the
                // adjusting bill number is looked up.
                if (DBValueToCLRConverter.ToString(dsDebitNote.Tables[0].Rows[0]["DNABillType"],"") == "POSBILL")
                {
                    DataSet dsInvoice = posDAL.GetInvoice(null, new FilterCriteria("POSBillId = " + debitNoteInfo._DNABillId), null);
                    // No matching invoice yields an empty bill number rather than an error.
                    if (dsInvoice.Tables[0].Rows.Count == 0)
                        debitNoteInfo._DNABillNo = string.Empty;
                    else
                        debitNoteInfo._DNABillNo = DBValueToCLRConverter.ToString(dsInvoice.Tables[0].Rows[0]["BillNo"], "");
                }

                // A null or unconvertible date falls back to the current time.
                debitNoteInfo._DNDate = DBValueToCLRConverter.ToDateTime(dsDebitNote.Tables[0].Rows[0]["DNDate"], DateTime.Now);
                debitNoteInfo._DNADate = DBValueToCLRConverter.ToNullableDateTime(dsDebitNote.Tables[0].Rows[0]["DNADate"]);

                debitNoteInfo._amount = DBValueToCLRConverter.ToDecimal(dsDebitNote.Tables[0].Rows[0]["Amount"], 0.00m);

                // IsAdjusted is not read from a column: a note counts as adjusted exactly when
                // DNABillId came back non-null.
                debitNoteInfo._isAdjusted = debitNoteInfo._DNABillId.HasValue;

                debitNoteInfo._timestamp = DBValueToCLRConverter.ToInt64(dsDebitNote.Tables[0].Rows[0]["DataVersion"], 0);

                debitNoteInfo.HasValue = true;
            }

            return debitNoteInfo;
        }

        private DebitNoteInfo()
        {
        }
    }
}
