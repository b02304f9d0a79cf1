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

        // The same tables under the names the invoice screen's item download (104) reads them by.
        public DataTable V_NPOS_DIVISION_MASTER { get { return V_IXLEDEX_DIVISION_MASTER; } }
        public DataTable V_NPOS_SECTION_MASTER { get { return V_IXLEDEX_SECTION_MASTER; } }
        public DataTable V_NPOS_DEPARTMENT_MASTER { get { return V_IXLEDEX_DEPARTMENT_MASTER; } }
        public DataTable V_NPOS_ARTICLE_MASTER { get { return V_IXLEDEX_ARTICLE_MASTER; } }
        public DataTable V_NPOS_INVHSNSACMAIN { get { return V_IXLEDEX_INVHSNSACMAIN; } }
        public DataTable V_NPOS_ITEM_MASTER { get { return V_IXLEDEX_ITEM_MASTER; } }
        public DataTable V_NPOS_ITEMPRICE_MASTER { get { return V_IXLEDEX_ITEMPRICE_MASTER; } }
        public DataTable V_NPOS_INVHSNSACDET { get { return V_IXLEDEX_INVHSNSACDET; } }
        public DataTable V_NPOS_INVHSNSACSLAB { get { return V_IXLEDEX_INVHSNSACSLAB; } }
    }
}
