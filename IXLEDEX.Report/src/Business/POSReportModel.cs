/*
 * Serves point-of-sale report data for a drawer session, an invoice and a day's settlement. Each
 * is fetched from the data-access layer, and shared report data is injected through the common
 * report model before it is returned. The drawer-summary and settlement methods first check
 * execute rights by rule name and throw BLLException when denied. Role lists for these rules are
 * read from rights readers when the rules are registered.
 */
using NPOS.Types.Report;
using System;
using VeldeBex.Core;
using NPOS.Types.Report.POS;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using NPOS.Types.Security;
using NPOS.Types.Report.Common;

namespace IXLEDEX.Report.Business
{
    public class POSReportModel : BusinessObjectBase, IPOSReportModel
    {
        private IPOSReportDataAccess _DAL;
        /// <summary>
        /// Module code passed to the rights reader to look up which roles may get this object.
        /// </summary>
        private const string ModuleShortCode = "POS";
        private ICommonReportModel _commonReportModel;

        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IPOSReportDataAccess>();
            _commonReportModel = VeldeBex.Unity.Instance.Resolve<ICommonReportModel>();
        }

        public DrawerSummaryReportData GetDrawerSummaryReportData(int sessionId)
        {
            // Checks the execute rule registered under this name; its role list is set in
            // AddMemberAuthorizationRulesForType.
            if (!CanExecuteMethod("DrawerSummaryReport"))
                throw new BLLException(String.Format("User is not authorized to run Drawer Summary Report."));

            var _dsReport = _DAL.GetDrawerSummaryReportData(sessionId);
            _commonReportModel.InjectCommonReportData(_dsReport);

            return _dsReport;
        }

        public POSDefaultInvoiceData GetInvoiceReportData(int invoiceId)
        {
            // No CanExecuteMethod check precedes this fetch, unlike the other two report methods.
            var _dsReport = _DAL.GetInvoiceReportData(invoiceId);
            _commonReportModel.InjectCommonReportData(_dsReport);

            return _dsReport;
        }

        public SettlementSummaryReportData GetSettlementSummaryReportdata(DateTime date)
        {
            // Checks execute rights under the rule name "SettlementReport", which is a different
            // rule from the drawer summary's.
            if (!CanExecuteMethod("SettlementReport"))
                throw new BLLException(String.Format("User is not authorized to run Settlement Report."));

            var _dsReport = _DAL.GetSettlementReportData(date);
            _commonReportModel.InjectCommonReportData(_dsReport);

            return _dsReport;
        }

        #region Security
        protected override void AddMemberAuthorizationRulesForType()
        {
            var nposModuleRightsReader = VeldeBex.Unity.Instance.Resolve<INPOSModuleRightsReader>();

            // Roles the point-of-sale rights reader allows, converted to an array when the execute
            // rule is added.
            var posAllowedRole = nposModuleRightsReader.GetPOSAllowedRoles();

            base.AuthorizationRules.AllowExecute("DrawerSummaryReport", posAllowedRole.ToArray());
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        protected static void AddObjectAuthorizationRules()
        {
            var moduleRightsReader = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            // Roles allowed to get objects of the POS module, looked up by ModuleShortCode; the
            // method is static, so the rule applies to the type rather than to an instance.
            var getAllowedRoles = moduleRightsReader.GetGetAllowedRoles(ModuleShortCode);

            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(POSReportModel), getAllowedRoles.ToArray());
        }
        #endregion
    }
}
