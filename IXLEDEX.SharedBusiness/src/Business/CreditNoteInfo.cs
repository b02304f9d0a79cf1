/*
 * A read-only credit note filled from the V_BILLCN view. Each static Get creates an instance
 * through the private constructor and filters the view. It passes the first row found to
 * LoadCreditNoteToLoadInformation, which copies the columns into the fields and sets HasValue. If
 * nothing matches, HasValue is not set by this code, so callers test it. The number lookup and the
 * id-with-bill-type lookup limit results by an expiry window from policy settings, chosen by bill
 * type; only the number lookup retries without its conditions.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using Microsoft.Practices.Unity;
using VeldeBex;

using VeldeBex.Types;
using VeldeBex.Core;

using VeldeBex.Security.Business;
using NPOS.Types;
using POSOrder = NPOS.Types.POSOrder;

namespace IXLEDEX.SharedBusiness.Business
{
    public class CreditNoteInfo : InfoObjectBase
    {
        private int _posBillCNId;
        private int _CNIBillId;
        private string _CNNo;
        private string _customerName;
        private string _remarks;
        private string _CNIBillNo;
        private string _CNIBillType;
        private string _customerId;
        private bool _isGlobalCN;
        private string _POSBillGlobalCNId;
        private string _POSBillGlobalCNNo;
        private string _encryptedOTP;
        private bool _isDownloaded;
        private DateTime _CNDate;
        private decimal _amount;
        private bool _isReceived;
        private long _timestamp;
        /// <summary>
        /// Filled through a separate POSOrderInfo lookup, both on reset and on load.
        /// </summary>
        private POSOrder.POSOrderInfo _posOrder;
        /// <summary>
        /// Starts empty because the loader sets it only when the row has a CNRBillNo column.
        /// </summary>
        private string _CNRBillNo = string.Empty;
        /// <summary>
        /// Stays 0 when the row has no CNIStoreId column.
        /// </summary>
        private int _CNIStoreId;

        #region Properties
        public int POSBillCNId
        {
            get { return _posBillCNId; }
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

        public DateTime CNDate
        {
            get { return _CNDate; }
        }

        public decimal Amount
        {
            get { return _amount; }
        }

        public bool IsReceived
        {
            get { return _isReceived; }
        }

        public bool IsGlobalCN
        {
            get { return _isGlobalCN; }
        }

        public string POSBillGlobalCNId
        {
            get { return _POSBillGlobalCNId; }
        }

        /// <summary>
        /// The global id of the credit note (the same as POSBillGlobalCNId).
        /// </summary>
        public string GlobalCNId
        {
            get { return _POSBillGlobalCNId; }
        }

        /// <summary>
        /// The number of the bill in which the credit note was received; empty while it is open.
        /// </summary>
        public string CNRBillNo
        {
            get { return _CNRBillNo; }
        }

        /// <summary>
        /// The store that issued the credit note.
        /// </summary>
        public int CNIStoreId
        {
            get { return _CNIStoreId; }
        }

        public string POSBillGlobalCNNo
        {
            get { return _POSBillGlobalCNNo; }
        }

        public bool IsDownloaded
        {
            get { return _isDownloaded; }
        }

        public long DataVersion
        {
            // Read from the row's DataVersion column as a 64-bit value.
            get { return _timestamp; }
        }

        public POSOrder.POSOrderInfo POSOrder
        {
            get { return _posOrder; }
        }

        public string EncryptedOTP
        {
            get { return _encryptedOTP; }
        }
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Only allow to get an existing credit note!
        /// </summary>
        private CreditNoteInfo()
        {
        }
        #endregion

        protected override void Reset_Values()
        {
            _posBillCNId = 0;
            _customerId = "";
            _CNIBillId = 0;
            _CNNo = "";
            _customerName = "";
            _remarks = "";
            _CNIBillNo = "";
            // An unloaded note reports the current time as its date, not a minimum date.
            _CNDate = DateTime.Now;
            _amount = 0.00M;
            _isReceived = false;
            _timestamp = 0;
            _CNIBillType = string.Empty;
            _isDownloaded = false;
            _isGlobalCN = false;

            _POSBillGlobalCNId = string.Empty;
            _POSBillGlobalCNNo = string.Empty;
            _POSBillGlobalCNId = string.Empty;
            _POSBillGlobalCNNo = string.Empty;
            // The order is reset by asking POSOrderInfo.Get for id -1 instead of setting it to
            // null.
            _posOrder = NPOS.Types.POSOrder.POSOrderInfo.Get(-1);
            _encryptedOTP = string.Empty;
        }

        public static CreditNoteInfo Get(string creditNoteNo, SourceBillType billType)
        {
            CreditNoteInfo creditNote = new CreditNoteInfo();
            // A null or empty number returns the unloaded instance without querying.
            if (string.IsNullOrEmpty(creditNoteNo))
                return creditNote;

            DataAccessBaseSQL objAccess = new DataAccessBaseSQL();

            DataSet dsCreditNote = null;
            int expiryDays = 0;
            // Quotes are doubled so the number can sit inside the string literal of the filter.
            string safeCreditNoteNo = creditNoteNo.Replace("'", "''");

            // POS bills and other bill types read separate policy keys; a missing or non-numeric
            // setting falls back to 0.
            if (billType == SourceBillType.POS)
                expiryDays = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("CreditNoteExpiryDays"), 0);
            else
                expiryDays = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("CreditNoteExpiryDaysOthers"), 0);

                // A positive value adds a datediff window, which counts day boundaries. With 30, a
                // note dated 30 days ago still matches and one dated 31 days ago does not. Zero or
                // less drops the window. Both queries accept only notes not yet received, newest
                // id first, so Rows[0] is the latest such note.
                if (expiryDays > 0)
                    dsCreditNote = objAccess.GetDataSet("V_BILLCN", null,
                    new FilterCriteria("CNNo = '" + safeCreditNoteNo + "' and IsReceived = 0" + " and datediff(Day,CNDate,getdate()) <=" + expiryDays),
                    new SortOrder("POSBillCNId desc"));
                else
                    dsCreditNote = objAccess.GetDataSet("V_BILLCN", null,
                    new FilterCriteria("CNNo = '" + safeCreditNoteNo + "' and IsReceived = 0"),
                    new SortOrder("POSBillCNId desc"));

                //if no record found try again to get credit note regardless expiry days
                if (dsCreditNote.Tables[0].Rows.Count > 0)
                    LoadCreditNoteToLoadInformation(creditNote, dsCreditNote.Tables[0].Rows[0], objAccess);
                else
                {
                    // The retry drops both the received and the expiry conditions, so a received
                    // or expired note is still loaded; the caller must check IsReceived and
                    // CNDate. With no sort, the row taken is whichever the database returns first.
                    dsCreditNote = objAccess.GetDataSet("V_BILLCN", null,
                    new FilterCriteria("CNNo = '" + safeCreditNoteNo + "'"),
                    null);

                    if (dsCreditNote.Tables[0].Rows.Count > 0)
                        LoadCreditNoteToLoadInformation(creditNote, dsCreditNote.Tables[0].Rows[0], objAccess);
                }
            return creditNote;
        }

        /// <summary>
        /// Reads the credit note by id whether it is open, received or expired; the caller checks
        /// IsReceived and the expiry.
        /// </summary>
        public static CreditNoteInfo Get(int creditNoteId)
        {
            CreditNoteInfo creditNote = new CreditNoteInfo();
            if (creditNoteId == 0)
                return creditNote;

            DataAccessBaseSQL objAccess = new DataAccessBaseSQL();
            // No received or expiry filter applies here; the id alone selects the row.
            DataSet dsHeader = objAccess.GetDataSet("V_BILLCN", null,
                new FilterCriteria("POSBillCNId = " + creditNoteId), null);

            if (dsHeader.Tables[0].Rows.Count > 0)
                LoadCreditNoteToLoadInformation(creditNote, dsHeader.Tables[0].Rows[0], objAccess);

            return creditNote;
        }

        /// <summary>
        /// Uses the same expiry rules as the lookup by number but has no retry. A received or
        /// expired note therefore comes back unloaded, with HasValue not set.
        /// </summary>
        public static CreditNoteInfo Get(int creditNoteId, SourceBillType billType)
        {
            CreditNoteInfo creditNote = new CreditNoteInfo();
            if (creditNoteId == 0)
                return creditNote;

            DataAccessBaseSQL objAccess = new DataAccessBaseSQL();

            DataSet dsHeader = null;
            int expiryDays = 0;
            if (billType == SourceBillType.POS)
                expiryDays = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("CreditNoteExpiryDays"), 0);
            else
                expiryDays = DBValueToCLRConverter.ToInt(PolicySettingReader.Read("CreditNoteExpiryDaysOthers"), 0);

            // With 0 days configured, every unreceived note with this id matches, whatever its
            // age.
            if (expiryDays > 0)
                dsHeader = objAccess.GetDataSet("V_BILLCN", null,
                new FilterCriteria("POSBillCNId = " + creditNoteId + " and IsReceived = 0" + " and datediff(Day,CNDate,getdate()) <=" + expiryDays),
                new SortOrder("POSBillCNId desc"));
            else
                dsHeader = objAccess.GetDataSet("V_BILLCN", null,
                new FilterCriteria("POSBillCNId = " + creditNoteId + " and IsReceived = 0"),
                new SortOrder("POSBillCNId desc"));

            if (dsHeader.Tables[0].Rows.Count > 0)
                LoadCreditNoteToLoadInformation(creditNote, dsHeader.Tables[0].Rows[0], objAccess);

            return creditNote;
        }
        /// <summary>
        /// Copies each column into its field, replacing null values with the given defaults: empty
        /// strings, 0, or the current time for CNDate.
        /// </summary>
        private static void LoadCreditNoteToLoadInformation(CreditNoteInfo crNoteToLoad, DataRow crNoteToLoadRow, DataAccessBaseSQL DAL)
        {
            crNoteToLoad._posBillCNId = DBValueToCLRConverter.ToInt(crNoteToLoadRow["POSBillCNId"], 0);
            crNoteToLoad._customerId = DBValueToCLRConverter.ToString(crNoteToLoadRow["CustomerId"], "");
            // CNIBillId and CNIBillNo come from the CNIPOSBillId and CNIPOSBillNo columns.
            crNoteToLoad._CNIBillId = DBValueToCLRConverter.ToInt(crNoteToLoadRow["CNIPOSBillId"], 0);
            crNoteToLoad._CNNo = DBValueToCLRConverter.ToString(crNoteToLoadRow["CNNo"], "");
            crNoteToLoad._customerName = DBValueToCLRConverter.ToString(crNoteToLoadRow["CustomerName"], "");
            crNoteToLoad._remarks = DBValueToCLRConverter.ToString(crNoteToLoadRow["Remarks"], "");
            crNoteToLoad._CNIBillNo = DBValueToCLRConverter.ToString(crNoteToLoadRow["CNIPOSBillNo"], "");
            crNoteToLoad._CNIBillType = DBValueToCLRConverter.ToString(crNoteToLoadRow["CNIBillType"], "");
            // A null POSOrderId becomes 0, and that id is still looked up.
            crNoteToLoad._posOrder = NPOS.Types.POSOrder.POSOrderInfo.Get(DBValueToCLRConverter.ToInt(crNoteToLoadRow["POSOrderId"], 0));
            crNoteToLoad._CNDate = DBValueToCLRConverter.ToDateTime(crNoteToLoadRow["CNDate"], DateTime.Now);
            crNoteToLoad._amount = DBValueToCLRConverter.ToDecimal(crNoteToLoadRow["Amount"], 0.0M);
            crNoteToLoad._isReceived = DBValueToCLRConverter.ToBoolean(crNoteToLoadRow["IsReceived"]);
            crNoteToLoad._isGlobalCN = DBValueToCLRConverter.ToBoolean(crNoteToLoadRow["IsGlobalCN"]);
            crNoteToLoad._isDownloaded = DBValueToCLRConverter.ToBoolean(crNoteToLoadRow["IsDownloaded"]);
            // The global id and number come from the GlobalPOSBillCNId and GlobalPOSBillCNNo
            // columns; GlobalCNId returns the same field as POSBillGlobalCNId.
            crNoteToLoad._POSBillGlobalCNId = DBValueToCLRConverter.ToString(crNoteToLoadRow["GlobalPOSBillCNId"], "");
            crNoteToLoad._POSBillGlobalCNNo = DBValueToCLRConverter.ToString(crNoteToLoadRow["GlobalPOSBillCNNo"], "");
            crNoteToLoad._timestamp = DBValueToCLRConverter.ToInt64(crNoteToLoadRow["DataVersion"], 0);
            // EncryptedOTP holds the OTPCode column exactly as read; nothing here decodes it.
            crNoteToLoad._encryptedOTP = DBValueToCLRConverter.ToString(crNoteToLoadRow["OTPCode"], "");
            // These two columns are optional. Without them, the fields keep their current values
            // (empty and 0 on a fresh instance), so rows from results lacking them still load.
            if (crNoteToLoadRow.Table.Columns.Contains("CNRBillNo"))
                crNoteToLoad._CNRBillNo = DBValueToCLRConverter.ToString(crNoteToLoadRow["CNRBillNo"], "");
            if (crNoteToLoadRow.Table.Columns.Contains("CNIStoreId"))
                crNoteToLoad._CNIStoreId = DBValueToCLRConverter.ToInt(crNoteToLoadRow["CNIStoreId"], 0);

            // Set after every field is copied, so an exception in any step above leaves it unset.
            crNoteToLoad.HasValue = true;
        }
    }
}
