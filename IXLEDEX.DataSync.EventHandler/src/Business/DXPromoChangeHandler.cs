/*
 * Replaces a promotion's stored data with the contents of a data-exchange event, table by table,
 * in a fixed order: include and exclude assortments, master, detail, slab, buy, then
 * applicability. For detail, slab and buy, it first deletes by the promotion id taken from the
 * first PromoMaster row and then inserts every incoming row. Master and applicability rows are
 * upserted. Assortment rows are cleared once per distinct assortment id in PromoAssmtInclude;
 * include rows then go in through one bulk call and exclude rows through one call each. All
 * database work goes through one data-access object resolved from Unity when the handler is built.
 */
using Common.DataSync.Business;
using Common.Types;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System;
using System.Data;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{

    public class DXPromoChangeHandler : DXEventHandlerBase
    {
        #region Private Variables

        IDataSyncEventHandlerDataAccess _DAL;

        #endregion

        #region Constructor

        public DXPromoChangeHandler()
        {
            // The one data-access instance used by every helper below.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is lowered in the finally block, so a failure in any step still
                // leaves the logger indent balanced.
                Logger.IndentLevel++;
                DataSet ds = dxEvent.Data;

                string promoMasterId = string.Empty;
                string assortmentId = string.Empty;

                // Only the first PromoMaster row supplies the id used for the detail, slab and buy
                // deletes. With an empty table the id stays empty, those deletes receive an empty
                // string, and their inserts still run.
                if (ds.Tables["PromoMaster"].Rows.Count > 0)
                    promoMasterId = DBValueToCLRConverter.ToString(ds.Tables["PromoMaster"].Rows[0]["PromoMasterId"], "");
                
                // *************** Manage Promotion include assortments
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Deleting Promotion assortment (Include). Records = {0}...", ds.Tables["PromoAssmtInclude"].Rows.Count), true);
                //Delete Promotion assortment (include) - Individual delete. Hence Added the distinct selection filter "true" in the next line.
                foreach (DataRow row in ds.Tables["PromoAssmtInclude"].DefaultView.ToTable(true, new string[] { "AssortmentId" }).Rows)
                {
                    // ToTable(true, ...) yields distinct AssortmentId values, so include rows A, A
                    // and B give two iterations, one for A and one for B, and each assortment is
                    // cleared once.
                    assortmentId = DBValueToCLRConverter.ToString(row["AssortmentId"], "");

                    // Promo should be loaded irrespective of include and exclude assortment processing first. Hence DeletePromoAssmtInclude and DeletePromoAssmtExclude methods are individual 
                    DeletePromoAssmtInclude(assortmentId);
                    // Exclude rows are cleared only for assortment ids present in
                    // PromoAssmtInclude; ids found only in PromoAssmtExclude get no delete before
                    // the exclude insert below.
                    DeletePromoAssmtExclude(assortmentId);
                }

                // Logs the include row count before the bulk insert, which is skipped when that
                // count is 0.
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Inserting Promotion assortment (Include). Records = {0}...", ds.Tables["PromoAssmtInclude"].Rows.Count), true);
                // Runs after the per-assortment deletes above, so the bulk insert lands on cleared
                // assortments.
                InsertPromoAssmtIncludeInBulk(ds.Tables["PromoAssmtInclude"]);
               
                // *************** Manage Promotion exclude assortments
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Inserting Promotion assortment (Exclude). Records = {0}...", ds.Tables["PromoAssmtExclude"].Rows.Count), true);
                // Inserts each exclude row with its own call after the include rows.
                InsertPromoAssmtExclude(ds.Tables["PromoAssmtExclude"]);

                // *************** Manage Promotion master
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Updating Promotion master. Records = {0}...", ds.Tables["PromoMaster"].Rows.Count), true);
                // The master is upserted after the assortment tables and before the detail, slab
                // and buy tables that hang off the same promotion id.
                UpsertPromoMaster(ds.Tables["PromoMaster"]);

                // *************** Manage Promotion detail
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Deleting Promotion detail. Records = {0}...", ds.Tables["PromoDetail"].Rows.Count), true);
                // Delete then insert: the stored detail rows for the promotion are replaced
                // wholesale by the incoming ones. Swapping the two calls would delete rows that
                // had just been inserted under the same id.
                DeletePromoDetail(promoMasterId);
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Inserting Promotion detail. Records = {0}...", ds.Tables["PromoDetail"].Rows.Count), true);
                InsertPromoDetail(ds.Tables["PromoDetail"]);

                // *************** Manage Promotion Slab
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: deleting Promotion Slab. Records = {0}...", ds.Tables["PromoSlab"].Rows.Count), true);
                // The same delete-then-insert replacement for slabs, keyed by the first master
                // row's id.
                DeletePromoSlab(promoMasterId);
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Inserting Promotion slab. Records = {0}...", ds.Tables["PromoSlab"].Rows.Count), true);
                InsertPromoSlab(ds.Tables["PromoSlab"]);

                // *************** Manage Promo Buy
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Deleting Promo Buy. Records = {0}...", ds.Tables["PromoBuy"].Rows.Count), true);
                // The same delete-then-insert replacement for buy rows.
                DeletePromoBuy(promoMasterId);
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Inserting Promo Buy. Records = {0}...", ds.Tables["PromoBuy"].Rows.Count), true);
                InsertPromoBuy(ds.Tables["PromoBuy"]);

                // *************** Manage Promotion applicability
                Logger.Log(LogLevel.Debug, string.Format("DXPromoChangeHandler: Updating Promotion applicability. Records = {0}...", ds.Tables["PromoApplicable"].Rows.Count), true);
                // Applicability is upserted last, row by row, with no delete beforehand.
                UpsertPromoApplicable(ds.Tables["PromoApplicable"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Upserts each applicability row. All rows share one lastModifiedOn taken before the loop,
        /// so the stamp is the current date rather than any column of the row.
        /// </summary>
        private void UpsertPromoApplicable(DataTable promoApplicable)
        {
            string promoApplicableId = string.Empty;
            string promoMasterId = string.Empty;
            int? priority;
            string activationType = string.Empty;
            DateTime? startDate, endDate, startTime, endTime;
            string status = string.Empty;
            string closureComment = string.Empty;
            DateTime lastModifiedOn = AppContext.CurrentDate;

            foreach (DataRow row in promoApplicable.Rows)
            {
                promoApplicableId = DBValueToCLRConverter.ToString(row["PROMOAPPLICABLEID"], "");
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                // ToInt with a default of 0 makes a null PRIORITY arrive as 0, never as null,
                // despite the nullable type. The date and time columns, by contrast, stay null
                // through ToNullableDateTime.
                priority = (int?) DBValueToCLRConverter.ToInt(row["PRIORITY"], 0);
                activationType = DBValueToCLRConverter.ToString(row["ACTIVATIONTYPE"], "");
                startDate = DBValueToCLRConverter.ToNullableDateTime(row["STARTDATE"]);
                endDate = DBValueToCLRConverter.ToNullableDateTime(row["ENDDATE"]);
                startTime = DBValueToCLRConverter.ToNullableDateTime(row["STARTTIME"]);
                endTime = DBValueToCLRConverter.ToNullableDateTime(row["ENDTIME"]);
                status = DBValueToCLRConverter.ToString(row["STATUS"], "");
                closureComment = DBValueToCLRConverter.ToString(row["CLOSURECOMMENT"], "");

                // closureComment is passed ahead of status here, the reverse of the order they are
                // read in; keep this argument order when editing the call.
                _DAL.UpsertPromoApplicable(promoApplicableId, promoMasterId, priority, activationType,
                    startDate, endDate, startTime, endTime, closureComment, status, lastModifiedOn);
            }
        }

        /// <summary>
        /// Upserts each master row. The flag columns FORCARDHOLDERS and CHARGETAXEXTRA become 0
        /// when null, while EXTRACHGFACTOR stays null through ToNullableDecimal and replaces the 0
        /// it was declared with.
        /// </summary>
        private void UpsertPromoMaster(DataTable promoMaster)
        {
            string promoMasterId = string.Empty;
            string no = string.Empty;
            string name = string.Empty;
            string description = string.Empty;
            string type = string.Empty;
            string buyAssortmentId = string.Empty;
            string buyAssortmentName = string.Empty;
            string buyPoolType = string.Empty;
            string basis = string.Empty;
            int forCardholders = 0;
            string advtMedia = string.Empty;
            string category = string.Empty;
            int chargeTaxExtra = 0;
            string buyFactorType = string.Empty;
            string extraChgBasis = string.Empty;
            decimal? extraChgFactor = 0;
            string discApportion = string.Empty;

            foreach (DataRow row in promoMaster.Rows)
            {
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                no = DBValueToCLRConverter.ToString(row["NO"], "");
                name = DBValueToCLRConverter.ToString(row["NAME"], "");
                description = DBValueToCLRConverter.ToString(row["DESCRIPTION"], "");
                type = DBValueToCLRConverter.ToString(row["TYPE"], "");
                buyAssortmentId = DBValueToCLRConverter.ToString(row["BUYASSORTMENTID"], "");
                buyAssortmentName = DBValueToCLRConverter.ToString(row["BUYASSORTMENTNAME"], "");
                buyPoolType = DBValueToCLRConverter.ToString(row["BUYPOOLTYPE"], "");
                basis = DBValueToCLRConverter.ToString(row["BASIS"], "");
                forCardholders = DBValueToCLRConverter.ToInt(row["FORCARDHOLDERS"], 0);
                advtMedia = DBValueToCLRConverter.ToString(row["ADVTMEDIA"], "");
                category = DBValueToCLRConverter.ToString(row["CATEGORY"], "");
                chargeTaxExtra = DBValueToCLRConverter.ToInt(row["CHARGETAXEXTRA"], 0);
                buyFactorType = DBValueToCLRConverter.ToString(row["BUYFACTORTYPE"], "");
                extraChgBasis = DBValueToCLRConverter.ToString(row["EXTRACHGBASIS"], "");
                extraChgFactor = DBValueToCLRConverter.ToNullableDecimal(row["EXTRACHGFACTOR"]);
                discApportion = DBValueToCLRConverter.ToString(row["DISCAPPORTION"], "");

                _DAL.UpsertPromoMaster(promoMasterId, no, name, description, type,
                    buyAssortmentId, buyAssortmentName, buyPoolType, basis, forCardholders, advtMedia, category, chargeTaxExtra,
                    buyFactorType, extraChgBasis, extraChgFactor, discApportion);
            }
        }

        /// <summary>
        /// Inserts each detail row as it arrives, relying on DeletePromoDetail having cleared the
        /// earlier rows. Each row carries its own PROMOMASTERID rather than the id used for that
        /// delete.
        /// </summary>
        private void InsertPromoDetail(DataTable promoDetail)
        {
            string promoMasterId = string.Empty;
            int seq = 0;
            string lineBenefit = string.Empty;

            foreach (DataRow row in promoDetail.Rows)
            {
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                // A null SEQ becomes 0.
                seq = DBValueToCLRConverter.ToInt(row["SEQ"], 0);
                lineBenefit = DBValueToCLRConverter.ToString(row["LINEBENEFIT"], "");

                _DAL.InsertPromoDetail(promoMasterId, seq, lineBenefit);
            }
        }

        /// <summary>
        /// Inserts each slab row. The numeric columns use nullable converters, so a database null
        /// stays null; getAutoInclude is the exception and defaults to 0.
        /// </summary>
        private void InsertPromoSlab(DataTable promoSlab)
        {
            string promoMasterId = string.Empty;
            int? simpleFactor;
            decimal? slabRangeFrom;
            decimal? slabRangeTo;
            int? getBenefitCode;
            string getBenefitName = string.Empty;
            string getVoucherName = string.Empty;
            string getVoucherShortDesc = string.Empty;
            string getVoucherTextToPrint = string.Empty;
            int? getFactor;
            string getMethod = string.Empty;
            string getPoolType = string.Empty;
            string getAssortmentId = string.Empty;
            string getAssortmentName = string.Empty;
            int getAutoInclude = 0;
            string discountType = string.Empty;
            decimal? discountFactor;
            string discountPriceBasis = string.Empty;

            foreach (DataRow row in promoSlab.Rows)
            {
                promoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                simpleFactor = DBValueToCLRConverter.ToNullableInt(row["SIMPLEFACTOR"]);
                slabRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["slabRangeFrom"]);
                slabRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["slabRangeTo"]);
                getBenefitCode = DBValueToCLRConverter.ToNullableInt(row["GETBENEFITCODE"]);
                getBenefitName = DBValueToCLRConverter.ToString(row["getBenefitName"], "");
                getVoucherName = DBValueToCLRConverter.ToString(row["getVoucherName"], "");
                getVoucherShortDesc = DBValueToCLRConverter.ToString(row["getVoucherShortDesc"], "");
                getVoucherTextToPrint = DBValueToCLRConverter.ToString(row["getVoucherTextToPrint"], "");
                getFactor = DBValueToCLRConverter.ToNullableInt(row["getFactor"]);
                getMethod = DBValueToCLRConverter.ToString(row["getMethod"], "");
                getPoolType = DBValueToCLRConverter.ToString(row["getPoolType"], "");
                getAssortmentId = DBValueToCLRConverter.ToString(row["getAssortmentId"], "");
                getAssortmentName = DBValueToCLRConverter.ToString(row["getAssortmentName"], "");
                getAutoInclude = DBValueToCLRConverter.ToInt(row["getAutoInclude"], 0);
                discountType = DBValueToCLRConverter.ToString(row["discountType"], "");
                discountFactor = DBValueToCLRConverter.ToNullableDecimal(row["discountFactor"]);
                discountPriceBasis = DBValueToCLRConverter.ToString(row["discountPriceBasis"], "");

                // One call per slab row, with eighteen arguments in the same order the columns are
                // read above.
                _DAL.InsertPromoSlab(promoMasterId, simpleFactor, slabRangeFrom, slabRangeTo, getBenefitCode, getBenefitName, getVoucherName, getVoucherShortDesc, getVoucherTextToPrint, getFactor,
                    getMethod, getPoolType, getAssortmentId, getAssortmentName, getAutoInclude, discountType, discountFactor, discountPriceBasis);
            }
        }

        /// <summary>
        /// Hands the whole include table to a single bulk call instead of looping over rows. An
        /// empty table makes no call at all.
        /// </summary>
        private void InsertPromoAssmtIncludeInBulk(DataTable promoAssmtInclude)
        {
            if (promoAssmtInclude.Rows.Count > 0)
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
        }

        /// <summary>
        /// Inserts each exclude row with its twenty-five column values. Text columns default to
        /// empty strings, while the price range and creation date bounds stay null when unset.
        /// </summary>
        private void InsertPromoAssmtExclude(DataTable promoAssmtExclude)
        {
            string assortmentId = string.Empty;
            string division = string.Empty;
            string section = string.Empty;
            string department = string.Empty;
            string article = string.Empty;
            string cat1 = string.Empty;
            string cat2 = string.Empty;
            string cat3 = string.Empty;
            string cat4 = string.Empty;
            string cat5 = string.Empty;
            string cat6 = string.Empty;
            string cat7 = string.Empty;
            string cat8 = string.Empty;
            string desc1 = string.Empty;
            string desc2 = string.Empty;
            string desc3 = string.Empty;
            string desc4 = string.Empty;
            string desc5 = string.Empty;
            string desc6 = string.Empty;
            string itemId = string.Empty;
            string priceRangeBasis = string.Empty;
            decimal? priceRangeFrom;
            decimal? priceRangeTo;
            DateTime? creationDateFrom;
            DateTime? creationDateTo;

            foreach (DataRow row in promoAssmtExclude.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(row["assortmentId"], "");
                division = DBValueToCLRConverter.ToString(row["division"], "");
                section = DBValueToCLRConverter.ToString(row["section"], "");
                department = DBValueToCLRConverter.ToString(row["department"], "");
                article = DBValueToCLRConverter.ToString(row["article"], "");
                cat1 = DBValueToCLRConverter.ToString(row["cat1"], "");
                cat2 = DBValueToCLRConverter.ToString(row["cat2"], "");
                cat3 = DBValueToCLRConverter.ToString(row["cat3"], "");
                cat4 = DBValueToCLRConverter.ToString(row["cat4"], "");
                cat5 = DBValueToCLRConverter.ToString(row["cat5"], "");
                cat6 = DBValueToCLRConverter.ToString(row["cat6"], "");
                cat7 = DBValueToCLRConverter.ToString(row["cat7"], "");
                cat8 = DBValueToCLRConverter.ToString(row["cat8"], "");
                desc1 = DBValueToCLRConverter.ToString(row["Desc1"], "");
                desc2 = DBValueToCLRConverter.ToString(row["Desc2"], "");
                desc3 = DBValueToCLRConverter.ToString(row["Desc3"], "");
                desc4 = DBValueToCLRConverter.ToString(row["Desc4"], "");
                desc5 = DBValueToCLRConverter.ToString(row["Desc5"], "");
                desc6 = DBValueToCLRConverter.ToString(row["Desc6"], "");
                itemId = DBValueToCLRConverter.ToString(row["itemId"], "");
                priceRangeBasis = DBValueToCLRConverter.ToString(row["priceRangeBasis"], "");
                priceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeFrom"]);
                priceRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeTo"]);
                creationDateFrom = DBValueToCLRConverter.ToNullableDateTime(row["CreationDateFrom"]);
                creationDateTo = DBValueToCLRConverter.ToNullableDateTime(row["CreationDateTo"]);

                // One data-access call per exclude row; the deletes in HandleEvent have already
                // run for assortments that also appear in the include table.
                _DAL.InsertPromoAssmtExclude(assortmentId, division, section, department, article, cat1, cat2, cat3, cat4, cat5,
                    cat6, cat7, cat8, desc1, desc2, desc3, desc4, desc5, desc6, itemId, priceRangeBasis, priceRangeFrom, priceRangeTo,
                    creationDateFrom, creationDateTo
                    );
            }
        }

        /// <summary>
        /// Public, unlike the other helpers. It inserts each buy row with the row's own PromoBuyId,
        /// so a null id becomes 0, and a null Factor also becomes 0.
        /// </summary>
        public void InsertPromoBuy(DataTable promoBuy)
        {
            int promoBuyId = 0;
            string promoMasterId = string.Empty;
            string assortmentId = string.Empty;
            int factor = 0;
            string assortmentName = string.Empty;

            foreach (DataRow row in promoBuy.Rows)
            {
                promoBuyId = DBValueToCLRConverter.ToInt(row["PromoBuyId"], 0);
                promoMasterId = DBValueToCLRConverter.ToString(row["PromoMasterId"], "");
                assortmentId = DBValueToCLRConverter.ToString(row["AssortmentId"], "");
                factor = DBValueToCLRConverter.ToInt(row["Factor"], 0);
                assortmentName = DBValueToCLRConverter.ToString(row["AssortmentName"], "");

                // Rows are inserted after DeletePromoBuy has cleared the promotion's earlier buy
                // rows.
                _DAL.InsertPromoBuy( promoBuyId, promoMasterId, assortmentId, factor, assortmentName);
            }
        }

        /// <summary>
        /// This and the delete helpers below forward straight to the data-access layer with no
        /// checks, so an empty id is passed through unchanged.
        /// </summary>
        private void DeletePromoAssmtInclude(string assortmentId)
        {
            _DAL.DeletePromoAssmtInclude(assortmentId);
        }

        private void DeletePromoAssmtExclude(string assortmentId)
        {
            _DAL.DeletePromoAssmtExclude(assortmentId);
        }

        private void DeletePromoDetail(string promoMasterId)
        {
            _DAL.DeletePromoDetail(promoMasterId);
        }

        private void DeletePromoSlab(string promoMasterId)
        {
            _DAL.DeletePromoSlab(promoMasterId);
        }

        private string GetBuyAssortmentId(string promoMasterId)
        {
            return _DAL.GetBuyAssortmentId(promoMasterId);
        }

        private void DeletePromoBuy(string promoMasterId)
        {
            _DAL.DeletePromoBuy(promoMasterId);
        }

    }
}
