/*
 * Holds one item criteria header (id, name, description) and its table of detail rows, reading and
 * writing both through a data access layer resolved from the Unity container in Initialize, which
 * must run before any data call. Get_Data fetches the header for a filter and adds a blank header
 * row when nothing matches, then Load copies the first header row into the fields and fetches the
 * detail rows for that id. The Assign and Remove helpers copy hierarchy names and ids into a
 * detail row or clear them, and removing a level also clears every level below it. Save_Data and
 * Delete_Data hand the loaded fields and detail table back to the data access layer.
 */
using Common.Types.Analytics;
using static Common.Types.Analytics.PivotReportManagerCollection;
using Common.PivotLayout.Validators;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using static VeldeBex.Utilities;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using VeldeBex.Globalization;
using VeldeBex.Windows.Forms;
using System.Windows.Forms;

namespace Common.PivotLayout.Business
{
    /// <summary>
    /// The business object for <see cref="ItemCriteriaModel"/>
    /// </summary>
    [ItemCriteriaValidator]
    public class ItemCriteriaModel : RootBusinessObjectBase, IItemCriteria
    {
        #region Private members
        /// <summary>
        /// Header table shared by Get_Data, GetItemCriteria and Load. Both Get_Data and
        /// GetItemCriteria replace it with a new table, and Load reads only its first row.
        /// </summary>
        private PivotItemCriteriaDataTable _itemCriteria = null;

        private int _id;

        private string _name;

        private string _description;

        private DateTime? _reportDateRangeFrom;

        private DateTime? _reportDateRangeTo;

        /// <summary>
        /// Detail rows for the current header. Load swaps in a new table instance, so a caller
        /// still holding the table from an earlier ItemCriteriaDetail read keeps the old rows.
        /// </summary>
        private PivotReportManagerCollection.PivotItemCriteriaDetailDataTable _itemCriteriaDetail;
        /// <summary>
        /// Reference to the current concrete data access layer instance for the Pivot Report module.
        /// This is retrieved from the Unity container and is specific to the target database engine and version.
        /// </summary>
        private IItemCriteriaDataAccess _DAL;

        /// <summary>
        /// The unique code name across the UI and confugration settings for this module
        /// </summary>
        private const string ModuleShortCode = "PivotLayoutManager";
        #endregion
        #region Initialization

        /// <summary>
        /// Instantiate class variables etc
        /// The DAL is retrieved from a Dependency Injection container using the Unity framework
        /// </summary>
        protected override void Initialize()
        {
            _DAL = VeldeBex.Unity.Instance.Resolve<IItemCriteriaDataAccess>();
            // Created empty so that AddItemCriteriaDetail, MarkAll and the ItemCriteriaDetail
            // getter work before any data is loaded.
            _itemCriteriaDetail = new PivotReportManagerCollection.PivotItemCriteriaDetailDataTable();
        }

        #endregion


        /// <summary>
        /// Only the class can set this. Load writes _id directly instead of going through this
        /// setter.
        /// </summary>
        public int Id
        {
            get
            {
                return GetProperty("Id", _id, 0);
            }
            private set
            {
                SetProperty("Id", ref _id, value);
            }
        }

        /// <summary>
        /// The validator enforces a length of 1 to 50 characters, with the message taken from the
        /// Contents resources.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Generic_RequiredStringLength")]
        [NameUniqueAttribute]
        public string Name
        {
            get
            {
                return GetProperty("Name", _name, "");
            }
            set
            {
                SetProperty("Name", ref _name, value);
            }
        }

        public string Description
        {
            get
            {
                return GetProperty("Description", _description, "");
            }
            set
            {
                SetProperty("Description", ref _description, value);
            }
        }

        /// <summary>
        /// RowValidator names IsRowValid as the check run against each detail row.
        /// </summary>
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        [RowValidator("IsRowValid")]
        public PivotReportManagerCollection.PivotItemCriteriaDetailDataTable ItemCriteriaDetail
        {
            get
            {
                return GetProperty("ItemCriteriaDetail", _itemCriteriaDetail, null);
            }
        }

        /// <summary>
        /// Appends a row holding the table's column defaults. It runs inside BusinessCodeContext
        /// like the other detail edits.
        /// </summary>
        public void AddItemCriteriaDetail()
        {
            using (BusinessCodeContext)
            {
                PivotReportManagerCollection.PivotItemCriteriaDetailRow newRow = _itemCriteriaDetail.NewPivotItemCriteriaDetailRow();
                _itemCriteriaDetail.AddPivotItemCriteriaDetailRow(newRow);
            }
        }

        public DateTime? ReportDateRangeFrom
        {
            get
            {
                return GetProperty("ReportHeader", _reportDateRangeFrom, null);
            }
            private set
            {
                SetProperty("ReportHeader", ref _reportDateRangeFrom, value);
            }
        }

        public DateTime? ReportDateRangeTo
        {
            get
            {
                return GetProperty("ReportDateRangeTo", _reportDateRangeTo, null);
            }
            private set
            {
                SetProperty("ReportDateRangeTo", ref _reportDateRangeTo, value);
            }
        }
        
        /// <summary>
        /// Returns true when no other saved criteria has the name. Both sides are upper-cased, so
        /// the match ignores case. One matching row counts as unique only when its id equals code,
        /// which lets a record keep its own name. Example: with code 7, a single match with id 7
        /// gives true, and a match with id 9 gives false.
        /// </summary>
        public bool IsNameUnique(string name, int code)
        {

            bool status = true;
            DataSet dsCheckName;
            // Doubles single quotes so the name can sit inside the SQL string literal, turning
            // O'Neil into O''Neil. A null name is treated as empty.
            string safeName = (name ?? "").Replace("'", "''");

            if (VeldeBex.AppContext.AppIsCaseSensitive)
                dsCheckName = _DAL.GetItemCriteriaHeader(new FilterCriteria("Upper(NAME) = Upper('" + safeName + "')"));
            else
                dsCheckName = _DAL.GetItemCriteriaHeader(new FilterCriteria("Upper(NAME) = Upper('" + safeName + "')"));

            // Zero matches is unique and two or more is not. Only the single-match case needs the
            // id comparison.
            if (dsCheckName.Tables[0].Rows.Count == 0)
                status = true;
            else if (dsCheckName.Tables[0].Rows.Count > 1)
                status = false;
            else if (dsCheckName.Tables[0].Rows.Count == 1)
            {
                // A missing ItemCriteriaId reads as 0, the same id a not-yet-saved criteria
                // carries.
                if (code != DBValueToCLRConverter.ToInt(dsCheckName.Tables[0].Rows[0][("ItemCriteriaId")], 0))
                    status = false;
                else
                    status = true;
            }
            else
                status = false;

            return status;
        }

        /// <summary>
        /// Marks a row as an error when every column is null or has empty text. DBNull prints as
        /// empty, so a freshly added row with no values set fails. Deleted rows are skipped because
        /// reading ItemArray on a deleted row throws.
        /// </summary>
        public RowValidationResults IsRowValid(DataRow detailRow, out string reason)
        {
            reason = "";
            RowValidationResults res = RowValidationResults.Valid;

            if (detailRow.RowState != DataRowState.Deleted)
            {
                Object[] detailValue = detailRow.ItemArray;

                if (detailValue.Length < 1 || detailValue.All(r => r == null || string.IsNullOrEmpty(r.ToString())))
                {
                    reason = "Row cannot be empty.";
                    res = RowValidationResults.Error;
                }
            }

            reason = "";
            return res;
        }

        #region Private Functions

        /// <summary>
        /// Copies the division name and id from the chosen row into the detail row. A null source
        /// leaves the row unchanged, and a missing name or id becomes "" or null. Lower levels are
        /// not cleared here.
        /// </summary>
        public void AssignDivision(DataRow drowDivision, DataRow drowCurrent)
        {
            if (drowDivision == null) 
                return;
            using (BusinessCodeContext)
            {   
                drowCurrent["DIVISIONNAME"] = DBValueToCLRConverter.ToString(drowDivision["DIVISIONNAME"], "");
                drowCurrent["DIVISIONID"] = DBValueToCLRConverter.ToNullableInt(drowDivision["DIVISIONID"]);               
            }
        }

        /// <summary>
        /// Same pattern as AssignDivision, for the section name and id.
        /// </summary>
        public void AssignSection(DataRow drowSection, DataRow drowCurrent)
        {
            if (drowSection == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["SECTIONNAME"] = DBValueToCLRConverter.ToString(drowSection["SECTIONNAME"], "");
                drowCurrent["SECTIONID"] = DBValueToCLRConverter.ToNullableInt(drowSection["SECTIONID"]);
            }
        }

        /// <summary>
        /// Same pattern, for the department name and id.
        /// </summary>
        public void AssignDepartment(DataRow drowDepartment, DataRow drowCurrent)
        {
            if (drowDepartment == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["DEPARTMENTNAME"] = DBValueToCLRConverter.ToString(drowDepartment["DEPARTMENTNAME"], "");
                drowCurrent["DEPARTMENTID"] = DBValueToCLRConverter.ToNullableInt(drowDepartment["DEPARTMENTID"]);
            }
        }

        /// <summary>
        /// Same pattern, for the article name and id.
        /// </summary>
        public void AssignArticle(DataRow drowArticle, DataRow drowCurrent)
        {
            if (drowArticle == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["ARTICLENAME"] = DBValueToCLRConverter.ToString(drowArticle["ARTICLENAME"], "");
                drowCurrent["ARTICLEID"] = DBValueToCLRConverter.ToNullableInt(drowArticle["ARTICLEID"]);
            }
        }

        /// <summary>
        /// The Cat1 to Cat6 helpers copy only a text value, with no id column; a missing value
        /// becomes "".
        /// </summary>
        public void AssignCat1(DataRow drowCat1, DataRow drowCurrent)
        {
            if (drowCat1 == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["CAT1"] = DBValueToCLRConverter.ToString(drowCat1["CAT1"], "");
            }
        }

        public void AssignCat2(DataRow drowCat2, DataRow drowCurrent)
        {
            if (drowCat2 == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["CAT2"] = DBValueToCLRConverter.ToString(drowCat2["CAT2"], "");
            }
        }

        public void AssignCat3(DataRow drowCat3, DataRow drowCurrent)
        {
            if (drowCat3 == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["CAT3"] = DBValueToCLRConverter.ToString(drowCat3["CAT3"], "");
            }
        }

        public void AssignCat4(DataRow drowCat4, DataRow drowCurrent)
        {
            if (drowCat4 == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["CAT4"] = DBValueToCLRConverter.ToString(drowCat4["CAT4"], "");
            }
        }

        public void AssignCat5(DataRow drowCat5, DataRow drowCurrent)
        {
            if (drowCat5 == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["CAT5"] = DBValueToCLRConverter.ToString(drowCat5["CAT5"], "");
            }
        }

        public void AssignCat6(DataRow drowCat6, DataRow drowCurrent)
        {
            if (drowCat6 == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["CAT6"] = DBValueToCLRConverter.ToString(drowCat6["CAT6"], "");
            }
        }

        /// <summary>
        /// Copies the barcode text, with the same null-source rule as the other Assign methods.
        /// </summary>
        public void AssignBarcode(DataRow drowBarcode, DataRow drowCurrent)
        {
            if (drowBarcode == null)
                return;
            using (BusinessCodeContext)
            {
                drowCurrent["Barcode"] = DBValueToCLRConverter.ToString(drowBarcode["Barcode"], "");
            }
        }


        /// <summary>
        /// Clears the division and every level beneath it: section, department and article. Names
        /// become "" and ids become DBNull.
        /// </summary>
        public void RemoveDivision(DataRow drowCurrent)
        {
            
            drowCurrent["DIVISIONNAME"] = "";
            drowCurrent["DIVISIONID"] = DBNull.Value;
            drowCurrent["SECTIONNAME"] = "";
            drowCurrent["SECTIONID"] = DBNull.Value;
            drowCurrent["DEPARTMENTNAME"] = "";
            drowCurrent["DEPARTMENTID"] = DBNull.Value;
            drowCurrent["ARTICLENAME"] = "";
            drowCurrent["ARTICLEID"] = DBNull.Value;
        }

        /// <summary>
        /// Clears the section and the department and article levels below it, leaving the division
        /// as it is.
        /// </summary>
        public void RemoveSection(DataRow drowCurrent)
        {
            drowCurrent["SECTIONNAME"] = "";
            drowCurrent["SECTIONID"] = DBNull.Value;
            drowCurrent["DEPARTMENTNAME"] = "";
            drowCurrent["DEPARTMENTID"] = DBNull.Value;
            drowCurrent["ARTICLENAME"] = "";
            drowCurrent["ARTICLEID"] = DBNull.Value;
        }

        /// <summary>
        /// Clears the department and the article beneath it.
        /// </summary>
        public void RemoveDepartment(DataRow drowCurrent)
        {                     
            drowCurrent["DEPARTMENTNAME"] = "";
            drowCurrent["DEPARTMENTID"] = DBNull.Value;
            drowCurrent["ARTICLENAME"] = "";
            drowCurrent["ARTICLEID"] = DBNull.Value;        
        }

        /// <summary>
        /// Clears only the article level, the lowest in the hierarchy.
        /// </summary>
        public void RemoveArticle(DataRow drowCurrent)
        {
            drowCurrent["ARTICLENAME"] = "";
            drowCurrent["ARTICLEID"] = DBNull.Value;        
        }

        /// <summary>
        /// Category columns are reset to an empty string rather than DBNull.
        /// </summary>
        public void RemoveCat1(DataRow drowCurrent)
        {
            drowCurrent["CAT1"] = "";
        }

        public void RemoveCat2(DataRow drowCurrent)
        {
            drowCurrent["CAT2"] = "";
        }

        public void RemoveCat3(DataRow drowCurrent)
        {
            drowCurrent["CAT3"] = "";
        }

        public void RemoveCat4(DataRow drowCurrent)
        {
            drowCurrent["CAT4"] = "";
        }

        public void RemoveCat5(DataRow drowCurrent)
        {
            drowCurrent["CAT5"] = "";
        }

        public void RemoveCat6(DataRow drowCurrent)
        {
            drowCurrent["CAT6"] = "";
        }

        /// <summary>
        /// The barcode is reset to DBNull, unlike the category columns, which get "".
        /// </summary>
        public void RemoveBarcode(DataRow drowCurrent)
        {
            drowCurrent["Barcode"] = DBNull.Value;
        }

        /// <summary>
        /// Returns the Item Criteria by Id
        /// </summary>
        /// <param name="itemCriteriaId">Only the id of itemCriteria table </param>
        public PivotItemCriteriaDataTable GetItemCriteria(int? itemCriteriaId)
        {
            // A null id passes a null filter to the header query, and a value builds a filter such
            // as "itemcriteriaid = 5". The result replaces the shared _itemCriteria, so a later
            // Load reads this table.
            DataSet ds = null;
            _itemCriteria = new PivotItemCriteriaDataTable();
            if (itemCriteriaId.HasValue)
                ds = _DAL.GetItemCriteriaHeader(new FilterCriteria("itemcriteriaid = " + itemCriteriaId));
            else
                ds = _DAL.GetItemCriteriaHeader(null);

            BuildTypedDataTable(_itemCriteria, ds.Tables[0]);
                        
            return _itemCriteria;
        }

        public void MarkAll()
        {
            // Sets Selected to 1 on every row in the table. DeleteItemCriteriaDetail reads the
            // same flag.
            foreach (PivotReportManagerCollection.PivotItemCriteriaDetailRow data in _itemCriteriaDetail.Rows)
            {
                data.Selected = 1;
            }
        }

        public void UnMarkAll()
        {
            foreach (PivotReportManagerCollection.PivotItemCriteriaDetailRow data in _itemCriteriaDetail.Rows)
            {
                data.Selected = 0;
            }
        }
              
        /// <summary>
        /// Delete selected ItemCriteria rows from the view
        /// </summary>
        /// <param name="itemDetailRows">The itemCriteria row list to be deleted</param>
        public void DeleteItemCriteriaDetail(PivotReportManagerCollection.PivotItemCriteriaDetailRow[] itemDetailRows)
        {
            using (BusinessCodeContext)
            {
                // Walks the given rows backwards. A row is deleted when Selected is 1 or null and
                // kept when it is 0. Example: flags [1, 0, null] delete the first and third rows.
                for (int rindex = itemDetailRows.Length - 1; rindex >= 0; rindex--)
                {
                    DataRow dr = itemDetailRows[rindex];
                    if (!dr.IsNull("Selected"))
                    {
                        if (Convert.ToInt32(dr["Selected"]) == 1)
                        {
                            dr.Delete();

                        }
                    }
                    else
                    {
                        dr.Delete();
                    }
                }
            }
            // AcceptChanges drops the deleted rows from the table entirely, so Save_Data later
            // sees only the rows that remain, with no pending deletions.
            ItemCriteriaDetail.AcceptChanges();
        }
        #endregion

        #region Authorization
        /// <summary>
        /// Adds authorization rules for each property or method
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader securityProvider = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> getAllowedRoles = securityProvider.GetAllRoles();
            List<string> setAllowedRoles = securityProvider.GetAllRoles();
            List<string> addAllowedRoles = securityProvider.GetAllRoles();
            List<string> deleteAllowedRoles = securityProvider.GetAllRoles();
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

            // Each of the four operations gets its own role list, looked up under the module code
            // "PivotLayoutManager".
            List<string> allowedViewRoles = securityProvider.GetGetAllowedRoles(ModuleShortCode);
            List<string> allowedCreateRoles = securityProvider.GetCreateAllowedRoles(ModuleShortCode);
            List<string> allowedEditRoles = securityProvider.GetEditAllowedRoles(ModuleShortCode);
            List<string> allowedDeleteRoles = securityProvider.GetDeleteAllowedRoles(ModuleShortCode);
            AuthorizationRules.AllowGet(typeof(ItemCriteriaModel), allowedViewRoles.ToArray());
            AuthorizationRules.AllowCreate(typeof(ItemCriteriaModel), allowedCreateRoles.ToArray());
            AuthorizationRules.AllowEdit(typeof(ItemCriteriaModel), allowedEditRoles.ToArray());
            AuthorizationRules.AllowDelete(typeof(ItemCriteriaModel), allowedDeleteRoles.ToArray());
        }
        #endregion

        #region Data Access

        /// <summary>
        /// Called by BusinessObjectDataSource when it needs to retrieve BO to for *new*
        /// </summary>
        protected override void New_Data()
        {
            // The filter "1 = 2" matches no row, so Get_Data takes its empty branch: a blank
            // header row, id 0, and details fetched for id 0.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        /// <summary>
        ///Called by BusinessObjectDataSource or when this business object triggers to retrieve itself
        /// </summary>
        /// <param name="criteria">The search criteria</param>
        protected override void Get_Data(FilterCriteria criteria)
        {
            int? criteriaIdToGet;
            DataSet ds = new DataSet();
            ds = _DAL.GetItemCriteriaHeader(criteria);
            // When nothing matches, a blank header row is added so that Load always finds a
            // Rows[0] to read.
            if (ds.Tables[0].Rows.Count == 0)
            {
                _itemCriteria = new PivotItemCriteriaDataTable();
                PivotItemCriteriaRow itemCriteriaRow = _itemCriteria.NewPivotItemCriteriaRow();
                _itemCriteria.AddPivotItemCriteriaRow(itemCriteriaRow);
                criteriaIdToGet = 0;
            }
            else
            {
                ds = _DAL.GetItemCriteriaHeader(criteria);
                _itemCriteria = new PivotItemCriteriaDataTable();
                BuildTypedDataTable(_itemCriteria, ds.Tables[0]);
                criteriaIdToGet = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["itemcriteriaid"], 0);
            }

            // Load must come after the header table is filled, because it reads Rows[0] of
            // _itemCriteria.
            Load();
        }

        /// <summary>
        /// Called by BusinessObjectDataSource or when this business object triggers to Save itself
        /// </summary>
        protected override void Save_Data()
        {
            // Passes the backing fields, not the properties, along with the detail table. A new
            // criteria carries id 0 here.
            _DAL.SaveItemCriteria(_id,_name,_description,ItemCriteriaDetail);
        }

        /// <summary>
        /// Called by BusinessObjectDataSource or when this business object triggers to Delete itself
        /// </summary>
        /// <param name="criteria">The search criteria</param>
        protected override void Delete_Data(FilterCriteria criteria)
        {
            // Reloads first so that _id and the detail rows reflect the criteria being deleted. A
            // header with no detail rows throws a BLLException before anything is deleted.
            Get_Data(criteria);

            if (_itemCriteriaDetail.Rows.Count == 0)
                throw new BLLException(String.Format("No data found for Item Criteria"));

            _DAL.DeleteItemCriteria(_id);

            // A message box is shown from this layer once the data access delete call returns.
            WindowsHelper.ShowMessage("Selected rows have been deleted successfully.", MessageBoxIcon.Asterisk);
        }
        #endregion

        #region Private Members

        private void Load()
        {  
            // Takes id, name and description from the first header row only. Null values become 0
            // or "".
            _id = DBValueToCLRConverter.ToInt(_itemCriteria.Rows[0]["ItemCriteriaId"],0);
            _name = DBValueToCLRConverter.ToString(_itemCriteria.Rows[0]["name"], "");
            _description = DBValueToCLRConverter.ToString(_itemCriteria.Rows[0]["description"], "");
            // Details are fetched by the id just read, so a blank header yields the details for id
            // 0.
            DataSet ds = _DAL.GetItemCriteriaDetail(_id);
            _itemCriteriaDetail = new PivotReportManagerCollection.PivotItemCriteriaDetailDataTable();
            BuildTypedDataTable(_itemCriteriaDetail, ds.Tables[0]);
        }

        private bool IsRowSelected()
        {
            bool status = false;
            using (BusinessCodeContext)
            {
                // Scans every detail row, without stopping early, and returns true if any row has
                // Selected equal to 1.
                for (int rindex = ItemCriteriaDetail.Rows.Count - 1; rindex >= 0; rindex--)
                {
                    DataRow dr = ItemCriteriaDetail.Rows[rindex];
                    if (dr != null)
                    {
                        if (Convert.ToInt32(dr["Selected"]) == 1)
                        {
                            status = true;
                        }
                    }
                }
                return status;
            }
        }

        #endregion


    }
}
