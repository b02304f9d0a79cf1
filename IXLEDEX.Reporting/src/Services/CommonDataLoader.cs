/*
 * Assembles the shared CommonReportData dataset that reports bind to. It holds one global-settings
 * row built from base currency, store, terminal, stock point, current user and format settings,
 * every row of the v_Store view, and the header/footer rows for one category. Get creates a fresh
 * dataset and records the category in a static field before calling the three loaders in turn. The
 * header/footer loader reads that field rather than taking a parameter, so the category must be
 * set before it runs.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Reporting;

using IXLEDEX.Reporting;

namespace IXLEDEX.Reporting.Services
{
    public static class CommonDataLoader
    {
        /// <summary>
        /// Holds the dataset built by the latest call to Get; each call replaces it with a new
        /// instance, so tables start empty and rows never carry over from an earlier call.
        /// </summary>
        private static NPOS.Types.Reporting.CommonReportData _commonReportData;

        static public NPOS.Types.Reporting.CommonReportData Get(string category)
        {
            _commonReportData = new NPOS.Types.Reporting.CommonReportData();
            // Must be assigned before LoadCustomHeaderFooterDataTable runs, because that loader
            // builds its filter from this field.
            _category = category;
            LoadGlobalSettings(_commonReportData.GlobalSettings);
            LoadStoreDataTable(_commonReportData.v_Store);
            LoadCustomHeaderFooterDataTable(_commonReportData.ReportHeaderFooter);
            return _commonReportData;
        }

        static private void LoadGlobalSettings(NPOS.Types.Reporting.CommonReportData.GlobalSettingsDataTable dtblGlobalSettings)
        {
            #region POInitialize retrieve global settings values
            NPOS.Types.Currency.CurrencyInfo currencyInfo = NPOS.Types.Currency.CurrencyInfo.GetBaseCurrency();
            NPOS.Types.MyStore.MyStoreInfo storeInfo = NPOS.Types.MyStore.MyStoreInfo.Get();
            // The terminal is found by this computer's machine name, and its optional stock point
            // id decides which stock point is loaded.
            NPOS.Types.Terminal.TerminalInfo terminalInfo = NPOS.Types.Terminal.TerminalInfo.Get(System.Environment.MachineName);
            NPOS.Types.StockPoint.StockPointInfo posStockPointInfo;
            // Without a stock point id, -1 is still looked up, but that result is never written to
            // the row: the later branch tests the same HasValue and stores nulls instead.
            if (terminalInfo.POSStockPointId.HasValue)
                posStockPointInfo = NPOS.Types.StockPoint.StockPointInfo.Get(terminalInfo.POSStockPointId.Value);
            else
                posStockPointInfo = NPOS.Types.StockPoint.StockPointInfo.Get(-1);

            #endregion
            NPOS.Types.Reporting.CommonReportData.GlobalSettingsRow row = dtblGlobalSettings.NewGlobalSettingsRow();
            row.AmountFormat = VeldeBex.AppContext.NumberFormatAmount;
            row.BaseCurrencyId = currencyInfo.CurrencyId;
            row.BaseCurrencyName = currencyInfo.CurrencyName;
            row.BaseCurrencyShortCode = currencyInfo.ShortCode;
            row.BaseCurrencySymbol = currencyInfo.Symbol;
            row.CurrentDate = VeldeBex.AppContext.CurrentDate;
            if (terminalInfo.POSStockPointId.HasValue)
            {
                row.CurrentPOSStockPointId = posStockPointInfo.StockPointId;
                row.CurrentPOSStockPointName = posStockPointInfo.StockPointName;
            }
            else
            {
                row.SetCurrentPOSStockPointIdNull();
                row.SetCurrentPOSStockPointNameNull();
            }
            row.CurrentTerminalId = terminalInfo.TerminalId;
            row.CurrentTerminalName = terminalInfo.TerminalName;
            // AppContext.User is cast to NPOSUser for each of these four fields; any other user
            // type makes the cast throw, and then no row is added.
            row.CurrentUserFullName = ((IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).UserFullName;
            row.CurrentUserId = ((BusinessUserBase)(IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).UserId.Value;
            row.CurrentUserName = ((BusinessUserBase)(IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).Name;
            row.CurrentUserRoleName = ((IXLEDEX.Security.Business.NPOSUser)VeldeBex.AppContext.User).RoleName;
            row.LongDateFormat = VeldeBex.AppContext.LongDateFormat;
            row.LongDateTimeFormat = VeldeBex.AppContext.LongDateTimeFormat;

            row.CompanyAddress = storeInfo.Address;
            row.CompanyCity = storeInfo.City;
            row.CompanyContactPerson = storeInfo.ContactPerson;
            row.CompanyCountry = storeInfo.Country;
            // Nullable store dates become DBNull through the typed row's Set...Null methods, since
            // these DateTime columns cannot take a null directly.
            if (storeInfo.CSTDate.HasValue)
                row.CompanyCSTDate = storeInfo.CSTDate.Value;
            else
                row.SetCompanyCSTDateNull();
            row.CompanyCSTNo = storeInfo.CSTNo;
            row.CompanyCUID = storeInfo.CUID;
            row.CompanyDistrict = storeInfo.District;
            row.CompanyEmail1 = storeInfo.Email1;
            row.CompanyEmail2 = storeInfo.Email2;
            row.CompanyFax = storeInfo.Fax;
            row.CompanyId = storeInfo.StoreId;
            if (storeInfo.LSTDate.HasValue)
                row.CompanyLSTDate = storeInfo.LSTDate.Value;
            else
                row.SetCompanyLSTDateNull();
            row.CompanyLSTNo = storeInfo.LSTNo;
            row.CompanyMobile = storeInfo.Mobile;
            row.CompanyModeOfOperation = storeInfo.ModeOfOperation;
            row.CompanyName = storeInfo.StoreName;
            row.CompanyOfficePhone1 = storeInfo.OfficePhone1;
            row.CompanyOfficePhone2 = storeInfo.OfficePhone2;
            row.CompanyOfficePhone3 = storeInfo.OfficePhone3;
            row.CompanyOperationStartDate = storeInfo.OperationStartDate;
            row.CompanyParentCUID = storeInfo.ParentCUID;
            row.CompanyParentName = storeInfo.ParentName;
            row.CompanyPIN = storeInfo.Pin;
            row.CompanyResidencePhone = storeInfo.ResidencePhone;
            row.CompanyShortName = storeInfo.ShortName;
            row.CompanySiteKey = storeInfo.SiteKey;
            row.CompanySQFTSize = storeInfo.SQFTSize;
            row.CompanyStartDate = storeInfo.StartDate;
            row.CompanyState = storeInfo.State;
            row.CompanySTDCode = storeInfo.STD;
            row.CompanyTargetSales = storeInfo.TargetSales;
            row.CompanyTaxGroup = storeInfo.TaxGroup;
            row.CompanyWebSite = storeInfo.WebSite;

            row.QuantityFormat = VeldeBex.AppContext.NumberFormatQuantity;
            row.RateFormat = VeldeBex.AppContext.NumberFormatRate2Decimal;
            row.StandardDateFormat = VeldeBex.AppContext.ShortDateFormat;
            row.StandardDateTimeFormat = VeldeBex.AppContext.ShortDateTimeFormat;

            // The row joins the table only after every column is set, giving exactly one
            // global-settings row per call to Get.
            dtblGlobalSettings.AddGlobalSettingsRow(row);
        }

        static private void LoadStoreDataTable(NPOS.Types.Reporting.CommonReportData.v_StoreDataTable dtblStore)
        {
            DataAccess.ReportDataAccess dataAccess = new DataAccess.ReportDataAccess();
            // Every column and row of the v_Store view is read, and the first result table is
            // copied into the typed store table.
            System.Data.DataSet ds = dataAccess.GetDataSet("SELECT * FROM v_Store");
            Utilities.BuildTypedDataTable(dtblStore, ds.Tables[0]);
        }
        static private void LoadCustomHeaderFooterDataTable(NPOS.Types.Reporting.CommonReportData.ReportHeaderFooterDataTable dtblCustomHeaderFooter)
        {
            DataAccess.ReportDataAccess dataAccess = new DataAccess.ReportDataAccess();

            // Single quotes are doubled so the value stays inside the SQL string literal, for
            // example Men's becomes Men''s. A null category is treated as empty and matches rows
            // whose Category is an empty string.
            string safeCategory = (_category ?? "").Replace("'", "''");
            System.Data.DataSet ds = dataAccess.GetDataSet("SELECT * FROM ReportHeaderFooter Where Category ='" + safeCategory + "'");
            Utilities.BuildTypedDataTable(dtblCustomHeaderFooter, ds.Tables[0]);
        }
/// <summary>
/// Category from the latest Get call, shared by all callers because it is static; it starts as an
/// empty string.
/// </summary>
static string _category = "";

    }
}
