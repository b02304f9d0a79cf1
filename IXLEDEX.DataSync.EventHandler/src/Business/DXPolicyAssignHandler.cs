/*
 * Applies master policy definitions from a data exchange event and then pushes the stored policy
 * values into the application settings that are flagged as policy driven. HandleEvent reads the
 * "MDMasterPolicy" table and runs UpdatePolicy before UpdatePolicyDrivenAppSettings. That order
 * matters because the second step reads master policies back through GetMasterPolicy, so it sees
 * the rows the first step has just written. Both steps share one data access object resolved from
 * Unity.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using System.Data;
using System.Linq;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    /// <summary>
    /// This class assigns policy masters to appsetting table
    /// </summary>
    public class DXPolicyAssignHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The DAL to be used by this handler
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Initialize the DAL to be used by this handler
        /// </summary>
        public DXPolicyAssignHandler()
        {
            // Resolved once per handler instance from the Unity container; both steps of every
            // event use this same object.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Paired with the decrement in finally, so the log indent is restored even if
                // either step throws.
                Logger.IndentLevel += 1;
                DataSet ds = dxEvent.Data;
                UpdatePolicy(ds.Tables["MDMasterPolicy"]);
                UpdatePolicyDrivenAppSettings();
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        private void UpdatePolicy(DataTable policy)
        {
            string System_Group = string.Empty;
            int System_GroupDisplayOrder = 0;
            int System_DisplayOrder = 0;
            string System_PolicySettinsCode = string.Empty;
            string System_Name = string.Empty;
            string System_Description = string.Empty;
            string System_DataType = string.Empty;
            string System_Type = string.Empty;
            int System_MaxLength = 0;
            decimal System_MaxValue = 0m;
            int System_Precision = 0;
            string System_ValidationList = string.Empty;
            int System_Mandatory = 0;
            string System_DefaulValue = string.Empty;
            int System_CanChage = 0;
            int System_CanDelegate = 0;
            string Value = string.Empty;
			int IsExtinct = 0;
            // Taken once before the loop, so every policy row in one event is stored with the same
            // timestamp.
            DateTime currenttime = AppContext.CurrentDate;

            // Each column is converted with "" or 0 given as the default. Every local is
            // reassigned on each iteration, so nothing leaks from the previous row.
            foreach (DataRow dr in policy.Rows)
            {
                System_Group = DBValueToCLRConverter.ToString(dr["SYS_GROUP"], "");
                System_GroupDisplayOrder = DBValueToCLRConverter.ToInt(dr["SYS_GROUPDISPLAYORDER"], 0);
                System_DisplayOrder = DBValueToCLRConverter.ToInt(dr["SYS_DISPLAYORDER"], 0);
                System_PolicySettinsCode = DBValueToCLRConverter.ToString(dr["SYS_POLICYSETTINGCODE"], "");
                System_Name = DBValueToCLRConverter.ToString(dr["SYS_NAME"], "");
                System_Description = DBValueToCLRConverter.ToString(dr["SYS_DESCRIPTION"], "");
                System_DataType = DBValueToCLRConverter.ToString(dr["SYS_DATATYPE"], "");
                System_Type = DBValueToCLRConverter.ToString(dr["SYS_TYPE"], "");
                System_MaxLength = DBValueToCLRConverter.ToInt(dr["SYS_MAXLENGTH"], 0);
                System_MaxValue = DBValueToCLRConverter.ToDecimal(dr["SYS_MAXVALUE"], 0);
                System_Precision = DBValueToCLRConverter.ToInt(dr["SYS_PRECISION"], 0);
                System_ValidationList = DBValueToCLRConverter.ToString(dr["SYS_Validlist"], "");
                System_Mandatory = DBValueToCLRConverter.ToInt(dr["SYS_MANDATORY"], 0);
                System_DefaulValue = DBValueToCLRConverter.ToString(dr["SYS_DEFAULTVALUE"], "");
                System_CanChage = DBValueToCLRConverter.ToInt(dr["SYS_CANCHANGE"], 0);
                System_CanDelegate = DBValueToCLRConverter.ToInt(dr["SYS_CANDELEGATE"], 0);
                Value = DBValueToCLRConverter.ToString(dr["Value"], "");
				IsExtinct = DBValueToCLRConverter.ToInt(dr["SYS_IsExtinct"], 0);
                // When SYS_CANDELEGATE is 0, the policy code is passed to DeletePolicy before the
                // upsert below writes that code again. Rows with any other value go straight to
                // UpsertPolicy.
                if (System_CanDelegate == 0)
                    _DAL.DeletePolicy(System_PolicySettinsCode);
                // Because this is logged inside the loop, the same total row count is written once
                // for each row.
                Logger.Log(5, String.Format("DXPolicyAssignHandler: Updating MasterPolicy. Records = {0}...", policy.Rows.Count), true);
                _DAL.UpsertPolicy(System_Group, System_GroupDisplayOrder, System_DisplayOrder, System_PolicySettinsCode, System_Name, System_Description,
                       System_DataType, System_Type, System_MaxLength, System_MaxValue,
                       System_Precision, System_ValidationList, System_Mandatory, System_DefaulValue, System_CanChage, System_CanDelegate, Value, IsExtinct, currenttime);

            }
        }

        private void UpdatePolicyDrivenAppSettings()
        {
            // One timestamp and a changedBy of 0 are used for every setting updated in this pass.
            var currenttime = AppContext.CurrentDate;
            int changedBy = 0;
            // Only settings that match the filter IsPolicyDriven = 1 are fetched, and the first
            // table of the result holds them.
            DataSet dsSetting = _DAL.GetAppSetting(null, new FilterCriteria("IsPolicyDriven = 1"), null);
            Logger.Log(5, String.Format("DXPolicyAssignHandler: Updating AppSettings schceduler data..."), true);
            string AppSettingShortCode;
            foreach (DataRow dr in dsSetting.Tables[0].Rows)
            {
                AppSettingShortCode = DBValueToCLRConverter.ToString(dr["AppSettingShortCode"], "");


                DataSet dsGlobalAppSettings = _DAL.GetMasterPolicy(AppSettingShortCode);
                // A setting with no matching master policy is left unchanged. Otherwise only the
                // first returned row's Value is used: for a setting whose master policy Value is
                // "30", the call below writes "30" with this pass's timestamp and changedBy 0.
                if (dsGlobalAppSettings.Tables[0].Rows.Count == 0) continue;
                var oValue = dsGlobalAppSettings.Tables[0].Rows[0]["Value"];

                _DAL.UpdateAppSettingValue(AppSettingShortCode, DBValueToCLRConverter.ToString(oValue, ""), currenttime, changedBy);
            }
        }

        
    }
}
