using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LogManager
{
    /// <summary>
    /// Searches the chosen log files for a text (ignoring case) and lists each matching line
    /// with its file and line number.
    /// </summary>
    public class FindInFiles : Form
    {
        private readonly DTLogFiles.SelectedLogFilesDataTable _files;
        private readonly string _folderPath;
        private TextBox txtFind;
        private DataGridView grdResult;

        public FindInFiles(DTLogFiles.SelectedLogFilesDataTable selectedLogFiles, string folderPath)
        {
            _files = selectedLogFiles;
            _folderPath = folderPath;
            InitializeComponent();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtFind.Text))
                return;

            DataTable result = new DataTable("Result");
            result.Columns.Add("FileName", typeof(string));
            result.Columns.Add("Line", typeof(int));
            result.Columns.Add("Text", typeof(string));
            foreach (DataRow row in _files.Rows)
            {
                string path = row["FilePath"].ToString();
                if (!Path.IsPathRooted(path))
                    path = Path.Combine(_folderPath, path);
                string[] lines = LogFileViewer.ReadLogFile(path).Split('\n');
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].IndexOf(txtFind.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                        result.Rows.Add(row["FileName"].ToString(), i + 1, lines[i].TrimEnd('\r'));
                }
            }
            grdResult.DataSource = result;
            Text = string.Format("Find in files - {0} line(s) found", result.Rows.Count);
        }

        private void InitializeComponent()
        {
            Label lblFind = new Label();
            txtFind = new TextBox();
            Button btnFind = new Button();
            grdResult = new DataGridView();

            lblFind.AutoSize = true;
            lblFind.Location = new Point(12, 15);
            lblFind.Text = "Find what:";
            txtFind.Location = new Point(80, 12);
            txtFind.Size = new Size(500, 20);
            txtFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            btnFind.Location = new Point(590, 10);
            btnFind.Size = new Size(75, 23);
            btnFind.Text = "&Find";
            btnFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnFind.Click += btnFind_Click;
            grdResult.Location = new Point(12, 42);
            grdResult.Size = new Size(653, 400);
            grdResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdResult.ReadOnly = true;
            grdResult.AllowUserToAddRows = false;
            grdResult.AllowUserToDeleteRows = false;
            grdResult.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            AcceptButton = btnFind;
            ClientSize = new Size(677, 454);
            Controls.AddRange(new Control[] { lblFind, txtFind, btnFind, grdResult });
            StartPosition = FormStartPosition.CenterParent;
            Text = "Find in files";
        }
    }
}
