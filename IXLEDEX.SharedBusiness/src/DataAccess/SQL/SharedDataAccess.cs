/*
 * Reads and writes point-of-sale data through SQL text, view names and stored procedures, mostly
 * against the store database in POSDB and in a few places against a separate web database or the
 * server's Master catalog. Most readers build a SQL string or pass a view name with column, filter
 * and sort objects to the inherited GetDataSet. Writers build parameterised DbCommands on POSDB,
 * or open their own SqlDatabase on AppContext.WebConnectionString. Three private helpers turn
 * values into SQL literals for the concatenated queries. SaveCustomer inserts the customer first
 * and then calls UpdateCardStatus with the new key, so the card can be linked to it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data.Common;
using System.Linq;
using NPOS.Types;
using NPOS.Types.Customer;
using SortOrder = VeldeBex.Core.SortOrder;
namespace IXLEDEX.SharedBusiness.DataAccess.SQL
{
    /// <summary>
    /// Declares no fields of its own; POSDB and both GetDataSet overloads come from
    /// DataAccessBaseSQL, so every method here depends on the base having set them up.
    /// </summary>
    public class SharedDataAccess : DataAccessBaseSQL
    {
        #region Shared Generic

        /// <summary>
        /// Builds a call to the table-valued function sfGetItemList with its 26 arguments in a
        /// fixed order. Strings go through ReturnString, so null or empty becomes SQL null and
        /// others are quoted. Numbers go through ReturnNullableNumber, so null becomes null and
        /// others print in invariant culture. isNonTaxable is appended as a plain int. For example,
        /// divisionId "D'1" becomes 'D''1', and MRPRangeFrom 12.5 becomes 12.5 whatever the thread
        /// culture is.
        /// </summary>
        public DataSet GetItems(string divisionId, string sectionId, string departmentId, string articleId, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string cat7, string cat8, int isExactSearch, decimal? MRPRangeFrom, decimal? MRPRangeTo, decimal? RSPRangeFrom, decimal? RSPRangeTo, string documentType, int? documentId, int isPopulateQTYFromSelectedDocument, string barcode, int? isInventoryItem, string negativeStockMethod, string unitOfMeasurement, string taxName, int isNonTaxable)
        {
            // The arguments are positional, so adding, removing or reordering one shifts every
            // later argument in the function call.
            string items = "sfGetItemList(" + ReturnString(divisionId) + ","
                   + ReturnString(sectionId) + ","
                   + ReturnString(departmentId) + ","
                   + ReturnString(articleId) + ","
                   + ReturnString(cat1) + ","
                   + ReturnString(cat2) + ","
                   + ReturnString(cat3) + ","
                   + ReturnString(cat4) + ","
                   + ReturnString(cat5) + ","
                   + ReturnString(cat6) + ","
                   + ReturnString(cat7) + ","
                   + ReturnString(cat8) + ","
                   + ReturnNullableNumber(isExactSearch) + ","
                   + ReturnNullableNumber(MRPRangeFrom) + ","
                   + ReturnNullableNumber(MRPRangeTo) + ","
                   + ReturnNullableNumber(RSPRangeFrom) + ","
                   + ReturnNullableNumber(RSPRangeTo) + ","
                   + ReturnString(documentType) + ","
                   + ReturnNullableNumber(documentId) + ","
                   + ReturnNullableNumber(isPopulateQTYFromSelectedDocument) + ","
                   + ReturnString(barcode) + ","
                   + ReturnNullableNumber(isInventoryItem) + ","
                   + ReturnString(negativeStockMethod) + ","
                   + ReturnString(unitOfMeasurement) + ","
                   + ReturnString(taxName) + ","
                   + isNonTaxable
                   + ")";

            // Select * means the result columns are exactly those that sfGetItemList returns.
            string query = "Select * From " + items;
            return GetDataSet(query);
        }

        public DataSet GetPendingPOSBills()
        {
            // A bill counts as pending while EMRBillSubmitRef is null; UpdateEMRInfo fills that
            // column, which drops the bill from this list. Rows with a null CustomerName are also
            // left out, because comparing NULL with '' is not true. Newest bills come first.
            return GetDataSet("select POSBillId, BillNo,BillDate,TerminalName,isnull(CustomerName,'') Customer, NetPayable,'Pending' Status from v_POSBill where EMRBillSubmitRef is null And CustomerName <> '' order by BillDate desc");
        }

        public DataSet GetFailedRedemptionBills()
        {
            // Only log rows without a POSBillId appear. Status reads 'Pending' until
            // UpdateEMRTransactionLogs sets ReverseRefId, and then it reads 'Reverted'. SQL Server
            // sorts NULL first in ascending order, so Pending rows come before Reverted ones, each
            // group newest response first. Selected is a constant 0 column added to every row.
            return GetDataSet("select *,(case when ReverseRefId is null then 'Pending' else 'Reverted' end) Status, 0 Selected from EMRTransactionLog where POSBillId is null  order by ReverseRefId, ResponseTime desc ");
        }

        public DataSet GetPOSBill(int posBillId)
        {
            // posBillId is an int, so the appended text holds only digits and a sign. Callers read
            // the alias names (BillId, CardNo, DiscountId, discountBenefitId, pointBenefit), not
            // the view's column names.
            return GetDataSet("select POSBillId as BillId, BillNo, BillDate, TerminalId, CustomerId , LPCardNo as CardNo, StockPointId, MDiscountId as DiscountId, MRPAmt, BasicAmt, PromoAmt, SaleAmt, ReturnAmt, GrossAmt, MDiscountAmt, LPDiscountBenefitId as discountBenefitId, LPPointBenefitId as pointBenefit, DiscountAmt, NetAmt, ChargeAmt, NetPayable, RoundOff, ExTaxAmt, PromoCode, PromoBenefit from v_POSBill Where POSBillId =" + posBillId);
        }

        public DataSet GetPOSBillItem(int posBillId)
        {
            // Item rows are found in two steps: the subquery takes item ids for the bill from the
            // posbillitem table, and those ids then filter v_POSBillItem.
            return GetDataSet("select POSBillItemId, ItemId, BarCode, ItemName, Division, Section, Department, Article, Qty, RtQty, MRP, RSP, ESP, MRPAmt, BasicAmt, PromoAmt, GrossAmt, IDiscountBasis, IDiscountAmt, SalePriceAmt as SalePrice, IGrossAmt, MDiscountAmt, DiscountAmt, NetAmt, TaxPercent, TaxAmt, TaxableAmt, IDiscountFactor, MDiscountFactor, PromoCode, PromoDiscountFactor, RefPOSBillItemId, LPDiscountAmt, MGrossAmt, LPDiscountAmt, LPAmountSpendFactor, LPPointEarnedFactor, LPDiscountFactor from v_POSBillItem where POSBillItemId in (select id from posbillitem where POSBillId = " + posBillId + ")");
        }

        public void UpdateEMRInfo(string responseData, string posBillId)
        {
            // Writes the response into EMRBillSubmitRef, which is the column GetPendingPOSBills
            // tests for null. posBillId is bound as a string parameter, not concatenated.
            DbCommand cmd = POSDB.GetSqlStringCommand("UPDATE POSBILL SET EMRBillSubmitRef = @ResponseData WHERE ID = @POSBillId");
            POSDB.AddInParameter(cmd, "@ResponseData", DbType.String, responseData);
            POSDB.AddInParameter(cmd, "@POSBillId", DbType.String, posBillId);
            POSDB.ExecuteNonQuery(cmd);
        }

        public DataSet GetPOSBillMOP(int posBillId)
        {
            // Payment rows whose BaseTender is zero are left out.
            return GetDataSet("select * from v_POSBillMOP where BaseTender <> 0 and POSBillId = " + posBillId);
        }

        public DataSet GetPOSCustomer(int posBillId)
        {
            // Returns an empty table when the bill has no CustomerId or no matching customer row.
            // Columns are renamed to FirstName, LastName, DateOfBirth, Pincode and
            // MembershipCardNumber.
            return GetDataSet("select FName as FirstName, LName as LastName, Dob as DateOfBirth, Pin as Pincode, Email, Mobile, Gender, LoyaltyMembershipNo as MembershipCardNumber from v_Customer where CustomerId in (select CustomerId from v_POSBill where posbillid = " + posBillId + ")");
        }

        #endregion

        #region Item
        public DataSet GetItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Passes v_Item with the caller's columns, filter and sort to the base GetDataSet.
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

       

        public DataSet GetItemStructure(bool qtyRequired, bool rateRequired, bool selectionRequired)
        {
            // The condition 1 = 2 is never true, so the result has no rows but carries the full
            // column schema. That gives an empty table shaped for entry. With all three flags true
            // the list reads "0 as Selected, ItemId, …, DepartmentAlias, RSP As EntryRate, 0.000
            // As EntryQty". EntryRate takes RSP's type, and EntryQty takes the type of the 0.000
            // literal.
            string column;
            string columnList1 = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, SaleFactor, VatDesc, IsInventoryItem"
            + ",Desc1,Desc2,Desc3,Desc4,Desc5,Desc6,Num1,Num2,Num3, DivisionAlias,SectionAlias,DepartmentAlias";
            if (selectionRequired)
                column = "0 as Selected, " + columnList1;
            else
                column = columnList1;
            if (rateRequired)
                column += ", RSP As EntryRate";
            if (qtyRequired)
                column += ", 0.000 As EntryQty";
            string sqlQuery = "Select " + column + " from v_item where 1 = 2";
            return GetDataSet(sqlQuery);
        }
        public DataSet GetItemStructure(bool rateRequired, bool selectionRequired)
        {
            // Unlike the three-flag overload, EntryQty is always present here and sits right after
            // RSP. Column positions therefore differ between the two overloads even when the same
            // columns appear.
            string column;
            string columnList1 = "ItemId, Barcode, ItemName, Division, Section, Department, ArticleId, Article, MRP, RSP, 0.000 As EntryQty, SaleFactor, VatDesc, IsInventoryItem"
            + ", Desc1,Desc2,Desc3,Desc4,Desc5,Desc6,Num1,Num2,Num3, DivisionAlias,SectionAlias,DepartmentAlias";
            if (selectionRequired)
                column = "0 as Selected, " + columnList1;
            else
                column = columnList1;
            if (rateRequired)
                column += ", RSP As EntryRate";
            string sqlQuery = "Select " + column + " from v_item where 1 = 2";
            return GetDataSet(sqlQuery);
        }
        private string ReturnString(string value)
        {
            // Treats empty the same as null, so an empty string can never reach SQL as ''.
            // "O'Neil" becomes 'O''Neil', quotes doubled by EscapeQuotes.
            if (String.IsNullOrEmpty(value))
                return "null";
            return "'" + EscapeQuotes(value) + "'";
        }
        private string ReturnNullableNumber(object value)
        {
            // A nullable argument without a value arrives here as a null reference and prints as
            // the word null. Invariant culture always uses '.' as the decimal point, so 1234.50m
            // gives 1234.50.
            if (value == null)
                return "null";
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
        private string EscapeQuotes(string value)
        {
            // Doubling each single quote keeps the value inside its SQL string literal. null
            // passes through unchanged. When that null is concatenated into a query it becomes an
            // empty string, so the SQL compares the column with ''.
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        public DataSet GetGRCDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Each of these document readers only names a view; the columns, filter and sort come
            // from the caller.
            return GetDataSet("v_GRCDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetGRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_GRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPURDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PurDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPURRTDocument(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PurRTDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetUOM(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads v_Item, the same view as GetItems and GetCategory, so only the caller's
            // columns and criteria tell these calls apart.
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetTaxName(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_Vat", columnsToFetch, criteria, sortOrder);
        }

        public decimal GetItemSaleFactor(string barcode)
        {
            // The same escaped value is matched against both Barcode and Itemid, so either kind of
            // code finds the item. When several rows match, only the first is read.
            DataSet dsSaleFactor = GetDataSet("Item", new ColumnList("SaleFactor"), new FilterCriteria("Barcode = '" + EscapeQuotes(barcode) + "' OR Itemid = '" + EscapeQuotes(barcode) + "'"), null);
            // Returns 0 both when no row matches and as the fallback value passed to ToDecimal for
            // the column.
            if (dsSaleFactor.Tables[0].Rows.Count > 0)
                return DBValueToCLRConverter.ToDecimal(dsSaleFactor.Tables[0].Rows[0]["SaleFactor"], 0);
            return 0;

        }

        #endregion

        #region PackList

        public void UpdateEMRTransactionLogs(string refId, string id, string revertedBy)
        {
            // ReverseTime takes the database server's clock through GETDATE(), not the client's.
            // Setting ReverseRefId is what moves the row to 'Reverted' in
            // GetFailedRedemptionBills.
            DbCommand cmd = POSDB.GetSqlStringCommand("UPDATE EMRTransactionLog SET ReverseTime = GETDATE(), ReverseRefId = @RefId,RevertedBy = @RevertedBy WHERE ID = @Id");
            POSDB.AddInParameter(cmd, "@RefId", DbType.String, refId);
            POSDB.AddInParameter(cmd, "@RevertedBy", DbType.String, revertedBy);
            POSDB.AddInParameter(cmd, "@Id", DbType.String, id);
            POSDB.ExecuteNonQuery(cmd);
        }
        #endregion

        #region Conversion
        public DataSet GetConversionInDocuments()
        {
            // "In" documents are those with at least one item of positive qty. A document with
            // both positive and negative items appears in both the in and out lists.
            return GetDataSet("select Id DocId, DocNo, DocDate, ProcessName from ConvDoc where Id in (Select ConvDocId from ConvDocItem where qty > 0) order by DocNo");
        }

        public DataSet GetConversionInDocuments(string filterCriteria)
        {
            // The caller's text is joined with 'and' inside the subquery on ConvDocItem, after the
            // qty test, so it must be a complete condition valid in that subquery.
            return GetDataSet("select Id DocId, DocNo, DocDate, ProcessName from ConvDoc where Id in (Select ConvDocId from ConvDocItem where qty > 0 and " + filterCriteria + ") order by DocNo");
        }

        public DataSet GetConversionOutDocuments()
        {
            // Picks documents with at least one negative-qty item; note the alias is spelled Docid
            // here.
            return GetDataSet("select Id Docid, DocNo, DocDate, ProcessName from ConvDoc where Id in (Select ConvDocId from ConvDocItem where qty < 0) order by DocNo");
        }

        public DataSet GetConversionOutDocuments(string filterCriteria)
        {
            return GetDataSet("select Id Docid, DocNo, DocDate, ProcessName from ConvDoc where Id in (Select ConvDocId from ConvDocItem where qty < 0 and " + filterCriteria + ") order by DocNo");
        }
        #endregion

        #region Miscellaneous Receipt
        public DataSet GetMiscInDocuments()
        {
            // Misc documents follow the same sign rule as conversion documents: positive qty for
            // in, negative for out.
            return GetDataSet("select Id DocId, DocNo, DocDate from MiscDoc where Id in (Select MiscDocId from MiscDocItem where qty > 0) order by DocNo");
        }

        public DataSet GetMiscInDocuments(string filterCriteria)
        {
            // As with conversions, the filter is placed inside the MiscDocItem subquery after 'qty
            // > 0 and'.
            return GetDataSet("select Id DocId, DocNo, DocDate from MiscDoc where Id in (Select MiscDocId from MiscDocItem where qty > 0 and " + filterCriteria + ") order by DocNo");
        }

        public DataSet GetMiscOutDocuments()
        {
            return GetDataSet("select Id DocId, DocNo, DocDate from MiscDoc where Id in (Select MiscDocId from MiscDocItem where qty < 0) order by DocNo");
        }

        public DataSet GetMiscOutDocuments(string filterCriteria)
        {
            return GetDataSet("select Id DocId, DocNo, DocDate from MiscDoc where Id in (Select MiscDocId from MiscDocItem where qty < 0 and " + filterCriteria + ") order by DocNo");
        }
        #endregion

        #region PackList
        public DataSet GetPacketDocuments(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_PacketDoc", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetBelroZaMOPCount(string criteria) 
        {
            // criteria is appended straight after 'where', so it must be a full condition. An
            // empty string leaves a bare 'where' in the SQL.
            return GetDataSet("Select MOPId,BelroZaMOPId, PerUnitValue as Denomination,NoOfUnit as Quantity,CountAmount as Amount, Remarks from v_BelroZaMOPCount where " + criteria); 

        }


        #endregion

        #region EMR Statement

        public DataSet GetDivisions(ColumnList columnsToFetch,FilterCriteria criteria,SortOrder sortOrder)
        {
            // Each of these lookups passes its view name and the caller's columns, filter and sort
            // to the base GetDataSet.
            return GetDataSet("v_Division", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetSections(ColumnList columnsToFetch,FilterCriteria criteria,SortOrder sortOrder)
        {
            return GetDataSet("v_Section", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetDepartments(ColumnList columnsToFetch,FilterCriteria criteria,SortOrder sortOrder)
        {
            return GetDataSet("v_Department", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetArticles(ColumnList columnsToFetch,FilterCriteria criteria,SortOrder sortOrder)
        {
            return GetDataSet("v_Article", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetCategory(ColumnList columnsToFetch,FilterCriteria criteria,SortOrder sortOrder)
        {

            // Despite its name, this overload reads v_Item like GetItems; the caller's columns and
            // filter decide which category data comes back.
            return GetDataSet("v_Item", columnsToFetch, criteria, sortOrder);
        }

        #endregion

        #region ISD

        public DataSet GetISDList(int? id)
        {
            // With no id, the result is every ISD row plus a leading row of nulls, for example as
            // a blank choice. The ORDER BY applies to the whole UNION ALL, and NULL sorts first
            // ascending, so the blank row stays at the top.
            DataSet dsISD = null;
            string sql = "";
            if (!id.HasValue)
            {
                sql="SELECT null as ISDId, null as CountryName ,null as ISDCode, null as AllowMobileNoDigit, null as conISD " +
                      " UNION ALL " +
                      " SELECT Id as ISDId, CountryName, ISDCode, AllowMobileNoDigit , CountryName  + ' (+'+ISDCode +')' as ConISD " +
                      " From  MDISD order by ConISD";
            }
            else
            {
                // The display text is built differently for a single id: CountryName 'A' with
                // ISDCode '1' gives 'A(1)' here but 'A (+1)' in the full list. id is an int, so
                // the appended text is numeric.
                sql = "SELECT Id as ISDId, CountryName, ISDCode, AllowMobileNoDigit , CountryName + '(' + ISDCode +')' as ConISD " +
                      "From  MDISD WHERE Id = " + id;
            }
            dsISD = GetDataSet(sql);     
            return dsISD;
        }

        public DataSet GetMyStore(ColumnList columnsToFetch, FilterCriteria criteria)
        {
            // Reads the Store table with no sort order, so row order is whatever the server
            // returns.
            return GetDataSet("Store", columnsToFetch, criteria, null);
        }       

        #endregion

        #region DescriptionConfig
        public DataSet GetCategory(string type)
        {
            DataSet cat = null; 
            // The match ignores case, so "cat3" and "CAT3" both read V_PSITE_CAT3. Any value other
            // than CAT1 to CAT6 returns null, and a null type throws on ToUpper. Every comparison
            // runs even after a match.
            if (type.ToUpper() == "CAT1") cat =GetDataSet("V_PSITE_CAT1", null, null, null);
            if (type.ToUpper() == "CAT2") cat =GetDataSet("V_PSITE_CAT2", null, null, null);
            if (type.ToUpper() == "CAT3") cat =GetDataSet("V_PSITE_CAT3", null, null, null);
            if (type.ToUpper() == "CAT4") cat =GetDataSet("V_PSITE_CAT4", null, null, null);
            if (type.ToUpper() == "CAT5") cat =GetDataSet("V_PSITE_CAT5", null, null, null);
            if (type.ToUpper() == "CAT6") cat =GetDataSet("V_PSITE_CAT6", null, null, null);
            return cat;

        }

        public DataSet GetCustomer(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // Reads v_Customer with the caller's columns, filter and order.
            return GetDataSet("v_Customer", columnsToFetch, criteria, order);
        }

        public DataSet GetDescription(string descriptionType)
        {
            // Returns null for every descriptionType, so callers must handle a null DataSet.
            return null;
        }
        #endregion

        #region barcodeprinting
        public DataSet GetBarcodes(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads the Item table directly rather than a view.
            return GetDataSet("Item", columnsToFetch, criteria, sortOrder);
        }
        #endregion

        #region POSOrder
        public DataSet GetPOSOrders(ColumnList columns, FilterCriteria criteria, SortOrder orders)
        {
            // GetPOSOrders and GetPendingOrdersItemwise both read v_POSOrder; only the caller's
            // criteria separate them.
            return GetDataSet("v_POSOrder", columns, criteria, orders);
        }

        public DataSet GetPOSOrderItems(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {

            return GetDataSet("v_POSOrderItem", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetPendingOrdersItemwise(ColumnList columns, FilterCriteria criteria, SortOrder orders) 
        {
            return GetDataSet("v_POSOrder", columns, criteria, orders);
        }
        public DataSet GetPendingOrderItems(string customerId)
        {
            // An item counts as pending when its order has Status 'P' and Qty minus (CancelledQty
            // + DeliveredQty) is above zero, with nulls taken as 0. Qty 5, CancelledQty 1,
            // DeliveredQty null gives 5 − 1 = 4, so it is included. Qty 3 with DeliveredQty 3
            // gives 0, so it is excluded. Distinct lists an item once even when it is pending on
            // several orders.
            string query = "SELECT Distinct POSOrderItem.ItemId, v_Item.Barcode, v_Item.ItemName " +
                            " FROM POSOrder INNER JOIN POSOrderItem ON POSOrder.Id = POSOrderItem.POSOrderId " +
                            " INNER JOIN v_Item ON POSOrderItem.ItemId = v_Item.ItemId " +
                            " WHERE POSOrder.Status = 'P' AND ISNULL(POSOrderItem.Qty, 0) - (ISNULL(POSOrderItem.CancelledQty, 0) + ISNULL(POSOrderItem.DeliveredQty, 0)) > 0 " +
                            " AND POSOrder.CustomerId = '" + EscapeQuotes(customerId) + "' " +
                            "ORDER BY v_Item.Barcode";
            return GetDataSet(query);
        }
        #endregion

        #region Credit Note

        public DataSet GetCreditNotes(ColumnList columnList, FilterCriteria filterCriteria, SortOrder sortOrder)
        {
            // Reads v_BillCN with the caller's filter and sort, passing null in place of a column
            // list.
            return GetDataSet("v_BillCN", null, filterCriteria, sortOrder);
        }
        #endregion

        #region Customer
        public string SaveCustomer(string CUID, int terminalId, string customerId, CardInfo card, string salutation, string customerFName, string customerMName, string customerLName, string address1, string address2, 
            string address3, string cityName, string stateName, string countryName, string districtName, string pin, string phone1, string phone2, string mobile, string email, string membershipNo, DateTime? dob, DateTime? doa, 
            string spouseName, string gender, string religion, string profession, string remarks, bool receiveMessage, string prefCommunicationMode, int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, 
            long dataVersion, string PAN, int allowCreditSale, string gstin, DateTime? gstDate, string gstStateCode, int? ISDId)
        {
            
            // Always calls the insert procedure spCustomerIns. The key returned is customerId when
            // the caller supplies one, otherwise the @CustomerId output. Afterwards, a present
            // card that HasValue with status Current is linked through UpdateCardStatus. That step
            // needs the key, so it must come after the insert.
            string sprocName;
            DbCommand cmd = null;
            string PrimaryKey = "";
            // Membersince takes the application's current date from AppContext, not createdOn.
            DateTime membershipIssueDate = VeldeBex.AppContext.CurrentDate;
            // Without a card, @Lpcardno is sent as null.
            string cardNo = card == null ? null : card.CardNo;

            sprocName = "spCustomerIns";
            cmd = POSDB.GetStoredProcCommand(sprocName);
            
            POSDB.AddInParameter(cmd, "@CUID", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(CUID));
            POSDB.AddInParameter(cmd, "@TerminalId", DbType.Int32, terminalId);
            POSDB.AddInParameter(cmd, "@FName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerFName));
            POSDB.AddInParameter(cmd, "@MName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerMName));
            POSDB.AddInParameter(cmd, "@LName", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(customerLName));
            POSDB.AddInParameter(cmd, "@Address1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address1));
            POSDB.AddInParameter(cmd, "@Address2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address2));
            POSDB.AddInParameter(cmd, "@Address3", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(address3));
            POSDB.AddInParameter(cmd, "@Pin", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(pin));
            POSDB.AddInParameter(cmd, "@Phone1", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(cmd, "@Phone2", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(cmd, "@Mobile", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(cmd, "@Email", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(cmd, "@Dob", DbType.Date, dob);
            POSDB.AddInParameter(cmd, "@Doa", DbType.Date, doa);
            POSDB.AddInParameter(cmd, "@Spousename", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(cmd, "@Gender", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(cmd, "@Salutation", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(cmd, "@Profession", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(cmd, "@Religion", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(cmd, "@City", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(cityName));
            POSDB.AddInParameter(cmd, "@District", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(districtName));
            POSDB.AddInParameter(cmd, "@State", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(stateName));
            POSDB.AddInParameter(cmd, "@Country", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(countryName));
            POSDB.AddInParameter(cmd, "@Membersince", DbType.Date, membershipIssueDate);
            POSDB.AddInParameter(cmd, "@MembershipNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(membershipNo));
            POSDB.AddInParameter(cmd, "@Remarks", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(remarks));
            POSDB.AddInParameter(cmd, "@Receivemessage", DbType.Int32, VeldeBex.CLRToDBValueConverter.ConvertBool(receiveMessage, DbType.Int32));
            POSDB.AddInParameter(cmd, "@Prefcommunicationmode", DbType.String, prefCommunicationMode);
            POSDB.AddInParameter(cmd, "@Lpcardno", DbType.String, cardNo);
            POSDB.AddInParameter(cmd, "@Createdon", DbType.Date, createdOn);
            POSDB.AddInParameter(cmd, "@CreatedById", DbType.Int32, creatorId);
            // Createdby is the name of the signed-in identity, while CreatedById comes from
            // creatorId.
            POSDB.AddInParameter(cmd, "@Createdby", DbType.String, VeldeBex.AppContext.User.Identity.Name);
            // Output parameter sized 50, so the procedure can return a string key of up to 50
            // characters.
            POSDB.AddOutParameter(cmd, "@CustomerId", DbType.String,50);
            POSDB.AddInParameter(cmd, "@PANNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(PAN));
            POSDB.AddInParameter(cmd, "@AllowCreditSale", DbType.Int32, allowCreditSale);
            POSDB.AddInParameter(cmd, "@CpGSTINNo", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstin));
            POSDB.AddInParameter(cmd, "@CpGSTINDate", DbType.Date, gstDate);
            POSDB.AddInParameter(cmd, "@CpGSTStateCode", DbType.String, VeldeBex.CLRToDBValueConverter.ConvertString(gstStateCode));
            POSDB.AddInParameter(cmd, "@MDISDId", DbType.Int32, ISDId);

            POSDB.ExecuteNonQuery(cmd);
            // A non-empty customerId passed in takes priority over whatever the procedure wrote to
            // @CustomerId.
            if (!string.IsNullOrEmpty(customerId))
                PrimaryKey = customerId;
            else
                PrimaryKey = POSDB.GetParameterValue(cmd, "@CustomerId").ToString();

            if (card!= null)
            {
                if (card.HasValue && card.CardStatus == NPOS.Types.Customer.CardStatus.Current)
                {

                    // modifiedOn becomes the card's issue date, and card.Dataversion is passed
                    // rather than the dataVersion argument.
                    UpdateCardStatus(PrimaryKey, card, modifierId, modifiedOn, card.Dataversion);
                }
            }
            return PrimaryKey;
        }

        public bool IsExtinntState(string gstin)
        {
            string sql = string.Empty;
            // The value passed in is compared with GSTSTATECODE. The method returns true when at
            // least one matching row has ISEXTINCT = 1.
            sql = "SELECT * FROM GSTSTATE WHERE GSTSTATECODE = @GSTStateCode AND ISEXTINCT = 1";
            DbCommand cmd = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(cmd, "@GSTStateCode", DbType.String, gstin);
            if (POSDB.ExecuteDataSet(cmd).Tables[0].Rows.Count > 0)
                return true;
            return false;
        }


        private void UpdateCardStatus(string customerId, CardInfo card, int modifierId, DateTime issuedOn, long dataVersion)
        {
            string sprocName;
            DbCommand cmd = null;

            // spLPCardIssuedInfoUpd records the card against the customer. issuedOn fills both
            // @Issuedon and @LastModifiedOn.
            sprocName = "spLPCardIssuedInfoUpd";
            cmd = POSDB.GetStoredProcCommand(sprocName);

            DateTime? validUpTo;

            // With no ValidityInMonths the validity end is null. Otherwise it is issuedOn plus
            // that many months, less one day. A card issued on the 15th with 6 months is valid to
            // the 14th six months later. AddMonths clamps to the month's last day, so the 31st
            // plus one month into a 30-day month gives the 30th, then the 29th.
            if (!card.ValidityInMonths.HasValue)
                validUpTo = null;
            else
                validUpTo = issuedOn.AddMonths(Convert.ToInt32(card.ValidityInMonths)).AddDays(-1);

            POSDB.AddInParameter(cmd, "@Cardno", DbType.String, CLRToDBValueConverter.ConvertString(card.CardNo));
            POSDB.AddInParameter(cmd, "@Issuedon", DbType.DateTime, issuedOn);
            POSDB.AddInParameter(cmd, "@Validupto", DbType.DateTime, validUpTo);
            POSDB.AddInParameter(cmd, "@CustomerId", DbType.String, customerId);
            POSDB.AddInParameter(cmd, "@LastModifiedById", DbType.Int32, modifierId);
            POSDB.AddInParameter(cmd, "@LastModifiedOn", DbType.Date, issuedOn);
            POSDB.AddInParameter(cmd, "@Dataversion", DbType.Int64, dataVersion);
            POSDB.ExecuteNonQuery(cmd);

        }
        #endregion

        #region Other Tax

        public DataSet GetOthertax(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder order)
        {
            // Reads v_OtherTax with the caller's columns, filter and order.
            return GetDataSet("v_OtherTax", columnsToFetch, criteria, order);
        }

        public DataSet GetOtherTAXRange(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads v_OthertaxRange with the caller's columns, filter and sort.
            return GetDataSet("v_OthertaxRange", columns, criteria, sortOrder);
        }

        #endregion Other Tax

        #region GetStore

        public string GetModeOfOperation()
        {
            // Only the first v_store row is read. An empty view, or a value the converter cannot
            // read, gives an empty string.
            DataSet ds = GetDataSet("v_store", new ColumnList("ModeOfOperation"), null, null);
            string modeOfOperation = string.Empty;
            if (ds.Tables[0].Rows.Count > 0)
                modeOfOperation = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["ModeOfOperation"], "");
            return modeOfOperation;
        }

        #endregion GetStore

        #region  WEBCN and Local CN

        public DataSet GetCreditNote_Web(string globalPOSBillCNNo, out bool isConnectionSuccessful)
        {
            // Opens the web database from AppContext.WebConnectionString for each call. Any
            // exception inside the try sets isConnectionSuccessful to false and returns null. That
            // includes a null globalPOSBillCNNo, which throws on Trim. The number is trimmed and
            // bound as a parameter.
            DataSet ds = null;            
            isConnectionSuccessful = true;
            SqlDatabase sqlDatabase = null;
            try
            {
                sqlDatabase = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                string query = "select * from v_GlobalPOSBillCN " +
                               " where GlobalPOSBillCNNo = @GlobalPOSBillCNNo";
                DbCommand cmd = sqlDatabase.GetSqlStringCommand(query);
                sqlDatabase.AddInParameter(cmd, "@GlobalPOSBillCNNo", DbType.String, globalPOSBillCNNo.Trim());
                ds = sqlDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception)
            {
                isConnectionSuccessful = false;
            }
            return ds;
        }

        public DataSet GetCreditNoteWeb(FilterCriteria filterCriteria, SortOrder sortOrder, out bool isConnectionSuccessful, out string errorMessage)
        {
            DataSet ds = null;            
            isConnectionSuccessful = true;
            errorMessage = string.Empty;
            SqlDatabase sqlDatabase = null;
            try
            {
                sqlDatabase = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);
                // Shapes web credit notes like local ones: IsGlobalCN is a constant 1, and
                // CustomerName and IsDownloaded are empty strings. Only notes with CNRAdjAmount
                // 0.00 and IsVoid 0 qualify. The caller's filter text is appended after a trailing
                // 'and'.
                string query = "select GlobalPOSBillCNId as POSBillCNId , GlobalPOSBillCNNo as CNNo ,CNDate , CustomerId ,'' as CustomerName ,Amount, CNRAdjAmount"
                                + ", CNIStoreId, IssuedSiteName, CNIPOSBillId, CNIBillNo, 1 as IsGlobalCN "
                                + ",GlobalPOSBillCNId, GlobalPOSBillCNNo , '' as IsDownloaded , IsLocked, IsVoid, LockedBy, LockedOn, LockedCUID, CNIBillType, CNIBillType as CNIBillTypeDisplay "
                    + ", CNICUID, Remarks, OTPCode "
                                + "FROM v_GlobalPOSBillCN "
                                + "where CNRAdjAmount = 0.00 and IsVoid = 0 and " + filterCriteria;
                DbCommand cmd = sqlDatabase.GetSqlStringCommand(query);
                ds = sqlDatabase.ExecuteDataSet(cmd);
            }
            catch (Exception e)
            {
                // On failure ds stays null and errorMessage carries the exception message, so
                // callers can tell an empty result from a failed call.
                isConnectionSuccessful = false;
                errorMessage = e.Message;
            }
            return ds;
        }

        public void LockCreditNote_Web(string lockedBy, string lockedTerminal, string GlobalPOSBillCNId)
        {
            // The lock records the local store's CUID; when v_Store has no row the method returns
            // without locking anything.
            DataSet dsStore = GetDataSet("v_Store", new ColumnList("CUID"), null, null);
            string cuid = string.Empty;
            if (dsStore.Tables[0].Rows.Count == 0)
                return;
            cuid = DBValueToCLRConverter.ToString(dsStore.Tables[0].Rows[0]["CUID"], "");

            int? lastBillIdWhenLocked = null;
            string lastBillTypeWhenLocked = string.Empty;
            // Looks up the terminal's bills newest first and reads only the first row, taking its
            // billid and BillType.
            DataSet dsBill = GetDataSet("v_TerminalWiseLastBill", new ColumnList("Top 1*"), new FilterCriteria("Terminal = '" + EscapeQuotes(lockedTerminal) + "'"), new SortOrder("Billdate desc"));
            if (dsBill.Tables[0].Rows.Count > 0)
            {
                lastBillIdWhenLocked = DBValueToCLRConverter.ToNullableInt(dsBill.Tables[0].Rows[0]["billid"]);
                lastBillTypeWhenLocked = DBValueToCLRConverter.ToString(dsBill.Tables[0].Rows[0]["BillType"], null);
            }


            SqlDatabase SqlDB = new SqlDatabase(VeldeBex.AppContext.WebConnectionString);            
            
            string query = string.Empty;
            // When no last bill type was found, the update sets only the lock columns. Otherwise
            // it also records LastBillIdWhenLocked and LastBillTypeWhenLocked. lockedon takes the
            // local machine's DateTime.Now, formatted by Utilities.CreateSQLDateString.
            if (string.IsNullOrEmpty(lastBillTypeWhenLocked))
                query = "Update GlobalPOSBillCN set IsLocked = 1, LockedBy = '" + EscapeQuotes(lockedBy) + "', lockedon = " + Utilities.CreateSQLDateString(DateTime.Now, true) + ", LockedCUID = '" + EscapeQuotes(cuid) + "', LockedTerminal = '" + EscapeQuotes(lockedTerminal) + "' where GlobalPOSBillCNId = '" + EscapeQuotes(GlobalPOSBillCNId) + "'";
            else
                query = "Update GlobalPOSBillCN set IsLocked = 1, LockedBy = '" + EscapeQuotes(lockedBy) + "', lockedon = " + Utilities.CreateSQLDateString(DateTime.Now, true) + ", LockedCUID = '" + EscapeQuotes(cuid) + "', LockedTerminal = '" + EscapeQuotes(lockedTerminal) + "' "
                        + " , LastBillIdWhenLocked = " + lastBillIdWhenLocked + " , LastBillTypeWhenLocked = '" + EscapeQuotes(lastBillTypeWhenLocked) + "' where GlobalPOSBillCNId = '" + EscapeQuotes(GlobalPOSBillCNId) + "'";
            DbCommand cmd = SqlDB.GetSqlStringCommand(query);
            // Runs on the web database, not POSDB, so the lock is seen by other stores sharing
            // that database.
            SqlDB.ExecuteNonQuery(cmd);
        }

        public string GetWebCP()
        {
            string CP = "";
            string connectionString = VeldeBex.AppContext.WebConnectionString;
            Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase SqlDB = new Microsoft.Practices.EnterpriseLibrary.Data.Sql.SqlDatabase(connectionString);

            // The catalog name comes from the web connection string, so the existence check looks
            // in that same database's sys.Tables.
            System.Data.SqlClient.SqlConnectionStringBuilder sqlConnectionDetails = new System.Data.SqlClient.SqlConnectionStringBuilder();
            sqlConnectionDetails.ConnectionString = connectionString;
            string webDB = sqlConnectionDetails.InitialCatalog;

            DataSet ds = SqlDB.ExecuteDataSet(System.Data.CommandType.Text, "Select * from " + webDB + ".sys.Tables where name = 'Web_Info'");
            // WebCP is read only when Web_Info exists, so a web database without the table returns
            // an empty string instead of an error. Only the first row is read.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ds = SqlDB.ExecuteDataSet(System.Data.CommandType.Text, "Select WebCP from Web_Info");
                if (ds.Tables[0].Rows.Count > 0)
                    CP = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["WebCP"], "");
            }
            return CP;
        }

        public string GetWebCPInStore()
        {
            // Reads the store-side copy from v_SysInfo. There is no row check, so an empty view
            // throws on Rows[0].
            DataSet dsWebCP = GetDataSet("select WebCP from v_SysInfo");
            return DBValueToCLRConverter.ToString(dsWebCP.Tables[0].Rows[0]["WEBCP"], "");
        }

        public DataSet GetCreditNote_Local(string CNNo, out bool isConnectionSuccessful)
        {
            DataSet ds = null;
            isConnectionSuccessful = true;
            try
            {
                // Only local notes qualify: ISGlobalCN 0 and IsReceived 0. As in the web version,
                // any exception, including a null CNNo failing on Trim, gives false and a null
                // DataSet.
                string query = "select * from v_BillCN where CNNo = @CNNo and ISGlobalCN = 0 and IsReceived = 0";
                DbCommand cmd = POSDB.GetSqlStringCommand(query);
                POSDB.AddInParameter(cmd, "@CNNo", DbType.String, CNNo.Trim());
                ds = POSDB.ExecuteDataSet(cmd);
            }
            catch (Exception)
            {
                isConnectionSuccessful = false;
            }
            return ds;
        }
        #endregion

        #region Reward schemes
        public DataSet GetBarcodeAssortedItemList(string assortmentId)
        {
            // Returns the items included in one promotion assortment, each with its
            // ItemRewardValue, joined on item id.
            string query = @"SELECT i.ItemId, i.Barcode, i.ItemName, pai.ItemRewardValue, i.Cat1, i.Cat2, i.Cat3, i.Cat4, i.Cat5, i.Cat6, pai.AssortmentId FROM V_ITEM i INNER JOIN PromoAssmtInclude pai ON pai.itemid = i.ItemId WHERE pai.AssortmentId = @AssortmentId";
            DbCommand cmd = POSDB.GetSqlStringCommand(query);
            POSDB.AddInParameter(cmd, "@AssortmentId", DbType.String, assortmentId);
            return POSDB.ExecuteDataSet(cmd);
        }

        #endregion

        #region Shared
        public DataSet GetState(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            // Reads the GSTState table with the caller's columns, filter and sort.
            return GetDataSet("GSTState", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetState(string filter)
        {
            // Returns null whatever filter is given.
            return null;
        }

        public bool IsSpStartupHistoryExists()
        {
            string _dataSource;
            string _initialCatalog;
            string _userId;
            string _password;
            // Takes server, user and password from the POSLiteSQL connection string and rebuilds a
            // connection to the Master catalog. It then checks whether sp_StartupHistory exists
            // among Master's procedures. SqlDataAdapter.Fill opens and closes the connection
            // itself.
            string ConnectionString = VeldeBex.AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);

            _dataSource = Convert.ToString(builder.DataSource);
            _initialCatalog = Convert.ToString(builder.InitialCatalog);
            _userId = Convert.ToString(builder.UserID);
             _password = Convert.ToString(builder.Password);
             string strConnectionMaster = "Data Source = " + _dataSource + "; Initial Catalog = Master; User ID = " + _userId + "; Password = " + _password;
            string strSqlProSP = "SELECT * FROM sys.procedures " + 
                                 " WHERE Name = 'sp_StartupHistory'";
            SqlDataAdapter da = new SqlDataAdapter(strSqlProSP, strConnectionMaster);
            DataSet ds = new DataSet();
            da.Fill(ds);
            if (ds.Tables[0].Rows.Count > 0)
                return true;
            return false;
        }

        public void ExecuteSQL(string sql)
        {
            // Runs any statement text on the store database and discards results and row counts.
            DbCommand cmd = POSDB.GetSqlStringCommand(sql);
            POSDB.ExecuteNonQuery(cmd);
        }

        public void ExecuteSQL_MasterDB(string sql)
        {
            string _dataSource;
            string _initialCatalog;
            string _userId;
            string _password;
            // Builds the same Master connection as IsSpStartupHistoryExists. The using block
            // disposes the connection once the statement has run, even if it throws.
            string ConnectionString = VeldeBex.AppContext.CurrentConfiguration.ConnectionStrings.ConnectionStrings["POSLiteSQL"].ConnectionString;
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(ConnectionString);

            _dataSource = Convert.ToString(builder.DataSource);
            _initialCatalog = Convert.ToString(builder.InitialCatalog);
            _userId = Convert.ToString(builder.UserID);
            _password = Convert.ToString(builder.Password);

            string strConnectionMaster = "Data Source = " + _dataSource + "; Initial Catalog = Master; User ID = " + _userId + "; Password = " + _password;
            using (SqlConnection oConnection = new SqlConnection(strConnectionMaster))
            {
                SqlCommand oCmd = new SqlCommand(sql, oConnection);
                oCmd.Connection.Open();
                oCmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region PayInPayOut
        public int InsertPayInOut(int Id,
                    string DocNo,
                    DateTime Docdate,
                    int terminalId, int sessionId, string type,
                    string reasonId, string remarks, decimal amount, DateTime createdOn,
                    int createdBy, DateTime lastModifiedOn,
                    int lastModifiedBy, long dataVersion)
        {
            // Inserts through spPTCBillIns and returns the NewId output. The Id argument is
            // overwritten, not used. type is bound as Int32, so it must be the text of an integer
            // such as "1". A NewId left null would make int.Parse throw.
            string sprocName = "spPTCBillIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(sprocName);
            POSDB.AddInParameter(cmd, "BillNo", DbType.String, DocNo);
            POSDB.AddInParameter(cmd, "BillDate", DbType.DateTime, Docdate);
            POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, terminalId);

            POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, sessionId);
            POSDB.AddInParameter(cmd, "Type", DbType.Int32, type);
            POSDB.AddInParameter(cmd, "ReasonId", DbType.String, reasonId);
            POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);

            POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, amount);
            POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(cmd, "CreatedBy", DbType.Int32, createdBy);
            POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);

            POSDB.ExecuteNonQuery(cmd);

            Id = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
            return Id;

        }


        public int Save(int Id,
                    string DocNo,
                    DateTime Docdate,
                    int terminalId, int sessionId, string type,
                    string reasonId, string remarks, decimal amount, DateTime createdOn,
                    int createdBy, DateTime lastModifiedOn,
                    int lastModifiedBy, long dataVersion)
        {
            string sprocName;
            DbCommand cmd;
            int primaryKey = 0;
            // An Id above zero selects the update procedure spupd and returns Id unchanged; 7
            // updates row 7 and returns 7. Zero or negative inserts through spPTCBillIns, like
            // InsertPayInOut, and returns NewId.
            if (Id > 0)
            {
                sprocName = "spupd";
                cmd = POSDB.GetStoredProcCommand(sprocName);
                POSDB.AddInParameter(cmd, "Id", DbType.Int32, Id);
                POSDB.AddInParameter(cmd, "BillNo", DbType.String, DocNo);
                POSDB.AddInParameter(cmd, "BillDate", DbType.DateTime, Docdate);
                POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, terminalId);

                POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, sessionId);
                POSDB.AddInParameter(cmd, "Type", DbType.Int32, type);
                POSDB.AddInParameter(cmd, "ReasonId", DbType.String, reasonId);
                POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);

                POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, amount);
                // The update fills LastModifiedOn and LastModifiedBy from the createdOn and
                // createdBy arguments.
                POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(cmd, "LastModifiedBy", DbType.Int32, createdBy);

            }
            else
            {
                sprocName = "spIns";
                cmd = POSDB.GetStoredProcCommand(sprocName);
                
                sprocName = "spPTCBillIns";
                cmd = POSDB.GetStoredProcCommand(sprocName);
                POSDB.AddInParameter(cmd, "BillNo", DbType.String, DocNo);
                POSDB.AddInParameter(cmd, "BillDate", DbType.DateTime, Docdate);
                POSDB.AddInParameter(cmd, "TerminalId", DbType.Int32, terminalId);                

                POSDB.AddInParameter(cmd, "POSSessionId", DbType.Int32, sessionId);
                POSDB.AddInParameter(cmd, "Type", DbType.Int32, type);
                POSDB.AddInParameter(cmd, "ReasonId", DbType.String, reasonId);
                POSDB.AddInParameter(cmd, "Remarks", DbType.String, remarks);

                POSDB.AddInParameter(cmd, "Amount", DbType.Decimal, amount);
                POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddInParameter(cmd, "CreatedBy", DbType.Int32, createdBy);                
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            }
            POSDB.ExecuteNonQuery(cmd);

            // The Id > 0 test is repeated after execution so that only the insert branch reads the
            // NewId output.
            if (Id > 0)
                primaryKey = Id;
            else
                primaryKey = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());
            return primaryKey;
        }

        #endregion

        #region POS SMS Tasks

        public DataTable GetSMSGateway()
        {
            // Returns the first table of the result, holding every gateway row.
            string query = "Select * From POSSmsGateway";
            return GetDataSet(query).Tables[0];
        }

        public DataTable GetPOSSMSTasks(string EventShortName)
        {
            // Both sides are lower-cased, so the event match ignores case, and only Active = 1
            // tasks come back. A null EventShortName throws on ToLower.
            string query = string.Format("Select * From POSSMSTasks Where LOWER(EventShortName) = '{0}' And Active = 1", EscapeQuotes(EventShortName.ToLower()));
            return GetDataSet(query).Tables[0];
        }
        public DataTable GetPOSSMSTextAndRecipients(string query)
        {
            // Runs the caller's query text as given and returns only its first table.
            return GetDataSet(query).Tables[0];
        }

        #endregion

        #region
        public DataTable GetMailerConfig()
        {
            // Returns every MailServer row in the first table.
            string query = "select * from MailServer";
            return GetDataSet(query).Tables[0];
        }


        public DataSet GetOveridingOTPSecurityRoleForUser(string userName)
        {
            // Finds the active, non-extinct user with this name whose role includes the
            // OTPOverrideInPOSBill operation, returning UserId and Password. An empty table means
            // the user lacks that operation. The role is matched through the WHERE clause rather
            // than an explicit JOIN.
            string sql = "select u.UserId, u.Password from v_RolemenuOperation r, v_AppUser u "
                                                    + "where r.RoleId = u.RoleId "
                                                    + "and  u.UserName = @UserName "
                                                    + "and u.IsActive = '1' "
                                                    + "and u.ISExtinct = '0' "
                                                    + "and AppOperationShortcode = 'OTPOverrideInPOSBill'";
            DbCommand cmd = POSDB.GetSqlStringCommand(sql);
            POSDB.AddInParameter(cmd, "@UserName", DbType.String, userName);
            return POSDB.ExecuteDataSet(cmd);

        }
        #endregion

        #region TransactionLog
        public DataTable GetEMRConfigDetails()
        {
            // Returns every EMRConfiguration row in the first table.
            string query = "select * from EMRConfiguration";
            return GetDataSet(query).Tables[0];
        }
        #endregion


        #region APIConfiguration

        public DataSet GetAPIConfiguration()
        {
            // Picks the configuration with the latest EffectiveFrom on or before today.
            // convert(date, getdate()) drops the time, so a row dated today already applies, while
            // future-dated rows wait for their day. The result is empty when none qualify.
            string query = "select TOP(1) * FROM  POSApiConfig where EffectiveFrom <= convert(date,getdate()) ORDER BY EffectiveFrom DESC";
            return GetDataSet(query);
        }
        #endregion
    }
}
