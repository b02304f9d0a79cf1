/*
 * Builds a lookup table of the default printer's paper sizes, with name, width and height, for a
 * 450 by 400 window; with selection, an unticked "Selected" column comes first, which the lookup
 * presenter uses as its tick column.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using VeldeBex.Types.Lookup;

namespace VeldeBex.Windows.Forms.Printing
{
    /// <summary>
    /// Lookup of the paper sizes of the default printer (columns PaperName, Width and Height in
    /// hundredths of an inch).
    /// </summary>
    public class PaperSizeLookupReader : ILookupReader
    {
        public int LookupFormWidth
        {
            get { return 450; }
        }

        public int LookupFormHeight
        {
            get { return 400; }
        }

        public string DisplayName
        {
            get { return "Paper Size Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataTable table = new DataTable("PaperSizes");
            if (withSelection) table.Columns.Add("Selected", typeof(bool)).DefaultValue = false;
            // The Caption extended property becomes the grid header; Width and Height keep their
            // column names.
            table.Columns.Add("PaperName", typeof(string)).ExtendedProperties["Caption"] = "Paper";
            table.Columns.Add("Width", typeof(int));
            table.Columns.Add("Height", typeof(int));
            PrinterSettings settings = new PrinterSettings();
            // When there is no usable default printer, the table is returned empty instead of
            // failing.
            if (settings.IsValid)
            {
                foreach (PaperSize size in settings.PaperSizes)
                {
                    // Values are set by column name, so a Selected column, when present, takes its
                    // default of false; sizes are in hundredths of an inch, so Letter is 850 by
                    // 1100.
                    DataRow row = table.NewRow();
                    row["PaperName"] = size.PaperName;
                    row["Width"] = size.Width;
                    row["Height"] = size.Height;
                    table.Rows.Add(row);
                }
            }
            DataSet data = new DataSet();
            data.Tables.Add(table);
            return data;
        }
    }
}
