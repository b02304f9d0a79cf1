/*
 * Applies a promotion assignment event to the local database through one data access object.
 * HandleEvent reads named tables from the event's data set and runs the steps in a fixed order.
 * First it clears include and exclude rows for each distinct assortment in the include table, then
 * inserts include and exclude rows and upserts master rows. Next it deletes and reinserts detail,
 * slab and buy rows, keyed by the first master row's id, and finally upserts applicability rows.
 * Each helper converts one table's columns with DBValueToCLRConverter and passes each row to the
 * matching data access call.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// Event handler whose HandleEvent override writes one promotion's assignment data. Every write
    /// goes through the data access field, which the helpers share.
    /// </summary>
    public class DXPromoAssignAddHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The single data access instance used by every step. It is set once in the constructor
        /// and never reassigned, so all helpers write through the same object.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL = null;
        public DXPromoAssignAddHandler()
        {
            // Unity resolves the data access object when the handler is constructed. A missing
            // registration makes Resolve throw here, before any event is handled.
            _DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// Deletes run before the matching inserts in every pair; reversing them would remove the
        /// rows just written. No exception is caught, so a failure in one step propagates while the
        /// earlier steps stay applied.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Indents the log lines written by this event. The finally block undoes the indent
                // even when a step throws, which keeps the logger's indent balanced across events.
                Logger.IndentLevel++;

                // A null event data set makes the first table lookup throw. Every named table must
                // be present, because each log line reads its row count before the step runs.
                DataSet dxEventData = dxEvent.Data;
                // Stays empty when the PromoMaster table has no rows. The detail, slab and buy
                // deletes then receive this empty string unchanged.
                string PromoMasterID = string.Empty;
                string AssortmentId = string.Empty;
                // Only row 0 is read. If master rows for promotions A and B both arrive, the
                // detail, slab and buy deletes run for A only, while the inserts still take every
                // row.
                if (dxEventData.Tables["PromoMaster"].Rows.Count > 0)
                {
                    // The second argument is the fallback the converter is given for this column.
                    PromoMasterID = VeldeBex.DBValueToCLRConverter.ToString(dxEventData.Tables["PromoMaster"].Rows[0]["PromoMasterId"], "");
                }
                

                //Delete PromoAssmtInclude & PromoAssmtExclude
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Deleting Promotion assortment (Include). Records = {0}...", dxEventData.Tables["PromoAssmtInclude"].Rows.Count), true);
                // ToTable(true, ...) yields only the distinct AssortmentId values. For include
                // rows X, X, Y the loop runs twice, once for X and once for Y. An assortment that
                // appears only in the exclude table is not cleared before its rows are inserted.
                foreach (DataRow row in dxEventData.Tables["PromoAssmtInclude"].DefaultView.ToTable(true, new string[] { "AssortmentId" }).Rows)
                {
                    // The variable is declared outside the loop and overwritten on each pass. It
                    // is not read after the loop.
                    AssortmentId = VeldeBex.DBValueToCLRConverter.ToString(row["AssortmentId"], "");
                    // Include and exclude rows are both cleared for the same assortment id, so
                    // both sets can be rewritten by the inserts that follow.
                    DeletePromoAssmtInclude(AssortmentId);
                    DeletePromoAssmtExclude(AssortmentId);
                }

                //InsertPromoAssmtInclude
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Inserting Promotion assortment (Include). Records = {0}...", dxEventData.Tables["PromoAssmtInclude"].Rows.Count), true);
                // The whole include table goes to the data layer in one call. The helper skips the
                // call when the table is empty.
                InsertPromoAssmtIncludeInBulk(dxEventData.Tables["PromoAssmtInclude"]);

                //Insert PromoAssmtExclude
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Inserting Promotion assortment (Exclude). Records = {0}...", dxEventData.Tables["PromoAssmtExclude"].Rows.Count), true);
                // Exclude rows are inserted one data access call per row, unlike the bulk include
                // insert above.
                InsertPromoAssmtExclude(dxEventData.Tables["PromoAssmtExclude"]);
                
                //Update PromoMaster
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Updating Promotion master. Records = {0}...", dxEventData.Tables["PromoMaster"].Rows.Count), true);
                // Master rows are upserted, not deleted and reinserted, so a row that already
                // exists is updated in place.
                UpsertPromoMaster(dxEventData.Tables["PromoMaster"]);

                // The logged count is the number of incoming detail rows, not the number of rows
                // the delete removes.
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Deleting Promotion detail. Records = {0}...", dxEventData.Tables["PromoDetail"].Rows.Count), true);
                // Clears the existing detail rows for the promotion so the insert that follows
                // leaves only the rows carried by this event.
                DeletePromoDetail(PromoMasterID);
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Inserting Promotion detail. Records = {0}...", dxEventData.Tables["PromoDetail"].Rows.Count), true);
                InsertPromoDetail(dxEventData.Tables["PromoDetail"]);
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: deleting Promotion Slab. Records = {0}...", dxEventData.Tables["PromoSlab"].Rows.Count), true);
                // Same delete-then-insert pattern as detail, again keyed only by the first master
                // row's id.
                DeletePromoSlab(PromoMasterID);
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Inserting Promotion slab. Records = {0}...", dxEventData.Tables["PromoSlab"].Rows.Count), true);
                InsertPromoSlab(dxEventData.Tables["PromoSlab"]);

                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Deleting Promo Buy. Records = {0}...", dxEventData.Tables["PromoBuy"].Rows.Count), true);
                // Buy rows are cleared by promotion id; the insert below uses each row's own
                // PromoMasterId column.
                DeletePromoBuy(PromoMasterID);
                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Inserting Promo Buy. Records = {0}...", dxEventData.Tables["PromoBuy"].Rows.Count), true);
                InsertPromoBuy(dxEventData.Tables["PromoBuy"]);

                Logger.Log(LogLevels.logINFORMATIONAL, String.Format("DXPromoAssignAddHandler: Updating Promotion applicability. Records = {0}...", dxEventData.Tables["PromoApplicable"].Rows.Count), true);
                // Applicability comes last, after the master row it refers to has been upserted.
                UpsertPromoApplicable(dxEventData.Tables["PromoApplicable"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        /// <summary>
        /// Upserts each applicability row. The effective date is taken once before the loop, so
        /// every row in the batch gets the same value even if the context date changes while the
        /// loop runs.
        /// </summary>
        private void UpsertPromoApplicable(DataTable promoApplicable)
        {

            string PROMOAPPLICABLEID = string.Empty;
            string PROMOMASTERID = string.Empty;
            int? PRIORITY;
            string ACTIVATIONTYPE = string.Empty;
            DateTime? STARTDATE;
            DateTime? ENDDATE;
            DateTime? STARTTIME;
            DateTime? ENDTIME;
            string STATUS = string.Empty;
            string CLOSURECOMMENT = string.Empty;

            var priceEffectiveFrom = VeldeBex.AppContext.CurrentDate;

            foreach (DataRow promoApplic in promoApplicable.Rows)
            {
                PROMOAPPLICABLEID = DBValueToCLRConverter.ToString(promoApplic["PROMOAPPLICABLEID"]);
                PROMOMASTERID = DBValueToCLRConverter.ToString(promoApplic["PROMOMASTERID"]);
                // ToInt also fills plain int fields in this class, so PRIORITY always holds a
                // value here. The nullable type never carries a null from the row.
                PRIORITY = DBValueToCLRConverter.ToInt(promoApplic["PRIORITY"]);
                ACTIVATIONTYPE = DBValueToCLRConverter.ToString(promoApplic["ACTIVATIONTYPE"]);
                STARTDATE = DBValueToCLRConverter.ToNullableDateTime(promoApplic["STARTDATE"]);
                ENDDATE = DBValueToCLRConverter.ToNullableDateTime(promoApplic["ENDDATE"]);
                STARTTIME = DBValueToCLRConverter.ToNullableDateTime(promoApplic["STARTTIME"]);
                ENDTIME = DBValueToCLRConverter.ToNullableDateTime(promoApplic["ENDTIME"]);
                STATUS = DBValueToCLRConverter.ToString(promoApplic["STATUS"]);
                CLOSURECOMMENT = DBValueToCLRConverter.ToString(promoApplic["CLOSURECOMMENT"]);

                // The argument order passes CLOSURECOMMENT before STATUS, which is the reverse of
                // the order they are read. Keep the two in step with the data access signature
                // when either one changes.
                _DAL.UpsertPromoApplicable(PROMOAPPLICABLEID, PROMOMASTERID, PRIORITY, ACTIVATIONTYPE, STARTDATE, ENDDATE, STARTTIME, ENDTIME, CLOSURECOMMENT, STATUS, priceEffectiveFrom);
            }

        }

        /// <summary>
        /// Upserts each master row with one data access call per row. The integer flags come from
        /// ToInt and are never null, while EXTRACHGFACTOR stays nullable.
        /// </summary>
        private void UpsertPromoMaster(DataTable promoMaster)
        {
            string PROMOMASTERID = string.Empty;
            string NO = string.Empty;
            string NAME = string.Empty;
            string DESCRIPTION = string.Empty;
            string TYPE = string.Empty;
            string BUYASSORTMENTID = string.Empty;
            string BUYASSORTMENTNAME = string.Empty;
            string BUYPOOLTYPE = string.Empty;
            string BASIS = string.Empty;
            int FORCARDHOLDERS = 0;
            string ADVTMEDIA = string.Empty;
            string CATEGORY = string.Empty;
            int CHARGETAXEXTRA = 0;
            string BUYFACTORTYPE = string.Empty;
            string EXTRACHGBASIS = string.Empty;
            // The initial 0 is overwritten on the first row, so the nullable converter result is
            // what reaches the data layer.
            decimal? EXTRACHGFACTOR = 0;
            string DISCAPPORTION = string.Empty;



            foreach (DataRow promoMas in promoMaster.Rows)
            {
                PROMOMASTERID = DBValueToCLRConverter.ToString(promoMas["PROMOMASTERID"]);
                NO = DBValueToCLRConverter.ToString(promoMas["NO"]);
                NAME = DBValueToCLRConverter.ToString(promoMas["NAME"]);
                DESCRIPTION = DBValueToCLRConverter.ToString(promoMas["DESCRIPTION"]);
                TYPE = DBValueToCLRConverter.ToString(promoMas["TYPE"]);
                BUYASSORTMENTID = DBValueToCLRConverter.ToString(promoMas["BUYASSORTMENTID"]);
                BUYASSORTMENTNAME = DBValueToCLRConverter.ToString(promoMas["BUYASSORTMENTNAME"]);
                BUYPOOLTYPE = DBValueToCLRConverter.ToString(promoMas["BUYPOOLTYPE"]);
                BASIS = DBValueToCLRConverter.ToString(promoMas["BASIS"]);
                FORCARDHOLDERS = DBValueToCLRConverter.ToInt(promoMas["FORCARDHOLDERS"]);
                ADVTMEDIA = DBValueToCLRConverter.ToString(promoMas["ADVTMEDIA"]);
                CATEGORY = DBValueToCLRConverter.ToString(promoMas["CATEGORY"]);
                CHARGETAXEXTRA = DBValueToCLRConverter.ToInt(promoMas["CHARGETAXEXTRA"]);
                BUYFACTORTYPE = DBValueToCLRConverter.ToString(promoMas["BUYFACTORTYPE"]);
                EXTRACHGBASIS = DBValueToCLRConverter.ToString(promoMas["EXTRACHGBASIS"]);
                EXTRACHGFACTOR = DBValueToCLRConverter.ToNullableDecimal(promoMas["EXTRACHGFACTOR"]);
                DISCAPPORTION = DBValueToCLRConverter.ToString(promoMas["DISCAPPORTION"]);
                _DAL.UpsertPromoMaster(PROMOMASTERID, NO, NAME, DESCRIPTION, TYPE, BUYASSORTMENTID, BUYASSORTMENTNAME, BUYPOOLTYPE, BASIS, FORCARDHOLDERS, ADVTMEDIA, CATEGORY, CHARGETAXEXTRA, BUYFACTORTYPE, EXTRACHGBASIS, EXTRACHGFACTOR, DISCAPPORTION);
            }

        }

        /// <summary>
        /// Insert only: it relies on HandleEvent having already called DeletePromoDetail. Each
        /// row's own PROMOMASTERID is written, not the id taken from the master table.
        /// </summary>
        private void InsertPromoDetail(DataTable promoDetail)
        {

            string PROMOMASTERID = string.Empty;
            int SEQ = 0;
            string LINEBENEFIT = string.Empty;


            foreach (DataRow promoSlb in promoDetail.Rows)
            {
                PROMOMASTERID = DBValueToCLRConverter.ToString(promoSlb["PROMOMASTERID"]);
                SEQ = DBValueToCLRConverter.ToInt(promoSlb["SEQ"]);
                LINEBENEFIT = DBValueToCLRConverter.ToString(promoSlb["LINEBENEFIT"]);

                _DAL.InsertPromoDetail(PROMOMASTERID, SEQ, LINEBENEFIT);
            }
        }

        /// <summary>
        /// Inserts each slab row. Nullable ints and decimals keep an absent value apart from zero,
        /// except getAutoInclude, which goes through ToInt and always gets a value.
        /// </summary>
        private void InsertPromoSlab(DataTable promoSlab)
        {

            string PROMOMASTERID = string.Empty;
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


            // Columns are looked up by name as each row is read. A column missing from the
            // incoming table makes the indexer throw part-way through, after earlier rows were
            // already inserted.
            foreach (DataRow promoSlb in promoSlab.Rows)
            {
                PROMOMASTERID = DBValueToCLRConverter.ToString(promoSlb["PROMOMASTERID"]);
                simpleFactor = DBValueToCLRConverter.ToNullableInt(promoSlb["SIMPLEFACTOR"]);
                slabRangeFrom = DBValueToCLRConverter.ToNullableDecimal(promoSlb["slabRangeFrom"]);
                slabRangeTo = DBValueToCLRConverter.ToNullableDecimal(promoSlb["slabRangeTo"]); ;
                getBenefitCode = DBValueToCLRConverter.ToNullableInt(promoSlb["GETBENEFITCODE"]);
                getBenefitName = DBValueToCLRConverter.ToString(promoSlb["getBenefitName"]);
                getVoucherName = DBValueToCLRConverter.ToString(promoSlb["getVoucherName"]);
                getVoucherShortDesc = DBValueToCLRConverter.ToString(promoSlb["getVoucherShortDesc"]);
                getVoucherTextToPrint = DBValueToCLRConverter.ToString(promoSlb["getVoucherTextToPrint"]);
                getFactor = DBValueToCLRConverter.ToNullableInt(promoSlb["getFactor"]);
                getMethod = DBValueToCLRConverter.ToString(promoSlb["getMethod"]);
                getPoolType = DBValueToCLRConverter.ToString(promoSlb["getPoolType"]);
                getAssortmentId = DBValueToCLRConverter.ToString(promoSlb["getAssortmentId"]);
                getAssortmentName = DBValueToCLRConverter.ToString(promoSlb["getAssortmentName"]);
                getAutoInclude = DBValueToCLRConverter.ToInt(promoSlb["getAutoInclude"]);
                discountType = DBValueToCLRConverter.ToString(promoSlb["discountType"]);
                discountFactor = DBValueToCLRConverter.ToNullableDecimal(promoSlb["discountFactor"]);
                discountPriceBasis = DBValueToCLRConverter.ToString(promoSlb["discountPriceBasis"]);

                _DAL.InsertPromoSlab(PROMOMASTERID, simpleFactor, slabRangeFrom, slabRangeTo, getBenefitCode, getBenefitName, getVoucherName, getVoucherShortDesc, getVoucherTextToPrint, getFactor, getMethod, getPoolType, getAssortmentId, getAssortmentName, getAutoInclude, discountType, discountFactor, discountPriceBasis);
            }
        }


        /// <summary>
        /// Guards the bulk call so an empty include table makes no data access call at all.
        /// </summary>
        private void InsertPromoAssmtIncludeInBulk(DataTable promoAssmtInclude)
        {
            if (promoAssmtInclude.Rows.Count > 0)
            {
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
            }
        }

        /// <summary>
        /// Inserts each exclude row with one call carrying all 25 converted values. Nullable price
        /// and creation-date bounds pass an absent bound through as null instead of a default.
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
            int assortmentSeq = 0;
            string itemId = string.Empty;
            string priceRangeBasis = string.Empty;
            decimal? priceRangeFrom;
            decimal? priceRangeTo;
            DateTime? CreationDateFrom;
            DateTime? CreationDateTo;

            // Each row is converted and written before the next is read, so a failing row leaves
            // the earlier rows inserted.
            foreach (DataRow promoAsstInc in promoAssmtExclude.Rows)
            {
                assortmentId = DBValueToCLRConverter.ToString(promoAsstInc["assortmentId"]);
                division = DBValueToCLRConverter.ToString(promoAsstInc["division"]);
                section = DBValueToCLRConverter.ToString(promoAsstInc["section"]);
                department = DBValueToCLRConverter.ToString(promoAsstInc["department"]);
                article = DBValueToCLRConverter.ToString(promoAsstInc["article"]);
                cat1 = DBValueToCLRConverter.ToString(promoAsstInc["cat1"]);
                cat2 = DBValueToCLRConverter.ToString(promoAsstInc["cat2"]);
                cat3 = DBValueToCLRConverter.ToString(promoAsstInc["cat3"]);
                cat4 = DBValueToCLRConverter.ToString(promoAsstInc["cat4"]);
                cat5 = DBValueToCLRConverter.ToString(promoAsstInc["cat5"]);
                cat6 = DBValueToCLRConverter.ToString(promoAsstInc["cat6"]);
                cat7 = DBValueToCLRConverter.ToString(promoAsstInc["cat7"]);
                cat8 = DBValueToCLRConverter.ToString(promoAsstInc["cat8"]);
                desc1 = DBValueToCLRConverter.ToString(promoAsstInc["Desc1"]);
                desc2 = DBValueToCLRConverter.ToString(promoAsstInc["Desc2"]);
                desc3 = DBValueToCLRConverter.ToString(promoAsstInc["Desc3"]);
                desc4 = DBValueToCLRConverter.ToString(promoAsstInc["Desc4"]);
                desc5 = DBValueToCLRConverter.ToString(promoAsstInc["Desc5"]);
                desc6 = DBValueToCLRConverter.ToString(promoAsstInc["Desc6"]);
                itemId = DBValueToCLRConverter.ToString(promoAsstInc["itemId"]);
                priceRangeBasis = DBValueToCLRConverter.ToString(promoAsstInc["priceRangeBasis"]);
                priceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(promoAsstInc["priceRangeFrom"]);
                priceRangeTo = DBValueToCLRConverter.ToNullableDecimal(promoAsstInc["priceRangeTo"]);
                CreationDateFrom = DBValueToCLRConverter.ToNullableDateTime(promoAsstInc["CreationDateFrom"]);
                CreationDateTo = DBValueToCLRConverter.ToNullableDateTime(promoAsstInc["CreationDateTo"]);

                _DAL.InsertPromoAssmtExclude(assortmentId, division, section, department, article,
                                cat1, cat2, cat3, cat4, cat5, cat6, cat7, cat8,
                                desc1, desc2, desc3, desc4, desc5, desc6, itemId,
                                priceRangeBasis, priceRangeFrom, priceRangeTo, CreationDateFrom, CreationDateTo);
            }
        }

        /// <summary>
        /// Thin wrappers that pass one id to the data layer. HandleEvent calls the assortment
        /// deletes with an assortment id and the others with the promotion master id.
        /// </summary>
        private void DeletePromoAssmtInclude(string assortmentId)
        {
            _DAL.DeletePromoAssmtInclude(assortmentId);
        }

        private void DeletePromoAssmtExclude(string assortmentId)
        {
            _DAL.DeletePromoAssmtExclude(assortmentId);
        }

        /// <summary>
        /// Takes the promotion master id read from the first master row.
        /// </summary>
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
        /// <summary>
        /// Insert only: it relies on DeletePromoBuy having already run for the promotion. Unlike
        /// the other helpers this method is public, so calling it alone skips that delete.
        /// PromoBuyId comes from the incoming row, so the ids are supplied by the event and not
        /// generated here.
        /// </summary>
        public void InsertPromoBuy(DataTable promoBuy)
        {
            int promoBuyId;
            string promoMasterId = string.Empty;
            string assortmentId = string.Empty;
            int factor;
            string assortmentName;

            foreach (DataRow dr in promoBuy.Rows)
            {
                    // ToInt gives plain int values, so the id and factor are never null when
                    // passed on.
                    promoBuyId = DBValueToCLRConverter.ToInt(dr["PromoBuyId"]);
                    promoMasterId = DBValueToCLRConverter.ToString(dr["PromoMasterId"]);
                    assortmentId = DBValueToCLRConverter.ToString(dr["AssortmentId"]);
                    factor = DBValueToCLRConverter.ToInt(dr["Factor"]);
                    assortmentName = DBValueToCLRConverter.ToString(dr["AssortmentName"]);
                    _DAL.InsertPromoBuy(promoBuyId, promoMasterId, assortmentId, factor, assortmentName);

            }
        }

    }
}
