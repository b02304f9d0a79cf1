/*
 * Applies a MOP-assignment change event to local data. Every row of the event's MOP table is
 * written through the data-access layer, and any MOP already stored but missing from that table is
 * then marked extinct. The Currency and CurrencyDeno tables are upserted after that. HandleEvent
 * fixes this order, and the steps share only the data-access object resolved in the constructor.
 * Each row's columns are converted through DBValueToCLRConverter, mostly with an explicit default
 * such as "" or 0.
 */
using Microsoft.Practices.Unity;
using System;
using System.Data;
using System.Linq;


using AppContext = VeldeBex.AppContext;
using Common.DataSync.Business;
using DBValueToCLRConverter = VeldeBex.DBValueToCLRConverter;
using VeldeBex;
using NPOS.Types.DataSync;
using IXLEDEX.Inventory.Business;
using NPOS.Types.Inventory;
using Common.Types.DataSync;


namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXMOPAssignChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Resolved from the Unity container once, when the handler is built; every read and write
        /// in this class goes through it.
        /// </summary>
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXMOPAssignChangeHandler()
        {
            this._DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        /// <summary>
        /// The event DataSet must contain tables named MOP, Currency and CurrencyDeno. The
        /// DataTableCollection name indexer returns null for an unknown name, and each log line
        /// reads Rows.Count before the matching step runs.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                // Raised here and lowered in the finally block, so log indentation is restored
                // even when a step throws and the later steps are skipped.
                Logger.IndentLevel++;
                DataSet dsEvent = dxEvent.Data;

                Logger.Log(LogLevel.DataSync, String.Format("DXMOPAssignChangeHandler: Updating MOP. Records = {0}...", dsEvent.Tables["MOP"].Rows.Count), true);
                UpsertMOPs(dsEvent.Tables["MOP"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXMOPAssignChangeHandler: Checking and Marking as extinct if not present in current MOP collection."), true);
                // Runs after UpsertMOPs, so each MOP the event sends has already been written with
                // its own IsExtinct value; only stored MOPs the event leaves out are flagged here.
                ExtinctMOP(dsEvent.Tables["MOP"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXMOPAssignChangeHandler: Updating Currency. Records = {0}...", dsEvent.Tables["Currency"].Rows.Count), true);
                UpdateCurrencies(dsEvent.Tables["Currency"]);

                Logger.Log(LogLevel.DataSync, String.Format("DXMOPAssignChangeHandler: Updating Charge. Records = {0}...", dsEvent.Tables["CurrencyDeno"].Rows.Count), true);
                UpdateCurrencyDeno(dsEvent.Tables["CurrencyDeno"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
          
        }
        /// <summary>
        /// Makes one UpsertMOP call per row, and none for an empty table. The locals live outside
        /// the loop, but each one is reassigned from its column on every row, so no value carries
        /// over from the previous row.
        /// </summary>
        private void UpsertMOPs(DataTable mop)
        {
            String _MOPId = String.Empty;
            String _MOPName = String.Empty;
            String _Shortcode = String.Empty;
            String _Type = String.Empty;
            String _CurrencyId = String.Empty;
            int _AllowMultiLine = 0;
            int _PreventOverTendering = 0;
            int _DisplayOrder = 0;
            int _IsDenoApplicable = 0;
            int _IsSettlementApplicable = 0;
            decimal _MOPCCComPercent = 0;
            string _BlockPromotionMode = String.Empty;
            int _IsExtinct = 0;
            
            int _RestrictBenefit = 0;
            int _AllowNegativeTender = 0;
            int _AllowGlobalIssueReceive = 0;
            String _StoreWalletConfig = String.Empty;
            String _SiteWalletConfig = String.Empty;
            String _PluginAssemblyName = String.Empty;
            String _PlugInClassName = String.Empty;
            String _PlugInMethodName = String.Empty;
            int _IsCountApplicable = 0;
            // Read once before the loop, so every MOP written for one event carries the same
            // modified date.
            DateTime _ModifiedDate = AppContext.CurrentDate;
            foreach (DataRow dr in mop.Rows)
            {
                _MOPId = DBValueToCLRConverter.ToString(dr["MOPId"], "");
                _MOPName = DBValueToCLRConverter.ToString(dr["MOPName"], "");
                _Shortcode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                _Type = DBValueToCLRConverter.ToString(dr["Type"], "");
                _CurrencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                _AllowMultiLine = DBValueToCLRConverter.ToInt(dr["AllowMultiLine"], 0);
                _PreventOverTendering = DBValueToCLRConverter.ToInt(dr["PreventOverTendering"], 0);
                _DisplayOrder = DBValueToCLRConverter.ToInt(dr["DisplayOrder"], 0);
                _IsDenoApplicable = DBValueToCLRConverter.ToInt(dr["IsDenoApplicable"], 0);
                _IsSettlementApplicable = DBValueToCLRConverter.ToInt(dr["IsSettlementApplicable"], 0);
                _MOPCCComPercent = DBValueToCLRConverter.ToDecimal(dr["MOPCCComPercent"], 0);
                _BlockPromotionMode = DBValueToCLRConverter.ToString(dr["BlockPromotionMode"], "");
                _IsExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                
                // These three columns use the single-argument ToInt overload, without the explicit
                // 0 default passed for the columns around them.
                _RestrictBenefit = DBValueToCLRConverter.ToInt(dr["RESTRICTBENEFIT"]);
                _AllowNegativeTender = DBValueToCLRConverter.ToInt(dr["ALLOWNEGATIVETENDER"]); 
                _AllowGlobalIssueReceive = DBValueToCLRConverter.ToInt(dr["ALLOWGLOBALISSUERECEIVE"]); 
                _StoreWalletConfig = DBValueToCLRConverter.ToString(dr["MOP_WALLET_CONFIG"], ""); 
                _SiteWalletConfig = DBValueToCLRConverter.ToString(dr["SITE_WALLET_CONFIG"], ""); 
                _PluginAssemblyName = DBValueToCLRConverter.ToString(dr["PluginAssemblyName"], ""); 
                _PlugInClassName = DBValueToCLRConverter.ToString(dr["PlugInClassName"], ""); 
                _PlugInMethodName = DBValueToCLRConverter.ToString(dr["PlugInMethodName"], "");
                _IsCountApplicable = DBValueToCLRConverter.ToInt(dr["IsCountApplicable"], 0);

                // Arguments are matched to the UpsertMOP signature by position. Many neighbouring
                // parameters share the type int or string, so swapping two of them would still
                // compile but would store values under the wrong columns.
                _DAL.UpsertMOP(_MOPId,_MOPName ,_Shortcode ,_Type ,_CurrencyId ,_AllowMultiLine,
                                _PreventOverTendering,_DisplayOrder ,_IsDenoApplicable ,_IsSettlementApplicable ,_MOPCCComPercent ,
                                 _BlockPromotionMode ,_IsExtinct,_ModifiedDate,
                                _RestrictBenefit ,_AllowNegativeTender,_AllowGlobalIssueReceive , _StoreWalletConfig ,_SiteWalletConfig ,
                                _PluginAssemblyName ,_PlugInClassName ,_PlugInMethodName,_IsCountApplicable);
            }
        }
        /// <summary>
        /// Upserts each Currency row, and all of them share one modified date taken before the
        /// loop. A null table returns before any call, and an empty one makes no calls.
        /// </summary>
        private void UpdateCurrencies(DataTable currency)
        {
            if (currency == null)
                return;

            String currencyId = String.Empty;
            String name = String.Empty;
            String shortCode = String.Empty;
            String symbol = String.Empty;
            int isBase = 0;
            String decimalSymbol = String.Empty;
            int decimalPlace = 0;
            int showInMillions = 0;
            decimal exchangeRate = 0;
            int isExtinct = 0;
            DateTime extinctDate = DateTime.MaxValue;
            DateTime modifiedDate = AppContext.CurrentDate;

            foreach (DataRow dr in currency.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                name = DBValueToCLRConverter.ToString(dr["Name"], "");
                shortCode = DBValueToCLRConverter.ToString(dr["Shortcode"], "");
                symbol = DBValueToCLRConverter.ToString(dr["Symbol"], "");
                isBase = DBValueToCLRConverter.ToInt(dr["IsBase"], 0);
                decimalSymbol = DBValueToCLRConverter.ToString(dr["DecimalSymbol"], "");
                decimalPlace = DBValueToCLRConverter.ToInt(dr["DecimalPlace"], 0);
                showInMillions = DBValueToCLRConverter.ToInt(dr["ShowInMillions"], 0);
                // ExchangeRate is read through ToDecimal, so fractional rates are kept as stored.
                exchangeRate = DBValueToCLRConverter.ToDecimal(dr["ExchangeRate"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(dr["IsExtinct"], 0);
                _DAL.UpsertCurrency(currencyId, name,shortCode, symbol, isBase, decimalSymbol, decimalPlace, showInMillions, exchangeRate,
                    isExtinct,modifiedDate);
            }
        } 
        /// <summary>
        /// Upserts each denomination row as its CurrencyId, Denomination and PerUnitValue. A null
        /// table returns at once.
        /// </summary>
        private void UpdateCurrencyDeno(DataTable currencyDeno)
        {
            if (currencyDeno == null)
                return;

            String currencyId = String.Empty;
            String denomination = String.Empty;
            decimal perUnitValue = 0;


            foreach (DataRow dr in currencyDeno.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(dr["CurrencyId"], "");
                denomination = DBValueToCLRConverter.ToString(dr["Denomination"], "");
                // PerUnitValue is read as a decimal.
                perUnitValue = DBValueToCLRConverter.ToDecimal(dr["PerUnitValue"], 0);
                _DAL.UpsertCurrencyDeno(currencyId, denomination, perUnitValue);
            }
        }
        /// <summary>
        /// Loads every stored MOP and checks its id against the event's MOP table. Each id the
        /// event lacks is passed to ExtictMOP with flag 1 and one extinction date shared by the
        /// whole pass. The event table is only searched, never changed.
        /// </summary>
        private void ExtinctMOP(DataTable MOP)
        {
            DataSet MOPData = _DAL.GetMOP();
            DateTime extictionDate = AppContext.CurrentDate;

            foreach (DataRow rMOP in MOPData.Tables[0].Rows)
            {
                string dbMOPId = DBValueToCLRConverter.ToString(rMOP["MOPId"],"");

                // DataTable.Select takes a filter expression whose string literals sit in single
                // quotes, so each quote in the id is doubled: an id of A'B becomes MOPId='A''B'.
                // Zero matches means the event no longer lists this MOP.
                if (MOP.Select("MOPId='" + dbMOPId.Replace("'", "''") + "'").Length == 0)
                    _DAL.ExtictMOP(dbMOPId, 1, extictionDate);
            }
        }

    }
}
