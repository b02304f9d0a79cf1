/*
 * Represents one stock point as a business object that loads, validates, authorizes, saves and
 * deletes itself through an IStockPointDataAccess resolved in Initialize. Get_Data fills the
 * private fields from the first row of the fetched data set via Load. Save_Data hands those fields
 * back, together with the loaded DataVersion, to the data access Save, which inserts when Id is
 * not positive and updates otherwise. Stock points of Type "L" are guarded in three places:
 * instance authorization marks them read-only, a class validator checks for that type, and
 * deletion is refused. Ids 1 and 2 also cannot be deleted.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Core;
using VeldeBex.Validators;
using VeldeBex.Security;
using IXLEDEX.StockPoint.Business.Validators;
using IXLEDEX.Globalization;
using Microsoft.Practices.Unity;
using NPOS.Types.StockPoint;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPoint.Business
{
	/// <summary>
	/// Attaches StockPointValidator to the whole object; it logs an error when the current stock
	/// point registered in Unity has Type "L".
	/// </summary>
	[StockPointValidator]
	public class StockPointModel : RootBusinessObjectBase, IStockPointModel
	{

        #region Fields
		private int _id;
		private string _name;
        private string _type;
        private bool _isExtinct;
		/// <summary>
		/// Row version read from the DataVersion column; it is not exposed as a property but is
		/// passed back on Save so the update procedure receives the version that was loaded.
		/// </summary>
		private long _timestamp;
		
		private int _creatorId;
		private string _creatorName;
		private DateTime _createdOn;
		
		private int _modifierId;
		private string _modifierName;
		private DateTime _modifiedOn;

        /// <summary>
        /// Resolved in Initialize rather than at declaration; every data method below depends on
        /// it.
        /// </summary>
        IStockPointDataAccess _DAL;

        /// <summary>
        /// Module code used to look up the create, get, edit and delete roles in
        /// AddObjectAuthorizationRules.
        /// </summary>
        private const string ModuleShortCode = "StockPoint";

		#endregion
		
		#region Initialization:

        protected override void Initialize()
		{
            _DAL = Unity.Instance.Resolve<IStockPointDataAccess>(); 
		}


        #endregion


        #region Properties
        public int Id
        {
            get { return GetProperty<int>("Id", _id, 0); }
        }

        [LeadingTrailingSpacesValidator(MessageTemplateResourceType = typeof(Contents),
            MessageTemplateResourceName = "Generic_LeadingTrailingSpaces")]
        [StockPointNameUnique(MessageTemplateResourceType = typeof(Contents),
            MessageTemplateResourceName = "Generic_UniqueName",
            Tag = "Stock Point name")]
        [StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Contents),
             MessageTemplateResourceName = "Generic_RequiredStringLength")]
        public string Name
        {
            get { return GetProperty<string>("Name", _name, ""); }
            set { SetProperty<string>("Name", ref _name, value); }
        }

        public string Type
        {
            get { return GetProperty<string>("Type", _type, ""); }
            set { SetProperty<string>("Type", ref _type, value); }
        }

        public bool IsExtinct
        {
            get { return GetProperty<bool>("IsExtinct", _isExtinct, false); }
            set { SetProperty<bool>("IsExtinct", ref _isExtinct, value); }
        }

        /// <summary>
        /// Returns whether no other stored stock point uses the name. Zero matches means unique and
        /// more than one means not unique. Exactly one match is unique only when its StockPointId
        /// equals currentStockPointId, which lets an edited record keep its own name. For example,
        /// renaming id 7 to "Main" when the only match has id 7 gives true, while a match with id 3
        /// gives false.
        /// </summary>
        public bool IsNameUnique(string nameToCheck, int currentStockPointId)
        {
            bool isNameUnique = true;

            // Single quotes are doubled because the name is embedded in a filter string literal,
            // so Dock's becomes Dock''s; a null name stays null and concatenates as an empty
            // string.
            string safeName = nameToCheck == null ? null : nameToCheck.Replace("'", "''");
            string condition = "";
            // When AppIsCaseSensitive is true both sides are upper-cased, so "Main" and "MAIN"
            // count as the same name; otherwise a plain equality is sent.
            if (AppContext.AppIsCaseSensitive)
            {
                condition = "Upper(StockPointName)= Upper('" + safeName + "')";
            }
            else
            {
                condition = "StockPointName= '" + safeName + "'";
            }

            DataSet dsStockPointIssue = _DAL.GetStockPoint(null, new FilterCriteria(condition), null);
            if (dsStockPointIssue.Tables[0].Rows.Count == 0)
                isNameUnique = true;
            else if (dsStockPointIssue.Tables[0].Rows.Count > 1)
                isNameUnique = false;
            else if (dsStockPointIssue.Tables[0].Rows.Count == 1)
                if (currentStockPointId != (int)(dsStockPointIssue.Tables[0].Rows[0]["StockPointId"]))
                    isNameUnique = false;
                else
                    isNameUnique = true;
            else
                isNameUnique = false;

            return isNameUnique;
        }

        /// <summary>
        /// Returns false with a localized reason for logistics stock points (Type "L") and for ids
        /// 1 and 2, with the Type check running first. Otherwise it returns true and the reason is
        /// an empty string.
        /// </summary>
        public bool CanDeleteStockPoint(out string reason)
        {
            reason = string.Empty;
            bool canDelete = true;
            if (Type == "L")
            {
                reason = AppContext.ResourceManager.GetString("StockPoint_LogisticsStockPointDeletionNotAllowed");
                return false;
            }
            // The message for these two ids is formatted with the stock point's Name.
            if (Id == 1 || Id == 2)
            {
                if (string.IsNullOrEmpty(reason))
                    reason = string.Format(AppContext.ResourceManager.GetString("StockPoint_DefaultStockPointDeletionNotAllowed"), Name);
                else
                    reason = reason + "\n" + string.Format(AppContext.ResourceManager.GetString("StockPoint_DefaultStockPointDeletionNotAllowed"), Name);
                return false;
            }
            return canDelete;
        }

        #endregion // Properties

        #region ICreationTrackingTarget Members Implementation

		public int CreatorId
		{
			get { return GetProperty<int>("CreatorId", _creatorId, 0); }
            set { SetProperty<int>("CreatorId", ref _creatorId, value); }
		}

		public string CreatorName
		{
			get { return GetProperty<string>("CreatorName", _creatorName, ""); }
            set { SetProperty<string>("CreatorName", ref _creatorName, value); }
		}

		public DateTime CreatedOn
		{
			get { return GetProperty<DateTime>("CreatedOn", _createdOn, DateTime.Now); }
            set { SetProperty<DateTime>("CreatedOn", ref _createdOn, value); }
		}

		#endregion

		#region IModificationTrackingTarget Members Implementation
		
		public int ModifierId
		{
			get { return GetProperty<int>("ModifierId", _modifierId, 0); }
			set { SetProperty<int>("ModifierId", ref _modifierId, value); }
		}

		public string ModifierName
		{
			get { return GetProperty<string>("ModifierName", _modifierName, ""); }
			set { SetProperty<string>("ModifierName", ref _modifierName, value); }
		}

		public DateTime ModifiedOn
		{
			get { return GetProperty<DateTime>("ModifiedOn", _modifiedOn, DateTime.Now); }
			set { SetProperty<DateTime>("ModifiedOn", ref _modifiedOn, value); }
		}
		
		#endregion

        #region Authorization Rules

        protected override void AddMemberAuthorizationRulesForType()
		{
		}

        /// <summary>
        /// Logistics stock points (Type "L") become read-only per instance, with a localized
        /// explanation; other types get no instance rule.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForInstance()
        {
            if (Type == "L")
                AuthorizationRules.InstanceMarkReadOnly(string.Format(AppContext.ResourceManager.GetString("StockPoint_LogisticsStockPointEditingNotAllowed")));
        }
        
		/// <summary>
		/// Reads the role list for each operation of the StockPoint module from IModuleRightsReader
		/// and registers it on the type.
		/// </summary>
		protected static void AddObjectAuthorizationRules()
		{
			IModuleRightsReader securityObj = Unity.Instance.Resolve<IModuleRightsReader>();

			//Creation
			List<string> createAllowedRoles = securityObj.GetCreateAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowCreate(typeof(StockPointModel), createAllowedRoles.ToArray());

			//Get            
			List<string> GetAllowedRoles = securityObj.GetGetAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowGet(typeof(StockPointModel), GetAllowedRoles.ToArray());

			//Edit            
			List<string> EditAllowedRoles = securityObj.GetEditAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowEdit(typeof(StockPointModel), EditAllowedRoles.ToArray());

			//Remove
			List<string> deleteAllowedRoles = securityObj.GetDeleteAllowedRoles(ModuleShortCode);
			AuthorizationRules.AllowDelete(typeof(StockPointModel), deleteAllowedRoles.ToArray());
		}
		#endregion

		#region DataAccess

		/// <summary>
		/// The filter 1 = 2 matches no rows, so the query returns only the column layout. When
		/// IsNew holds, Get_Data then adds one blank row, giving Load a row whose nulls become the
		/// defaults.
		/// </summary>
		protected override void New_Data()
		{
            Get_Data(new FilterCriteria("1 = 2"));
		}

		protected override void Get_Data(FilterCriteria criteria)
		{
			DataSet dsStockPoint = _DAL.GetStockPoint(null, criteria, null);

			// A new object gets an empty row appended so Load, which reads Rows[0], has a row to
			// read.
			if (IsNew)
			{
				DataRow row = dsStockPoint.Tables[0].NewRow();                
                dsStockPoint.Tables[0].Rows.Add(row);
			}

			Load(dsStockPoint);
		}

		protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
		{
			return _DAL.GetStockPoint(columns, criteria, sortOrder);
		}

		/// <summary>
		/// The record is loaded first so CanDeleteStockPoint sees its stored Type and Id; a refusal
		/// throws BLLException with the reason and nothing is deleted.
		/// </summary>
		protected override void Delete_Data(FilterCriteria criteria)
		{
            Get_Data(criteria);
            string reason;
            if (!CanDeleteStockPoint(out reason))
                throw new BLLException(reason);
            _DAL.Delete(Id);
		}

		/// <summary>
		/// Save inserts or updates depending on whether Id is positive. On insert it returns the
		/// new key, which is written to _id directly and announced with a change notification,
		/// since Id has no setter.
		/// </summary>
		protected override void Save_Data()
		{
            int retVal = _DAL.Save(Id, Name, Type, IsExtinct,
                                         CreatorId, CreatedOn,
                                         ModifierId, ModifiedOn, _timestamp);

			if (IsNew)
			{
				_id = retVal;
				OnPropertyChanged("Id");
			}
		}

		/// <summary>
		/// Expects at least one row in the first table and reads only Rows[0]. Null columns fall
		/// back to the given defaults, for example Type becomes "G" (Godown).
		/// </summary>
		private void Load(DataSet dsStockPoint)
		{
			DataRow row = dsStockPoint.Tables[0].Rows[0];      

			_id = DBValueToCLRConverter.ToInt(row["StockPointId"],0);
			_name = DBValueToCLRConverter.ToString(row["StockPointName"], "");
			_type = DBValueToCLRConverter.ToString(row["Type"], "G");
			_isExtinct = DBValueToCLRConverter.ToBoolean(row["IsExtinct"]);            
            // Kept for Save_Data, which passes it as the DataVersion parameter of the update.
            _timestamp = DBValueToCLRConverter.ToInt64(row["DataVersion"], 0);

			//if the stock point is new, get the Creation Tracking Details from the DB
			if (IsNew)
			{
                // For a new object this row is the blank one added in Get_Data, so the creator
                // falls back to 0 and the creation time to the current time.
                _creatorId = DBValueToCLRConverter.ToInt(row["CreatedBy"], 0);
				_createdOn = DBValueToCLRConverter.ToDateTime(row["CreatedOn"], DateTime.Now);
			}

			//if the stock point is not new, get the Modification Tracking Details from the DB
			if (!IsNew)
			{
                // Existing records keep their stored modifier and modification time; these go to
                // the update procedure unless they are changed through the setters.
                _modifierId = DBValueToCLRConverter.ToInt(row["LastModifiedById"], 0);
				_modifiedOn = DBValueToCLRConverter.ToDateTime(row["LastModifiedOn"], DateTime.Now);
			}
		}
		#endregion
	}// public class StockPointModel : RootBusinessObjectBase
} // namespace IXLEDEX.StockPoint.Business
