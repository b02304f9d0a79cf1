/*
 * Reads and writes loyalty-card members and their benefits, and redeems or unlocks gift-voucher
 * leaves. Card and benefit changes run as stored procedures on POSDB, and reads go through the
 * shared GetDataSet helper against named views. Gift-voucher work runs on a second database
 * reached through AppContext.WebConnectionString. The multi-row voucher updates each share one
 * connection inside a TransactionScope, so a batch is applied in full or not at all. No method
 * keeps state between calls apart from the class's POSDB and _commandTimeout members.
 */
using System;
using VeldeBex;
using System.Data;
using System.Data.Common;
using VeldeBex.Core;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using RedeemGVDataTable = IXLEDEX.POS.Invoice.Business.POSBillItemCollection.RedeemGVDataTable;
using RedeemGVRow = IXLEDEX.POS.Invoice.Business.POSBillItemCollection.RedeemGVRow;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region Update LP Card
        public void UpdateLPCard(string cardNo, int? sequence, string salutation, string status, string FName, string MName, string LName, string profession, string religion, string gender,
         DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state,
         string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, int? validityInMonths,
         DateTime? validUpto, string remarks, int receiveMessage, string prefCommunicationMode)
        {
            string cmdText = "";
            Database db = POSDB;

            cmdText = @"spDxLPCardUpd";
            DbCommand cmd = db.GetStoredProcCommand(cmdText);

            // Condition parameters
            db.AddInParameter(cmd, "CardNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            // Sequence is nullable here, unlike SaveMember, where the insert path always supplies
            // a value.
            db.AddInParameter(cmd, "Seq", DbType.Int32, sequence);
            db.AddInParameter(cmd, "Salutation", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            db.AddInParameter(cmd, "Status", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(status));
            db.AddInParameter(cmd, "FName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(FName));
            db.AddInParameter(cmd, "MName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(MName));
            db.AddInParameter(cmd, "LName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LName));
            db.AddInParameter(cmd, "Profession", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            db.AddInParameter(cmd, "Religion", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(religion));
            db.AddInParameter(cmd, "Gender", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            db.AddInParameter(cmd, "DOB", DbType.DateTime, DOB);
            db.AddInParameter(cmd, "SpouseName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            db.AddInParameter(cmd, "DOA", DbType.DateTime, DOA);
            db.AddInParameter(cmd, "Address", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address));
            db.AddInParameter(cmd, "District", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(district));
            db.AddInParameter(cmd, "CIty", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(city));
            db.AddInParameter(cmd, "PIN", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(PIN));
            db.AddInParameter(cmd, "State", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(state));
            db.AddInParameter(cmd, "Country", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(country));
            db.AddInParameter(cmd, "Phone1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            db.AddInParameter(cmd, "Phone2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            db.AddInParameter(cmd, "Mobile", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            db.AddInParameter(cmd, "Email", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(email));
            db.AddInParameter(cmd, "Membersince", DbType.DateTime, memberSince);
            db.AddInParameter(cmd, "ValidityInMonths", DbType.Int32, validityInMonths);
            db.AddInParameter(cmd, "ValidUpto", DbType.DateTime, validUpto);
            db.AddInParameter(cmd, "Remarks", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            db.AddInParameter(cmd, "ReceiveMessage", DbType.Int32, receiveMessage);
            db.AddInParameter(cmd, "PrefCommunicationmode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(prefCommunicationMode));

            // Runs on POSDB's own connection handling, with no TransactionScope of its own.
            db.ExecuteNonQuery(cmd);
        }
        #endregion
        #region Insert Loyalty Benefit
        public void InsertLPCardBenefit(string cardNo, string LPBenefitId, string LPBenefitDetailId, DateTime effectiveFrom, DateTime? validUpto, int IsActive)
        {

            string cmdText = "";
            Database db = POSDB;

            cmdText = @"spDxLPCardBenefitIns";
            DbCommand cmd = db.GetStoredProcCommand(cmdText);

            // Condition parameters
            db.AddInParameter(cmd, "CardNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            db.AddInParameter(cmd, "LPBenefitId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitId));
            db.AddInParameter(cmd, "LPCardBenefitDetailId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitDetailId));
            db.AddInParameter(cmd, "effectiveFrom", DbType.DateTime, effectiveFrom);
            db.AddInParameter(cmd, "ValidUpto", DbType.DateTime, validUpto);
            db.AddInParameter(cmd, "IsActive", DbType.Int32, IsActive);
            // NewId is registered as an output parameter with size 10 so the procedure has a slot
            // to write to.
            db.AddOutParameter(cmd, "NewId", DbType.Int32, 10);

            db.ExecuteNonQuery(cmd);
        }
        #endregion
        #region Updat Loyalty Benefit
        /// <summary>
        /// Finds the benefit by card number and benefit id and changes only its date range.
        /// IsActive and the detail id are not sent, so this call cannot change them.
        /// </summary>
        public void UpdateLPCardBenefit(string cardNo, string LPBenefitId, DateTime effectiveFrom, DateTime? validUpto)
        {
            string cmdText = "";
            Database db = POSDB;

            cmdText = @"spDxLPCardBenefitUpd";
            DbCommand cmd = db.GetStoredProcCommand(cmdText);

            // Condition parameters
            db.AddInParameter(cmd, "CardNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            db.AddInParameter(cmd, "LPBenefitId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitId));
            db.AddInParameter(cmd, "effectiveFrom", DbType.DateTime, effectiveFrom);
            db.AddInParameter(cmd, "ValidUpto", DbType.DateTime, validUpto);

            db.ExecuteNonQuery(cmd);
        }
        #endregion
        #region Get Loyalty Benefit
        public DataSet GetLPBenefit(string benefitId)
        {
            // Builds the filter as literal text, so single quotes are doubled to keep the value
            // inside the string literal. For example, B'1 becomes LPBenefitId = 'B''1'. A null id
            // becomes an empty string and produces LPBenefitId = ''.
            return GetDataSet("v_LPBenefit", null, new FilterCriteria("LPBenefitId = '" + (benefitId ?? "").Replace("'", "''") + "'"), null);
        }
        #endregion
        #region Get Loyalty Cards
        public DataSet GetLPCards(string cardNumber)
        {
            // Uses the same quoting as GetLPBenefit: a card number of AB'9 yields CARDNO =
            // 'AB''9', and null yields an empty literal.
            return GetDataSet("v_LPCard", null, new FilterCriteria("CARDNO = '" + (cardNumber ?? "").Replace("'", "''") + "'"), null);
        }
        #endregion
        #region Get Discount Benefits Details
        /// <summary>
        /// Queries the same view as GetCardPointBenefit. Whether discount or point rows come back
        /// depends only on the caller's filterCriteria.
        /// </summary>
        public DataSet GetCardDiscountBenefit(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder)
        {
            return GetDataSet("v_LPCardBenefit", columnList, filterCriteria, sortorder);
        }
        #endregion
        #region Get Point Benefits Details
        /// <summary>
        /// Only the caller's criteria set this apart from GetCardDiscountBenefit, since both read
        /// v_LPCardBenefit.
        /// </summary>
        public DataSet GetCardPointBenefit(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder)
        {
            return GetDataSet("v_LPCardBenefit", columnList, filterCriteria, sortorder);
        }
        #endregion
        #region Save Member
        public void SaveMember(string CardNo, int seq, string Salutation, string Status, string FName, string MName, string LName, string Profession, string Religion, string Gender,
        DateTime? DOB, string SpouseName, DateTime? DOA, string Address, string District, string City, string PIN, string State,
        string Country, string Phone1, string Phone2, string Mobile, string Email, DateTime? MemberSince, int ValidityInMonths,
        DateTime ValidUpto, string Remarks, int ReceiveMessage, string PrefCommunicationMode, DateTime LastModifiedOn, Int32 LastModifiedById, long DataVersion
        )
        {
            string cmdText;
            DbCommand cmd = null;

            // The card number is quote-doubled exactly as in GetLPCards before being placed into
            // the filter text.
            DataSet ds = GetCards(null, new FilterCriteria("CardNo = '" + (CardNo ?? "").Replace("'", "''") + "'"), null);
            // Reads Tables[0], so the lookup must return at least one table. A count of zero
            // selects the insert path.
            if (ds.Tables[0].Rows.Count > 0)
            {
                cmdText = @"spLPCardUpd";
                cmd = POSDB.GetStoredProcCommand(cmdText);
                // LastModifiedOn, LastModifiedById and DataVersion are only sent on the update
                // path. On insert they are ignored.
                POSDB.AddInParameter(cmd, "lastmodifiedon", DbType.DateTime, LastModifiedOn);
                POSDB.AddInParameter(cmd, "lastmodifiedbyid", DbType.Int64, LastModifiedById);
                POSDB.AddInParameter(cmd, "dataversion", DbType.Int64, DataVersion);
            }
            else
            {
                cmdText = @"spDxLPCardIns";
                cmd = POSDB.GetStoredProcCommand(cmdText);
                // seq is only used when inserting. An existing card keeps its stored sequence.
                POSDB.AddInParameter(cmd, "Seq", DbType.Int32, seq);
            }

            // From here on, the parameters are added identically for both procedures, after the
            // branch-specific ones.
            POSDB.AddInParameter(cmd, "cardno", DbType.String, CardNo);
            POSDB.AddInParameter(cmd, "salutation", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Salutation));
            POSDB.AddInParameter(cmd, "Status", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Status));
            POSDB.AddInParameter(cmd, "fname", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(cmd, "mname", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(cmd, "lname", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(cmd, "profession", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Profession));
            POSDB.AddInParameter(cmd, "religion", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Religion));
            POSDB.AddInParameter(cmd, "gender", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Gender));
            POSDB.AddInParameter(cmd, "dob", DbType.DateTime, DOB);
            POSDB.AddInParameter(cmd, "spousename", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(SpouseName));
            POSDB.AddInParameter(cmd, "doa", DbType.DateTime, DOA);
            POSDB.AddInParameter(cmd, "address", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Address));
            POSDB.AddInParameter(cmd, "district", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(District));
            POSDB.AddInParameter(cmd, "city", DbType.String, City);
            POSDB.AddInParameter(cmd, "pin", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(cmd, "state", DbType.String, State);
            POSDB.AddInParameter(cmd, "country", DbType.String, Country);
            POSDB.AddInParameter(cmd, "phone1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Phone1));
            POSDB.AddInParameter(cmd, "phone2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Phone2));
            POSDB.AddInParameter(cmd, "mobile", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Mobile));
            POSDB.AddInParameter(cmd, "email", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Email));
            POSDB.AddInParameter(cmd, "MemberSince", DbType.DateTime, MemberSince);
            POSDB.AddInParameter(cmd, "ValidUpto", DbType.DateTime, ValidUpto);
            POSDB.AddInParameter(cmd, "ValidityInMonths", DbType.Int32, ValidityInMonths);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Remarks));
            POSDB.AddInParameter(cmd, "ReceiveMessage", DbType.Int32, ReceiveMessage);
            POSDB.AddInParameter(cmd, "PrefCommunicationmode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(PrefCommunicationMode));

            // Executes whichever procedure the branch picked. Errors propagate, because nothing
            // here catches them.
            POSDB.ExecuteNonQuery(cmd);
        }
        #endregion

        /// <summary>
        /// Reads voucher leaves from the web database rather than POSDB, building a separate
        /// SqlDatabase from the configured connection string on each call. The voucher number is
        /// bound as a parameter, so no quote doubling is needed. Null is sent as an empty string.
        /// The command uses the class's _commandTimeout.
        /// </summary>
        public DataSet GetGiftVoucherDataFromWEB(string gvNo)
        {
            SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
            string sqlText = "select * from v_GVLeaves where GVNo = @GVNo";
            DbCommand cmd = webDB.GetSqlStringCommand(sqlText);
            webDB.AddInParameter(cmd, "GVNo", DbType.String, gvNo ?? "");
            cmd.CommandTimeout = this._commandTimeout;
            return webDB.ExecuteDataSet(cmd);
        }

        /// <summary>
        /// Marks each voucher row as redeemed against the given bill and site, and clears IsLocked
        /// in the same call. It sends each row's own DataVersion to spGVRedeemedInfoUpd. Every row
        /// runs on one connection opened inside a TransactionScope, so a failure on any row stops
        /// Complete from being called and the scope rolls back the rows already sent. The method
        /// returns true only after every row succeeds; any failure reaches the caller as an
        /// exception instead.
        /// </summary>
        public bool RedeemGVLeaves(RedeemGVDataTable giftVouchers, int isRedeemed, int posBillId, string siteCUID, DateTime? redeemedOn)
        {
            DbConnection cnn = null; DbCommand cmd = null;
            try
            {
                bool result = false;

                SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

                // The scope has to exist before the connection is opened, because a connection
                // joins the ambient transaction when it opens.
                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
                {
                    // The connection is created and opened inside the scope so that it enlists.
                    // The finally block needs it in the outer variable so it can close it.
                    cnn = webDB.CreateConnection();
                    if (cnn.State != ConnectionState.Open) cnn.Open();
                    // With an empty table the loop does nothing, the scope still completes, and
                    // the method returns true.
                    foreach (RedeemGVRow r in giftVouchers)
                    {
                        string cmdText = "spGVRedeemedInfoUpd";
                        // A new command is built for each row so parameters from the previous row
                        // do not pile up on it.
                        cmd = webDB.GetStoredProcCommand(cmdText);
                        // isRedeemed, siteCUID, redeemedOn and posBillId are the same for every
                        // row. Only GVLeavesId and DataVersion come from the row itself.
                        webDB.AddInParameter(cmd, "GVLeavesId", DbType.String, r.GVLeavesId);
                        webDB.AddInParameter(cmd, "IsRedeemed", DbType.Int32, isRedeemed);
                        webDB.AddInParameter(cmd, "RedeemedCUID", DbType.String, CLRToDBValueConverter.ConvertString(siteCUID));
                        webDB.AddInParameter(cmd, "RedeemedOn", DbType.DateTime, redeemedOn);
                        webDB.AddInParameter(cmd, "IsLocked", DbType.Int32, 0);
                        webDB.AddInParameter(cmd, "RedeemedBillId", DbType.Int32, posBillId);
                        webDB.AddInParameter(cmd, "DataVersion", DbType.Int64, r.DataVersion);
                        cmd.CommandTimeout = this._commandTimeout;
                        // The command is attached to the shared connection and executed directly,
                        // rather than through webDB. This keeps every row on the single enlisted
                        // connection.
                        cmd.Connection = cnn;
                        cmd.ExecuteNonQuery();
                    }

                    // Complete only marks the work for commit. The actual commit or rollback
                    // happens when the using block disposes the scope.
                    scope.Complete();
                }
                result = true;
                return result;
            }
            finally
            {
                // Runs on both success and exception, closing the connection only if it was
                // opened.
                if (cnn != null)
                    if (cnn.State == ConnectionState.Open)
                        cnn.Close();
            }
        }
        /// <summary>
        /// Releases the lock on each listed voucher leaf in the web database, setting IsLocked to 0
        /// and nulling every lock column. It uses the same pattern as RedeemGVLeaves: one
        /// connection opened inside a TransactionScope, one command per row, and all rows committed
        /// together or none. No DataVersion is sent, so rows are matched by GVLeavesId alone.
        /// </summary>
        public void ResetLockInfoInWeb(RedeemGVDataTable gvs)
        {
            DbConnection cnn = null;
            try
            {
                SqlDatabase webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);

                using (TransactionScope scope = TransactionScopeFactory.CreateTransactionScope())
                {
                    cnn = webDB.CreateConnection();
                    if (cnn.State != ConnectionState.Open) cnn.Open();
                    foreach (RedeemGVRow r in gvs)
                    {
                        // Plain SQL rather than a procedure. The text is the same for every row,
                        // and only the @GVLeavesId parameter changes.
                        string sqlText = "update GVLeaves set LockedTerminal = null, LockedBy = null, LockedOn = null, LastBillIdWhenLocked = null, LastBillTypeWhenLocked = null, LockedCUID = null, IsLocked = 0 where gvLeavesId = @GVLeavesId";
                        DbCommand cmd = webDB.GetSqlStringCommand(sqlText);
                        webDB.AddInParameter(cmd, "GVLeavesId", DbType.String, r.GVLeavesId);
                        cmd.CommandTimeout = this._commandTimeout;
                        cmd.Connection = cnn;
                        // If any row throws, the scope is disposed without Complete, so resets
                        // already sent for earlier rows are rolled back.
                        cmd.ExecuteNonQuery();
                    }

                    scope.Complete();
                }
            }
            finally
            {
                // Closes the connection whether the batch committed or threw.
                if (cnn != null)
                    if (cnn.State == ConnectionState.Open)
                        cnn.Close();
            }
        }

        /// <summary>
        /// Does not test uniqueness itself. It returns V_Customer rows for the caller's criteria,
        /// so the caller must supply the mobile-number filter and judge the row count.
        /// </summary>
        public DataSet CheckMobileNumberUnique(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("V_Customer", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Passes columns, criteria and sort order through to GetDataSet against v_UDFConfigDetail
        /// without changing them.
        /// </summary>
        public DataSet GetUDFInfo(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_UDFConfigDetail", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Reads v_DiscountBlockList. Which rows count as blocked is decided by the view and the
        /// caller's criteria.
        /// </summary>
        public DataSet GetDiscountBlockList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DiscountBlockList", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Reads slip headers from v_DeliverySlip. Item rows come from GetDeliverySlipItems with
        /// their own criteria.
        /// </summary>
        public DataSet GetDeliverySlips(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DeliverySlip", columnsToFetch, criteria, sortOrder);
        }
        public DataSet GetDeliverySlipItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DeliverySlipItem", columnsToFetch, criteria, sortOrder);
        }
        /// <summary>
        /// Reads voided slips from a separate view, v_DeliverySlipVoid, rather than filtering
        /// v_DeliverySlip.
        /// </summary>
        public DataSet GetVoidDeliverySlip(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_DeliverySlipVoid", columnsToFetch, criteria, sortOrder);
        }
    }
}
