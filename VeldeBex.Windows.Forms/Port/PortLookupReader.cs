/*
 * Lists this machine's serial ports, sorted by name, as a one-table lookup data set for a 300 by
 * 300 window. When asked for selection data it puts an unticked "Selected" column first, the name
 * the lookup presenter uses for its tick column, so the presenter adds no second one.
 */
using System;
using System.Data;
using System.IO.Ports;
using VeldeBex.Types.Lookup;

namespace VeldeBex.Windows.Forms.Port
{
    /// <summary>Lookup of this machine's serial ports (column PortName).</summary>
    public class PortLookupReader : ILookupReader
    {
        public int LookupFormWidth
        {
            get { return 300; }
        }

        public int LookupFormHeight
        {
            get { return 300; }
        }

        public string DisplayName
        {
            get { return "Port Lookup"; }
        }

        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            DataTable table = new DataTable("Ports");
            if (withSelection) table.Columns.Add("Selected", typeof(bool)).DefaultValue = false;
            table.Columns.Add("PortName", typeof(string)).ExtendedProperties["Caption"] = "Port";
            string[] ports = SerialPort.GetPortNames();
            // Sorting is by text, ignoring case, so COM10 comes before COM2.
            Array.Sort(ports, StringComparer.OrdinalIgnoreCase);
            foreach (string port in ports)
                table.Rows.Add(withSelection ? new object[] { false, port } : new object[] { port });
            DataSet data = new DataSet();
            data.Tables.Add(table);
            return data;
        }
    }
}
