/*
 * Handles a policy change event with the same two-step flow as the assign handler. First, master
 * policy rows from the event's "MDMasterPolicy" table are written through the data access layer.
 * Then every application setting flagged as policy driven is refreshed from its master policy's
 * Value. HandleEvent also looks up the event's "Appsetting" table and passes it to UpdatePolicy.
 * The refresh must run after the policy writes, because it reads the stored master policies rather
 * than the event data.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using System;
using System.Data;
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
    public class DXPolicyChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// The DAL to be used by this handler
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;

        /// <summary>
        /// Initialize the DAL to be used by this handler
        /// </summary>
        public DXPolicyChangeHandler()
        {
            // One data access object per handler instance, taken from the Unity container and
            // shared by both steps.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // The indent is undone in finally, which keeps log nesting balanced when a DAL
                // call fails.
                Logger.IndentLevel += 1;
                DataSet ds = dxEvent.Data;
                UpdatePolicy(ds.Tables["MDMasterPolicy"], ds.Tables["Appsetting"]);
                UpdatePolicyDrivenAppSettings();
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        private void UpdatePolicy(DataTable policy, DataTable appSetting)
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
            int isExtinct = 0;
            // Captured once, so all policies written in this event carry one timestamp.
            DateTime currenttime = AppContext.CurrentDate;

            // An empty policy table skips straight to the settings refresh. A missing table makes
            // this loop throw, and the exception still passes through the finally in HandleEvent.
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
                isExtinct = DBValueToCLRConverter.ToInt(dr["SYS_ISExtinct"], 0);
                // A code whose SYS_CANDELEGATE is 0 is passed to DeletePolicy and then written
                // again by UpsertPolicy with this row's values. A nonzero value skips the delete.
                if (System_CanDelegate == 0)
                    _DAL.DeletePolicy(System_PolicySettinsCode);
                Logger.Log(5, String.Format("DXPolicyAssignHandler: Updating MasterPolicy. Records = {0}...", policy.Rows.Count), true);
                // The arguments follow the DAL's parameter order, with isExtinct and the shared
                // timestamp last.
                _DAL.UpsertPolicy(System_Group, System_GroupDisplayOrder, System_DisplayOrder, System_PolicySettinsCode, System_Name, System_Description,
                        System_DataType, System_Type, System_MaxLength, System_MaxValue,
                        System_Precision, System_ValidationList, System_Mandatory, System_DefaulValue, System_CanChage, System_CanDelegate, Value, isExtinct, currenttime);
            }
        }

        private void UpdatePolicyDrivenAppSettings()
        {
            // The refresh uses its own timestamp and a changedBy of 0 for every setting it
            // touches.
            var currenttime = AppContext.CurrentDate;
            int changedBy = 0;
            // Fetches only the settings flagged IsPolicyDriven = 1; their short codes are the keys
            // passed to GetMasterPolicy.
            DataSet dsSetting = _DAL.GetAppSetting(null, new FilterCriteria("IsPolicyDriven = 1"), null);
            Logger.Log(5, String.Format("DXPolicyChangeHandler: Updating AppSettings scheduler data..."), true);
            string appSettingShortCode;
            foreach (DataRow dr in dsSetting.Tables[0].Rows)
            {
                appSettingShortCode = DBValueToCLRConverter.ToString(dr["AppSettingShortCode"], "");

                DataSet dsGlobalAppSettings = _DAL.GetMasterPolicy(appSettingShortCode);
                // Settings with no master policy row are skipped and keep their current value.
                // When several rows come back, only the first row's Value is copied, converted to
                // a string with "" as the default. For example, a short code whose master policy
                // Value is 5 is written back as "5".
                if (dsGlobalAppSettings.Tables[0].Rows.Count == 0) continue;
                var oValue = dsGlobalAppSettings.Tables[0].Rows[0]["Value"];

                _DAL.UpdateAppSettingValue(appSettingShortCode, DBValueToCLRConverter.ToString(oValue, ""), currenttime, changedBy);
            }
        }
    }
}
