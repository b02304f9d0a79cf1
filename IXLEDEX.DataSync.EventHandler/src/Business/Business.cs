/*
 * Applies a site-change data exchange event to the local database, and in a second handler
 * refreshes the item-group hierarchy. DXSiteChangeHandler reads named tables from the event's
 * DataSet and writes them through an IDataSyncEventHandlerDataAccess resolved from the Unity
 * container: price lists, price list assortments, replenishment sources, the store record,
 * replenishment source terms and charges. Local price lists and replenishment sources that are
 * missing from the incoming tables are flagged extinct rather than deleted, while source terms are
 * wiped and reinserted. The price list step records each price list id it touches in a list kept
 * on the handler, and the assortment step reads that list to delete old assortments before
 * inserting new ones, so the two must run in that order. DXSiteResetItemGroupHandler upserts
 * divisions, sections and departments row by row and passes articles to one bulk call.
 */
using System;
using System.Data;
using System.Transactions;
using System.Collections.Generic;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Handles a site-change event by replaying its tables into local storage in a fixed sequence.
    /// The price list and assortment methods are public and share state, so a caller using them
    /// directly must call UpsertPriceLists before InsertPriceListAssortments on the same instance.
    /// </summary>
    public class DXSiteChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data access object, resolved once per handler instance in the constructor and used by
        /// every write in this class.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;
        /// <summary>
        /// Ids of the price lists whose assortments are replaced during the current event.
        /// UpsertPriceLists clears and fills it, and InsertPriceListAssortments reads it. It lives
        /// for the whole handler instance, so running two events on one instance at the same time
        /// would mix their ids.
        /// </summary>
        private List<int> _priceListsToBeAffected = null;

        public DXSiteChangeHandler()
        {
            // The container must already have a registration for IDataSyncEventHandlerDataAccess
            // when the handler is constructed, because the lookup happens here and not when the
            // event arrives.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
            _priceListsToBeAffected = new List<int>();
        }
        /// <summary>
        /// Processes the event's DataSet table by table. Every table is looked up by name, and the
        /// DataTableCollection indexer returns null for a missing name, so an absent table fails at
        /// the Rows.Count in its log line before its write method runs. Writes already made by
        /// earlier steps are not undone here.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet siteData = null;

            try
            {
                // Indents the log output for this event. The finally block lowers it again, so the
                // indent stays balanced even when a step throws.
                Logger.IndentLevel = Logger.IndentLevel + 1;

                siteData = dxEvent.Data;

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Updating Price Lists. Records = {0}...", siteData.Tables["PriceList"].Rows.Count));
                // Must run before InsertPriceListAssortments, because it fills
                // _priceListsToBeAffected, which decides which existing assortments are deleted.
                UpsertPriceLists(siteData.Tables["PriceList"]);
               
                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Updating Price List Assortments. Records = {0}...", siteData.Tables["PriceListAssortment"].Rows.Count));
                // Deletes the assortments of the price lists recorded above, then inserts every
                // incoming assortment row.
                InsertPriceListAssortments(siteData.Tables["PriceListAssortment"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Updating replenishment source. Records = {0}...", siteData.Tables["StoreReplnSource"].Rows.Count));
                // Flags missing local sources as extinct first, then updates each incoming source.
                UpdateStoreReplnSource(siteData.Tables["StoreReplnSource"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Updating store. Records = {0}...", siteData.Tables["Store"].Rows.Count));
                // Each row is compared against the store's current IsCentrallyManaged value before
                // it is written, so this step can also reset the password.
                UpdateStore(siteData.Tables["Store"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Deleting Replenishment Source Term. Records = {0}...", siteData.Tables["StoreReplnSourceTerm"].Rows.Count));
                // Deletes all source terms without filtering, before the insert below. An empty
                // StoreReplnSourceTerm table therefore leaves no terms at all. The row count in
                // this log line is only reported and does not limit the delete.
                DeleteStoreReplnSourceTerm();

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Inserting Replenishment Source Term. Records = {0}...", siteData.Tables["StoreReplnSourceTerm"].Rows.Count));
                // Reinserts every incoming term. Together with the delete above, this makes the
                // local terms an exact copy of the incoming table.
                InsertStoreReplnSourceTerm(siteData.Tables["StoreReplnSourceTerm"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteChangeHandler: Updating Charge. Records = {0}...", siteData.Tables["TermCharge"].Rows.Count));
                // Charges are upserted one by one. Charges missing from the incoming table are not
                // removed or flagged.
                UpdateTermCharge(siteData.Tables["TermCharge"]);

            }
            finally
            {
                // Restores the indent raised at the start of the try block, whether the steps
                // succeeded or threw.
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }
        /// <summary>
        /// Writes each incoming store row through _DAL.UpdateStore. The locals are declared outside
        /// the loop and are overwritten by every row, so no value carries over from one row to the
        /// next. Some column names differ from the variables that hold them: LSTNO and LSTDATE feed
        /// LINO and LIDATE, and LEGALNAME feeds SiteLegalName.
        /// </summary>
        private void UpdateStore(DataTable store)
        {
            string StoreId = string.Empty;
            string Name = string.Empty;
            string ParentStoreCUId = string.Empty;
            string ParentStoreName = string.Empty;
            string ShortName = string.Empty;
            string CUId = string.Empty;
            string MODEOFOPERATION = string.Empty;
            string ADDRESS = string.Empty;
            string CITY = string.Empty;
            string DISTRICT = string.Empty;
            string STATE = string.Empty;
            string COUNTRY = string.Empty;
            string STD = string.Empty;
            string PIN = string.Empty;
            string OFFICEPHONE1 = string.Empty;
            string OFFICEPHONE2 = string.Empty;
            string OFFICEPHONE3 = string.Empty;
            string RESIDENCEPHONE = string.Empty;
            string MOBILE = string.Empty;
            string FAX = string.Empty;
            string EMAIL1 = string.Empty;
            string EMAIL2 = string.Empty;
            string WEBSITE = string.Empty;
            string CONTACTPERSON = string.Empty;
            string LINO = string.Empty;
            // Read once before the loop, so every store row written in this call carries the same
            // server date.
            DateTime SERVERDATE = AppContext.CurrentDate;
            DateTime? LIDATE = null;
            string CSTNO = string.Empty;
            DateTime? CSTDATE = null;
            decimal TargetSales = 0;
            int SQFTSIZE = 0;
            DateTime? STARTDATE = null;
            string TaxGroup = string.Empty;
            string PriceType = string.Empty;
            decimal? PriceFactor = null;
            string TimeZone = string.Empty;
            string SiteType = string.Empty;
            string TaxGroupId = string.Empty;
            int IsCentrallyManaged = 0;
            int IsSalesPersionManaged = 0;
            string CINNO = string.Empty;
            string GSTSTATECODE = String.Empty;
            string GSTINNO = string.Empty;
            DateTime? GSTINDATE = null;
            string SITEDOCIN = String.Empty;
            string SiteLegalName = String.Empty;
            string BillingLegalName = String.Empty;
            string BillingCINNO = String.Empty;
            string BillingAddress = String.Empty;
            string BillingCity = String.Empty;
            string BillingDistrict = String.Empty;
            string BillingState = String.Empty;
            string BillingCountry = String.Empty;
            string BillingStd = String.Empty;
            string BillingPin = String.Empty;
            string BillingOfficePhone1 = String.Empty;
            string BillingOfficePhone2 = String.Empty;
            string BillingOfficePhone3 = String.Empty;
            string BillingResidencePhone = String.Empty;
            string BillingMobile = String.Empty;
            string BillingFax = String.Empty;
            string BillingEmail1 = String.Empty;
            string BillingEmail2 = String.Empty;
            string BillingWebsite = String.Empty;
            string BillingContactPerson = String.Empty;
            string BillingGSTInNo = String.Empty;
            string BillingGSTStateCode = String.Empty;
            // Starts as the current time but is replaced by the row's BILLINGGSTINDATE on every
            // pass, so this initial value never reaches _DAL.UpdateStore.
            DateTime? BillingGSTINDate = DateTime.Now;
            int? MDISDID = null;
            int IsGlobalPOSReturnAllowed = 0;

            // Usually one row is expected. If there are several, each is written in turn and each
            // is compared against the store as it is read at that moment.
            foreach (DataRow rec in store.Rows)
            {
                StoreId = DBValueToCLRConverter.ToString(rec["STOREID"],"");
                Name = DBValueToCLRConverter.ToString(rec["NAME"],"");
                ShortName = DBValueToCLRConverter.ToString(rec["SHORTNAME"],"");
                CUId = DBValueToCLRConverter.ToString(rec["CUID"],"");
                MDISDID = DBValueToCLRConverter.ToNullableInt(rec["MDISDID"]);
                ParentStoreCUId = DBValueToCLRConverter.ToString(rec["PARENTCUID"],"");
                ParentStoreName = DBValueToCLRConverter.ToString(rec["PARENTNAME"],"");
                MODEOFOPERATION = DBValueToCLRConverter.ToString(rec["MODEOFOPERATION"],"");
                ADDRESS = DBValueToCLRConverter.ToString(rec["ADDRESS"],"");
                CITY = DBValueToCLRConverter.ToString(rec["CITY"],"");
                DISTRICT = DBValueToCLRConverter.ToString(rec["DISTRICT"],"");
                STATE = DBValueToCLRConverter.ToString(rec["STATE"],"");
                COUNTRY = DBValueToCLRConverter.ToString(rec["COUNTRY"],"");
                STD = DBValueToCLRConverter.ToString(rec["STD"],"");
                PIN = DBValueToCLRConverter.ToString(rec["PIN"],"");
                OFFICEPHONE1 = DBValueToCLRConverter.ToString(rec["OFFICEPHONE1"],"");
                OFFICEPHONE2 = DBValueToCLRConverter.ToString(rec["OFFICEPHONE2"],"");
                OFFICEPHONE3 = DBValueToCLRConverter.ToString(rec["OFFICEPHONE3"],"");
                RESIDENCEPHONE = DBValueToCLRConverter.ToString(rec["RESIDENCEPHONE"],"");
                MOBILE = DBValueToCLRConverter.ToString(rec["MOBILE"],"");
                FAX = DBValueToCLRConverter.ToString(rec["FAX"],"");
                EMAIL1 = DBValueToCLRConverter.ToString(rec["EMAIL1"],"");
                EMAIL2 = DBValueToCLRConverter.ToString(rec["EMAIL2"],"");
                WEBSITE = DBValueToCLRConverter.ToString(rec["WEBSITE"],"");
                CONTACTPERSON = DBValueToCLRConverter.ToString(rec["CONTACTPERSON"],"");
                LINO = DBValueToCLRConverter.ToString(rec["LSTNO"],"");
                LIDATE = DBValueToCLRConverter.ToNullableDateTime(rec["LSTDATE"]);
                CSTNO = DBValueToCLRConverter.ToString(rec["CSTNO"],"");
                CSTDATE = DBValueToCLRConverter.ToNullableDateTime(rec["CSTDATE"]);
                TargetSales = DBValueToCLRConverter.ToDecimal(rec["TARGETSALES"],0);
                SQFTSIZE = DBValueToCLRConverter.ToInt(rec["SQFTSIZE"],0);
                STARTDATE = DBValueToCLRConverter.ToNullableDateTime(rec["STARTDATE"]);
                TaxGroup = DBValueToCLRConverter.ToString(rec["TAXGROUP"],"");
                PriceType = DBValueToCLRConverter.ToString(rec["PRICETYPE"],"");
                PriceFactor = DBValueToCLRConverter.ToNullableDecimal(rec["PRICEFACTOR"]);
                TimeZone = DBValueToCLRConverter.ToString(rec["TIMEZONE"],"");
                SiteType = DBValueToCLRConverter.ToString(rec["SITETYPE"],"");
                TaxGroupId = DBValueToCLRConverter.ToString(rec["TAXGROUPID"], "");
                IsCentrallyManaged = DBValueToCLRConverter.ToInt(rec["ISCENTRALLYMANAGED"], 0);
                IsSalesPersionManaged = DBValueToCLRConverter.ToInt(rec["ISSALESPERSONMANAGED"], 0);
                CINNO = DBValueToCLRConverter.ToString(rec["CINNO"],"");
                GSTSTATECODE = DBValueToCLRConverter.ToString(rec["GSTSTATECODE"], "");
                GSTINNO = DBValueToCLRConverter.ToString(rec["GSTINNO"],"");
                GSTINDATE = DBValueToCLRConverter.ToNullableDateTime(rec["GSTINDATE"]);
                SITEDOCIN = DBValueToCLRConverter.ToString(rec["SITEDOCIN"], "");
                SiteLegalName = DBValueToCLRConverter.ToString(rec["LEGALNAME"], "");
                BillingLegalName = DBValueToCLRConverter.ToString(rec["BILLINGLEGALNAME"], "");
                BillingCINNO = DBValueToCLRConverter.ToString(rec["BILLINGCINNO"], "");
                BillingAddress = DBValueToCLRConverter.ToString(rec["BILLINGADDRESS"], "");
                BillingCity = DBValueToCLRConverter.ToString(rec["BILLINGCITY"], "");
                BillingDistrict = DBValueToCLRConverter.ToString(rec["BILLINGDISTRICT"], "");
                BillingState = DBValueToCLRConverter.ToString(rec["BILLINGSTATE"], "");
                BillingCountry = DBValueToCLRConverter.ToString(rec["BILLINGCOUNTRY"], "");
                BillingStd = DBValueToCLRConverter.ToString(rec["BILLINGSTD"], "");
                BillingPin = DBValueToCLRConverter.ToString(rec["BILLINGPIN"], "");
                BillingOfficePhone1 = DBValueToCLRConverter.ToString(rec["BILLINGOFFICEPHONE1"], "");
                BillingOfficePhone2 = DBValueToCLRConverter.ToString(rec["BILLINGOFFICEPHONE2"], "");
                BillingOfficePhone3 = DBValueToCLRConverter.ToString(rec["BILLINGOFFICEPHONE3"], "");
                BillingResidencePhone = DBValueToCLRConverter.ToString(rec["BILLINGRESIDENCEPHONE"], "");
                BillingMobile = DBValueToCLRConverter.ToString(rec["BILLINGMOBILE"], "");
                BillingFax = DBValueToCLRConverter.ToString(rec["BILLINGFAX"], "");
                BillingEmail1 = DBValueToCLRConverter.ToString(rec["BILLINGEMAIL1"], "");
                BillingEmail2 = DBValueToCLRConverter.ToString(rec["BILLINGEMAIL2"], "");
                BillingWebsite = DBValueToCLRConverter.ToString(rec["BILLINGWEBSITE"], "");
                BillingContactPerson = DBValueToCLRConverter.ToString(rec["BILLINGCONTACTPERSON"], "");
                BillingGSTInNo = DBValueToCLRConverter.ToString(rec["BILLINGGSTINNO"], "");
                BillingGSTStateCode = DBValueToCLRConverter.ToString(rec["BILLINGGSTSTATECODE"], "");
                BillingGSTINDate = DBValueToCLRConverter.ToNullableDateTime(rec["BILLINGGSTINDATE"]);
                IsGlobalPOSReturnAllowed = DBValueToCLRConverter.ToInt(rec["IsGlobalPOSReturnAllowed"], 0);
                
                // Reads the stored store record before this row is written, so the comparison
                // below sees the previous value and not the incoming one.
                System.Data.DataSet dsstore = _DAL.GetStore();
                // Needs at least one row in the first table. With no rows, indexing Rows[0] throws
                // and this store row is not written.
                int IsCentrallyManaggedOld = DBValueToCLRConverter.ToInt(dsstore.Tables[0].Rows[0]["IsCentrallyManaged"], 0);
                // Only the change from centrally managed (1) to not centrally managed (0) triggers
                // the reset. For example, an old value of 1 and an incoming 0 resets the password,
                // while 0 to 1, or 1 to 1, leaves it untouched.
                if (IsCentrallyManaggedOld == 1 && IsCentrallyManaged == 0)
                {
                    // The encryption provider is resolved only when a reset is needed, and the
                    // encrypted form of the fixed literal is what gets stored.
                    IEncryptionProvider enp = Unity.Instance.Resolve<IEncryptionProvider>();
                    _DAL.UpdatePassword(enp.Encrypt("system"));
                }

                // Sends every field of the row in one call, together with the server date captured
                // before the loop. The argument order must match the data access signature
                // exactly, because many neighbouring parameters are strings and a swap would still
                // compile.
                _DAL.UpdateStore(StoreId, Name, ShortName, CUId, ParentStoreCUId, ParentStoreName, MODEOFOPERATION,ADDRESS,CITY,DISTRICT, STATE , COUNTRY, STD, PIN, OFFICEPHONE1,OFFICEPHONE2,OFFICEPHONE3,RESIDENCEPHONE, MOBILE,FAX , EMAIL1,EMAIL2,WEBSITE,CONTACTPERSON, LINO,LIDATE ,CSTNO, CSTDATE,TargetSales ,SQFTSIZE, STARTDATE,TaxGroup,SERVERDATE, PriceType, PriceFactor, TimeZone, SiteType, TaxGroupId, IsCentrallyManaged, IsSalesPersionManaged, CINNO, GSTSTATECODE, GSTINNO, GSTINDATE, SITEDOCIN, SiteLegalName,
                BillingLegalName, BillingCINNO, BillingAddress, BillingCity, BillingDistrict, BillingState, BillingCountry, BillingStd, BillingPin, BillingOfficePhone1, BillingOfficePhone2, BillingOfficePhone3, BillingResidencePhone, BillingMobile, BillingFax, BillingEmail1, BillingEmail2, BillingWebsite, BillingContactPerson, BillingGSTInNo, BillingGSTStateCode, BillingGSTINDate, MDISDID, IsGlobalPOSReturnAllowed);
            }
        }

        /// <summary>
        /// Synchronises replenishment sources. Local sources missing from the incoming table are
        /// flagged extinct first, then each incoming row is written through _DAL.UpdateReplnSource
        /// with the extinct flag it carries.
        /// </summary>
        private void UpdateStoreReplnSource(DataTable storeReplnSource)
        {
            string StoreReplnSourceId = string.Empty;
            string Name = string.Empty;
            string Address = string.Empty;
            string City = string.Empty;
            string Pin = string.Empty;
            string OfficePhone1 = string.Empty;
            string OfficePhone2 = string.Empty;
            string OfficePhone3 = string.Empty;
            string ResidencePhone = string.Empty;
            string Mobile = string.Empty;
            string Fax = string.Empty;
            string Email1 = string.Empty;
            string TaxGroup = string.Empty;
            int IsExtinct = 0;
            // One timestamp for all source rows in this call. ExtinctReplenishmentSource reads its
            // own date separately.
            DateTime SERVERDATE = AppContext.CurrentDate;
            int? IncludeTaxInCost = null;
            string CSTNo = String.Empty;
            string LSTNo = String.Empty;
            string SiteType = String.Empty;
            int FormApplicable = 0;
            string TransitViaStoreReplnSourceId = String.Empty;
            int StrictlyFollowTransitRoute = 0;
            string TaxGroupId = String.Empty;
            string TradeGroupId = String.Empty;
            string ReturnRateBasis = string.Empty;
            int? ReturnPriceListCode = null;
            string ShortName = string.Empty;
            string PacketCreationMode = String.Empty;
            string GSTSTATECODE = String.Empty;
            string GSTINNO = string.Empty;
            DateTime? GSTINDATE = null;

            // Runs before the update loop, so a source that is missing from the feed is flagged
            // extinct, while an incoming row can still set IsExtinct back to its own value.
            ExtinctReplenishmentSource(storeReplnSource);

            // Several column names are mixed case here, for example Address, TaxGroup and
            // ShortName. DataRow column lookup ignores case when no two columns differ only by
            // case, so these still match upper-case columns.
            foreach (DataRow rec in storeReplnSource.Rows)
            {
                StoreReplnSourceId = DBValueToCLRConverter.ToString(rec["STOREREPLNSOURCEID"],"");
                Name = DBValueToCLRConverter.ToString(rec["NAME"],"");
                Address = DBValueToCLRConverter.ToString(rec["Address"],"");
                City = DBValueToCLRConverter.ToString(rec["CITY"],"");
                Pin = DBValueToCLRConverter.ToString(rec["PIN"],"");
                OfficePhone1 = DBValueToCLRConverter.ToString(rec["OFFICEPHONE1"],"");
                OfficePhone2 = DBValueToCLRConverter.ToString(rec["OFFICEPHONE2"],"");
                OfficePhone3 = DBValueToCLRConverter.ToString(rec["OFFICEPHONE3"],"");
                ResidencePhone = DBValueToCLRConverter.ToString(rec["RESIDENCEPHONE"],"");
                Mobile = DBValueToCLRConverter.ToString(rec["MOBILE"],"");
                Fax = DBValueToCLRConverter.ToString(rec["FAX"],"");
                Email1 = DBValueToCLRConverter.ToString(rec["EMAIL1"],"");
                TaxGroup = DBValueToCLRConverter.ToString(rec["TaxGroup"],"");
                IsExtinct = DBValueToCLRConverter.ToInt(rec["ISEXTINCT"],0);
                IncludeTaxInCost = DBValueToCLRConverter.ToNullableInt(rec["INCLUDETAXINCOST"]);
                CSTNo = DBValueToCLRConverter.ToString(rec["CSTNO"], "");
                LSTNo = DBValueToCLRConverter.ToString(rec["LSTNO"],"");
                SiteType = DBValueToCLRConverter.ToString(rec["SITETYPE"],"");
                FormApplicable = DBValueToCLRConverter.ToInt(rec["FORMAPPLICABLE"],0);
                TransitViaStoreReplnSourceId = DBValueToCLRConverter.ToString(rec["TransitViaStoreReplnSourceId"], "");
                StrictlyFollowTransitRoute = DBValueToCLRConverter.ToInt(rec["StrictlyFollowTransitRoute"], 0);
                TaxGroupId = DBValueToCLRConverter.ToString(rec["TAXGROUPID"], "");
                TradeGroupId = DBValueToCLRConverter.ToString(rec["TRADEGROUPID"], "");
                ReturnRateBasis = DBValueToCLRConverter.ToString(rec["ReturnRateBasis"], "");
                ReturnPriceListCode = DBValueToCLRConverter.ToNullableInt(rec["ReturnPriceListCode"]);
                ShortName = DBValueToCLRConverter.ToString(rec["ShortName"],"");
                PacketCreationMode = DBValueToCLRConverter.ToString(rec["PACKETCREATIONMODE"], "");
                GSTSTATECODE = DBValueToCLRConverter.ToString(rec["GSTSTATECODE"], "");
                GSTINNO = DBValueToCLRConverter.ToString(rec["GSTINNO"],"");
                GSTINDATE = DBValueToCLRConverter.ToNullableDateTime(rec["GSTINDATE"]);

                // The arguments are positional. TransitViaStoreReplnSourceId and
                // StrictlyFollowTransitRoute must stay between FormApplicable and TaxGroupId to
                // match the signature.
                _DAL.UpdateReplnSource(StoreReplnSourceId, Name,
                    Address, City,
                    Pin, OfficePhone1, OfficePhone2,
                    OfficePhone3, ResidencePhone, Mobile,
                    Fax, Email1, TaxGroup,
                    IsExtinct, SERVERDATE, IncludeTaxInCost,
                    CSTNo, LSTNo, SiteType,
                    FormApplicable, TransitViaStoreReplnSourceId, StrictlyFollowTransitRoute, TaxGroupId,
                    TradeGroupId, ReturnRateBasis, ReturnPriceListCode, ShortName, PacketCreationMode, GSTSTATECODE, GSTINNO, GSTINDATE);
            }
        }

        /// <summary>
        /// Flags as extinct every locally held replenishment source whose id does not appear in the
        /// incoming table. Unlike ExtinctPriceLists, this has no early return on an empty table, so
        /// an empty storeReplnSource flags every local source extinct.
        /// </summary>
        private void ExtinctReplenishmentSource(DataTable storeReplnSource)
        {
            // Reads the local sources from the first table of the returned DataSet.
            System.Data.DataSet dsReplSources = _DAL.GetReplenishmentSource();
            DateTime SERVERDATE = AppContext.CurrentDate;

            foreach (DataRow rec in dsReplSources.Tables[0].Rows)
            {
                string StoreReplnSourceId = DBValueToCLRConverter.ToString(rec["StoreReplnSourceId"],"");
                // Builds a DataTable.Select filter by matching the id as a string literal.
                // Doubling any single quote keeps the literal well formed: an id of O'K becomes
                // STOREREPLNSOURCEID='O''K'. A result of zero matches means the source is gone
                // from the feed, and it is flagged with 1 and the current date.
                if (storeReplnSource.Select("STOREREPLNSOURCEID='" + StoreReplnSourceId.Replace("'", "''") + "'").Length == 0)
                    _DAL.ExtictReplenishmentSource(StoreReplnSourceId, 1, SERVERDATE);
                
            }
        }

        /// <summary>
        /// Removes every stored replenishment source term, with no filter, so that
        /// InsertStoreReplnSourceTerm can rebuild the full set.
        /// </summary>
        private void DeleteStoreReplnSourceTerm()
        {
            _DAL.DeleteStoreReplenishmentSourceTerm();
        }

        /// <summary>
        /// Inserts each incoming term row as a new record. This relies on
        /// DeleteStoreReplnSourceTerm having run first, because nothing here checks for an existing
        /// term.
        /// </summary>
        private void InsertStoreReplnSourceTerm(DataTable StoreReplnSourceTerm)
        {
            string StoreReplnSourceId = string.Empty;
            string OperationLevel = string.Empty;
            int DisplayOrder = 0;
            string ChargeId = string.Empty;
            decimal Factor = 0;
            string Basis = string.Empty;
            string Sign = string.Empty;
            string Formula = string.Empty;
            int IsTax = 0;
            string Source = string.Empty;
            
            // An empty table inserts nothing, which, after the delete, leaves the term table
            // empty.
            foreach (DataRow rec in StoreReplnSourceTerm.Rows)
            {
                StoreReplnSourceId = DBValueToCLRConverter.ToString(rec["STOREREPLNSOURCEID"],"");
                OperationLevel = DBValueToCLRConverter.ToString(rec["OPERATIONLEVEL"],"");
                DisplayOrder = DBValueToCLRConverter.ToInt(rec["DISPLAYORDER"],0);
                ChargeId = DBValueToCLRConverter.ToString(rec["CHARGEID"],"");
                Factor = DBValueToCLRConverter.ToDecimal(rec["FACTOR"],0);
                Basis = DBValueToCLRConverter.ToString(rec["BASIS"],"");
                Sign = DBValueToCLRConverter.ToString(rec["SIGN"],"");
                Formula = DBValueToCLRConverter.ToString(rec["FORMULA"],"");
                IsTax = DBValueToCLRConverter.ToInt(rec["ISTAX"],0);
                Source = DBValueToCLRConverter.ToString(rec["SOURCE"],"");

                _DAL.InsertStoreReplenishmentSourceTerm(StoreReplnSourceId, OperationLevel, DisplayOrder, ChargeId, Factor, Basis, Sign, Formula, IsTax, Source);
            }
        }

        /// <summary>
        /// Upserts each charge row as it arrives, with the extinct flag taken from the row itself.
        /// Charges stored locally but missing from the feed are not touched.
        /// </summary>
        private void UpdateTermCharge(DataTable termCharge)
        {
            string ChargeId = string.Empty;
            string Name = string.Empty;
            string Basis = string.Empty;
            decimal Factor = 0;
            string Sign = string.Empty;
            int IsRoundOff = 0;
            int IsTax = 0;
            string OperationLevel = string.Empty;
            string Source = string.Empty;
            int IsExtinct = 0;
            // The same server date is passed for every charge in this call.
            DateTime SERVERDATE = AppContext.CurrentDate;
            string GSTCOMPONENT = String.Empty;

            foreach (DataRow rec in termCharge.Rows)
            {
                ChargeId = DBValueToCLRConverter.ToString(rec["ChargeId"],"");
                Name = DBValueToCLRConverter.ToString(rec["Name"],""); ;
                Basis = DBValueToCLRConverter.ToString(rec["Basis"],"");
                Factor = DBValueToCLRConverter.ToDecimal(rec["Factor"],0);
                Sign = DBValueToCLRConverter.ToString(rec["Sign"],"");
                IsRoundOff = DBValueToCLRConverter.ToInt(rec["IsRoundOff"],0);
                IsTax = DBValueToCLRConverter.ToInt(rec["IsTax"],0);
                OperationLevel = DBValueToCLRConverter.ToString(rec["OperationLevel"],"");
                Source = DBValueToCLRConverter.ToString(rec["Source"],"");
                IsExtinct = DBValueToCLRConverter.ToInt(rec["IsExtinct"],0);
                GSTCOMPONENT = DBValueToCLRConverter.ToString(rec["GSTCOMPONENT"], "");
                
                // The upsert decides for itself whether to insert or update. This loop does no
                // existence check.
                _DAL.UpsertCharge(ChargeId, Name, Basis, Factor, Sign, IsRoundOff, IsTax, OperationLevel, Source, IsExtinct, SERVERDATE, GSTCOMPONENT);
            }
        }

        /// <summary>
        /// Flags local price lists that are missing from the incoming table as extinct and records
        /// their ids, so that InsertPriceListAssortments also deletes their assortments.
        /// </summary>
        private void ExtinctPriceLists(DataTable priceLists)
        {
            // The local list is fetched before the empty check below, so the fetch happens even
            // when that check returns.
            System.Data.DataTable priceListsAvailableLocally = _DAL.GetLocallyAvailablePriceLists(null);
            DateTime SERVERDATE = AppContext.CurrentDate;
            // An empty incoming table returns at once, so an event carrying no price lists flags
            // none extinct and records no ids.
            if (priceLists.Rows.Count == 0)
                return;
            foreach (DataRow rec in priceListsAvailableLocally.Rows)
            {
                int PriceListId = DBValueToCLRConverter.ToInt(rec["PriceListId"],0);

                // Matches numerically, with no quoting. For example, a local id of 12 builds the
                // filter PriceListId = 12, and no matching incoming row means 12 is flagged
                // extinct.
                if(priceLists.Select("PriceListId = " + PriceListId).Length == 0)
                {
                    // Recorded before the extinct call, so the id is kept in the list even if that
                    // call throws.
                    _priceListsToBeAffected.Add(PriceListId);
                    _DAL.ExtinctPriceList(PriceListId, 1, SERVERDATE);
                }
            }
        }

        /// <summary>
        /// Replaces the set of affected ids for this event, then flags missing lists extinct, then
        /// upserts each incoming price list. When it returns, _priceListsToBeAffected holds the ids
        /// of both the flagged lists and the incoming ones.
        /// </summary>
        public void UpsertPriceLists(DataTable priceLists)
        {
            // Clearing first keeps ids from an earlier event on this instance from causing their
            // assortments to be deleted again.
            _priceListsToBeAffected.Clear();
            // Must run after the Clear, because it adds the ids it flags to the same list.
            ExtinctPriceLists(priceLists);
            foreach (DataRow rec in priceLists.Rows)
            {
                int PriceListId =  DBValueToCLRConverter.ToInt(rec["PriceListId"],0);
                string PriceListName =  DBValueToCLRConverter.ToString(rec["PriceListName"],"");
                string Remarks =  DBValueToCLRConverter.ToString(rec["Remarks"],"");
                DateTime? LastModifiedOn = DBValueToCLRConverter.ToNullableDateTime(rec["LastModifiedOn"]);
                string PriceType =  DBValueToCLRConverter.ToString(rec["PriceType"],"");
                string DiscountMode =  DBValueToCLRConverter.ToString(rec["DiscountMode"],"");
                string IncludeTaxInDiscount =  DBValueToCLRConverter.ToString(rec["IncludeTaxInDiscount"],"");
                string DiscountBasis =  DBValueToCLRConverter.ToString(rec["DiscountBasis"],"");
                decimal? DiscountFactor = DBValueToCLRConverter.ToNullableDecimal(rec["DiscountFactor"]);

                // Declared nullable, but the non-nullable conversion with a default of 0 is used,
                // so this value is never null on this path.
                decimal? MultiplesOf = DBValueToCLRConverter.ToDecimal(rec["MultiplesOf"],0);
                string RoundLimit =  DBValueToCLRConverter.ToString(rec["RoundLimit"],"");
                string TaxRateBasis =  DBValueToCLRConverter.ToString(rec["TaxRateBasis"],"");
                int IsExtinct =  DBValueToCLRConverter.ToInt(rec["IsExtinct"],0);

                // An id that appears in more than one incoming row is added more than once. It
                // then shows up twice in the IN list built by InsertPriceListAssortments.
                _priceListsToBeAffected.Add(PriceListId);
                _DAL.UpsertPriceLists(PriceListId,PriceListName,Remarks,LastModifiedOn,PriceType,DiscountMode,IncludeTaxInDiscount,DiscountBasis,DiscountFactor,MultiplesOf,RoundLimit,TaxRateBasis,IsExtinct);
            }
        }

        /// <summary>
        /// Deletes the existing assortments of every price list recorded by UpsertPriceLists, then
        /// inserts every incoming assortment row, whether or not its PriceListId is in that list.
        /// </summary>
        public void InsertPriceListAssortments(DataTable priceListAssortments)
        {
            // A format template. {0} is replaced by the comma-separated ids below, and the result
            // is passed to the data access layer as a where clause.
            string whereCondition = "PriceListId in ({0})";
            string priceListIds = string.Empty;

            // With no recorded ids, for example when the price list table was empty, no delete
            // runs. Incoming assortments are then inserted next to the existing ones.
            if (_priceListsToBeAffected.Count > 0)
            {
                foreach (int plId in _priceListsToBeAffected)
                {
                    // Adds a comma after each id. For example, ids 3 and 7 give "3,7,".
                    priceListIds = priceListIds + plId + ",";
                }

                // Cuts the string at its last comma, so "3,7," becomes "3,7". The Count check
                // above guarantees at least one comma, so LastIndexOf never returns -1 here.
                priceListIds = priceListIds.Remove(priceListIds.LastIndexOf(","));
                // Gives "PriceListId in (3,7)" for the example above. The ids are ints, so only
                // digits, minus signs and commas can reach the clause.
                whereCondition = String.Format(whereCondition, priceListIds);
                this._DAL.DeletePriceListAssortments(whereCondition);
            }

            // Runs even when no delete happened, and regardless of whether a row's price list was
            // recorded.
            foreach (DataRow rec in priceListAssortments.Rows)
            {
                int PriceListAssortmentId = DBValueToCLRConverter.ToInt(rec["PriceListAssortmentId"],0);
                int PriceListId = DBValueToCLRConverter.ToInt(rec["PriceListId"],0);
                string Division = DBValueToCLRConverter.ToString(rec["Division"],"");
                string Section = DBValueToCLRConverter.ToString(rec["Section"],"");
                string Department = DBValueToCLRConverter.ToString(rec["Department"],"");
                string Article = DBValueToCLRConverter.ToString(rec["Article"],"");
                string Cat1 = DBValueToCLRConverter.ToString(rec["Cat1"],"");
                string Cat2 = DBValueToCLRConverter.ToString(rec["Cat2"],"");
                string Cat3 = DBValueToCLRConverter.ToString(rec["Cat3"],"");
                string Cat4 = DBValueToCLRConverter.ToString(rec["Cat4"],"");
                string Cat5 = DBValueToCLRConverter.ToString(rec["Cat5"],"");
                string Cat6 = DBValueToCLRConverter.ToString(rec["Cat6"],"");
                DateTime? DateFrom = DBValueToCLRConverter.ToNullableDateTime(rec["DateFrom"]);
                DateTime? DateTo = DBValueToCLRConverter.ToNullableDateTime(rec["DateTo"]);
                decimal DiscountFactor = DBValueToCLRConverter.ToDecimal(rec["DiscountFactor"],0);
                string ItemId = DBValueToCLRConverter.ToString(rec["ItemId"],"");
                string ExceptionBasis = DBValueToCLRConverter.ToString(rec["ExceptionBasis"],"");
                decimal? PriceFrom = DBValueToCLRConverter.ToNullableDecimal(rec["PriceFrom"]);
                decimal? PriceTo = DBValueToCLRConverter.ToNullableDecimal(rec["PriceTo"]);
                decimal? Priority = DBValueToCLRConverter.ToNullableDecimal(rec["Priority"]);

                // Passes the incoming PriceListAssortmentId, so the stored row keeps the id it had
                // in the feed.
                _DAL.InsertPriceListAssortment(PriceListAssortmentId,PriceListId,Division,Section,Department,Article,Cat1,Cat2,Cat3,Cat4,Cat5,Cat6,DateFrom,DateTo,DiscountFactor,ItemId,ExceptionBasis,PriceFrom,PriceTo,Priority);
            }
        }
    }

    /// <summary>
    /// Handles an item-group reset event by upserting divisions, sections and departments, then
    /// bulk-upserting articles. No locally held group is removed or flagged, even if it is absent
    /// from the event.
    /// </summary>
    public class DXSiteResetItemGroupHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXSiteResetItemGroupHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Processes the named tables in hierarchy order: division, section, department, article. A
        /// section row carries a DIVISIONID and a department row carries a SECTIONID. As in the
        /// site handler, a missing table fails at its Rows.Count before its write runs.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet itemGroupData = null;

            try
            {
                // Raised for the log lines of this event and lowered in the finally block, even on
                // failure.
                Logger.IndentLevel = Logger.IndentLevel + 1;

                itemGroupData = dxEvent.Data;

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteResetItemGroupHandler: Updating Division. Records = {0}...", itemGroupData.Tables["Division"].Rows.Count));
                UpdateDivision(itemGroupData.Tables["Division"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteResetItemGroupHandler: Updating Section. Records = {0}...", itemGroupData.Tables["Section"].Rows.Count));
                UpdateSection(itemGroupData.Tables["Section"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteResetItemGroupHandler: Updating Department. Records = {0}...", itemGroupData.Tables["Department"].Rows.Count));
                UpdateDepartment(itemGroupData.Tables["Department"]);

                Logger.Log(LogLevels.logMandatory, string.Format("DXSiteResetItemGroupHandler : Updating Section. Records = {0}...", itemGroupData.Tables["Article"].Rows.Count));
                // The article table is passed whole to one data access call instead of being read
                // row by row.
                UpsertArticleInBulk(itemGroupData.Tables["Article"]);
            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Upserts each division row. SERVERDATE is read but not passed to the upsert.
        /// </summary>
        private void UpdateDivision(DataTable division)
        {
            string DIVISIONID = string.Empty;
            string Name = string.Empty;
            string Alias = string.Empty;
            int DisplayOrder = 0;
            DateTime SERVERDATE = AppContext.CurrentDate;

            foreach (DataRow rec in division.Rows)
            {
                DIVISIONID = DBValueToCLRConverter.ToString(rec["DIVISIONID"],"");
                Name = DBValueToCLRConverter.ToString(rec["NAME"],"");
                Alias = DBValueToCLRConverter.ToString(rec["ALIAS"],"");
                DisplayOrder = DBValueToCLRConverter.ToInt(rec["DISPLAYORDER"],0);

                // An empty division table makes no calls.
                _DAL.UpsertDivision(DIVISIONID, Name, Alias, DisplayOrder);
            }
        }

        /// <summary>
        /// Upserts each section row together with the id of the division it belongs to.
        /// </summary>
        private void UpdateSection(DataTable section)
        {
            string SECTIONID = string.Empty;
            string Name = string.Empty;
            string Alias = string.Empty;
            string DIVISIONID = string.Empty;
            int DisplayOrder = 0;
            DateTime SERVERDATE = AppContext.CurrentDate;

            foreach (DataRow rec in section.Rows)
            {
                SECTIONID = DBValueToCLRConverter.ToString(rec["SECTIONID"],"");
                Name = DBValueToCLRConverter.ToString(rec["NAME"],"");
                Alias = DBValueToCLRConverter.ToString(rec["ALIAS"],"");
                DIVISIONID = DBValueToCLRConverter.ToString(rec["DIVISIONID"],"");
                DisplayOrder = DBValueToCLRConverter.ToInt(rec["DISPLAYORDER"],0);

                // The division id is passed exactly as read. This method does not check that the
                // division exists.
                _DAL.UpsertSection(SECTIONID, Name, Alias, DIVISIONID, DisplayOrder);
            }
        }

        /// <summary>
        /// Upserts each department row with its section id. The IMG_CONVENTION column is stored
        /// through the IMGCONVENTION argument.
        /// </summary>
        private void UpdateDepartment(DataTable department)
        {
            string DepartmentId = string.Empty;
            string Name = string.Empty;
            string Alias = string.Empty;
            string SectionId = string.Empty;
            int DisplayOrder = 0;
            string IMGCONVENTION = string.Empty;
            DateTime SERVERDATE = AppContext.CurrentDate;

            foreach (DataRow rec in department.Rows)
            {
                DepartmentId = DBValueToCLRConverter.ToString(rec["DEPARTMENTID"],"");
                Name = DBValueToCLRConverter.ToString(rec["NAME"],"");
                Alias = DBValueToCLRConverter.ToString(rec["ALIAS"],"");
                SectionId = DBValueToCLRConverter.ToString(rec["SECTIONID"],"");
                DisplayOrder = DBValueToCLRConverter.ToInt(rec["DISPLAYORDER"],0);
                IMGCONVENTION = DBValueToCLRConverter.ToString(rec["IMG_CONVENTION"],"");

                // The section id is passed exactly as read, and no existence check is made here.
                _DAL.UpsertDepartment(DepartmentId, Name, Alias, SectionId, DisplayOrder, IMGCONVENTION);
            }
        }

        /// <summary>
        /// Forwards the whole article table to the data access layer in one call.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            // Skips the call entirely when there are no article rows, so an empty table never
            // reaches the bulk upsert.
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }
    }
}
