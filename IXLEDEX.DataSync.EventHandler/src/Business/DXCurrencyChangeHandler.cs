/*
 * Applies a currency-change event by upserting each row of the Currency table and then each row of
 * the CurrencyDeno table. Every write goes through the data access object resolved from Unity in
 * the constructor. Both steps run inside a try/finally that restores the logger indentation even
 * if a write throws. Column values are read with a fallback of "" or 0, so a DBNull column is
 * written as that default.
 */
using System;
using System.Data;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;
namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXCurrencyChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;

        public DXCurrencyChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        override protected void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                this.Logger.IndentLevel++;

                DataSet dxEventData = dxEvent.Data;

                //Step 1: Currency
                this.Logger.Log(LogLevel.Debug, $"DXCurrencyChangeHandler: Updating Charge. Records = {dxEventData.Tables["Currency"].Rows.Count}...");
                // Currencies are written before their denominations, so the denomination step can
                // refer to the currencies just upserted.
                UpdateCurrency(dxEventData.Tables["Currency"]);

                //Step 2: Currency denominations
                this.Logger.Log(LogLevel.Debug, $"DXCurrencyChangeHandler: Updating Charge. Records = {dxEventData.Tables["CurrencyDeno"].Rows.Count}...");
                UpdateCurrencyDeno(dxEventData.Tables["CurrencyDeno"]);
            }
            finally
            {
                this.Logger.IndentLevel--;
            }
        }

        #region Empty database with adding
        void UpdateCurrency(DataTable currency)
        {
            // A null table writes nothing; the other columns in the loop are read with fallbacks.
            if (currency == null) return;
            string currencyId = string.Empty;
            string name = string.Empty;
            string shortCode = string.Empty;
            string symbol = string.Empty;
            int isbase = 0;
            string decimalsymbol = string.Empty;
            int decimalPlace = 0;
            int shortInMillion = 0;
            decimal excRate = 0.0M;
            int isExtinct = 0;
            // One timestamp is taken for the whole batch, and every currency written in this call
            // shares it.
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;

            foreach (DataRow row in currency.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(row["CurrencyId"], "");
                name = DBValueToCLRConverter.ToString(row["Name"], "");
                shortCode = DBValueToCLRConverter.ToString(row["Shortcode"], "");
                symbol = DBValueToCLRConverter.ToString(row["Symbol"], "");
                isbase = DBValueToCLRConverter.ToInt(row["IsBase"], 0);
                decimalsymbol = DBValueToCLRConverter.ToString(row["DecimalSymbol"], "");
                decimalPlace = DBValueToCLRConverter.ToInt(row["DecimalPlace"],0);
                // The ShowInMillions column feeds shortInMillion, which is passed in that position
                // to UpsertCurrency.
                shortInMillion = DBValueToCLRConverter.ToInt(row["ShowInMillions"], 0);
                // A DBNull exchange rate is written as 0, not skipped.
                excRate = DBValueToCLRConverter.ToDecimal(row["ExchangeRate"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);


                _DAL.UpsertCurrency(currencyId, name, shortCode, symbol,
                                    isbase, decimalsymbol, decimalPlace, shortInMillion, excRate, isExtinct,
                                    LastDataExchangeDateTime);

            }
        }

        void UpdateCurrencyDeno(DataTable currencyDeno)
        {
            // A null table writes nothing.
            if (currencyDeno == null) return;
            string currencyId = string.Empty;
            string denomination = string.Empty;
            decimal unitValue = 0.0M;
            foreach (DataRow row in currencyDeno.Rows)
            {
                currencyId = DBValueToCLRConverter.ToString(row["CurrencyId"], "");
                denomination = DBValueToCLRConverter.ToString(row["Denomination"], "");
                unitValue = DBValueToCLRConverter.ToDecimal(row["PerUnitValue"], 0.0M);

                // Denominations carry no extinct flag or timestamp, so a denomination missing from
                // the event stays stored as it was.
                _DAL.UpsertCurrencyDeno(currencyId, denomination, unitValue);

            }
        }

        #endregion

    }
}
