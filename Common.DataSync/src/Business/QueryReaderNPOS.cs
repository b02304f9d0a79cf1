/*
 * Builds SQL text for three fixed SQL Server queries over data exchange tables: sent records,
 * received records and the web exchange table. Each public method picks a template and hands it to
 * GetSQL. GetSQL fills in an optional leading select clause and a column list (or *), then appends
 * WHERE and ORDER BY from the given criteria and sort order. Each template wraps its query in a
 * derived table named Qry, so criteria and sort columns refer to its aliases, such as Status or
 * FileSize.
 */
using VeldeBex;
using VeldeBex.Core;

namespace Common.DataSync.Business
{
    public class QueryReaderNPOS
    {
        #region STRING FORMAT INTERFACE

        /// <summary>
        /// The three readers differ only in the template they choose.
        /// </summary>
        public string ReadDXSendQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceNPOS.DXSend, column, criteria, sortOrder);
        }
        public string ReadDXReceiveQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceNPOS.DXReceive, column, criteria, sortOrder);
        }
        public string ReadWebDataExchangeQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceNPOS.DXWeb, column, criteria, sortOrder);
        }

        /// <summary>
        /// Formats in two passes: first the template's {0} becomes " {0} " followed by the column
        /// text (or *), then that new {0} becomes selectClause. Example: selectClause DISTINCT with
        /// a column list rendering as Status gives SELECT  DISTINCT Status FROM (...) Qry.
        /// </summary>
        private string GetSQL(string selectClause, QuerySourceNPOS source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            string sql = string.Empty, roleArgument = string.Empty, orderArgument = string.Empty, whereClause = string.Empty, orderClause = string.Empty;

            // A null column list is replaced by one holding an empty name; whenever the list
            // renders as an empty string, the query selects *.
            if (columnsToFetch == null)
                columnsToFetch = new VeldeBex.Core.ColumnList(new string[] { string.Empty });
          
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
                // For any other source sql stays empty, so the result holds only the WHERE and
                // ORDER BY parts.
                default:
                    break;
            }

            if (!string.IsNullOrEmpty(selectClause))
                sql = string.Format(sql, selectClause);
            else
                sql = string.Format(sql, "");


            // The criteria text is appended after WHERE exactly as it renders, so it must be valid
            // SQL over the Qry columns.
            if (criteria == null)
                criteria = new FilterCriteria(string.Empty);
            if (string.IsNullOrEmpty(criteria.ToString()))
                whereClause = string.Empty;
            else
                whereClause = criteria.ToString();

            // A null sort order is replaced, but orderClause stays empty, so no ORDER BY is added.
            if (sortOrder == null)
                sortOrder = new VeldeBex.Core.SortOrder(new string[] { string.Empty });
            else if (string.IsNullOrEmpty(sortOrder.ToString()))
                orderClause = string.Empty;
            else
                orderClause = sortOrder.ToString();

            if (!string.IsNullOrEmpty(whereClause))
                sql = sql + " WHERE " + whereClause;

            if (!string.IsNullOrEmpty(orderClause))
                sql = sql + " ORDER BY " + orderClause;

            return sql;

        }


        #endregion

        #region PRIVATE MEMBERS

        /// <summary>
        /// Status and StatusDisplay come from matching Signature against the MD5 hash of each
        /// status code's text joined to the row Id; the first match wins, and no match gives -99
        /// and TAMPERED. Example: for Id 7, STR and the trims give 7, so a Signature equal to
        /// HASHBYTES('MD5','107') reads as 10, UPLOADED. The inner joins keep only rows that have
        /// DxSendData and a matching Store.
        /// </summary>
        private string _dxSendSQL = @"SELECT {0} FROM 
( SELECT d.Id AS DxSendId
,d.ReceiverCUID
,st.ParentName AS ReceiverName
,d.DxCollectionSessionId
,d.DxSendSessionId
,S1.StartTime  AS CollectionSessionStartTime
,S1.EndTime AS CollectionSessionEndTime
,S2.StartTime  AS SendSessionStartTime
,S2.EndTime AS SendSessionEndTime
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
,d.DxEvents
FROM DxSend d
JOIN DxSendData dd 
  ON d.Id = dd.DxSendId
JOIN Store St 
  ON d.ReceiverCUID = st.ParentCUID
LEFT OUTER JOIN DxSessionLog S1 
  ON d.DxCollectionSessionId = s1.id
LEFT OUTER JOIN DxSessionLog S2 
  ON d.DxSendSessionId = s2.id 
 ) Qry ";


        /// <summary>
        /// Uses the same signature scheme as the send query but with the codes 20 DOWNLOADED, 30
        /// and -10; the inner joins drop receive rows that have no DxReceiveData or no matching
        /// Store.
        /// </summary>
        private string _dxReceiveSQL = @"SELECT {0} FROM (
  SELECT r.Id  AS DxReceiveId
  ,r.SenderCUID
  ,st.ParentName AS SenderName
  ,r.WebDxId
  ,r.SendDxId
  ,r.DxReceiveSessionId
  ,r.DxProcessSessionId
  ,s1.StartTime  AS ReceiveSessionStartTime
  ,s1.EndTime AS ReceiveSessionEndTime
  ,s2.StartTime  AS ProcessSessionStartTime
  ,s2.EndTime AS ProcessSessionEndTime
	,CASE WHEN r.Signature = HASHBYTES('MD5', '20' + LTRIM(RTRIM(STR(r.Id)))) THEN 20 
		WHEN  r.Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(r.Id)))) THEN 30 
		WHEN  r.Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(r.Id)))) THEN -10 
		ELSE  -99  END  Status 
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
  ,r.DxEvents
  ,CP
  FROM DxReceive r
JOIN DxReceiveData rr 
  ON r.Id = rr.DxReceiveId
JOIN Store St
  ON r.SenderCUID =  st.ParentCUID
LEFT OUTER JOIN DxSessionLog S1 
  ON r.DxReceiveSessionId =  s1.Id
LEFT OUTER JOIN DxSessionLog S2 
  ON r.DxProcessSessionId =  s2.Id 
  ) Qry";


        /// <summary>
        /// Here the hash is keyed on DxsendId instead of the row's own Id. READPAST makes SQL
        /// Server skip rows locked by other transactions instead of waiting, so a locked row is
        /// missing from the result.
        /// </summary>
        private string _webDataExchangeSQL = @"SELECT {0} FROM (
            SELECT Id  AS DataExchangeId, DxsendId, SenderCUID, DxReceiveId, ReceiverCUID
            ,CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 10
		        WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 30
		        WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN -10
		        WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 40
		        ELSE  -99
	          END Status
            ,CASE WHEN  Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'UPLOADED'
		        WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'PROCESSED'
		        WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'FAILED'
		        WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'RESEND PENDING' 
		        ELSE 'TAMPERED'
	         END  StatusDisplay	
            ,DATALENGTH(df.FileData) FileSize, Error, InternalError, CP, Signature, CreatedOn, LastModifiedOn, DxEvents
            FROM DataExchange d WITH (READPAST), DataExchangeFile df WITH (READPAST) 
            WHERE d.Id = df.DataExchangeId 
            ) Qry ";


        #endregion
    }
}
