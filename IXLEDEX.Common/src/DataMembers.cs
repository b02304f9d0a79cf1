/*
 * Shared types for the point-of-sale data layer. The exception types carry context such as a
 * barcode, stock in hand, open terminals or open documents, and plain data holders cover an EMR
 * API reply and SMTP settings. QueryReaderNPOS builds SELECT text for data-exchange send, receive
 * and web tables by wrapping a fixed derived-table template with a caller's select prefix, column
 * list, filter and sort. NPOSDBBackupChecker decides whether work may continue: it checks the
 * newest full backup recorded in msdb against a policy day count and, on server or network-run
 * installs, checks the backup zip files on disk. RestAPIRestClient sends one HTTP request per
 * MakeRequest call and returns the body as text, and NPOSEncryptionProvider swaps characters
 * between two fixed tables.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Web;
using System.Management;
using System.Data.SqlClient;
using VeldeBex;
using IXLEDEX.Common;
using VeldeBex.Core;
using NPOS.Types.Inventory;
using NPOS.Types.Settlement;


using NPOS.Types;



using Microsoft.Practices.Unity;
using AppContext = VeldeBex.AppContext;
using SortOrder = VeldeBex.Core.SortOrder;
using QuerySourceNPOS = Common.DataSync.Business.QuerySourceNPOS;


namespace IXLEDEX.Common
{
    /// <summary>
    /// Represents StockPointExistsException
    /// </summary>
    public class StockPointExistsException : System.Exception
    {
        public StockPointExistsException(string message)
            : base(message)
        {
        }
        public StockPointExistsException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Shape of an EMR API reply: a status text, a list of untyped data objects and an error
    /// object; nothing here checks that the fields agree with each other.
    /// </summary>
    public class EMRApiResponse
    {
        public string Status { get; set; }
        public List<Object> Data { get; set; }
        public EMRApiError Error { get; set; }
    }
    /// <summary>
    /// Error part of an EMRApiResponse; because its sole constructor takes both values, code that
    /// creates one must supply a code and a description.
    /// </summary>
    public class EMRApiError
    {
        public EMRApiError(string errorCode, string errorDesc)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorDesc;
        }

        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Point redemption details exchanged with the EMR API; AllowAccrual is nullable, so an absent
    /// value can be told apart from 0.
    /// </summary>
    public class EMRPointResponseData
    {
        public decimal BenfitPoint { get; set; }
        public decimal BenefitValue { get; set; }
        public string RedemptionMode { get; set; }
        public string ReferenceNo { get; set; }
        public string GUID { get; set; }
        public string ISDCode { get; set; }
        public string Mobile { get; set; }
        public int IsEmployee { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public bool AllowPointRedemptionBeforeBillSave { get; set; }

        public int? AllowAccrual { get; set; }
        public string PointRedemptionOTP { get; set; }
    }

    /// <summary>
    /// Produces SQL text only and runs nothing. Each template is an outer SELECT over a derived
    /// table aliased Qry, so filters and sort clauses must name the inner aliases such as DxSendId,
    /// Status or FileSize rather than base-table columns.
    /// </summary>
    public class QueryReaderNPOS
    {
        #region Fields
        /// <summary>
        /// DXSend SQL Template
        /// </summary>
        string _dxSendSQL = @"SELECT {0} FROM  ( SELECT d.Id AS DxSendId
	  ,d.DxCollectionSessionId
	  ,d.DxSendSessionId
	  ,S1.StartTime  AS CollectionSessionStartTime
	  ,S1.EndTime AS CollectionSessionEndTime
	  ,S2.StartTime  AS SendSessionStartTime
	  ,S2.EndTime AS SendSessionEndTime
	  ,d.ReceiverCUID
	  ,st.ParentName AS ReceiverName 
	  ,d.WebDxId
	  ,d.ReceiveDxId 
	  ,CASE WHEN d.Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(d.Id)))) THEN 10 
			WHEN  d.Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(d.Id)))) THEN 30 
			WHEN  d.Signature  = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(d.Id)))) THEN -10 
			WHEN  d.Signature  = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(d.Id)))) THEN 40 
			WHEN  d.Signature = HASHBYTES('MD5', '0' +  LTRIM(RTRIM(STR(d.Id)))) THEN 0 
			ELSE  -99 
			END  Status	  
	  ,CASE WHEN d.Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(d.Id)))) THEN 'UPLOADED' 
			WHEN  d.Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(d.Id)))) THEN 'PROCESSED' 
			WHEN  d.Signature  = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(d.Id)))) THEN 'FAILED' 
			WHEN  d.Signature  = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(d.Id)))) THEN 'RESEND PENDING' 
			WHEN  d.Signature = HASHBYTES('MD5', '0' + LTRIM(RTRIM(STR(d.Id)))) THEN 'UNSENT' 
			ELSE 'TAMPERED' 
		  END  StatusDisplay	  
		 ,DATALENGTH(dd.FileData) FileSize
	  ,d.UploadTryCount
	  ,d.SendError
	  ,d.ReceiveError
      ,d.CreatedOn
      ,d.LastModifiedOn
	  ,d.CP
	  ,d.Signature 

  FROM DxSend d JOIN DxSendData dd 
    ON d.Id = dd.DxSendId
Join Store St 
  ON d.ReceiverCUID = st.ParentCUID
  LEFT OUTER JOIN DxSessionLog S1
    ON d.DxCollectionSessionId = s1.id
  LEFT OUTER JOIN DxSessionLog S2
    ON d.DxSendSessionId = s2.id
 ) Qry ";       

        /// <summary>
        /// DXReceive SQL Template
        /// </summary>
        string _dxReceiveSQL = @"SELECT {0} FROM (
	SELECT r.Id  AS DxReceiveId
			,r.WebDxId
			,r.SendDxId
			,r.DxReceiveSessionId 
			,r.DxProcessSessionId
			,s1.StartTime  AS ReceiveSessionStartTime
			,s1.EndTime AS ReceiveSessionEndTime
			,s2.StartTime  AS ProcessSessionStartTime
			,s2.EndTime AS ProcessSessionEndTime
			,r.SenderCUID
	 ,st.ParentName AS SenderName 
	  ,CASE WHEN r.Signature = HASHBYTES('MD5', '20' + LTRIM(RTRIM(STR(r.Id)))) THEN 20 
			WHEN  r.Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(r.Id)))) THEN 30 
			WHEN  r.Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(r.Id)))) THEN -10 
			ELSE  -99
		END  Status  
	  ,CASE WHEN r.Signature = HASHBYTES('MD5', '20' + LTRIM(RTRIM(STR(r.Id)))) THEN 'DOWNLOADED' 
			WHEN  r.Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(r.Id)))) THEN 'PROCESSED' 
			WHEN  r.Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(r.Id)))) THEN 'FAILED' 
			ELSE 'TAMPERED'
		END  StatusDisplay  
			,DATALENGTH(rr.FileData) FileSize
			,r.ReceiveError
			,r.Signature
			,r.CreatedOn
			,r.LastModifiedOn
			,CP
	FROM DxReceive r JOIN DxReceiveData rr 
	  ON r.Id = rr.DxReceiveId
Join Store St
  ON r.SenderCUID =  st.ParentCUID
	LEFT OUTER JOIN DxSessionLog S1 
	  ON r.DxReceiveSessionId =  s1.Id
	LEFT OUTER JOIN DxSessionLog S2 
	  ON r.DxProcessSessionId =  s2.Id
 ) Qry";


        /// <summary>
        /// WebDataExchange SQL Template
        /// </summary>
        string _webDataExchangeSQL = @"SELECT {0} FROM ( SELECT Id  AS DataExchangeId
, DxsendId
, SenderCUID
, DxReceiveId
, ReceiverCUID
,CASE
	WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 10
	WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 30
	WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN -10
	WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 40
  	ELSE  -99
  END Status
 ,CASE 
	WHEN  Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'UPLOADED'
	WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'PROCESSED'
	WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'FAILED'
	WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'RESEND PENDING' 
	ELSE 'TAMPERED'
  END  StatusDisplay
,DATALENGTH(df.FileData) FileSize
, Error
, InternalError
, CP
, Signature
, CreatedOn
, LastModifiedOn
 FROM DataExchange d WITH (READPAST), DataExchangeFile df WITH (READPAST)
 WHERE d.Id = df.DataExchangeId
 ) Qry ";      
        #endregion

        #region Load DXSend, DXReceive, WebDataExchange

        /// <summary>
        /// In the send template, Status comes from matching the stored Signature against an MD5 of
        /// a status code followed by the trimmed Id. For Id 7, a signature equal to
        /// HASHBYTES('MD5','107') yields 10 / UPLOADED, and a signature matching none of the five
        /// codes yields -99 / TAMPERED.
        /// </summary>
        public string ReadDXSendQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceNPOS.DXSend, column, criteria, sortOrder);
        }

        /// <summary>
        /// The receive template recognises the codes 20, 30 and -10; a signature built from any
        /// other code shows as -99 / TAMPERED.
        /// </summary>
        public string ReadDXReceiveQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceNPOS.DXReceive, column, criteria, sortOrder);
        }

        /// <summary>
        /// The web template hashes DxsendId rather than the row's own Id. It reads both tables WITH
        /// (READPAST), so rows locked by other transactions are skipped instead of waited on.
        /// </summary>
        public string ReadWebDataExchangeQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceNPOS.DXWeb, column, criteria, sortOrder);
        }


        /// <summary>
        /// Builds the statement in two formatting passes: first the template's {0} becomes ' {0} '
        /// plus the column list (or '*'), then that new {0} receives selectClause. Example:
        /// selectClause 'TOP 100', no columns, filter 'Status = -99' and sort 'CreatedOn DESC' give
        /// SELECT  TOP 100 * FROM (...) Qry WHERE Status = -99 ORDER BY CreatedOn DESC.
        /// </summary>
        private string GetSQL(string selectClause, QuerySourceNPOS source,
           ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sql = string.Empty;

            string fetchColumns = string.Empty;
            string filterClause = string.Empty;
            string sortClause = string.Empty;

            // A null column list is treated as empty, which selects every column with *.
            if (columnsToFetch == null)
                columnsToFetch = new ColumnList(string.Empty);

            #region Contruct FROM Clause
            switch (source)
            {
                case QuerySourceNPOS.DXSend:
                    if (string.IsNullOrEmpty(columnsToFetch.ToString()))
                        sql = string.Format(_dxSendSQL, " {0} * ");
                    else
                        sql = string.Format(_dxSendSQL, " {0} " + columnsToFetch.ToString());
                    break;
                case QuerySourceNPOS.DXReceive:
                    if (string.IsNullOrEmpty(columnsToFetch.ToString()))
                        sql = string.Format(_dxReceiveSQL, " {0} * ");
                    else
                        sql = string.Format(_dxReceiveSQL, " {0} " + columnsToFetch.ToString());
                    break;
                case QuerySourceNPOS.DXWeb:
                    if (string.IsNullOrEmpty(columnsToFetch.ToString()))
                        sql = string.Format(_webDataExchangeSQL, " {0} * ");
                    else
                        sql = string.Format(_webDataExchangeSQL, " {0} " + columnsToFetch.ToString());

                    break;
                default:
                    break;
            }
            #endregion

            #region Build the SQL

            // The second pass has to run even without a select prefix; otherwise the literal {0}
            // would stay in the text.
            if (!string.IsNullOrEmpty(selectClause))
                sql = string.Format(sql, selectClause);
            else
                sql = string.Format(sql, "");


            // Filter text is appended verbatim as the WHERE body, so FilterCriteria must render
            // valid SQL against the Qry column names; null or empty means no WHERE.
            if (criteria == null)
                criteria = new FilterCriteria(string.Empty);

            if (string.IsNullOrEmpty(criteria.ToString()))
                filterClause = string.Empty;
            else
                filterClause = criteria.ToString();

            // A null sortOrder leaves sortClause empty; the replacement object created here is not
            // read again.
            if (sortOrder == null)
                sortOrder = new SortOrder(string.Empty);
            else if (string.IsNullOrEmpty(sortOrder.ToString()))
                sortClause = string.Empty;
            else
                sortClause = sortOrder.ToString();

            // WHERE and ORDER BY follow the closing ') Qry', so they filter and sort the outer
            // result and can use derived columns such as Status or FileSize.
            if (!string.IsNullOrEmpty(filterClause))
                sql = sql + " WHERE " + filterClause;

            if (!string.IsNullOrEmpty(sortClause))
                sql = sql + " ORDER BY " + sortClause;

            #endregion

            return sql;
        }
        #endregion

    }


    /// <summary>
    /// Each failure path returns false, sets a user-facing reason and logs it through
    /// Logger.LogToFile.
    /// </summary>
    public static class NPOSDBBackupChecker
    {
        /// <summary>
        /// Checks run in order and stop at the first failure. A full backup record must exist and
        /// must fall within the policy day count. On a server machine or a network-run install, the
        /// matching zip files must also be on disk. Exceptions, including connection failures,
        /// become errReason text rather than being thrown.
        /// </summary>
        public static bool IsCorrectBackupFound(out string errReason)
        {
            errReason = string.Empty;

            // The builder is used only to read InitialCatalog, so the msdb query looks at this
            // database's backups.
            SqlConnection cnn = new SqlConnection(AppContext.ConnectionString);
            SqlConnectionStringBuilder cnnBuilder
                = new SqlConnectionStringBuilder(AppContext.ConnectionString);

            try
            {
                cnn.Open();

                // type = 'D' restricts backupset rows to full database backups; ordering by finish
                // date descending and taking TOP 1 gives the newest one.
                SqlCommand cmd =
                    new SqlCommand("select top 1 backup_finish_date from msdb.dbo.backupset where type = 'D' and database_name = @databaseName order by backup_finish_date DESC", cnn);
                cmd.Parameters.AddWithValue("@databaseName", cnnBuilder.InitialCatalog);

                object objLastBackupDate = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches, so a database never fully backed
                // up takes the first failure branch.
                DateTime? lastBackupDate = (objLastBackupDate == null) ? null : objLastBackupDate.ToNullableDateTime();


                if (!lastBackupDate.HasValue)
                {
                    errReason = @"The system could not determine when the last FULL backup was taken. It can happen when you are running the system for the first time.

It is risky to continue working without a proper and valid backup. You have to take a full backup now before you can work with the system.

Please Go to System -> Database in Administration section (from Server machine) to perform a full backup.";

                    Logger.LogToFile(errReason);
                    return false;
                }

                //Current date
                DateTime currentDate = AppContext.CurrentDate;
                //Backup Threshold
                SqlCommand cmdThreshold1 =
                    new SqlCommand("select value from MDMasterpolicy where SYS_PolicySettingCode = 'FullBackupThreshold'", cnn);

                // The policy value is read from MDMasterpolicy and converted with ToInt(0);
                // ExecuteScalar gives null when no policy row exists.
                int fullBackupThreshold = cmdThreshold1.ExecuteScalar().ToInt(0);

                // TimeSpan.Days counts whole days and drops the remainder. With threshold 7, a
                // backup 7 days 23 hours old passes, while one 8 days old fails because 8 > 7.
                if ((currentDate - lastBackupDate.Value).Days > fullBackupThreshold)
                {
                    errReason = string.Format(@"Full backup of the current database has not been done for '{0}' days. 
As per policy, full backup should be performed atleast once within every '{1}' days. 

Go to System -> Database in Administration section (from Server machine) to perform a full backup.", (currentDate - lastBackupDate.Value).Days, fullBackupThreshold);

                    Logger.LogToFile(errReason);
                    return false;
                }

                // The file check is skipped unless this is the server machine or the application
                // runs from a network path; the empty if-branch is the pass-through case.
                IServerMachineDetectionService serverMachineDetection
                    = VeldeBex.Unity.Instance.Resolve<IServerMachineDetectionService>();

                if (!(serverMachineDetection.IsServerMachine() || IsRunningFromNetwork(AppContext.ApplicationPath)))
                {
                }
                else
                {
                    string failureMessage = string.Empty;
                    if (!IsCorrectFullBackupFileFound(lastBackupDate, out failureMessage))
                    {
                        Logger.LogToFile(failureMessage);
                        errReason = failureMessage;
                        return false;
                    }
                }

                return true;

            }
            catch (Exception ex)
            {
                errReason = ex.Message;
                Logger.LogToFile(errReason);

                return false;
            }
            finally
            {
                // Closing in finally releases the connection after success, a failed check or an
                // exception alike.
                cnn.Close();
            }
        }

        /// <summary>
        /// Called only after lastBackupDate has been confirmed to hold a value, so the .Value reads
        /// below do not throw. It validates an optional PrimaryBackupPath setting, then expects a
        /// full and a differential zip named after the store CUID.
        /// </summary>
        private static bool IsCorrectFullBackupFileFound(DateTime? lastBackupDate, out string failureMessage)
        {
            failureMessage = string.Empty;
            string backupPath = string.Empty;

            if (AppContext.AppSettings.Settings.AllKeys.Contains("PrimaryBackupPath"))
                backupPath = AppContext.AppSettings.Settings["PrimaryBackupPath"].Value;

            if (!string.IsNullOrEmpty(backupPath))
            {
                // The configured path must end in a backslash: 'D:\Backups' is rejected,
                // 'D:\Backups\' is accepted.
                if (!backupPath.EndsWith("\\"))
                {
                    failureMessage = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path must end with a '\\' character";
                    return false;
                }

                if (!Directory.Exists(backupPath))
                {
                    failureMessage = "You have specified alternate backup path in VeldeBex.config file. Alternate backup path does not exist";
                    return false;
                }

                // Compares each drive's root name, such as 'D:\', with the path root to find the
                // drive holding the path, and rejects the path if that drive is a network drive.
                DriveInfo[] dInfos = DriveInfo.GetDrives();
                foreach (DriveInfo d in dInfos)
                {
                    if (d.Name == System.IO.Path.GetPathRoot(backupPath))
                    {
                        if (d.DriveType == DriveType.Network)
                        {
                            string message = string.Format("The alternate backup path '{0}' specified in the configuration file points to a network path. Alternate backup path can only point to local drives.", backupPath);
                            failureMessage = message;
                            return false;
                        }
                    }
                }
            }

            string fullBackupFile = string.Empty;
            string diffBackupFile = string.Empty;
            

            // Without a configured path, the files are expected in a Backup folder under the
            // application path, named POSFullBackup_ and POSDiffBackup_ plus the CUID and '.zip'.
            if (string.IsNullOrEmpty(backupPath))
            {
                fullBackupFile = Path.Combine(AppContext.ApplicationPath, "Backup", "POSFullBackup_" + GetStoreCUID() + ".zip");
                diffBackupFile = Path.Combine(AppContext.ApplicationPath, "Backup", "POSDiffBackup_" + GetStoreCUID() + ".zip");
            }
            else
            {
                fullBackupFile = Path.Combine(backupPath, "POSFullBackup_" + GetStoreCUID() + ".zip");
                diffBackupFile = Path.Combine(backupPath, "POSDiffBackup_" + GetStoreCUID() + ".zip");
            }

            Logger.LogToFile("Full Backup File Path : " + fullBackupFile);

            if (File.Exists(fullBackupFile))
            {
                Logger.LogToFile("Full Backup File exists, going to check the last modification date.");

                // Only date parts are compared. A file written on the same day as the recorded
                // backup, or on any later day, passes; a file dated before the recorded backup
                // date fails.
                DateTime primaryFullBackupFileDate = System.IO.File.GetLastWriteTime(fullBackupFile);
                if (primaryFullBackupFileDate.Date < lastBackupDate.Value.Date)
                {
                    failureMessage = string.Format(@"According to the information from the database, the last full backup date is '{0}' but the backup file date (Last Modification Date) in primary backup path is '{1}'. They seem to be inconsistent and it appears that the backup file is out of date or obsolete. It is risky to accept the backup file as valid and you should take a FULL backup immediately.

Please go to System -> Database in Administration section to perform a full backup.", lastBackupDate.Value.Date, primaryFullBackupFileDate.Date);
                    return false;
                }

                // The differential zip must also exist; its date is not checked, and the empty
                // branch is the success case.
                if (File.Exists(diffBackupFile))
                {
                }
                else
                {
                    failureMessage = string.Format(@"According to the information from the database, the last full backup date is '{0}' but the differential backup file generated at the same timewas not found in the primary backup path. It appears that the differential backup file is missing. It is risky to continue without a backup and you should take a FULL backup immediately.

Please go to System -> Database in Administration section to perform a full backup.", lastBackupDate.Value.Date);
                    return false;
                }
            }
            else
            {
                failureMessage = string.Format(@"According to the information from the database, the last full backup date is '{0}' but the backup file was not found in the primary backup path. It appears that the backup file is missing. It is risky to continue without a backup and you should take a FULL backup immediately.

Please go to System -> Database in Administration section to perform a full backup.", lastBackupDate.Value.Date);
                return false;
            }

            return true;
        }
        /// <summary>
        /// A root starting with two backslashes is a UNC share and counts as network without
        /// querying a drive; otherwise the drive's type decides.
        /// </summary>
        private static bool IsRunningFromNetwork(string path)
        {
            string rootPath = Path.GetPathRoot(path);

            if (rootPath.StartsWith(@"\\"))
            {
                return true;
            }

            DriveInfo dInfo = new DriveInfo(rootPath);
            if (dInfo.DriveType == DriveType.Network)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Reads the CUID from the first Store row through DataAccessBaseSQL. ISNULL turns a null
        /// CUID into '', and no rows also yields '', which gives file names like
        /// POSFullBackup_.zip. Each call runs its own query.
        /// </summary>
        private static string GetStoreCUID()
        {
            string cuid = string.Empty;

            DataSet dsCuid = new DataSet();
            string qryCuid = @"SELECT ISNULL(CUID, '') FROM Store";
            SqlCommand cmdCuid = new SqlCommand(qryCuid);
            DataAccessBase daCuid = new DataAccessBaseSQL();

            dsCuid = daCuid.GetDataSet(cmdCuid);

            if (dsCuid.Tables.Count > 0)
                if (dsCuid.Tables[0].Rows.Count > 0)
                    cuid = dsCuid.Tables[0].Rows[0][0].ToString();

            return cuid;

        }
    }

    /// <summary>
    /// Holds request settings in properties and sends them on MakeRequest; the defaults are GET,
    /// 'text/xml', and an empty endpoint and body.
    /// </summary>
    public class RestAPIRestClient
    {
        public string EndPoint { get; set; }
        public HttpVerb Method { get; set; }
        public string ContentType { get; set; }
        public string PostData { get; set; }


        public RestAPIRestClient()
        {
            EndPoint = "";
            Method = HttpVerb.GET;
            ContentType = "text/xml";
            PostData = "";

        }
        public RestAPIRestClient(string endpoint)
        {
            EndPoint = endpoint;
            Method = HttpVerb.GET;
            ContentType = "text/xml";
            PostData = "";
        }
        /// <summary>
        /// This is the only constructor that writes trace lines.
        /// </summary>
        public RestAPIRestClient(string endpoint, HttpVerb method)
        {
            Trace("------------------------------------------------------------------------------------------------- ");
            Trace("Initializing the RestAPIRestClient : " + endpoint + " Method :" + method);
            Trace("------------------------------------------------------------------------------------------------- ");
            EndPoint = endpoint;
            Method = method;
            ContentType = "text/xml";
            PostData = "";

        }
        public RestAPIRestClient(string endpoint, HttpVerb method, string postData)
        {
            EndPoint = endpoint;
            Method = method;
            ContentType = "text/xml";
            PostData = postData;
        }

        /// <summary>
        /// Sends with no extra URL text, no body and empty credentials, so the credential password
        /// is the MD5 hex of an empty string.
        /// </summary>
        public string MakeRequest()
        {
            return MakeRequest(string.Empty, string.Empty, string.Empty, string.Empty);
        }

        /// <summary>
        /// parameters is appended to EndPoint with no separator, so it must carry its own '/' or
        /// '?'. The request authenticates with the username and the lowercase hex MD5 of the ASCII
        /// password, not the password itself.
        /// </summary>
        public string MakeRequest(string parameters, string postParameters, string username, string password)
        {
            try
            {
                Trace("------------------------------------------------------------------------------------------------- ");
                Trace("Making request to the API .URL: " + EndPoint + parameters);
                Trace("------------------------------------------------------------------------------------------------- ");

                MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
                string pncharr = password;
                string username2 = username;
                byte[] hashedBytes;
                hashedBytes = md5Hasher.ComputeHash(Encoding.ASCII.GetBytes(pncharr));
                // Each hash byte becomes two lowercase hex digits, giving a 32-character string.
                StringBuilder pncChecksum = new StringBuilder(hashedBytes.Length * 2); foreach (byte b in hashedBytes)
                {
                    pncChecksum.AppendFormat("{0:x2}", b);
                }
                string crypnck = pncChecksum.ToString();

                var request = (HttpWebRequest)WebRequest.Create(EndPoint + parameters);
                var cc = new NetworkCredential(username2, crypnck);
                request.Credentials = cc;

                request.Method = Method.ToString();
                request.ContentLength = 0;
                request.ContentType = ContentType;
                // Timeout is in milliseconds: 3,000,000 ms is 50 minutes.
                request.Timeout = 3000000;
                request.KeepAlive = false;
                request.PreAuthenticate = true;
                request.Headers.Add(HttpRequestHeader.AcceptCharset, "utf-8");
                // Expect100Continue on ServicePointManager is a process-wide setting, so it also
                // applies to requests made elsewhere in the process.
                ServicePointManager.Expect100Continue = false;
                request.MediaType = "text/xml;charset=\"utf-8\"";

                // The body is written only for POST with non-empty postParameters; otherwise
                // ContentLength stays 0. The length comes from the UTF-8 byte count, so multi-byte
                // text is sized by bytes, not characters.
                if (!string.IsNullOrEmpty(postParameters) && Method == HttpVerb.POST)
                {
                    Trace("------------------------------------------------------------------------------------------------- ");
                    Trace("Making request to the API .URL: " + EndPoint + parameters + " Method = POST");
                    Trace("------------------------------------------------------------------------------------------------- ");
                    request.Method = "POST";
                    byte[] rpostParameters = System.Text.Encoding.UTF8.GetBytes(postParameters.ToString());
                    request.ContentLength = rpostParameters.Length;

                    Stream stream = request.GetRequestStream();

                    try
                    {
                        stream.Write(rpostParameters, 0, rpostParameters.Length);
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }

                }




                // HttpWebRequest.GetResponse throws WebException for most error statuses itself,
                // so the non-OK check below sees only statuses that are returned normally.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    string responseValue = string.Empty;

                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        string message = String.Format("Request failed. Received HTTP {0}", response.StatusCode);
                        throw new ApplicationException(message);
                    }

                    // grab the response  
                    using (Stream responseStream = response.GetResponseStream())
                    {
                        // A null response stream leaves the result as an empty string.
                        if (responseStream != null)
                            using (StreamReader reader = new StreamReader(responseStream))
                            {
                                responseValue = reader.ReadToEnd();
                            }
                    }

                    return responseValue;
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and then rethrown to the caller.
                Logger.LogToFile("Exception Occurred while executing the GetCustomer method in Capillary");
                Logger.LogError(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Writes to the application log with a fixed prefix and the current local time in the
        /// configured short date-time format.
        /// </summary>
        public static void Trace(string text)
        {
            Logger.LogToFile("Capillary Voucher Redeem TRACE (EVMEVO)" + DateTime.Now.ToString((string)VeldeBex.AppContext.ShortDateTimeFormat)
                + ": " + text);
        }
    }

    /// <summary>
    /// Encrypt finds each input character in val1 and emits the character at the same index in
    /// val2; Decrypt does the reverse lookup from val2 to val1.
    /// </summary>
    public class NPOSEncryptionProvider : VeldeBex.Security.IEncryptionProvider
    {
        string tt = @"\";

        public string Encrypt(string stringToEncrypt)
        {
            int intIndex1 = 0;
            int intCount = 0;
            int iFound = -1;
            string ch;
            string valEncrypted = "";

            string val1 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqr(stuvwxyz1234567890`~!@#$%^&*_+|-)=" + @"\" + '\u007b' + '\u007d' + '\u005b' + '\u005d' + ":" + '\u0022' + '\u003b' + '\u003c' + '\u003e' + '\u003f' + '\u002c' + '\u002e' + '\u002f';
            string val2 = "zxcvbn?><m}{poiuqwerty\":lkjhasdfg~!@#$%^&|+_*)ASDFGH;LKJ" + @"\" + "=-09876`1234(5QWERTYU][POI/.,MNBZXCV";

            // A null input throws here when Length is read.
            intCount = stringToEncrypt.Length;

            intIndex1 = 0;
            for (; intIndex1 < intCount; intIndex1++)
            {
                ch = stringToEncrypt.Substring(intIndex1, 1);
                // IndexOf returns the first occurrence, so a character listed more than once in a
                // table always maps through its first index.
                iFound = val1.IndexOf(ch);
                // Characters absent from val1, a space for instance, are dropped, so the output
                // can be shorter than the input.
                if ((iFound >= 0))
                {
                    valEncrypted = valEncrypted + val2.Substring(iFound, 1);
                }
            }

            return valEncrypted;
        }

        public string Decrypt(string stringToDecrypt)
        {
            int intIndex1 = 0;
            int intCount = 0;
            int iFound = -1;
            string ch;
            string valDecrypted = "";

            string val1 = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqr(stuvwxyz1234567890`~!@#$%^&*_+|-)=" + @"\" + '\u007b' + '\u007d' + '\u005b' + '\u005d' + ":" + '\u0022' + '\u003b' + '\u003c' + '\u003e' + '\u003f' + '\u002c' + '\u002e' + '\u002f';
            string val2 = "zxcvbn?><m}{poiuqwerty\":lkjhasdfg~!@#$%^&|+_*)ASDFGH;LKJ" + @"\" + "=-09876`1234(5QWERTYU][POI/.,MNBZXCV";

            intCount = stringToDecrypt.Length;

            intIndex1 = 0;
            for (; intIndex1 < intCount; intIndex1++)
            {
                ch = stringToDecrypt.Substring(intIndex1, 1);
                // Decrypt maps back only characters found in val2; anything else is dropped from
                // the result.
                iFound = val2.IndexOf(ch);
                if ((iFound >= 0))
                {
                    valDecrypted = valDecrypted + val1.Substring(iFound, 1);
                }
            }

            return valDecrypted;
        }
    }

    /// <summary>
    /// Carries the date it was raised for and the terminals whose sessions are open. The list
    /// reference is kept as passed, so later changes by the caller show through
    /// OpenSessionTerminals.
    /// </summary>
    public class SessionOpenException : System.Exception
    {
        private List<string> _openSessionTerminals;
        private DateTime _forDate;

        public SessionOpenException(DateTime forDate, List<string> openSessionTerminals)
        {
            _openSessionTerminals = openSessionTerminals;
            _forDate = forDate;
        }

        public SessionOpenException(DateTime forDate, List<string> openSessionTerminals, string message)
            : base(message)
        {
            _openSessionTerminals = openSessionTerminals;
            _forDate = forDate;
        }

        public SessionOpenException(DateTime forDate, List<string> openSessionTerminals, string message, System.Exception inner)
            : base(message, inner)
        {
            _openSessionTerminals = openSessionTerminals;
            _forDate = forDate;
        }

        public List<string> OpenSessionTerminals
        {
            get { return _openSessionTerminals; }
        }

        public DateTime ForDate
        {
            get { return _forDate; }
        }
    }

    /// <summary>
    /// Carries the barcode concerned; the constructor without a message leaves Message at the base
    /// exception's default.
    /// </summary>
    public class ItemNeverInStockException : System.Exception
    {
        private string _barcode;

        public ItemNeverInStockException(string barcode)
        {
            _barcode = barcode;
        }

        public ItemNeverInStockException(string barcode, string message)
            : base(message)
        {
            _barcode = barcode;
        }

        public ItemNeverInStockException(string barcode, string message, System.Exception inner)
            : base(message, inner)
        {
            _barcode = barcode;
        }

        public string Barcode
        {
            get { return _barcode; }
        }
    }

    /// <summary>
    /// Adds the stock-in-hand figure supplied by the thrower; as a decimal it can hold fractional
    /// quantities.
    /// </summary>
    public class ItemInsufficientStockException : System.Exception
    {
        private string _barcode;
        private decimal _stockInHand;

        public ItemInsufficientStockException(string barcode, decimal stockInHand)
        {
            _barcode = barcode;
            _stockInHand = stockInHand;
        }

        public ItemInsufficientStockException(string barcode, decimal stockInHand, string message)
            : base(message)
        {
            _barcode = barcode;
            _stockInHand = stockInHand;
        }

        public ItemInsufficientStockException(string barcode, decimal stockInHand, string message, System.Exception inner)
            : base(message, inner)
        {
            _barcode = barcode;
            _stockInHand = stockInHand;
        }

        public string Barcode
        {
            get { return _barcode; }
        }

        public decimal StockInHand
        {
            get { return _stockInHand; }
        }
    }

    public class LoyaltyCardNotFoundException : System.Exception
    {
        public LoyaltyCardNotFoundException(string message) : base(message)
        {
        }

        public LoyaltyCardNotFoundException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Holds the OpenDocumentCollection passed in, so a handler can read which documents are open
    /// through the OpenDocumentCollection property.
    /// </summary>
    public class OpenDocumentsExistException : System.Exception
    {
        private OpenDocumentCollection _openDocumentCollection;


        public OpenDocumentsExistException(OpenDocumentCollection openDocumentCollection)
        {
            _openDocumentCollection = openDocumentCollection;
        }

        public OpenDocumentsExistException(OpenDocumentCollection document, string message)
            : base(message)
        {
            _openDocumentCollection = document;
        }

        public OpenDocumentsExistException(OpenDocumentCollection openDocumentCollection,
                    string message, System.Exception inner)
            : base(message, inner)
        {
            _openDocumentCollection = openDocumentCollection;
        }

        public OpenDocumentCollection OpenDocumentCollection
        {
            get { return _openDocumentCollection; }
        }
    }

    public class GVAlreadyRedeemedException : System.Exception
    {
        public GVAlreadyRedeemedException(string message) : base(message)
        {
        }

        public GVAlreadyRedeemedException(string message, System.Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Plain SMTP settings with no validation: Port is kept as text and UseSSL as an int, so
    /// consumers must convert them.
    /// </summary>
    public class SMTPMailerSetttings
    {
        private string _SMTPHost;

        public string SMTPHost
        {
            get { return _SMTPHost; }
            set { _SMTPHost = value; }
        }
        private string _userId;

        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private string _password;

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        private string _port;

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _mailFrom;

        public string MailFrom
        {
            get { return _mailFrom; }
            set { _mailFrom = value; }
        }

        private int _useSSL;

        public int UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }
    }
}
