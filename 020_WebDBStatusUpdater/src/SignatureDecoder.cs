using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using WebDBStatusUpdater.GIN11WEBDataSetTableAdapters;

namespace WebDBStatusUpdater
{
    /// <summary>
    /// Shows one data exchange row as the web database holds it now, with the status read from
    /// its signature.
    /// </summary>
    public class SignatureDecoder : Form
    {
        private readonly v_DataExchangeTableAdapter _adapter;
        private readonly GIN11WEBDataSet.v_DataExchangeRow _row;
        private DataGridView grdDetail;

        public SignatureDecoder(v_DataExchangeTableAdapter adapter, GIN11WEBDataSet.v_DataExchangeRow row)
        {
            _adapter = adapter;
            _row = row;
            InitializeComponent();
        }

        private void SignatureDecoder_Load(object sender, EventArgs e)
        {
            DataRow row = _row;
            try
            {
                DataTable current = _adapter.GetDataById(_row.DataExchangeId);
                if (current.Rows.Count > 0)
                    row = current.Rows[0];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                _adapter.Connection.Close();
            }

            DataTable detail = new DataTable("Detail");
            detail.Columns.Add("Field", typeof(string));
            detail.Columns.Add("Value", typeof(string));
            foreach (DataColumn column in row.Table.Columns)
            {
                object value = row[column];
                byte[] bytes = value as byte[];
                detail.Rows.Add(column.ColumnName, bytes != null ? "0x" + BitConverter.ToString(bytes).Replace("-", "") : Convert.ToString(value));
            }
            grdDetail.DataSource = detail;
        }

        private void InitializeComponent()
        {
            grdDetail = new DataGridView();
            Button btnClose = new Button();

            grdDetail.Location = new Point(12, 12);
            grdDetail.Size = new Size(460, 330);
            grdDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grdDetail.ReadOnly = true;
            grdDetail.AllowUserToAddRows = false;
            grdDetail.AllowUserToDeleteRows = false;
            grdDetail.RowHeadersVisible = false;
            grdDetail.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(397, 350);
            btnClose.Size = new Size(75, 25);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Text = "&Close";

            CancelButton = btnClose;
            ClientSize = new Size(484, 386);
            Controls.AddRange(new Control[] { grdDetail, btnClose });
            Text = "Web Data Status Management - Data Exchange";
            Load += SignatureDecoder_Load;
        }
    }
}
