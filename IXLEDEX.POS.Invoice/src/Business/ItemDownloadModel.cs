/*
 * Creates its own ItemDownloadDataAccess when constructed and forwards saving an ItemMaster and
 * reading the API configuration DataSet to it.
 */
using System.Data;
using IXLEDEX.POS.Invoice.DataAccess.SQL;

namespace IXLEDEX.POS.Invoice.Business
{
    public class ItemDownloadModel
    {
        ItemDownloadDataAccess _DAL;
        public ItemDownloadModel()
        {
            _DAL = new ItemDownloadDataAccess();
        }
        public void SaveItemToLocalDatabase(ItemMaster  itemMaster)
        {
             _DAL.SaveItem(itemMaster);
        }
        public DataSet GetAPIConfiguration() { return _DAL.GetAPIConfiguration(); }
    }
}
