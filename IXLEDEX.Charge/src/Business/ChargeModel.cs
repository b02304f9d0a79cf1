/*
 * Represents one charge as a read-only business object. Initialize resolves the charge data
 * access, then Get_Data or New_Data fetch rows and Load copies the first row into private fields
 * that the getters return through GetProperty. Get_List passes its arguments straight to the same
 * GetCharges query, and Save_Data always throws. Read access is granted to the roles that module
 * rights return for the Charge module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeBex;
using VeldeBex.Core;
using System.Data;
using Microsoft.Practices.Unity;
using NPOS.Types.Charge;
using VeldeBex.Security;

namespace IXLEDEX.Charge.Business
{
    public class ChargeModel : RootBusinessObjectBase, ICharge
    {
        private string _chargeId;
        private string _name;
        private string _basis;
        private string _operationLevel;
        private string _sign;
        private decimal? _factor;
        private bool _isRoundOff;
        private bool _isExtinct;
        private bool _isTax;
        private DateTime _modifiedOn;

        IChargeDataAccess _DAL;

        protected override void Initialize()
        {
            // Get_Data, New_Data and Get_List all go through this field, so they need Initialize
            // to have run first.
            _DAL = VeldeBex.Unity.Instance.Resolve<IChargeDataAccess>();
        }
        /// <summary>
        /// Key handed to the module-rights reader to find which roles may read charges.
        /// </summary>
        const string ModuleShortCode = "Charge";

        public string ChargeId
        {
            get { return GetProperty<string>("ChargeId", _chargeId,""); }
        }
        public string Name
        {
            get { return GetProperty<string>("Name", _name,""); }
        }

        public string Basis
        {
            get { return GetProperty<string>("Basis", _basis,""); }
        }
        public decimal? Factor
        {
            get { return GetProperty<decimal?>("Factor", _factor); }
        }

        public string Sign
        {
            get { return GetProperty<string>("Sign", _sign,""); }
        }

        public bool IsRoundOff
        {
            get { return GetProperty<bool>("IsRoundOff", _isRoundOff); }
        }

        public bool IsTax
        {
            get { return GetProperty<bool>("IsTax", _isTax); }
        }

        public string OperationLevel
        {
            get { return GetProperty<string>("OperationLevel", _operationLevel,""); }
        }
        public bool IsExtinct
        {
            get { return GetProperty<bool>("IsExtinct", _isExtinct); }
        }

        /// <summary>
        /// Left empty, so no per-member rules are registered beyond the object-level Get rule.
        /// </summary>
        protected override void AddMemberAuthorizationRulesForType()
        {
        }

        protected override void AddMemberAuthorizationRulesForInstance()
        {
        }

        protected static void AddObjectAuthorizationRules()
        {
            IModuleRightsReader moduleRights = VeldeBex.Unity.Instance.Resolve<IModuleRightsReader>();
            List<string> allowedRoles = moduleRights.GetGetAllowedRoles(ModuleShortCode);
            // Only Get is granted here, so no role receives save rights from this method.
            VeldeBex.Security.AuthorizationRules.AllowGet(typeof(ChargeModel), allowedRoles.ToArray());
        }

        protected override void New_Data()
        {
            // The condition 1 = 2 matches no row, so a new object gets a zero-row result and Load
            // leaves every field at its default.
            Get_Data(new FilterCriteria("1 = 2"));
        }

        protected override void Get_Data(FilterCriteria criteria)
        {
            // No column list or sort order is passed. Load reads Basis, OperationLevel,
            // IsRoundOff, IsTax and LastModifiedOn by name, so the result must contain them.
            DataSet charges = _DAL.GetCharges(null, criteria, null);
            Load(charges);
        }

        protected override DataSet Get_List(ColumnList columns, FilterCriteria criteria, SortOrder sortOrder)
        {
            return _DAL.GetCharges(columns, criteria, sortOrder);
        }

        protected override void Save_Data()
        {
            // Charges cannot be saved through this object, so every save attempt ends in this
            // exception.
            throw new NotImplementedException("Save is not allowed.");
        }

        private void Load(DataSet dsCharge)
        {
            // Only a new object may come back empty. An existing object whose criteria match no
            // row fails at Rows[0].
            if (IsNew && dsCharge.Tables[0].Rows.Count == 0)
            {
                return;
            }
            // When the criteria match several rows, only the first is loaded.
            DataRow dr = dsCharge.Tables[0].Rows[0];
            _chargeId = DBValueToCLRConverter.ToString(dr["ChargeId"]);
            _name = DBValueToCLRConverter.ToString(dr["ChargeName"]);
            _basis = DBValueToCLRConverter.ToString(dr["Basis"]);
            _operationLevel = DBValueToCLRConverter.ToString(dr["OperationLevel"]);
            _sign = DBValueToCLRConverter.ToString(dr["Sign"]);
            _factor = DBValueToCLRConverter.ToNullableDecimal(dr["Factor"]);
            _isRoundOff = DBValueToCLRConverter.ToBoolean(dr["IsRoundOff"]);
            _isTax = DBValueToCLRConverter.ToBoolean(dr["IsTax"]);
            _isExtinct = DBValueToCLRConverter.ToBoolean(dr["IsExtinct"]);
            // LastModifiedOn is read only for existing charges, so new objects keep the default
            // DateTime.
            if (!IsNew)
            {
                _modifiedOn = DBValueToCLRConverter.ToDateTime(dr["LastModifiedOn"], DateTime.Now);
            }
        }
    }
}
