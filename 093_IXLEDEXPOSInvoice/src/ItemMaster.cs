using System.Data;

namespace IXLEDEX.POS.Invoice
{
    /// <summary>
    /// One item downloaded from the head office with its masters (division, section, department,
    /// article, HSN/SAC, prices), table by table as ItemDownloadDataAccess.SaveItem writes them.
    /// </summary>
    public class ItemMaster
    {
        public DataTable V_IXLEDEX_DIVISION_MASTER { get; set; }
        public DataTable V_IXLEDEX_SECTION_MASTER { get; set; }
        public DataTable V_IXLEDEX_DEPARTMENT_MASTER { get; set; }
        public DataTable V_IXLEDEX_ARTICLE_MASTER { get; set; }
        public DataTable V_IXLEDEX_INVHSNSACMAIN { get; set; }
        public DataTable V_IXLEDEX_ITEM_MASTER { get; set; }
        public DataTable V_IXLEDEX_ITEMPRICE_MASTER { get; set; }
        public DataTable V_IXLEDEX_INVHSNSACDET { get; set; }
        public DataTable V_IXLEDEX_INVHSNSACSLAB { get; set; }
    }
}
