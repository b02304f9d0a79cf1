/*
 * Business object for editing a list's configuration: it holds three typed tables (the list
 * header, its displayable detail rows and its saved filter criteria) and fills them in Get_Data
 * from IListConfigDataAccess. All three are loaded with one FilterCriteria. The data methods
 * depend on Initialize having run, since only it resolves the data access object and creates the
 * empty tables that the properties, Get_Data and the authorization setup use. The public criteria
 * methods pass straight to the data access object and turn any exception into a BLLException
 * carrying only the original message. Authorization rules grant every role from
 * IModuleRightsReader.GetAllRoles access to the object, its three collections and five criteria
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lists;

namespace VeldeBex.Lists.Business
{
    public class FilterCriteriaBuilderModel : RootBusinessObjectBase, IFilterCriteriaBuilder
    {
        #region members

        #region DataMembers

        #region Constants

        /// <summary>
        /// Module code passed to GetEditAllowedRoles when the type rules are set up.
        /// </summary>
        private const string ModuleShortCode = "BusinessList";

        #endregion


        #region Private Members

        /// <summary>
        /// Set in Initialize; every data method calls through it, so calling one before Initialize
        /// throws NullReferenceException.
        /// </summary>
        private IListConfigDataAccess _DAL;
        

            /// <summary>
            /// Backing tables for the three properties below; Initialize creates them empty, and
            /// Get_Data clears and refills them.
            /// </summary>
            private ListsCollections.ModuleListDataTable _modulelist;
        
            private ListsCollections.ListDetailDataTable _modulelistDetail;
        
            private ListsCollections.ModuleListCriteria_DataTable _moduleListCriteria;
        
        private string _listShortCode;

        #endregion

        #endregion

        #region Initialize

        /// <summary>
        /// Method used to Initialize the various members.
        /// </summary>
        protected override void Initialize()
        {
            // Base initialization runs before this class creates its own members.
            base.Initialize();
            _DAL = Unity.Instance.Resolve<IListConfigDataAccess>();
           
                _modulelist = new ListsCollections.ModuleListDataTable();
            
                _modulelistDetail = new ListsCollections.ListDetailDataTable();
            
                _moduleListCriteria = new ListsCollections.ModuleListCriteria_DataTable();
            
            
        }

        #endregion

        #region Business Properties and Methods

        ///<summary>
        ///Gets the ListShortCode.
        ///</summary>
        public string ListShortCode
        {
            get { return GetProperty<string>("ListShortCode", _listShortCode, ""); }
         }
        

         ///<summary>
         ///Gets and sets the ModuleList.
         ///</summary>
         public ListsCollections.ModuleListDataTable ModuleList
         {
             get { return (GetProperty<ListsCollections.ModuleListDataTable>("ModuleList", _modulelist, null)); }
             // SetProperty receives the backing field by reference, so the assignment happens
             // inside the base class; the other two setters work the same way.
             set { SetProperty<ListsCollections.ModuleListDataTable>("ModuleList", ref _modulelist, value); }
         }
        
         ///<summary>
         ///Gets and sets the ModuleListDetail.
         ///</summary>
         public ListsCollections.ListDetailDataTable ModuleListDetail
         {
             get { return (GetProperty<ListsCollections.ListDetailDataTable>("ModuleListDetail", _modulelistDetail, null)); }
             set { SetProperty<ListsCollections.ListDetailDataTable>("ModuleListDetail", ref _modulelistDetail, value); }
         }
        
         ///<summary>
         ///Gets and sets the ModuleListCriteria.
         ///</summary>
         public ListsCollections.ModuleListCriteria_DataTable ModuleListCriteria
         {
             get { return (GetProperty<ListsCollections.ModuleListCriteria_DataTable>("ModuleListCriteria", _moduleListCriteria, null)); }
             set { SetProperty<ListsCollections.ModuleListCriteria_DataTable>("ModuleListCriteria", ref _moduleListCriteria, value); }
         }



        #endregion
        /// <summary>
        /// Method to get Filter list
        /// </summary>
        /// <param name="criteria">FilterCriteria</param>
        /// <returns>DataTable</returns>
        public DataTable LoadListCriteria(FilterCriteria criteria)
        {
            DataSet ds = new DataSet();
            // The criteria go straight to GetListCriteria with no column list or sort order, and
            // only the first table of the result is returned.
            ds = _DAL.GetListCriteria(null, criteria,
                                                                      null);
            return ds.Tables[0];
        }

        /// <summary>
        /// Method to check is valid Query at all level.
        /// </summary>
        /// <param name="viewName">string</param>
        /// <param name="ColumnList">string</param>
        /// <param name="Query">string</param>
        /// <param name="Result">out DataTable</param>
        /// <returns>bool</returns>
        public bool IsValidQuery(string viewName, string ColumnList, string Query, out DataTable Result)
        {
            // Asks the data access object to parse Query against viewName with the given columns,
            // and returns its first table through Result. Any failure is rethrown as a
            // BLLException whose message is a fixed text plus the original message, so the method
            // either returns true or throws; it does not return false.
            bool returnValue = true;
            Result = null;
            try
            {
                DataSet ds = new DataSet();
                ds = _DAL.ParseQuery(viewName, ColumnList, Query);
                Result = ds.Tables[0];
            }
            catch (Exception exc)
            {
                returnValue = false;
                throw new BLLException("Error while query parsing." + Environment.NewLine + exc.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// Method to checks whether criteria name is unique or not.
        /// </summary>
        /// <param name="criteriaId">int</param>
        /// <param name="criteriaName">string</param>
        /// <param name="listId">int</param>
        /// <returns>bool</returns>
        public bool IsCriteriaNameUnique(int criteriaId, string criteriaName, int listId)
        {
            // Returns the data access answer unchanged; an exception becomes a BLLException whose
            // message is a newline followed by the original message.
            bool returnValue = true;
            try
            {
                returnValue = _DAL.IsCriteriaNameUnique(criteriaId, criteriaName, listId);
            }
            catch (Exception exc)
            {
                returnValue = false;
                throw new BLLException(Environment.NewLine + exc.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// Method to checks whether criteria name exist or not.
        /// </summary>
        /// <param name="criteriaId">int</param>
        /// <param name="listId">int</param>
        /// <returns>bool</returns>
        public bool IsCriteriaExist(int criteriaId, int listId)
        {
            // Wraps exceptions the same way as IsCriteriaNameUnique; a failure is rethrown, not
            // turned into false.
            bool returnValue = true;
            try
            {
                returnValue = _DAL.IsCriteriaExist(criteriaId, listId);
            }
            catch (Exception exc)
            {
                returnValue = false;
                throw new BLLException(Environment.NewLine + exc.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// Method to add criteria.
        /// </summary>
        /// <param name="ListId">int</param>
        /// <param name="CriteriaName">string</param>
        /// <param name="Query">string</param>
        public void AddCriteria(int ListId, string CriteriaName, string Query)
        {
            // Add, update, delete and set-default pass their arguments straight through and only
            // rewrap exceptions; a name check happens only if the caller runs IsCriteriaNameUnique
            // first.
            try
            {
                _DAL.AddCriteria(ListId, CriteriaName, Query);
            }
            catch (Exception exc)
            {
                throw new BLLException(Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// Method to update criteria.
        /// </summary>
        /// <param name="criteriaId">int</param>
        /// <param name="criteriaName">string</param>
        /// <param name="Query">string</param>
        /// <param name="listId">int</param>
        public void UpdateCriteria(int criteriaId, string criteriaName, string Query, int listId)
        {
            try
            {
                // Argument order differs between these methods: the list id comes first for add,
                // delete and set-default, but last here.
                _DAL.UpdateCriteria(criteriaId, criteriaName, Query, listId);
            }
            catch (Exception exc)
            {
                throw new BLLException(Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// Method to delete criteria.
        /// </summary>
        /// <param name="listId">int</param>
        /// <param name="criteriaId">int</param>
        public void DeleteCriteria(int listId, int criteriaId)
        {
            try
            {
                _DAL.DeleteCriteria(listId, criteriaId);
            }
            catch (Exception exc)
            {
                throw new BLLException(Environment.NewLine + exc.Message);
            }
        }

        /// <summary>
        /// Method to set default criteria
        /// </summary>
        /// <param name="listId">int</param>
        /// <param name="criteriaId">int</param>
        public void SetDefaultCriteria(int listId, int criteriaId)
        {
            try
            {
                _DAL.SetDefaultCriteria(listId, criteriaId);
            }
            catch (Exception exc)
            {
                throw new BLLException(Environment.NewLine + exc.Message);
            }
        }


        #region Security Rules

        /// <summary>
        /// Method used to add a rule for allowing access to model object and its properties.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            // Each rule below calls reader.GetAllRoles() again, so every role may add to, delete
            // from and edit each of the three collections.
            IModuleRightsReader reader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> roles = reader.GetEditAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowAddToCollection("ModuleList", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowDeleteFromCollection("ModuleList", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditCollection("ModuleList", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowAddToCollection("ModuleListDetail", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowDeleteFromCollection("ModuleListDetail", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditCollection("ModuleListDetail", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowAddToCollection("ModuleListCriteria", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowDeleteFromCollection("ModuleListCriteria", reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditCollection("ModuleListCriteria", reader.GetAllRoles().ToArray());
            // Column names are read from the typed criteria table, so this throws
            // NullReferenceException if _moduleListCriteria has not been created yet; only these
            // five criteria columns get column edit rules.
            AuthorizationRules.AllowEditColumn("ModuleListCriteria", _moduleListCriteria.IdColumn.ColumnName, reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditColumn("ModuleListCriteria", _moduleListCriteria.MDListIdColumn.ColumnName, reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditColumn("ModuleListCriteria", _moduleListCriteria.CriteriaNameColumn.ColumnName, reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditColumn("ModuleListCriteria", _moduleListCriteria.CriteriaQueryColumn.ColumnName, reader.GetAllRoles().ToArray());
            AuthorizationRules.AllowEditColumn("ModuleListCriteria", _moduleListCriteria.IsCurrentFilterColumn.ColumnName, reader.GetAllRoles().ToArray());
        }

        /// <summary>
        /// Method used to add a rule for allowing access to model instance's properties.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        /// <summary>
        /// Method used to add a rule for allowing access to model object.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            // Grants get, edit and delete on the whole FilterCriteriaBuilderModel type to every
            // role from GetAllRoles; being static, it uses no instance state.
            IModuleRightsReader reader = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> authorizedGroups;
            authorizedGroups = reader.GetAllRoles();
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(FilterCriteriaBuilderModel), authorizedGroups.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowEdit(typeof(FilterCriteriaBuilderModel), authorizedGroups.ToArray());
            VeldeBex.Security.AuthorizationRules.AllowDelete(typeof(FilterCriteriaBuilderModel), authorizedGroups.ToArray());
        }

        #endregion  Security Rules

        #region Data Access

        /// <summary>
        /// Method used to Get data.
        /// </summary>
        /// <param name="criteria">FilterCriteria</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            // BusinessCodeContext is disposed when the block ends, including when a load throws.
            using (BusinessCodeContext)
            {
                
                    // Each table is cleared before it is refilled, so repeated calls replace
                    // rather than append; if a later load throws, the tables already cleared stay
                    // empty or partly filled.
                    ModuleList.Clear();
                
                DataSet ds1 = new DataSet();

                // The same criteria are applied to the header, detail and criteria queries alike.
                ds1 = _DAL.GetListHeader(null, criteria,
                                                                          null);
                Utilities.BuildTypedDataTable(ModuleList, ds1.Tables[0]);
                
                    ModuleListDetail.Clear();
                
                DataSet ds2 = new DataSet();

                ds2 = _DAL.GetListDetail(null, criteria,
                                                                          null);

                // Only displayable or mandatory detail rows are kept. CopyToDataTable throws
                // InvalidOperationException on an empty array, so when nothing matches, an empty
                // clone of the source table is used to keep the schema.
                DataRow[] rs = ds2.Tables[0].Select("AllowDisplay = 1 OR Mandatory = 1");
                Utilities.BuildTypedDataTable(ModuleListDetail, rs.Length > 0 ? rs.CopyToDataTable<DataRow>() : ds2.Tables[0].Clone());


                
                    ModuleListCriteria.Clear();
                
                DataSet ds3 = new DataSet();

                
                ds3 = _DAL.GetListCriteria(null, criteria,
                                                                          null);
                // When no saved criterion is marked current, the row with ID -1, if present, is
                // marked instead; with rows -1 and 5 both at 0, row -1 becomes current. The change
                // is made in the loaded data before it is copied into ModuleListCriteria.
                if (ds3.Tables[0].Select("IsCurrentFilter=1").Length == 0)
                {
                    DataRow[] drs = ds3.Tables[0].Select("ID=-1");
                    if (drs.Length != 0)
                        drs[0]["IsCurrentFilter"] = 1;
                }
                Utilities.BuildTypedDataTable(ModuleListCriteria, ds3.Tables[0]);

            }
        }

        #endregion

        #endregion
    }

}
