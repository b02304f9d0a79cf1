/*
 * Posts inventory documents into the stock ledger and removes their stock entries. The static
 * constructor resolves the data-access object and reads the default stock-in and damaged
 * locations; every posting needs both to be non-zero. The document-level Post first refuses dates
 * that are already settled. It then builds a per-document-type SQL query that returns signed
 * detail rows (positive into a stock point, negative out of it) and sends each inventory row with
 * a non-zero quantity to the data layer. GetEntryTypesForPosting turns the enum into the short
 * stock-type code that both posting and deletion pass down.
 */
using System;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.Inventory;

namespace IXLEDEX.Inventory.Business
{
    /// <summary>
    /// All state is static and set once by the type initializer, so every caller shares one
    /// data-access instance and one pair of location settings.
    /// </summary>
    public static class InventoryPostModel
    {
        #region Variables

        /// <summary>
        /// Used by every method here. It is assigned only in the static constructor, which rethrows
        /// if resolution fails, so the class cannot be used without it.
        /// </summary>
        private static IInventoryPostDataAccess _DAL;
        /// <summary>
        /// Zero means the setting was empty. The document-level Post refuses to run while this or
        /// the damaged location is zero.
        /// </summary>
        private static int _defaultStockInLocation = 0;
        private static int _defaultDamagedLocation = 0;
        /// <summary>
        /// Created in the constructor but not read here: inside Post, the out parameters with the
        /// same names hide this field and the error-items field.
        /// </summary>
        private static DataTable _dtNonInventoryItems;
        private static DataTable _dtErrorItems;

        #endregion

        #region c'tor

        /// <summary>
        /// Runs once, before the first member is used. An exception here makes the type initializer
        /// fail, so every later call into the class fails as well.
        /// </summary>
        static InventoryPostModel()
        {
            //Create the DAL instance
            try
            {
                _DAL = Unity.Instance.Resolve<IInventoryPostDataAccess>();
                Logger.LogToFile("InventoryPostModel: DAL is resolved successfully at constructor.");
            }
            catch (Exception _ex)
            {
                Logger.LogToFile("InventoryPostModel: DAL is not resolved successfully at constructor.");
                // Rethrowing after logging keeps a missing registration from leaving _DAL null for
                // later calls.
                throw _ex;
            }   

            string _strValue = "";
            Logger.LogToFile("InventoryPostModel: AppSettingsReader Started.");
            //DefaultStockInLocation
            _strValue = VeldeBex.AppSettings.Business.AppSettingsReader.Read("StockInLocation").ToString();
            // An empty setting leaves the location at 0. Non-numeric text makes int.Parse throw
            // inside the type initializer.
            if (!String.IsNullOrEmpty(_strValue))
                _defaultStockInLocation = int.Parse(_strValue);

            Logger.LogToFile("InventoryPostModel: AppSettingsReader Fetching Completed.");

            Logger.LogToFile("InventoryPostModel: AppSettingsReader Started.");
            //_defaultDamagedLocation
            _strValue = VeldeBex.AppSettings.Business.AppSettingsReader.Read("DamagedStockInLocation").ToString();
            // Same rule as the stock-in location: empty keeps 0, and non-numeric text fails
            // initialization.
            if (!String.IsNullOrEmpty(_strValue))
                _defaultDamagedLocation = int.Parse(_strValue);

            Logger.LogToFile("InventoryPostModel: AppSettingsReader Fetching Completed.");

            _dtErrorItems = new DataTable();
            _dtNonInventoryItems = new DataTable();
        }
	    

        #endregion

        #region Functions

        /// <summary>
        /// Returns true when no inventory row had a zero quantity. The caller gets the skipped rows
        /// through the two out tables. Non-inventory rows never affect the result.
        /// </summary>
        public static bool Post(StockEntryTypes entryType, int? entryId, string entryDocNo, DateTime entryDocDate, out DataTable _dtErrorItems, out DataTable _dtNonInventoryItems)
        {
            string _txnType = "";
            // Only used to build the settlement filter below; the ledger rows keep the DateTime
            // value.
            string _strEntryDocDate = Utilities.CreateSQLDateString(entryDocDate, false);

            DateTime _serverDateTime = VeldeBex.AppContext.CurrentDate;

            // Checked on every call rather than in the constructor, so only posting is blocked
            // when a location is missing.
            if (_defaultStockInLocation == 0 || _defaultDamagedLocation == 0)
                throw new BLLException("Default Stock In Location or Default Damaged Stock Location is not defined. Stock posting is not allowed. Please define the locations from Application Settings in Server Administration module");

            // Looks for a settlement record for the document date with status 'S'.
            string _filter = "StlmFor = " + _strEntryDocDate + " AND Status = 'S'";
            DataSet settlementDS = _DAL.GetSettlementData(null, new FilterCriteria(_filter), null);
            // Any matching row means the day is already settled, and posting is stopped before any
            // stock row is written.
            if (settlementDS.Tables[0].Rows.Count > 0)
                throw new BLLException(String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DateSettledPostNotPossible"), "Document"));

            DataSet _dsResult = new DataSet();

            string _query = string.Empty;
            // Each branch returns the same core columns. Outgoing documents negate Qty and Amount,
            // so the ledger can add signed values per stock point.
            if (entryType == StockEntryTypes.GOODSRETURN)
            {
                _query = string.Format("SELECT v_GRTDoc.OutStockPointId AS StockPointId, GRTItemId AS DetailEntryId, ItemId AS ItemId, (-1) * v_GRTItem.ReturnQty AS Qty, ReturnRate AS Rate, (-1) * v_GRTItem.BasicAmt AS Amount, LRemarks AS LRemarks, IsInventoryItem AS IsInventoryItem FROM v_GRTItem, v_GRTDoc WHERE v_GRTDoc.GRTDocId = v_GRTItem.GRTDocId AND v_GRTDoc.GRTDocId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.GOODSRECEIPTCHALLAN)
            {
                // A receipt line of Receive 10 and Damage 2 gives three rows: GRC +12 at the
                // receive point, STO/DSO -2 at the same point, and STI/DSI +2 at the damage point.
                // The receive point nets +10 and the damage point gets +2; the amounts follow the
                // quantities (ReceiveAmt and DamageAmt).
                _query = string.Format(@"SELECT v_GRCDoc.ReceiveStockPointId AS StockPointId, GRCItemId As DetailEntryId, 'GRC' As EntType,'' As SubEntType,ItemId AS ItemId, ISNULL((v_GRCItem.ReceiveQty + v_GRCItem.DamageQty),0) AS Qty, Rate AS Rate, ISNULL((v_GRCItem.ReceiveAmt + v_GRCItem.DamageAmt),0) AS Amount, 
                                            LRemarks AS LRemarks, IsInventoryItem AS IsInventoryItem, v_GRCItem.Division, v_GRCItem.Section, v_GRCItem.Department,v_GRCItem.Article, v_GRCItem.Cat1, v_GRCItem.Cat2, v_GRCItem.Cat3, v_GRCItem.Cat4, v_GRCItem.Cat5, v_GRCItem.Cat6 
                                            FROM v_GRCDoc,v_GRCItem
                                            WHERE v_GRCDoc.GRCDocId = v_GRCItem.GRCDocId and (v_GRCItem.ReceiveQty + v_GRCItem.DamageQty) > 0 AND v_GRCItem.GRCDocId = {0}
                                            UNION ALL
                                            SELECT v_GRCDoc.ReceiveStockPointId AS StockPointId, GRCItemId As DetailEntryId, 'STO' As EntType,'DSO' As SubEntType,ItemId AS ItemId, (v_GRCItem.DamageQty * (-1)) AS Qty, 
                                            Rate AS Rate, (-1) * v_GRCItem.DamageAmt AS Amount, LRemarks AS LRemarks, IsInventoryItem AS IsInventoryItem, v_GRCItem.Division, v_GRCItem.Section, 
                                            v_GRCItem.Department, v_GRCItem.Article, v_GRCItem.Cat1,v_GRCItem.Cat2, v_GRCItem.Cat3, v_GRCItem.Cat4, v_GRCItem.Cat5, v_GRCItem.Cat6
                                            FROM v_GRCDoc, v_GRCItem
                                            WHERE v_GRCDoc.GRCDocId = v_GRCItem.GRCDocId and v_GRCItem.DamageQty > 0 AND v_GRCItem.GRCDocId = {0}
                                            UNION ALL
                                            SELECT v_GRCDoc.DamageStockPointId AS StockPointId, GRCItemId As DetailEntryId,'STI' As EntType,'DSI' As SubEntType,ItemId AS ItemId, v_GRCItem.DamageQty AS Qty, 
                                            Rate AS Rate, v_GRCItem.DamageAmt AS Amount, LRemarks AS LRemarks, IsInventoryItem AS IsInventoryItem, v_GRCItem.Division, v_GRCItem.Section, 
                                            v_GRCItem.Department, v_GRCItem.Article, v_GRCItem.Cat1, v_GRCItem.Cat2, v_GRCItem.Cat3, v_GRCItem.Cat4, v_GRCItem.Cat5, v_GRCItem.Cat6
                                            FROM v_GRCDoc, v_GRCItem
                                            WHERE v_GRCDoc.GRCDocId = v_GRCItem.GRCDocId and v_GRCItem.DamageQty > 0 AND v_GRCItem.GRCDocId = {0} ", entryId);
            }
            else if (entryType == StockEntryTypes.POS)
            {
                // The rate is derived from the net amount. For example, NetAmt 100 and Qty 3 give
                // Rate 33.33, and the row posts Qty -3 and Amount -100.
                _query = string.Format("SELECT v_POSBill.StockPointId AS StockPointId, POSBillItemId AS DetailEntryId, ItemId AS ItemId, (-1) * v_POSBillItem.Qty AS Qty, Round((v_POSBillItem.NetAmt / Qty), 2) AS Rate, (-1) * v_POSBillItem.NetAmt AS Amount, v_POSBillItem.Remarks AS LRemarks, IsInventoryItem AS IsInventoryItem FROM v_POSBillItem, v_POSBill WHERE v_POSBill.POSBillId = v_POSBillItem.POSBillId AND v_POSBill.POSBillId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.STOCKTRANSFERIN)
            {
                // Transfers carry no value: Rate and Amount are 0, so only quantities move. Rows
                // with Qty 0 or less are excluded in SQL.
                _query = string.Format("SELECT v_STFDoc.InStockPointId AS StockPointId, STFItemId AS DetailEntryId, ItemId  AS ItemId, Qty AS Qty, 0 AS Rate, 0 AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem, v_STFItem.Division, v_STFItem.Section, v_STFItem.Department, v_STFItem.Article, v_STFItem.Cat1, v_STFItem.Cat2, v_STFItem.Cat3, v_STFItem.Cat4, v_STFItem.Cat5, v_STFItem.Cat6 FROM v_STFDoc, v_STFItem WHERE v_STFDoc.STFDocId = v_STFItem.STFDocId and Qty > 0 AND v_STFDoc.STFDocId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.STOCKTRANSFEROUT)
            {
                // Mirror of the transfer-in query: the same items leave the out stock point with
                // negated quantity.
                _query = string.Format("SELECT v_STFDoc.OutStockPointId AS StockPointId, STFItemId AS DetailEntryId, ItemId  AS ItemId, (-1) * Qty AS Qty, 0 AS Rate, (-1) * 0 AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem, v_STFItem.Division, v_STFItem.Section, v_STFItem.Department, v_STFItem.Article, v_STFItem.Cat1, v_STFItem.Cat2, v_STFItem.Cat3, v_STFItem.Cat4, v_STFItem.Cat5, v_STFItem.Cat6 FROM v_STFDoc, v_STFItem WHERE v_STFDoc.STFDocId = v_STFItem.STFDocId and Qty > 0 AND v_STFDoc.STFDocId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.INADJUSTMENT)
            {
                // Only positive differences are selected. DiffQty 4 at Rate 5 posts Qty 4 and
                // Amount 20.
                _query = string.Format("SELECT StockPointId AS StockPointId, AuditJournalItemId AS DetailEntryId, ItemId  AS ItemId, DiffQty AS Qty, Rate AS Rate, DiffQty * Rate AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem FROM v_AuditJournalItem WHERE DiffQty > 0 AND v_AuditJournalItem.AuditJournalId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.OUTADJUSTMENT)
            {
                // DiffQty is already negative here, so it is not negated. DiffQty -3 at Rate 5
                // posts Qty -3 and Amount -15.
                _query = string.Format("SELECT StockPointId StockPointId, AuditJournalItemId AS DetailEntryId, ItemId  AS ItemId, DiffQty AS Qty, Rate AS Rate,  DiffQty * Rate AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem FROM v_AuditJournalItem WHERE DiffQty < 0 AND v_AuditJournalItem.AuditJournalId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.PACKINGTOINVENTORYITEM)
            {
                // Packed items enter the in stock point with zero value.
                _query = string.Format("SELECT v_PacketDoc.InStockPointId AS StockPointId, PacketItemId AS DetailEntryId, ItemId AS ItemId, Qty AS Qty, 0 AS Rate, 0 AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem, v_PacketItem.Division, v_PacketItem.Section, v_PacketItem.Department, v_PacketItem.Article, v_PacketItem.Cat1, v_PacketItem.Cat2, v_PacketItem.Cat3, v_PacketItem.Cat4, v_PacketItem.Cat5, v_PacketItem.Cat6 FROM v_PacketDoc, v_PacketItem WHERE v_PacketDoc.PacketId = v_PacketItem.PacketDocId and Qty > 0 AND v_PacketDoc.PacketId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.PACKINGFROMINVENTORYITEM)
            {
                // Packed items leave the out stock point with negated quantity and zero value.
                _query = string.Format("SELECT v_PacketDoc.OutStockPointId AS StockPointId, PacketItemId AS DetailEntryId, ItemId AS ItemId, (-1) * Qty AS Qty, 0 AS Rate, (-1) * 0 AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem, v_PacketItem.Division, v_PacketItem.Section, v_PacketItem.Department, v_PacketItem.Article, v_PacketItem.Cat1, v_PacketItem.Cat2, v_PacketItem.Cat3, v_PacketItem.Cat4, v_PacketItem.Cat5, v_PacketItem.Cat6 FROM v_PacketDoc, v_PacketItem WHERE v_PacketDoc.PacketId = v_PacketItem.PacketDocId and Qty > 0 AND v_PacketDoc.PacketId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.DELIVERYSLIP)
            {
                // Also returns the slip date as DSDate; the posting loop reads it to date each
                // row.
                _query = string.Format("SELECT v_DeliverySlip.StockPointId AS StockPointId, DeliverySlipItemId AS DetailEntryId, v_DeliverySlip.SlipDate As DSDate, ItemId AS ItemId, (-1) * v_DeliverySlipItem.Qty AS Qty, Round((v_DeliverySlipItem.DSNetAmt / Qty), 2) AS Rate, (-1) * v_DeliverySlipItem.DSNetAmt AS Amount, v_DeliverySlipItem.Remarks AS LRemarks, IsInventoryItem AS IsInventoryItem FROM v_DeliverySlipItem, v_DeliverySlip WHERE v_DeliverySlip.DeliverySlipId = v_DeliverySlipItem.DeliverySlipId AND v_DeliverySlip.DeliverySlipId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.PACKINGTOINVENTORYITEM_VOID)
            {
                // Void of packing-to: posts positive quantity at the out stock point, where the
                // forward packing-from query posts negative.
                _query = string.Format("SELECT v_PacketDoc.OutStockPointId AS StockPointId, PacketItemId AS DetailEntryId, ItemId AS ItemId, Qty AS Qty, 0 AS Rate, (-1) * 0 AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem, v_PacketItem.Division, v_PacketItem.Section, v_PacketItem.Department, v_PacketItem.Article, v_PacketItem.Cat1, v_PacketItem.Cat2, v_PacketItem.Cat3, v_PacketItem.Cat4, v_PacketItem.Cat5, v_PacketItem.Cat6 FROM v_PacketDoc, v_PacketItem WHERE v_PacketDoc.PacketId = v_PacketItem.PacketDocId and Qty > 0 AND v_PacketDoc.PacketId = {0}", entryId);
            }
            else if (entryType == StockEntryTypes.PACKINGFROMINVENTORYITEM_VOID)
            {
                // Void of packing-from: posts negative quantity at the in stock point, where the
                // forward packing-to query posts positive.
                _query = string.Format("SELECT v_PacketDoc.InStockPointId AS StockPointId, PacketItemId AS DetailEntryId, ItemId AS ItemId, (-1) * Qty AS Qty, 0 AS Rate, 0 AS Amount, '' AS LRemarks, IsInventoryItem AS IsInventoryItem, v_PacketItem.Division, v_PacketItem.Section, v_PacketItem.Department, v_PacketItem.Article, v_PacketItem.Cat1, v_PacketItem.Cat2, v_PacketItem.Cat3, v_PacketItem.Cat4, v_PacketItem.Cat5, v_PacketItem.Cat6 FROM v_PacketDoc, v_PacketItem WHERE v_PacketDoc.PacketId = v_PacketItem.PacketDocId and Qty > 0 AND v_PacketDoc.PacketId = {0}", entryId);
            }

            // An entry type with no branch above leaves the query empty, so no database call is
            // made.
            if (!string.IsNullOrEmpty(_query))
                _dsResult = _DAL.GetData(_query);

            // The DataSet created above has no tables, so an unmapped entry type ends here with an
            // exception.
            if (_dsResult.Tables.Count == 0)
                throw new BLLException("No record available for inventory posting.");

            // Clone copies only the schema, so ImportRow below can add result rows to these tables
            // without changing the query result.
            _dtNonInventoryItems = _dsResult.Tables[0].Clone();
            _dtErrorItems = _dsResult.Tables[0].Clone();

            foreach (DataRow _dr in _dsResult.Tables[0].Rows)
            {
                // Checked before quantity, so a non-inventory row with zero quantity lands in the
                // non-inventory table, not the error table.
                if (DBValueToCLRConverter.ToInt(_dr["IsInventoryItem"], 0) == 0)
                {
                    _dtNonInventoryItems.ImportRow(_dr);
                    continue;
                }
                else if (DBValueToCLRConverter.ToDecimal(_dr["Qty"], 0) == 0)
                {
                    // Zero-quantity inventory rows are only logged and collected; they make the
                    // method return false but do not stop the other rows from posting.
                    _dtErrorItems.ImportRow(_dr);
                    Logger.LogToFile(String.Format("Skipping stock insert as item quantity is zero for the item {0}.", _dr["ItemId"].ToString()));
                    continue;
                }

                // Null database values fall back to 0 or an empty string instead of throwing.
                Int32 _StockPointId = DBValueToCLRConverter.ToInt(_dr["StockPointId"], 0);
                Int32 _DetailEntryId = DBValueToCLRConverter.ToInt(_dr["DetailEntryId"], 0);
                string _ItemId = DBValueToCLRConverter.ToString(_dr["ItemId"], "");
                decimal _Rate = DBValueToCLRConverter.ToDecimal(_dr["Rate"], 0);
                decimal _Qty = DBValueToCLRConverter.ToDecimal(_dr["Qty"], 0);
                decimal _BasicAmt = DBValueToCLRConverter.ToDecimal(_dr["Amount"], 0);
                string _LRemarks = DBValueToCLRConverter.ToString(_dr["LRemarks"], "");
                // The server date is read once before the loop, so every row of one document gets
                // the same LastModifiedOn.
                DateTime _LastModifiedOn = _serverDateTime;
                string _EntryType = string.Empty;

                // Overwrites the parameter for each row with that row's slip date. A null DSDate
                // falls back to the local clock.
                if (entryType == StockEntryTypes.DELIVERYSLIP)
                    entryDocDate = DBValueToCLRConverter.ToDateTime(_dr["DSDate"], DateTime.Now);
                
                // Void packing types reuse the forward type codes, so the sub-type "VOID" is the
                // only thing that tells them apart in the ledger.
                if (entryType == StockEntryTypes.PACKINGTOINVENTORYITEM_VOID || entryType == StockEntryTypes.PACKINGFROMINVENTORYITEM_VOID)
                    _txnType = "VOID";

                // The goods-receipt query supplies its own type per row (GRC, STO or STI) with a
                // matching sub-type, so the mapping is not used. Every other type gets one code
                // for all its rows.
                if (entryType == StockEntryTypes.GOODSRECEIPTCHALLAN)
                {
                    _EntryType = DBValueToCLRConverter.ToString(_dr["EntType"], "");
                    _txnType = DBValueToCLRConverter.ToString(_dr["SubEntType"], "");
                }
                else
                    _EntryType = GetEntryTypesForPosting(entryType);

                // Called once per qualifying row, in query order.
                _DAL.Post(_EntryType, _txnType, entryId, entryDocNo, entryDocDate, _DetailEntryId, _StockPointId, _ItemId, _Qty, _BasicAmt, _Rate, _LRemarks, _LastModifiedOn);
            }
            return (_dtErrorItems.Rows.Count == 0);
        }

        /// <summary>
        /// Posts one detail line supplied by the caller. It skips the settlement and
        /// default-location checks that the document-level overload makes.
        /// </summary>
        public static void Post(StockEntryTypes entryType, int? entryId, string entryDocNo, DateTime entryDocDate, int detailEntryId, int stockPointId, string itemId, int isInventoryItem, decimal quantity, decimal amount, decimal rate, string lRemarks, DateTime lastModifiedOn)
        {
            string _EntryType = GetEntryTypesForPosting(entryType);
            string _txnType = string.Empty;

            // Non-inventory and zero-quantity lines are only logged here, with no output table to
            // report them to the caller.
            if (isInventoryItem == 0)
            {
                Logger.LogToFile(String.Format("Skipping stock insert as item {0} is not an inventory item.", itemId));
                return;
            }

            if (quantity == 0)
            {
                Logger.LogToFile(String.Format("Skipping stock insert as item quantity is zero for the item {0}.", itemId));
                return;
            }

            // Same rule as in the document-level Post: void packing types post under the forward
            // code with sub-type "VOID".
            if (entryType == StockEntryTypes.PACKINGTOINVENTORYITEM_VOID || entryType == StockEntryTypes.PACKINGFROMINVENTORYITEM_VOID)
                _txnType = "VOID";

            _DAL.Post(_EntryType, _txnType, entryId, entryDocNo, entryDocDate, detailEntryId, stockPointId, itemId, quantity, amount, rate, lRemarks, lastModifiedOn);
        }

        /// <summary>
        /// OPNSTOCK removes opening stock without an entry id. Other types go down with their id,
        /// and the data layer accepts only some of them.
        /// </summary>
        public static void DeleteStock(StockEntryTypes entryType, int? entryId)
        {
            // Only logs; execution continues to the call below.
            if (_DAL == null)
                Logger.LogToFile(String.Format("InventoryPostModel: Data access layer is null in DeleteStock method."));

            Logger.LogToFile(String.Format("InventoryPostModel: Calling DeleteStock method of DAL..."));
            if (entryType == StockEntryTypes.OPNSTOCK)
                _DAL.DeleteStock(GetEntryTypesForPosting(StockEntryTypes.OPNSTOCK), null);
            else
                _DAL.DeleteStock(GetEntryTypesForPosting(entryType), entryId);
        }

        /// <summary>
        /// Maps a StockEntryTypes value to the short stock-type code the data layer stores. Three
        /// opening variants share "OPN", and void packing types share their forward codes.
        /// </summary>
        private static string GetEntryTypesForPosting(StockEntryTypes stockEntryType)
        {
            string _EntryType = string.Empty;

            switch (stockEntryType)
            {
                case StockEntryTypes.GOODSRETURN:
                    _EntryType = "GRT";
                    break;
                case StockEntryTypes.GOODSRECEIPTCHALLAN:
                    _EntryType = "GRC";
                    break;
                case StockEntryTypes.POS:
                    _EntryType = "POS";
                    break;
                case StockEntryTypes.STOCKTRANSFERIN:
                    _EntryType = "STI";
                    break;
                case StockEntryTypes.STOCKTRANSFEROUT:
                    _EntryType = "STO";
                    break;
                case StockEntryTypes.INADJUSTMENT:
                    _EntryType = "ADJI";
                    break;
                case StockEntryTypes.OUTADJUSTMENT:
                    _EntryType = "ADJO";
                    break;
                case StockEntryTypes.OPENING:
                case StockEntryTypes.OpeningStock:
                case StockEntryTypes.OPNSTOCK:
                    _EntryType = "OPN";
                    break;
                case StockEntryTypes.PACKINGTOINVENTORYITEM:
                    _EntryType = "PKTI";
                    break;
                case StockEntryTypes.PACKINGFROMINVENTORYITEM:
                    _EntryType = "PKTO";
                    break;
                case StockEntryTypes.PURSTOCK:
                    _EntryType = "PUR";
                    break;
                case StockEntryTypes.PURRTNSTOCK:
                    _EntryType = "PURRT";
                    break;
                case StockEntryTypes.CONVERSIONISSUE:
                    _EntryType = "CONVIS";
                    break;
                case StockEntryTypes.CONVERSIONRECEIPT:
                    _EntryType = "CONVRC";
                    break;
                case StockEntryTypes.DELIVERYSLIP:
                    _EntryType = "DS";
                    break;
                case StockEntryTypes.MISCISSUE:
                    _EntryType = "MISO";
                    break;
                case StockEntryTypes.MISCRECEIPT:
                    _EntryType = "MISI";
                    break;
                case StockEntryTypes.PACKINGTOINVENTORYITEM_VOID:
                    _EntryType = "PKTI";
                    break;
                case StockEntryTypes.PACKINGFROMINVENTORYITEM_VOID:
                    _EntryType = "PKTO";
                    break;
                case StockEntryTypes.ORDERSALE:
                    _EntryType = "OSALE";
                    break;
                // Types without a code map to an empty string, which the data layer's deletion
                // rejects.
                default:
                    _EntryType = "";
                    break;

            }
            return _EntryType;
        }

        #endregion
    }
}
