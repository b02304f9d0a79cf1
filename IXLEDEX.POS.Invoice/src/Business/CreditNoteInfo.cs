/*
 * Loads one credit note from the database through the invoice data access layer and exposes its
 * stored columns as read-only properties. Instances come only from the two static Get overloads,
 * one filtering by POSBillCNId and one by CNNo; each resolves IInvoiceDataAccess from the Unity
 * container, runs one filtered query, copies the first matching row into the private fields, and
 * sets HasValue. The string overload also reads the CNR columns, derives IsReceived from them and,
 * for "POSBILL" types, runs a second query to find the bill number. The integer overload instead
 * reads the store id, the global id and IsReceived straight from their columns.
 */
using System;
using System.Linq;
using System.Data;

using VeldeBex;
using VeldeBex.Core;

using Microsoft.Practices.Unity;

using IXLEDEX.POS.Invoice;
using IXLEDEX.POS.Invoice.DataAccess;

namespace IXLEDEX.POS.Invoice.Business
{
    /// <summary>
    /// Read-only record built on InfoObjectBase; its private fields are written only by
    /// Reset_Values and the static Get methods, and HasValue tells a loaded record from an empty
    /// one.
    /// </summary>
    public class CreditNoteInfo : InfoObjectBase
	{

        #region private members ------------------------ private members ----

        // Declare the member variables of the class


        int _posBillCNId;
        /// <summary>
        /// _CNIBillId is a plain int, while _CNRBillId, _posOrderId and _CNRDate are nullable, so a
        /// credit note can exist with no CNR bill or order attached.
        /// </summary>
        int _CNIBillId;
        int? _CNRBillId;
        int? _posOrderId;


        string _customerId;
        string _CNNo;
        string _customerName;
        string _remarks;
        string _CNIBillNo;
        string _CNRBillNo;
        string _CNIBillType;
        string _CNRBillType;
        string _orderNo;

        DateTime _CNDate;
        DateTime? _CNRDate;
        decimal _amount;
        decimal _cnrAdjAmount;
        decimal _pendingAmount;
        bool _isReceived;
        /// <summary>
        /// Filled from the DataVersion column through ToInt64 and exposed as the DataVersion
        /// property.
        /// </summary>
        long _timestamp;
        string _globalCreditNoteId;
        int _CNIStoreId;

        #endregion

        #region constructor ------------------------ constructor ----

        /// <summary>
        /// Private, so callers cannot build an instance directly and must go through Get(int) or
        /// Get(string).
        /// </summary>
        private CreditNoteInfo()
        {
        }

        #endregion

        #region public properties ------------------------ public properties ----

        public int POSBillCNId
        {
            get { return _posBillCNId; }
        }

        public string GlobalCNId
        {
            get { return _globalCreditNoteId; }
        }

        public string CustomerId
        {
            get { return _customerId; }
        }

        public string CNIBillType
        {
            get { return _CNIBillType; }
        }

        public int CNIBillId
        {
            get { return _CNIBillId; }
        }
        
        public int CNIStoreId
        {
            get { return _CNIStoreId; }
        }

        public string CNRBillType
        {
            get { return _CNRBillType; }
        }

        public int? CNRBillId
        {
            get { return _CNRBillId; }
        }

        public int? POSOrderId
        {
            get { return _posOrderId; }
        }


        public string CNNo
        {
            get { return _CNNo; }
        }

        public string CustomerName
        {
            get { return _customerName; }
        }

        public string Remarks
        {
            get { return _remarks; }
        }

        public string CNIBillNo
        {
            get { return _CNIBillNo; }
        }

        public string CNRBillNo
        {
            get { return _CNRBillNo; }
        }

        public DateTime CNDate
        {
            get { return _CNDate; }
        }

        public DateTime? CNRDate
        {
            get { return _CNRDate; }
        }

        public string OrderNo
        {
            get { return _orderNo; }
        }

        public decimal Amount
        {
            get { return _amount; }
        }

        public decimal CNRAdjAmount
        {
            get { return _cnrAdjAmount; }
        }

        public decimal PendingAmount
        {
            get { return _pendingAmount; }
        }

        public bool IsReceived
        {
            get { return _isReceived; }
        }

        public long DataVersion
        {
            get { return this._timestamp; }
        }

        #endregion

        #region protected & private methods ------------------------ protected & private methods ----

        /// <summary>
        /// Gives every field its empty value: ids 0, nullable ids and CNRDate null, strings empty,
        /// amounts zero and IsReceived false. _CNDate is set to the current local time rather than
        /// DateTime.MinValue.
        /// </summary>
        protected override void Reset_Values()
        {
            _posBillCNId = 0;
            _customerId = "";
            _CNIBillId = 0;
            _CNRBillId = null;
            _CNNo = "";
            _customerName = "";
            _remarks = "";
            _CNIBillNo = "";
            _CNRBillNo = "";
            _CNDate = DateTime.Now;
            _CNRDate = null;
            _amount = 0.00M;
            _isReceived = false;
            _timestamp = 0;

            _CNIBillType = string.Empty;
            _CNRBillType = string.Empty;
            _posOrderId = null;
            _orderNo = "";
            _cnrAdjAmount = 0;
            _pendingAmount = 0;
            _globalCreditNoteId = string.Empty;
            _CNIStoreId = 0;
        }
        
        #endregion

        #region public methods ------------------------ public methods ----

        /// <summary>
		/// Gets the credit note info from database
		/// </summary>
        /// <param name="posBillCNId">POSBillCNId of the credit note</param>
		/// <returns></returns>
		public static CreditNoteInfo Get(int posBillCNId)
		{
            CreditNoteInfo info = new CreditNoteInfo();
            // An id of 0 returns the new object without querying, and HasValue is not set to true
            // on this path.
            if (posBillCNId == 0) 
                return info;

            IInvoiceDataAccess invoiceData = Unity.Instance.Resolve<IInvoiceDataAccess>();

            // The filter is built by appending the integer, for example "POSBillCNId = 15". Only
            // the first returned row is read, so any further matches are ignored.
            DataSet ds = invoiceData.GetCreditNotes(null, new FilterCriteria("POSBillCNId = " + posBillCNId), null);
            if (ds.Tables[0].Rows.Count > 0)
            {
                info._posBillCNId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["POSBillCNId"]);
                info._customerId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CustomerId"]);
                // Column names differ from field names here: CNIPOSBillId feeds _CNIBillId,
                // CNIPOSBillNo feeds _CNIBillNo, and GlobalPOSBillCNId feeds _globalCreditNoteId.
                info._CNIBillId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["CNIPOSBillId"]);
                info._CNIStoreId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["CNIStoreId"]);
                info._CNNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNNo"]);
                info._customerName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CustomerName"]);
                info._remarks = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Remarks"]);
                info._CNIBillNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNIPOSBillNo"]);
                info._CNIBillType = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNIBillType"]);
                info._CNDate = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["CNDate"]);                
                info._amount = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Amount"]);
                // This overload reads IsReceived directly from its column, while Get(string)
                // derives it from whether CNRPOSBillId is null.
                info._isReceived = DBValueToCLRConverter.ToBoolean(ds.Tables[0].Rows[0]["IsReceived"]);
                info._timestamp = DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"]);
                //--for CN for returns
                info._posOrderId = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["POSOrderId"]);
                info._orderNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["OrderNo"]);
                info._cnrAdjAmount = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["CNRAdjAmount"]);
                info._pendingAmount = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["PendingAmount"]);
                // This overload fills CNIStoreId and the global id but does not read CNRPOSBillId,
                // CNRBillType or CNRDate, so those fields keep the values the constructor path
                // gave them.
                info._globalCreditNoteId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["GlobalPOSBillCNId"]);

                // HasValue is set to true only after a row has been copied; an empty result
                // returns the object without setting it.
                info.HasValue = true;
            }

            return info;
		}

        /// <summary>
		/// Gets the credit note info from database
		/// </summary>
        /// <param name="CNNo">CNNo of the credit note</param>
		/// <returns></returns>
		public static CreditNoteInfo Get(string CNNo)
		{
            CreditNoteInfo info = new CreditNoteInfo();
            // A null or empty CNNo returns the new object without querying.
            if (String.IsNullOrEmpty(CNNo)) 
                return info;

            IInvoiceDataAccess invoiceData = Unity.Instance.Resolve<IInvoiceDataAccess>();

            // Single quotes in the number are doubled before it is wrapped in quotes, so a CNNo of
            // O'B becomes the filter CNNo = 'O''B'.
            DataSet ds = invoiceData.GetCreditNotes(null, new FilterCriteria("CNNo = '" + CNNo.Replace("'", "''") + "'"), null);
            if (ds.Tables[0].Rows.Count > 0)
            {
                info._posBillCNId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["POSBillCNId"]);
                info._customerId = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CustomerId"]);
                info._CNIBillId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["CNIPOSBillId"]);
                // This is assigned before the POSBILL branch below, which uses _CNRBillId to build
                // its invoice filter, so the two steps must stay in this order.
                info._CNRBillId = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["CNRPOSBillId"]);
                info._CNNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNNo"]);
                info._customerName = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CustomerName"]);
                info._remarks = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["Remarks"]);
                info._CNIBillNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNIPOSBillNo"]);
                info._CNIBillType = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNIBillType"]);
                info._CNRBillType = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNRBillType"]);
               
                // A second query looks up the bill number only when CNRBillType is exactly
                // "POSBILL". For any other type, _CNRBillNo is not assigned in this method.
                if (DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["CNRBillType"]) == "POSBILL")
                {
                    DataSet dsCNRPOSBill = invoiceData.GetInvoice(null, new FilterCriteria("POSBillId = " + info._CNRBillId), null);
                    if (dsCNRPOSBill.Tables[0].Rows.Count == 0) //check whether the record exists in POSBill table or not.
                        info._CNRBillNo = string.Empty;
                    else
                        info._CNRBillNo = DBValueToCLRConverter.ToString(dsCNRPOSBill.Tables[0].Rows[0]["BillNo"]);
                }
                info._CNDate = DBValueToCLRConverter.ToDateTime(ds.Tables[0].Rows[0]["CNDate"]);
                info._CNRDate = DBValueToCLRConverter.ToNullableDateTime(ds.Tables[0].Rows[0]["CNRDate"]);
                info._amount = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["Amount"]);
                // IsReceived follows whether a CNR bill is linked. A CNRPOSBillId of 42 gives
                // true, and a database null becomes a null int and gives false.
                info._isReceived = info._CNRBillId == null ? false : true;
                info._timestamp = DBValueToCLRConverter.ToInt64(ds.Tables[0].Rows[0]["DataVersion"]);
                //--for CN for returns
                info._posOrderId = DBValueToCLRConverter.ToNullableInt(ds.Tables[0].Rows[0]["POSOrderId"]);
                info._orderNo = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["OrderNo"]);
                info._cnrAdjAmount = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["CNRAdjAmount"]);
                // Unlike Get(int), this overload does not read CNIStoreId or GlobalPOSBillCNId.
                info._pendingAmount = DBValueToCLRConverter.ToDecimal(ds.Tables[0].Rows[0]["PendingAmount"]);

                info.HasValue = true;
            }

            return info;
		}
	
        #endregion


	}
}
