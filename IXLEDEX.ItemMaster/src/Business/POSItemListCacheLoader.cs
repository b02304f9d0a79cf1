using System.Linq;
using System.Data;
using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using NPOS.Types.ItemMaster;
using Types = NPOS.Types;

namespace IXLEDEX.ItemMaster.Business
{
    /// <summary>
    /// Keeps this terminal's sellable item list in the cache, tied to the stock point of the
    /// machine name.
    /// </summary>
    public class POSItemListCacheLoader : ICacheLoader
    {
        DataSet data;
        IItemMasterDataAccess _DAL;
        public POSItemListCacheLoader()
        {
            _DAL = Unity.Instance.Resolve<IItemMasterDataAccess>();
        }

        public object GetData()
        {
            Types.Terminal.TerminalInfo t = Types.Terminal.TerminalInfo.Get(Environment.MachineName);
            // A terminal without a POS stock point caches nothing, so a cached read then fails as
            // not loaded.
            if (t.POSStockPointId.HasValue == false) return null;
            data = _DAL.GetPOSItemList(t.POSStockPointId.Value);
            // The key is ItemId together with RSP, because one item can appear once for each
            // selling price.
            data.Tables[0].PrimaryKey = new DataColumn[] { data.Tables[0].Columns["ItemId"], data.Tables[0].Columns["RSP"] };
            return data;
        }

        public void Cleanup(object currentData)
        {
            DataSet data = (DataSet)currentData;
            data.Clear();
            GC.Collect();
        }

        public void Refresh(object currentData)
        {
            Types.Terminal.TerminalInfo t = Types.Terminal.TerminalInfo.Get(Environment.MachineName);
            if (t.POSStockPointId.HasValue == false) return;
            DataSet data = (DataSet)currentData;
            // The new list is fetched first, so a failed fetch leaves the cached list as it was.
            DataSet tmpData = _DAL.GetPOSItemList(t.POSStockPointId.Value);
            // The existing DataSet is cleared and refilled in place, so readers holding the cached
            // reference see the new rows. It is locked meanwhile, as the readers lock it to copy
            // it, so that none copies it empty or half filled.
            lock (data)
            {
                data.Clear();
                GC.Collect();
                // The key must be set before Merge so rows match on ItemId and RSP.
                tmpData.Tables[0].PrimaryKey = new DataColumn[] { tmpData.Tables[0].Columns["ItemId"], tmpData.Tables[0].Columns["RSP"] };
                data.Merge(tmpData);
                tmpData.Clear();
                tmpData.Dispose();
                tmpData = null;
            }
        }

        public int RefreshInterval
        {
            get
            {
                // This is the refresh interval from app settings. A missing or non-numeric value
                // falls back to 300.
                int result = VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains(VeldeBex.AppContext.CustomConfigSettings.POSSettings.PosItemListAutoRefresh) ? (int.TryParse(VeldeBex.AppContext.AppSettings.Settings[VeldeBex.AppContext.CustomConfigSettings.POSSettings.PosItemListAutoRefresh].Value, out result) ? result : 300) : 300;
                return result;
            }
        }
    }
}
