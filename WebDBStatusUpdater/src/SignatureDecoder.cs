/*
 * Shows one data exchange row field by field and rewrites its status in the database.
 * SignatureDecoder_Load refetches the row through the shared table adapter and falls back to the
 * row passed in if the query fails or finds nothing. It then lists each column as a Field/Value
 * pair. btnChangeStatus_Click sets the status and a matching signature with a direct UPDATE on the
 * same connection, then reruns the load handler so the grid shows what is stored now.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using WebDBStatusUpdater.GIN11WEBDataSetTableAdapters;

namespace WebDBStatusUpdater
{
    /// <summary>
    /// Shows one data exchange row as the web database holds it now, with the status read from
    /// its signature, and changes its status: the row's Status and its Signature, the MD5 hash of
    /// the status code followed by DxsendId, as the list reads them.
    /// </summary>
    public class SignatureDecoder : Form
    {
        private readonly v_DataExchangeTableAdapter _adapter;
        private readonly GIN11WEBDataSet.v_DataExchangeRow _row;
        private DataGridView grdDetail;
        private ComboBox cmbStatus;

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
                // If no row comes back, the grid shows the row that was passed in, not current
                // data.
                if (current.Rows.Count > 0)
                    row = current.Rows[0];
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // The shared connection is left closed here, so the Open call in
                // btnChangeStatus_Click does not throw on an already open connection.
                _adapter.Connection.Close();
            }

            DataTable detail = new DataTable("Detail");
            detail.Columns.Add("Field", typeof(string));
            detail.Columns.Add("Value", typeof(string));
            foreach (DataColumn column in row.Table.Columns)
            {
                object value = row[column];
                byte[] bytes = value as byte[];
                // For example, bytes 1A and 2B become "1A-2B" and then "0x1A2B". A DBNull value
                // becomes an empty string.
                detail.Rows.Add(column.ColumnName, bytes != null ? "0x" + BitConverter.ToString(bytes).Replace("-", "") : Convert.ToString(value));
            }
            grdDetail.DataSource = detail;
        }

        /// <summary>The statuses the list shows, by code.</summary>
        private static readonly object[] Statuses = { new Status(10, "UPLOADED"), new Status(30, "PROCESSED"), new Status(-10, "FAILED"), new Status(40, "RESEND PENDING") };

        private class Status
        {
            public readonly int Code;
            private readonly string _text;
            public Status(int code, string text) { Code = code; _text = text; }
            /// <summary>
            /// The combo box shows this text for each item.
            /// </summary>
            public override string ToString() { return _text; }
        }

        private void btnChangeStatus_Click(object sender, EventArgs e)
        {
            Status status = cmbStatus.SelectedItem as Status;
            if (status == null)
            {
                MessageBox.Show("Please select a status.", "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                // STR pads DxsendId to ten characters and the trims remove the padding. Code 30
                // with DxsendId 123 hashes "30123", the same input the adapter's select compares
                // against.
                using (SqlCommand command = new SqlCommand("UPDATE DataExchange SET Status = @Status, Signature = HASHBYTES('MD5', @Code + LTRIM(RTRIM(STR(DxsendId)))), LastModifiedOn = GETDATE() WHERE Id = @Id", _adapter.Connection))
                {
                    command.Parameters.AddWithValue("@Status", status.Code);
                    // The code is passed as a string so that + concatenates. With an int
                    // parameter, SQL would add the two numbers.
                    command.Parameters.AddWithValue("@Code", status.Code.ToString());
                    command.Parameters.AddWithValue("@Id", _row.DataExchangeId);
                    _adapter.Connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Web Data Status Management", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _adapter.Connection.Close();
            }
            // This reload runs even after a failed update, so the grid always shows what the
            // database holds.
            SignatureDecoder_Load(this, EventArgs.Empty);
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
            cmbStatus = new ComboBox();
            cmbStatus.Name = "cmbStatus";
            cmbStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbStatus.Items.AddRange(Statuses);
            cmbStatus.Location = new Point(12, 351);
            cmbStatus.Size = new Size(150, 21);
            cmbStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Button btnChangeStatus = new Button();
            btnChangeStatus.Name = "btnChangeStatus";
            btnChangeStatus.Location = new Point(168, 350);
            btnChangeStatus.Size = new Size(110, 25);
            btnChangeStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnChangeStatus.Text = "C&hange Status";
            btnChangeStatus.Click += btnChangeStatus_Click;
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(397, 350);
            btnClose.Size = new Size(75, 25);
            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.Text = "&Close";

            CancelButton = btnClose;
            ClientSize = new Size(484, 386);
            Controls.AddRange(new Control[] { grdDetail, cmbStatus, btnChangeStatus, btnClose });
            Text = "Web Data Status Management - Data Exchange";
            Load += SignatureDecoder_Load;
        }
    }
}
