/*
 * Applies a master-policy data exchange event to local storage, then refreshes the app settings
 * that take their values from master policy. HandleEvent reads the MDMasterPolicy table from the
 * event's DataSet, logs its row count and passes it to UpdatePolicy, which writes each row through
 * the data access object resolved in the constructor. UpdatePolicyDrivenAppSettings runs next, so
 * its master-policy lookups happen after this event's rows have been written. The log indent is
 * raised for the work and lowered in a finally block, so an exception from either step still
 * restores it before propagating.
 */
using System;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex.Core;
using NPOS.Types.DataSync;
using System.Data;
using Microsoft.Practices.Unity;
using VeldeBex;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXPolicyRemoveHandler : DXEventHandlerBase
    {
        /// <summary>
        ///  Data access layer.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXPolicyRemoveHandler()
        {
            // Resolved once per handler instance; UpdatePolicy and UpdatePolicyDrivenAppSettings
            // both go through this same data access object.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>() as IDataSyncEventHandlerDataAccess;
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {

            try
            {
                Logger.IndentLevel++;

                DataSet data = dxEvent.Data;

                // If the event's DataSet has no MDMasterPolicy table, the name indexer returns
                // null and this line throws before any row is written.
                Logger.Log(5, string.Format("DXPolicyRemoveHandler: Updating MasterPolicy. Records = {0}...", data.Tables["MDMasterPolicy"].Rows.Count), true);

                UpdatePolicy(data.Tables["MDMasterPolicy"]);
                UpdatePolicyDrivenAppSettings();
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        private void UpdatePolicy(DataTable policy)
        {
            string _Group = string.Empty;
            int _GroupDisplayOrder = 0;
            int _DisplayOrder = 0;
            string _PolicyCode = string.Empty;
            string _Name = string.Empty;
            string _Description = string.Empty;
            string _DataType = string.Empty;
            string _Type = string.Empty;
            int _MaxLength = 0;
            decimal _MaxValue = decimal.Zero;
            int _Precision = 0;
            string _ValildList = string.Empty;
            int _Mandatory = 0;
            string _DefaultValue = string.Empty;
            int _CanChange = 0;
            int _CanDelegate = 0;
            string _Value = string.Empty;
            int _IsExtinct = 0;
            // Captured once before the loop, so every row upserted by one call carries the same
            // creation date.
            DateTime _CreationDate = AppContext.CurrentDate;
            DataSet dsApp = new DataSet();


            foreach (DataRow row in policy.Rows)
            {
                // Each column goes through DBValueToCLRConverter with an explicit fallback as the
                // second argument: an empty string for text, 0 for integers and decimal zero for
                // SYS_MAXVALUE.
                _Group = DBValueToCLRConverter.ToString(row["SYS_GROUP"], "");
                _GroupDisplayOrder = DBValueToCLRConverter.ToInt(row["SYS_GROUPDISPLAYORDER"], 0);
                _DisplayOrder = DBValueToCLRConverter.ToInt(row["SYS_DISPLAYORDER"], 0);
                _PolicyCode = DBValueToCLRConverter.ToString(row["SYS_POLICYSETTINGCODE"], "");
                _Name = DBValueToCLRConverter.ToString(row["SYS_NAME"], "");
                _Description = DBValueToCLRConverter.ToString(row["SYS_DESCRIPTION"], "");
                _DataType = DBValueToCLRConverter.ToString(row["SYS_DATATYPE"], "");
                _Type = DBValueToCLRConverter.ToString(row["SYS_TYPE"], "");
                _MaxLength = DBValueToCLRConverter.ToInt(row["SYS_MAXLENGTH"], 0);
                _MaxValue = DBValueToCLRConverter.ToDecimal(row["SYS_MAXVALUE"], Decimal.Zero);
                _Precision = DBValueToCLRConverter.ToInt(row["SYS_PRECISION"], 0);
                _ValildList = DBValueToCLRConverter.ToString(row["SYS_Validlist"], "");
                _Mandatory = DBValueToCLRConverter.ToInt(row["SYS_MANDATORY"], 0);
                _DefaultValue = DBValueToCLRConverter.ToString(row["SYS_DEFAULTVALUE"], "");
                _CanChange = DBValueToCLRConverter.ToInt(row["SYS_CANCHANGE"], 0);
                _CanDelegate = DBValueToCLRConverter.ToInt(row["SYS_CANDELEGATE"], 0);
                _Value = DBValueToCLRConverter.ToString(row["Value"], "");
                _IsExtinct = DBValueToCLRConverter.ToInt(row["SYS_ISEXTINCT"], 0);

                //Delete in case server policy is changed to non-delegate from delegate.
                if (_CanDelegate == 0)
                    _DAL.DeletePolicy(_PolicyCode);

                // A row whose SYS_CANDELEGATE reads as 0 (including when the converter falls back
                // to 0) is deleted by policy code and then upserted, so it is rebuilt from this
                // row alone; a row with 1 or any other nonzero value is only upserted.
                _DAL.UpsertPolicy(_Group, _GroupDisplayOrder, _DisplayOrder, _PolicyCode,
                                         _Name, _Description, _DataType, _Type, _MaxLength, _MaxValue, _Precision,
                                         _ValildList, _Mandatory, _DefaultValue, _CanChange, _CanDelegate,
                                         _Value, _IsExtinct, _CreationDate);
            }
        }

        
        private void UpdatePolicyDrivenAppSettings()
        {
            string _ApSCode;
            object _Value;
            DateTime _CreationDate = AppContext.CurrentDate;
            int _RevisionCount = 0;

            //Get AppSettings that are policy driven. i.e., they have to obtain their values from Master Policy
            DataSet dsApp = _DAL.GetAppSetting(null, new FilterCriteria("IsPolicyDriven = 1"), null);

            Logger.Log(5, string.Format("DXPolicyRemoveHandler: Updating AppSettings scheduler data...", new object[] { }), true);

            // Each policy-driven setting is handled on its own, and its AppSettingShortCode is
            // also the key passed to GetMasterPolicy.
            foreach (DataRow rowApp in dsApp.Tables[0].Rows)
            {
                _ApSCode = DBValueToCLRConverter.ToString(rowApp["AppSettingShortCode"], "");

                //Get Master Policy for Policy Driven AppSetting
                DataSet dsAppS = _DAL.GetMasterPolicy(_ApSCode);

                // A setting with no matching master policy row is skipped and keeps its current
                // value.
                if (dsAppS.Tables[0].Rows.Count == 0)
                    continue;

                // If several master policy rows match, only the first row's Value is used.
                _Value = dsAppS.Tables[0].Rows[0]["Value"];

                // The raw Value may be a database null, so it goes through the converter with an
                // empty-string fallback; every setting updated in one call gets the same creation
                // date and a revision count of 0.
                _DAL.UpdateAppSettingValue(_ApSCode, DBValueToCLRConverter.ToString(_Value, ""), _CreationDate, _RevisionCount);
            }
        }
    }
}
