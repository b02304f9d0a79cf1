/*
 * Reads display masters and their settings from database views and writes them back through stored
 * procedures on POSDB. Save picks an update or an insert procedure for the master from its id and
 * sends the ten display-line texts. It then deletes the master's setting rows and inserts one row
 * for each row of the supplied table, so that table replaces the stored set. Each command is built
 * and executed on its own. Delete and the attached-terminal lookup each issue a single call.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Data.SqlClient;
using System.Data.OleDb;
using SortOrder = VeldeBex.Core.SortOrder;
namespace IXLEDEX.VFDSettings.DataAccess.SQL
{
    public class VFDSettingsDataAccess : DataAccessBaseSQL
    {
        /// <summary>
        /// Passes the view name and the caller's column list, filter and sort order unchanged to
        /// the base class's GetDataSet.
        /// </summary>
        public DataSet GetVFDMasters(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_VFDMaster", columnsToFetch, criteria, sortOrder);
        }

        public DataSet GetVFDSettings(ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetDataSet("v_VFDSetting", columnsToFetch, criteria, sortOrder);
        }
         /// <summary>
         /// Returns the master id the settings were saved under. For example, VFDMasterId 0 takes
         /// the insert path, and if spVFDMasterIns reports NewId 7, the settings are written under
         /// 7 and 7 is returned.
         /// </summary>
         public int Save(int VFDMasterId, string VFDMasterName,
                     string OnIdleLine1, string OnIdleLine2,
                     string OnItemEntryLine1, string OnItemEntryLine2,
                     string OnCustomerTagLine1, string OnCustomerTagLine2,
                     string OnPaymentLine1, string OnPaymentLine2,
                     string OnBillSaveLine1, string OnBillSaveLine2,
                     DataTable VFDSettings,                      
             int creatorId, DateTime createdOn, int modifierId, DateTime modifiedOn, Int64 dataVersion)
        {
            string StoredProcedureName;
             
            System.Data.Common.DbCommand cmd;
            int vfdMasterId = 0;
             
            // Only a positive id counts as an existing record, so 0 or a negative value inserts.
            // The update path sends modifier fields and DataVersion. The insert path sends creator
            // fields and declares NewId as an output.
            if (VFDMasterId > 0)
            {
                StoredProcedureName = "spVFDMasterUpd";


                cmd = POSDB.GetStoredProcCommand(StoredProcedureName);
                POSDB.AddInParameter(cmd, "VFDMasterId", DbType.Int32, VFDMasterId);
                POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, modifierId);
                POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, modifiedOn);
                POSDB.AddInParameter(cmd, "DataVersion", DbType.Int64, dataVersion);
            }
            else
            {
                StoredProcedureName = "spVFDMasterIns";

                cmd = POSDB.GetStoredProcCommand(StoredProcedureName);                
                POSDB.AddInParameter(cmd, "CreatedById", DbType.Int32, creatorId);
                POSDB.AddInParameter(cmd, "CreatedOn", DbType.DateTime, createdOn);
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 10);
            }
            
            // These parameters are added to whichever command was chosen above. Each text goes
            // through CLRToDBValueConverter.ConvertString before it is bound.
            POSDB.AddInParameter(cmd, "VFDName", DbType.String, CLRToDBValueConverter.ConvertString(VFDMasterName));
            POSDB.AddInParameter(cmd, "OnIdleLine1", DbType.String, CLRToDBValueConverter.ConvertString(OnIdleLine1));
            POSDB.AddInParameter(cmd, "OnIdleLine2", DbType.String, CLRToDBValueConverter.ConvertString(OnIdleLine2));
            POSDB.AddInParameter(cmd, "OnItemEntryLine1", DbType.String, CLRToDBValueConverter.ConvertString(OnItemEntryLine1));
            POSDB.AddInParameter(cmd, "OnItemEntryLine2", DbType.String, CLRToDBValueConverter.ConvertString(OnItemEntryLine2));
            POSDB.AddInParameter(cmd, "OnCustomerTagLine1", DbType.String, CLRToDBValueConverter.ConvertString(OnCustomerTagLine1));
            POSDB.AddInParameter(cmd, "OnCustomerTagLine2", DbType.String, CLRToDBValueConverter.ConvertString(OnCustomerTagLine2));
            POSDB.AddInParameter(cmd, "OnPaymentLine1", DbType.String, CLRToDBValueConverter.ConvertString(OnPaymentLine1));
            POSDB.AddInParameter(cmd, "OnPaymentLine2", DbType.String, CLRToDBValueConverter.ConvertString(OnPaymentLine2));
            POSDB.AddInParameter(cmd, "OnBillSaveLine1", DbType.String, CLRToDBValueConverter.ConvertString(OnBillSaveLine1));
            POSDB.AddInParameter(cmd, "OnBillSaveLine2", DbType.String, CLRToDBValueConverter.ConvertString(OnBillSaveLine2));
            POSDB.ExecuteNonQuery(cmd);

            // NewId can be read only after ExecuteNonQuery, because the output parameter is filled
            // by that execution.
            if (VFDMasterId > 0)
                vfdMasterId = VFDMasterId;
            else
                vfdMasterId = int.Parse(POSDB.GetParameterValue(cmd, "NewId").ToString());

             

            
            // Removing every stored setting for the master before re-inserting means rows missing
            // from VFDSettings are dropped. An empty table leaves the master with no settings.
            StoredProcedureName = "spVFDSettingDel";
            cmd = POSDB.GetStoredProcCommand(StoredProcedureName);
            POSDB.AddInParameter(cmd, "VFDMasterId", DbType.Int32, vfdMasterId);
            POSDB.ExecuteNonQuery(cmd);
             

            // Each row must have SettingName and Value columns. The NewId output declared on each
            // insert is never read back.
            foreach (DataRow dr in VFDSettings.Rows)
            {                
                StoredProcedureName = "spVFDSettingIns";
                cmd = POSDB.GetStoredProcCommand(StoredProcedureName);
                POSDB.AddInParameter(cmd, "VFDMasterId", DbType.Int32, vfdMasterId);
                POSDB.AddInParameter(cmd, "SettingName", DbType.String, dr["SettingName"]);
                POSDB.AddInParameter(cmd, "Value", DbType.String, dr["Value"]);
                POSDB.AddOutParameter(cmd, "NewId", DbType.Int32, 11);
                POSDB.ExecuteNonQuery(cmd);
                
            }
             

            return vfdMasterId;
        }




         public void DeleteVFDConfiguration(int VFDMasterId)
         {
             string StoredProcedureName;
             StoredProcedureName = "spVFDMasterDel";
             System.Data.Common.DbCommand cmd = POSDB.GetStoredProcCommand(StoredProcedureName);
             POSDB.AddInParameter(cmd, "VFDMasterId", DbType.Int32, VFDMasterId);
             POSDB.ExecuteNonQuery(cmd);
         }

        public DataSet GetVFDAttachedTerminal(int VFDMasterId)
        {
            // The filter text is built by appending the integer id, for example "VFDMasterId = 5".
            // Null is passed for both the column list and the sort order.
            return GetDataSet("V_Terminal", null, new FilterCriteria("VFDMasterId = " + VFDMasterId), null);
        }
    }
}
