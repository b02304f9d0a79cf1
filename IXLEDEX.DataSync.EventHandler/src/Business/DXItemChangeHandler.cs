/*
 * Applies an item-change event, the broadest set of writes in these handlers. From the event's
 * DataSet it writes Division, Section and Department row by row, then Article, Item and ItemPrice
 * each in one bulk call, all through the data-access object resolved from the Unity container.
 * HandleEvent fixes this order and logs each table's row count before its step, so the hierarchy
 * tables are written before the article, item and price data of the same event. All six tables
 * must be present, and the log indent it raises is restored in finally.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    internal class DXItemChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Set once in the constructor and used by all six steps of HandleEvent.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;
        public DXItemChangeHandler()
        {
            // Resolves the data-access implementation from the Unity container once per handler
            // instance.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dxdata;
            try
            {

                // Raised for this event's log lines and restored in finally, even if one of the
                // six steps throws partway.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                dxdata = dxEvent.Data;

                // Each step reads its table by name, and DataSet.Tables returns null for a missing
                // name. A missing table therefore throws at its own log line, and the steps before
                // it stay written.
                Logger.Log(LogLevel.Debug, string.Format("DXItemChangeHandler: Updating Division. Records = {0}...", dxdata.Tables["Division"].Rows.Count), true);
                UpdateDivision(dxdata.Tables["Division"]);

                Logger.Log(LogLevel.Debug, string.Format("DXItemChangeHandler: Updating Section. Records = {0}...", dxdata.Tables["Section"].Rows.Count), true);
                UpdateSection(dxdata.Tables["Section"]);

                Logger.Log(LogLevel.Debug, string.Format("DXItemChangeHandler: Updating Department. Records = {0}...", dxdata.Tables["Department"].Rows.Count), true);
                UpdateDepartment(dxdata.Tables["Department"]);

                // Articles go in after the hierarchy and before items. Item rows carry an
                // articleid column.
                Logger.Log(LogLevel.Debug, string.Format("DXItemChangeHandler : Upserting article in bulk. Records = {0}...", dxdata.Tables["Article"].Rows.Count), true);
                UpsertArticleInBulk(dxdata.Tables["Article"]);

                Logger.Log(LogLevel.Debug, string.Format("DXItemChangeHandler: Updating Item. Records = {0}...", dxdata.Tables["Item"].Rows.Count), true);
                // Items are sent as one whole table, and only when the table has rows.
                UpdateItemInBulk(dxdata.Tables["Item"]);

                Logger.Log(LogLevel.Debug, string.Format("DXItemChangeHandler : Upserting/Extinct ItemPrice in bulk. Records = {0}...", dxdata.Tables["ItemPrice"].Rows.Count), true);
                // Prices are written last, after articles and items.
                UpsertItemPriceInBulk(dxdata.Tables["ItemPrice"]);

            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Turns each Item row into one UpsertItem call. Each value is converted with a default
        /// that matches its type: an empty string for text, 0 for flags held as int, and
        /// decimal.Zero for amounts, weights and counts. Only the two block-sale dates and the
        /// price-change limit use nullable conversions, so those three can carry null through to
        /// UpsertItem.
        /// </summary>
        private void UpdateItem(System.Data.DataTable item)
        {
            //reset the object
            var itemid = string.Empty;
            var barcode = string.Empty;
            var name = string.Empty;
            var shortname = string.Empty;
            var artid = string.Empty;
            var cat1 = string.Empty;
            var cat2 = string.Empty;
            var cat3 = string.Empty;
            var cat4 = string.Empty;
            var cat5 = string.Empty;
            var cat6 = string.Empty;
            var cat7 = string.Empty;
            var cat8 = string.Empty;
            var isinvitm = 0;
            var prcinpos = 0;
            var uom = string.Empty;
            var salefactor = decimal.Zero;
            var autoqtypopup = 0;
            var vatcode = string.Empty;
            var mrp = decimal.Zero;
            var rsp = decimal.Zero;
            var blocksale = string.Empty;
            // Nullable because ToNullableDateTime yields a DateTime?, which is handed to
            // UpsertItem as it is.
            System.DateTime? blocksalebefore = null;
            System.DateTime? blocksaleafter = null;
            var blocksalereason = string.Empty;
            var negativestockalert = string.Empty;
            var isIncludeTaxInRsp = 0;
            var multipriceaction = string.Empty;
            var iscyclecountinprogress = 0;
            var ismetal = 0;
            var priceterm = string.Empty;
            var pricebasis = string.Empty;
            var metalid = string.Empty;
            var netweight = 0m;
            var grossweight = 0m;
            var jobcostbasis = string.Empty;
            var jobcostamt = 0m;
            var partqty = decimal.Zero;
            var certificateno = string.Empty;
            var dcount = decimal.Zero;
            var dsize = string.Empty;
            var dweight = decimal.Zero;
            var dvalue = decimal.Zero;
            var ddesc = string.Empty;
            var ccount = decimal.Zero;
            var cweight = decimal.Zero;
            var cvalue = decimal.Zero;
            var cdesc = string.Empty;
            var ocount = decimal.Zero;
            var oweight = decimal.Zero;
            var ovalue = decimal.Zero;
            var odesc = string.Empty;
            var impOtherCharges = decimal.Zero;
            // Taken once before the loop, so every item row in one call gets the same timestamp;
            // it is passed second to last.
            var tempServerDateTime = AppContext.CurrentDate;
            // All locals are reassigned on each row, so a row never inherits a value from the one
            // before. An empty table makes no calls.
            foreach (DataRow row in item.Rows)
            {
                //populate the object for each row
                itemid = DBValueToCLRConverter.ToString(row["itemid"], "");
                barcode = DBValueToCLRConverter.ToString(row["barcode"], "");
                name = DBValueToCLRConverter.ToString(row["NAME"], "");
                shortname = DBValueToCLRConverter.ToString(row["shortname"], "");
                artid = DBValueToCLRConverter.ToString(row["articleid"], "");
                cat1 = DBValueToCLRConverter.ToString(row["cat1"], "");
                cat2 = DBValueToCLRConverter.ToString(row["cat2"], "");
                cat3 = DBValueToCLRConverter.ToString(row["cat3"], "");
                cat4 = DBValueToCLRConverter.ToString(row["cat4"], "");
                cat5 = DBValueToCLRConverter.ToString(row["cat5"], "");
                cat6 = DBValueToCLRConverter.ToString(row["cat6"], "");
                cat7 = DBValueToCLRConverter.ToString(row["cat7"], "");
                cat8 = DBValueToCLRConverter.ToString(row["cat8"], "");
                isinvitm = DBValueToCLRConverter.ToInt(row["isinventoryitem"], 0);
                // Some locals differ from their columns: allowpricechangeinpos feeds prcinpos,
                // ispriceincludestax feeds isIncludeTaxInRsp, multipriceactioninpos feeds
                // multipriceaction, and othercharge feeds impOtherCharges.
                prcinpos = DBValueToCLRConverter.ToInt(row["allowpricechangeinpos"], 0);
                uom = DBValueToCLRConverter.ToString(row["uom"], "");
                salefactor = DBValueToCLRConverter.ToDecimal(row["salefactor"], decimal.Zero);
                autoqtypopup = DBValueToCLRConverter.ToInt(row["AUTOQTYPOPUP"], 0);
                vatcode = DBValueToCLRConverter.ToString(row["vatcode"], "");
                mrp = DBValueToCLRConverter.ToDecimal(row["mrp"], decimal.Zero);
                rsp = DBValueToCLRConverter.ToDecimal(row["rsp"], decimal.Zero);
                blocksale = DBValueToCLRConverter.ToString(row["blocksale"], "");
                blocksalebefore = DBValueToCLRConverter.ToNullableDateTime(row["blocksalebefore"]);
                blocksaleafter = DBValueToCLRConverter.ToNullableDateTime(row["blocksaleafter"]);
                blocksalereason = DBValueToCLRConverter.ToString(row["blocksalereason"], "");
                negativestockalert = DBValueToCLRConverter.ToString(row["negativestockalert"], "");
                isIncludeTaxInRsp = DBValueToCLRConverter.ToInt(row["ispriceincludestax"], 0);
                multipriceaction = DBValueToCLRConverter.ToString(row["multipriceactioninpos"], "");
                iscyclecountinprogress = DBValueToCLRConverter.ToInt(row["ISCYCLECOUNTINPROGRESS"], 0);
                ismetal = DBValueToCLRConverter.ToInt(row["ismetal"], 0);
                priceterm = DBValueToCLRConverter.ToString(row["priceterm"], "");
                pricebasis = DBValueToCLRConverter.ToString(row["pricebasis"], "");
                metalid = DBValueToCLRConverter.ToString(row["metalid"], "");
                netweight = DBValueToCLRConverter.ToDecimal(row["netweight"], decimal.Zero);
                grossweight = DBValueToCLRConverter.ToDecimal(row["grossweight"], decimal.Zero);
                jobcostbasis = DBValueToCLRConverter.ToString(row["jobcostbasis"], "");
                jobcostamt = DBValueToCLRConverter.ToDecimal(row["jobcostamt"], decimal.Zero);
                partqty = DBValueToCLRConverter.ToDecimal(row["partqty"], decimal.Zero);
                certificateno = DBValueToCLRConverter.ToString(row["certificateno"], "");
                dcount = DBValueToCLRConverter.ToDecimal(row["dcount"], decimal.Zero);
                dsize = DBValueToCLRConverter.ToString(row["dsize"], "");
                dweight = DBValueToCLRConverter.ToDecimal(row["dweight"], decimal.Zero);
                dvalue = DBValueToCLRConverter.ToDecimal(row["dvalue"], decimal.Zero);
                ddesc = DBValueToCLRConverter.ToString(row["ddesc"], "");
                ccount = DBValueToCLRConverter.ToDecimal(row["ccount"], decimal.Zero);
                cweight = DBValueToCLRConverter.ToDecimal(row["cweight"], decimal.Zero);
                cvalue = DBValueToCLRConverter.ToDecimal(row["cvalue"], decimal.Zero);
                cdesc = DBValueToCLRConverter.ToString(row["cdesc"], "");
                ocount = DBValueToCLRConverter.ToDecimal(row["ocount"], decimal.Zero);
                oweight = DBValueToCLRConverter.ToDecimal(row["oweight"], decimal.Zero);
                ovalue = DBValueToCLRConverter.ToDecimal(row["ovalue"], decimal.Zero);
                odesc = DBValueToCLRConverter.ToString(row["odesc"], "");
                impOtherCharges = DBValueToCLRConverter.ToDecimal(row["othercharge"], decimal.Zero);
                // Unlike the other locals, this one is declared inside the loop. It is converted
                // to decimal? so a row can pass null as the last UpsertItem argument.
                var limitpricechange = DBValueToCLRConverter.ToNullableDecimal(row["PriceChangeLimit"]);


                // The argument order must match UpsertItem's parameter list exactly. Many
                // neighbouring arguments share a type, in long runs of strings and decimals, so a
                // swap would still compile but would write values into the wrong fields.
                _DAL.UpsertItem(itemid, barcode, name, shortname, artid, cat1, cat2, cat3, cat4, cat5, cat6, cat7,
                    cat8, isinvitm, prcinpos, uom, salefactor, autoqtypopup, vatcode, mrp, rsp, blocksale,
                    blocksalebefore, blocksaleafter, blocksalereason, negativestockalert, isIncludeTaxInRsp, multipriceaction, iscyclecountinprogress, ismetal, priceterm, pricebasis, metalid,
                    netweight, grossweight, jobcostbasis, jobcostamt, partqty, certificateno, dcount, dsize, dweight, dvalue, ddesc,
                    ccount, cweight, cvalue, cdesc, ocount, oweight, ovalue, odesc, impOtherCharges, tempServerDateTime, limitpricechange);
            }
        }
        private void UpdateItemInBulk(DataTable item)
        {
            // Skips the bulk item upsert when the table is empty. Otherwise the whole DataTable is
            // passed with whatever column layout the event supplied.
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }
        private void UpsertItemPriceInBulk(DataTable itemPrice)
        {
            // Uses the same guard for prices: the data layer sees the ItemPrice table only when it
            // has at least one row.
            if (itemPrice.Rows.Count > 0)
                _DAL.UpsertItemPriceInBulk(itemPrice);
        }
        /// <summary>
        /// Writes division rows one at a time, passing DIVISIONID, NAME, ALIAS and DISPLAYORDER on
        /// each call. With 2 rows this makes 2 UpsertDivision calls.
        /// </summary>
        private void UpdateDivision(System.Data.DataTable division)
        {
            //reset the object
            var tempdivisionID = string.Empty;
            var tempdivisionName = string.Empty;
            var tempaddressAlias = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowdivision in division.Rows)
            {
                //populate the object for each row
                tempdivisionID = DBValueToCLRConverter.ToString(rowdivision["DIVISIONID"], "");
                tempdivisionName = DBValueToCLRConverter.ToString(rowdivision["NAME"], "");
                tempaddressAlias = DBValueToCLRConverter.ToString(rowdivision["ALIAS"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdivision["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(tempdivisionID, tempdivisionName, tempaddressAlias, tempdisplayOrder);
            }
        }

        /// <summary>
        /// Sections follow divisions in HandleEvent, and each passes its row's DIVISIONID as its
        /// parent link.
        /// </summary>
        private void UpdateSection(System.Data.DataTable section)
        {
            //reset the object
            var tempsectionID = string.Empty;
            var tempsectionName = string.Empty;
            var tempAlias = string.Empty;
            var tempdivisionID = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowsection in section.Rows)
            {
                //populate the object for each row
                tempsectionID = DBValueToCLRConverter.ToString(rowsection["SECTIONID"], "");
                tempsectionName = DBValueToCLRConverter.ToString(rowsection["NAME"], "");
                tempAlias = DBValueToCLRConverter.ToString(rowsection["ALIAS"], "");
                tempdivisionID = DBValueToCLRConverter.ToString(rowsection["DIVISIONID"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowsection["DISPLAYORDER"], 0);

                _DAL.UpsertSection(tempsectionID, tempsectionName, tempAlias, tempdivisionID, tempdisplayOrder);
            }
        }

        /// <summary>
        /// Departments come third and pass SECTIONID as their parent. IMG_CONVENTION is read last
        /// and goes as the final UpsertDepartment argument.
        /// </summary>
        private void UpdateDepartment(System.Data.DataTable department)
        {
            //reset the object
            var tempdepartmentID = string.Empty;
            var tempdepartmentName = string.Empty;
            var tempconvention = string.Empty;
            var tempAlias = string.Empty;
            var tempsectionID = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowdepartment in department.Rows)
            {
                //populate the object for each row
                tempdepartmentID = DBValueToCLRConverter.ToString(rowdepartment["DEPARTMENTID"], "");
                tempdepartmentName = DBValueToCLRConverter.ToString(rowdepartment["NAME"], "");
                tempAlias = DBValueToCLRConverter.ToString(rowdepartment["ALIAS"], "");
                tempsectionID = DBValueToCLRConverter.ToString(rowdepartment["SECTIONID"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdepartment["DISPLAYORDER"], 0);
                tempconvention = DBValueToCLRConverter.ToString(rowdepartment["IMG_CONVENTION"], "");

                _DAL.UpsertDepartment(tempdepartmentID, tempdepartmentName, tempAlias, tempsectionID, tempdisplayOrder, tempconvention);
            }
        }
        /// <summary>
        /// Bulk article upsert, skipped when the table is empty. HandleEvent calls it after the
        /// hierarchy tables and before items.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }


    }
}
