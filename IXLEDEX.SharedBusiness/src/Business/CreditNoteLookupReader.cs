/*
 * Builds a credit-note lookup grid from one of two sources chosen at construction: local notes,
 * read through GetCreditNotes with a SQL filter built from the bill type and an optional customer
 * condition, or global notes, read through GetCreditNoteWeb, whose failure flag becomes a
 * BLLException. The constructor captures the customer condition, bill type and global flag, and
 * both DisplayName and GetData branch on that flag, so one instance serves one source. GetData()
 * delegates to GetData(false). With selection, GetData first adds a Boolean Selected column, then
 * marks columns with captions, visibility and widths for the lookup form. A global result is also
 * kept in the public dstGlobalCRNotes field.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using VeldeBex.Core;

namespace IXLEDEX.SharedBusiness.Business
{
    /// <summary>
    /// Business logic for fetching data and display lookup for Credit Notes
    /// </summary>
    public class CreditNoteLookupReader : ILookupReader
    {
        private SharedDataAccess _DAL;
        /// <summary>
        /// SQL condition text. In the local filters it is added after " and "; for global notes it
        /// is the whole filter. Null or empty means only notes with no customer (CustomerId is
        /// null) are listed.
        /// </summary>
        private String _customerFilterCriteria;
        /// <summary>
        /// Only compared with SourceBillType.Refund in the local branch. Refund leaves out the
        /// POSOrderId is null condition that every other bill type adds.
        /// </summary>
        private SourceBillType _billType;
        /// <summary>
        /// Chooses the source for both DisplayName and GetData. It is set only in the constructor,
        /// so it stays fixed for an instance.
        /// </summary>
        private bool _isGlobalCRNote;
        /// <summary>
        /// Public. It is replaced by the returned set each time GetData reads global notes. The
        /// local branch never touches it, so it keeps the last global result.
        /// </summary>
        public DataSet dstGlobalCRNotes;
        
        /// <summary>
        /// Constructor for the Business Logic
        /// </summary>
        public CreditNoteLookupReader(String customerFilterCriteria, SourceBillType typeOfBill, bool isGlobalCRNote)
        {
            _DAL = new SharedDataAccess();
            _customerFilterCriteria = customerFilterCriteria;
            _billType = typeOfBill;
            _isGlobalCRNote = isGlobalCRNote;
            // Starts as an empty DataSet so the field is not null before any global read.
            dstGlobalCRNotes = new DataSet();
        }

        /// <summary>
        /// Returns the DataPanel height
        /// </summary>
        public int LookupFormHeight
        {
            get 
            {
                return 400;
            }
        }

        /// <summary>
        /// Returns the DataPanel width
        /// </summary>
        public int LookupFormWidth
        {
            get 
            {
                return 400;
            }
        }

        /// <summary>
        /// Returns the window title
        /// </summary>
        public string DisplayName
        {
            get 
            {
                // The title follows the global flag; for example, false gives "Local Credit Note
                // Lookup".
                if (!_isGlobalCRNote)
                    return "Local Credit Note Lookup";
                else
                    return "Global Credit Note Lookup";
            }
        }

        /// <summary>
        /// Gets the credit note data and returns it
        /// </summary>
        /// <returns></returns>
        public DataSet GetData()
        {
            // The plain overload returns the grid without the Selected check-box column.
            return GetData(false);
        }

        /// <summary>
        /// Gets the credit note data and return with Selection option.
        /// </summary>
        /// <param name="withSelection">true to show the Selection Checkbox otherwise false</param>
        /// <returns></returns>
        public DataSet GetData(bool withSelection)
        {
            // Replaced by whichever query branch runs below.
            DataSet dst = new DataSet();

            // Local branch: every local filter starts with ISGlobalCN = 0 and IsReceived = 0.
            if (!_isGlobalCRNote)
            {
                // Refund and non-Refund differ only in that non-Refund also requires POSOrderId is
                // null.
                if (_billType == SourceBillType.Refund)
                {
                    // The customer condition is joined with " and ", so it must be a complete SQL
                    // condition. For example, "CustomerId = 5" gives "ISGlobalCN = 0 and
                    // IsReceived = 0 and CustomerId = 5". All four local queries request the same
                    // twelve columns, sorted by CNNo.
                    if (!String.IsNullOrEmpty(_customerFilterCriteria))
                        dst = _DAL.GetCreditNotes(new ColumnList("POSBillCNId", "CNNo", "CNDate", "CustomerId", "CustomerName", "IsGlobalCN", "GlobalPOSBillCNId", "GlobalPOSBillCNNo", "IsDownloaded",
                                                                "CNIPOSBillNo", "CNIBillTypeDisplay", "OTPCode"),
                                            new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and " + _customerFilterCriteria), new SortOrder("CNNo"));
                    else
                        dst = _DAL.GetCreditNotes(new ColumnList("POSBillCNId", "CNNo", "CNDate", "CustomerId", "CustomerName", "IsGlobalCN", "GlobalPOSBillCNId", "GlobalPOSBillCNNo", "IsDownloaded",
                                                                "CNIPOSBillNo", "CNIBillTypeDisplay", "OTPCode"),
                                                new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and CustomerId is null"), new SortOrder("CNNo"));
                }
                else
                {
                    // Same pair of queries as for Refund, with POSOrderId is null placed before
                    // the customer part.
                    if (!String.IsNullOrEmpty(_customerFilterCriteria))
                        dst = _DAL.GetCreditNotes(new ColumnList("POSBillCNId", "CNNo", "CNDate", "CustomerId", "CustomerName", "IsGlobalCN", "GlobalPOSBillCNId", "GlobalPOSBillCNNo", "IsDownloaded",
                                                                "CNIPOSBillNo", "CNIBillTypeDisplay", "OTPCode"),
                                            new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and POSOrderId is null and " + _customerFilterCriteria), new SortOrder("CNNo"));
                    else
                        dst = _DAL.GetCreditNotes(new ColumnList("POSBillCNId", "CNNo", "CNDate", "CustomerId", "CustomerName", "IsGlobalCN", "GlobalPOSBillCNId", "GlobalPOSBillCNNo", "IsDownloaded",
                                                                "CNIPOSBillNo", "CNIBillTypeDisplay", "OTPCode"),
                                                new FilterCriteria("ISGlobalCN = 0 and IsReceived = 0 and POSOrderId is null and CustomerId is null"), new SortOrder("CNNo"));
                }


                // The check-box column is added to the fetched table and then moved to ordinal 0,
                // so it becomes the first grid column and every fetched column shifts one place
                // right.
                if (withSelection)
                {
                    DataColumn selectCol = new DataColumn("Selected", typeof(Boolean));
                    selectCol.DefaultValue = 0;
                    dst.Tables[0].Columns.Add(selectCol);
                    dst.Tables[0].Columns["Selected"].SetOrdinal(0);
                }

                // Captions name the columns the grid shows. POSBillCNId gets one even though it is
                // marked hidden below.
                Utilities.AddColumnProperty(dst.Tables[0], "POSBillCNId", ExtendedColumnProperties.Caption, "Id.");
                Utilities.AddColumnProperty(dst.Tables[0], "CNNo", ExtendedColumnProperties.Caption, "Credit Note Number");
                Utilities.AddColumnProperty(dst.Tables[0], "CNIPOSBillNo", ExtendedColumnProperties.Caption, "Ref.Bill");
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillTypeDisplay", ExtendedColumnProperties.Caption, "Type");
                Utilities.AddColumnProperty(dst.Tables[0], "CNDate", ExtendedColumnProperties.Caption, "Credit Note Date");
                Utilities.AddColumnProperty(dst.Tables[0], "CustomerName", ExtendedColumnProperties.Caption, "Customer");

                // Visible false marks columns the grid should not display. Ids, flags and OTPCode
                // are hidden here.
                Utilities.AddColumnProperty(dst.Tables[0], "POSBillCNId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CustomerId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsGlobalCN", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "GlobalPOSBillCNId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "GlobalPOSBillCNNo", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsDownloaded", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIPOSBillID", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillType", ExtendedColumnProperties.Visible, false);
                // The local grid shows the reference bill number and the bill type. The global
                // branch instead hides the type and shows the issuing site and issued bill number.
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillTypeDisplay", ExtendedColumnProperties.Visible, true);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIPOSBillNo", ExtendedColumnProperties.Visible, true);
                Utilities.AddColumnProperty(dst.Tables[0], "DataVersion", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNRAdjAmount", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "POSOrderId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsReceived", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "PendingAmount", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "OrderNo", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIStoreId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillNo", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "Remarks", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "OTPCode", ExtendedColumnProperties.Visible, false);


                //style width
                Utilities.AddColumnProperty(dst.Tables[0], "CNNo", ExtendedColumnProperties.WidthInPercentage, 40); 
                Utilities.AddColumnProperty(dst.Tables[0], "CNDate", ExtendedColumnProperties.WidthInPercentage, 40);
                // Number, date and customer get 40 each; Amount, reference bill and type get 30
                // each.
                Utilities.AddColumnProperty(dst.Tables[0], "CustomerName", ExtendedColumnProperties.WidthInPercentage, 40);
                Utilities.AddColumnProperty(dst.Tables[0], "Amount", ExtendedColumnProperties.WidthInPercentage, 30);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIPOSBillNo", ExtendedColumnProperties.WidthInPercentage, 30);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillTypeDisplay", ExtendedColumnProperties.WidthInPercentage, 30);
            }

            else
            {
                // Out values filled by GetCreditNoteWeb: a success flag, and a message used as the
                // exception text when the flag is false.
                bool retVal = false;
                String msg = String.Empty; 

                if (!String.IsNullOrEmpty(_customerFilterCriteria))
                {
                    // For global notes the customer condition is the entire filter, with no
                    // ISGlobalCN or IsReceived terms added here. No column list is passed, so the
                    // columns come from GetCreditNoteWeb.
                    dst = _DAL.GetCreditNoteWeb(new FilterCriteria(_customerFilterCriteria), new SortOrder("CNNo"), out retVal, out msg);
                    // A failed read stops here with the returned message, before any column
                    // settings and before dstGlobalCRNotes is updated.
                    if (!retVal)
                        throw new BLLException(msg);
                }

                else
                {
                    // Without a customer condition, only global notes whose CustomerId is null are
                    // requested.
                    dst = _DAL.GetCreditNoteWeb(new FilterCriteria("CustomerId is null"), new SortOrder("CNNo"), out retVal, out msg);
                    if (!retVal)
                        throw new BLLException(msg);
                }

                // Same Selected insertion as the local branch: added to the fetched table, then
                // moved to the first position.
                if (withSelection)
                {
                    DataColumn selectCol = new DataColumn("Selected", typeof(Boolean));
                    selectCol.DefaultValue = 0;
                    dst.Tables[0].Columns.Add(selectCol);
                    dst.Tables[0].Columns["Selected"].SetOrdinal(0);
                }

                // Global captions add IssuedSiteName and CNIBillNo. CustomerName gets a caption
                // but is hidden below.
                Utilities.AddColumnProperty(dst.Tables[0], "POSBillCNId", ExtendedColumnProperties.Caption, "Id.");
                Utilities.AddColumnProperty(dst.Tables[0], "CNNo", ExtendedColumnProperties.Caption, "Credit Note Number");
                Utilities.AddColumnProperty(dst.Tables[0], "CNDate", ExtendedColumnProperties.Caption, "Credit Note Date");
                Utilities.AddColumnProperty(dst.Tables[0], "IssuedSiteName", ExtendedColumnProperties.Caption, "Issued Site name");
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillNo", ExtendedColumnProperties.Caption, "Issued Bill number");
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillTypeDisplay", ExtendedColumnProperties.Caption, "Type");
                Utilities.AddColumnProperty(dst.Tables[0], "CustomerName", ExtendedColumnProperties.Caption, "Customer");

                // Compared with the local list, the global visibility list also hides the lock,
                // void and CUID columns.
                Utilities.AddColumnProperty(dst.Tables[0], "POSBillCNId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CustomerId", ExtendedColumnProperties.Visible, false);
                // Unlike the local grid, the customer name is hidden here, since the filter
                // already limits the rows to one customer or to notes with no customer.
                Utilities.AddColumnProperty(dst.Tables[0], "CustomerName", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsGlobalCN", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IssuedSiteName", ExtendedColumnProperties.Visible, true);
                Utilities.AddColumnProperty(dst.Tables[0], "GlobalPOSBillCNId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "GlobalPOSBillCNNo", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsDownloaded", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIPOSBillID", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillType", ExtendedColumnProperties.Visible, false);
                // The bill type is shown only in the local grid; here the issued bill number is
                // shown instead.
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillTypeDisplay", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillNo", ExtendedColumnProperties.Visible, true);
                Utilities.AddColumnProperty(dst.Tables[0], "DataVersion", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNRAdjAmount", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "POSOrderId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsReceived", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "PendingAmount", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "OrderNo", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIStoreId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "Remarks", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsLocked", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "LockedBy", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "LockedOn", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "IsVoid", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIStoreId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIPOSBillId", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "LockedCUID", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "CNICUID", ExtendedColumnProperties.Visible, false);
                Utilities.AddColumnProperty(dst.Tables[0], "OTPCode",ExtendedColumnProperties.Visible,false);


                //style width
                Utilities.AddColumnProperty(dst.Tables[0], "CNNo", ExtendedColumnProperties.WidthInPercentage, 40);
                // Number, date and issuing site get 40 each; Amount and issued bill number get 30
                // each.
                Utilities.AddColumnProperty(dst.Tables[0], "CNDate", ExtendedColumnProperties.WidthInPercentage, 40);
                Utilities.AddColumnProperty(dst.Tables[0], "IssuedSiteName", ExtendedColumnProperties.WidthInPercentage, 40);
                Utilities.AddColumnProperty(dst.Tables[0], "Amount", ExtendedColumnProperties.WidthInPercentage, 30);
                Utilities.AddColumnProperty(dst.Tables[0], "CNIBillNo", ExtendedColumnProperties.WidthInPercentage, 30);
                
                // Stores the same DataSet object that is returned, so later changes the caller
                // makes to it also show in this field.
                dstGlobalCRNotes = dst;
            }

            // For local notes this is the set from GetCreditNotes; for global notes the same
            // object is also held in dstGlobalCRNotes.
            return dst;
        }
    }
}
