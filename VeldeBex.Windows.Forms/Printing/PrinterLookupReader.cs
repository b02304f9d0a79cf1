/*
 * Lists the installed printers, in the order the system reports them, as a one-table lookup data
 * set for a 400 by 350 window; with selection, an unticked "Selected" column comes first, matching
 * the presenter's default tick column.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using VeldeBex.Types.Lookup;

namespace VeldeBex.Windows.Forms.Printing
{
    /// <summary>Lookup of the printers installed on this machine (column PrinterName).</summary>
    public class PrinterLookupReader : ILookupReader
    {
        public int LookupFormWidth
        {
            get { return 400; }
        }

        public int LookupFormHeight
        {
            get { return 350; }
        }

        public string DisplayName
        {
            get { return "Printer Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataTable table = new DataTable("Printers");
            if (withSelection) table.Columns.Add("Selected", typeof(bool)).DefaultValue = false;
            table.Columns.Add("PrinterName", typeof(string)).ExtendedProperties["Caption"] = "Printer";
            foreach (string printer in PrinterSettings.InstalledPrinters)
                table.Rows.Add(withSelection ? new object[] { false, printer } : new object[] { printer });
            DataSet data = new DataSet();
            data.Tables.Add(table);
            return data;
        }
    }
}
