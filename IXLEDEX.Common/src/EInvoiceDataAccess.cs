/*
 * Writes e-invoice submission records to the Einvoice_SubmitLog table: one insert for a new
 * document and an update keyed on the document number. Both methods build a parameterised SQL
 * command through POSDB, inherited from DataAccessBaseSQL, and run it with ExecuteNonQuery, so the
 * values are passed as parameters rather than placed in the SQL text. Callers can depend on the
 * interface instead of the concrete class.
 */
using VeldeBex.Core;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace IXLEDEX.Common
{
    /// <summary>
    /// The update also takes the time of the change, which the insert does not record.
    /// </summary>
    public interface IEInvoiceDataAccess
    {
        void UpdateEInvoiceGenerationStatus(String documentType, DateTime documentDate, String documentNumber, String requestString, String responseString, String statusRequest, String StatusResponse, String status, DateTime createdOn, int createdBy, DateTime LastUpdatedOn);
        void InsertEInvoiceData(String documentType, DateTime documentDate, String documentNumber, String requestString, String responseString, String statusRequest, String StatusResponse, String status, DateTime createdOn, int createdBy);
    }

    public class EInvoiceDataAccess : DataAccessBaseSQL, IEInvoiceDataAccess
    {
        /// <summary>
        /// Because this field is static, each new instance replaces the one connection object
        /// shared by all instances. The two methods below go through POSDB instead.
        /// </summary>
        private static SqlConnection _conn = null;
        public EInvoiceDataAccess()
        {
            // The connection string is read once per construction, so a later change to it only
            // reaches instances built after that change.
            string strConn = VeldeBex.AppContext.ConnectionString;

            _conn = new SqlConnection(strConn);
        }

        /// <summary>
        /// Adds one log row holding the submit request and response, the status request and
        /// response, and the overall status. createdBy is accepted but not written to any column,
        /// and LastUpdatedOn stays unset here.
        /// </summary>
        public void InsertEInvoiceData(String documentType, DateTime documentDate, String documentNumber, String requestString, String responseString, String statusRequest, String StatusResponse, String status, DateTime createdOn, int createdBy)
        {
            DbCommand command = POSDB.GetSqlStringCommand(@"INSERT INTO Einvoice_SubmitLog (DocType, DocDate, DocNo, CreatedOn, SubmitRequest, SubmitResponse, StatusRequest, StatusResponse, Status)
                                                            VALUES (@DocType, @DocDate, @DocNo, @CreatedOn, @SubmitRequest, @SubmitResponse, @StatusRequest, @StatusResponse, @Status)");
            POSDB.AddInParameter(command, "@DocType", DbType.String, documentType);
            POSDB.AddInParameter(command, "@DocDate", DbType.DateTime, documentDate);
            POSDB.AddInParameter(command, "@DocNo", DbType.String, documentNumber);
            POSDB.AddInParameter(command, "@CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(command, "@SubmitRequest", DbType.String, requestString);
            POSDB.AddInParameter(command, "@SubmitResponse", DbType.String, responseString);
            POSDB.AddInParameter(command, "@StatusRequest", DbType.String, statusRequest);
            POSDB.AddInParameter(command, "@StatusResponse", DbType.String, StatusResponse);
            POSDB.AddInParameter(command, "@Status", DbType.String, status);
            POSDB.ExecuteNonQuery(command);
        }
        public void UpdateEInvoiceGenerationStatus(String documentType, DateTime documentDate, String documentNumber, String requestString, String responseString, String statusRequest, String StatusResponse, String status, DateTime createdOn, int createdBy, DateTime LastUpdatedOn)
        {
            // The WHERE clause matches on DocNo alone, so every row with that number is
            // overwritten, CreatedOn included. @DocNo is both the new value and the filter, so the
            // number itself never changes. If no row matches, nothing is written and no error is
            // raised.
            DbCommand command = POSDB.GetSqlStringCommand(@"UPDATE Einvoice_SubmitLog SET
                                                               DocType = @DocType,
                                                               DocDate = @DocDate,
                                                               DocNo = @DocNo,
                                                               CreatedOn = @CreatedOn,
                                                               SubmitRequest = @SubmitRequest,
                                                               SubmitResponse = @SubmitResponse,
                                                               StatusRequest = @StatusRequest, 
                                                               StatusResponse = @StatusResponse,
                                                               Status = @Status,
                                                               LastUpdatedOn = @LastUpdatedOn WHERE DocNo = @DocNo");
            POSDB.AddInParameter(command, "@DocType", DbType.String, documentType);
            POSDB.AddInParameter(command, "@DocDate", DbType.DateTime, documentDate);
            POSDB.AddInParameter(command, "@DocNo", DbType.String, documentNumber);
            POSDB.AddInParameter(command, "@CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(command, "@SubmitRequest", DbType.String, requestString);
            POSDB.AddInParameter(command, "@SubmitResponse", DbType.String, responseString);
            POSDB.AddInParameter(command, "@StatusRequest", DbType.String, statusRequest);
            POSDB.AddInParameter(command, "@StatusResponse", DbType.String, StatusResponse);
            POSDB.AddInParameter(command, "@Status", DbType.String, status);
            POSDB.AddInParameter(command, "@LastUpdatedOn", DbType.DateTime, LastUpdatedOn);
            POSDB.ExecuteNonQuery(command);
        }
    }
}
