/*
 * Business object behind the global assortment filter that hands each request to an
 * IGlobalAssortmentFiltrationDataAccess resolved from Unity in Initialize, so Initialize has to
 * run first. Product hierarchy lookups cascade: sections are fetched for chosen divisions,
 * departments for divisions and sections, and articles for all three, so a caller works down from
 * GetDivision. Flat lookup lists cover six category tables and six description tables. Saved
 * filter criteria can be saved, listed, loaded, checked by name and deleted by id. Two methods
 * turn raw DataTables into typed ones, and the barcode result reuses one table held by the object.
 */
using Common.Types.Analytics;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;
using System.Data;

namespace Common.PivotLayout.Business
{
    public class GlobalAssortmentFiltrationModel : RootBusinessObjectBase, IGlobalAssortmentFiltrationModel
    {
        #region Fields
        private const string ModuleShortCode = "PivotLayoutManager";
        /// <summary>
        /// Set in Initialize and used by every public method below; calling any of them before
        /// Initialize dereferences null.
        /// </summary>
        private IGlobalAssortmentFiltrationDataAccess _DAL;
        private IGlobalSiteFiltrationDataAccess _DALSite;

        /// <summary>
        /// One typed barcode table per object, created in Initialize and refilled on each
        /// GetBarcodeList call; callers receive this same instance, not a copy.
        /// </summary>
        private GlobalAssortmentFiltrationDataSet.BarcodeListDataTable _dtBarcodeList = null;

        #endregion
        /// <summary>
        /// Initialize
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _DAL = Unity.Instance.Resolve<IGlobalAssortmentFiltrationDataAccess>();
            _dtBarcodeList = new GlobalAssortmentFiltrationDataSet.BarcodeListDataTable();
        }

        #region Authorization Rules
        /// <summary>
        /// AddMemberAuthorizationRulesForType
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }
        /// <summary>
        /// AddMemberAuthorizationRulesForInstance
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }
        /// <summary>
        /// AddObjectAuthorizationRules
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader rightsMgr = Unity.Instance.Resolve<IModuleRightsReader>();
            // Denies create, get and edit on this type to the role named by DummyRole.RoleName;
            // the member-level hooks above add no rules.
            AuthorizationRules.DenyCreate(typeof(GlobalAssortmentFiltrationModel), DummyRole.RoleName);
            AuthorizationRules.DenyGet(typeof(GlobalAssortmentFiltrationModel), DummyRole.RoleName);
            AuthorizationRules.DenyEdit(typeof(GlobalAssortmentFiltrationModel), DummyRole.RoleName);
        }
        #endregion
        /// <summary>
        /// GetAssortmentComponents
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.AssortmentComponentsDataTable GetAssortmentComponents()
        {
            return _DAL.GetAssortmentComponents();
        }
        /// <summary>
        /// GetDSDAssortmentMap
        /// </summary>
        /// <returns></returns> 
        public GlobalAssortmentFiltrationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap()
        {
            return _DAL.GetDSDAssortmentMap();
        }
        /// <summary>
        /// GetDivision
        /// </summary>
        /// <returns></returns>
        public GlobalAssortmentFiltrationDataSet.DivisionDataTable GetDivision()
        {
            return _DAL.GetDivision();
        }

        /// <summary>
        /// The division table is handed to the data layer to restrict which sections come back.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.SectionDataTable GetSection(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions)
        {
            return _DAL.GetSection(divisions);
        }

        /// <summary>
        /// Departments depend on both upper levels, so the division and section tables from the
        /// earlier calls are passed together.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.DepartmentDataTable GetDepartment(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, GlobalAssortmentFiltrationDataSet.SectionDataTable sections)
        {
            return _DAL.GetDepartment(divisions, sections);
        }
        /// <summary>
        /// Articles are narrowed by all three upper levels, so the division, section and department
        /// tables are passed as a set.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.ArticleDataTable GetArticle(GlobalAssortmentFiltrationDataSet.DivisionDataTable divisions, 
                                                                            GlobalAssortmentFiltrationDataSet.SectionDataTable sections, 
                                                                            GlobalAssortmentFiltrationDataSet.DepartmentDataTable departments)
        {
            return _DAL.GetArticle(divisions, sections, departments);
        }

        /// <summary>
        /// Category1 to Category6 and Description1 to Description6 take no input; each returns its
        /// own typed table straight from the data layer.
        /// </summary>
        public GlobalAssortmentFiltrationDataSet.Category1DataTable GetCategory1()
        {
            return _DAL.GetCategory1();
        }
        public GlobalAssortmentFiltrationDataSet.Category2DataTable GetCategory2()
        {
            return _DAL.GetCategory2();
        }
        public GlobalAssortmentFiltrationDataSet.Category3DataTable GetCategory3()
        {
            return _DAL.GetCategory3();
        }
        public GlobalAssortmentFiltrationDataSet.Category4DataTable GetCategory4()
        {
            return _DAL.GetCategory4();
        }
        public GlobalAssortmentFiltrationDataSet.Category5DataTable GetCategory5()
        {
            return _DAL.GetCategory5();
        }
        public GlobalAssortmentFiltrationDataSet.Category6DataTable GetCategory6()
        {
            return _DAL.GetCategory6();
        }
        public GlobalAssortmentFiltrationDataSet.Description1DataTable GetDescription1()
        {
            return _DAL.GetDescription1();
        }
        public GlobalAssortmentFiltrationDataSet.Description2DataTable GetDescription2()
        {
            return _DAL.GetDescription2();
        }
        public GlobalAssortmentFiltrationDataSet.Description3DataTable GetDescription3()
        {
            return _DAL.GetDescription3();
        }
        public GlobalAssortmentFiltrationDataSet.Description4DataTable GetDescription4()
        {
            return _DAL.GetDescription4();
        }
        public GlobalAssortmentFiltrationDataSet.Description5DataTable GetDescription5()
        {
            return _DAL.GetDescription5();
        }
        public GlobalAssortmentFiltrationDataSet.Description6DataTable GetDescription6()
        {
            return _DAL.GetDescription6();
        }


        /// <summary>
        /// Saves the whole criteria set under the given type and returns the data layer's int
        /// result unchanged.
        /// </summary>
        public int SaveCriteria(System.Data.DataSet CriteriaSet, CriteriaType assortmentType)
        {
            return _DAL.SaveCriteria(CriteriaSet, assortmentType);
        }

        public GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable GetUserDefinedCriteria()
        {
            // A fresh typed table is made on every call, so a table returned by an earlier call is
            // not touched.
            GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable dtblFilterCriteria = new GlobalAssortmentFiltrationDataSet.FilterCriteriaInfoDataTable();
            DataTable dt = new DataTable();
            dt =   _DAL.GetUserDefinedCriteria();
            // The raw table from the data layer and the empty typed table are passed to
            // Utilities.BuildTypedDataTable, and the typed table is what is returned.
            Utilities.BuildTypedDataTable(dtblFilterCriteria, dt);
            return dtblFilterCriteria;
        }

        /// <summary>
        /// This overload takes the type as a string and returns the raw DataTable without the typed
        /// conversion done by the overload above.
        /// </summary>
        public System.Data.DataTable GetUserDefinedCriteria(string assortmentType)
        {
            return _DAL.GetUserDefinedCriteria(assortmentType);
        }

        public DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
           return _DAL.GetUserDefinedCriteriaSet(criteriaCode, assortmentType);
        }

        /// <summary>
        /// The answer comes from the data layer for this name within the given criteria type only.
        /// </summary>
        public bool IsCriteriaNameExist(string CriteriaName, CriteriaType assortmentType)
        {
            return _DAL.IsCriteriaNameExist(CriteriaName, assortmentType);
        }

        public GlobalAssortmentFiltrationDataSet.BarcodeListDataTable GetBarcodeList(string barcode)
        {
            DataTable dt = new DataTable();
            // Clearing first drops the previous search's rows from the shared table before the new
            // rows are built into it.
            _dtBarcodeList.Clear();
            dt = _DAL.GetBarcodeList(barcode);
            Utilities.BuildTypedDataTable(_dtBarcodeList, dt);
            // The returned table is the shared field, so a later call clears and refills a table
            // that a caller may still be holding.
            return _dtBarcodeList;
        }





        public void DeleteCriteria(int criteriaId)
        {
            // Deletes the saved criteria with this id; nothing is returned to the caller.
            _DAL.DeleteCriteria(criteriaId);
        }
    }
}
