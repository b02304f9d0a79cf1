/*
 * Reads and writes customers, loyalty cards and their discount or point benefits in two databases:
 * POSDB for most work, and _webDB, opened from the web connection string, for web searches and
 * point lookups. Reads use GetDataSet with a view name, filter and sort, or they run hand-built
 * SQL text. Writes run stored procedures. DownloadCustomerFromWeb fetches one customer's record
 * set from a given web database and writes its benefits, exception details, cards, card benefits
 * and customer row into POSDB under one transaction scope. SaveCustomer stores a customer entered
 * locally and, when the card was just allocated, records that card as issued.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    /// <summary>
    /// Each instance builds its own _webDB handle in the constructor, while POSDB serves all local
    /// reads and writes. Every write here is a single stored-procedure call. Only SaveCustomer and
    /// DownLoadERCustomer read a value back from the procedure.
    /// </summary>
    public class POSCustomerDataAccess : VeldeBex.Core.DataAccessBaseSQL, IPOSCustomerDataAccess
    {
        // Object reference for sql database used in web or offline mode
        private Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase _webDB;
        /// <summary>
        /// The web connection string is read once per instance, so instances created before that
        /// setting changes keep the old target.
        /// </summary>
        public POSCustomerDataAccess()
        {
               // Only SearchCustomerInWeb and GetAvailablePointsFromWeb use this handle;
               // DownloadCustomerFromWeb takes its web database as an argument instead.
               _webDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
        }

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' literal in hand-built SQL.
        /// For example, ab'c becomes ab''c. A null stays null, and string concatenation then turns
        /// it into an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the rows of v_Customer that match criteria, passing the column list and sort
        /// order straight through. DownloadCustomerFromWeb calls it with a CustomerId filter and
        /// null columns and sort to choose between insert and update.
        /// </summary>
        public DataSet GetCustomers(VeldeBex.Core.ColumnList columnsToFetch,
                            VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_Customer", columnsToFetch, criteria, sortOrder);
        }

       /// <summary>
       /// Queries V_Customer with the caller's criteria and returns the matching rows. The caller's
       /// filter must select the mobile number, and the caller judges uniqueness from the rows
       /// returned.
       /// </summary>
       public DataSet CheckMobileNumberUnique(VeldeBex.Core.ColumnList columnsToFetch,
                            VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("V_Customer", columnsToFetch, criteria, sortOrder);
        }
        
       /// <summary>
       /// Reads LoyaltyConfiguration with the caller's filter and order; the rows are not
       /// interpreted here.
       /// </summary>
       public DataSet GetERConfiguration(VeldeBex.Core.ColumnList columnsToFetch,
                                          VeldeBex.Core.FilterCriteria criteria,
                                          VeldeBex.Core.SortOrder order)
       {
           return GetDataSet("LoyaltyConfiguration", columnsToFetch, criteria, order);
       }

       /// <summary>
       /// Inserts or updates one customer and returns the customer's id. A non-empty customerId
       /// selects spCustomerUpd with the modifier, modification time and dataVersion. A null or
       /// empty one selects spCustomerIns with cuid, terminalId and the creator values, and the new
       /// id comes back through an output parameter. The creator values are ignored on update, and
       /// the modifier values and dataVersion on insert. CardNo is read from card even when
       /// HasValue is false, so a save without a card still needs a CardInfo.
       /// </summary>
       public string SaveCustomer(string cuid, int terminalId, string customerId, IXLEDEX.POS.Invoice.Business.CardInfo card,
                                   string salutation,
                         string customerFName,
                         string customerMName,
                         string customerLName,
                         string address1,
                         string address2,
                         string address3,
                         string cityName,
                         string stateName,
                         string countryName,
                         string districtName,
                         string pin,
                         string phone1,
                         string phone2,
                         string mobile,
                         string email,
                         DateTime? dob,
                         DateTime? doa,
                         DateTime? memberSince,
                         string membershipNo,
                         string spouseName,
                         string gender,
                         string religion,
                         string profession,
                         string remarks,
                         bool receiveMessages,
                         string communucationMode,
                          int creatorId,
                         DateTime createdOn,
                         int modifierId,
                         DateTime modifiedOn,
                         long dataVersion,
                        string PAN,
                        int allowCreditSale,
                        int isEmployee, string gstin, DateTime? gstDate, string gstStateCode, int? ISDId)
        {


            string procName;
            System.Data.Common.DbCommand dbCommand = null;
            // Holds the id to return: the caller's id on update, or the generated id on insert.
            string saveCustomerId = "";
           
            // Taken from the application's date rather than the database clock; it becomes the
            // member-since date of a card allocated in this save.
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;
            // Whether customerId is present is the only switch between update and insert, and an
            // empty string counts as absent, just like null. The same test is repeated for the
            // audit fields, the returned id and the card update, so all four must stay in step.
            if (!string.IsNullOrEmpty(customerId))
            {
                procName = "spCustomerUpd";
                dbCommand = POSDB.GetStoredProcCommand(procName);
                // Only the update names the row through @CustomerId as an input. On insert the
                // same name is added near the end as an output parameter instead.
                POSDB.AddInParameter(dbCommand, "@CustomerId", DbType.String, 
                    VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            }
            else
            {
                procName = "spCustomerIns";
                dbCommand = POSDB.GetStoredProcCommand(procName);
                // The insert identifies its origin by @CUID and @TerminalId; the procedure
                // generates the id and returns it through the @CustomerId output.
                POSDB.AddInParameter(dbCommand, "@CUID", DbType.String, 
                    VeldeBex.CLRToDBValueConverter.ConvertString(cuid));
                POSDB.AddInParameter(dbCommand, "@TerminalId", DbType.Int32, terminalId);
            }

            // The parameters from here down to @MDISDId are sent on both paths, with every string
            // passed through ConvertString.
            POSDB.AddInParameter(dbCommand, "@FName", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(customerFName));
            POSDB.AddInParameter(dbCommand, "@MName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(customerMName));
            POSDB.AddInParameter(dbCommand, "@LName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(customerLName));
            POSDB.AddInParameter(dbCommand, "@Address1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(dbCommand, "@Address2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(dbCommand, "@Address3", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(dbCommand, "@Pin", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(pin));
            POSDB.AddInParameter(dbCommand, "@Phone1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "@Phone2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "@Mobile", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "@Email", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(email));
            // The nullable birth and anniversary dates are handed over as given, so a missing date
            // reaches the procedure as null.
            POSDB.AddInParameter(dbCommand, "@Dob", DbType.Date,
                        dob);
            POSDB.AddInParameter(dbCommand, "@Doa", DbType.Date,
                        doa);
            POSDB.AddInParameter(dbCommand, "@Spousename", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "@Gender", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "@Salutation", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "@Profession", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "@Religion", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(religion));

            // City, district, state and country are sent as names, not ids. Unlike UpdateCustomer,
            // this method never adds an unknown city to the city master.
            POSDB.AddInParameter(dbCommand, "@City", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cityName));
            POSDB.AddInParameter(dbCommand, "@District", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(districtName));
            POSDB.AddInParameter(dbCommand, "@State", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(stateName));
            POSDB.AddInParameter(dbCommand, "@Country", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(countryName));
            POSDB.AddInParameter(dbCommand, "@PANNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(PAN));
            // AllowCreditSale and IsEmployee are int flags sent unchanged; no range check happens
            // here.
            POSDB.AddInParameter(dbCommand, "@AllowCreditSale", DbType.Int32, allowCreditSale);
            POSDB.AddInParameter(dbCommand, "@IsEmployee", DbType.Int32, isEmployee);
            // The three GST values travel together. gstDate is a nullable date, and the two
            // strings go through ConvertString like the others.
            POSDB.AddInParameter(dbCommand, "@CpGSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstin));
            POSDB.AddInParameter(dbCommand, "@CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(dbCommand, "@CpGSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstStateCode));
            // ISDId matches the Id values that GetISDList returns as ISDId, and null passes
            // straight through.
            POSDB.AddInParameter(dbCommand, "@MDISDId", DbType.Int32, ISDId);
            // @Membersince depends on the card. With no card it is null. A card with status
            // Allocated gets currentDate, because it is being issued in this save. Any other card
            // keeps the supplied memberSince cut to its date part, or null when none was given.
            if (card.HasValue)
            {
                if (card.CardStatus == IXLEDEX.POS.Invoice.Business.CardStatus.Allocated)
                    POSDB.AddInParameter(dbCommand, "@Membersince", DbType.Date,
                                        currentDate);            
                else
                {
                    // For example, a memberSince at 09:00 on an earlier day is sent as that day at
                    // midnight.
                    if(memberSince.HasValue)
                    POSDB.AddInParameter(dbCommand, "@Membersince", DbType.Date,
                                        memberSince.Value.Date);
                    else
                        POSDB.AddInParameter(dbCommand, "@Membersince", DbType.Date,
                                        null);
                }
            }
            else
                POSDB.AddInParameter(dbCommand, "@Membersince", DbType.Date,
                                    null);

            POSDB.AddInParameter(dbCommand, "@MembershipNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(membershipNo));
            POSDB.AddInParameter(dbCommand, "@Remarks", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "@Receivemessage", DbType.Int32,
                        VeldeBex.CLRToDBValueConverter.ConvertBool(receiveMessages, DbType.Int32));
            POSDB.AddInParameter(dbCommand, "@Prefcommunicationmode", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(communucationMode));

            // If card.HasValue is false, whatever CardNo holds is still sent as @Lpcardno.
            POSDB.AddInParameter(dbCommand, "@Lpcardno", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(card.CardNo));
            // Audit fields
            if (!string.IsNullOrEmpty(customerId))
            {

                // The modification time and modifier id come from the caller. @Lastmodifiedby is
                // the name of the current AppContext identity and is not looked up from
                // modifierId.
                POSDB.AddInParameter(dbCommand, "@LastModifiedOn", DbType.Date,
                    modifiedOn);
                POSDB.AddInParameter(dbCommand, "@LastModifiedById", DbType.Int32, modifierId);
                POSDB.AddInParameter(dbCommand, "@Lastmodifiedby", DbType.String,
                    VeldeBex.AppContext.User.Identity.Name);
                // @Dataversion is the customer version the caller supplied. The card has its own
                // Dataversion, which is passed to UpdateCardStatus further down.
                POSDB.AddInParameter(dbCommand, "@Dataversion", DbType.Int64, dataVersion);
            }
            else
            {

                // Mirrors the update block with the creator values, and the creator name is also
                // taken from the current identity.
                POSDB.AddInParameter(dbCommand, "@Createdon", DbType.Date,
                    createdOn);
                POSDB.AddInParameter(dbCommand, "@CreatedById", DbType.Int32, creatorId);
                POSDB.AddInParameter(dbCommand, "@Createdby", DbType.String,
                    VeldeBex.AppContext.User.Identity.Name);

                // An output of up to 50 characters that receives the generated id; it can be read
                // only after ExecuteNonQuery.
                POSDB.AddOutParameter(dbCommand, "@CustomerId", DbType.String, 50);
                
            }
            // If this throws, nothing below runs, so no card is marked issued and no id is
            // returned.
            POSDB.ExecuteNonQuery(dbCommand);
            // On update the caller's id is echoed back. On insert it is whatever the procedure
            // wrote to @CustomerId, converted with ToString.
            if (!string.IsNullOrEmpty(customerId))
                saveCustomerId = customerId;
            else
                saveCustomerId =POSDB.GetParameterValue(dbCommand, "@CustomerId").ToString();
            // Based on the card status, update the card details.
            // If card has been allocated to the customer through this sales transaction,
            // update the card status to 'Issued'
            if (card.HasValue && card.CardStatus == IXLEDEX.POS.Invoice.Business.CardStatus.Allocated
                && !string.IsNullOrEmpty(customerId))
            {
                // Update path: the card is recorded as issued to the existing customer, with the
                // modifier, the modification time and the card's own Dataversion.
                UpdateCardStatus(saveCustomerId, card, modifierId,modifiedOn,  card.Dataversion);
            }
            // Insert path: the same call, but with the creator, the creation time and the id just
            // generated. This is why the card update has to follow the customer insert.
            if (card.HasValue && card.CardStatus == IXLEDEX.POS.Invoice.Business.CardStatus.Allocated
                 && string.IsNullOrEmpty(customerId))
            
                UpdateCardStatus(saveCustomerId, card, creatorId,createdOn,  card.Dataversion);
            return saveCustomerId;
        }

        /// <summary>
        /// Removes a customer through spCustomerDel by an int id passed as Id. Nothing is returned,
        /// so the caller cannot see from this method whether a row existed.
        /// </summary>
        public void Delete(int customerId)
        {
            string procName = "spCustomerDel";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "Id", DbType.Int32, customerId);
            POSDB.ExecuteNonQuery(dbCommand);
        }


        /// <summary>
        /// Reads V_CITY with the caller's filter and no sort order.
        /// </summary>
        public DataSet GetCities(VeldeBex.Core.ColumnList columnsToFetch,
                            VeldeBex.Core.FilterCriteria criteria)
        {
            return GetDataSet("V_CITY", columnsToFetch, criteria,null);
        }

        /// <summary>
        /// With no id, returns every MDISD row plus one extra row of nulls, so a list bound to the
        /// result has an empty first entry. With an id, returns at most that one row.
        /// </summary>
        public DataSet GetISDList(Nullable<int> id)
        {
            DataSet ds = null;
            string sqlSelect = "";
            // The null row leads the result because the ORDER BY covers the whole UNION ALL, and
            // SQL Server puts nulls first in ascending order.
            if (!id.HasValue)
            {
                // ConISD is CountryName, a space, and the code inside '(+...)'. For CountryName
                // Xland and ISDCode 44, the result is 'Xland (+44)'.
                sqlSelect = "SELECT null as ISDId, null as CountryName ,null as ISDCode, null as AllowMobileNoDigit, null as conISD  " +
                            "UNION ALL SELECT Id as ISDId, CountryName, ISDCode, AllowMobileNoDigit , CountryName  + ' (+'+ISDCode +')' as ConISD From  MDISD order by ConISD";
            }
            else
            {
                // The single-row branch builds 'Xland(44)' instead, without the space or the plus
                // sign. id is an int, so only digits go into the text, and an unknown id yields an
                // empty table.
                sqlSelect = "SELECT Id as ISDId, CountryName, ISDCode, AllowMobileNoDigit , CountryName + '(' + ISDCode +')' as ConISD From  MDISD WHERE Id = " + id;
            }
            ds = GetDataSet(sqlSelect);

            return ds;
        }

        /// <summary>
        /// Reads v_Store with the given filter and no sort.
        /// </summary>
        public DataSet GetMyStore(VeldeBex.Core.ColumnList columnsToFetch,
                            VeldeBex.Core.FilterCriteria criteria)
        {
            return GetDataSet("v_Store", columnsToFetch, criteria,null);
        }

        /// <summary>
        /// Reads v_LPCard. DownloadCustomerFromWeb uses it with a CardNo filter to choose between
        /// InsertLPCard and UpdateLPCard.
        /// </summary>
        public DataSet GetCards(VeldeBex.Core.ColumnList columnsToFetch,
                            VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("v_LPCard", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Reads GSTState with the caller's filter and sort; IsExtinntState queries the same table
        /// through hand-built SQL.
        /// </summary>
        public DataSet GetState(VeldeBex.Core.ColumnList columnsToFetch,
                            VeldeBex.Core.FilterCriteria criteria, VeldeBex.Core.SortOrder sortOrder)
        {
            return GetDataSet("GSTState", columnsToFetch, criteria, sortOrder);
        }


        /// <summary>
        /// Reads V_Customer from POSDB. criteria is a complete SQL condition that is appended after
        /// WHERE unchanged, with no quoting, so the caller must escape any literals in it. An empty
        /// string returns the whole view, and a null criteria throws on the ToString call.
        /// </summary>
        public DataSet GetCardFromLocal(string criteria)
        {
            string sqlSelect = "";
            if (criteria.ToString().Length == 0)
            {
                sqlSelect = string.Format("Select * From V_Customer");
            }
            else
            {
                sqlSelect = "Select * From V_Customer Where " + criteria;
            }
            // Runs as plain text directly on POSDB rather than through GetDataSet.
            return POSDB.ExecuteDataSet(CommandType.Text, sqlSelect);
        }


        /// <summary>
        /// Copies one customer and the related loyalty data from WebDB into POSDB.
        /// spGetCustomerAndRelatedInfo, selected by customerId and lpCardNo, must return at least
        /// five result sets, which are read by position: 0 customers, 1 cards, 2 card benefits for
        /// lpCardNo, 3 benefits and 4 benefit exception details. The fetch happens before the
        /// transaction scope opens, and only the local writes run inside it.
        /// </summary>
        public void DownloadCustomerFromWeb(Database WebDB, string customerId, string lpCardNo)
        {           
            // The timeout comes from the CommandTimeout setting. When the setting is empty, the
            // default of 300 is kept, and the converter is also given 300 as its fallback. Command
            // timeouts are in seconds, so 300 means five minutes.
            string strTimeOut = VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            int TimeOut = 300;
            if (!string.IsNullOrEmpty(strTimeOut))
                TimeOut = VeldeBex.DBValueToCLRConverter.ToInt(strTimeOut, 300);
            else
                TimeOut = 300;
            string procName = "spGetCustomerAndRelatedInfo";
            DbCommand dbCommand = WebDB.GetStoredProcCommand(procName);
            // Applies only to this fetch from WebDB; the local commands below set no timeout of
            // their own.
            dbCommand.CommandTimeout = TimeOut;
            // The customer id and card number are sent as parameters, so neither needs escaping
            // here.
            WebDB.AddInParameter(dbCommand, "@CustomerId", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            WebDB.AddInParameter(dbCommand, "@LPCardNo", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(lpCardNo));
            // The whole result is loaded into memory before any local change, so a slow or failing
            // web call leaves POSDB untouched.
            DataSet customerDetailDataSet = WebDB.ExecuteDataSet(dbCommand);
            
            // Every local write from here to ts.Complete runs inside one scope that uses the
            // application's transaction timeout. Any exception skips Complete, and disposing the
            // scope then aborts the ambient transaction.
            using (System.Transactions.TransactionScope ts =
                                     VeldeBex.Core.TransactionScopeFactory.CreateTransactionScope(VeldeBex.AppContext.AppTransactionTimeOut))
            {
                // Insert or update the benefit details 
                if (customerDetailDataSet.Tables[3].Rows.Count > 0)
                {
                    // For each benefit, the columns are read and the benefit is inserted or
                    // updated by LPBenefitId. Its exception details are then deleted, and the
                    // table 4 rows inserted after this loop take their place.
                    foreach (DataRow dataRow in customerDetailDataSet.Tables[3].Rows)
                    {
                        // Declared inside the loop so every row starts from empty strings and null
                        // amounts. A discount row therefore sends null point amounts, and a point
                        // row sends a null discount factor.
                        string LPBenefitId = string.Empty, benefit = string.Empty, description = string.Empty, Mode = string.Empty, isApplicableForBillPromoItem = string.Empty, roundBasis = string.Empty;
                        decimal? discFactor = null, pntAmountSpend = null, pntPointEarned = null, pntPointRedeem = null, pntAmountReward = null, roundMultiples = null;
                        int? roundLimit = null;
                        int isApplicableForPromoItem = 0;
                        int isOTPEnabled = 0;
                        LPBenefitId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPBenefitId"], "");
                        benefit = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Benefit"], "");
                        description = VeldeBex.DBValueToCLRConverter.ToString(dataRow["DESCRIPTION"], "");
                        // The converter is given 'A' and 'L' as fallbacks here and for RoundBasis,
                        // where the other strings get an empty one.
                        isApplicableForBillPromoItem = VeldeBex.DBValueToCLRConverter.ToString(dataRow["IsApplOnBillPromoItem"], "A");
                        roundBasis = VeldeBex.DBValueToCLRConverter.ToString(dataRow["RoundBasis"], "L");
                        roundMultiples = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["RoundMultiples"]);
                        roundLimit = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataRow["RoundLimit"]);
                        isApplicableForPromoItem = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["IsApplicableForPromoItem"], 0);
                        isOTPEnabled = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["ISOTPENABLED"], 0);
                        // Mode is narrowed to two values. Exactly "D" keeps DISFACTOR. Anything
                        // else, including null or a lower-case "d", becomes "P" and reads the four
                        // point columns. For example, a row with Mode X and PntAmountSpend 100 is
                        // stored as a point benefit with amount 100 and a null discount factor.
                        if (VeldeBex.DBValueToCLRConverter.ToString(dataRow["Mode"], "") == "D")
                        {
                            Mode = "D";
                            discFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["DISFACTOR"]);
                        }
                        else
                        {
                            Mode = "P";
                            pntAmountSpend = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PntAmountSpend"]);
                            pntPointEarned = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PntPointEarned"]);
                            pntPointRedeem = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PntPointRedeem"]);
                            pntAmountReward = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PntAmountReward"]);
                        }
                        // GetLPBenefit looks for the id in POSDB's v_LPBenefit, and no row means
                        // insert. Both procedures receive the same fifteen values in the same
                        // order.
                        if (GetLPBenefit(LPBenefitId).Tables[0].Rows.Count == 0)
                        {
                            InsertLPBenefit(LPBenefitId, benefit, Mode, description, discFactor, pntAmountSpend, pntPointEarned, pntPointRedeem,
                                pntAmountReward, isApplicableForBillPromoItem, roundBasis, roundMultiples, roundLimit, isApplicableForPromoItem,
                                isOTPEnabled);
                        }
                        else
                        {
                            UpdateLPBenefit(LPBenefitId, benefit, Mode, description, discFactor, pntAmountSpend, pntPointEarned, pntPointRedeem,
                                pntAmountReward, isApplicableForBillPromoItem, roundBasis, roundMultiples, roundLimit, isApplicableForPromoItem,
                                isOTPEnabled);
                        }
                        // Runs after both the insert and the update, so any exception rows held
                        // locally for this benefit are gone before table 4 is read.
                        DeleteBenefitExceptionDetail(LPBenefitId);
                    }
                }
                
                // Exception rows are only ever inserted, without an existence check; they rely on
                // the per-benefit deletions above.
                if (customerDetailDataSet.Tables[4].Rows.Count > 0)
                {                   
                    // Declared once outside the loop. Every variable read from a row is reassigned
                    // on each pass, so no value carries over from one row to the next.
                    string benefitExpDetailId= string.Empty, benefitId = string.Empty, division = string.Empty, section = string.Empty, department = string.Empty, article = string.Empty,
                       cat1 = string.Empty, cat2 = string.Empty, cat3 = string.Empty, cat4 = string.Empty, cat5 = string.Empty, cat6 = string.Empty,
                        desc1 = string.Empty, desc2 = string.Empty, desc3 = string.Empty, desc4 = string.Empty, desc5 = string.Empty, desc6 = string.Empty;
                    decimal? disFactor = null, pntAmountSpend = null, pntPointEarned = null;
                    
                    foreach (DataRow dataRow in customerDetailDataSet.Tables[4].Rows)
                    {
                        benefitExpDetailId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPBENEFITEXPDETAILID"], "");
                        benefitId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPBENEFITID"], "");
                        division = VeldeBex.DBValueToCLRConverter.ToString(dataRow["DIVISION"], "");
                        section = VeldeBex.DBValueToCLRConverter.ToString(dataRow["SECTION"], "");
                        department = VeldeBex.DBValueToCLRConverter.ToString(dataRow["DEPARTMENT"], "");
                        article = VeldeBex.DBValueToCLRConverter.ToString(dataRow["ARTICLE"], "");
                        cat1 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CAT1"], "");
                        cat2 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CAT2"], "");
                        cat3 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CAT3"], "");
                        cat4 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CAT4"], "");
                        cat5 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CAT5"], "");
                        cat6 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CAT6"], "");
                        // These column names are upper case, where table 3's are mixed case.
                        // DataRow lookup by name ignores case when only one column matches.
                        disFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["DISFACTOR"]);
                        pntAmountSpend = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PNTAMOUNTSPEND"]);
                        pntPointEarned = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PNTPOINTEARNED"]);
                        InsertBenefitExceptionDetail(benefitExpDetailId, benefitId, division, section, department, article,
                            cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5,
                            desc6, disFactor, pntAmountSpend, pntPointEarned);
                    }

                }
                
                // Cards from table 1 are written by CardNo. If GetCards finds the card in POSDB's
                // v_LPCard, the six-argument UpdateLPCard runs; otherwise InsertLPCard does.
                if (customerDetailDataSet.Tables[1].Rows.Count > 0)
                {                   
                    string cardNo = string.Empty;
                    DateTime? issuedOn;
                    int? validityInMonths;
                    DateTime? validUpto;
                    string customerId_da = string.Empty;
                    int? Seq = 0;
                    foreach (DataRow dataRow in customerDetailDataSet.Tables[1].Rows)
                    {
                        cardNo = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CardNo"], "");
                        issuedOn = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["IssuedOn"]);
                        validityInMonths = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataRow["ValidityInMonths"]);
                        validUpto = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["validUpto"]);
                        customerId_da = VeldeBex.DBValueToCLRConverter.ToString(dataRow["CustomerId"], "");
                        Seq = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataRow["Seq"]);
                        // Both dates are cut to midnight before they are stored. For example, a
                        // validUpto at 23:59 on some day is written as that day at 00:00.
                        if (validUpto.HasValue)
                            validUpto = validUpto.Value.Date;
                        if (issuedOn.HasValue)
                            issuedOn = issuedOn.Value.Date;
                        // CardNo is escaped because it is placed inside the filter text.
                        DataSet ds_c = GetCards(null, new VeldeBex.Core.FilterCriteria("CardNo = '" + EscapeSql(cardNo) + "'"), null);
                        if (ds_c.Tables[0].Rows.Count == 0)
                            InsertLPCard(cardNo, issuedOn, validityInMonths, validUpto, customerId_da, Seq);
                        else
                        {
                            UpdateLPCard(cardNo, issuedOn, validityInMonths, validUpto, customerId_da, Seq);
                        }
                    }
                }
                // effectiveFrom starts at today's application date and validUpto2 at null; both
                // are overwritten for every row of table 2.
                DateTime effectiveFrom;
                DateTime? validUpto2;
                DateTime currentDate = VeldeBex.AppContext.CurrentDate;
                effectiveFrom = currentDate;
                validUpto2 = null;
                // All local benefits of lpCardNo are deleted even when table 2 is empty, so
                // afterwards the card holds exactly the downloaded rows. The rows are filed under
                // the lpCardNo argument, not under a card number taken from the row.
                DeleteCardBenefit(lpCardNo);
                foreach (DataRow dataRow in customerDetailDataSet.Tables[2].Rows)
                {
                    string LPBenefitId = string.Empty, LPBenefitDetailId = string.Empty; int IsActive = 0;
                    LPBenefitId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPBenefitId"], "");
                    LPBenefitDetailId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPCardBenefitDetailId"], "");
                    // A null EffectiveFrom becomes currentDate, while a null ValidUpto stays null
                    // and is passed on that way.
                    effectiveFrom = VeldeBex.DBValueToCLRConverter.ToDateTime(dataRow["EffectiveFrom"],currentDate);
                    validUpto2 = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["ValidUpto"]);
                    IsActive = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["IsActive"], 0);
                    InsertLPCardBenefit(lpCardNo,  LPBenefitId, LPBenefitDetailId, effectiveFrom, validUpto2, IsActive);
                }

                // Customers from table 0 are written by CustomerId. The audit values do not come
                // from the web: the current application user supplies the id and name, and the
                // modification time is the application's current date.
                if (customerDetailDataSet.Tables[0].Rows.Count > 0)
                {
                    string customerIdToBeFetched = string.Empty, cardNoToBeFetched = string.Empty, membershNo = string.Empty;
                    string salutation = string.Empty, fName = string.Empty, mName = string.Empty, LName = string.Empty, profession = string.Empty,
                           gender = string.Empty, religion = string.Empty, address1 = string.Empty, address2 = string.Empty, address3 = string.Empty, spouseName = string.Empty,
                           district = string.Empty, city = string.Empty, pIN = string.Empty, state = string.Empty, country = string.Empty,
                         phone1 = string.Empty, phone2 = string.Empty, mobile = string.Empty, email = string.Empty, remarks = string.Empty,
                        address = string.Empty, prefCommunicationMode = string.Empty, pANNo = string.Empty, cpGSTINNo = string.Empty,
                        cpGSTStateCode = string.Empty;


                    DateTime? doa = null, dob = null, memberSince = null;
                    DateTime? cpGSTINDate = null;
                    int receiveMessages = 0, creatorId = 0, allowCreditSale = 0;
                    int isEmployee;
                    DateTime modifiedOn;
                    string modifiedBy;
                    int? MDISDId = 0;
                    foreach (DataRow dataRow in customerDetailDataSet.Tables[0].Rows)
                    {

                        customerIdToBeFetched = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Customerid"], "");
                        cardNoToBeFetched = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPcardno"], "");
                        membershNo = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LoyaltyMembershipNo"], "");
                        salutation = VeldeBex.DBValueToCLRConverter.ToString(dataRow["salutation"], "");
                        fName = VeldeBex.DBValueToCLRConverter.ToString(dataRow["fname"], "");
                        mName = VeldeBex.DBValueToCLRConverter.ToString(dataRow["mname"], "");
                        LName = VeldeBex.DBValueToCLRConverter.ToString(dataRow["lname"], "");
                        profession = VeldeBex.DBValueToCLRConverter.ToString(dataRow["profession"], "");
                        religion = VeldeBex.DBValueToCLRConverter.ToString(dataRow["religion"], "");
                        gender = VeldeBex.DBValueToCLRConverter.ToString(dataRow["gender"], "");
                        dob = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["DOB"]);
                        address1 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Address1"], "");
                        address2 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Address2"], "");
                        address3 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Address3"], "");
                        spouseName = VeldeBex.DBValueToCLRConverter.ToString(dataRow["spouseName"], "");
                        doa = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["DOA"]);
                        district = VeldeBex.DBValueToCLRConverter.ToString(dataRow["district"], "");
                        city = VeldeBex.DBValueToCLRConverter.ToString(dataRow["city"], "");
                        pIN = VeldeBex.DBValueToCLRConverter.ToString(dataRow["pin"], "");
                        state = VeldeBex.DBValueToCLRConverter.ToString(dataRow["state"], "");
                        country = VeldeBex.DBValueToCLRConverter.ToString(dataRow["country"], "");
                        phone1 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["phone1"], "");
                        phone2 = VeldeBex.DBValueToCLRConverter.ToString(dataRow["phone2"], "");
                        mobile = VeldeBex.DBValueToCLRConverter.ToString(dataRow["mobile"], "");
                        email = VeldeBex.DBValueToCLRConverter.ToString(dataRow["email"], "");
                        memberSince = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["memberSince"]);
                        remarks = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Remarks"], "");
                        receiveMessages = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["ReceiveMessage"], 0);
                        prefCommunicationMode = VeldeBex.DBValueToCLRConverter.ToString(dataRow["PrefCommunicationmode"], "");
                        modifiedOn = VeldeBex.AppContext.CurrentDate;
                        // AppContext.User must be an NPOSUser. Any other type throws
                        // InvalidCastException here, which skips ts.Complete.
                        creatorId = VeldeBex.DBValueToCLRConverter.ToInt( ((IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).UserId,0);
                        modifiedBy = ((IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).Name;
                        pANNo = VeldeBex.DBValueToCLRConverter.ToString(dataRow["PANNo"], "");
                        allowCreditSale = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["AllowCreditSale"], 0);
                        cpGSTINNo = VeldeBex.DBValueToCLRConverter.ToString(dataRow["cpGSTINNo"], "");
                        cpGSTINDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["cpGSTINDate"]);
                        cpGSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(dataRow["cpGSTStateCode"], "");
                        MDISDId = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataRow["MDISDId"]);

                        isEmployee = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["IsEmployee"], 0);

                        // Checks whether the customer already exists in POSDB's v_Customer; the id
                        // is escaped because it goes into the filter text.
                        DataSet ds_d = GetCustomers(null, new VeldeBex.Core.FilterCriteria("CustomerId = '" + EscapeSql(customerIdToBeFetched) + "'"), null);
                        if (ds_d.Tables[0].Rows.Count == 0)
                            InsertCustomerDownLoad(customerIdToBeFetched, cardNoToBeFetched, membershNo, creatorId, modifiedBy, modifiedOn, salutation,
                                address1, address2, address3, fName, mName, LName, profession, religion, gender, dob, spouseName, doa, address, district, city, pIN, state,
                                country, phone1, phone2, mobile, email, memberSince, remarks, receiveMessages, prefCommunicationMode, pANNo, allowCreditSale, cpGSTINNo, cpGSTINDate, cpGSTStateCode, isEmployee,
                                MDISDId);
                        else
                        {

                            // The local row's dataVersion, or 0 when it is null, is what
                            // UpdateCustomer sends, not a value from the web.
                            Int64 dataVersion = VeldeBex.DBValueToCLRConverter.ToInt64(ds_d.Tables[0].Rows[0]["dataVersion"], 0L);

                            // creatorId is passed in the modifiedById position, so the current
                            // user is recorded as the modifier.
                            UpdateCustomer(customerIdToBeFetched, cardNoToBeFetched, salutation, fName, mName, LName, profession, religion,
                                gender, dob, spouseName, doa, address1, address2, address3, district, city, pIN, state, country, phone1,
                                phone2, mobile, email, memberSince, membershNo, remarks, receiveMessages, prefCommunicationMode,
                                modifiedOn, creatorId, modifiedBy, dataVersion, pANNo, allowCreditSale, cpGSTINNo, cpGSTINDate, cpGSTStateCode, isEmployee,
                                MDISDId);
                        }

                    }
                }

                // Complete the transaction scope
                ts.Complete();
            }
        }

        public void InsertLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor,
                            decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded,
                            string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplForItemPromo,
                            int OTPEnabled)
        {
            string procName = "";
            
                procName = "spDxLPBenefitIns";
                System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
                POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(benefitId));
                POSDB.AddInParameter(dbCommand, "Benefit", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(benefit));
                POSDB.AddInParameter(dbCommand, "Mode", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(mode));
                POSDB.AddInParameter(dbCommand, "Description", DbType.String,
                   VeldeBex.CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(dbCommand, "DisFactor", DbType.Decimal, disFactor);
            POSDB.AddInParameter(dbCommand, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            POSDB.AddInParameter(dbCommand, "PntPointEarned", DbType.Decimal, pntPointEarned);
            POSDB.AddInParameter(dbCommand, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
            POSDB.AddInParameter(dbCommand, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
            
            // Sent exactly as given, without ConvertString, unlike the other strings in this call.
            POSDB.AddInParameter(dbCommand, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
            POSDB.AddInParameter(dbCommand, "RoundBasis", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(roundBasis));
            POSDB.AddInParameter(dbCommand, "RoundMultiples", DbType.Decimal, roundMultiples);
            POSDB.AddInParameter(dbCommand, "RoundLimit", DbType.Int32, roundLimit);                
                POSDB.AddInParameter(dbCommand, "IsApplicableForPromoItem", DbType.Int32, isApplForItemPromo);
            POSDB.AddInParameter(dbCommand, "IsOTPEnabled", DbType.Int32, OTPEnabled);
            POSDB.ExecuteNonQuery(dbCommand);
        }
        /// <summary>
        /// Removes all exception rows of one benefit. DownloadCustomerFromWeb calls it after each
        /// benefit is written and before the downloaded exceptions are inserted.
        /// </summary>
        public void DeleteBenefitExceptionDetail(string benefitId)
        {
            string procName = "spDxLPBenefitExpDetailDel";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(benefitId));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void InsertBenefitExceptionDetail(string benefitExpDetailId, string benefitId, string division, string section, string department, string article,
                    string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5,
                    string desc6, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned)
        {
            string procName = "spDxLPBenefitExpDetailIns";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "LPBenefitExpDetailId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(benefitExpDetailId));
            POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(benefitId));
            POSDB.AddInParameter(dbCommand, "Division", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(division));
            POSDB.AddInParameter(dbCommand, "Section", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(section));
            POSDB.AddInParameter(dbCommand, "Department", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(department));
            POSDB.AddInParameter(dbCommand, "Article", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(article));
            POSDB.AddInParameter(dbCommand, "CAT1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cat1));
            POSDB.AddInParameter(dbCommand, "CAT2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cat2));
            POSDB.AddInParameter(dbCommand, "CAT3", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cat3));
            POSDB.AddInParameter(dbCommand, "CAT4", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cat4));
            POSDB.AddInParameter(dbCommand, "CAT5", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cat5));
            POSDB.AddInParameter(dbCommand, "CAT6", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cat6));
            POSDB.AddInParameter(dbCommand, "Desc1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(desc1));
            POSDB.AddInParameter(dbCommand, "Desc2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(desc2));
            POSDB.AddInParameter(dbCommand, "Desc3", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(desc3));
            POSDB.AddInParameter(dbCommand, "Desc4", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(desc4));
            POSDB.AddInParameter(dbCommand, "Desc5", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(desc5));
            POSDB.AddInParameter(dbCommand, "Desc6", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(desc6));
            POSDB.AddInParameter(dbCommand, "DisFactor", DbType.Decimal, disFactor);
            POSDB.AddInParameter(dbCommand, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            POSDB.AddInParameter(dbCommand, "PntPointEarned", DbType.Decimal, pntPointEarned);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Records a card through spLPCardDownloadIns together with the holder's profile and a
        /// status supplied by the caller. The call in DownloadCustomerFromWeb has six arguments, so
        /// it binds to the shorter overload further down.
        /// </summary>
        public void InsertLPCard(string cardNo, int? sequence, string salutation, string status, string FName,
                    string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName,
                    DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1,
                    string phone2, string mobile, string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks,
                    int receiveMessage, string prefCommunicationMode)
        {
            string procName = "";
                procName = "spLPCardDownloadIns";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "Seq", DbType.Int32, sequence);                
                POSDB.AddInParameter(dbCommand, "Salutation", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
                POSDB.AddInParameter(dbCommand, "Status", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(status));
                POSDB.AddInParameter(dbCommand, "FName", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(FName));
                POSDB.AddInParameter(dbCommand, "MName", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(MName));
                POSDB.AddInParameter(dbCommand, "LName", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(LName));
                POSDB.AddInParameter(dbCommand, "Profession", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(profession));
                POSDB.AddInParameter(dbCommand, "Religion", DbType.String,
                   VeldeBex.CLRToDBValueConverter.ConvertString(religion));
                POSDB.AddInParameter(dbCommand, "Gender", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(gender));
                // The dates of birth, anniversary, membership and validity are sent as DateTime,
                // keeping any time part.
                POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime, DOB);
                POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
                POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime, DOA);
                POSDB.AddInParameter(dbCommand, "Address", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(address));
                POSDB.AddInParameter(dbCommand, "District", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(district));
                POSDB.AddInParameter(dbCommand, "CIty", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(city));
                POSDB.AddInParameter(dbCommand, "PIN", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(PIN));
                POSDB.AddInParameter(dbCommand, "State", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(state));
                POSDB.AddInParameter(dbCommand, "Country", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(country));

                POSDB.AddInParameter(dbCommand, "Phone1", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
                POSDB.AddInParameter(dbCommand, "Phone2", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
                POSDB.AddInParameter(dbCommand, "Mobile", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
                POSDB.AddInParameter(dbCommand, "Email", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(email));
                POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, memberSince);
                POSDB.AddInParameter(dbCommand, "ValidityInMonths", DbType.Int32, validityInMonths);
                POSDB.AddInParameter(dbCommand, "ValidUpto", DbType.DateTime, validUpto);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
                POSDB.AddInParameter(dbCommand, "ReceiveMessage", DbType.Int32, receiveMessage);
                POSDB.AddInParameter(dbCommand, "PrefCommunicationmode", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void UpdateLPCard(string cardNo, int? sequence, string salutation, string status, string FName,
                    string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName,
                    DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1,
                    string phone2, string mobile, string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks,
                    int receiveMessage, string prefCommunicationMode)
        {
            string procName = "";
                procName = "spDxLPCardUpd";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "Seq", DbType.Int32, sequence);
            POSDB.AddInParameter(dbCommand, "Salutation", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "Status", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(status));
            POSDB.AddInParameter(dbCommand, "FName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCommand, "MName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCommand, "Profession", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "Religion", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(dbCommand, "Gender", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime, DOB);
            POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime, DOA);
            POSDB.AddInParameter(dbCommand, "Address", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address));
            POSDB.AddInParameter(dbCommand, "District", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "CIty", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "PIN", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(dbCommand, "State", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(country));

            POSDB.AddInParameter(dbCommand, "Phone1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "Phone2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, memberSince);
            POSDB.AddInParameter(dbCommand, "ValidityInMonths", DbType.Int32, validityInMonths);
            POSDB.AddInParameter(dbCommand, "ValidUpto", DbType.DateTime, validUpto);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(dbCommand, "ReceiveMessage", DbType.Int32, receiveMessage);
            POSDB.AddInParameter(dbCommand, "PrefCommunicationmode", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Adds one benefit assignment for cardNo. DownloadCustomerFromWeb calls it once per row of
        /// table 2, after DeleteCardBenefit has emptied the card's list.
        /// </summary>
        public void InsertLPCardBenefit(string cardNo,  string LPBenefitId, string LPBenefitDetailId, DateTime effectiveFrom, DateTime? validUpto,int IsActive)
        {
            string procName = "";
                procName = "spDxLPCardBenefitIns";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitId));
            POSDB.AddInParameter(dbCommand, "LPCardBenefitDetailId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "effectiveFrom", DbType.DateTime, effectiveFrom);
            POSDB.AddInParameter(dbCommand, "ValidUpto", DbType.DateTime, validUpto);
            POSDB.AddInParameter(dbCommand, "IsActive", DbType.Int32, IsActive);
            // NewId is declared as an output but is never read back, so the caller gets no id.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Changes the effective period of the assignment identified by card number and benefit id.
        /// Unlike the insert, it sends no detail id and no active flag.
        /// </summary>
        public void UpdateLPCardBenefit(string cardNo, string LPBenefitId, DateTime effectiveFrom, DateTime? validUpto)
        {
            string procName = "";
               procName = "spDxLPCardBenefitUpd";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitId));
            POSDB.AddInParameter(dbCommand, "effectiveFrom", DbType.DateTime, effectiveFrom);
            POSDB.AddInParameter(dbCommand, "ValidUpto", DbType.DateTime, validUpto);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// An empty result means the benefit is not stored locally, which is how the download
        /// chooses between insert and update.
        /// </summary>
        public DataSet GetLPBenefit(string benefitId)
        {
            return GetDataSet("v_LPBenefit", null, new VeldeBex.Core.FilterCriteria("LPBenefitId = '" + EscapeSql(benefitId) + "'"), null);
        }

        /// <summary>
        /// Returns the v_LPCard rows whose CARDNO equals the escaped cardNumber.
        /// </summary>
        public DataSet GetLPCards(string cardNumber)
        {
            return GetDataSet("v_LPCard", null, new VeldeBex.Core.FilterCriteria("CARDNO = '" + EscapeSql(cardNumber) + "'"), null);
        }

        /// <summary>
        /// Queries v_LPCardBenefit with the caller's arguments. Any restriction to discount rows
        /// must come from filterCriteria.
        /// </summary>
        public DataSet GetCardDiscountBenefit(VeldeBex.Core.ColumnList columnList, VeldeBex.Core.FilterCriteria filterCriteria, VeldeBex.Core.SortOrder sortorder)
        {
            return GetDataSet("v_LPCardBenefit", columnList, filterCriteria, sortorder);
        }

        /// <summary>
        /// Runs the same query as GetCardDiscountBenefit, so only the caller's filter separates
        /// point rows from discount rows.
        /// </summary>
        public DataSet GetCardPointBenefit(VeldeBex.Core.ColumnList columnList, VeldeBex.Core.FilterCriteria filterCriteria, VeldeBex.Core.SortOrder sortorder)
        {
            return GetDataSet("v_LPCardBenefit", columnList, filterCriteria, sortorder);
        }

        /// <summary>
        /// Reads the card's point rows from the web database rather than POSDB and returns the
        /// first table; an unknown card yields an empty table.
        /// </summary>
        public DataTable GetAvailablePointsFromWeb(string cardNo)
        {
            string sqlSelect = string.Format("Select * From v_LPCardPoint Where CardNo = '{0}'",EscapeSql(cardNo));
            DataTable dataTable = _webDB.ExecuteDataSet(CommandType.Text, sqlSelect).Tables[0];

            return dataTable;
        }

        /// <summary>
        /// Returns the discount benefit in force today: among the card's mode D rows effective on
        /// or before today's midnight, the one with the latest EffectiveFrom. For example, with
        /// rows effective on the 1st, 10th and 20th and today the 15th, the 10th's row is returned.
        /// Today comes from the database server's GETDATE, not from AppContext.CurrentDate.
        /// </summary>
        public DataTable GetCurrentDiscountBenefit(string cardNo)
        {
            
            // DATEDIFF counts whole days from the base date and DATEADD adds them back, giving
            // today at 00:00. A row whose EffectiveFrom carries a later time today is therefore
            // not yet current.
            string sqlSelect = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'D' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) ORDER BY EffectiveFrom DESC",EscapeSql(cardNo));
            DataTable dataTable = GetDataSet(sqlSelect).Tables[0];
            return dataTable;
        }

        /// <summary>
        /// The point-mode version of GetCurrentDiscountBenefit, with the same midnight cutoff and
        /// latest-first ordering.
        /// </summary>
        public DataTable GetCurrentPointBenefit(string cardNo)
        {
            
            string sqlSelect = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'P' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) ORDER BY EffectiveFrom DESC",EscapeSql(cardNo));
            DataTable dataTable = GetDataSet(sqlSelect).Tables[0];

            return dataTable;
        }

        /// <summary>
        /// Returns the latest point benefit by EffectiveFrom with no date limit, so a future-dated
        /// row beats the current one. For example, with rows for the 1st and 20th and today the
        /// 15th, this returns the 20th's row, while GetCurrentPointBenefit returns the 1st's.
        /// </summary>
        public DataTable GetAssignedBenefit(string cardNo)
        {
            string sqlSelect = string.Empty;
            sqlSelect = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'P' ORDER BY EffectiveFrom DESC", EscapeSql(cardNo));
            DataTable dataTable = GetDataSet(sqlSelect).Tables[0];

            return dataTable;
        }

        /// <summary>
        /// Returns the earliest mode D row that takes effect strictly after today's midnight. With
        /// rows for the 1st, 10th and 20th and today the 15th, that is the 20th's row. With nothing
        /// in the future, the table is empty.
        /// </summary>
        public DataTable GetNextDiscountBenefit(string cardNo)
        {
            
            string sqlSelect = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'D' AND EffectiveFrom > (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE())))  ORDER BY EffectiveFrom ASC",EscapeSql(cardNo));
            DataTable dataTable = GetDataSet(sqlSelect).Tables[0];

            return dataTable;
        }

        /// <summary>
        /// The point-mode version of GetNextDiscountBenefit, with the same strict after-midnight
        /// test and earliest-first ordering.
        /// </summary>
        public DataTable GetNextPointBenefit(string cardNo)
        {
            
            string sqlSelect = string.Format("Select TOP 1 * From v_LPCardBenefit Where CardNo = '{0}' AND BenefitMode = 'P' AND EffectiveFrom > (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) ORDER BY EffectiveFrom ASC",EscapeSql(cardNo));
            DataTable dataTable = GetDataSet(sqlSelect).Tables[0];

            return dataTable;
        }

        /// <summary>
        /// Returns the exception rows of one benefit, ordered by LPBenefitExpDetailId, as the first
        /// table of the result.
        /// </summary>
        public DataTable GetBenefitExceptions(string benefitId)
        {
            return GetDataSet("v_LPBenefitExpDetail", null, new VeldeBex.Core.FilterCriteria("LPBenefitId = '" + EscapeSql(benefitId) + "'"), new VeldeBex.Core.SortOrder("LPBenefitExpDetailId")).Tables[0];
        }

        /// <summary>
        /// Searches customers on the web database, and the added Location column marks every row as
        /// Web. criteria is appended after WHERE unchanged, so it must be a non-empty condition
        /// with its literals already escaped; since WHERE is always emitted, an empty condition
        /// leaves nothing after it.
        /// </summary>
        public DataSet SearchCustomerInWeb(string criteria)
        {
            string sqlSelect = "Select *, 'Web' as Location from v_Customer where " + criteria;
            DataSet ds = _webDB.ExecuteDataSet(CommandType.Text, sqlSelect);
            return ds;
        }

        /// <summary>
        /// Inserts a customer with a known id through spCustomerDownLoadIns, first adding the city
        /// to the city master if it is unknown locally. city must not be null because it is trimmed
        /// first, and the trimmed value is used both for the lookup and for the customer row.
        /// </summary>
        public void InsertCustomerDownLoad(string customerId, string cardNo, string membershipNo, int createdById,
                string createdBy, DateTime? createdOn, string salutation, string Address1, string Address2, string Address3, string FName, string MName, string LName, string profession, 
                string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state,
                    string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince,
                    string remarks, int receiveMessage, string prefCommunicationMode, string PAN, int allowCreditSale, 
                    string gstin, DateTime? gstDate, string gstStateCode, int isemployee, int? ISDId)
        {
            string procName = "";
            city = city.Trim();
            // CityInfo.Get looks the city up by name. When nothing is found and the name is
            // non-empty, spCityIns adds it with the given country, state and district and a null
            // STD. An empty city skips the insert.
            VeldeBex.Types.CityInfo cityInfo = VeldeBex.Types.CityInfo.Get(city);
            if (!cityInfo.HasValue && !string.IsNullOrEmpty(city))
            {
                procName = "spCityIns";
                System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
                POSDB.AddInParameter(dbCommand, "Country", DbType.String,
                            VeldeBex.CLRToDBValueConverter.ConvertString(country));
                POSDB.AddInParameter(dbCommand, "State", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(state));
                POSDB.AddInParameter(dbCommand, "District", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(district));
                POSDB.AddInParameter(dbCommand, "City", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(city));
                POSDB.AddInParameter(dbCommand, "STD", DbType.String, null);
                // The new city id placed in NewId is not read.
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCommand);
            }
            // Unlike SaveCustomer's insert, CustomerId is an input here, so the web's id is kept.
            // The creator values come from the arguments rather than from the current identity.
            procName = "spCustomerDownLoadIns";
            System.Data.Common.DbCommand loyDBCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(loyDBCommand, "@CustomerId", DbType.String,
                  VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(loyDBCommand, "@FName", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(loyDBCommand, "@MName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(loyDBCommand, "@LName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(loyDBCommand, "@Address1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(Address1));
            POSDB.AddInParameter(loyDBCommand, "@Address2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(Address2));
            POSDB.AddInParameter(loyDBCommand, "@Address3", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(Address3));
            POSDB.AddInParameter(loyDBCommand, "@PIN", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(loyDBCommand, "@Phone1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(loyDBCommand, "@Phone2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(loyDBCommand, "@Mobile", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(loyDBCommand, "@Email", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(loyDBCommand, "@DOB", DbType.DateTime,
                        DOB);
            POSDB.AddInParameter(loyDBCommand, "@DOA", DbType.DateTime,
                        DOA);
            POSDB.AddInParameter(loyDBCommand, "@SpouseName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(loyDBCommand, "@Gender", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(loyDBCommand, "@Salutation", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(loyDBCommand, "@Profession", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(loyDBCommand, "@Religion", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(religion));

            POSDB.AddInParameter(loyDBCommand, "@CIty", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(loyDBCommand, "@District", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(loyDBCommand, "@State", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(loyDBCommand, "@Country", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(loyDBCommand, "@Membersince", DbType.DateTime,
                        memberSince);
            POSDB.AddInParameter(loyDBCommand, "@Remarks", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(loyDBCommand, "@ReceiveMessage", DbType.Int32,
                        receiveMessage);
            POSDB.AddInParameter(loyDBCommand, "@PrefCommunicationmode", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.AddInParameter(loyDBCommand, "@LPCardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(loyDBCommand, "@MembershipNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(membershipNo));
            POSDB.AddInParameter(loyDBCommand, "CreatedOn", DbType.DateTime,
                createdOn);
            POSDB.AddInParameter(loyDBCommand, "CreatedById", DbType.Int32, createdById);
            POSDB.AddInParameter(loyDBCommand, "CreatedBy", DbType.String,
                        createdBy);
            POSDB.AddInParameter(loyDBCommand, "PANNo", DbType.String,
            VeldeBex.CLRToDBValueConverter.ConvertString(PAN));

            POSDB.AddInParameter(loyDBCommand, "@AllowCreditSale", DbType.Int32, allowCreditSale);
            POSDB.AddInParameter(loyDBCommand, "@CpGSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstin));
            POSDB.AddInParameter(loyDBCommand, "@CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(loyDBCommand, "@CpGSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstStateCode));

            POSDB.AddInParameter(loyDBCommand, "@IsEmployee", DbType.Int32, isemployee);
            // ISDId is nullable; a null passes through as is, just as in SaveCustomer.
            POSDB.AddInParameter(loyDBCommand, "@MDISDId", DbType.Int32, ISDId);
            POSDB.ExecuteNonQuery(loyDBCommand);
        }


        /// <summary>
        /// Overwrites a local customer with downloaded values through spCustomerUpd, the procedure
        /// SaveCustomer uses for updates. The caller supplies the modifier name as text and
        /// dataVersion from the local row.
        /// </summary>
        public void UpdateCustomer(string customerId, string LPCardNo, string salutation, string fname, string mname, string lname, string profession,
                                    string religion, string gender, DateTime? DOB, string spouseName,
                                    DateTime? DOA, string address1, string address2, string address3, string district, string city, string pin, string state,
                                    string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, string membershipNo,
                                    string remarks, int receiveMessage, string prefCommunicationMode, DateTime? modifiedOn, int modifiedById, string modifiedBy,
                                    long dataVersion, string PAN, int allowCreditSale, string gstin, DateTime? gstDate, string gstStateCode, int isemployee ,int? ISDId)
        {
            string procName = "";
            // The city is trimmed and, if unknown and non-empty, added to the city master exactly
            // as in InsertCustomerDownLoad; the two blocks must stay alike.
            city = city.Trim();
            VeldeBex.Types.CityInfo cityInfo = VeldeBex.Types.CityInfo.Get(city);
            if (!cityInfo.HasValue && !string.IsNullOrEmpty(city))
            {
                procName = "spCityIns";
                System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
                POSDB.AddInParameter(dbCommand, "Country", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(country));
                POSDB.AddInParameter(dbCommand, "State", DbType.String,
                   VeldeBex.CLRToDBValueConverter.ConvertString(state));
                POSDB.AddInParameter(dbCommand, "District", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(district));
                POSDB.AddInParameter(dbCommand, "City", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(city));
                POSDB.AddInParameter(dbCommand, "STD", DbType.String, null);
                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                POSDB.ExecuteNonQuery(dbCommand);
            }
            procName = "spCustomerUpd";
            System.Data.Common.DbCommand loyDBCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(loyDBCommand, "CustomerId", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            POSDB.AddInParameter(loyDBCommand, "FName", DbType.String,
                       VeldeBex.CLRToDBValueConverter.ConvertString(fname));
            POSDB.AddInParameter(loyDBCommand, "MName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(mname));
            POSDB.AddInParameter(loyDBCommand, "LName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(lname));
            POSDB.AddInParameter(loyDBCommand, "Address1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(loyDBCommand, "Address2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(loyDBCommand, "Address3", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(loyDBCommand, "PIN", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(pin));
            POSDB.AddInParameter(loyDBCommand, "Phone1", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(loyDBCommand, "Phone2", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(loyDBCommand, "Mobile", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(loyDBCommand, "Email", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(loyDBCommand, "DOB", DbType.DateTime,
                        DOB);
            POSDB.AddInParameter(loyDBCommand, "DOA", DbType.DateTime,
                        DOA);
            POSDB.AddInParameter(loyDBCommand, "SpouseName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(loyDBCommand, "Gender", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(loyDBCommand, "Salutation", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(loyDBCommand, "Profession", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(loyDBCommand, "Religion", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(religion));

            POSDB.AddInParameter(loyDBCommand, "City", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(loyDBCommand, "District", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(loyDBCommand, "State", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(loyDBCommand, "Country", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(loyDBCommand, "Membersince", DbType.DateTime,
                        memberSince);
            POSDB.AddInParameter(loyDBCommand, "MembershipNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(membershipNo));
            POSDB.AddInParameter(loyDBCommand, "Remarks", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(loyDBCommand, "ReceiveMessage", DbType.Int32,
                        receiveMessage);
            POSDB.AddInParameter(loyDBCommand, "PrefCommunicationmode", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            POSDB.AddInParameter(loyDBCommand, "LPCardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(LPCardNo));
            // The audit values come entirely from the arguments. DownloadCustomerFromWeb passes
            // the current user's id and name and the application's current date.
            POSDB.AddInParameter(loyDBCommand, "LastModifiedById", DbType.Int32, modifiedById);

            POSDB.AddInParameter(loyDBCommand, "LastModifiedOn", DbType.DateTime,
                        modifiedOn);
            POSDB.AddInParameter(loyDBCommand, "LastModifiedBy", DbType.String,
                        modifiedBy);
            POSDB.AddInParameter(loyDBCommand, "DataVersion", DbType.Int64, dataVersion);
            POSDB.AddInParameter(loyDBCommand, "PANNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(PAN));
            POSDB.AddInParameter(loyDBCommand, "AllowCreditSale", DbType.Int32, allowCreditSale);
            POSDB.AddInParameter(loyDBCommand, "CpGSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstin));
            POSDB.AddInParameter(loyDBCommand, "CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(loyDBCommand, "CpGSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(loyDBCommand, "IsEmployee", DbType.Int32, isemployee);
            POSDB.AddInParameter(loyDBCommand, "MDISDId", DbType.Int32, ISDId);
            POSDB.ExecuteNonQuery(loyDBCommand);
        }

        /// <summary>
        /// The card insert used by DownloadCustomerFromWeb. The status is always "I", and validity
        /// in months is sent as Int16. Seq, issuedOn and Validityinmonths pass through the nullable
        /// converters before they are added.
        /// </summary>
        public void InsertLPCard(string cardNo,DateTime? issuedOn,int? Validityinmonths,DateTime? validUpto,string customerid,int? Seq)
        {
            string procName = "";
                procName = "spDxLPCardIns";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "@CardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "@Seq", DbType.Int32, VeldeBex.DBValueToCLRConverter.ToNullableInt(Seq));
            POSDB.AddInParameter(dbCommand, "@Status", DbType.String, "I");
                POSDB.AddInParameter(dbCommand, "@IssuedOn", DbType.DateTime,
                    VeldeBex.DBValueToCLRConverter.ToNullableDateTime(issuedOn));
                POSDB.AddInParameter(dbCommand, "@ValidityInMonths", DbType.Int16,
                    VeldeBex.DBValueToCLRConverter.ToNullableInt(Validityinmonths));
                POSDB.AddInParameter(dbCommand, "@ValidUpto", DbType.DateTime, validUpto);
            POSDB.AddInParameter(dbCommand, "@CustomerId", DbType.String,
                 VeldeBex.CLRToDBValueConverter.ConvertString(customerid));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// The card update used by DownloadCustomerFromWeb. It sets status "I" along with the
        /// issue, validity, expiry and customer fields, with both dates typed as Date.
        /// </summary>
        public void UpdateLPCard(string cardNo,DateTime? issuedOn,int? Validityinmonths,DateTime? validUpto,string customerid,int? Seq)
        {
            string procName = "";
                procName = "spDxLPCardUpd";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "@CardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "@Status", DbType.String, "I");
                POSDB.AddInParameter(dbCommand, "@IssuedOn", DbType.Date, issuedOn);
                POSDB.AddInParameter(dbCommand, "@ValidityInMonths", DbType.Int16, Validityinmonths);
                POSDB.AddInParameter(dbCommand, "@ValidUpto", DbType.Date, validUpto);
            POSDB.AddInParameter(dbCommand, "@CustomerId", DbType.String,
                 VeldeBex.CLRToDBValueConverter.ConvertString(customerid));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Returns the v_LPCardBenefit row whose LPCardBenefitId equals the escaped argument.
        /// </summary>
        public DataSet GetLPCardBenefit(string lpCardBenefitId)
        {
            return GetDataSet("v_LPCardBenefit", null, new VeldeBex.Core.FilterCriteria("LPCardBenefitId = '" + EscapeSql(lpCardBenefitId) + "'"), null);
        }

        /// <summary>
        /// Records a card as issued to customerId through spLPCardIssuedInfoUpd, using issuedOn as
        /// both the issue date and the modification date. validUpto is filled only when the card
        /// has ValidityInMonths and no ValidUpto; in every other case null is sent.
        /// </summary>
        private void UpdateCardStatus(string customerId, IXLEDEX.POS.Invoice.Business.CardInfo card, int modifierId,
                                        DateTime issuedOn, long dataVersion)
        {
            string procName;
            System.Data.Common.DbCommand dbCommand = null;
            DateTime? validUpto=null;
         

            procName = "spLPCardIssuedInfoUpd";
            dbCommand = POSDB.GetStoredProcCommand(procName);
            if (card.ValidityInMonths.HasValue)
                if (!card.ValidUpto.HasValue) {
                    // The expiry counts from AppContext.CurrentDate, not issuedOn, and is the day
                    // before the same day of the month after ValidityInMonths months. For example,
                    // the 15th with 12 months gives the 14th twelve months later. For the 31st
                    // with one month, AddMonths clamps to the last day of the shorter month before
                    // one day is taken off.
                    DateTime dt = VeldeBex.AppContext.CurrentDate;
                    dt = dt.AddMonths(card.ValidityInMonths.Value);
                    validUpto = dt.AddDays(-1);
                }
            POSDB.AddInParameter(dbCommand, "@Cardno", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(card.CardNo));
            POSDB.AddInParameter(dbCommand, "@Issuedon", DbType.DateTime, issuedOn);
            POSDB.AddInParameter(dbCommand, "@Validupto", DbType.Date, validUpto);
            POSDB.AddInParameter(dbCommand, "@CustomerId", DbType.String, customerId);
            POSDB.AddInParameter(dbCommand, "@LastModifiedById", DbType.Int32, modifierId);
            POSDB.AddInParameter(dbCommand, "@LastModifiedOn", DbType.Date, issuedOn);
            // This is the card's version as passed by SaveCustomer, not the customer's.
            POSDB.AddInParameter(dbCommand, "@Dataversion", DbType.Int64, dataVersion);
            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Removes every benefit assignment of cardNo. DownloadCustomerFromWeb calls it before
        /// inserting the downloaded list again.
        /// </summary>
        private void DeleteCardBenefit(string cardNo)
        {
            string procName;
            System.Data.Common.DbCommand dbCommand = null;
            
            procName = "spDxLPCardBenefitDel";
            dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.ExecuteNonQuery(dbCommand);
        }

        public void UpdateLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor,
                    decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded,
                    string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplForItemPromo,
                    int OTPEnabled)
        {
            string procName = "";
            
                procName = "spDxLPBenefitUpd";
                System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
                POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(benefitId));
                POSDB.AddInParameter(dbCommand, "Benefit", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(benefit));
                POSDB.AddInParameter(dbCommand, "Mode", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(mode));
                POSDB.AddInParameter(dbCommand, "Description", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(dbCommand, "DisFactor", DbType.Decimal, disFactor);
            POSDB.AddInParameter(dbCommand, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            POSDB.AddInParameter(dbCommand, "PntPointEarned", DbType.Decimal, pntPointEarned);
            POSDB.AddInParameter(dbCommand, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
            POSDB.AddInParameter(dbCommand, "PntAmountReward", DbType.Decimal, pntAmountRewarded);

            POSDB.AddInParameter(dbCommand, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
            POSDB.AddInParameter(dbCommand, "RoundBasis", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(roundBasis));
            POSDB.AddInParameter(dbCommand, "RoundMultiples", DbType.Decimal, roundMultiples);
            POSDB.AddInParameter(dbCommand, "RoundLimit", DbType.Int32, roundLimit);
            POSDB.AddInParameter(dbCommand, "IsapplicableForPromoItem", DbType.Int32, isApplForItemPromo);
            POSDB.AddInParameter(dbCommand, "IsOTPEnabled", DbType.Int32, OTPEnabled);

            POSDB.ExecuteNonQuery(dbCommand);
        }

        /// <summary>
        /// Creates a minimal customer from name, mobile, email, birth date and membership number
        /// through spERCustomerIns, identified by CUID and terminal like SaveCustomer's insert. The
        /// creation time and creator come from AppContext, which must hold an NPOSUser. The
        /// generated id is returned in customerId.
        /// </summary>
        public void DownLoadERCustomer(string CUID,int terminalId, string fname, string lname, string mobileNo, string membershipNo,
                            string email, DateTime? DOB, out string customerId)
        {
            string procName = "";
            customerId = string.Empty;
            procName = "spERCustomerIns";
            System.Data.Common.DbCommand dbCommand = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(dbCommand, "CUID", DbType.String,
                    VeldeBex.CLRToDBValueConverter.ConvertString(CUID));
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(dbCommand, "FName", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(fname));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(lname));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(mobileNo));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(dbCommand, "@DOB", DbType.DateTime,
                        DOB);
            POSDB.AddInParameter(dbCommand, "MembershipNo", DbType.String,
                VeldeBex.CLRToDBValueConverter.ConvertString(membershipNo));
            DateTime createdOn = VeldeBex.AppContext.CurrentDate;
            // The casts throw InvalidCastException if the current user is not an NPOSUser, before
            // anything is executed.
            int createdById = VeldeBex.DBValueToCLRConverter.ToInt( ((IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).UserId,0);
            string createdBy = ((IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).Name;
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime,
                createdOn);
            POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdById);

            POSDB.AddInParameter(dbCommand, "CreatedBy", DbType.String,
                        createdBy);
            // Receives the new id, up to 50 characters; it is read only after ExecuteNonQuery has
            // run.
            POSDB.AddOutParameter(dbCommand, "@CustomerId", DbType.String, 50);

            POSDB.ExecuteNonQuery(dbCommand);
            customerId = POSDB.GetParameterValue(dbCommand, "@CustomerId").ToString();

        }

        /// <summary>
        /// Returns true when GSTSTATE has at least one row whose GSTSTATECODE equals the escaped
        /// gstin argument and whose ISEXTINCT is 1. A matching code whose ISEXTINCT is 0, or no
        /// matching row at all, gives false.
        /// </summary>
        public bool IsExtinntState(string gstin)
        {
            string SqlSelect = string.Empty;

            SqlSelect = string.Format("SELECT * FROM GSTSTATE WHERE GSTSTATECODE = '{0}' AND ISEXTINCT = 1", EscapeSql(gstin));
            if (GetDataSet(SqlSelect).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
    }
}
