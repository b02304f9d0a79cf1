/*
 * Answers whether the current user may run a named report by checking execute rules that this type
 * registers per report name from role lists. AddMemberAuthorizationRulesForType resolves two
 * rights readers from the Unity container, fetches the allowed roles for each report and records
 * them under the same names that CanRunReport later checks. AddObjectAuthorizationRules adds
 * type-level denies for create and get.
 */
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using VeldeBex.Security;
using System.Collections.Generic;
using IXLEDEX.Reporting;
using NPOS.Types.Reporting;
using NPOS.Types.Security;

namespace IXLEDEX.Reporting
{
    public class ReportingModel
     : BusinessObjectBase, IReportingModel
    {
        #region constructors
        protected override void Initialize()
        {
        }
        #endregion

        #region Methods
        public bool CanRunReport(string reportName)
        {
            // The report name is used as the method name here, so only names registered in
            // AddMemberAuthorizationRulesForType can match a rule.
            return this.CanExecuteMethod(reportName);
        }

        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            INPOSModuleRightsReader nposModuleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
            List<string> saleTreeReportAccess = moduleRightsReader.GetGetAllowedRoles("SaleTreeReport");
            List<string> dailySummaryReportAccess = moduleRightsReader.GetGetAllowedRoles("DailySummaryReport");
            List<string> drawerSummaryReportAccess = moduleRightsReader.GetGetAllowedRoles("DrawerSummaryReport");
            List<string> saleStockReportAccess = moduleRightsReader.GetGetAllowedRoles("SaleStockReport");
            List<string> gRAdviceRegisterReportAccess = moduleRightsReader.GetGetAllowedRoles("GRAdviceRegisterReport");
            List<string> settlementReportAccess = moduleRightsReader.GetGetAllowedRoles("SettlementReport");
            List<string> storePerformanceReportAccess = moduleRightsReader.GetGetAllowedRoles("StorePerformanceReport");
            // POSInvoiceReport takes its roles from the POS-specific reader instead of from a
            // lookup by report name.
            List<string> pOSInvoiceReportAccess = nposModuleRightsReader.GetPOSAllowedRoles();

            this.AuthorizationRules.AllowExecute("SaleTreeReport", saleTreeReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("DailySummaryReport", dailySummaryReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("DrawerSummaryReport", drawerSummaryReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("SaleStockReport", saleStockReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("GRAdviceRegisterReport", gRAdviceRegisterReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("SettlementReport", settlementReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("StorePerformanceReport", storePerformanceReportAccess.ToArray());
            this.AuthorizationRules.AllowExecute("POSInvoiceReport", pOSInvoiceReportAccess.ToArray());
            // DrawerSummaryReport is passed to AllowExecute a second time, now with the POS role
            // list; how this combines with its earlier list is decided by AuthorizationRules.
            this.AuthorizationRules.AllowExecute("DrawerSummaryReport", pOSInvoiceReportAccess.ToArray());
        }

        /// <summary>
        /// This override adds no per-instance rules.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Registers type-level denies for creating and getting ReportingModel, each listing
        /// DummyRole's role name as its only entry.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();

            // At Least One Role should be there

            AuthorizationRules.DenyCreate(typeof(ReportingModel), new string[]{DummyRole.RoleName});
            AuthorizationRules.DenyGet(typeof(ReportingModel), new string[]{DummyRole.RoleName});
        }
        #endregion
    }
}
