/*
 * Holds the editable configuration of one list: header values, per-field display details, and
 * filter conditions grouped into numbered sets. Get_Data loads header, detail and filter rows
 * through the data-access object resolved in Initialize. Load then rebuilds the in-memory
 * FilterSet table from the distinct SetIds of the filter rows, because only filter rows are
 * persisted. Callers edit sets through AddFilterSet, UpdateFilterSetDetail and RemoveFilterSet,
 * which advance the counters _maxSetId and _maxSetDetailId and regenerate each set's SQL-style
 * condition through BuildFilterExpresssionInSet. Save_Data copies each set's join operator onto
 * its filter rows, renumbers SetIds from 1, saves the filter rows and refreshes a cached copy of
 * the configuration.
 */
using VeldeBex.Core;
using VeldeBex.Security;
using VeldeBex.Types.Lists;
using static VeldeBex.Types.Lists.ListsCollections;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using VeldeBex.Lists.Business;

namespace VeldeBex.Lists.Business
{
    /// <summary>
    /// Business object for one list's configuration. Header values live in private fields read
    /// through the base's GetProperty, and three typed tables hold detail rows, set rows and filter
    /// rows, with the last two linked by SetId.
    /// </summary>
    public class ListConfigModel : RootBusinessObjectBase, IListConfig
    {
        private int _id;
        private string _listShortCode;
        private string _listName;
        private string _description;
        private string _viewName;
        private string _filterExpression;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;
        /// <summary>
        /// Highest SetId known to this object. Load sets it from MAX(SetId), or to 0 when there are
        /// no sets, and AddFilterSet pre-increments it. With sets 1, 2 and 4 loaded, the next new
        /// set gets 5.
        /// </summary>
        private int _maxSetId;
        /// <summary>
        /// Highest ListPrefFilterId known to this object. UpdateFilterSetDetail pre-increments it
        /// for each filter row it copies, so new rows always get ids above every loaded one.
        /// </summary>
        private int _maxSetDetailId;
        private IListConfigDataAccess _DAL;
        private ListDetailDataTable _listDetail;
        /// <summary>
        /// Not read from the store: BuildFilterSetDataTable derives one row per distinct SetId of
        /// _filterSetDetail, and Save_Data hands only the filter rows to the store.
        /// </summary>
        private FilterSetDataTable _filterSet;
        /// <summary>
        /// Individual filter conditions. Each row carries its SetId, field, operator, up to two
        /// expressions, its own LogicalOperator and the SetJoinOperator of its set.
        /// </summary>
        private FilterSetDetailDataTable _filterSetDetail;
        /// <summary>
        /// Module code passed to the rights reader when asking for edit-allowed roles.
        /// </summary>
        private const string ModuleShortCode = "BusinessList";

        /// <summary>
        /// Calls the base first, then resolves the data-access object from the Unity container and
        /// creates empty typed tables. Load fills these same instances later.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _DAL = Unity.Instance.Resolve<IListConfigDataAccess>();
            this._listDetail = new ListDetailDataTable();
            this._filterSet = new FilterSetDataTable();
            this._filterSetDetail = new FilterSetDetailDataTable();
        }

        #region Header Properties
        /// <summary>
        /// Header values have no setters for callers; only Load assigns their fields, and reads go
        /// through the base's GetProperty.
        /// </summary>
        public int Id
        {
            get { return base.GetProperty(nameof(Id), _id); }
        }

        public string ListShortCode
        {
            get { return base.GetProperty(nameof(ListShortCode), _listShortCode); }
        }

        public string ListName
        {
            get { return base.GetProperty(nameof(ListName), _listName); }
        }

        public string Description
        {
            get { return base.GetProperty(nameof(Description), _description); }
        }

        public string ViewName
        {
            get { return base.GetProperty(nameof(ViewName), _viewName); }
        }

        /// <summary>
        /// Per-field settings of the list, loaded with AllowFilter = 1 added to the criteria.
        /// UpdateFieldWidth sends its changed rows to the store.
        /// </summary>
        [TrackCollectionChanges]
        public ListDetailDataTable ListDetail
        {
            get { return base.GetProperty(nameof(ListDetail), this._listDetail); }
        }

        /// <summary>
        /// Set rows, checked by ListFilterSetRowValidator. The base knows this collection as
        /// "FilterSetJoins", not by the property name.
        /// </summary>
        [AutoCommit]
        [RowValidator(nameof(ListFilterSetRowValidator))]
        public FilterSetDataTable FilterSet
        {
            get { return base.GetProperty("FilterSetJoins", _filterSet); }
            private set { base.SetProperty("FilterSetJoins", ref _filterSet, value); }
        }

        /// <summary>
        /// Filter rows, checked by ListFilterSetDetailRowValidator and registered with the base as
        /// "ListFilters". These are the rows Save_Data passes to the store.
        /// </summary>
        [AutoCommit]
        [TrackCollectionChanges]
        [RowValidator(nameof(ListFilterSetDetailRowValidator))]
        [DefaultColumnAuthorizationMode(CollectionColumnAuthorizationMode.None)]
        public FilterSetDetailDataTable FilterSetDetail
        {
            get
            {
                return base.GetProperty("ListFilters",
                    this._filterSetDetail);
            }
            private set
            {
                base.SetProperty("ListFilters", ref _filterSetDetail, value);
            }
        }

        /// <summary>
        /// Fetches the filter rows of any list by id directly from the store and returns them in a
        /// new typed table. It neither reads nor changes this object's tables.
        /// </summary>
        public FilterSetDetailDataTable GetListFilter(int listId)
        {
            FilterSetDetailDataTable listFilter = new FilterSetDetailDataTable();

            DataSet ds = this._DAL.GetListFilter(null,
                new FilterCriteria("ListId =" + listId), null);

            // Only the first table of the returned DataSet is copied.
            Utilities.BuildTypedDataTable(listFilter, ds.Tables[0]);

            return listFilter;
        }

        /// <summary>
        /// True only while UpdateSetJoinOperatorInFilters writes SetJoinOperator.
        /// Collection_RowChanged returns early while it is set, so those bulk writes trigger no
        /// expression rebuilds.
        /// </summary>
        private bool _updatingFilterSetDetail = false;
        /// <summary>
        /// Appends an empty set for this list and returns its new SetId. With _maxSetId at 3, the
        /// row gets SetId 4 and 4 is returned. Its operator and expression start empty;
        /// UpdateFilterSetDetail fills them.
        /// </summary>
        public int AddFilterSet()
        {
            using (base.BusinessCodeContext)
            {
                FilterSetRow filterSet = FilterSet.NewFilterSetRow();

                filterSet.SetId = ++this._maxSetId;
                filterSet.ListId = this._id;
                filterSet.LogicalOperator = "";
                filterSet.FilterExpression = "";
                FilterSet.AddFilterSetRow(filterSet);
            }

            return this._maxSetId;

        }

        /// <summary>
        /// Deletes a set together with its filter rows, then normalises the join operators of the
        /// sets that remain.
        /// </summary>
        public void RemoveFilterSet(int setId)
        {
            int rowCount = 0;

            // Select skips rows that are already deleted, so removing the same set twice throws
            // the BLLException below.
            FilterSetRow[] drFilterSets = (FilterSetRow[])
                this._filterSet.Select("SetId = " + setId);

            if (drFilterSets.Length == 0)
                throw new BLLException(string.Format("Invalid SetId {0} passed.", setId));

            using (base.BusinessCodeContext)
            {
                // Filter rows of the set are deleted first, then the set row itself.
                DataRow[] rows = _filterSetDetail.Select("SetId = " + setId);
                foreach (DataRow row in rows)
                    row.Delete();
                drFilterSets[0].Delete();
            }

            //update set join operator of the first filter to empty.
            foreach (DataRow dr in this._filterSet.Rows)
            {
                // Remaining sets are walked in table order. The first gets an empty operator, and
                // any later set without one gets AND. Example: sets 1 (empty), 2 (OR) and 3
                // (empty); removing 1 leaves set 2 empty and gives set 3 AND.
                if (dr.RowState != DataRowState.Deleted)
                {
                    rowCount++;
                    if (rowCount == 1)
                    {
                        dr["LogicalOperator"] = "";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(dr["LogicalOperator"].ToString()))
                        {
                            dr["LogicalOperator"] = "AND";
                        }
                        else
                        {
                            dr["LogicalOperator"] = dr["LogicalOperator"].ToString();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Replaces all filter rows of set setId with copies of the non-deleted rows in
        /// filterSetDetail. A setId of 0 means the rows form a new set, which is created here.
        /// Validation runs first, so an invalid row aborts before anything is deleted.
        /// </summary>
        public void UpdateFilterSetDetail(int setId,	FilterSetDetailDataTable filterSetDetail)
        {
            string reason = "";

            //validate the rows
            bool isValid = true;
            int newSetId = 0;

            foreach (FilterSetDetailRow drFilter in filterSetDetail)
            {
                if (drFilter.RowState != DataRowState.Deleted)
                {
                    // Each invalid row keeps its reason in RowError, so the caller's table shows
                    // which rows failed. Valid rows have any earlier error cleared.
                    if (!this.IsFilterSetDetailRowValid(drFilter, out reason))
                    {
                        drFilter.RowError = reason;
                        isValid = false;
                    }
                    else
                    {
                        drFilter.RowError = "";
                    }
                }
            }

            // Thrown only after all rows are checked, so every failing row is marked, not just the
            // first.
            if (!isValid)
                throw new Exception("Some of the values are not valid.");

            //delete old filters of the set
            FilterSetDetailRow[] drFilterSetDetails = (FilterSetDetailRow[])FilterSetDetail.Select("SetId = " + setId);

            using (base.BusinessCodeContext)
            {
                foreach (FilterSetDetailRow drFilter in drFilterSetDetails)
                {
                    drFilter.Delete();
                }
            }

            foreach (FilterSetDetailRow drNewFilter in filterSetDetail)
            {
                using (base.BusinessCodeContext)
                {
                    if (drNewFilter.RowState != DataRowState.Deleted)
                    {
                        // A new row is created instead of moving the incoming one, because a
                        // DataRow belongs to a single DataTable. ListId and a new ListPrefFilterId
                        // come from this object.
                        FilterSetDetailRow filterSetDetail1 = FilterSetDetail.NewFilterSetDetailRow();
                        filterSetDetail1.SetId = setId;

                        // MIN(SetId) on an empty table yields DBNull and the int cast would throw,
                        // so the count check comes first. The lowest set gets an empty join
                        // operator and any other gets AND: with sets 2 and 5, updating set 5 gives
                        // AND. Save_Data later overwrites SetJoinOperator from the set's own
                        // LogicalOperator.
                        if (FilterSet.Select().Length >= 1)
                        {
                            if ((int)FilterSet.Compute("MIN(SetId)", "") == setId)
                            {
                                filterSetDetail1.SetJoinOperator = "";
                            }
                            else
                            {
                                filterSetDetail1.SetJoinOperator = "AND";
                            }
                        }
                        else
                        {
                            filterSetDetail1.SetJoinOperator = "";
                        }

                        filterSetDetail1.LogicalOperator = DBValueToCLRConverter.ToString(drNewFilter.LogicalOperator, "");
                        filterSetDetail1.Expr1 = DBValueToCLRConverter.ToString(drNewFilter.Expr1, "");
                        filterSetDetail1.Expr2 = DBValueToCLRConverter.ToString(drNewFilter.Expr2, "");
                        filterSetDetail1.ListId = this._id;
                        filterSetDetail1.FieldName = drNewFilter.FieldName;
                        filterSetDetail1.Operator = drNewFilter.Operator;
                        filterSetDetail1.DataType = drNewFilter.DataType;
                        // Pre-incrementing keeps ids unique across calls. With the counter at 12,
                        // three copied rows get 13, 14 and 15.
                        filterSetDetail1.ListPrefFilterId = ++this._maxSetDetailId;

                        FilterSetDetail.AddFilterSetDetailRow(filterSetDetail1);
                    }
                }
            }
            // The copies were added with SetId 0. Once AddFilterSet hands out the real id, they
            // are moved to it, and setId is switched so the loop below updates the new set.
            if (setId == 0)
            {
                // this must be a new filter
                newSetId = AddFilterSet();
                foreach (FilterSetDetailRow drNewFilter in FilterSetDetail)
                {
                    if (drNewFilter.RowState != DataRowState.Deleted)
                    {
                        using (base.BusinessCodeContext)
                        {
                            if (drNewFilter.SetId == 0)
                                drNewFilter.SetId = newSetId;
                        }
                    }
                }
                setId = newSetId;
            }

            // Rebuilds the expression of the updated set and fixes its operator: empty for the
            // lowest SetId, AND if it has none. ListId is written on every set row, touched or
            // not.
            foreach (FilterSetRow filterSet in FilterSet.Select())
            {
                using (base.BusinessCodeContext)
                {
                    if (filterSet.SetId == setId)
                    {
                        filterSet.FilterExpression = this.BuildFilterExpresssionInSet(setId);
                        // This Compute runs inside the loop over set rows, so at least one row
                        // exists and MIN cannot be DBNull here.
                        if ((int)FilterSet.Compute("MIN(SetId)", "") == setId)
                        {
                            filterSet.LogicalOperator = "";
                        }
                        else
                        {
                            if (String.IsNullOrEmpty(filterSet.LogicalOperator))
                                filterSet.LogicalOperator = "AND";
                        }

                    }
                    filterSet.ListId = this.Id;
                }
            }
        }

        /// <summary>
        /// Sends the ListDetail rows that the base tracks as changed to the store's width update.
        /// Width is the only ListDetail column granted for editing in the type rules.
        /// </summary>
        public void UpdateFieldWidth()
        {
            List<DataRow> rows = base.GetChangedRows("ListDetail");

            this._DAL.UpdateFieldWidth(rows);

        }


        /// <summary>
        /// The modifier values are the only header values with setters. Save_Data passes ModifierId
        /// and ModifiedOn to the store along with the filter rows.
        /// </summary>
        public int ModifierId
        {
            get { return base.GetProperty(nameof(ModifierId), this._modifierId); }
            set { base.SetProperty(nameof(ModifierId), ref this._modifierId, value); }
        }


        public string ModifierName
        {
            get { return base.GetProperty(nameof(ModifierName), this._modifierName); }
            set { base.SetProperty(nameof(ModifierName), ref this._modifierName, value); }
        }


        public DateTime ModifiedOn
        {
            get { return base.GetProperty(nameof(ModifiedOn), this._modifiedOn); }
            set { base.SetProperty(nameof(ModifiedOn), ref this._modifiedOn, value); }
        }
        #endregion

        /// <summary>
        /// For a row change in the FilterSetDetail collection, runs BuildFilterExpresssionInSet for
        /// the changed row's set. It does nothing while the bulk-update flag is set.
        /// </summary>
        protected override void Collection_RowChanged(string collectionName,
          Object sender, DataRowChangeEventArgs e)
        {
            if (collectionName == nameof(FilterSetDetail))
            {
                if (this._updatingFilterSetDetail)
                    return;
                FilterSetDetailRow drFilterSetDetail = (FilterSetDetailRow)e.Row;
                this.BuildFilterExpresssionInSet(drFilterSetDetail.SetId);
            }

        }
        #region Validator Functions
        /// <summary>
        /// Row validator named on the FilterSet property. It returns KeyOrder when
        /// IsFilterSetRowValid passes and Append otherwise, with the reason coming from that check.
        /// </summary>
        public RowValidationResults ListFilterSetRowValidator(DataRow drow, out String reason)
        {
            reason = "";

            if (this.IsFilterSetRowValid(drow, out reason))
                return RowValidationResults.KeyOrder;
            else
                return RowValidationResults.Append;
        }

        /// <summary>
        /// Row validator named on the FilterSetDetail property. It returns KeyOrder when
        /// IsFilterSetDetailRowValid passes and Append otherwise, passing that check's reason
        /// through.
        /// </summary>
        public RowValidationResults ListFilterSetDetailRowValidator(DataRow drow, out String reason)
        {
            reason = "";

            if (this.IsFilterSetDetailRowValid(drow, out reason))
                return RowValidationResults.KeyOrder;
            else
                return RowValidationResults.Append;
        }

        #endregion

        #region Business Methods
        #region Validation Method
        /// <summary>
        /// Collects the names of all missing values into one message. Field Name and Operator are
        /// always required. Expression1 is required unless the operator is exactly Is Empty or Is
        /// Not Empty. Expression2 is required only for Between, matched after trimming and ignoring
        /// case. A blank field name on a Between row with Expr1 5 and blank Expr2 gives "Field
        /// Name, Expression2 missing."
        /// </summary>
        internal bool IsFilterSetDetailRowValid(DataRow filterSetDetailRow, out string reason)
        {
            reason = "";
            string missingColumns = "";
            // DBNull.ToString returns an empty string, so null columns count as missing.
            if (filterSetDetailRow["FieldName"].ToString().Trim().Length == 0)
                missingColumns = "Field Name";

            if (filterSetDetailRow["Operator"].ToString().Trim().Length == 0)
                missingColumns += (missingColumns == string.Empty) ? "Operator" : ", Operator";

            if(filterSetDetailRow["Operator"].ToString() != "Is Empty" 
                && filterSetDetailRow["Operator"].ToString() != "Is Not Empty") {
                if (filterSetDetailRow["Expr1"].ToString().Trim().Length == 0)
                    missingColumns += (missingColumns == string.Empty) ? "Expression1" : ", Expression1";
            }
            
            if(filterSetDetailRow["Operator"].ToString().Trim().ToUpper() == "BETWEEN")
            {
                if (filterSetDetailRow["Expr2"].ToString().Trim().Length == 0)
                    missingColumns += (missingColumns == string.Empty) ? "Expression2" : ", Expression2";
            }
            if (missingColumns.Length > 0)
            {
                reason = missingColumns + " missing.";
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// A set row is valid only when its FilterExpression is non-empty. The message is looked up
        /// in the resource manager with that English text as the key.
        /// </summary>
        internal bool IsFilterSetRowValid(DataRow filterSetRow, out string reason)
        {
            reason = "";
            if (filterSetRow["FilterExpression"].ToString().Length == 0)
            {
                reason= AppContext.VeldeBexResourceManager.GetString("Enter Field Filter Expression.");
                return false;
            }
            else
                return true;
        }
        #endregion

        #endregion


        #region Authorization Rules
        /// <summary>
        /// Every role from GetAllRoles gets delete and edit on both filter collections, add on
        /// FilterSet, edit on ListDetail, and edit on the columns listed below. Column names are
        /// read from the typed tables' column objects.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
            IModuleRightsReader securityMgr = Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> roles = securityMgr.GetEditAllowedRoles(ModuleShortCode);

            base.AuthorizationRules.AllowDeleteFromCollection(
                nameof(FilterSetDetail), securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowDeleteFromCollection(
                nameof(FilterSet), securityMgr.GetAllRoles().ToArray());
            
            base.AuthorizationRules.AllowEditCollection(
                nameof(FilterSetDetail), securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowAddToCollection(
                nameof(FilterSet), securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditCollection(
                nameof(FilterSet), securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditCollection(
                nameof(ListDetail), securityMgr.GetAllRoles().ToArray());

            // The column grants cover seven FilterSetDetail columns, four FilterSet columns, and
            // only Width of ListDetail.
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.FieldNameColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.OperatorColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.Expr1Column.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.Expr2Column.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.LogicalOperatorColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.SetJoinOperatorColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSetDetail), this._filterSetDetail.SetIdColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSet), this._filterSet.LogicalOperatorColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSet), this._filterSet.FilterExpressionColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSet), this._filterSet.SetIdColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(FilterSet), this._filterSet.ListIdColumn.ColumnName, securityMgr.GetAllRoles().ToArray());
            base.AuthorizationRules.AllowEditColumn(nameof(ListDetail), this._listDetail.WidthColumn.ColumnName, securityMgr.GetAllRoles().ToArray());

        }

		protected override void AddMemberAuthorizationRulesForInstance()
        {

        }

        /// <summary>
        /// Static rules for the type as a whole: every role returned by the rights reader may get
        /// and edit a ListConfigModel.
        /// </summary>
        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader securityMgr = Unity.Instance.Resolve<IModuleRightsReader>();

            List<String> roles = securityMgr.GetAllRoles();

            AuthorizationRules.AllowGet(typeof(ListConfigModel), roles.ToArray());
            AuthorizationRules.AllowEdit(typeof(ListConfigModel), roles.ToArray());

        }
        #endregion

        #region Data Access
        /// <summary>
        /// Loads header, detail and filter rows for the same criteria. Only the detail query adds
        /// AllowFilter = 1, so ListDetail holds just the filterable fields.
        /// </summary>
        protected override void Get_Data(FilterCriteria criteria)
        {

            // A separate criteria object is built so the extra AllowFilter clause leaves the
            // criteria used for header and filters unchanged.
            FilterCriteria filter = new FilterCriteria();
            filter.Add(criteria.ToString());
            filter.Add("AllowFilter = 1");
            //<> Required _dstlistDetail and "FilterSet" Tables 

            DataSet ds = this._DAL.GetListHeader(null,
                criteria, null);

            DataSet dstListDetail = this._DAL.GetListDetail(null,
                filter, null);
            DataSet ds1 = this._DAL.GetListFilter(null,
                criteria, null);

            // When no header matches, an empty row is added so Load can always read Rows[0]
            // instead of failing on an empty table.
            if (ds.Tables[0].Rows.Count == 0)
            {
                DataRow dr = ds.Tables[0].NewRow();
                ds.Tables[0].Rows.Add(dr);
            }

            this.Load(ds, dstListDetail, ds1);
        }

        /// <summary>
        /// List queries go straight to the header query with the caller's columns, criteria and
        /// sort order.
        /// </summary>
        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return this._DAL.GetListHeader(columns, criteria, sortOrder);
        }

        /// <summary>
        /// Order matters here. Join operators are copied onto filter rows before SetIds are
        /// renumbered, and both finish before the filter rows are saved. The set table itself is
        /// not passed to the store, so SetJoinOperator on the filter rows is what carries each
        /// set's operator into the next Load.
        /// </summary>
        protected override void Save_Data()
        {
            // Update set join operators in filters.
            this.UpdateSetJoinOperatorInFilters();
            this.RenumberingSequence();
            // Besides the filter rows, only the list id and the modifier values are handed to the
            // store.
            this._DAL.Save(this.FilterSetDetail, this.Id, this.ModifierId, this.ModifiedOn);

            //Update to cache so that the list configuration is modified
            if (CacheManager.Instance.IsInCache(ListShortCode))
            {
                // A cached configuration for this list code is dropped, and GetListConfiguration
                // is called for the code straight away. Nothing happens when the code is not
                // cached.
                CacheManager.Instance.RemoveFromCache(ListShortCode);
                BusinessListConfigReader.GetListConfiguration(ListShortCode);
            }
        }
        #endregion


        #region Data Access Helper Methods
        /// <summary>
        /// Fills header fields from the first header row, copies detail and filter rows into the
        /// typed tables, then derives the set table and the two id counters.
        /// BuildFilterSetDataTable must run after the filter rows are in place, and the counters
        /// must be computed after the sets exist.
        /// </summary>
        private void Load(DataSet dsListHeader,
            DataSet dstListDetail, DataSet dstListFilter)
        {
            DataRow dr = dsListHeader.Tables[0].Rows[0];

            // _id is assigned before BuildFilterSetDataTable runs, because that method stamps each
            // set row with this.Id.
            this._id = DBValueToCLRConverter.ToInt(dr["ListId"], 0);
            this._listShortCode = DBValueToCLRConverter.ToString(dr["ListShortCode"], "");
            this._listName = DBValueToCLRConverter.ToString(dr["ListName"], "");
            this._description = DBValueToCLRConverter.ToString(dr["Description"], "");
            this._viewName = DBValueToCLRConverter.ToString(dr["ViewName"], "");
            this._modifierId = DBValueToCLRConverter.ToInt(dr["LastModifiedById"], 0);
            this._modifierName = DBValueToCLRConverter.ToString(dr["LastModifiedBy"], "");
            // DateTime.Now is the fallback value passed for LastModifiedOn.
            this._modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], DateTime.Now);
            // The fields are not reassigned: the tables created in Initialize are the ones handed
            // over to be filled.
            Utilities.BuildTypedDataTable(this._listDetail, dstListDetail.Tables[0]);
            Utilities.BuildTypedDataTable(this._filterSetDetail, dstListFilter.Tables[0]);

            this.BuildFilterSetDataTable();

            // Compute on an empty table returns DBNull and the int cast would throw, hence the
            // row-count checks. With no rows, both counters start at 0, so the first new set gets
            // 1.
            if (this._filterSet.Rows.Count > 0)
                this._maxSetId = (int)this._filterSet.Compute("MAX(SetId)", "");
            else
                this._maxSetId = 0;

            if (this._filterSetDetail.Rows.Count > 0)
                this._maxSetDetailId = (int)this._filterSetDetail.Compute("MAX(ListPrefFilterId)", "");
            else
                this._maxSetDetailId = 0;


        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal: it's becomes
        /// it''s. Null passes through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private ColumnList GetViewColumns(string listShortCode)
        {
            //Select FieldName from ListDetails where 
            //ListShortCode = listShortCode and AllowDisplay = true
            //order by DisplayOrder

            ColumnList columnList = new ColumnList();

            DataSet ds = this._DAL.GetListDetail(
                new ColumnList("FieldName"),
                new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' and AllowDisplay=1"),
                new SortOrder("DisplayOrder"));

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                columnList.Add(DBValueToCLRConverter.ToString(dr["FieldName"], ""));
            }

            return columnList;
        }

        private Dictionary<String, String> GetViewCaptions(string listShortCode)
        {
            //Select FieldName, DisplayName from ListDetails where 
            //ListShortCode = listShortCode
            //order by DisplayOrder

            Dictionary<string, string> displayText = new Dictionary<string, string>();
            ColumnList columnList = new ColumnList();

            DataSet ds = this._DAL.GetListDetail(
                new ColumnList("FieldName, DisplayName"),
                new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"),
                new SortOrder("DisplayOrder"));

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (DBValueToCLRConverter.ToString(dr["DisplayName"], "") == "")
                {
                    displayText.Add(DBValueToCLRConverter.ToString(dr["FieldName"], ""),
                        Utilities.SpacedPascal(DBValueToCLRConverter.ToString(dr["FieldName"], "")));
                }
                else
                {
                    displayText.Add(DBValueToCLRConverter.ToString(dr["FieldName"], ""),
                        DBValueToCLRConverter.ToString(dr["DisplayName"], ""));
                }
            }

            return displayText;
        }

        private Dictionary<string, string> GetViewFormats(string listShortCode)
        {
            //Select FieldName, DisplayFormat from ListDetails where 
            //ListShortCode = listShortCode
            //order by DisplayOrder

            Dictionary<string, string> displayFormats = new Dictionary<string, string>();
            ColumnList columnList = new ColumnList();

            DataSet ds = this._DAL.GetListDetail(
                new ColumnList("FieldName, DisplayFormat"),
                new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"),
                new SortOrder("DisplayOrder"));

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                displayFormats.Add(DBValueToCLRConverter.ToString(dr["FieldName"], ""),
                    DBValueToCLRConverter.ToString(dr["DisplayFormat"], ""));
            }

            return displayFormats;
        }

        private List<string> GetCheckboxColumns(string listShortCode)
        {
            //Select FieldName, ShowCheckbox from ListDetails where 
            //ListShortCode = listShortCode
            //order by DisplayOrder

            List<string> checkboxColumns = new List<string>();
            ColumnList columnList = new ColumnList();

            DataSet ds = this._DAL.GetListDetail(
                new ColumnList("FieldName, ShowCheckbox"),
                new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "'"),
                new SortOrder("DisplayOrder"));

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (DBValueToCLRConverter.ToBoolean(dr["ShowCheckbox"]))
                    checkboxColumns.Add(DBValueToCLRConverter.ToString(dr["FieldName"], ""));
            }

            return checkboxColumns;
        }

        /// <summary>
        /// Gets the filter for the view from the ListPrefFilter Table
        /// </summary>
        /// <param name="listShortCode"></param>
        /// <returns></returns>
        private FilterCriteria GetViewFilter(string listShortCode)
        {
            BusinessUserBase user = (BusinessUserBase)AppContext.User;

            FilterCriteria filter = new FilterCriteria();

            DataSet ds = this._DAL.GetListFilter(null,
                null, null);

            DataTable dtSetIds = ds.Tables[0].DefaultView.ToTable(true, "SetId");
            foreach(DataRow dr in dtSetIds.Rows)
            {
                string sFilter = this.GetFilterString(dr, DBValueToCLRConverter.ToString(dr["DataType"], ""));
                filter.Add(FilterCriteriaJoinTypes.And, sFilter);
	        }


            return filter;
        }

        /// <summary>
        /// Gets the sort order of the view from the USerListSortOrder Table
        /// </summary>
        /// <param name="listShortCode"></param>
        /// <returns></returns>
        private SortOrder GetViewSortOrder(string listShortCode)
        {
            BusinessUserBase user = (BusinessUserBase)AppContext.User;

            SortOrder so = new SortOrder();

            //<> Retrieve the sort order from UserPrefs
            DataSet ds = this._DAL.GetUserListSortOrder(
                new ColumnList("FieldName", "Sort"),
                new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' AND UserId = " + user.UserId +
                "  AND SortSequence is not null"),
                new SortOrder("SortSequence"));

            //<> If no user selections exist load Default Sort order from ListDetail
            if (ds.Tables[0].Rows.Count == 0)
            {
                DataSet dsSort = this._DAL.GetListDetail(
                    new ColumnList("FieldName as FieldName", "SortDirection as Sort"),
                    new FilterCriteria("ListShortCode = '" + EscapeSqlLiteral(listShortCode) + "' AND SortSequence is not null"),
                    new SortOrder("SortSequence"));

                foreach (DataRow dr in dsSort.Tables[0].Rows)
                {
                    if (dr["Sort"].ToString().ToUpper().StartsWith("D"))
                        so.Add(dr["FieldName"].ToString().Trim(), SortOrders.Descending);
                    else
                        so.Add(dr["FieldName"].ToString().Trim());

                }

            }
            else
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (dr["Sort"].ToString().ToUpper().StartsWith("D"))
                        so.Add(dr["FieldName"].ToString().Trim(), SortOrders.Descending);
                    else
                        so.Add(dr["FieldName"].ToString().Trim());

                }
            }

            return so;

        }

        private string GetFilterString(DataSet source, int setId)
        {
            string filterStr = "";
            string expr1 = "", expr2 = "";
            DataRow[] drs = source.Tables[0].Select("SetId=" + setId);
	        foreach (DataRow drFilter in drs)
            {
                if (drFilter["DataType"].ToString().ToLower().Equals("string") ||
                 drFilter["DataType"].ToString().ToLower().Contains("char") ||
                 drFilter["DataType"].ToString().ToLower().Contains("date"))
               {
                    expr1 = "'" + EscapeSqlLiteral(drFilter["Expr1"].ToString()) + "'";
                    expr2 = "'" + EscapeSqlLiteral(drFilter["Expr2"].ToString()) + "'";
                }
                else if (drFilter["DataType"].ToString().ToLower().Equals("bool") ||
                    drFilter["DataType"].ToString().ToLower().Equals("bit"))
                {
                    if (drFilter["Expr1"].ToString().ToLower().Equals("true"))
                        expr1 = "1";
                    else
                        expr1 = "0";
                }
                else
                {
                    expr1 = drFilter["Expr1"].ToString();
                    expr2 = drFilter["Expr2"].ToString();
                }

                if (drFilter["Operator"].ToString().ToLower().Equals("between"))
                {
                    if (drFilter["DataType"].ToString().ToLower().Contains("date"))
                    {
                        filterStr = filterStr + " "
                            + drFilter["FieldName"].ToString()
                            + " " + drFilter["Operator"].ToString()
                            + " CONVERT(smalldatetime, " + expr1 + ", 103) and CONVERT(smalldatetime, " + expr2 + ", 103)";
                    }
                    else
                    {
                        filterStr = filterStr + " " + drFilter["FieldName"].ToString() + " " + drFilter["Operator"].ToString() + " " +
                           expr1 + " and " + expr2;
                    }
                }
                else if (drFilter["Operator"].ToString().ToLower().Equals("is empty"))
                {
                    filterStr = filterStr + drFilter["FieldName"].ToString() + " is null";
                }
                else if (drFilter["Operator"].ToString().ToLower().Equals("is not empty"))
                {
                    filterStr = filterStr + drFilter["FieldName"].ToString() + " is not null";
                }
                else if (drFilter["Operator"].ToString().ToLower().Equals("within last"))
                {
                    int days = 0;
                    if (drFilter["Expr2"].ToString().ToLower().Equals("days"))
                        days = int.Parse(drFilter["Expr1"].ToString());
                    if (drFilter["Expr2"].ToString().ToLower().Equals("weeks"))
                        days = int.Parse(drFilter["Expr1"].ToString()) * 7;
                    if (drFilter["Expr2"].ToString().ToLower().Equals("months"))
                        days = int.Parse(drFilter["Expr1"].ToString()) * 30;


                    DateTime toDate = DateTime.Now;
                    DateTime fromDate = toDate.AddDays(-1 * days);
                    filterStr = filterStr + " " + drFilter["FieldName"].ToString() +
                        " between  CONVERT(smalldatetime, '"
                        + fromDate.ToString("dd/MM/yyyy") + "', 103) and CONVERT(smalldatetime, '" +
                        toDate.ToString("dd/MM/yyyy") + "', 103)";
                }
                else
                {
                    if (drFilter["DataType"].ToString().ToLower().Contains("date"))
                    {
                        filterStr = filterStr + "CONVERT(date, " + drFilter["FieldName"].ToString() + ", 103) "
                            + drFilter["Operator"].ToString() + " CONVERT(date, " + expr1 + ", 103)";
                    }
                    else
                    {
                        filterStr = filterStr + drFilter["FieldName"].ToString() + " " + drFilter["Operator"].ToString() +
                          " " + expr1;
                    }
                }

                filterStr += " AND ";
            }

            if ( filterStr.Length > 0 )
                filterStr = filterStr.Substring(0, filterStr.Length - 5);
            
            return filterStr;
        }

        /// <summary>
        /// Creates one set row per distinct SetId in the filter rows. Each set takes its
        /// LogicalOperator from the SetJoinOperator of its first filter row, which is where
        /// Save_Data stored it. The set's FilterExpression is built after the row is added.
        /// </summary>
        private void BuildFilterSetDataTable()
        {
            int setId = 0;

            // ToTable with true returns distinct values. Filter rows with SetIds 1, 1 and 2 give
            // two sets.
            DataTable dtSetIds = _filterSetDetail.DefaultView.ToTable(
                true, FilterSetDetail.SetIdColumn.ColumnName);

            foreach (DataRow dr in dtSetIds.Rows)
            {
                setId = DBValueToCLRConverter.ToInt( dr["SetId"], 0);
                FilterSetDetailRow[] drs = (FilterSetDetailRow[])
                _filterSetDetail.Select("SetId = " + setId);
                FilterSetRow filterSet = _filterSet.NewFilterSetRow();
                filterSet.SetId = setId;
                filterSet.ListId = this.Id;
                // A null SetJoinOperator leaves the set's LogicalOperator unassigned.
                if (!drs[0].IsSetJoinOperatorNull())
                    filterSet.LogicalOperator = drs[0].SetJoinOperator;

                _filterSet.AddFilterSetRow(filterSet);

                filterSet.FilterExpression = this.BuildFilterExpresssionInSet(setId);
            }

        }

        /// <summary>
        /// Update Set join operator for all filters in all sets.
        /// </summary>
        private void UpdateSetJoinOperatorInFilters()
        {
            DataRow[] drSrcFilterSets;
            // Sets with no filter rows are skipped. For the others, every filter row receives the
            // set's LogicalOperator: set 2 with OR writes OR on each of its rows.
            foreach (FilterSetRow filterSet in this._filterSet.Select())
            {
                drSrcFilterSets = (DataRow[])
                this._filterSetDetail.Select("SetId = " + filterSet.SetId);

                if (drSrcFilterSets.Length == 0)
                    continue;

                try
                {
                    // The flag is cleared in finally, so an exception from a setter cannot leave
                    // row-change handling switched off.
                    _updatingFilterSetDetail = true;
                    foreach (FilterSetDetailRow drSrcFilter in drSrcFilterSets)
                    {
                        drSrcFilter.SetJoinOperator = filterSet.LogicalOperator;
                    }
                }
                finally
                {
                    _updatingFilterSetDetail = false;
                }
            }
        }

        /// <summary>
        /// Joins the fragments of one set's filter rows, skipping blank rows and rows that carry a
        /// RowError. It then trims the result and drops a leading AND or OR, because the first
        /// condition joins to nothing.
        /// </summary>
        private string BuildFilterExpresssionInSet(int setId)
        {
            string filterString = "";
            string dataType;

            // Sorting by ListPrefFilterId keeps conditions in creation order, since
            // UpdateFilterSetDetail hands out those ids from an increasing counter.
            DataRow[] drFilterSetDetails = _filterSetDetail.Select("SetId = " + setId, "ListPrefFilterId");

	        foreach (DataRow drFilterSetDetail in drFilterSetDetails)
            {
                if ( this.IsBlankRow(drFilterSetDetail) )
                {
                    //<> If this is a blank row from user, ignore it
                    continue;
                }

                // RowError is set by UpdateFilterSetDetail's validation, so rejected rows stay out
                // of the expression.
                if (!string.IsNullOrEmpty(drFilterSetDetail.RowError ))
                {
                    //<> Don't include what's in error
                    continue;
                }


                dataType = DBValueToCLRConverter.ToString(drFilterSetDetail["DataType"], "");

                filterString += GetFilterString(drFilterSetDetail, dataType);
	        }

            filterString = filterString.Trim();
            // After Trim, the text starts with the first row's operator if it has one. Rows "AND
            // Qty > 5" and "OR Status = 'Open'" give " Qty > 5 OR Status = 'Open'".
            if (filterString.StartsWith("AND"))
                filterString = filterString.Substring(3);
            else if (filterString.StartsWith("OR"))
                filterString = filterString.Substring(2);

            return filterString;
        }

        /// <summary>
        /// Turns one filter row into a condition fragment prefixed by the row's LogicalOperator.
        /// Values are quoted and escaped for string, char and date types. For bool and bit, only
        /// "true" in any case gives 1 and anything else gives 0. All other types insert the values
        /// as typed.
        /// </summary>
        private string GetFilterString(DataRow drFilter, string dataType)
        {
            string filterStr = "";
            string expr1 = "", expr2 = "";
            string decorator = "";

            if (dataType.ToLower().Equals("string") ||
                    dataType.ToLower().Contains("char") ||
                    dataType.ToLower().Contains("date"))
            {
                expr1 = "'" + EscapeSqlLiteral(drFilter["Expr1"].ToString()) + "'";
                expr2 = "'" + EscapeSqlLiteral(drFilter["Expr2"].ToString()) + "'";
            }
            else if (dataType.ToLower().Equals("bool") ||
                dataType.ToLower().Equals("bit"))
            {
                if (drFilter["Expr1"].ToString().ToLower().Equals("true"))
                    expr1 = "1";
                else
                    expr1 = "0";
            }
            else
            {
                expr1 = drFilter["Expr1"].ToString();
                expr2 = drFilter["Expr2"].ToString();
            }

            // Between uses both expressions. For date types, each one is converted with style 103,
            // the dd/mm/yyyy format of SQL Server's CONVERT.
            if (drFilter["Operator"].ToString().ToLower().Equals("between"))
            {
                if (dataType.ToLower().Contains("date"))
                {
                    filterStr = filterStr + " "
                        + drFilter["FieldName"].ToString()
                        + " " + drFilter["Operator"].ToString()
                        + " CONVERT(smalldatetime, " + expr1 + ", 103) and CONVERT(smalldatetime, " + expr2 + ", 103)";
                }
                else
                {
                    filterStr = filterStr + " " + drFilter["FieldName"].ToString() + " " + drFilter["Operator"].ToString() + " " +
                       expr1 + " and " + expr2;
                }
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("is empty"))
            {
                // Is Empty and Is Not Empty become null tests and ignore both expressions.
                filterStr = filterStr + drFilter["FieldName"].ToString() + " is null";
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("is not empty"))
            {
                filterStr = filterStr + drFilter["FieldName"].ToString() + " is not null";
            }
            else if (drFilter["Operator"].ToString().ToLower().Equals("within last"))
            {
                //<> Lets get the current date and subtract well.
                int days = 0;
                // Within last turns Expr1 into a day count using the unit in Expr2: 2 weeks gives
                // 14 and 3 months gives 90. An unknown unit leaves 0, so the range runs from today
                // to today. A non-numeric Expr1 makes int.Parse throw FormatException.
                if (drFilter["Expr2"].ToString().ToLower().Equals("days"))
                    days = int.Parse(drFilter["Expr1"].ToString());
                if (drFilter["Expr2"].ToString().ToLower().Equals("weeks"))
                    days = int.Parse(drFilter["Expr1"].ToString()) * 7;
                if (drFilter["Expr2"].ToString().ToLower().Equals("months"))
                    days = int.Parse(drFilter["Expr1"].ToString()) * 30;


                // Both bounds are formatted as dd/MM/yyyy to match style 103 in the CONVERT calls.
                DateTime toDate = DateTime.Now;
                DateTime fromDate = toDate.AddDays(-1 * days);
                filterStr = filterStr + " " + drFilter["FieldName"].ToString() +
                    " between  CONVERT(smalldatetime, '"
                    + fromDate.ToString("dd/MM/yyyy") + "', 103) and CONVERT(smalldatetime, '" +
                    toDate.ToString("dd/MM/yyyy") + "', 103)";
            }
            else
            {
                // Any other operator text is copied as is between field and value. For date types,
                // both sides are compared as CONVERT(date, ..., 103).
                if (dataType.ToLower().Contains("date"))
                {
                    filterStr = filterStr + "CONVERT(date, " + drFilter["FieldName"].ToString() + ", 103) "
                        + drFilter["Operator"].ToString() + " CONVERT(date, " + expr1 + ", 103)";
                }
                else
                {
                    filterStr = filterStr + drFilter["FieldName"].ToString() + " " + drFilter["Operator"].ToString() +
                      " " + expr1;
                }
            }

            // With AND, field Qty, operator > and an int value of 5, the result is " AND Qty > 5".
            // An empty LogicalOperator leaves two leading spaces instead.
            if (!string.IsNullOrEmpty(drFilter["LogicalOperator"].ToString()))
            {
                decorator = drFilter["LogicalOperator"].ToString();
            }

            filterStr = " " + decorator + " " + filterStr;
            return filterStr;
        }

        /// <summary>
        /// A row counts as blank only when field name, operator and Expr1 are all empty. DBNull
        /// converts to an empty string, so null columns count as empty too.
        /// </summary>
        private bool IsBlankRow(DataRow filterSetDetail)
        {
            if (filterSetDetail["FieldName"].ToString().Length == 0 &&
                 filterSetDetail["Operator"].ToString().Length == 0 &&
                 filterSetDetail["Expr1"].ToString().Length == 0)
            {
                return true;
            }
            else
                return false;
        }

        private void ResequenceSetIds()
        {

        }

        /// <summary>
        /// Renumbers this list's sets as 1, 2, 3 in ascending SetId order by rewriting SetId on
        /// their filter rows; the set rows keep their old ids. Sets 2, 5 and 9 move their filter
        /// rows to 1, 2 and 3, and the rows moved to 1 lose their SetJoinOperator.
        /// </summary>
        private void RenumberingSequence()
        {
            int oldSequence = 0;
            int newSequence = 0;

            DataRow[] drs = FilterSet.Select("ListId = " + _id, "SetId");

            using (base.BusinessCodeContext)
            {
                // With distinct positive SetIds taken in ascending order, each new number is at
                // most the old one. Rows already moved therefore never match a later set's Select.
                foreach (DataRow dr in drs)
                {
                    oldSequence = DBValueToCLRConverter.ToInt(dr["SetId"], 0);
                    newSequence++;

                    FilterSetDetailRow[] drsChild =
                        (FilterSetDetailRow[])FilterSetDetail.Select("SetId = " + oldSequence);

                    foreach (FilterSetDetailRow drChild in drsChild)
                    {
                        drChild.SetId = newSequence;

                        if (newSequence == 1)
                        {
                            drChild.SetJoinOperator = "";
                        }

                    }

                }
            }
        }

        #endregion

    }
}
