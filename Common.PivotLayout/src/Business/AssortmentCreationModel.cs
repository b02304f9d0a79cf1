/*
 * Business object for assortment creation that forwards every public call to an
 * IAssortmentCreationDataAccess implementation resolved from the Unity container. Initialize must
 * run before any other member, because each method dereferences the data-access field it sets.
 * Results come back from the data layer unchanged: the DSD assortment map table, an int from
 * GenerateAssortment, and user-defined criteria tables and sets. Site criteria sets can be looked
 * up by code or by name.
 */
using Common.Types.Analytics;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;

namespace Common.PivotLayout.Business
{
    public class AssortmentCreationModel : RootBusinessObjectBase, IAssortmentCreationModel
    {
        #region Fields
        private const string ModuleShortCode = "PivotLayoutManager";
        private IAssortmentCreationDataAccess _DAL;

        #endregion
        /// <summary>
        /// Initialize
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Resolved once per object, so the Unity registration for
            // IAssortmentCreationDataAccess decides which data layer every method below uses.
            _DAL = Unity.Instance.Resolve<IAssortmentCreationDataAccess>();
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
            AuthorizationRules.DenyCreate(typeof(AssortmentCreationModel), DummyRole.RoleName);
            AuthorizationRules.DenyGet(typeof(AssortmentCreationModel), DummyRole.RoleName);
            AuthorizationRules.DenyEdit(typeof(AssortmentCreationModel), DummyRole.RoleName);
        }
        #endregion

        public AssortmentCreationDataSet.DSDAssortmentMapDataTable GetDSDAssortmentMap()
        {
            return _DAL.GetDSDAssortmentMap();
        }

        public int GenerateAssortment(string option, AssortmentCreationDataSet.DSDAssortmentMapDataTable DSDAssortmentMaps)
        {
            // The option string and the map table go to the data layer as given, and the int it
            // returns is passed back without interpretation.
            return _DAL.GenerateAssortment(option, DSDAssortmentMaps);
        }

        public System.Data.DataTable GetUserDefinedCriteria(CriteriaType assortmentType)
        {
            return _DAL.GetUserDefinedCriteria(assortmentType);
        }

        public System.Data.DataSet GetUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
            return _DAL.GetUserDefinedCriteriaSet(criteriaCode, assortmentType);
        }

        /// <summary>
        /// The two overloads of this method select the site criteria set either by numeric code or
        /// by name, and both pass the criteria type through.
        /// </summary>
        public System.Data.DataSet GetSiteUserDefinedCriteriaSet(int criteriaCode, CriteriaType assortmentType)
        {
            return _DAL.GetSiteUserDefinedCriteriaSet(criteriaCode, assortmentType);
        }

        public System.Data.DataSet GetSiteUserDefinedCriteriaSet(string criteriaName, CriteriaType assortmentType)
        {
            return _DAL.GetSiteUserDefinedCriteriaSet(criteriaName, assortmentType);
        }

    }

}
