using System.Data;
using System.Drawing.Printing;

using VeldeBex.Core;

namespace IXLEDEX.POS.Terminal.DataAccess.SQL
{
    public partial class TerminalDataAccess
    {
        /// <summary>
        /// The most recent POS bill (v_POSBill), all columns; empty when there is none.
        /// </summary>
        public DataSet GetLastInvoice()
        {
            return base.GetDataSet("v_POSBill", new ColumnList("top 1 *"), null, new SortOrder("POSBillId desc"));
        }

        /// <summary>
        /// The bills on hold (v_POSBillHold), newest first.
        /// </summary>
        public DataSet GetHeldInvoices()
        {
            return base.GetDataSet("v_POSBillHold", null, null, new SortOrder("POSBillHoldId desc"));
        }

        /// <summary>
        /// The printers installed on this machine, one row each in column PrinterName.
        /// </summary>
        public DataSet GetPrinters()
        {
            DataTable printers = new DataTable("Printers");
            printers.Columns.Add("PrinterName", typeof(string));
            foreach (string printerName in PrinterSettings.InstalledPrinters)
                printers.Rows.Add(printerName);

            DataSet result = new DataSet();
            result.Tables.Add(printers);
            return result;
        }
    }
}
