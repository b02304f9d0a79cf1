/*
 * Loads a POS settlement's id, settlement time, settling user and status text through the invoice
 * data-access layer resolved from the Unity container. TryGetSettlementInfo returns an empty
 * instance for id 0 or when no row matches, and sets HasValue only after a row has been copied in.
 */
using System;
using System.Data;
using IXLEDEX.POS.Invoice.DataAccess;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.POS.Invoice.Business
{
    public class POSSettlementInfo : InfoObjectBase
    {
        #region Constructor and factory methods
        private POSSettlementInfo()
        {
        }

        /// <summary>
        /// Reads only the first matching row. Settlement id 0 returns an empty result without
        /// querying.
        /// </summary>
        public static POSSettlementInfo TryGetSettlementInfo(int settlementId)
        {
            POSSettlementInfo result = new POSSettlementInfo();
            UserInfo _settledBy = null;

            if (settlementId == 0)
                return result;

            IInvoiceDataAccess _dal = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            DataSet ds = _dal.GetPOSSettlementInfo(new ColumnList(new string[] {
                "POSStlmId", "StlmOn", "StlmById", "StlmBy",
                "StatusDisplay"
            }),
            new FilterCriteria("POSStlmId = " + settlementId),
            null);

            if (ds.Tables[0].Rows.Count > 0)
            {
                result._settlementId = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["POSStlmId"], 0);
                // StlmOn stays null when the column is a database null.
                result._settledOn = DBValueToCLRConverter.ToNullableDateTime(ds.Tables[0].Rows[0]["StlmOn"]);

                // The settling user is loaded separately from StlmById and kept only when that
                // lookup found a user; otherwise SettledBy stays null.
                _settledBy = UserInfo.Get(DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["StlmById"], 0));
                if (_settledBy.HasValue) result._settledBy = _settledBy;

                // A null status becomes an empty string.
                result._statusDisplay = DBValueToCLRConverter.ToString(ds.Tables[0].Rows[0]["StatusDisplay"], "");

                result.HasValue = true;
            }
            return result;
        }
        #endregion

        #region private Properties
        private int _settlementId;
        private DateTime? _settledOn;
        /// <summary>
        /// Null until TryGetSettlementInfo assigns a user that was found.
        /// </summary>
        private UserInfo _settledBy;
        private string _statusDisplay;
        #endregion

        #region public Properties
        public int SettlementId
        {
            get
            {
                return _settlementId;
            }
        }
        public DateTime? SettledOn
        {
            get
            {
                return _settledOn;
            }
        }
        public UserInfo SettledBy
        {
            get
            {
                return _settledBy;
            }
        }
        public string StatusDisplay
        {
            get
            {
                return _statusDisplay;
            }
        }
        #endregion

        #region Table Mappings - Data Source
        protected override void Reset_Values()
        {
            _settlementId = 0;
            _settledOn = null;
            // The settled-by user is reset in place when it has been assigned.
            if (_settledBy != null) _settledBy.Reset();
            _statusDisplay = "";
        }
        #endregion
    }
}
