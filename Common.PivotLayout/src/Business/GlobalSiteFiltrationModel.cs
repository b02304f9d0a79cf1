using Common.Types.Analytics;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using static VeldeBex.Utilities;
using Microsoft.Practices.Unity;
using System.Data;
using System.Linq;
using static Common.Types.Analytics.GlobalSiteFiltrationDataSet;

namespace Common.PivotLayout.Business
{
    /// <summary>
    /// The business object for <see cref="GlobalSiteFiltrationModel"/>
    /// </summary>
    public class GlobalSiteFiltrationModel : RootBusinessObjectBase, IGlobalSiteFiltrationModel
    {
        /// <summary>
        /// The unique code name across the UI and confugration settings for this module
        /// </summary>
        private const string ModuleShortCode = "GlobalSiteFiltration";
        
        /// <summary>
        /// Reference to the current concrete data access layer instance for this module.
        /// This is retrieved from the Unity container and is specific to the target database engine and version.
        /// </summary>
        private IGlobalSiteFiltrationDataAccess _DAL;

        private GlobalSiteFiltrationDataSet.SiteDataTable _dtSites;

        #region Initialization

        /// <summary>
        /// Instantiate class variables etc
        /// The DAL is retrieved from a Dependency Injection container using the Unity framework
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _DAL = VeldeBex.Unity.Instance.Resolve<IGlobalSiteFiltrationDataAccess>();
            _dtSites = new GlobalSiteFiltrationDataSet.SiteDataTable();
        }

        #endregion

        #region Public members

        /// <summary>
        /// Central collection of data
        /// </summary>
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        public GlobalSiteFiltrationDataSet.SiteDataTable Sites
        {
                get
                {
                    return GetProperty("Sites", _dtSites, null);
                }
                set
                {
                    SetProperty("Sites", ref _dtSites, value);
                }
        }

        #endregion

        #region Authorization
        /// <summary>
        /// Adds authorization rules for each property or method
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        /// <summary>
        /// Adds authorization rules for each property or method with explcit roles per instance of the business object
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        /// <summary>
        /// Adds authorization rules for the object
        /// </summary>
        protected new static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader securityProvider = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();

            // All three denials name only the dummy role, so they keep no real role out. The
            // resolved rights reader is not used in this method.
            AuthorizationRules.DenyCreate(typeof(GlobalSiteFiltrationModel), DummyRole.RoleName);
            AuthorizationRules.DenyGet(typeof(GlobalSiteFiltrationModel), DummyRole.RoleName);
            AuthorizationRules.DenyEdit(typeof(GlobalSiteFiltrationModel), DummyRole.RoleName);
        }
        #endregion

        #region Data Access

        /// <summary>
        ///Called by BusinessObjectDataSource or when this business object triggers to retrieve itself
        /// </summary>
        /// <param name="criteria">The search criteria</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            // The new table created here is replaced two lines down by the criteria's own table;
            // only that one is used. A criteria object that is not a GlobalSiteFiltrationCriteria
            // makes the cast yield null and the property access throw.
            var promotionCalendarInfo = new GlobalSiteFiltrationDataSet.SiteDataTable() as GlobalSiteFiltrationDataSet.SiteDataTable;
            GlobalSiteFiltrationDataSet.SiteRow[] rows = null;
            promotionCalendarInfo = (criteria as GlobalSiteFiltrationCriteria).SiteDataTable;

            using (BusinessCodeContext)
            {
                // Sites are reloaded in full on every call, so any earlier selection is lost
                // unless the criteria carries it back in its own table.
                _dtSites = _DAL.GetSites();
                if (promotionCalendarInfo != null)
                {
                    rows = promotionCalendarInfo.Select("SITECODE IS NOT NULL") as GlobalSiteFiltrationDataSet.SiteRow[];
                    foreach (GlobalSiteFiltrationDataSet.SiteRow row in rows)
                    {
                        // SITECODE is joined into the filter unquoted, so it must compare as a
                        // number. A code missing from the fresh site list leaves siteRows empty
                        // and its selection is skipped.
                        var siteRows = _dtSites.Select("SITECODE = " + row.SITECODE) as GlobalSiteFiltrationDataSet.SiteRow[];
                        if (siteRows != null && siteRows.Length > 0)
                            siteRows[0].SELECTED = row.SELECTED;
                    }
                    // Accepting changes makes the copied selections look like loaded data, so they
                    // are not reported as pending edits.
                    _dtSites.AcceptChanges();
                    
                    
                }
                
            }
 
        }

        /// <summary>
        /// Wraps the untyped table from the data layer in a typed criteria table for binding. The
        /// first table allocated for dataSetFilter is replaced at once by the call result.
        /// </summary>
        public GlobalSiteFiltrationDataSet.FilterCriteriaInfoDataTable GetUserDefinedCriteria()
        {
            var dtFilter = new GlobalSiteFiltrationDataSet.FilterCriteriaInfoDataTable() as GlobalSiteFiltrationDataSet.FilterCriteriaInfoDataTable;
            var dataSetFilter = new DataTable();

            dataSetFilter = _DAL.GetUserDefinedCriteria();
            BuildTypedDataTable(dtFilter, dataSetFilter);
            return dtFilter;
        }

        public bool IsCriteriaNameExist(string CriteriaName)
        {         
            return _DAL.IsCriteriaNameExist(CriteriaName);
        }

        /// <summary>
        /// Returns whatever the data layer returns for the saved set; the model adds no checks of
        /// its own.
        /// </summary>
        public int SaveCriteria(DataSet CriteriaSet, CriteriaType assortmentType)
        {
            return _DAL.SaveCriteria(CriteriaSet, assortmentType);
        }
        
        public void DeleteCriteria(int criteriaId)
        {
            _DAL.DeleteCriteria(criteriaId);            
        }

        public GlobalSiteFiltrationDataSet.SiteDataTable GetSites(int siteCode)
        {
            return _DAL.GetSites(siteCode);
        }

        public DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
            return _DAL.GetUserDefinedCriteriaSet(criteriaCode, assortmentType);
        }
        #endregion
    }
}
