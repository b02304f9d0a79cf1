using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;

namespace WebDBStatusUpdater.GIN11WEBDataSetTableAdapters
{
    /// <summary>
    /// Reads data exchange rows of the web database into GIN11WEBDataSet.v_DataExchange.
    /// </summary>
    public class v_DataExchangeTableAdapter : Component
    {
        /// <summary>
        /// The columns of v_DataExchange: the status and its text are read from the signature
        /// (MD5 of the status code followed by DxsendId; no match gives -99 / TAMPERED).
        /// </summary>
        private const string SelectSql =
            "SELECT Id AS DataExchangeId, DxsendId, SenderCUID, DxReceiveId, ReceiverCUID, " +
            "CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 10 " +
            "WHEN Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 30 " +
            "WHEN Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN -10 " +
            "WHEN Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 40 " +
            "ELSE -99 END Status, " +
            "CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'UPLOADED' " +
            "WHEN Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'PROCESSED' " +
            "WHEN Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'FAILED' " +
            "WHEN Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'RESEND PENDING' " +
            "ELSE 'TAMPERED' END StatusDisplay, " +
            "Error, InternalError, CP, Signature, CreatedOn, LastModifiedOn FROM DataExchange";

        private SqlDataAdapter _adapter;
        private SqlConnection _connection;

        public v_DataExchangeTableAdapter()
        {
            ClearBeforeFill = true;
        }

        public bool ClearBeforeFill { get; set; }

        public SqlConnection Connection
        {
            get
            {
                if (_connection == null)
                    _connection = new SqlConnection();
                return _connection;
            }
            set { _connection = value; }
        }

        public SqlDataAdapter Adapter
        {
            get
            {
                if (_adapter == null)
                    _adapter = new SqlDataAdapter(SelectSql, Connection);
                return _adapter;
            }
        }

        /// <summary>
        /// The one row with the given data exchange id (an empty table when there is none).
        /// </summary>
        public GIN11WEBDataSet.v_DataExchangeDataTable GetDataById(int DataExchangeId)
        {
            GIN11WEBDataSet.v_DataExchangeDataTable table = new GIN11WEBDataSet.v_DataExchangeDataTable();
            using (SqlCommand command = new SqlCommand(SelectSql + " WHERE Id = @Id", Connection))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                command.Parameters.AddWithValue("@Id", DataExchangeId);
                adapter.Fill(table);
            }
            return table;
        }
    }
}
