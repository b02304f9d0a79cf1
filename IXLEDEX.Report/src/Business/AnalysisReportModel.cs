/*
 * Validates the date range of sale analysis report requests, then fetches the report DataSet from
 * the data-access layer and passes it to the common report model, which adds shared report data
 * before the DataSet is returned. Both collaborators are resolved in Initialize, and the query
 * methods use them without null checks. The overloads differ in which filters go to the data layer
 * and in whether the start date is checked against the earliest sale date the data layer reports.
 * Security hooks register a type-level deny-get rule.
 */
using System;
using System.Data;

using NPOS.Types.Analytics;
using NPOS.Types.Security;
using NPOS.Types.Report.Common;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using Common.Types.Analytics;

namespace IXLEDEX.Report.Business
{
    public class AnalysisReportModel : BusinessObjectBase, IAnalysisReportModel
    {
        /// <summary>
        /// Data-access layer that supplies every report DataSet and the earliest sale date; it is
        /// set only in Initialize.
        /// </summary>
        private IAnalysisReportDataAccess _DAL;
        private ICommonReportModel _commonReportModel;
        private const string ModuleShortCode = "Analytics";

        /// <summary>
        /// Resolves both collaborators from the shared Unity container; until this runs, both
        /// fields are null and every query method would throw NullReferenceException.
        /// </summary>
        protected override void Initialize()
        {
            _DAL = Unity.Instance.Resolve<IAnalysisReportDataAccess>();
            _commonReportModel = Unity.Instance.Resolve<ICommonReportModel>();
        }

        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate)
        {
            // Compares calendar days only, so a same-day range such as 18:00 to 09:00 is accepted;
            // only an end day before the start day raises BLLException.
            if (toDate.Date < fromDate.Date)
                throw new BLLException("To date can not be greater than from date.");

            var dsReport = _DAL.GetReportData(reportCategory, reportSubCategory, fromDate, toDate);
            // Modifies the returned DataSet in place, after the data layer fills it and before it
            // reaches the caller.
            _commonReportModel.InjectCommonReportData(dsReport);

            return dsReport;
        }

        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria,string assortmentType)
        {
            // The earliest-sale-date lower bound applies only when item criteria are given; with
            // null criteria, any start date passes this step.
            if (itemCriteria != null)
            {
                DateTime minSaleDate = _DAL.GetMinimumDate();
                // Example: if the earliest sale is 5 Jan, a start of 4 Jan fails with a message
                // showing 5 Jan in the application's short date format, while a start of 5 Jan
                // passes.
                if (fromDate.Date < minSaleDate.Date)
                    throw new BLLException("From should not be less than " + minSaleDate.ToString(VeldeBex.AppContext.ShortDateFormat) + ".");
            }

            if (toDate.Date < fromDate.Date)
                throw new BLLException("To date can not be greater than from date.");

            var dsReport = _DAL.GetReportData(reportCategory, reportSubCategory, fromDate, toDate, itemCriteria,assortmentType);
            _commonReportModel.InjectCommonReportData(dsReport);

            return dsReport;
        }

        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, SiteParam siteCriteria, string assortmentType)
        {
            // Unlike the item overloads, this overload always checks the lower bound, which costs
            // a data-layer call on every request.
            DateTime minSaleDate = _DAL.GetMinimumDate();
            if (fromDate.Date < minSaleDate.Date)
                throw new BLLException("From should not be less than " + minSaleDate.ToString(VeldeBex.AppContext.ShortDateFormat) + ".");

            if (toDate.Date < fromDate.Date)
                throw new BLLException("To date can not be greater than from date.");

            var dsReport = _DAL.GetReportData(reportCategory, reportSubCategory, fromDate, toDate, siteCriteria,assortmentType);
            _commonReportModel.InjectCommonReportData(dsReport);

            return dsReport;
        }

        public DataSet GetReportData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate, ItemCriteriaParam itemCriteria, SiteParam siteparam, string assortmentType)
        {
            // Same conditional lower-bound check as the item-only overload; site criteria alone do
            // not trigger it.
            if (itemCriteria != null)
            {
                DateTime minSaleDate = _DAL.GetMinimumDate();
                if (fromDate.Date < minSaleDate.Date)
                    throw new BLLException("From should not be less than " + minSaleDate.ToString(VeldeBex.AppContext.ShortDateFormat) + ".");
            }

            if (toDate.Date < fromDate.Date)
                throw new BLLException("To date can not be greater than from date.");

            var dsReport = _DAL.GetReportData(reportCategory, reportSubCategory, fromDate, toDate, itemCriteria, siteparam, assortmentType);
            _commonReportModel.InjectCommonReportData(dsReport);

            return dsReport;
        }

        /// <summary>
        /// Returns the data-layer result directly, with no date validation and no common report
        /// data injected.
        /// </summary>
        public DataSet GetStructureData(string reportCategory, string reportSubCategory, DateTime fromDate, DateTime toDate)
        {
            return _DAL.GetStructureData(reportCategory, reportSubCategory, fromDate, toDate);
        }

        /// <summary>
        /// Fixed values that identify this model's report; they do not depend on the arguments of
        /// any query.
        /// </summary>
        public string ReportCategory
        {
            get { return "Sale"; }
        }

        public string ReportName
        {
            get { return "Sale Analysis"; }
        }

        #region Security
        protected override void AddMemberAuthorizationRulesForType()
        {
            var moduleRightsReader = Unity.Instance.Resolve<IModuleRightsReader>();
            var nposModuleRightsReader = Unity.Instance.Resolve<INPOSModuleRightsReader>();
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Static registration that denies Get on this type for the role named by
        /// VeldeBex.Security.DummyRole.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            VeldeBex.Security.AuthorizationRules.DenyGet(typeof(AnalysisReportModel), new string[] { VeldeBex.Security.DummyRole.RoleName });
        }
        #endregion
    }
}
