/*
 * Applies a promotion-assignment data exchange event: HandleEvent reads the PromoApplicable table
 * from the event's DataSet, logs its row count and hands it to UpsertPromoApplicable, which writes
 * each row through the data access object resolved in the constructor. The class also carries
 * row-by-row writers for promotion master, detail, slab, buy and assortment include and exclude
 * tables, a bulk variant for assortment includes, and thin delete and lookup wrappers keyed by
 * promotion master id or assortment id. Each writer follows one pattern: read every column through
 * DBValueToCLRConverter into a local, then pass the locals by position to one data access call per
 * row.
 */
using System;
using System.Linq;
using Common.DataSync.Business;
using Common.Types.DataSync;
using NPOS.Types.DataSync;
using System.Data;
using System.Transactions;
using VeldeBex;
using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXPromoAssignChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        ///  Data access layer.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXPromoAssignChangeHandler()
        {
            // Resolved once per handler instance and shared by every method of this class.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>() as IDataSyncEventHandlerDataAccess;
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            
            try
            {               
                // Raised before any work and lowered in the finally block, so the log indent is
                // restored even when a read or write throws; the exception itself is not caught
                // here.
                Logger.IndentLevel++;

                DataSet data = dxEvent.Data;

                string msg = string.Empty;
                string detail = string.Empty;

                // A DataSet without a PromoApplicable table makes the name indexer return null, so
                // this line throws before any row is written.
                Logger.Log(5, string.Format("DXPromoAssignChangeHandler: Updating Promotion applicability. Records = {0}...", data.Tables["PromoApplicable"].Rows.Count), true);

                // This method reads only the PromoApplicable table from the event's DataSet.
                UpsertPromoApplicable(data.Tables["PromoApplicable"]);

            }
            finally
            {
                Logger.IndentLevel--;
            }
            
        }

        /// <summary>
        /// Upserts one promotion-applicability row per input row, in table order; an empty table
        /// makes no data access call.
        /// </summary>
        private void UpsertPromoApplicable(DataTable promoApplicable)
        {
            string _PromoApplicableId = string.Empty;
            string _PromoMasterId = string.Empty;
            int? _Priority;
            string _ActivationType = string.Empty;
            DateTime? _StartDate;
            DateTime? _EndDate;
            DateTime? _StartTime;
            DateTime? _EndTime;
            string _ClosureComment = string.Empty;
            string _Status = string.Empty;
            // Taken once before the loop, so all rows from one event share a single creation date.
            DateTime _CreationDate = AppContext.CurrentDate;


            foreach (DataRow row in promoApplicable.Rows)
            {
                _PromoApplicableId = DBValueToCLRConverter.ToString(row["PROMOAPPLICABLEID"], "");
                _PromoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");

                // Unlike the date and time columns, PRIORITY is read with ToInt and a fallback of
                // 0 rather than with a nullable reader.
                _Priority = DBValueToCLRConverter.ToInt(row["PRIORITY"], 0);

                _ActivationType = DBValueToCLRConverter.ToString(row["ACTIVATIONTYPE"], "");
                // The four date and time columns are read with ToNullableDateTime into DateTime?
                // locals, with no fallback argument.
                _StartDate = DBValueToCLRConverter.ToNullableDateTime(row["STARTDATE"]);
                _EndDate = DBValueToCLRConverter.ToNullableDateTime(row["ENDDATE"]);
                _StartTime = DBValueToCLRConverter.ToNullableDateTime(row["STARTTIME"]);
                _EndTime = DBValueToCLRConverter.ToNullableDateTime(row["ENDTIME"]);
                _Status = DBValueToCLRConverter.ToString(row["STATUS"], "");

                // CLOSURECOMMENT is read after STATUS but goes ninth in the upsert call, ahead of
                // STATUS; the data layer's parameter order, not the read order, decides each
                // position.
                _ClosureComment = DBValueToCLRConverter.ToString(row["CLOSURECOMMENT"], "");

                // Every local is overwritten on each iteration, so nothing from one row carries
                // into the next; the eleven values are passed by position.
                _DAL.UpsertPromoApplicable(_PromoApplicableId, _PromoMasterId, _Priority, _ActivationType, _StartDate, _EndDate, _StartTime, _EndTime, _ClosureComment, _Status, _CreationDate);

            }
        }

        /// <summary>
        /// Upserts one promotion master row per input row with seventeen positional arguments;
        /// unlike the applicability writer it passes no creation date.
        /// </summary>
        private void UpsertPromoMaster(DataTable promoMaster)
        {
            string _PromoMasterId = string.Empty;
            string _No = string.Empty;
            string _Name = string.Empty;
            string _Description = string.Empty;
            string _Type = string.Empty;
            String _BuyAssortmentId = string.Empty;
            String _BuyAssortmentName = string.Empty;
            String _BuyPoolType = string.Empty;
            String _Basis = string.Empty;
            int _ForCardHolders = 0;
            string _AdvtMedia = string.Empty;
            string _Category = string.Empty;
            int _ChargeTaxExtra = 0;
            string _BuyFactorType = string.Empty; 
            string _ExtraChgBasis = string.Empty; 
            // The initial 0 is never passed on, because every row replaces it with the result of
            // ToNullableDecimal.
            decimal? _ExtraChgFactor = 0;
            string _DiscApportion = string.Empty; 


            foreach (DataRow row in promoMaster.Rows)
            {
                _PromoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                _No = DBValueToCLRConverter.ToString(row["NO"],"");
                _Name = DBValueToCLRConverter.ToString(row["NAME"],"");
                _Description = DBValueToCLRConverter.ToString(row["DESCRIPTION"],"");
                _Type = DBValueToCLRConverter.ToString(row["TYPE"],"");
                _BuyAssortmentId = DBValueToCLRConverter.ToString(row["BUYASSORTMENTID"],"");
                _BuyAssortmentName = DBValueToCLRConverter.ToString(row["BUYASSORTMENTNAME"],"");
                _BuyPoolType = DBValueToCLRConverter.ToString(row["BUYPOOLTYPE"],"");
                _Basis = DBValueToCLRConverter.ToString(row["BASIS"],"");
                // FORCARDHOLDERS and CHARGETAXEXTRA are the only integer columns here, both with a
                // fallback of 0; every other column except EXTRACHGFACTOR is read as a string with
                // an empty-string fallback.
                _ForCardHolders = DBValueToCLRConverter.ToInt(row["FORCARDHOLDERS"], 0);
                _AdvtMedia = DBValueToCLRConverter.ToString(row["ADVTMEDIA"],"");
                _Category = DBValueToCLRConverter.ToString(row["CATEGORY"],"");
                _ChargeTaxExtra = DBValueToCLRConverter.ToInt(row["CHARGETAXEXTRA"], 0);
                _BuyFactorType = DBValueToCLRConverter.ToString(row["BUYFACTORTYPE"],"");
                _ExtraChgBasis = DBValueToCLRConverter.ToString(row["EXTRACHGBASIS"],"");
                _ExtraChgFactor = DBValueToCLRConverter.ToNullableDecimal(row["EXTRACHGFACTOR"]);
                _DiscApportion = DBValueToCLRConverter.ToString(row["DISCAPPORTION"],"");

                _DAL.UpsertPromoMaster(_PromoMasterId, _No, _Name, _Description, _Type, _BuyAssortmentId, _BuyAssortmentName, _BuyPoolType, _Basis, _ForCardHolders,
                                       _AdvtMedia, _Category, _ChargeTaxExtra, _BuyFactorType, _ExtraChgBasis, _ExtraChgFactor, _DiscApportion);
 
            }
        }

        /// <summary>
        /// Inserts one promotion detail row per input row from three columns: the master id, the
        /// sequence with a fallback of 0, and the line benefit text.
        /// </summary>
        private void InsertPromoDetail(DataTable promoDetail)
        {
            string _PromoMasterId = string.Empty;
            Int32 _Seq = 0;
            string _LineBenefit = string.Empty;

            foreach (DataRow row in promoDetail.Rows)
            {
                _PromoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                _Seq = DBValueToCLRConverter.ToInt(row["SEQ"], 0);
                _LineBenefit = DBValueToCLRConverter.ToString(row["LINEBENEFIT"], "");

                _DAL.InsertPromoDetail(_PromoMasterId, _Seq, _LineBenefit);
                     
            }
        }

        /// <summary>
        /// Inserts one slab row per input row; SIMPLEFACTOR, both range bounds, the benefit code
        /// and the discount factor use nullable readers so they can be passed on as null, while
        /// getFactor and getAutoInclude get a fallback of 0.
        /// </summary>
        private void InsertPromoSlab(DataTable promoSlab)
        {
            string _PromoMasterId = string.Empty;
            int? _SimpleFactor = null;
            decimal? _slabRangeFrom = null;
            decimal? _slabRangeTo = null;
            int? _GetBenefitCode = null;
            string _getBenefitName = string.Empty;
            string _getVoucherName = string.Empty;
            string _getVoucherShortDesc = string.Empty;
            string _getVoucherTextToPrint = string.Empty;
            int? _getFactor = 0;
            string _getMethod = string.Empty;
            string _getPoolType = string.Empty;
            string _getAssortmentId = string.Empty;
            string _getAssortmentName = string.Empty;
            int _getAutoInclude = 0;
            string _discountType = string.Empty;
            decimal? _discountFactor = null;
            string _discountPriceBasis = string.Empty;


            foreach (DataRow row in promoSlab.Rows)
            {
                _PromoMasterId = DBValueToCLRConverter.ToString(row["PROMOMASTERID"], "");
                _SimpleFactor = DBValueToCLRConverter.ToNullableInt(row["SIMPLEFACTOR"]);
                _slabRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["slabRangeFrom"]);
                _slabRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["slabRangeTo"]);
                _GetBenefitCode = DBValueToCLRConverter.ToNullableInt(row["GETBENEFITCODE"]);
                _getBenefitName = DBValueToCLRConverter.ToString(row["getBenefitName"], "");
                _getVoucherName = DBValueToCLRConverter.ToString(row["getVoucherName"], "");
                _getVoucherShortDesc = DBValueToCLRConverter.ToString(row["getVoucherShortDesc"], "");
                _getVoucherTextToPrint = DBValueToCLRConverter.ToString(row["getVoucherTextToPrint"], "");
                // Held in an int? but read with ToInt and a fallback of 0, so unlike SIMPLEFACTOR
                // it does not go through the nullable reader.
                _getFactor = DBValueToCLRConverter.ToInt(row["getFactor"], 0);
                _getMethod = DBValueToCLRConverter.ToString(row["getMethod"], "");
                _getPoolType = DBValueToCLRConverter.ToString(row["getPoolType"], "");
                _getAssortmentId = DBValueToCLRConverter.ToString(row["getAssortmentId"], "");
                _getAssortmentName = DBValueToCLRConverter.ToString(row["getAssortmentName"], "");
                _getAutoInclude = DBValueToCLRConverter.ToInt(row["getAutoInclude"], 0);
                _discountType = DBValueToCLRConverter.ToString(row["discountType"], "");
                _discountFactor = DBValueToCLRConverter.ToNullableDecimal(row["discountFactor"]);
                _discountPriceBasis = DBValueToCLRConverter.ToString(row["discountPriceBasis"], "");

                // Eighteen values go by position; several neighbours share a type, so a swapped
                // argument would still compile and silently store values in the wrong columns.
                _DAL.InsertPromoSlab(_PromoMasterId, _SimpleFactor, _slabRangeFrom, _slabRangeTo, _GetBenefitCode, _getBenefitName, _getVoucherName, _getVoucherShortDesc,
                                        _getVoucherTextToPrint, _getFactor, _getMethod, _getPoolType, _getAssortmentId, _getAssortmentName, _getAutoInclude, 
                                        _discountType, _discountFactor, _discountPriceBasis);
            }

        }

        /// <summary>
        /// Inserts assortment include rows one at a time: an assortment id, a division, section,
        /// department and article path, eight category and six description columns, an item id, a
        /// price range with its basis, a quantity and an item reward value; none of these rows
        /// carries a promotion master id column.
        /// </summary>
        private void InsertPromoAssmtInclude(DataTable promoAssmtInclude)
        {

            string _AssortmentID = string.Empty;
            string _Division = string.Empty;
            string _Section = string.Empty;
            string _Department = string.Empty;
            string _Article = string.Empty;
            string _cat1 = string.Empty;
            string _cat2 = string.Empty;
            string _cat3 = string.Empty;
            string _cat4 = string.Empty;
            string _cat5 = string.Empty;
            string _cat6 = string.Empty;
            string _cat7 = string.Empty;
            string _cat8 = string.Empty;
            string _Desc1 = string.Empty;
            string _Desc2 = string.Empty;
            string _Desc3 = string.Empty;
            string _Desc4 = string.Empty;
            string _Desc5 = string.Empty;
            string _Desc6 = string.Empty;
            string _ItemId = string.Empty;
            string _PriceRangeBasis = string.Empty;
            decimal? _PriceRangeFrom = null;
            decimal? _PriceRangeTo = null;
            decimal? _Qty = null;
            int? _ItemRewardValue = null;
           
            
            
            foreach (DataRow row in promoAssmtInclude.Rows)
            {
                _AssortmentID = DBValueToCLRConverter.ToString(row["assortmentId"], "");
                _Division  = DBValueToCLRConverter.ToString(row["division"], "");
                _Section = DBValueToCLRConverter.ToString(row["section"], "");
                _Department = DBValueToCLRConverter.ToString(row["department"], "");
                _Article = DBValueToCLRConverter.ToString(row["article"], "");
                _cat1 = DBValueToCLRConverter.ToString(row["cat1"], "");
                _cat2 = DBValueToCLRConverter.ToString(row["cat2"], "");
                _cat3 = DBValueToCLRConverter.ToString(row["cat3"], "");
                _cat4 = DBValueToCLRConverter.ToString(row["cat4"], "");
                _cat5 = DBValueToCLRConverter.ToString(row["cat5"], "");
                _cat6 = DBValueToCLRConverter.ToString(row["cat6"], "");
                _cat7 = DBValueToCLRConverter.ToString(row["cat7"], "");
                _cat8 = DBValueToCLRConverter.ToString(row["cat8"], "");
                _Desc1  = DBValueToCLRConverter.ToString(row["Desc1"], "");
                _Desc2  = DBValueToCLRConverter.ToString(row["Desc2"], "");
                _Desc3  = DBValueToCLRConverter.ToString(row["Desc3"], "");
                _Desc4  = DBValueToCLRConverter.ToString(row["Desc4"], "");
                _Desc5  = DBValueToCLRConverter.ToString(row["Desc5"], "");
                _Desc6  = DBValueToCLRConverter.ToString(row["Desc6"], "");
                _ItemId = DBValueToCLRConverter.ToString(row["itemId"], "");
                // Only priceRangeFrom, priceRangeTo, qty and ItemRewardValue use nullable readers;
                // every other column here is text with an empty-string fallback.
                _PriceRangeBasis  = DBValueToCLRConverter.ToString(row["priceRangeBasis"], "");                                            
                _PriceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeFrom"]);                                            
                _PriceRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeTo"]);
                _Qty = DBValueToCLRConverter.ToNullableDecimal(row["qty"]);
                _ItemRewardValue = DBValueToCLRConverter.ToNullableInt(row["ItemRewardValue"]);


                // Twenty-five values by position: five path columns, eight categories, six
                // descriptions, the item id, then the price basis, both range bounds, the quantity
                // and the reward value.
                _DAL.InsertPromoAssmtInclude(_AssortmentID,_Division,_Section,_Department,_Article,_cat1,_cat2,_cat3,_cat4,_cat5,_cat6,_cat7,_cat8,
                                            _Desc1,_Desc2,_Desc3,_Desc4,_Desc5,_Desc6,_ItemId,_PriceRangeBasis, _PriceRangeFrom, _PriceRangeTo, _Qty, _ItemRewardValue);


            }

        }

        /// <summary>
        /// Bulk counterpart of InsertPromoAssmtInclude: the whole DataTable goes to the data layer
        /// in one call instead of one call per row, and an empty table makes no call at all.
        /// </summary>
        private void InsertPromoAssmtIncludeInBulk(DataTable promoAssmtInclude)
        {
            if (promoAssmtInclude.Rows.Count > 0)
            {
                _DAL.InsertPromoAssmtIncludeInBulk(promoAssmtInclude);
            }
        }

        /// <summary>
        /// Same shape as InsertPromoAssmtInclude for exclusions, except that qty and
        /// ItemRewardValue are replaced by a creation-date range, CreationDateFrom and
        /// CreationDateTo, read as nullable dates.
        /// </summary>
        private void InsertPromoAssmtExclude(DataTable promoAssmtExclude)
        {

            string _AssortmentID = string.Empty;
            string _Division = string.Empty;
            string _Section = string.Empty;
            string _Department = string.Empty;
            string _Article = string.Empty;
            string _cat1 = string.Empty;
            string _cat2 = string.Empty;
            string _cat3 = string.Empty;
            string _cat4 = string.Empty;
            string _cat5 = string.Empty;
            string _cat6 = string.Empty;
            string _cat7 = string.Empty;
            string _cat8 = string.Empty;
            string _Desc1 = string.Empty;
            string _Desc2 = string.Empty;
            string _Desc3 = string.Empty;
            string _Desc4 = string.Empty;
            string _Desc5 = string.Empty;
            string _Desc6 = string.Empty;
            string _ItemId = string.Empty;
            string _PriceRangeBasis = string.Empty;
            decimal? _PriceRangeFrom = null;
            decimal? _PriceRangeTo = null;
            DateTime? _CreationDateFrom = null;
            DateTime? _CreationDateTo = null;



            foreach (DataRow row in promoAssmtExclude.Rows)
            {
                _AssortmentID = DBValueToCLRConverter.ToString(row["assortmentId"], "");
                _Division = DBValueToCLRConverter.ToString(row["division"], "");
                _Section = DBValueToCLRConverter.ToString(row["section"], "");
                _Department = DBValueToCLRConverter.ToString(row["department"], "");
                _Article = DBValueToCLRConverter.ToString(row["article"], "");
                _cat1 = DBValueToCLRConverter.ToString(row["cat1"], "");
                _cat2 = DBValueToCLRConverter.ToString(row["cat2"], "");
                _cat3 = DBValueToCLRConverter.ToString(row["cat3"], "");
                _cat4 = DBValueToCLRConverter.ToString(row["cat4"], "");
                _cat5 = DBValueToCLRConverter.ToString(row["cat5"], "");
                _cat6 = DBValueToCLRConverter.ToString(row["cat6"], "");
                _cat7 = DBValueToCLRConverter.ToString(row["cat7"], "");
                _cat8 = DBValueToCLRConverter.ToString(row["cat8"], "");
                _Desc1 = DBValueToCLRConverter.ToString(row["Desc1"], "");
                _Desc2 = DBValueToCLRConverter.ToString(row["Desc2"], "");
                _Desc3 = DBValueToCLRConverter.ToString(row["Desc3"], "");
                _Desc4 = DBValueToCLRConverter.ToString(row["Desc4"], "");
                _Desc5 = DBValueToCLRConverter.ToString(row["Desc5"], "");
                _Desc6 = DBValueToCLRConverter.ToString(row["Desc6"], "");
                _ItemId = DBValueToCLRConverter.ToString(row["itemId"], "");
                _PriceRangeBasis = DBValueToCLRConverter.ToString(row["priceRangeBasis"], "");
                _PriceRangeFrom = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeFrom"]);
                _PriceRangeTo = DBValueToCLRConverter.ToNullableDecimal(row["priceRangeTo"]);
                _CreationDateFrom = DBValueToCLRConverter.ToNullableDateTime(row["CreationDateFrom"]);
                _CreationDateTo = DBValueToCLRConverter.ToNullableDateTime(row["CreationDateTo"]);


                // Also twenty-five positional values, with the two creation dates in the last two
                // positions, where the include writer passes quantity and reward value.
                _DAL.InsertPromoAssmtExclude(_AssortmentID, _Division, _Section, _Department, _Article, _cat1, _cat2, _cat3, _cat4, _cat5, _cat6, _cat7, _cat8,
                                            _Desc1, _Desc2, _Desc3, _Desc4, _Desc5, _Desc6, _ItemId, _PriceRangeBasis, _PriceRangeFrom, _PriceRangeTo, _CreationDateFrom, _CreationDateTo);


            }

        }

        /// <summary>
        /// The four delete wrappers pass their key to the data layer unchanged: the assortment id
        /// for include and exclude rows, the promotion master id for detail and slab rows.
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

        /// <summary>
        /// Returns the data layer's result unchanged, with no default or check added here.
        /// </summary>
        private string GetBuyAssortmentId(string promoMasterId)
        {
            return _DAL.GetBuyAssortmentId(promoMasterId);
        }

        /// <summary>
        /// Passes the promotion master id to DeletePromoBuy unchanged.
        /// </summary>
        private void DeletePromoBuy(string promoMasterId)
        {
            _DAL.DeletePromoBuy(promoMasterId);
        }

        /// <summary>
        /// Unlike the other writers, this one is public; PromoBuyId and Factor fall back to 0, the
        /// three text columns fall back to an empty string, and each row becomes one InsertPromoBuy
        /// call.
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

                _DAL.InsertPromoBuy(promoBuyId, promoMasterId, assortmentId, factor, assortmentName);

            }
            
        }

    }
}
