using System;

namespace IXLEDEX.ServiceClient
{
    /// <summary>
    /// The item service's stock data set: the program's own ItemStock, whose V_STOCK_ONHAND table
    /// holds the stock per store.
    /// </summary>
    [Serializable]
    public class ItemStock : NPOS.Types.ItemMaster.ItemStock
    {
    }
}
