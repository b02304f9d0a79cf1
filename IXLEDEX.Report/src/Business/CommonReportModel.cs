/*
 * Supplies the shared header data that report DataSets carry. GetGlobalSettings builds a one-row
 * GlobalSettings table from several sources: the base currency, the store record, the terminal
 * named by this machine, its stock point, the signed-in user, and the application's number and
 * date formats. InjectCommonReportData adds that table to a caller's DataSet, and each report
 * model calls it after loading its own data. Every call runs the POSInvoiceReport execute check,
 * which therefore also gates each report routed through here.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using NPOS.Types.Report;
using Microsoft.Practices.Unity;
using NPOS.Types.Report.Common;

using NPOS.Types.Currency;
using IXLEDEX.Security.Business;
using NPOS.Types.MyStore;
using NPOS.Types.Terminal;
using NPOS.Types.StockPoint;
using CommonReportData = NPOS.Types.Reporting.CommonReportData;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Report.Business
{
    [Serializable]
    public class CommonReportModel : BusinessObjectBase, ICommonReportModel
    {
        private IPOSReportDataAccess _DAL;
        private const string ModuleShortCode = "Report";

        protected override void Initialize()
        {
            _DAL = UnityContainerExtensions.Resolve<IPOSReportDataAccess>(Unity.Instance);
        }

        public CommonReportData.GlobalSettingsDataTable GetGlobalSettings()
        {
            
            // The same right is required whichever report is being built, because
            // InjectCommonReportData routes every report through this method.
            if (!CanExecuteMethod("POSInvoiceReport"))
                throw new BLLException(string.Format("User is not authorized to run POS Invoice Report."));

            CurrencyInfo currencyInfo = CurrencyInfo.GetBaseCurrency();
            MyStoreInfo myStoreInfo = MyStoreInfo.Get();
            // The terminal is looked up by Environment.MachineName, so the terminal and stock
            // point values describe the machine this code runs on.
            TerminalInfo terminalInfo = TerminalInfo.Get(Environment.MachineName);
            StockPointInfo stockPointInfo;
            // When the terminal has no POS stock point, -1 is passed to StockPointInfo.Get. The
            // fetched record is then not copied into the row; both stock point columns are set
            // null below instead.
            if (terminalInfo.POSStockPointId != null)
            {
                stockPointInfo = StockPointInfo.Get((int)terminalInfo.POSStockPointId);
            }
            else
            {
                stockPointInfo = StockPointInfo.Get(-1);
            }

            CommonReportData.GlobalSettingsDataTable dtGlobalSettings = new CommonReportData.GlobalSettingsDataTable();
            CommonReportData.GlobalSettingsRow settingsRow = dtGlobalSettings.NewGlobalSettingsRow();

            // Number and date formats come from AppContext rather than from the store record.
            settingsRow.AmountFormat = AppContext.NumberFormatAmount;
            settingsRow.BaseCurrencyId = currencyInfo.CurrencyId;
            settingsRow.BaseCurrencyName = currencyInfo.CurrencyName;
            settingsRow.BaseCurrencyShortCode = currencyInfo.ShortCode;
            settingsRow.BaseCurrencySymbol = currencyInfo.Symbol;
            settingsRow.CurrentDate = AppContext.CurrentDate;
            if (terminalInfo.POSStockPointId != null)
            {
                settingsRow.CurrentPOSStockPointId = stockPointInfo.StockPointId;
                settingsRow.CurrentPOSStockPointName = stockPointInfo.StockPointName;
            }
            else
            {
                settingsRow.SetCurrentPOSStockPointIdNull();
                settingsRow.SetCurrentPOSStockPointNameNull();
            }
            settingsRow.CurrentTerminalId = terminalInfo.TerminalId;
            settingsRow.CurrentTerminalName = terminalInfo.TerminalName;
            // AppContext.User is cast to NPOSUser on each of these lines, so any other principal
            // type makes the cast throw InvalidCastException.
            settingsRow.CurrentUserFullName = ((NPOSUser)AppContext.User).UserFullName;
            settingsRow.CurrentUserId = ((NPOSUser)AppContext.User).UserId.Value;
            settingsRow.CurrentUserName = ((NPOSUser)AppContext.User).Name;
            settingsRow.CurrentUserRoleName = ((NPOSUser)AppContext.User).RoleName;
            settingsRow.LongDateFormat = AppContext.LongDateFormat;
            settingsRow.LongDateTimeFormat = AppContext.LongDateTimeFormat;
            settingsRow.CompanyAddress = myStoreInfo.Address;
            settingsRow.CompanyCity = myStoreInfo.City;
            settingsRow.CompanyContactPerson = myStoreInfo.ContactPerson;
            settingsRow.CompanyCountry = myStoreInfo.Country;
            // Optional dates go through the typed Set...Null methods, because a typed DataRow date
            // column cannot be assigned a C# null.
            if (myStoreInfo.CSTDate != null)
                settingsRow.CompanyCSTDate = (DateTime)myStoreInfo.CSTDate;
            else
                settingsRow.SetCompanyCSTDateNull();
            settingsRow.CompanyCSTNo = myStoreInfo.CSTNo;
            settingsRow.CompanyCUID = myStoreInfo.CUID;
            settingsRow.CompanyDistrict = myStoreInfo.District;
            settingsRow.CompanyEmail1 = myStoreInfo.Email1;
            settingsRow.CompanyEmail2 = myStoreInfo.Email2;
            settingsRow.CompanyFax = myStoreInfo.Fax;
            settingsRow.CompanyId = myStoreInfo.StoreId;
            if (myStoreInfo.LSTDate != null)
                settingsRow.CompanyLSTDate = (DateTime)myStoreInfo.LSTDate;
            else
                settingsRow.SetCompanyLSTDateNull();
            settingsRow.CompanyLSTNo = myStoreInfo.LSTNo;
            settingsRow.CompanyMobile = myStoreInfo.Mobile;
            settingsRow.CompanyModeOfOperation = myStoreInfo.ModeOfOperation;
            settingsRow.CompanyName = myStoreInfo.StoreName;
            settingsRow.CompanyOfficePhone1 = myStoreInfo.OfficePhone1;
            settingsRow.CompanyOfficePhone2 = myStoreInfo.OfficePhone2;
            settingsRow.CompanyOfficePhone3 = myStoreInfo.OfficePhone3;
            settingsRow.CompanyOperationStartDate = myStoreInfo.OperationStartDate;
            settingsRow.CompanyParentCUID = myStoreInfo.ParentCUID;
            settingsRow.CompanyParentName = myStoreInfo.ParentName;
            settingsRow.CompanyPIN = myStoreInfo.Pin;
            settingsRow.CompanyResidencePhone = myStoreInfo.ResidencePhone;
            settingsRow.CompanyShortName = myStoreInfo.ShortName;
            settingsRow.CompanySiteKey = myStoreInfo.SiteKey;
            settingsRow.CompanySQFTSize = myStoreInfo.SQFTSize;
            settingsRow.CompanyStartDate = myStoreInfo.StartDate;
            settingsRow.CompanyState = myStoreInfo.State;
            settingsRow.CompanySTDCode = myStoreInfo.STD;
            settingsRow.CompanyTargetSales = myStoreInfo.TargetSales;
            settingsRow.CompanyTaxGroup = myStoreInfo.TaxGroup;
            settingsRow.CompanyWebSite = myStoreInfo.WebSite;
            settingsRow.QuantityFormat = AppContext.NumberFormatQuantity;
            settingsRow.RateFormat = AppContext.NumberFormatRate2Decimal;
            settingsRow.StandardDateFormat = AppContext.ShortDateFormat;
            settingsRow.StandardDateTimeFormat = AppContext.ShortDateTimeFormat;

            // The table holds exactly one row for each call.
            dtGlobalSettings.AddGlobalSettingsRow(settingsRow);

            return dtGlobalSettings;
        }

        /// <summary>
        /// A fresh table is built on every call, so a second call on the same DataSet throws
        /// DuplicateNameException, since a DataSet rejects two tables with the same name.
        /// </summary>
        public void InjectCommonReportData(DataSet dstTargetDataSet)
        {
            CommonReportData.GlobalSettingsDataTable dtGlobalSettings = this.GetGlobalSettings();
            dstTargetDataSet.Tables.Add(dtGlobalSettings);
        }
     
        /// <summary>
        /// No execute rules are registered for this type, although GetGlobalSettings checks
        /// POSInvoiceReport.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
            
        }

        /// <summary>
        /// The only object rule registered here denies Get on this type to DummyRole.RoleName, and
        /// no roles are granted Get in this method.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            
            IModuleRightsReader moduleRightReader = UnityContainerExtensions.Resolve<IModuleRightsReader>(Unity.Instance);
           

            AuthorizationRules.DenyGet(typeof(CommonReportModel), DummyRole.RoleName);
        }
    }
}
