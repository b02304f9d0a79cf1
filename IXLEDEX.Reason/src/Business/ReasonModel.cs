/*
 * Business object for a single reason record, whose data access is resolved from the Unity
 * container in Initialize. Get_Data fetches rows matching the given criteria, and Load copies the
 * first row into the private fields that the properties read through GetProperty and change
 * through SetProperty. Get_List returns only non-extinct reasons. Authorization rules are set per
 * type, per instance and per object, the last from the get-allowed roles of the "Reason" module.
 */
namespace IXLEDEX.Reason.Business
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
    using NPOS.Types.Reason;
    using VeldeBex.Core;
    using VeldeBex.Security;
    using VeldeBex;
    using IXLEDEX.Globalization;

    public class ReasonModel : RootBusinessObjectBase, IReasonModel
    {
        private int _id;
        private string _reason;
        private string _reasonType;
        private long _timestamp;
        private int _creatorId;
        private string _creatorName;
        private DateTime _createdOn;
        private int _modifierId;
        private string _modifierName;
        private DateTime _modifiedOn;

        private IReasonDataAccess _DAL;

        protected override void Initialize()
        {
            base.Initialize();
            // Get_Data and Get_List both use this _DAL, so it has to be resolved before either
            // runs.
            _DAL = VeldeBex.Unity.Instance.Resolve<IReasonDataAccess>();
        }

        private const string ModuleShortCode = "Reason";

        public int ReasonId { get { return GetProperty("ReasonId", _id, 0); } }
        /// <summary>
        /// ReasonName must be 1 to 500 characters long; otherwise validation reports the Contents
        /// resource "Reason_Required".
        /// </summary>
        [StringLengthValidator(1, 500, MessageTemplateResourceType = typeof(Contents), MessageTemplateResourceName = "Reason_Required")]
        public string ReasonName
        {
            get { return GetProperty("ReasonName", _reason, ""); }
            set { SetProperty("ReasonName", ref _reason, value); }
        }

        public string ReasonType
        {
            get { return GetProperty("ReasonType", _reasonType, ""); }
            set { SetProperty("ReasonType", ref _reasonType, value); }
        }

        /// <summary>
        /// Shares _reasonType with ReasonType but trims it on both get and set, so " POSRT " reads
        /// back here as "POSRT".
        /// </summary>
        public string ReasonTypes
        {
            get { return GetProperty("ReasonTypes", _reasonType.Trim(), ""); }
            set { SetProperty("ReasonTypes", ref _reasonType, value.Trim()); }
        }

        protected override void AddMemberAuthorizationRulesForType()
        {
            // Members of DummyRole may add items to and delete items from the ListDetail
            // collection.
            AuthorizationRules.AllowAddToCollection("ListDetail", DummyRole.RoleName);
            AuthorizationRules.AllowDeleteFromCollection("ListDetail", DummyRole.RoleName);
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
            // ...Now add instance specific Member Authorization Rules
            IReasonDataAccess DAL = VeldeBex.Unity.Instance.Resolve<IReasonDataAccess>();

            // Write access to ReasonId is granted only to objects that are not new.
            if (!this.IsNew)
            {
                AuthorizationRules.InstanceAllowWrite("ReasonId", DummyRole.RoleName);
            }
        }

        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader rightsProvider = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> getAllowedRoles = rightsProvider.GetGetAllowedRoles(ModuleShortCode);

            AuthorizationRules.AllowGet(typeof(ReasonModel), getAllowedRoles.ToArray());
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            DataSet ds = _DAL.GetReasons(null, criteria, null);

            // A new object gets a blank row appended, so Load has a row to read even when the
            // criteria match nothing.
            if (this.IsNew)
            {
                DataRow reasonRow = ds.Tables[0].NewRow();
                ds.Tables[0].Rows.Add(reasonRow);
            }

            this.Load(ds);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            // The caller's criteria are joined to IsExtinct = 0, so only non-extinct reasons are
            // listed; without criteria those of all types are.
            FilterCriteria filter = new FilterCriteria("IsExtinct = 0");
            if (criteria != null)
                filter.Add(criteria.ToString());
            return _DAL.GetReasons(columns, filter, sortOrder);
        }

        private void Load(DataSet dsReason)
        {
            // Only the first row is read, and each column falls back to its given default: 0 for
            // the id, an empty name, "POSRT" for the type and the current application date for
            // LastModifiedOn.
            DataRow reasonRow = dsReason.Tables[0].Rows[0];
            this._id = DBValueToCLRConverter.ToInt(reasonRow["REASONID"], 0);
            this._reason = DBValueToCLRConverter.ToString(reasonRow["REASON"], "");
            this._reasonType = DBValueToCLRConverter.ToString(reasonRow["TYPE"], "POSRT");
            this._modifiedOn = DBValueToCLRConverter.ToDateTime(reasonRow["LastModifiedOn"], VeldeBex.AppContext.CurrentDate);
        }
    }
}
