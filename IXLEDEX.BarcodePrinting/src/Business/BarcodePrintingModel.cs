/*
 * Holds two in-memory tables of items queued for barcode label printing: one filled barcode by
 * barcode (a scan or a bulk load) and one filled from the lines of a stock document. Initialize
 * must run first, because it resolves the data access layer, reads the price display policy and
 * creates both tables that every other method reads or changes. Prices follow each item's
 * MultiPriceActionInPOS code (N, L or P). When a date is given, they come from effective-dated
 * ItemPrice rows, resolved in memory for scans and inside generated SQL for documents. The Check
 * methods validate a table before printing, and the base load, list and save methods throw, so
 * nothing here is ever persisted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.BarcodePrinting;
using NPOS.Types.DataAccess;
using NPOS.Types.DataAccess.DataSets;
using NPOS.Types.ItemMaster;

namespace IXLEDEX.BarcodePrinting.Business
{
    /// <summary>
    /// Business object behind barcode printing, whose state lives only in the two typed tables
    /// below and is never loaded from or saved to the database through the base class.
    /// </summary>
    public class BarcodePrintingModel : RootBusinessObjectBase, IBarcodePrintingModel
    {
        /// <summary>
        /// Rows loaded from one stock document; each row carries PrimaryId, the id of its document
        /// line, which a refresh uses to match old rows to requeried ones.
        /// </summary>
        private BarcodePrintingData.SearchedItemsByDocumentDataTable _itemsSearchedByDocument;
        /// <summary>
        /// Rows added by scanning or by LoadItems; LoadScannedItem keeps one row per barcode by
        /// merging rescans into the existing row.
        /// </summary>
        private BarcodePrintingData.SearchedItemDataTable _itemsSearchedByItemSelection;

        private IMasterDataAccess _masterDAL;
        private ITransactionDataAccess _transactionDAL;
        /// <summary>
        /// Resolved in Initialize and used for every database query this model issues, including
        /// the raw SQL built in LoadItemsByBarcode.
        /// </summary>
        private IBarcodePrintingDataAccess _DAL;

        /// <summary>
        /// Module code passed to the rights reader to fetch the roles used by both authorization
        /// methods.
        /// </summary>
        private const string ModuleShortCode = "BarcodePrinting";

        /// <summary>
        /// Value of the DisplayTransactionRate policy; it decides whether the RSP column of the
        /// document table is made editable.
        /// </summary>
        private bool _canReadPrice;

        /// <summary>
        /// Resolves the data access instance, reads the policy flag and creates both empty tables;
        /// the other methods dereference these fields without null checks, so this has to run
        /// before them.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IBarcodePrintingDataAccess>();
            _canReadPrice = DBValueToCLRConverter.ToBoolean(PolicySettingReader.Read("DisplayTransactionRate"));
            _itemsSearchedByItemSelection = new BarcodePrintingData.SearchedItemDataTable();
            _itemsSearchedByDocument = new BarcodePrintingData.SearchedItemsByDocumentDataTable();
        }

        #region Business Properties and Methods

        public bool CanReadPrice { get { return GetProperty("CanReadPrice", _canReadPrice, true); } }
        /// <summary>
        /// Both table properties return the same instances the methods below change, so rows added
        /// here are visible through them at once.
        /// </summary>
        public BarcodePrintingData.SearchedItemDataTable SearchedItems { get { return GetProperty("SearchedItems", _itemsSearchedByItemSelection, null); } }
        public BarcodePrintingData.SearchedItemsByDocumentDataTable SearchedItemsByDocument { get { return GetProperty("SearchedItemsByDocument", _itemsSearchedByDocument, null); } }

        /// <summary>
        /// Resolves the barcode to an item and throws when none exists. A barcode not yet in the
        /// selection table gets a new row with the next serial number and prices chosen by the
        /// item's price mode. A barcode already present only has its quantities increased. In both
        /// cases the last receive price and date and the HSN/SAC code and description are refreshed
        /// afterwards.
        /// </summary>
        public void LoadScannedItem(string barCode, decimal quantity, DateTime? pricesAsOnDate)
        {
            decimal? singlePriceRSP, singlePriceMRP;
            singlePriceRSP = singlePriceMRP = default(decimal?);
            string HSNSACCode = string.Empty;
            string Description = string.Empty;
            string queryHsnSac = string.Empty;

            DataTable masterPriceRuleTable = null;
            DataTable itemDetailTable = null;

            ItemInfo itemInfo = ItemInfo.Get(barCode, true);

            if (!itemInfo.HasValue)
                throw new BLLException("Invalid item scanned.");
            // The barcode from the item record replaces the scanned text, so the table lookup and
            // the HSN query below use the value stored in each row's BARCODE column.
            barCode = itemInfo.Barcode;
            // All row writes in this method happen inside this scope, as in the other methods that
            // edit rows.
            using (BusinessCodeContext)
            {
                BarcodePrintingData.SearchedItemRow item = null;
                // A match means this barcode was loaded before; its row is updated instead of a
                // second row being added.
                BarcodePrintingData.SearchedItemRow[] selectedItems =
                    (BarcodePrintingData.SearchedItemRow[])_itemsSearchedByItemSelection.Select("Barcode = '" + barCode + "'");
                if (selectedItems.Length == 0)
                {
                    item = SearchedItems.NewSearchedItemRow();
                    // The next serial is one above the largest existing SerialNo; with rows
                    // numbered 0, 1 and 2, the new row gets 3.
                    item.SERIALNO = DBValueToCLRConverter.ToInt(_itemsSearchedByItemSelection.Compute("Max(SerialNo)", "SerialNo is not null")) + 1;
                    item.DIVISION = itemInfo.Division;
                    item.SECTION = itemInfo.Section;
                    item.DEPARTMENT = itemInfo.Department;
                    item.ARTICLE = itemInfo.Article;
                    item.ARTICLECODE = itemInfo.ArticleId;
                    item.ITEMCODE = itemInfo.ItemId;
                    item.BARCODE = itemInfo.Barcode;
                    item.ITEMSHORTNAME = itemInfo.ShortName;
                    item.Quantity = quantity;
                    // Quantity keeps the decimal amount, while PrintQty holds the integer label
                    // count derived from it.
                    item.PrintQty = DBValueToCLRConverter.ToInt(quantity);
                    item.SALEFACTOR = itemInfo.SaleFactor;
                    item.UOM = itemInfo.UOM;
                    item.VENDOR = "";
                    item.DOCNO = itemInfo.Division;
                    item.DOCDATE = VeldeBex.AppContext.CurrentDate;
                    item.CAT1 = itemInfo.Cat1;
                    item.CAT2 = itemInfo.Cat2;
                    item.CAT3 = itemInfo.Cat3;
                    item.CAT4 = itemInfo.Cat4;
                    item.CAT5 = itemInfo.Cat5;
                    item.CAT6 = itemInfo.Cat6;
                    // Same concatenation of Cat1 to Cat6 as the ITEM column of the document
                    // queries; in C# a null string adds nothing, which matches ISNULL(...,'') in
                    // that SQL.
                    item.Item = itemInfo.Cat1 + itemInfo.Cat2 + itemInfo.Cat3 + itemInfo.Cat4 + itemInfo.Cat5 + itemInfo.Cat6;
                    item.ErrorString = "";
                    item.MultiPriceActionInPOS = itemInfo.MultiPriceActionInPOS;
                    item.DESC1 = itemInfo.Desc1;
                    item.DESC2 = itemInfo.Desc2;
                    item.DESC3 = itemInfo.Desc3;
                    item.DESC4 = itemInfo.Desc4;
                    item.DESC5 = itemInfo.Desc5;
                    item.DESC6 = itemInfo.Desc6;
                    item.NUM1 = itemInfo.NUM1;
                    item.NUM2 = itemInfo.NUM2;
                    item.NUM3 = itemInfo.NUM3;
                    item.DIVISIONALIAS = itemInfo.DivisionAlias;
                    item.SECTIONALIAS = itemInfo.SectionAlias;
                    item.DEPARTMENTALIAS = itemInfo.DepartmentAlias;
                    // Without an as-on date the item master prices are used directly, and RATE
                    // equals RSP.
                    if (!pricesAsOnDate.HasValue)
                    {
                        item.MRP = itemInfo.MRP;
                        item.RSP = itemInfo.RSP;
                        item.RATE = itemInfo.RSP;
                    }
                    else
                    {
                        // Mode N ignores the date and uses the master prices, just as the SQL in
                        // LoadItemsByBarcode does for N.
                        if (itemInfo.MultiPriceActionInPOS.ToUpper() == "N")
                        {
                            item.MRP = itemInfo.MRP;
                            item.RSP = itemInfo.RSP;
                            item.RATE = itemInfo.RSP;
                        }
                        else if (itemInfo.MultiPriceActionInPOS.ToUpper() == "L")
                        {
                            // Mode L takes the ItemPrice rows sharing the latest effective date on
                            // or before the given date; the two out values are filled only when
                            // exactly one such row exists.
                            masterPriceRuleTable = GetApplicablePricesList(itemInfo, out singlePriceRSP, out singlePriceMRP, pricesAsOnDate.Value);
                            // Null means the item has no price rows or none applies by that date,
                            // so the out values (still null) fall back to the master MRP and RSP
                            // through the second argument of ToDecimal.
                            if (masterPriceRuleTable == null)
                            {
                                item.MRP = DBValueToCLRConverter.ToDecimal(singlePriceMRP, itemInfo.MRP);
                                item.RSP = DBValueToCLRConverter.ToDecimal(singlePriceRSP, itemInfo.RSP);
                                item.MultiPriceActionInPOS = "L";
                            }
                            else if (masterPriceRuleTable.Rows.Count == 1)
                            {
                                item.MultiPriceActionInPOS = "L";
                                item.RSP = DBValueToCLRConverter.ToDecimal(singlePriceRSP);
                                item.MRP = DBValueToCLRConverter.ToDecimal(singlePriceMRP);
                                item.RATE = DBValueToCLRConverter.ToDecimal(singlePriceRSP);
                            }
                            else if (masterPriceRuleTable.Rows.Count > 1)
                            {
                                item.MultiPriceActionInPOS = "L";
                                item.SetRATENull();
                            }
                        }
                        else if (itemInfo.MultiPriceActionInPOS.ToUpper() == "P")
                        {
                            item.SetMRPNull();
                            item.SetRSPNull();
                            item.SetRATENull();
                        }
                    }

                    // Added only after every field is set, so the table never holds a half-filled
                    // new row.
                    _itemsSearchedByItemSelection.AddSearchedItemRow(item);
                }
                else
                {
                    // A rescan adds to what is there: a row at Quantity 2 and PrintQty 2 scanned
                    // again with 3 becomes 5 and 5. Prices are not recomputed.
                    selectedItems[0].Quantity =
                        DBValueToCLRConverter.ToDecimal(selectedItems[0].Quantity + quantity);
                    selectedItems[0].PrintQty =
                        selectedItems[0].PrintQty + DBValueToCLRConverter.ToInt(quantity);
                    item = selectedItems[0];
                }

                // Runs for both new and existing rows, so every scan refreshes the last receive
                // values from the current item record.
                if (itemInfo.LRP.HasValue)
                {
                    item.LASTRECEIVEPRICE = itemInfo.LRP.Value;
                }
                else
                {
                    item.SetLASTRECEIVEPRICENull();
                }

                if (itemInfo.LastReceive.HasValue)
                {
                    item.LASTRECEIVEDATE = itemInfo.LastReceive.Value;
                }
                else
                {
                    item.SetLASTRECEIVEDATENull();
                }

                // Any single quote in the barcode is doubled so the value stays inside the SQL
                // string literal.
                queryHsnSac = "select hsnm.HSNSACCode, hsnm.Description from item i, HSNSACMaster hsnm where i.HSNSACMasterId = hsnm.HSNSACMasterId and i.Barcode = '" + (barCode ?? string.Empty).Replace("'", "''") + "'";
                itemDetailTable = _DAL.GetItemDetails(queryHsnSac);
                // With no result table, both fields get the empty strings they were initialized
                // with.
                if (itemDetailTable != null)
                {
                    HSNSACCode = DBValueToCLRConverter.ToString(itemDetailTable.Rows[0]["HSNSACCode"]);
                    Description = DBValueToCLRConverter.ToString(itemDetailTable.Rows[0]["Description"]);
                }
                item.HSNSACCode = HSNSACCode;
                item.Description = Description;
            }
        }

        /// <summary>
        /// Sends the distinct Barcode, PrintQty, MRP and RSP values of the current rows, with the
        /// incoming barcodes and flags, to the data access layer. The table is then cleared and
        /// rebuilt from whatever rows it returns, and serial numbers restart at 0.
        /// </summary>
        public void LoadItems(DataTable dtblBarCodes, bool isMultiPriceMode, bool doRefresh,DateTime? effectiveMultiPriceDate)
        {
            // The distinct flag merges rows whose four values are all equal; two rows with the
            // same barcode, PrintQty 2 and the same prices become one snapshot row.
            DataTable dtbl = _itemsSearchedByItemSelection.DefaultView.ToTable(true, "Barcode", "PrintQty", "MRP", "RSP");
            DataTable dtbl1 = new DataTable();

            using (BusinessCodeContext)
            {
                dtbl1 = _DAL.GetItemDetails(dtbl, dtblBarCodes, isMultiPriceMode,doRefresh,effectiveMultiPriceDate);
                // Clearing happens only after the data access call returns, so a failing call
                // leaves the existing rows untouched.
                _itemsSearchedByItemSelection.Clear();
                Utilities.BuildTypedDataTable(_itemsSearchedByItemSelection, dtbl1, true);

                int i = 0;
                // SERIALNO is not among the columns AddMemberAuthorizationRulesForType grants, so
                // renumbering runs inside this scope.
                using (BypassAuthorizationChecks)
                {
                    foreach (BarcodePrintingData.SearchedItemRow row in _itemsSearchedByItemSelection)
                    {
                        // Numbers run 0 to n-1 in table order; a later scan continues from the
                        // maximum plus one.
                        row.SERIALNO = i++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any problem is found, with the messages joined by new lines in error.
        /// An empty table gives only "No item is selected.". Otherwise, a zero total of positive
        /// PrintQty adds one message, and any row with a null MRP or RSP and a nonzero PrintQty
        /// adds another. For example, rows at PrintQty 0 and 0 give only the quantity message, and
        /// a row at PrintQty 2 with null MRP gives only the price message.
        /// </summary>
        public bool CheckItemsSearchedByProperties(out string error)
        {
            bool isErrorFound = false;
            error = string.Empty;
            if (_itemsSearchedByItemSelection.Rows.Count == 0)
            {
                error = "No item is selected.";
                isErrorFound = true;
            }
            else
            {
                int i = 0;
                // Only positive counts are summed; with no matching row, Compute yields a database
                // null, which is converted before the zero test.
                i = DBValueToCLRConverter.ToInt(
                    _itemsSearchedByItemSelection.Compute("Sum(PrintQty)", "PrintQty > 0"));
                if (i == 0)
                {
                    error = error.Trim().Length == 0 ? "No print quantity found." :
                        error + Environment.NewLine + "No print quantity found.";
                    isErrorFound = true;
                }

                // The test is nonzero rather than positive, so a row with negative PrintQty and a
                // missing price is also reported; rows at zero may lack prices.
                var priceNotFoundRows = _itemsSearchedByItemSelection.AsEnumerable().Where(
                    row => (row.IsNull("MRP") && DBValueToCLRConverter.ToInt(row.Field<int?>("PrintQty")) != 0) ||
                    (row.IsNull("RSP") && DBValueToCLRConverter.ToInt(row.Field<int?>("PrintQty")) != 0) );

                if (priceNotFoundRows.Any())
                {
                    // A second message is put on its own line after the first.
                    error = error.Trim().Length == 0 ? "MRP,RSP not found in some record(s)." :
                           error + Environment.NewLine + "MRP,RSP not found in some record(s).";
                    isErrorFound = true;
                }
            }
            return isErrorFound;
        }

        /// <summary>
        /// Applies the same three checks and messages to the document table; PRINTQTY and PrintQty
        /// name the same column of that typed table.
        /// </summary>
        public bool CheckItemsSearchedByDocument(out string error)
        {
            bool isErrorFound = false;
            error = string.Empty;
            if (_itemsSearchedByDocument.Rows.Count == 0)
            {
                error = "No item is selected.";
                isErrorFound = true;
            }
            else
            {
                int i = 0;
                i = DBValueToCLRConverter.ToInt(
                    _itemsSearchedByDocument.Compute("Sum(PrintQty)", "PrintQty > 0"));
                if (i == 0)
                {
                    error = error.Trim().Length == 0 ? "No print quantity found." :
                        error + Environment.NewLine + "No print quantity found.";
                    isErrorFound = true;
                }

                var priceNotFoundRows = _itemsSearchedByDocument.AsEnumerable().Where(
                    row => (row.IsNull("MRP") && DBValueToCLRConverter.ToInt(row.Field<int?>("PRINTQTY")) != 0) ||
                    (row.IsNull("RSP") && DBValueToCLRConverter.ToInt(row.Field<int?>("PRINTQTY")) != 0));

                if (priceNotFoundRows.Any())
                {
                    error = error.Trim().Length == 0 ? "MRP,RSP not found in some record(s)." :
                           error + Environment.NewLine + "MRP,RSP not found in some record(s).";
                    isErrorFound = true;
                }
            }
            return isErrorFound;
        }

        /// <summary>
        /// Returns every applicable ItemPrice row dated on or before the as-on date, or null when
        /// there are none. The out prices come from the latest of those rows, and only when exactly
        /// one row matches or the mode is L. With rows on day 1 and day 10 and an as-on date of day
        /// 15, both rows are returned and, in mode L, the day 10 prices are given out.
        /// </summary>
        public DataTable GetApplicablePrices(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate)
        {
            singleApplicableRSP = default(decimal?);
            singleApplicableMRP = default(decimal?);

            // An item without an id is rejected before its price table is read.
            if (string.IsNullOrEmpty(item.ItemId))
                throw new BLLException("Invalid ItemId supplied.");

            if (item.ItemPrices.Rows.Count == 0) return null;
            // The as-on date is written in the round-trip "o" pattern inside quotes, so the row
            // filter compares it as a date literal.
            DataRow[] dr = item.ItemPrices.Select("Applicable = 1 and " +
                string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", pricesAsOnDate));

            if (dr.Length == 0) return null;

            // Rows are ordered by their stored EffectiveDate value, and the first is the most
            // recent.
            DataRow latestRow = dr.OrderByDescending(r => r["EffectiveDate"]).First();

            if (dr.Length == 1 || item.MultiPriceActionInPOS == "L")
            {
                singleApplicableRSP = DBValueToCLRConverter.ToDecimal(latestRow["RSP"]);
                singleApplicableMRP = DBValueToCLRConverter.ToDecimal(latestRow["MRP"]);
            }

            return dr.CopyToDataTable();
        }

        /// <summary>
        /// Narrows the applicable rows to those on the single latest effective date on or before
        /// the as-on date, and fills the out prices only when that date has exactly one row.
        /// LoadScannedItem uses the row count of the result to tell one price from several. With
        /// rows on day 1 (RSP 90), day 10 (RSP 95) and day 10 (RSP 97), an as-on date of day 5
        /// gives 90, and day 15 gives two rows and null out values.
        /// </summary>
        public DataTable GetApplicablePricesList(ItemInfo item, out decimal? singleApplicableRSP, out decimal? singleApplicableMRP, DateTime pricesAsOnDate)
        {
            singleApplicableRSP = default(decimal?);
            singleApplicableMRP = default(decimal?);

            if (string.IsNullOrEmpty(item.ItemId))
                throw new BLLException("Invalid ItemId supplied.");

            if (item.ItemPrices.Rows.Count == 0) return null;
            DataRow[] dr = item.ItemPrices.Select("Applicable = 1 and " +
                string.Format(item.ItemPrices.Locale, "EffectiveDate <= '{0:o}'", pricesAsOnDate));

            if (dr.Length == 0) return null;

            // The cast requires EffectiveDate to hold DateTime values in every filtered row.
            DateTime maxEffectiveDate = dr.Max(r => (DateTime)r["EffectiveDate"]);
            DataRow[] filteredRow = dr.Where(r => (DateTime)r["EffectiveDate"] == maxEffectiveDate).ToArray();


            if (filteredRow.Length == 0)
                return null;

            // Every remaining row has the same date, so this simply picks the first of them.
            DataRow latestRow = filteredRow.OrderByDescending(r => r["EffectiveDate"]).First();

            if (filteredRow.Length == 1)
            {
                // ToNullableDecimal keeps a database null as null, so a price row with no RSP
                // gives a null price rather than a number.
                singleApplicableRSP = DBValueToCLRConverter.ToNullableDecimal(latestRow["RSP"]);
                singleApplicableMRP = DBValueToCLRConverter.ToNullableDecimal(latestRow["MRP"]);
            }

            return filteredRow.CopyToDataTable();
        }

        /// <summary>
        /// Checks that a document type and number are given, builds the MRP and RSP expressions for
        /// the SQL, and runs the query for the chosen document type, replacing the document table.
        /// A plain load takes PrintQty from the document quantity. A refresh first records the
        /// current PrintQty per document line and puts it back after the requery. Rows are then
        /// numbered from 0.
        /// </summary>
        public void LoadItemsByBarcode(string documentType, string docNumber, DateTime dtFrom, DateTime dtTo, DateTime? pricesAsOnDate, bool doRefresh)
        {
            string mrpSubQuery = "";
            string rspSubQuery = "";
            DataTable dtbl = null;
            DataTable dtbCheck = null;

            if (string.IsNullOrEmpty(documentType))
                throw new BLLException("Document type selection is mandatory.");
            if (string.IsNullOrEmpty(docNumber))
                throw new BLLException("Document number selection is mandatory.");

            // Single quotes are doubled because the number is placed inside SQL string literals
            // below.
            docNumber = docNumber.Replace("'", "''");

            // The snapshot has to be taken here, since each document branch below clears the table
            // before querying.
            if (doRefresh == true)
            {
                if (pricesAsOnDate != null)
                {
                    dtbCheck = new DataTable();
                    // Keyed on PrimaryId, the document line id, so each snapshot row can be
                    // matched to the same line in the requeried result.
                    dtbCheck = _itemsSearchedByDocument.DefaultView.ToTable(true, "PrintQty", "MRP", "RSP", "PrimaryId");
                    dtbCheck.PrimaryKey = new DataColumn[] { dtbCheck.Columns["PrimaryId"] };
                    dtbCheck.AcceptChanges();
                }
                else
                {
                    dtbCheck = new DataTable();
                    dtbCheck = _itemsSearchedByDocument.DefaultView.ToTable(true, "PrintQty", "PrimaryId");
                    dtbCheck.PrimaryKey = new DataColumn[] { dtbCheck.Columns["PrimaryId"] };
                    dtbCheck.AcceptChanges();
                }
            }

            // Per item, N gives the master price and P gives NULL. L gives the master price when
            // no applicable ItemPrice row is dated on or before the date, NULL when several rows
            // share the latest such date, and otherwise the newest row's price. A CASE without
            // ELSE returns NULL, so a missing or other code also yields NULL. Dates are compared
            // by calendar day through CONVERT(date, ...).
            if (pricesAsOnDate != null)
            {
                // The date literal is built once and reused in every subquery of both expressions.
                var pricesAsOnDateString = Utilities.CreateSQLDateString(Convert.ToDateTime(pricesAsOnDate), false);

                // count(MRP) counts only rows with a non-null MRP, so price rows without an MRP
                // count as absent for both tests.
                mrpSubQuery = "CASE WHEN ISNULL(v_Item.MultiPriceActionInPOS,'') = 'N' THEN v_Item.MRP " +
                    "WHEN ISNULL(v_Item.MultiPriceActionInPOS,'') = 'P' THEN NULL " +
                    "WHEN ISNULL(v_Item.MultiPriceActionInPOS,'') = 'L' THEN " +
                        "(CASE WHEN (SELECT count(MRP) FROM ItemPrice WHERE ItemId = v_Item.ItemId and ISNULL(Applicable,0) = 1 and CONVERT(date,EffectiveDate) <= " + pricesAsOnDateString + ") = 0 " +
                            "THEN v_Item.MRP " +
                            "ELSE (CASE WHEN" +
                                    "(Select count(MRP) from ItemPrice Where ItemId = v_Item.ItemId and ISNULL(Applicable, 0) = 1 and " +
                                        "(CONVERT(date,EffectiveDate)= " +
                                            "(select MAX(CONVERT(date,EffectiveDate)) from itemprice where ItemId = v_Item.ItemId and ISNULL(Applicable, 0) = 1 and CONVERT(date,EffectiveDate)<= " + pricesAsOnDateString + "))) >1 " +
                                "THEN NULL " +
                                "ELSE" +
                                    "(Select top 1 MRP " +
                                        "from ItemPrice Where ItemId = v_Item.ItemId and ISNULL(Applicable, 0) = 1 and " +
                                        "CONVERT(date,EffectiveDate) <= " + pricesAsOnDateString + " Order By EffectiveDate desc)" +
                                "END) " +
                            "END) " +
                        "END AS MRP ";

                rspSubQuery = "CASE WHEN ISNULL(v_Item.MultiPriceActionInPOS,'') = 'N' THEN v_Item.RSP " +
                    "WHEN ISNULL(v_Item.MultiPriceActionInPOS,'') = 'P' THEN NULL " +
                    "WHEN ISNULL(v_Item.MultiPriceActionInPOS,'') = 'L' THEN " +
                        "(CASE WHEN (SELECT count(RSP) FROM ItemPrice WHERE ItemId = v_Item.ItemId and ISNULL(Applicable,0) = 1 and CONVERT(date,EffectiveDate)  <= " + pricesAsOnDateString + ") = 0 " +
                            "THEN v_Item.RSP " +
                            "ELSE (CASE WHEN" +
                                    "(Select count(RSP) from ItemPrice Where ItemId = v_Item.ItemId and ISNULL(Applicable, 0) = 1 and " +
                                        "(CONVERT(date,EffectiveDate)= " +
                                            "(select MAX(CONVERT(date,EffectiveDate)) from itemprice where ItemId = v_Item.ItemId and ISNULL(Applicable, 0) = 1 and CONVERT(date,EffectiveDate)<= " + pricesAsOnDateString + "))) >1 " +
                                "THEN NULL " +
                                "ELSE" +
                                    "(Select top 1 RSP " +
                                        "from ItemPrice Where ItemId = v_Item.ItemId and ISNULL(Applicable, 0) = 1 " +
                                        "and CONVERT(date,EffectiveDate) <= " + pricesAsOnDateString + " Order By EffectiveDate desc)" +
                                "END) " +
                            "END) " +
                        "END AS RSP ";
            }
            else
            {
                // Without an as-on date, both prices come straight from the item view.
                mrpSubQuery = "v_Item.MRP";
                rspSubQuery = "v_Item.RSP ";
            }
            //Executes a Query to get the details of all the items from GRC/GRT /PUR /PURRT /CONV /MISS Doc

            string queryToFindDocument = "";

            // Goods receipt lines give ReceiveQty as both Quantity and PrintQty. The document
            // number and date range sit in the join condition, which for inner joins filters the
            // same way a WHERE clause does.
            if (documentType == "GRC")
            {
                queryToFindDocument = "SELECT v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6," +
                        "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                        "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + ", " + rspSubQuery + ", v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, GRCDoc.DocNo DocNo, " +
                        "GRCDoc.DocDate DocDate, GRCItem.ReceiveQty Quantity, GRCItem.ReceiveQty PrintQty, GRCItem.Rate Rate, '' ERRORSTRING, " +
                        "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, GRCItem.Id AS PrimaryId, v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                        "FROM GRCDoc INNER JOIN GRCItem ON GRCDoc.Id = GRCItem.GRCDocId INNER JOIN v_Item ON GRCItem.ItemId = v_Item.ItemId " +
                        "and GRCDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                // Clearing here keeps rows of a previously loaded document from mixing with the
                // new result.
                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // Return lines use ReturnQty for the quantities and ReturnRate as the rate.
            if (documentType == "GRT")
            {
                queryToFindDocument = "SELECT v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6," +
                    "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                    "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, GRTDoc.DocNo DocNo, " +
                    "GRTDoc.DocDate DocDate, GRTItem.ReturnQty Quantity, GRTItem.ReturnQty PrintQty, GRTItem.ReturnRate Rate, '' ERRORSTRING, " +
                    "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, GRTItem.Id AS PrimaryId,v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                    "FROM GRTDoc INNER JOIN GRTItem ON GRTDoc.Id = GRTItem.GRTDocId INNER JOIN v_Item ON GRTItem.ItemId = v_Item.ItemId " +
                    "and GRTDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // Purchase lines use Qty for both quantities and their own Rate.
            if (documentType == "PUR")
            {
                queryToFindDocument = "SELECT  v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6, " +
                    "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                    "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, PurDoc.DocNo DocNo, " +
                    "PurDoc.DocDate DocDate, PurDocItem.Qty Quantity, PurDocItem.Qty PrintQty, PurDocItem.Rate Rate, '' ERRORSTRING, " +
                    "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, PurDocItem.Id AS PrimaryId, v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                    "FROM PurDoc INNER JOIN PurDocItem ON PurDoc.Id = PurDocItem.PurDocId INNER JOIN v_Item ON PurDocItem.ItemId = v_Item.ItemId " +
                    "and PurDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // Purchase return lines use Qty and Rate in the same way.
            if (documentType == "PURRT")
            {
                queryToFindDocument = "SELECT  v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6, " +
                    "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                    "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, PurRTDoc.DocNo DocNo, " +
                    "PurRTDoc.DocDate DocDate, PurRTDocItem.Qty Quantity, PurRTDocItem.Qty PrintQty, PurRTDocItem.Rate Rate, '' ERRORSTRING, " +
                    "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, PurRTDocItem.Id AS PrimaryId, v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                    "FROM PurRTDoc INNER JOIN PurRTDocItem ON PurRTDoc.Id = PurRTDocItem.PurRTDocId INNER JOIN v_Item ON PurRTDocItem.ItemId = v_Item.ItemId " +
                    "and PurRTDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // Only conversion lines with positive Qty are taken for the CONVI type.
            if (documentType == "CONVI")
            {
                queryToFindDocument = "SELECT  v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6, " +
                    "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                    "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, ConvDoc.DocNo DocNo, " +
                    "ConvDoc.DocDate DocDate, ConvDocItem.Qty Quantity, ConvDocItem.Qty PrintQty, ConvDocItem.Rate Rate, '' ERRORSTRING, " +
                    "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, ConvDocItem.Id AS PrimaryId, v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                    "FROM ConvDoc INNER JOIN ConvDocItem ON ConvDoc.Id = ConvDocItem.ConvDocId INNER JOIN v_Item ON ConvDocItem.ItemId = v_Item.ItemId where ConvDocItem.Qty > 0 " +
                    "and ConvDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // CONVR takes the negative conversion lines and prints their absolute quantity, so a
            // line at -4 prints 4 labels.
            if (documentType == "CONVR")
            {
                queryToFindDocument = "SELECT  v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6, " +
                   "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                   "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, ConvDoc.DocNo DocNo, " +
                   "ConvDoc.DocDate DocDate, Abs(ConvDocItem.Qty) Quantity, Abs(ConvDocItem.Qty) PrintQty, ConvDocItem.Rate Rate, '' ERRORSTRING, " +
                   "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, ConvDocItem.Id AS PrimaryId, v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                   "FROM ConvDoc INNER JOIN ConvDocItem ON ConvDoc.Id = ConvDocItem.ConvDocId INNER JOIN v_Item ON ConvDocItem.ItemId = v_Item.ItemId where ConvDocItem.Qty < 0 " +
                   "and ConvDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // MISI takes only miscellaneous lines with positive Qty.
            if (documentType == "MISI")
            {
                queryToFindDocument = "SELECT  v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6, " +
                     "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                     "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, MiscDoc.DocNo DocNo, " +
                     "MiscDoc.DocDate DocDate, MiscDocItem.Qty Quantity, MiscDocItem.Qty PrintQty, MiscDocItem.Rate Rate, '' ERRORSTRING, " +
                     "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS, MiscDocItem.Id AS PrimaryId, v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                     "FROM MiscDoc INNER JOIN MiscDocItem ON MiscDoc.Id = MiscDocItem.MiscDocId INNER JOIN v_Item ON MiscDocItem.ItemId = v_Item.ItemId where MiscDocItem.Qty > 0 " +
                     "and MiscDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // MISO takes the negative miscellaneous lines and prints their absolute quantity, as
            // CONVR does.
            if (documentType == "MISO")
            {
                queryToFindDocument = "SELECT  v_Item.Division, v_Item.Section, v_Item.Department, v_Item.Article, v_Item.ArticleId AS ArticleCode, v_Item.Cat1, v_Item.Cat2, v_Item.Cat3, v_Item.Cat4, v_Item.Cat5, v_Item.Cat6, " +
                     "(ISNULL(v_Item.Cat1,'') + ISNULL(v_Item.Cat2,'') + ISNULL(v_Item.Cat3,'') + ISNULL(v_Item.Cat4,'') + ISNULL(v_Item.Cat5,'') + ISNULL(v_Item.Cat6,'')) ITEM, v_Item.Barcode, v_Item.ItemId ItemCode, " +
                     "v_Item.ShortName AS ITEMSHORTNAME, " + mrpSubQuery + " , " + rspSubQuery + " ,  v_Item.SaleFactor, v_Item.UOM, ' ' Vendor, MiscDoc.DocNo DocNo, " +
                     "MiscDoc.DocDate DocDate, Abs(MiscDocItem.Qty) Quantity, Abs(MiscDocItem.Qty) PrintQty, MiscDocItem.Rate Rate, '' ERRORSTRING, " +
                     "v_Item.Desc1, v_Item.Desc2, v_Item.Desc3, v_Item.Desc4, v_Item.Desc5, v_Item.Desc6, v_Item.Num1, v_Item.Num2, v_Item.Num3, v_Item.DivisionAlias, v_Item.SectionAlias, v_Item.DepartmentAlias, v_Item.MultiPriceActionInPOS,MiscDocItem.Id AS PrimaryId,  v_Item.LastReceive LASTRECEIVEDATE, v_Item.LRP LASTRECEIVEPRICE " +
                     "FROM MiscDoc INNER JOIN MiscDocItem ON MiscDoc.Id = MiscDocItem.MiscDocId INNER JOIN v_Item ON MiscDocItem.ItemId = v_Item.ItemId where MiscDocItem.Qty < 0 " +
                     "and MiscDoc.DocNo = '" + docNumber + "' and DocDate >=" + Utilities.CreateSQLDateString(dtFrom, false) + " and DocDate <= " + Utilities.CreateSQLDateString(dtTo, false);

                _itemsSearchedByDocument.Clear();
                dtbl = new DataTable();
                dtbl = _DAL.GetItemDetails(queryToFindDocument);
            }

            // Without refresh, the query result is loaded as is, so PrintQty equals the document
            // quantity.
            if (doRefresh == false)
                Utilities.BuildTypedDataTable(_itemsSearchedByDocument, dtbl, true);
            else
            {
                // On refresh, the result is keyed by PrimaryId and loses its own PrintQty; the
                // merge then brings back the PrintQty recorded earlier for each key. A line
                // requeried with ReceiveQty 10, which the user had set to print 3, keeps 3.
                // AcceptChanges makes the requeried rows unchanged originals before the merge.
                dtbl.PrimaryKey = new DataColumn[] { dtbl.Columns["PrimaryId"] };
                dtbl.AcceptChanges();
                dtbl.Columns.Remove("PrintQty");
                dtbl.Merge(dtbCheck.DefaultView.ToTable(true, "PrintQty", "PrimaryId"), false, MissingSchemaAction.Add);
                Utilities.BuildTypedDataTable(_itemsSearchedByDocument, dtbl, true);
            }

            // Serial numbers restart at 0 after every document load, as they do in LoadItems.
            int i = 0;
            using (BypassAuthorizationChecks)
            {
                foreach (BarcodePrintingData.SearchedItemsByDocumentRow row in _itemsSearchedByDocument)
                {
                    row.SERIALNO = i++;
                }
            }
        }

        /// <summary>
        /// Returns the first selection row with this barcode and throws when there is none.
        /// </summary>
        public BarcodePrintingData.SearchedItemRow FindBarcodePrintingItem(string barcode)
        {
            BarcodePrintingData.SearchedItemRow[] selectedItems =
                (BarcodePrintingData.SearchedItemRow[])_itemsSearchedByItemSelection.Select("Barcode = '" + barcode + "'");
            if (selectedItems.Length == 0)
                throw new BLLException("Barcode not found.");

            return selectedItems[0];
        }

        /// <summary>
        /// Replaces, rather than adds to, Quantity and PrintQty of the row with this barcode;
        /// setting 4 on a row at 5 leaves 4. Throws when the barcode is not in the table.
        /// </summary>
        public void UpdateQuantity(string barCode, decimal quantity)
        {
            BarcodePrintingData.SearchedItemRow[] selectedItems =
                (BarcodePrintingData.SearchedItemRow[])_itemsSearchedByItemSelection.Select("Barcode = '" + barCode + "'");
            if (selectedItems.Length == 0)
                throw new BLLException("Barcode not found.");

            using (BusinessCodeContext)
            {
                selectedItems[0].Quantity = DBValueToCLRConverter.ToDecimal(quantity);
                selectedItems[0].PrintQty = DBValueToCLRConverter.ToInt(quantity);
            }
        }

        /// <summary>
        /// Empties only the selection table; the document table is left as it is.
        /// </summary>
        public void ClearSearchedItem()
        {
            _itemsSearchedByItemSelection.Clear();
        }

        public void ClearSearchedItemByDocument()
        {
            _itemsSearchedByDocument.Clear();
        }

        /// <summary>
        /// An absent barcode is ignored here, unlike Find and UpdateQuantity, which throw. Only the
        /// first matching row is removed.
        /// </summary>
        public void RemoveFromSearchedItem(string barcode)
        {
            BarcodePrintingData.SearchedItemRow[] selectedItems =
                (BarcodePrintingData.SearchedItemRow[])_itemsSearchedByItemSelection.Select("Barcode = '" + barcode + "'");
            if (selectedItems.Length != 0)
                _itemsSearchedByItemSelection.RemoveSearchedItemRow(selectedItems[0]);
        }

        /// <summary>
        /// Document rows can share a barcode across different lines; only the first matching row is
        /// removed on each call.
        /// </summary>
        public void RemoveFromSearchedItemByDocument(string barcode)
        {
            BarcodePrintingData.SearchedItemsByDocumentRow[] selectedItems =
                (BarcodePrintingData.SearchedItemsByDocumentRow[])_itemsSearchedByDocument.Select("Barcode = '" + barcode + "'");
            if (selectedItems.Length != 0)
                _itemsSearchedByDocument.RemoveSearchedItemsByDocumentRow(selectedItems[0]);
        }

        /// <summary>
        /// Sets the same label count on every selection row and leaves Quantity unchanged.
        /// </summary>
        public void UpdateQtyInSearchedItems(int quanty)
        {
            using (BusinessCodeContext)
            {
                foreach (BarcodePrintingData.SearchedItemRow row in _itemsSearchedByItemSelection)
                {
                    row.PrintQty = quanty;
                }
            }
        }

        /// <summary>
        /// Same bulk PrintQty assignment for every row of the document table.
        /// </summary>
        public void UpdateQtyInSearchedItemsByDocument(int quanty)
        {
            using (BusinessCodeContext)
            {
                foreach (BarcodePrintingData.SearchedItemsByDocumentRow row in _itemsSearchedByDocument)
                {
                    row.PRINTQTY = quanty;
                }
            }
        }

        /// <summary>
        /// Passes the SQL text to the data access layer and returns its result unchanged.
        /// </summary>
        public string ParseSQL(string sqlString)
        {
            return _DAL.ParseSQL(sqlString);
        }

        #endregion

        #region Authorization Rules

        /// <summary>
        /// Builds the type-level rules for the module's allowed roles. The selection table accepts
        /// new rows, the document table accepts edits, and PrintQty is editable in both. RSP in the
        /// document table becomes editable only when CanReadPrice is true at the moment these rules
        /// are built.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowAddToCollection("SearchedItems", allowedRoles.ToArray());
            AuthorizationRules.AllowEditCollection("SearchedItemsByDocument", allowedRoles.ToArray());
            if (CanReadPrice)
                AuthorizationRules.AllowEditColumn("SearchedItemsByDocument", "RSP", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("SearchedItems", "PrintQty", allowedRoles.ToArray());
            AuthorizationRules.AllowEditColumn("SearchedItemsByDocument", "PRINTQTY", allowedRoles.ToArray());
        }

        /// <summary>
        /// No per-instance rules exist; all access is decided by type-level rules.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Lets the same module roles get and edit objects of this type as a whole.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(BarcodePrintingModel), allowedRoles.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(BarcodePrintingModel), allowedRoles.ToArray());
        }

        #endregion

        #region Base Model Implementation Members

        /// <summary>
        /// Creating, loading, listing and saving through the base class each throw, so this model's
        /// data exists only in its in-memory tables.
        /// </summary>
        protected override void New_Data()
        {
            throw new NotImplementedException("New Mode is not Allowed");
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            throw new NotImplementedException(" ");
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            throw new NotImplementedException("");
        }

        protected override void Save_Data()
        {
            throw new NotImplementedException("Save is not allowed.");
        }

        #endregion
    }
}
