/*
 * Reads and writes customer, loyalty-card and loyalty-benefit data for a point-of-sale store. Most
 * calls go through the inherited POSDB database, and two reads use a second database built from
 * the web connection string. Lookups use either the base GetDataSet helper with column, filter and
 * sort objects, or parameterized SQL text, while writes go through stored procedures. SaveCustomer
 * chooses insert or update by whether a customer id is given, then links an issued card.
 * DownloadCustomerFromWeb pulls one multi-table result from a web database and replays it into
 * local tables in a fixed order inside one transaction scope.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql; 
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types;

using NPOS.Types;


using NPOS.Types.Customer;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.Customer.DataAccess.SQL
{
#region Class Declaration
    /// <summary>
    /// Holds no state beyond _webDB, and every method builds its own command, so calls are
    /// independent except where DownloadCustomerFromWeb and SaveCustomer chain other methods in a
    /// set order.
    /// </summary>
    public class CustomerDataAccess : DataAccessBaseSQL, ICustomerDataAccess
    {
        /// <summary>
        /// Second database handle, created in the constructor and used only by GetCardsFromWeb and
        /// GetAvailablePointsFromWeb; DownloadCustomerFromWeb reads from the Database passed to it,
        /// not from this field.
        /// </summary>
        SqlDatabase _webDB = null;
        public CustomerDataAccess()
            : base()
        {
            // The connection string is read once here, so an instance keeps using whatever web
            // database AppContext named at the moment it was constructed.
            _webDB = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(AppContext.WebConnectionString);
        }
    #endregion

    #region GetData
        /// <summary>
        /// Returns rows of the v_Customer view shaped by the given columns, filter and sort; it
        /// makes the same call as GetCustomers.
        /// </summary>
        public DataSet GetCustomer(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("v_Customer", columnsToFetch, criteria, order);
        }


        /// <summary>
        /// Reads v_LPCard; DownloadCustomerFromWeb calls it with only a CardNo filter and treats an
        /// empty first table as meaning the card is not present locally.
        /// </summary>
        public DataSet GetCard(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_LPCard", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Builds plain SQL text for POSDB: an empty criteria string selects every V_Customer row,
        /// otherwise the string is appended verbatim after WHERE and must already be a valid
        /// condition for that view. A null criteria throws NullReferenceException at the ToString
        /// call.
        /// </summary>
        public DataSet GetCardFromLocal(string criteria)
        {
            string sql = "";

            if (criteria.ToString().Length == 0)
            {
                // string.Format with no arguments returns the literal unchanged, so no WHERE
                // clause is added in this branch.
                sql = string.Format("Select * From V_Customer");
            }
            else
            {

                sql = "Select * From V_Customer Where " + criteria;
            }

            // Runs as CommandType.Text; the returned DataSet holds the single table that one
            // SELECT produces, with whatever columns the view exposes.
            return this.POSDB.ExecuteDataSet(CommandType.Text, sql);
        }

        /// <summary>
        /// Reads the Store table with the given columns and filter; no sort order is passed, so row
        /// order is left to the base helper and the server.
        /// </summary>
        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            return this.GetDataSet("Store", columnsToFetch, criteria, null);

        }

        /// <summary>
        /// Follows the same text-building rule as GetCardFromLocal, but the WHERE text is whatever
        /// criteria.ToString() renders and the query runs against _webDB instead of POSDB; an empty
        /// rendering selects every V_Customer row.
        /// </summary>
        public DataSet GetCardsFromWeb(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sql = "";

            if (criteria.ToString().Length == 0)
            {
                sql = string.Format("Select * From V_Customer");
            }
            else
            {

                sql = "Select * From V_Customer Where " + criteria;
            }

            return this._webDB.ExecuteDataSet(CommandType.Text, sql);
        }

        /// <summary>
        /// Returns at most one row: among this card's discount-mode ('D') benefits that started on
        /// or before the start of today, the one with the latest EffectiveFrom. With rows effective
        /// on days 1, 10 and 20 and today being day 15, the day-10 row comes back. No match yields
        /// an empty table, not null.
        /// </summary>
        public DataTable GetCurrentDiscountBenefit(string cardNo)
        {
            string sql = string.Empty;
            // DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE())) is the SQL Server idiom for midnight of
            // the server's current day, so a row effective today at 00:00 counts as current while
            // one effective today at 09:00 does not; that later row is picked up by
            // GetNextDiscountBenefit instead.
            sql = "Select TOP 1 * From v_LPCardBenefit Where CardNo = @CardNo AND BenefitMode = 'D' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) ORDER BY EffectiveFrom DESC";

            // The card number is bound as a parameter rather than spliced into the text, and
            // Tables[0] is the only table this single SELECT produces.
            DbCommand command = this.POSDB.GetSqlStringCommand(sql);
            this.POSDB.AddInParameter(command, "@CardNo", DbType.String, cardNo);
            return this.POSDB.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Point-mode ('P') twin of GetCurrentDiscountBenefit, with the same cut-off at midnight of
        /// the server's day and the same empty-table result when nothing matches.
        /// </summary>
        public DataTable GetCurrentPointBenefit(string cardNo)
        {
            string sql = string.Empty;
            sql = "Select TOP 1 * From v_LPCardBenefit Where CardNo = @CardNo AND BenefitMode = 'P' AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) ORDER BY EffectiveFrom DESC";

            DbCommand command = this.POSDB.GetSqlStringCommand(sql);
            this.POSDB.AddInParameter(command, "@CardNo", DbType.String, cardNo);
            return this.POSDB.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Upcoming discount benefit: strictly after today's midnight, earliest first, so with rows
        /// on days 10, 20 and 25 and today being day 15 it returns the day-20 row. Together with
        /// GetCurrentDiscountBenefit, each dated 'D' row of a card falls on exactly one side of the
        /// midnight boundary.
        /// </summary>
        public DataTable GetNextDiscountBenefit(string cardNo)
        {
            string sql = "Select TOP 1 * From v_LPCardBenefit Where CardNo = @CardNo AND BenefitMode = 'D' AND EffectiveFrom > (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE())))  ORDER BY EffectiveFrom ASC";

            DbCommand command = this.POSDB.GetSqlStringCommand(sql);
            this.POSDB.AddInParameter(command, "@CardNo", DbType.String, cardNo);
            return this.POSDB.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Point-mode counterpart of GetNextDiscountBenefit, using the same strict greater-than
        /// boundary and earliest-first ordering.
        /// </summary>
        public DataTable GetNextPointBenefit(string cardNo)
        {
            string sql = "Select TOP 1 * From v_LPCardBenefit Where CardNo = @CardNo AND BenefitMode = 'P' AND EffectiveFrom > (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) ORDER BY EffectiveFrom ASC";

            DbCommand command = this.POSDB.GetSqlStringCommand(sql);
            this.POSDB.AddInParameter(command, "@CardNo", DbType.String, cardNo);
            return this.POSDB.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Returns every exception-detail row for one benefit id, possibly none; no ORDER BY is
        /// given, so row order is not fixed.
        /// </summary>
        public DataTable GetBenefitExceptions(string benefitId)
        {
            DbCommand command = this.POSDB.GetSqlStringCommand("Select * From v_LPBenefitExpDetail Where LPBenefitId = @LPBenefitId");
            this.POSDB.AddInParameter(command, "@LPBenefitId", DbType.String, benefitId);
            return this.POSDB.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Discount-view reader for card benefits; column, filter and sort handling are left to the
        /// base GetDataSet.
        /// </summary>
        public DataSet GetCardDiscountBenefit(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder)
        {
            return this.GetDataSet("V_LPCARD_BENEFIT_DISCOUNT", columnList, filterCriteria, sortorder);
        }

        /// <summary>
        /// Point-view reader for card benefits, built the same way as GetCardDiscountBenefit.
        /// </summary>
        public DataSet GetCardPointBenefit(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortorder)
        {
            return this.GetDataSet("V_LPCARD_BENEFIT_POINT", columnList, filterCriteria, sortorder);
        }

        /// <summary>
        /// Reads V_PSITE_CITY without a sort order; the local variable only passes the result
        /// through.
        /// </summary>
        public DataSet GetCities(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            DataSet dsCity = null;
            dsCity = this.GetDataSet("V_PSITE_CITY", columnsToFetch, criteria, null);
            return dsCity;
        }


        /// <summary>
        /// With no id, returns an all-NULL first row followed by every MDISD row; the ORDER BY
        /// ConISD applies to the whole UNION ALL, and SQL Server sorts NULL before any text in
        /// ascending order, so the blank row comes first. With an id, returns at most that one
        /// MDISD row.
        /// </summary>
        public System.Data.DataSet GetISDList(int? id)
        {
            DataSet dsISD = null;
            string 	query = "";
            if ( !id.HasValue)
            {
                // ConISD joins name and code with a space and '(+', so a country "X" with code
                // "44" shows as "X (+44)". Under default SQL Server settings a NULL in either
                // column makes the joined value NULL.
                query = "SELECT null as ISDId, null as CountryName ,null as ISDCode, null as AllowMobileNoDigit, null as conISD " +
					" UNION ALL SELECT Id as ISDId, CountryName, ISDCode, AllowMobileNoDigit , CountryName  + ' (+'+ISDCode +')' as ConISD" +
					" From  MDISD order by ConISD";
            }
            else
            {
                // The single-row form builds ConISD without the space or plus sign, giving "X(44)"
                // for the same row. id is an int, so the spliced text is only digits, possibly
                // with a leading minus sign.
                query = "SELECT Id as ISDId, CountryName, ISDCode, AllowMobileNoDigit , CountryName + '(' + ISDCode +')' as ConISD"+ 
					" From  MDISD WHERE Id = " + id;
            }

              // Handed to the base GetDataSet overload that takes SQL text instead of a view name.
              dsISD = this.GetDataSet(query);
            return dsISD;
        }

        /// <summary>
        /// Reads the whole ADMCMP table and turns its CMPCODE into the site code returned to the
        /// caller.
        /// </summary>
        public int GetSiteCode()
        {
            int siteCode = 0;
            DataSet dsBrand = null;
            dsBrand = this.GetDataSet("ADMCMP", null, null, null);

            // Exactly one row is required: zero rows or several rows leave siteCode at 0, and 0 is
            // also the fallback handed to ToInt for a CMPCODE it cannot convert.
            if (dsBrand.Tables[0].Rows.Count == 1)
                siteCode = DBValueToCLRConverter.ToInt(dsBrand.Tables[0].Rows[0]["CMPCODE"],0);

            return siteCode;
        }

        /// <summary>
        /// Runs on _webDB, not POSDB: picks the newest active (IsActive = 1) row from
        /// v_LPCardBenefitPoint that started by midnight of the web server's current day, or
        /// returns an empty table.
        /// </summary>
        public DataTable GetAvailablePointsFromWeb(string cardNo)
        {
            string sql = "Select TOP 1 * From v_LPCardBenefitPoint Where CardNo = @CardNo AND EffectiveFrom <= (DATEADD(dd, 0, DATEDIFF(dd, 0, GETDATE()))) AND IsActive = 1 ORDER BY EffectiveFrom DESC";

            DbCommand command = this._webDB.GetSqlStringCommand(sql);
            this._webDB.AddInParameter(command, "@CardNo", DbType.String, cardNo);
            return this._webDB.ExecuteDataSet(command).Tables[0];
        }

        /// <summary>
        /// Returns the whole DataSet; DownloadCustomerFromWeb uses the row count of its first table
        /// to choose between InsertLPBenefit and UpdateLPBenefit.
        /// </summary>
        public DataSet GetLPBenefit(string benefitId)
        {
            DbCommand command = this.POSDB.GetSqlStringCommand("Select * From v_LPBenefit Where LPBenefitId = @LPBenefitId");
            this.POSDB.AddInParameter(command, "@LPBenefitId", DbType.String, benefitId);
            return this.POSDB.ExecuteDataSet(command);
        }

        /// <summary>
        /// Same query as GetCustomer; DownloadCustomerFromWeb uses it to test whether a customer
        /// already exists locally and to read that row's dataVersion.
        /// </summary>
        public DataSet GetCustomers(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("v_Customer", columnsToFetch, criteria, sortOrder);
        }

        /// <summary>
        /// Looks up one card-benefit row by its id on POSDB; an unknown id gives an empty first
        /// table.
        /// </summary>
        public DataSet GetLPCardBenefit(string lpCardBenefitId)
        {
            DbCommand command = this.POSDB.GetSqlStringCommand("Select * From v_LPCardBenefit Where LPCardBenefitId = @LPCardBenefitId");
            this.POSDB.AddInParameter(command, "@LPCardBenefitId", DbType.String, lpCardBenefitId);
            return this.POSDB.ExecuteDataSet(command);
        }

        /// <summary>
        /// Reads the LoyaltyConfiguration table through the base helper with the caller's columns,
        /// filter and sort.
        /// </summary>
        public DataSet GetERConfiguration(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            return this.GetDataSet("LoyaltyConfiguration", columnsToFetch, criteria, order);
        }
    #endregion


    #region Customers

        public string SaveCustomer(string cuid, int terminalId ,string customerId, CardInfo card, string salutation,
                                   string customerFName, string customerMName, string customerLName,
                                   string address1, string address2, string address3, string cityName, string stateName, string countryName, string districtName, string pin,
                                   string phone1, string phone2, string mobile, string email, DateTime? dob, DateTime? doa, DateTime? memberSince, string membershipNo,
                                   string spouseName, string gender, string religion, string profession, string remarks, bool receiveMessages, string communucationMode,
                                   int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, long dataVersion, string _PAN, int _allowCreditSale
                                    , string gstin , DateTime? gstDate, string gstStateCode, int? ISDId
                                  )
            {
                string procedure;
                DbCommand command = null;
                string cId = "";
                // Captured once, so an Issued card saved in this call gets its Membersince from
                // AppContext's current date rather than from the database clock.
                DateTime currDate = AppContext.CurrentDate;

                // A null or empty customerId means insert: the insert path adds @CUID and
                // @TerminalId, and the update path adds @CustomerId as an input. The same test is
                // repeated below for the audit fields and for the return value, so all three
                // branches must stay in step.
                if (!string.IsNullOrEmpty(customerId))
                {
                    procedure = "spCustomerUpd";
                    command = this.POSDB.GetStoredProcCommand(procedure);
                    this.POSDB.AddInParameter(command, "@CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerId));
                }
                else
                {
                    procedure = "spCustomerIns";
                    command = this.POSDB.GetStoredProcCommand(procedure);
                    this.POSDB.AddInParameter(command, "@CUID", DbType.String, CLRToDBValueConverter.ConvertString(cuid));
                    this.POSDB.AddInParameter(command, "@TerminalId", DbType.Int32, terminalId);
                }

                // Caller-supplied strings pass through ConvertString before binding, while the
                // ints and nullable dates are bound as they are.
                this.POSDB.AddInParameter(command, "@FName", DbType.String, CLRToDBValueConverter.ConvertString(customerFName));
                this.POSDB.AddInParameter(command, "@MName", DbType.String, CLRToDBValueConverter.ConvertString(customerMName));
                this.POSDB.AddInParameter(command, "@LName", DbType.String, CLRToDBValueConverter.ConvertString(customerLName));
                this.POSDB.AddInParameter(command, "@Address1", DbType.String, CLRToDBValueConverter.ConvertString(address1));
                this.POSDB.AddInParameter(command, "@Address2", DbType.String, CLRToDBValueConverter.ConvertString(address2));
                this.POSDB.AddInParameter(command, "@Address3", DbType.String, CLRToDBValueConverter.ConvertString(address3));
                
                this.POSDB.AddInParameter(command, "@Pin", DbType.String, CLRToDBValueConverter.ConvertString(pin));
                this.POSDB.AddInParameter(command, "@Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
                this.POSDB.AddInParameter(command, "@Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
                this.POSDB.AddInParameter(command, "@Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
                this.POSDB.AddInParameter(command, "@Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
                // Dob and Doa are bound as DbType.Date, so only the date part reaches the
                // procedure; a null DateTime? is bound as null.
                this.POSDB.AddInParameter(command, "@Dob", DbType.Date, dob);
                this.POSDB.AddInParameter(command, "@Doa", DbType.Date, doa);
                this.POSDB.AddInParameter(command, "@Spousename", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
                this.POSDB.AddInParameter(command, "@Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
                this.POSDB.AddInParameter(command, "@Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
                this.POSDB.AddInParameter(command, "@Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
                this.POSDB.AddInParameter(command, "@Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
                this.POSDB.AddInParameter(command, "@City", DbType.String, CLRToDBValueConverter.ConvertString(cityName));
                this.POSDB.AddInParameter(command, "@District", DbType.String, CLRToDBValueConverter.ConvertString(districtName));
                this.POSDB.AddInParameter(command, "@State", DbType.String, CLRToDBValueConverter.ConvertString(stateName));
                this.POSDB.AddInParameter(command, "@Country", DbType.String, CLRToDBValueConverter.ConvertString(countryName));

                this.POSDB.AddInParameter(command, "@PANNo", DbType.String, CLRToDBValueConverter.ConvertString(_PAN));
                // _allowCreditSale is sent as an Int32 exactly as given, with no range check here.
                this.POSDB.AddInParameter(command, "@AllowCreditSale", DbType.Int32, _allowCreditSale);

                this.POSDB.AddInParameter(command, "@CpGSTINNo", DbType.String, CLRToDBValueConverter.ConvertString(gstin));
                this.POSDB.AddInParameter(command, "@CpGSTINDate", DbType.Date, gstDate);
                this.POSDB.AddInParameter(command, "@CpGSTStateCode", DbType.String, CLRToDBValueConverter.ConvertString(gstStateCode));

                // ISDId is a nullable int, so a null value is bound as null for @MDISDId.
                this.POSDB.AddInParameter(command, "@MDISDId", DbType.Int32, ISDId);
                // Membersince rule: a present card in Issued status forces AppContext's current
                // date and ignores memberSince; a present card in any other status sends the date
                // part of memberSince, or null; no card sends null. So saving again on a later day
                // while the card is still Issued moves Membersince to that day.
                if (card.HasValue)
                {
                    if (card.CardStatus == CardStatus.Issued)
                        this.POSDB.AddInParameter(command, "@Membersince", DbType.Date, currDate);
                    else
                    {
                        if (memberSince.HasValue)
                            this.POSDB.AddInParameter(command, "@Membersince", DbType.Date, memberSince.Value.Date);
                        else
                            this.POSDB.AddInParameter(command, "@Membersince", DbType.Date, null);
                    }
                }
                else
                    this.POSDB.AddInParameter(command, "@Membersince", DbType.Date, null);

                this.POSDB.AddInParameter(command, "@MembershipNo", DbType.String, CLRToDBValueConverter.ConvertString(membershipNo));
                this.POSDB.AddInParameter(command, "@Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
                this.POSDB.AddInParameter(command, "@Receivemessage", DbType.Int32, CLRToDBValueConverter.ConvertBool(receiveMessages,DbType.Int32));
                this.POSDB.AddInParameter(command, "@Prefcommunicationmode", DbType.String, CLRToDBValueConverter.ConvertString(communucationMode));
                // card.CardNo is bound whether or not the card has a value.
                this.POSDB.AddInParameter(command, "@Lpcardno", DbType.String, CLRToDBValueConverter.ConvertString(card.CardNo));

                // The audit fields differ by path: update sends LastModified* and the caller's
                // dataVersion, insert sends Created* plus a 50-character output @CustomerId. Both
                // paths take the user name from AppContext.User.Identity.Name, not from a
                // parameter.
                if (!string.IsNullOrEmpty(customerId))
                {
                    this.POSDB.AddInParameter(command, "@LastModifiedOn", DbType.Date, modifiedOn);
                    this.POSDB.AddInParameter(command, "@LastModifiedById", DbType.Int32, modifierId);
                    this.POSDB.AddInParameter(command, "@Lastmodifiedby", DbType.String, AppContext.User.Identity.Name);
                    this.POSDB.AddInParameter(command, "@Dataversion", DbType.Int64, dataVersion);
                }
                else
                {
                    this.POSDB.AddInParameter(command, "@Createdon", DbType.Date, createdOn);
                    this.POSDB.AddInParameter(command, "@CreatedById", DbType.Int32, creatorId);
                    this.POSDB.AddInParameter(command, "@Createdby", DbType.String, AppContext.User.Identity.Name);
                    this.POSDB.AddOutParameter(command, "@CustomerId", DbType.String, 50);
                }
                

                // Output parameters are filled only after execution, which is why the new id is
                // read after this call.
                this.POSDB.ExecuteNonQuery(command);

                if (!string.IsNullOrEmpty(customerId))
                    cId = customerId;
                else
                    cId = this.POSDB.GetParameterValue(command, "@CustomerId").ToString();

                // Runs after the customer write because on insert the customer id exists only once
                // spCustomerIns has returned, and the card is then tied to cId. modifiedOn is
                // passed as the issue date, so card validity is counted from that value, not from
                // currDate.
                if (card.HasValue && card.CardStatus == CardStatus.Issued)
                {
                    UpdateCardStatus(cId, card, modifierId, modifiedOn, card.Dataversion);
                }

                return cId;
            }

        public void InsertLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit , int isApplForItemPromo, int OTPEnabled)
        {
            string procedure = "";
            procedure ="spDxLPBenefitIns";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            // These names lack the '@' used in other methods; Enterprise Library's SqlDatabase
            // adds that prefix when it builds the parameter name, so both spellings reach the same
            // procedure parameter.
            this.POSDB.AddInParameter(command, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
            this.POSDB.AddInParameter(command, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
            this.POSDB.AddInParameter(command, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
            this.POSDB.AddInParameter(command, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            this.POSDB.AddInParameter(command, "DisFactor", DbType.Decimal, disFactor);
            this.POSDB.AddInParameter(command, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            this.POSDB.AddInParameter(command, "PntPointEarned", DbType.Decimal, pntPointEarned);
            this.POSDB.AddInParameter(command, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
            this.POSDB.AddInParameter(command, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
            this.POSDB.AddInParameter(command, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
            this.POSDB.AddInParameter(command, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(roundBasis));
            this.POSDB.AddInParameter(command, "RoundMultiples", DbType.Decimal, roundMultiples);
            this.POSDB.AddInParameter(command, "RoundLimit", DbType.Int32, roundLimit);
            this.POSDB.AddInParameter(command, "IsApplicableForPromoItem", DbType.Int32, isApplForItemPromo);
            this.POSDB.AddInParameter(command, "IsOTPEnabled", DbType.Int32, OTPEnabled);

            this.POSDB.ExecuteNonQuery(command);
        }

        public void InsertLPCard(string cardNo, DateTime? issuedOn, int? Validityinmonths, DateTime? validUpto, string customerid, int? Seq)
        {
            string procedure = "";
            procedure ="spDxLPCardIns";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "@CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.AddInParameter(command, "@Seq", DbType.Int16, DBValueToCLRConverter.ToNullableInt(Seq));
            this.POSDB.AddInParameter(command, "@Status", DbType.String, "I");
            this.POSDB.AddInParameter(command, "@IssuedOn", DbType.DateTime, DBValueToCLRConverter.ToNullableDateTime(issuedOn));
            this.POSDB.AddInParameter(command, "@ValidityInMonths", DbType.Int16, DBValueToCLRConverter.ToNullableInt(Validityinmonths));
            this.POSDB.AddInParameter(command, "@ValidUpto", DbType.DateTime, validUpto);
            this.POSDB.AddInParameter(command, "@CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerid));
            this.POSDB.ExecuteNonQuery(command);
        }

        public void UpdateLPCard(string cardNo, DateTime? issuedOn, int? Validityinmonths, DateTime? validUpto, string customerid, int? Seq)
        {
            string procedure = "";
            procedure="spDxLPCardUpd";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "@CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.AddInParameter(command, "@Status", DbType.String, "I");
            this.POSDB.AddInParameter(command, "@IssuedOn", DbType.Date, issuedOn);
            this.POSDB.AddInParameter(command, "@ValidityInMonths", DbType.Int16, Validityinmonths);
            this.POSDB.AddInParameter(command, "@ValidUpto", DbType.Date, validUpto);
            this.POSDB.AddInParameter(command, "@CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(customerid));

            this.POSDB.ExecuteNonQuery(command);
        }


        public void UpdateLPBenefit(string benefitId, string benefit, string mode, string description, decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned, decimal? pntPointRemeemed, decimal? pntAmountRewarded, string isApplicableForBillPromoItem, string roundBasis, decimal? roundMultiples, int? roundLimit, int isApplForItemPromo, int OTPEnabled)
        {
            string procedure = "";
            procedure = "spDxLPBenefitUpd";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
            this.POSDB.AddInParameter(command, "Benefit", DbType.String, CLRToDBValueConverter.ConvertString(benefit));
            this.POSDB.AddInParameter(command, "Mode", DbType.String, CLRToDBValueConverter.ConvertString(mode));
            this.POSDB.AddInParameter(command, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            this.POSDB.AddInParameter(command, "DisFactor", DbType.Decimal, disFactor);
            this.POSDB.AddInParameter(command, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            this.POSDB.AddInParameter(command, "PntPointEarned", DbType.Decimal, pntPointEarned);
            this.POSDB.AddInParameter(command, "PntPointRedeem", DbType.Decimal, pntPointRemeemed);
            this.POSDB.AddInParameter(command, "PntAmountReward", DbType.Decimal, pntAmountRewarded);
            this.POSDB.AddInParameter(command, "IsApplOnBillPromoItem", DbType.String, isApplicableForBillPromoItem);
            this.POSDB.AddInParameter(command, "RoundBasis", DbType.String, CLRToDBValueConverter.ConvertString(roundBasis));
            this.POSDB.AddInParameter(command, "RoundMultiples", DbType.Decimal, roundMultiples);
            this.POSDB.AddInParameter(command, "RoundLimit", DbType.Int32, roundLimit);
            this.POSDB.AddInParameter(command, "IsapplicableForPromoItem", DbType.Int32, isApplForItemPromo);
            this.POSDB.AddInParameter(command, "IsOTPEnabled", DbType.Int32, OTPEnabled);

            this.POSDB.ExecuteNonQuery(command);
        }

        public void DeleteBenefitExceptionDetail(string benefitId)
        {
            string procedure = "";
            procedure ="spDxLPBenefitExpDetailDel";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));

            this.POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Inserts one exception-detail row with its hierarchy fields, six category codes, six
        /// descriptions and three optional discount and point figures. There is no existence check,
        /// so each call adds a row or fails inside the procedure.
        /// </summary>
        public void InsertBenefitExceptionDetail(string benefitExpDetailId, string benefitId, string division, string section, string department, string article,
                                                    string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string desc1, string desc2, string desc3, string desc4, string desc5, string desc6,
                                                    decimal? disFactor, decimal? pntAmountSpend, decimal? pntPointEarned)
        {
            string procedure = "";
            procedure = "spDxLPBenefitExpDetailIns";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "LPBenefitExpDetailId", DbType.String, CLRToDBValueConverter.ConvertString(benefitExpDetailId));
            this.POSDB.AddInParameter(command, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(benefitId));
            this.POSDB.AddInParameter(command, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
            this.POSDB.AddInParameter(command, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
            this.POSDB.AddInParameter(command, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
            this.POSDB.AddInParameter(command, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
            this.POSDB.AddInParameter(command, "CAT1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
            this.POSDB.AddInParameter(command, "CAT2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
            this.POSDB.AddInParameter(command, "CAT3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
            this.POSDB.AddInParameter(command, "CAT4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
            this.POSDB.AddInParameter(command, "CAT5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
            this.POSDB.AddInParameter(command, "CAT6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
            this.POSDB.AddInParameter(command, "Desc1", DbType.String, CLRToDBValueConverter.ConvertString(desc1));
            this.POSDB.AddInParameter(command, "Desc2", DbType.String, CLRToDBValueConverter.ConvertString(desc2));
            this.POSDB.AddInParameter(command, "Desc3", DbType.String, CLRToDBValueConverter.ConvertString(desc3));
            this.POSDB.AddInParameter(command, "Desc4", DbType.String, CLRToDBValueConverter.ConvertString(desc4));
            this.POSDB.AddInParameter(command, "Desc5", DbType.String, CLRToDBValueConverter.ConvertString(desc5));
            this.POSDB.AddInParameter(command, "Desc6", DbType.String, CLRToDBValueConverter.ConvertString(desc6));
            this.POSDB.AddInParameter(command, "DisFactor", DbType.Decimal, disFactor);
            this.POSDB.AddInParameter(command, "PntAmountSpend", DbType.Decimal, pntAmountSpend);
            this.POSDB.AddInParameter(command, "PntPointEarned", DbType.Decimal, pntPointEarned);

            this.POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Inserts a downloaded customer through spCustomerDownLoadIns. It first creates the city
        /// through spCityIns when the trimmed name is non-empty and CityInfo.Get finds no match,
        /// using the given country, state and district and a null STD; the NewId output is not
        /// read. Unlike SaveCustomer, the creator id, name and date come from the caller, and
        /// IsEmployee is sent.
        /// </summary>
        public void InsertCustomerDownLoad(string customerId, string cardNo, string membershipNo, int createdById, string createdBy, DateTime? createdOn, string salutation, string Address1,
                                            string Address2, string Address3, string FName, string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address, string district,
                                            string city, string PIN, string state, string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, string remarks, int receiveMessage, string prefCommunicationMode, string PAN, int allowCreditSale
                                            , string GSTIN, DateTime? GSTDate, string GSTStateCode , int isEmployee, int? ISDId)
        {
            string procedure = "";
            // Trimming happens before both the lookup and the insert, so " X " and "X" resolve to
            // the same city. A null city throws NullReferenceException here, whereas
            // DownloadCustomerFromWeb passes "" for a missing city, which skips city creation.
            city = city.Trim();
            DbCommand command;
            CityInfo oCity = CityInfo.Get(city);
            if (!oCity.HasValue && !string.IsNullOrEmpty(city))
            {
                procedure = "spCityIns";
                command = this.POSDB.GetStoredProcCommand(procedure);
                this.POSDB.AddInParameter(command, "Country", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(country));
                this.POSDB.AddInParameter(command, "State", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(state));
                this.POSDB.AddInParameter(command, "District", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(district));
                this.POSDB.AddInParameter(command, "City", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(city));
                this.POSDB.AddInParameter(command, "STD", DbType.String, null);
                this.POSDB.AddOutParameter(command, "NewId", DbType.Int32, 10);
                // The city insert runs before the customer insert and is not undone here if the
                // customer insert fails, unless an enclosing transaction scope rolls both back.
                this.POSDB.ExecuteNonQuery(command);

            }
            procedure = "spCustomerDownLoadIns";
            command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "@CustomerId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            this.POSDB.AddInParameter(command, "@FName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(FName));
            this.POSDB.AddInParameter(command, "@MName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(MName));
            this.POSDB.AddInParameter(command, "@LName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LName));
            this.POSDB.AddInParameter(command, "@Address1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Address1));
            this.POSDB.AddInParameter(command, "@Address2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Address2));
            this.POSDB.AddInParameter(command, "@Address3", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(Address3));
            this.POSDB.AddInParameter(command, "@PIN", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(PIN));
            this.POSDB.AddInParameter(command, "@Phone1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            this.POSDB.AddInParameter(command, "@Phone2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            this.POSDB.AddInParameter(command, "@Mobile", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            this.POSDB.AddInParameter(command, "@Email", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(email));
            // DOB and DOA are bound as DateTime here, so any time part is kept, unlike the Date
            // binding in SaveCustomer.
            this.POSDB.AddInParameter(command, "@DOB", DbType.DateTime, DOB);
            this.POSDB.AddInParameter(command, "@DOA", DbType.DateTime, DOA);
            this.POSDB.AddInParameter(command, "@SpouseName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            this.POSDB.AddInParameter(command, "@Gender", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            this.POSDB.AddInParameter(command, "@Salutation", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            this.POSDB.AddInParameter(command, "@Profession", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            this.POSDB.AddInParameter(command, "@Religion", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(religion));
            this.POSDB.AddInParameter(command, "@CIty", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(city));
            this.POSDB.AddInParameter(command, "@District", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(district));
            this.POSDB.AddInParameter(command, "@State", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(state));
            this.POSDB.AddInParameter(command, "@Country", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(country));
            // memberSince is sent as downloaded, without the Issued-card rule that SaveCustomer
            // applies.
            this.POSDB.AddInParameter(command, "@Membersince", DbType.DateTime, memberSince);
            this.POSDB.AddInParameter(command, "@Remarks", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            this.POSDB.AddInParameter(command, "@ReceiveMessage", DbType.Int32, receiveMessage);
            this.POSDB.AddInParameter(command, "@PrefCommunicationmode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            this.POSDB.AddInParameter(command, "@LPCardNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.AddInParameter(command, "@MembershipNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(membershipNo));
            // These three names omit '@' and take the caller's values instead of reading the
            // current user.
            this.POSDB.AddInParameter(command, "CreatedOn", DbType.DateTime, createdOn);
            this.POSDB.AddInParameter(command, "CreatedById", DbType.Int32, createdById);
            this.POSDB.AddInParameter(command, "CreatedBy", DbType.String, createdBy);

            this.POSDB.AddInParameter(command, "PANNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(PAN));
            this.POSDB.AddInParameter(command, "AllowCreditSale", DbType.Int32, allowCreditSale);

            this.POSDB.AddInParameter(command, "CpGSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(GSTIN));
            this.POSDB.AddInParameter(command, "CpGSTINDate", DbType.Date, GSTDate);
            this.POSDB.AddInParameter(command, "CpGSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(GSTStateCode));

            // isEmployee and ISDId go to the download procedure as given; a null ISDId is bound as
            // null.
            this.POSDB.AddInParameter(command, "IsEmployee", DbType.Int32, isEmployee);
            this.POSDB.AddInParameter(command, "MDISDId", DbType.Int32, ISDId);

            this.POSDB.ExecuteNonQuery(command);
        }

        public void UpdateLPCard(string cardNo, int? sequence, string salutation, string status, string FName, string MName, string LName, string profession, string religion, string gender,
                                  DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1, string phone2, string mobile
                                  , string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks, int receiveMessage, string prefCommunicationMode)
        {
            string procedure = "";
            procedure ="spDxLPCardUpd";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.AddInParameter(command, "Seq", DbType.Int32, sequence);
            this.POSDB.AddInParameter(command, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            this.POSDB.AddInParameter(command, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
            this.POSDB.AddInParameter(command, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            this.POSDB.AddInParameter(command, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            this.POSDB.AddInParameter(command, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            this.POSDB.AddInParameter(command, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            this.POSDB.AddInParameter(command, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            this.POSDB.AddInParameter(command, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            this.POSDB.AddInParameter(command, "DOB", DbType.DateTime, DOB);
            this.POSDB.AddInParameter(command, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            this.POSDB.AddInParameter(command, "DOA", DbType.DateTime, DOA);
            this.POSDB.AddInParameter(command, "Address", DbType.String, CLRToDBValueConverter.ConvertString(address));
            this.POSDB.AddInParameter(command, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            this.POSDB.AddInParameter(command, "CIty", DbType.String, CLRToDBValueConverter.ConvertString(city));
            this.POSDB.AddInParameter(command, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
            this.POSDB.AddInParameter(command, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            this.POSDB.AddInParameter(command, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            this.POSDB.AddInParameter(command, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            this.POSDB.AddInParameter(command, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            this.POSDB.AddInParameter(command, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            this.POSDB.AddInParameter(command, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            this.POSDB.AddInParameter(command, "Membersince", DbType.DateTime, memberSince);
            this.POSDB.AddInParameter(command, "ValidityInMonths", DbType.Int32, validityInMonths);
            this.POSDB.AddInParameter(command, "ValidUpto", DbType.DateTime, validUpto);
            this.POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            this.POSDB.AddInParameter(command, "ReceiveMessage", DbType.Int32, receiveMessage);
            this.POSDB.AddInParameter(command, "PrefCommunicationmode", DbType.String, CLRToDBValueConverter.ConvertString(prefCommunicationMode));

            this.POSDB.ExecuteNonQuery(command);
        }

        public void InsertLPCardBenefit(string cardNo, string LPBenefitId, string LPBenefitDetailId, DateTime effectiveFrom, DateTime? validUpto , int IsActive)
        {
            string procedure = "";
            procedure = "spDxLPCardBenefitIns";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "CardNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.AddInParameter(command, "LPBenefitId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitId));
            this.POSDB.AddInParameter(command, "LPCardBenefitDetailId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitDetailId));
            this.POSDB.AddInParameter(command, "effectiveFrom", DbType.DateTime, effectiveFrom);
            this.POSDB.AddInParameter(command, "ValidUpto", DbType.DateTime, validUpto);
            this.POSDB.AddInParameter(command, "IsActive", DbType.Int32, IsActive);
            this.POSDB.AddOutParameter(command, "NewId", DbType.Int32, 10);
            this.POSDB.ExecuteNonQuery(command);
        }


        public void UpdateLPCardBenefit(string cardNo, string LPBenefitId, DateTime effectiveFrom, DateTime? validUpto)
        {
            string procedure = "";
            procedure = "spDxLPCardBenefitUpd";
            DbCommand command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "CardNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.AddInParameter(command, "LPBenefitId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(LPBenefitId));
            this.POSDB.AddInParameter(command, "effectiveFrom", DbType.DateTime, effectiveFrom);
            this.POSDB.AddInParameter(command, "ValidUpto", DbType.DateTime, validUpto);
            this.POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Updates an existing customer through spCustomerUpd after the same city-creation step as
        /// InsertCustomerDownLoad. The caller supplies the modifier id, name and date and the
        /// dataVersion; DownloadCustomerFromWeb reads that version from the current local row just
        /// before calling. Card status is not touched here, unlike SaveCustomer.
        /// </summary>
        public void UpdateCustomer(string customerId, string LPCardNo, string salutation, string fname, string mname, string lname, string profession, string religion, string gender,
                                    DateTime? DOB, string spouseName, DateTime? DOA, string address1, string address2, string address3, string district, string city, string pin, string state, string country,
                                    string phone1, string phone2, string mobile, string email, DateTime? memberSince, string membershipNo, string remarks, int receiveMessage, string prefCommunicationMode,
                                    DateTime? modifiedOn, int modifiedById, string modifiedBy, long dataVersion, string PAN, int allowCreditSale
                                    , string GSTIN, DateTime? GSTDate, string GSTStateCode, int isemployee , int? ISDId)
        {
            string procedure = "";
            // Trimming and null handling match InsertCustomerDownLoad: a null city throws, and an
            // empty one skips city creation.
            city = city.Trim();
            DbCommand command;
            CityInfo oCity = CityInfo.Get(city);
            if ( !oCity.HasValue && !string.IsNullOrEmpty(city))
            {
                procedure = "spCityIns";
                command = this.POSDB.GetStoredProcCommand(procedure);
                this.POSDB.AddInParameter(command, "Country", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(country));
                this.POSDB.AddInParameter(command, "State", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(state));
                this.POSDB.AddInParameter(command, "District", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(district));
                this.POSDB.AddInParameter(command, "City", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(city));
                this.POSDB.AddInParameter(command, "STD", DbType.String, null);
                this.POSDB.AddOutParameter(command, "NewId", DbType.Int32, 10);
                this.POSDB.ExecuteNonQuery(command);
                
            }
            procedure = "spCustomerUpd";
            command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "CustomerId", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            this.POSDB.AddInParameter(command, "FName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(fname));
            this.POSDB.AddInParameter(command, "MName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(mname));
            this.POSDB.AddInParameter(command, "LName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(lname));
            this.POSDB.AddInParameter(command, "Address1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address1));
            this.POSDB.AddInParameter(command, "Address2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address2));
            this.POSDB.AddInParameter(command, "Address3", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address3));
            this.POSDB.AddInParameter(command, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(pin));
            this.POSDB.AddInParameter(command, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            this.POSDB.AddInParameter(command, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            this.POSDB.AddInParameter(command, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            this.POSDB.AddInParameter(command, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            // Dates are bound as DateTime here except CpGSTINDate, which uses DbType.Date and
            // drops the time part.
            this.POSDB.AddInParameter(command, "DOB", DbType.DateTime, DOB);
            this.POSDB.AddInParameter(command, "DOA", DbType.DateTime, DOA);
            this.POSDB.AddInParameter(command, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            this.POSDB.AddInParameter(command, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            this.POSDB.AddInParameter(command, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            this.POSDB.AddInParameter(command, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            this.POSDB.AddInParameter(command, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            this.POSDB.AddInParameter(command, "City", DbType.String, CLRToDBValueConverter.ConvertString(city));
            this.POSDB.AddInParameter(command, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            this.POSDB.AddInParameter(command, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            this.POSDB.AddInParameter(command, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            this.POSDB.AddInParameter(command, "Membersince", DbType.DateTime, memberSince);
            this.POSDB.AddInParameter(command, "MembershipNo", DbType.String, CLRToDBValueConverter.ConvertString(membershipNo));
            this.POSDB.AddInParameter(command, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(remarks));
            this.POSDB.AddInParameter(command, "ReceiveMessage", DbType.Int32, receiveMessage);
            this.POSDB.AddInParameter(command, "PrefCommunicationmode", DbType.String, CLRToDBValueConverter.ConvertString(prefCommunicationMode));
            this.POSDB.AddInParameter(command, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
            this.POSDB.AddInParameter(command, "LastModifiedById", DbType.Int32, modifiedById);
            this.POSDB.AddInParameter(command, "LastModifiedOn", DbType.DateTime, modifiedOn);
            this.POSDB.AddInParameter(command, "LastModifiedBy", DbType.String, modifiedBy);
            this.POSDB.AddInParameter(command, "DataVersion", DbType.Int64, dataVersion);

            this.POSDB.AddInParameter(command, "PANNo", DbType.String, CLRToDBValueConverter.ConvertString(PAN));
            this.POSDB.AddInParameter(command, "AllowCreditSale", DbType.Int32, allowCreditSale);

            this.POSDB.AddInParameter(command, "CpGSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(GSTIN));
            this.POSDB.AddInParameter(command, "CpGSTINDate", DbType.Date, GSTDate);
            this.POSDB.AddInParameter(command, "CpGSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(GSTStateCode));

            this.POSDB.AddInParameter(command, "IsEmployee", DbType.Int32, isemployee);
            this.POSDB.AddInParameter(command, "MDISDId", DbType.Int32, ISDId);
            this.POSDB.ExecuteNonQuery(command);


        }

        /// <summary>
        /// Reads GSTState through the base helper with the caller's columns, filter and sort.
        /// </summary>
        public DataSet  GetState(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this.GetDataSet("GSTState", columnsToFetch, criteria, sortOrder);
        }
        
        public DataSet GetState(string filter)
        {
            return null;
        }

        public bool IsExtinctState(string gstin)
        {
            string query = string.Empty;
            query = "SELECT * FROM GSTSTATE WHERE GSTSTATECODE = @StateCode AND ISEXTINCT = 1";
            DbCommand command = this.POSDB.GetSqlStringCommand(query);
            this.POSDB.AddInParameter(command, "@StateCode", DbType.String, gstin);
            if (this.POSDB.ExecuteDataSet(command).Tables[0].Rows.Count > 0)
                return true;
            else
                return false;
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Records the card's issue details through spLPCardIssuedInfoUpd. Validity runs from
        /// issuedOn for ValidityInMonths months and ends the day before, so a card issued on day 15
        /// with 12 months gets ValidUpto on day 14 twelve months later. AddMonths clamps to the
        /// last day of the month, so day 31 plus one month into a 30-day month gives day 30, then
        /// day 29. A null ValidityInMonths sends a null ValidUpto.
        /// </summary>
        private void UpdateCardStatus(string customerId, CardInfo card, int modifierId, DateTime issuedOn, long dataVersion)
        {
            string procedure;
            DbCommand command = null;

            procedure = "spLPCardIssuedInfoUpd";
            command = this.POSDB.GetStoredProcCommand(procedure);
            DateTime? validUpto;

            if (card.ValidityInMonths == null)
                validUpto = null;
            else
                validUpto = issuedOn.AddMonths(Convert.ToInt32(card.ValidityInMonths)).AddDays(-1);

            this.POSDB.AddInParameter(command, "@Cardno", DbType.String, CLRToDBValueConverter.ConvertString(card.CardNo));
            // @Issuedon keeps the time part of issuedOn, while @LastModifiedOn gets the same value
            // bound as DbType.Date.
            this.POSDB.AddInParameter(command, "@Issuedon", DbType.DateTime, issuedOn);
            this.POSDB.AddInParameter(command, "@Validupto", DbType.DateTime, validUpto);
            this.POSDB.AddInParameter(command, "@CustomerId", DbType.String, customerId);
            this.POSDB.AddInParameter(command, "@LastModifiedById", DbType.Int32, modifierId);
            this.POSDB.AddInParameter(command, "@LastModifiedOn", DbType.Date, issuedOn);
            // dataVersion is the card's version handed in by SaveCustomer, not the customer's
            // version.
            this.POSDB.AddInParameter(command, "@Dataversion", DbType.Int64, dataVersion);
            this.POSDB.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Reads the customer, its loyalty cards, card benefits and benefit details from the web
        /// database and inserts or updates them here, in one transaction.
        /// </summary>
        public void DownloadCustomerFromWeb(Database WebDB, string customerId, string lpCardNo)
        {           
            // The CommandTimeout setting is used in seconds for the single web call: an empty
            // setting gives 300, and 300 is also the fallback handed to ToInt.
            string strTimeOut = VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.CommonSettings.CommandTimeout].Value;
            int TimeOut = 300;
            if (!string.IsNullOrEmpty(strTimeOut))
                TimeOut = VeldeBex.DBValueToCLRConverter.ToInt(strTimeOut, 300);
            else
                TimeOut = 300;
            // The result of spGetCustomerAndRelatedInfo is read by position. Going by the columns
            // each loop reads, Tables[0] holds customers, Tables[1] cards, Tables[2] card
            // benefits, Tables[3] benefits and Tables[4] benefit exception details. With fewer
            // than five tables the indexers throw.
            string procName = "spGetCustomerAndRelatedInfo";
            DbCommand dbCommand = WebDB.GetStoredProcCommand(procName);
            dbCommand.CommandTimeout = TimeOut;
            WebDB.AddInParameter(dbCommand, "@CustomerId", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(customerId));
            WebDB.AddInParameter(dbCommand, "@LPCardNo", DbType.String,
                        VeldeBex.CLRToDBValueConverter.ConvertString(lpCardNo));
            // The web read finishes before the transaction scope opens, so only the local writes
            // below are inside the scope.
            DataSet customerDetailDataSet = WebDB.ExecuteDataSet(dbCommand);
            
            // Each local write below runs inside this scope, which uses AppTransactionTimeOut as
            // its timeout. An exception before ts.Complete leaves the scope uncompleted, so
            // enlisted writes roll back when the using block disposes it.
            using (System.Transactions.TransactionScope ts =
                                     VeldeBex.Core.TransactionScopeFactory.CreateTransactionScope(VeldeBex.AppContext.AppTransactionTimeOut))
            {
                // Insert or update the benefit details 
                if (customerDetailDataSet.Tables[3].Rows.Count > 0)
                {
                    // Benefits are processed before exception details because this loop clears
                    // each benefit's old details; running the details loop first would delete the
                    // rows it had just inserted.
                    foreach (DataRow dataRow in customerDetailDataSet.Tables[3].Rows)
                    {
                        // Declared inside the loop so a point-mode row never inherits the discount
                        // factor of an earlier discount row, and the reverse.
                        string LPBenefitId = string.Empty, benefit = string.Empty, description = string.Empty, Mode = string.Empty, isApplicableForBillPromoItem = string.Empty, roundBasis = string.Empty;
                        decimal? discFactor = null, pntAmountSpend = null, pntPointEarned = null, pntPointRedeem = null, pntAmountReward = null, roundMultiples = null;
                        int? roundLimit = null;
                        int isApplicableForPromoItem = 0;
                        int isOTPEnabled = 0;
                        LPBenefitId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPBenefitId"], "");
                        benefit = VeldeBex.DBValueToCLRConverter.ToString(dataRow["Benefit"], "");
                        description = VeldeBex.DBValueToCLRConverter.ToString(dataRow["DESCRIPTION"], "");
                        // A null IsApplOnBillPromoItem becomes "A" and a null RoundBasis becomes
                        // "L", while RoundMultiples and RoundLimit stay null when missing.
                        isApplicableForBillPromoItem = VeldeBex.DBValueToCLRConverter.ToString(dataRow["IsApplOnBillPromoItem"], "A");
                        roundBasis = VeldeBex.DBValueToCLRConverter.ToString(dataRow["RoundBasis"], "L");
                        roundMultiples = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["RoundMultiples"]);
                        roundLimit = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataRow["RoundLimit"]);
                        isApplicableForPromoItem = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["IsApplicableForPromoItem"], 0);
                        isOTPEnabled = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["ISOTPENABLED"], 0);
                        // Only an exact "D" counts as discount mode. Any other value, including
                        // empty or null, is stored as "P" with the four point fields, and
                        // DisFactor stays null.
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
                        // Upsert: an id with no local v_LPBenefit row is inserted, otherwise
                        // updated with the same values.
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
                        // Runs for every downloaded benefit, new or existing, so its local
                        // exception details are emptied before the next loop reinserts the
                        // downloaded ones.
                        DeleteBenefitExceptionDetail(LPBenefitId);
                    }
                }
                
                if (customerDetailDataSet.Tables[4].Rows.Count > 0)
                {                   
                    string benefitExpDetailId= string.Empty, benefitId = string.Empty, division = string.Empty, section = string.Empty, department = string.Empty, article = string.Empty,
                       cat1 = string.Empty, cat2 = string.Empty, cat3 = string.Empty, cat4 = string.Empty, cat5 = string.Empty, cat6 = string.Empty,
                        desc1 = string.Empty, desc2 = string.Empty, desc3 = string.Empty, desc4 = string.Empty, desc5 = string.Empty, desc6 = string.Empty;
                    // The three decimals are read afresh for each row and become null when the
                    // column is null, so no figure carries over from an earlier row.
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
                        disFactor = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["DISFACTOR"]);
                        pntAmountSpend = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PNTAMOUNTSPEND"]);
                        pntPointEarned = VeldeBex.DBValueToCLRConverter.ToNullableDecimal(dataRow["PNTPOINTEARNED"]);
                        // Each row is inserted without an existence check; for benefits listed in
                        // Tables[3], the earlier delete has already emptied their details.
                        InsertBenefitExceptionDetail(benefitExpDetailId, benefitId, division, section, department, article,
                            cat1, cat2, cat3, cat4, cat5, cat6, desc1, desc2, desc3, desc4, desc5,
                            desc6, disFactor, pntAmountSpend, pntPointEarned);
                    }

                }
                
                // Cards are upserted by card number after benefits and before card benefits and
                // the customer.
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
                        // Both dates are cut to midnight here because InsertLPCard binds them as
                        // DateTime and would otherwise store the time part.
                        if (validUpto.HasValue)
                            validUpto = validUpto.Value.Date;
                        if (issuedOn.HasValue)
                            issuedOn = issuedOn.Value.Date;
                        // The card number is embedded in the filter text with each single quote
                        // doubled, so a card number O'1 becomes 'O''1' in the SQL and still
                        // matches exactly.
                        DataSet ds_c = GetCard(null, new VeldeBex.Core.FilterCriteria("CardNo = '" + cardNo.Replace("'", "''") + "'"), null);
                        // An empty first table means there is no local card, so the card is
                        // inserted; otherwise the six-argument UpdateLPCard rewrites it and sets
                        // its status to "I".
                        if (ds_c.Tables[0].Rows.Count == 0)
                            InsertLPCard(cardNo, issuedOn, validityInMonths, validUpto, customerId_da, Seq);
                        else
                        {
                            UpdateLPCard(cardNo, issuedOn, validityInMonths, validUpto, customerId_da, Seq);
                        }
                    }
                }
                DateTime effectiveFrom;
                DateTime? validUpto2;
                // currentDate fills in EffectiveFrom for any card-benefit row whose value is null.
                DateTime currentDate = VeldeBex.AppContext.CurrentDate;
                effectiveFrom = currentDate;
                validUpto2 = null;
                // Every local card-benefit link of lpCardNo is deleted even when Tables[2] is
                // empty, which leaves the card with none. New links are written under the lpCardNo
                // argument, not under a card number read from the row.
                DeleteCardBenefit(lpCardNo);
                foreach (DataRow dataRow in customerDetailDataSet.Tables[2].Rows)
                {
                    string LPBenefitId = string.Empty, LPBenefitDetailId = string.Empty; int IsActive = 0;
                    LPBenefitId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPBenefitId"], "");
                    LPBenefitDetailId = VeldeBex.DBValueToCLRConverter.ToString(dataRow["LPCardBenefitDetailId"], "");
                    effectiveFrom = VeldeBex.DBValueToCLRConverter.ToDateTime(dataRow["EffectiveFrom"],currentDate);
                    validUpto2 = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["ValidUpto"]);
                    // IsActive defaults to 0, so a row with a null IsActive is stored as inactive.
                    IsActive = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["IsActive"], 0);
                    InsertLPCardBenefit(lpCardNo,  LPBenefitId, LPBenefitDetailId, effectiveFrom, validUpto2, IsActive);
                }

                // The customer is written last, after the benefits, cards and card-benefit links.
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
                        // modifiedOn and modifiedBy come from the current session, not from the
                        // web row, and the same user id serves as creator on insert and as
                        // modifier on update.
                        modifiedOn = VeldeBex.AppContext.CurrentDate;
                        // The current user must be a BusinessUserBase or the cast throws
                        // InvalidCastException; a null UserId becomes 0.
                        creatorId = ((BusinessUserBase)VeldeBex.AppContext.User).UserId ?? 0;
                        modifiedBy = VeldeBex.AppContext.User.Identity.Name;
                        pANNo = VeldeBex.DBValueToCLRConverter.ToString(dataRow["PANNo"], "");
                        allowCreditSale = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["AllowCreditSale"], 0);
                        cpGSTINNo = VeldeBex.DBValueToCLRConverter.ToString(dataRow["cpGSTINNo"], "");
                        cpGSTINDate = VeldeBex.DBValueToCLRConverter.ToNullableDateTime(dataRow["cpGSTINDate"]);
                        cpGSTStateCode = VeldeBex.DBValueToCLRConverter.ToString(dataRow["cpGSTStateCode"], "");
                        MDISDId = VeldeBex.DBValueToCLRConverter.ToNullableInt(dataRow["MDISDId"]);

                        isEmployee = VeldeBex.DBValueToCLRConverter.ToInt(dataRow["IsEmployee"], 0);

                        // Uses the same quote doubling as the card lookup; an empty first table
                        // means the customer is new locally.
                        DataSet ds_d = GetCustomers(null, new VeldeBex.Core.FilterCriteria("CustomerId = '" + customerIdToBeFetched.Replace("'", "''") + "'"), null);
                        // InsertCustomerDownLoad receives modifiedBy and modifiedOn as the
                        // created-by name and the created-on date.
                        if (ds_d.Tables[0].Rows.Count == 0)
                            InsertCustomerDownLoad(customerIdToBeFetched, cardNoToBeFetched, membershNo, creatorId, modifiedBy, modifiedOn, salutation,
                                address1, address2, address3, fName, mName, LName, profession, religion, gender, dob, spouseName, doa, address, district, city, pIN, state,
                                country, phone1, phone2, mobile, email, memberSince, remarks, receiveMessages, prefCommunicationMode, pANNo, allowCreditSale, cpGSTINNo, cpGSTINDate, cpGSTStateCode, isEmployee,
                                MDISDId);
                        else
                        {

                            // The local row's dataVersion, or 0 when missing, is passed on so
                            // spCustomerUpd gets the version currently stored.
                            Int64 dataVersion = VeldeBex.DBValueToCLRConverter.ToInt64(ds_d.Tables[0].Rows[0]["dataVersion"], 0L);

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

        private void DeleteCardBenefit(string cardNo)
        {
            string procedure;
            DbCommand command = null;

            procedure = "spDxLPCardBenefitDel";
            command = this.POSDB.GetStoredProcCommand(procedure);
            this.POSDB.AddInParameter(command, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            this.POSDB.ExecuteNonQuery(command);
        }
        #endregion
    }


}
