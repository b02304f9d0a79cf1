/*
 * Declares the reads an item-services data layer must supply, each returning rows as a DataTable,
 * looked up by barcode, numeric id or store code.
 */
using System.Data;

namespace ALMEREL.Services.Types.ItemServices
{
    public interface IItemServicesDataAccess
    {
        DataTable GetItemMaster(string barcode);
        DataTable GetArticleMaster(int articleId);
        DataTable GetDepartmentMaster(int departmentId);
        DataTable GetSectionMaster(int sectionId);
        DataTable GetDivisionMaster(int divisionId);
        DataTable GetItemPrice(string itemId, string storeCUID);
        DataTable GetItemStock(string barcode, string storeCUID);
        DataTable GetItemStockInSameCity(string barcode, string storeCUID);
        DataTable GetStore(string storeCUID);
        /// <summary>
        /// The only member that returns raw bytes instead of a DataTable.
        /// </summary>
        byte[] GetItemPicture(string barcode);

    }
}
