using VeldeBex.Core;
using static VeldeBex.Types.Lists.ListsCollections;

namespace VeldeBex.Types.Lists
{
    /// <summary>
    /// Data-access contract for list headers, details, filters, sort orders and saved criteria; the
    /// business objects over it pass straight through to these calls.
    /// </summary>
    public interface IListConfigDataAccess
    {
        /// <summary>
        /// Parses a query against a view and column list; the business object reads the outcome of
        /// this call to decide IsValidQuery.
        /// </summary>
        System.Data.DataSet ParseQuery(string ViewName, string Columnlist, string Query);

        /// <summary>
        /// Description -> Get List Header info from database.
        /// </summary>
        /// <param name="columnsToFetch">Columns to fetch from database</param>
        /// <param name="criteria">Filter criteria</param>
        /// <param name="sortOrder">SortOrder specifant</param>
        System.Data.DataSet GetListHeader(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Get list with all column for the list with and without selection
        /// </summary>
        /// <param name="listId">Id all required columns</param>
        /// <param name="columns">ColumnList of requied columns</param>
        System.Data.DataSet GetListDetail(int listId, ColumnList columns);


        /// <summary>
        /// Description => Get List Details from Database
        /// </summary>
        /// <param name="columnsToFetch">Name of columns to fetch</param>
        /// <param name="criteria">Filter criteria</param>
        /// <param name="sortOrder">Sort Ordering</param>
        System.Data.DataSet GetListDetail(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        
        
        /// <summary>
        /// Return list of criteria configured by user
        /// </summary>
        System.Data.DataSet GetListCriteria(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Return list of filters configured by user
        /// </summary>
        System.Data.DataSet GetListFilter(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Return sort order configured by user
        /// </summary>
        System.Data.DataSet GetUserListSortOrder(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);
       
        /// <summary>
        /// Returns distinct filter sets, queried the same way as the other column, filter and sort
        /// reads.
        /// </summary>
        System.Data.DataSet GetDistinctSetList(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder);

        /// <summary>
        /// Description => Save ListDiatil to database
        /// </summary>
        /// <param name="listId">Id of List to save</param>
        /// <param name="listDetail">ListDetailDataTable to save</param>
        /// <param name="modifiedBy">User Id doing the modification</param>
        /// <param name="modifiedOn">DateTime modification happend</param>
        /// <param name="dataVersion">Version of list at the time the call was made</param>
        void SaveDetail(int listId, System.Data.DataTable listDetail, int modifiedBy, System.DateTime modifiedOn, long dataVersion);

        /// <summary>
        /// Save all user configured filter sets and filterdetails in database
        /// </summary>
        void Save(System.Data.DataTable filterSetDetail, int listId, int modifiedBy, System.DateTime modifiedOn);

        /// <summary>
        /// Description => Delete the ListDetail and ListHeader entity identified by the passed primary key
        /// </summary>
        /// <param name="listPrefId">Primary key of the record to delete</param>
        void Delete(int listPrefId);
        
        /// <summary>
        /// Description   => Update the user defined width of columns in filters
        /// </summary>
        void UpdateFieldWidth(System.Collections.Generic.List<System.Data.DataRow> updatedListFilterRows);
        
        /// <summary>
        /// Checks if criteria name is unique in the database.
        /// </summary>
        bool IsCriteriaNameUnique(int criteriaId, string criteriaName, int listId);
       
        /// <summary>
        /// Description => Check if Criteria exists in PccListCriteria
        /// </summary>
        bool IsCriteriaExist(int criteriaId, int listId);
       
        /// <summary>
        /// Description   => Add Criteria in PccListCriteria
        /// </summary>
        void AddCriteria(int ListId, string CriteriaName, string Query);
        
        /// <summary>
        /// Description   =>Update the records in table according to update query
        /// </summary>
        void UpdateCriteria(int criteriaId, string criteriaName, string Query, int listId);
        
        /// <summary>
        /// Description   => Delete items selected for deletion from PccListCriteria
        /// </summary>
        void DeleteCriteria(int listId, int criteriaId);
        
        /// <summary>
        /// Description   =>Set criteria for a list
        /// </summary>
        void SetDefaultCriteria(int listId, int criteriaId);

    }
    /// <summary>
    /// Read-only view of one list's configuration with editable filter sets; save through
    /// ISavableBusinessObject.
    /// </summary>
    public interface IListConfig : Core.IRootBusinessObject, Core.ISavableBusinessObject
	{
        /// <summary>
        /// Description => Primary Key of list
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Description => List name of list
        /// </summary>
        string ListName { get; }

        /// <summary>
        /// Description => Short code of list
        /// </summary>
        string ListShortCode { get; }
        
        /// <summary>
        /// Description => Description of list
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Description => Database view name for the ListDetail
        /// </summary>
        string ViewName { get; }

        /// <summary>
        /// Description => List of configuration details of list
        /// </summary>
        ListDetailDataTable ListDetail { get; }

        /// <summary>
        /// Description => List of user configured FilterSetDetail members
        /// </summary>
        FilterSetDetailDataTable FilterSetDetail { get; }

        /// <summary>
        /// Description => List of user configured filter sets
        /// </summary>
        FilterSetDataTable FilterSet { get; }

        /// <summary>
        /// Description => Add new filterset to the FilterSet collection. Returns the new filter set id
        /// </summary>
        int AddFilterSet();

        /// <summary>
        /// Description => Remove specified filtersets from FilterSet collection
        /// </summary>
        /// <param name="setId">Identifier of filterset to be removed</param>
        void RemoveFilterSet(int setId);

        /// <summary>
        /// Description => Update the filter settings in a filter set
        /// </summary>
        /// <param name="setId">Identifier of the filterset</param>
        /// <param name="filterSetDetail">Collection of filter settings configured by user</param>
        void UpdateFilterSetDetail(int setId, FilterSetDetailDataTable filterSetDetail);
            
         /// <summary>
         /// Update the user defined width of columns in filters
         /// </summary>
         void UpdateFieldWidth();    
    }
}
