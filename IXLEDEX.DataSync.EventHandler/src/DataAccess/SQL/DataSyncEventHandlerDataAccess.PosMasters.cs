/*
 * Writes point-of-sale master records into the database reached through POSDB: discount plans,
 * modes of payment, SMS gateway and task settings, document numbering schemes, currencies and
 * their denominations, VAT codes and VAT ranges. Most methods are upserts: they look the key up
 * first, choose an Ins or an Upd stored procedure from whether any row came back, and then bind
 * the same parameter list to either one. SMS settings and VAT ranges are replaced instead, with a
 * delete followed by inserts. Every write ends in RunLoggedExecuteNonQuery_Local, and apart from
 * POSDB the methods share no state except the _systemUserId field used by the currency upsert.
 */
using System;
using System.Data;
using System.Data.Common;
using VeldeBex;
using NPOS.Types.DataSync;

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : VeldeBex.Core.DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        #region DiscountPlan
        public void UpsertDiscount(string discountId, string name, decimal factor, string basis, int isChangeableAtPOS, string applicableAt, int isExtinct, string applicableTo, decimal? maximumDiscountAmt, decimal? minimumBillValue, DateTime lastModifiedOn)
        {
            String dmlCmdText = "";

            if (GetDiscount(discountId).Tables[0].Rows.Count == 0)
                dmlCmdText = "spDxDiscountIns";
            else
                dmlCmdText = "spDxDiscountUpd";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "DiscountId", DbType.String, CLRToDBValueConverter.ConvertString(discountId));
            POSDB.AddInParameter(dbDataCmd, "DiscountName", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(dbDataCmd, "Factor", DbType.Decimal, factor);
            POSDB.AddInParameter(dbDataCmd, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            POSDB.AddInParameter(dbDataCmd, "IsChangeableAtPOS", DbType.Int32, isChangeableAtPOS);
            POSDB.AddInParameter(dbDataCmd, "ApplicableAt", DbType.String, CLRToDBValueConverter.ConvertString(applicableAt));
            POSDB.AddInParameter(dbDataCmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbDataCmd, "AppliesTo", DbType.String, CLRToDBValueConverter.ConvertString(applicableTo));
            // The nullable amounts are passed through without ConvertString or any default, so a
            // null maximum discount or minimum bill value reaches AddInParameter as null rather
            // than being turned into zero here.
            POSDB.AddInParameter(dbDataCmd, "MaxDiscAmt", DbType.Decimal, maximumDiscountAmt);
            POSDB.AddInParameter(dbDataCmd, "DiscApplMinBillValue", DbType.Decimal, minimumBillValue);
            // DbType.Date declares a date without a time of day for LastModifiedOn, although a
            // full DateTime is supplied.
            POSDB.AddInParameter(dbDataCmd, "LastModifiedOn", DbType.Date, lastModifiedOn);

            // RunLoggedExecuteNonQuery_Local executes the command. No affected-row count is read,
            // so the method returns the same way whether or not the procedure changed a row.
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion DiscountPlan

        #region MOP
        public void UpsertMOP(string mopId, string name, string shortCode, string type, string currencyId, int allowMultiline, int preventOveTendering, int displayOrder, int isDenoApplicable, int isSettlementApplicable, decimal mopCCCommPercent, string blockPromotionMode, int isExtinct, DateTime lastModifiedOn, int restrictLoyaltyBenefit, int allowNegativeValue, int allowGlobalIssueReceive, string MOPWalletConfig, string SiteWalletConfig, string PluginAssemblyName, string PlugInClassName, string PlugInMethodName, int isCountApplicable)
        {
            String dmlCmdText = "";

            if (GetMOP(mopId).Tables[0].Rows.Count == 0)
                dmlCmdText = "spDxMOPIns";
            else
                dmlCmdText = "spDxMOPUpd";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "MOPId", DbType.String, CLRToDBValueConverter.ConvertString(mopId));
            POSDB.AddInParameter(dbDataCmd, "MOPName", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(dbDataCmd, "Shortcode", DbType.String, CLRToDBValueConverter.ConvertString(shortCode));
            POSDB.AddInParameter(dbDataCmd, "Type", DbType.String, CLRToDBValueConverter.ConvertString(type));
            POSDB.AddInParameter(dbDataCmd, "CurrencyId", DbType.String, CLRToDBValueConverter.ConvertString(currencyId));
            POSDB.AddInParameter(dbDataCmd, "AllowMultiLine", DbType.Int32, allowMultiline);
            POSDB.AddInParameter(dbDataCmd, "PreventOverTendering", DbType.Int32, preventOveTendering);
            POSDB.AddInParameter(dbDataCmd, "DisplayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(dbDataCmd, "IsDenoApplicable", DbType.Int32, isDenoApplicable);
            // isCountApplicable is the last argument in the signature but is bound here beside
            // IsDenoApplicable, so callers must still pass it in the final position.
            POSDB.AddInParameter(dbDataCmd, "IsCountApplicable", DbType.Int32, isCountApplicable);
            POSDB.AddInParameter(dbDataCmd, "IsSettlementApplicable", DbType.Int32, isSettlementApplicable);
            POSDB.AddInParameter(dbDataCmd, "MOPCCCommPercent", DbType.Decimal, mopCCCommPercent);
            POSDB.AddInParameter(dbDataCmd, "BlockPromotionMode", DbType.String, CLRToDBValueConverter.ConvertString(blockPromotionMode));
            POSDB.AddInParameter(dbDataCmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbDataCmd, "LastModifiedOn", DbType.Date, lastModifiedOn);
            // Some procedure names differ from the C# names: restrictLoyaltyBenefit is bound as
            // RestrictBenefit, and allowNegativeValue as AllowNegativeTender.
            POSDB.AddInParameter(dbDataCmd, "RestrictBenefit", DbType.Int32, restrictLoyaltyBenefit);
            POSDB.AddInParameter(dbDataCmd, "AllowNegativeTender", DbType.Int32, allowNegativeValue);
            POSDB.AddInParameter(dbDataCmd, "ALLOWGLOBALISSUERECEIVE", DbType.Int32, allowGlobalIssueReceive);
            POSDB.AddInParameter(dbDataCmd, "WalletMOPConfig", DbType.String, CLRToDBValueConverter.ConvertString(MOPWalletConfig));
            POSDB.AddInParameter(dbDataCmd, "WalletSiteConfig", DbType.String, CLRToDBValueConverter.ConvertString(SiteWalletConfig));
            // The three plug-in values travel as text only. Nothing here loads or checks the named
            // assembly, class or method.
            POSDB.AddInParameter(dbDataCmd, "PluginAssemblyName ", DbType.String, CLRToDBValueConverter.ConvertString(PluginAssemblyName));
            POSDB.AddInParameter(dbDataCmd, "PlugInClassName ", DbType.String, CLRToDBValueConverter.ConvertString(PlugInClassName));
            POSDB.AddInParameter(dbDataCmd, "PlugInMethodName ", DbType.String, CLRToDBValueConverter.ConvertString(PlugInMethodName));
           
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion

        #region POSSMSConfig
        public void UpsertPOSSMSConfig(int GatewayId, string URL, string UserName, string password, string port, int CountryPrefix, int includeISDCode)
        {
            string dmlCmdText = "";

            // The delete has no WHERE clause, so every existing gateway row goes, whatever its
            // GatewayId.
            dmlCmdText = "Delete FROM POSSMSGateway";
            DbCommand dbDataCmd = POSDB.GetSqlStringCommand(dmlCmdText);
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
            
            dmlCmdText = "spDxPosSmsGatewayIns";
            dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "GatewayId", DbType.Int32, GatewayId);
            POSDB.AddInParameter(dbDataCmd, "URL", DbType.String, CLRToDBValueConverter.ConvertString(URL));
            POSDB.AddInParameter(dbDataCmd, "UserName", DbType.String, CLRToDBValueConverter.ConvertString(UserName));
            POSDB.AddInParameter(dbDataCmd, "Password", DbType.String, CLRToDBValueConverter.ConvertString(password));
            // The port is carried as a string, unlike GatewayId and CountryPrefix, which are bound
            // as Int32.
            POSDB.AddInParameter(dbDataCmd, "Port", DbType.String, CLRToDBValueConverter.ConvertString(port));
            POSDB.AddInParameter(dbDataCmd, "CountryPrefix", DbType.Int32, CountryPrefix);
            POSDB.AddInParameter(dbDataCmd, "IncludeISDCode", DbType.Int32, includeISDCode);
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }

        /// <summary>
        /// Deletes every row of POSSMSTasks with no filter. InsertPOSSMSTaskAssignChange performs
        /// no delete of its own, so rebuilding the whole task list means calling this first and
        /// then inserting each task.
        /// </summary>
        public void DeletePOSSMSTaskAssignChange()
        {
            string dmlCmdText = "";

            dmlCmdText = "DELETE FROM POSSMSTasks";
            DbCommand dbDataCmd = POSDB.GetSqlStringCommand(dmlCmdText);
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }

        public void InsertPOSSMSTaskAssignChange(int taskID, int eventID, string eventName, string eventShortName, string name, string smsText, string smsRecepient, string smsQuery, int active)
        {
            string dmlCmdText = "";

            dmlCmdText = "spDxPOSSMSTasksIns";
            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "TaskId", DbType.Int32, taskID);
            POSDB.AddInParameter(dbDataCmd, "EventId", DbType.Int32, eventID);
            POSDB.AddInParameter(dbDataCmd, "EventName", DbType.String, CLRToDBValueConverter.ConvertString(eventName));
            POSDB.AddInParameter(dbDataCmd, "EventShortName", DbType.String, CLRToDBValueConverter.ConvertString(eventShortName));
            POSDB.AddInParameter(dbDataCmd, "Name", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(dbDataCmd, "SMSText", DbType.String, CLRToDBValueConverter.ConvertString(smsText));
            POSDB.AddInParameter(dbDataCmd, "SMSRecipient", DbType.String, CLRToDBValueConverter.ConvertString(smsRecepient));
            POSDB.AddInParameter(dbDataCmd, "SmsQuery", DbType.String, CLRToDBValueConverter.ConvertString(smsQuery));
            POSDB.AddInParameter(dbDataCmd, "Active", DbType.Int32, active);
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }

        /// <summary>
        /// Replaces a single task. Rows whose TaskId equals taskID are deleted, then the same
        /// insert procedure used by InsertPOSSMSTaskAssignChange adds the new values, so other
        /// tasks are left untouched.
        /// </summary>
        public void InsertPOSSMSTaskChange(int taskID, int eventID, string eventName, string eventShortName, string name, string smsText, string smsRecepient, string smsQuery, int active)
        {
            string dmlCmdText = "";

            // taskID is an int, so concatenation appends its decimal text. For taskID 12 the
            // statement becomes DELETE FROM POSSMSTasks  WHERE TaskId = 12.
            dmlCmdText = "DELETE FROM POSSMSTasks  WHERE TaskId = " +taskID;
            DbCommand dbDataCmd = POSDB.GetSqlStringCommand(dmlCmdText);
            RunLoggedExecuteNonQuery_Local(dbDataCmd);

            dmlCmdText = "spDxPOSSMSTasksIns";
            dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "TaskId", DbType.Int32, taskID);
            POSDB.AddInParameter(dbDataCmd, "EventId", DbType.Int32, eventID);
            POSDB.AddInParameter(dbDataCmd, "EventName", DbType.String, CLRToDBValueConverter.ConvertString(eventName));
            POSDB.AddInParameter(dbDataCmd, "EventShortName", DbType.String, CLRToDBValueConverter.ConvertString(eventShortName));
            POSDB.AddInParameter(dbDataCmd, "Name", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(dbDataCmd, "SMSText", DbType.String, CLRToDBValueConverter.ConvertString(smsText));
            POSDB.AddInParameter(dbDataCmd, "SMSRecipient", DbType.String, CLRToDBValueConverter.ConvertString(smsRecepient));
            POSDB.AddInParameter(dbDataCmd, "SmsQuery", DbType.String, CLRToDBValueConverter.ConvertString(smsQuery));
            POSDB.AddInParameter(dbDataCmd, "Active", DbType.Int32, active);
            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion POSSMSConfig

        #region DocScheme
        public void UpsertDocScheme(string docSchemeId, string name, string prefixFormat, string suffixFormat, int seqStartFrom, int seqSegmentLength, string seqPaddingCharacter, string resetType, int resetDay, int resetMonth, int isExtinct, string sampleNo, string menuName, DateTime lastModifiedOn, int isGlobalUnique)
        {
            String dmlCmdText = "";

            if (GetDOCScheme(docSchemeId).Tables[0].Rows.Count == 0)
                dmlCmdText = "spDxDocSchemeIns";
            else
                dmlCmdText = "spDxDocSchemeUpd";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "DocSchemeId", DbType.String, CLRToDBValueConverter.ConvertString(docSchemeId));
            POSDB.AddInParameter(dbDataCmd, "DocSchemeName", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(dbDataCmd, "PrefixFormat", DbType.String, CLRToDBValueConverter.ConvertString(prefixFormat));
            POSDB.AddInParameter(dbDataCmd, "SuffixFormat", DbType.String, CLRToDBValueConverter.ConvertString(suffixFormat));
            POSDB.AddInParameter(dbDataCmd, "SeqStartFrom", DbType.Int32, seqStartFrom);
            POSDB.AddInParameter(dbDataCmd, "SeqSegmentLength", DbType.Int32, seqSegmentLength);
            POSDB.AddInParameter(dbDataCmd, "SeqPaddingChar", DbType.String, CLRToDBValueConverter.ConvertString(seqPaddingCharacter));
            POSDB.AddInParameter(dbDataCmd, "ResetType", DbType.String, CLRToDBValueConverter.ConvertString(resetType));
            POSDB.AddInParameter(dbDataCmd, "ResetDay", DbType.Int32, resetDay);
            POSDB.AddInParameter(dbDataCmd, "ResetMonth", DbType.Int32, resetMonth);
            POSDB.AddInParameter(dbDataCmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbDataCmd, "SampleNo", DbType.String, CLRToDBValueConverter.ConvertString(sampleNo));
            POSDB.AddInParameter(dbDataCmd, "MenuName", DbType.String, CLRToDBValueConverter.ConvertString(menuName));
            POSDB.AddInParameter(dbDataCmd, "LastModifiedOn", DbType.Date, lastModifiedOn);           
            POSDB.AddInParameter(dbDataCmd, "isGlobalUnique", DbType.Int32, isGlobalUnique);

            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }

        /// <summary>
        /// Clears a document scheme from every terminal that uses it, in the one terminal column
        /// chosen by menuname. Whitespace inside menuname is removed and the comparison is made in
        /// upper case, so "Pos Bill" becomes "POSBILL" and clears terminal.DocSchemeId. An
        /// unrecognised name leaves qrystring empty and nothing runs. A null menuname throws at
        /// Split before any query is built.
        /// </summary>
        public void UnassignTerminalDocSchemeId(string docSchemeId, string menuname)
        {
            string qrystring = "";
            // Split with a null separator array splits on white-space characters and drops empty
            // pieces. Joining the pieces with an empty string therefore strips all whitespace, so
            // " Delivery Slip " gives "DeliverySlip".
            menuname = string.Join("", menuname.Split(default(string[]), StringSplitOptions.RemoveEmptyEntries));
            // After whitespace removal the Trim calls change nothing. Matching is case-insensitive
            // through ToUpper, which uses the current culture.
            if (menuname.Trim().ToUpper() == "POSBILL")
            {
                // Each branch nulls a different terminal column, but only where it currently
                // equals the scheme id, so terminals pointing at other schemes keep theirs.
                qrystring = "Update terminal set DocSchemeId = null where DocSchemeId = @DocSchemeId";
            }else if (menuname.Trim().ToUpper() == "DELIVERYSLIP")
            {
                qrystring = "Update terminal set DeliverySlipDocSchemeId = null where DeliverySlipDocSchemeId = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "POSGVBILL")
            {
                qrystring = "Update terminal set GVDocSchemeId = null where GVDocSchemeId = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "PTCBILL")
            {
                qrystring = "Update terminal set PTCBilldocschemeId= null where PTCBilldocschemeId = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "POSORDER")
            {
                qrystring = "Update terminal set POSOrderDocSchemeId = null where POSOrderDocSchemeId = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "PAYINOUT")
            {
                qrystring = "Update terminal set PayInOutDocSchemeId = null where PayInOutDocSchemeId = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "PAYDROP")
            {
                qrystring = "Update terminal set PayDropDocSchemeId = null where PayDropDocSchemeId  = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "DEPOSITBILL")
            {
                qrystring = "Update terminal set depositbilldocschemeId= null where depositbilldocschemeid = @DocSchemeId";
            }
            else if (menuname.Trim().ToUpper() == "REFUNDBILL")
            {
                qrystring = "Update terminal set refundbilldocschemeId= null where refundbilldocschemeId = @DocSchemeId";
            }
            // Only a recognised menu name produces a statement. Otherwise the method returns
            // without touching the database.
            if (!string.IsNullOrEmpty(qrystring))
            {
                DbCommand dbDataCmd = POSDB.GetSqlStringCommand(qrystring);
                // A null docSchemeId is bound as an empty string. It then matches only columns
                // holding an empty string, never rows that are already null.
                POSDB.AddInParameter(dbDataCmd, "DocSchemeId", DbType.String, docSchemeId ?? string.Empty);
                RunLoggedExecuteNonQuery_Local(dbDataCmd);
            }

        }
        #endregion

        #region Currency
        public void UpsertCurrency(string currencyId, string name, string shortCode, string symbol, int isBase, string decimalSymbol, int decimalPlace, int showInMillions, decimal exchangeRate, int isExtinct, DateTime lastModifiedOn)
        {
            String dmlCmdText = "";

            if (GetCurrency(currencyId).Tables[0].Rows.Count == 0)
                dmlCmdText = "spDxCurrencyIns";
            else
                dmlCmdText = "spDxCurrencyUpd";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "CurrencyId", DbType.String, CLRToDBValueConverter.ConvertString(currencyId));
            POSDB.AddInParameter(dbDataCmd, "CurrencyName", DbType.String, CLRToDBValueConverter.ConvertString(name));
            POSDB.AddInParameter(dbDataCmd, "Shortcode", DbType.String, CLRToDBValueConverter.ConvertString(shortCode));
            POSDB.AddInParameter(dbDataCmd, "Symbol", DbType.String, CLRToDBValueConverter.ConvertString(symbol));
            POSDB.AddInParameter(dbDataCmd, "IsBase", DbType.Int32, isBase);
            POSDB.AddInParameter(dbDataCmd, "DecimalSymbol", DbType.String, CLRToDBValueConverter.ConvertString(decimalSymbol));
            POSDB.AddInParameter(dbDataCmd, "DecimalPlace", DbType.Int32, decimalPlace);
            POSDB.AddInParameter(dbDataCmd, "ShowInMillions", DbType.Int32, showInMillions);
            POSDB.AddInParameter(dbDataCmd, "ExchangeRate", DbType.Decimal, exchangeRate);
            POSDB.AddInParameter(dbDataCmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbDataCmd, "LastModifiedOn", DbType.Date, lastModifiedOn);
            // Unlike the other upserts here, the modifier is not a method argument. The class
            // field _systemUserId is recorded as LastModifiedById.
            POSDB.AddInParameter(dbDataCmd, "LastModifiedById", DbType.Int32, _systemUserId);

            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion Currency

        #region CurrencyDenomination
        /// <summary>
        /// Inserts or updates one denomination of a currency. The lookup key is the pair of
        /// currencyId and denomination, both strings, so the same denomination text under two
        /// currencies is looked up separately.
        /// </summary>
        public void UpsertCurrencyDeno(string currencyId, string denomination, decimal perUnitValue)
        {
            String dmlCmdText = "";

            // Insert versus update is decided by whether this denomination of the currency exists.
            DbCommand dbLookupCmd = POSDB.GetSqlStringCommand("SELECT Denomination FROM CurrencyDeno WHERE CurrencyId = @CurrencyId AND Denomination = @Denomination");
            POSDB.AddInParameter(dbLookupCmd, "CurrencyId", DbType.String, CLRToDBValueConverter.ConvertString(currencyId));
            POSDB.AddInParameter(dbLookupCmd, "Denomination", DbType.String, CLRToDBValueConverter.ConvertString(denomination));
            // GetData<DataSet> runs the parameterised SELECT, and an empty first table selects the
            // insert procedure. The first sync of denomination "500" for a currency therefore
            // inserts, and a later sync of the same pair updates perUnitValue.
            if (GetData<DataSet>(dbLookupCmd).Tables[0].Rows.Count == 0)
                dmlCmdText = "spDxCurrencyDenoIns";
            else
                dmlCmdText = "spDxCurrencyDenoUpd";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "CurrencyId", DbType.String, CLRToDBValueConverter.ConvertString(currencyId));
            POSDB.AddInParameter(dbDataCmd, "Denomination", DbType.String, CLRToDBValueConverter.ConvertString(denomination));
            POSDB.AddInParameter(dbDataCmd, "PerUnitValue", DbType.Decimal, perUnitValue);

            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion CurrencyDenomination

        #region VAT
        public void UpsertVAT(string vatId, string vatCode, string vatName, string description, DateTime effectiveDate, decimal rate, int? rangeApplicable, string basis, int isExtinct, DateTime lastModifiedOn)
        {
            String dmlCmdText = "";

            if (GetVAT(vatId).Tables[0].Rows.Count == 0)
                dmlCmdText = "spDxVATIns";
            else
                dmlCmdText = "spDxVATUpd";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "VATId", DbType.String, CLRToDBValueConverter.ConvertString(vatId));
            POSDB.AddInParameter(dbDataCmd, "VATCode", DbType.String, CLRToDBValueConverter.ConvertString(vatCode));
            POSDB.AddInParameter(dbDataCmd, "VATName", DbType.String, CLRToDBValueConverter.ConvertString(vatName));
            POSDB.AddInParameter(dbDataCmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(dbDataCmd, "EffectiveDate", DbType.Date, effectiveDate);
            POSDB.AddInParameter(dbDataCmd, "Rate", DbType.Decimal, rate);
            POSDB.AddInParameter(dbDataCmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbDataCmd, "RangeAppl", DbType.Int32, rangeApplicable);
            POSDB.AddInParameter(dbDataCmd, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            POSDB.AddInParameter(dbDataCmd, "LastModifiedOn", DbType.Date, lastModifiedOn);

            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion VAT

        #region VATRange
        public void DeleteVATRange(string vatId)
        {
            String dmlCmdText = "";

            dmlCmdText = "spDxVATRangeDel";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "VATId", DbType.String, CLRToDBValueConverter.ConvertString(vatId));

            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }

        public void InsertVATRange(string vatId, string rangeDescription, decimal? rangeFrom, decimal? rangeTo, decimal? rate)
        {
            String dmlCmdText = "";

            dmlCmdText = "spDxVATRangeIns";

            DbCommand dbDataCmd = POSDB.GetStoredProcCommand(dmlCmdText);
            POSDB.AddInParameter(dbDataCmd, "VATId", DbType.String, CLRToDBValueConverter.ConvertString(vatId));
            POSDB.AddInParameter(dbDataCmd, "RangeDesc", DbType.String, CLRToDBValueConverter.ConvertString(rangeDescription));
            POSDB.AddInParameter(dbDataCmd, "RangeFrom", DbType.Decimal, rangeFrom);
            POSDB.AddInParameter(dbDataCmd, "RangeTo", DbType.Decimal, rangeTo);
            POSDB.AddInParameter(dbDataCmd, "Rate", DbType.Decimal, rate);

            RunLoggedExecuteNonQuery_Local(dbDataCmd);
        }
        #endregion VATRange
    }
}
