using VeldeBex.Core;
using static VeldeBex.Types.Lists.ListsCollections;
using System.Data;

namespace VeldeBex.Types.Lists
{
    /// <summary>
    /// Business object for saved filter criteria of one list, identified by ListShortCode.
    /// </summary>
    public interface IFilterCriteriaBuilder : Core.IRootBusinessObject, Core.ISavableBusinessObject
	{
        /// <summary>
        /// Description => Short code of list
        /// </summary>
        string ListShortCode { get; }

        /// <summary>
        /// The list tables are settable, so callers can replace them wholesale rather than edit
        /// rows in place.
        /// </summary>
        ModuleListDataTable ModuleList { get; set; }

        ListDetailDataTable ModuleListDetail { get; set; }

        ModuleListCriteria_DataTable ModuleListCriteria { get; set; }

        /// <summary>
        /// Params => ViewName,ColumnList,Query,Out Result  
        /// Description => Get Query result on passing Query
        /// </summary>
        bool IsValidQuery(string viewName, string ColumnList, string Query, out DataTable Result);

        /// <summary>
        /// Params => CriteriaId,CriteriaName,ListId
        /// Description =>This method checks if criteria name is unique
        /// </summary>
        bool IsCriteriaNameUnique(int criteriaId, string criteriaName, int listId);

        /// <summary>
        /// Params      => Id,ListId
        /// Description => This method checks if criteria exists in PccListCriteria
        /// </summary>
        bool IsCriteriaExist(int criteriaId, int listId);
        
        /// <summary>
        /// Params  => ListId ,CriteriaName,Query
        /// AddCriteria in PccListCriteria
        /// </summary>
        void AddCriteria(int ListId, string CriteriaName, string Query);
        
        /// <summary>
        /// Description =>Update the records in table according to update query
        /// </summary>
        void UpdateCriteria(int criteriaId, string criteriaName, string Query, int listId);
       
        /// <summary>
        /// Params      => CriteriaId,ListId
        /// Description =>This method Delete items selected for deletion from PccListCriteria
        /// </summary>
        void DeleteCriteria(int listId, int criteriaId);
        
        /// <summary>
        /// Params -> FilterCriteria criteria
        /// Description -> Return list of criteria configured by user
        /// </summary>
        DataTable LoadListCriteria(FilterCriteria criteria);

        /// <summary>
        ///Set default criteria for a list
        /// </summary>
        void SetDefaultCriteria(int listId, int criteriaId);
	}    

}
