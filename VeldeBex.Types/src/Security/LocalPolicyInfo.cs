/*
 * Loads one local policy by id through a data-access service resolved from the Unity container,
 * copying the first matching row's id and name into an object whose properties only this class can
 * set. Ids of zero or less skip the query and return the object as constructed.
 */
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.Unity;

using System;


namespace VeldeBex.Types.Security
{
    public class LocalPolicyInfo : InfoObjectBase
    {
        private int _policyId;
        private string _policyName;
        private string _remarks;

        /// <summary>
        /// Private, so outside code can only get instances through Get.
        /// </summary>
        private LocalPolicyInfo()
        { }

        public int PolicyId
        {
            get { return this._policyId; }
            private set { this._policyId = value; }
        }

        public string PolicyName
        {
            get { return this._policyName; }
            private set { this._policyName = value; }
        }

        public string Remarks
        {
            get { return this._remarks; }
            private set { this._remarks = value; }
        }

        protected override void Reset_Values()
        {
            this._policyId = 0;
            this._policyName = "";
            this._remarks = "";
        }

        public static LocalPolicyInfo Get(int localPolicyId)
        {
            var newObject = new LocalPolicyInfo();

            if (localPolicyId <= 0) return newObject;

            var db = Unity.Instance.Resolve<ILocalPolicyDataAccess>();

            // The id is an int, so the filter text is just a number, e.g. 7 gives "LocalPolicyId =
            // 7".
            var result = db.GetLocalPolicies(null, new FilterCriteria($"LocalPolicyId = {localPolicyId}"), null);
            
            // Only the first row is read; with no rows HasValue stays unset.
            if (result.Tables[0].Rows.Count > 0)
            {
                newObject.PolicyId = Convert.ToInt32(result.Tables[0].Rows[0]["LocalPolicyId"].ToString());
                newObject.PolicyName = result.Tables[0].Rows[0]["LocalPolicyName"].ToString();

                newObject.HasValue = true;
            }
            
            return newObject;
        }
    }

}
