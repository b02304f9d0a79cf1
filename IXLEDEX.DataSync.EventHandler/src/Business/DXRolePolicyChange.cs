/*
 * Replaces local policy definitions carried by a data exchange event. HandleEvent deletes every
 * policy id listed in the "LocalPolicy" table, inserts the same rows again with their name and
 * remarks, and then inserts the settings in "LocalPolicyDetail". All calls go through a data
 * access object resolved from the Unity container in the constructor, and logger indentation is
 * restored in a finally block.
 */
using Common.Types.DataSync;
using Common.DataSync.Business;
using NPOS.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{  
    public class DXRolePolicyChange : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;

        public DXRolePolicyChange()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet ds = null;

            try
            {
                Logger.IndentLevel++;
                ds = dxEvent.Data;
                // The same LocalPolicy table feeds both the delete pass and the insert pass, so
                // each policy id is deleted before it is written again.
                DeleteRolePolicy(ds.Tables["LocalPolicy"]);

                InsertRolePolicy(ds.Tables["LocalPolicy"]);

                InsertRolePolicyDetail(ds.Tables["LocalPolicyDetail"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void DeleteRolePolicy(DataTable policy)
        {
            int localPolicyId = 0;
            foreach (DataRow dr in policy.Rows)
            {
                localPolicyId = DBValueToCLRConverter.ToInt(dr["LocalPolicyId"], 0);
                _DAL.DeleteLocalPolicy(localPolicyId);
            }
        }

        private void InsertRolePolicy(DataTable dtblRolePolicy)
        {
            int localPolicyId;
            string name, remarks;
            DateTime currentDate = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow dr in dtblRolePolicy.Rows)
            {
                // These column names differ in case from the ones the delete pass uses
                // (LocalPolicyID vs LocalPolicyId); DataRow lookup by name falls back to a
                // case-insensitive match, so both resolve to the same column.
                localPolicyId = DBValueToCLRConverter.ToInt(dr["LocalPolicyID"], 0);
                name = DBValueToCLRConverter.ToString(dr["LocalPolicyNAME"], "");
                remarks = DBValueToCLRConverter.ToString(dr["Remarks"], "");
                _DAL.InsertLocalPolicy(localPolicyId, name, remarks);
            }
        }

        private void InsertRolePolicyDetail(DataTable dtblRole)
        {
            int localPolicyDetailsId, localPolicyId;
            string name, value;
            foreach (DataRow dr in dtblRole.Rows)
            {                
                // Each detail row carries its parent policy id and a setting code and value pair,
                // which are passed on as strings.
                localPolicyDetailsId = DBValueToCLRConverter.ToInt(dr["LocalPolicyDetailID"], 0);
                localPolicyId = DBValueToCLRConverter.ToInt(dr["LOCALPOLICYID"], 0);
                name = DBValueToCLRConverter.ToString(dr["POLICYSETTINGCODE"], "");
                value = DBValueToCLRConverter.ToString(dr["VALUE"], "");
                _DAL.InsertLocalPolicyDetails(localPolicyDetailsId, localPolicyId, name, value);
            }
        }
    }
}
