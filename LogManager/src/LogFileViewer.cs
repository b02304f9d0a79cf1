using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LogManager
{
    /// <summary>
    /// Shows the chosen log files read-only, one tab per file.
    /// </summary>
    public class LogFileViewer : Form
    {
        public LogFileViewer(DTLogFiles.SelectedLogFilesDataTable selectedLogFiles)
        {
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            foreach (DataRow row in selectedLogFiles.Rows)
            {
                TextBox text = new TextBox();
                text.Multiline = true;
                text.ReadOnly = true;
                text.ScrollBars = ScrollBars.Both;
                text.WordWrap = false;
                text.Dock = DockStyle.Fill;
                text.Font = new Font(FontFamily.GenericMonospace, 9F);
                text.Text = ReadLogFile(row["FilePath"].ToString());

                TabPage page = new TabPage(row["FileName"].ToString());
                page.Controls.Add(text);
                tabs.TabPages.Add(page);
            }
            Controls.Add(tabs);
            ClientSize = new Size(800, 550);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Log File Viewer";
        }

        /// <summary>
        /// Reads the file even while the program that writes it holds it open.
        /// </summary>
        internal static string ReadLogFile(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
