/*
 * Displays any data set in a read-only grid, with a drop-down choosing which table is bound. The
 * folder constructor first merges the tables of every XML file into one data set. A missing folder
 * or a null data set gives an empty viewer with nothing selected.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace ReportDesignHelper
{
    /// <summary>
    /// Shows the tables of a data set, or of the data sets published as XML files in a folder.
    /// </summary>
    public class ReportDataViewer : Form
    {
        private readonly DataSet _data;
        private ComboBox cboTables;
        private DataGridView grdData;

        /// <summary>
        /// Shows the tables of every XML file in the folder.
        /// </summary>
        public ReportDataViewer(string folderPath)
            : this(ReadFolder(folderPath))
        {
        }

        public ReportDataViewer(DataSet data)
        {
            _data = data ?? new DataSet();
            Text = "Report data";
            Width = 800;
            Height = 500;
            grdData = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
            cboTables = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            Controls.Add(grdData);
            Controls.Add(cboTables);
            foreach (DataTable table in _data.Tables)
                cboTables.Items.Add(table.TableName);
            // The handler is attached before SelectedIndex is set, so selecting index 0 binds the
            // first table at once.
            cboTables.SelectedIndexChanged += delegate { grdData.DataSource = _data.Tables[(string)cboTables.SelectedItem]; };
            if (cboTables.Items.Count > 0)
                cboTables.SelectedIndex = 0;
        }

        private static DataSet ReadFolder(string folderPath)
        {
            DataSet all = new DataSet();
            if (!Directory.Exists(folderPath))
                return all;
            foreach (string file in Directory.GetFiles(folderPath, "*.xml"))
            {
                DataSet one = new DataSet();
                // ReadSchema applies any schema written inline in the file.
                one.ReadXml(file, XmlReadMode.ReadSchema);
                foreach (DataTable table in one.Tables)
                {
                    // A table that belongs to one data set cannot be added to another, so a copy
                    // is added instead.
                    DataTable copy = table.Copy();
                    if (all.Tables.Contains(copy.TableName))
                        copy.TableName = Path.GetFileNameWithoutExtension(file) + "." + copy.TableName;
                    all.Tables.Add(copy);
                }
            }
            return all;
        }
    }
}
