/*
 * Builds SELECT text over three fixed data-exchange listings: outgoing and incoming records from
 * Oracle tables, and the DataExchange table written in SQL Server syntax. Each public method only
 * picks a source and passes its arguments to GetSQL. GetSQL fills the template's placeholder in
 * two passes, first the column list and then the select modifier, and appends WHERE and ORDER BY
 * from the criteria and sort objects. The result is only text; nothing here runs it.
 */
using System;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;

using Common.DataSync.Infrastructure;


namespace Common.DataSync.Business
{
    /// <summary>
    /// Holds no state besides the three templates, so one instance can serve any number of calls.
    /// </summary>
    public class QueryReaderALMEREL
    {
        #region --- C POS ---
        /// <summary>
        /// Each template wraps an inner query as derived table Q and leaves {0} as the outer select
        /// list. The status column is recomputed by comparing the stored signature with
        /// DBMS_CRYPTO.HASH of the status code text followed by the row ID; a signature that
        /// matches none of the listed codes yields -99 and 'TAMPERED'. The (+) joins keep rows
        /// whose session IDs have no session log entry, while the plain join to admsite drops rows
        /// whose receiver CUID has no site.
        /// </summary>
        private string _dxSendSQL = @"SELECT {0} FROM (  SELECT d.ID dxsendid, d.dxcollectionsessionid, d.dxsendsessionid, s1.starttime collectionsessionstarttime, s1.endtime collectionsessionendtime, s2.starttime sendsessionstarttime, s2.endtime sendsessionendtime, d.receivercuid, d.webdxid, d.receivedxid, st.NAME receivername,   CASE     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('0' || TO_CHAR(d.ID)), 2)  THEN 0     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('10' || TO_CHAR(d.ID)), 2) THEN 10     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('30' || TO_CHAR(d.ID)), 2) THEN 30     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('-10' || TO_CHAR(d.ID)), 2) THEN -10     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('40' || TO_CHAR(d.ID)), 2) THEN 40     ELSE  -99   END status,   CASE     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('0' || TO_CHAR(d.ID)), 2) THEN 'UNSENT'     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('10' || TO_CHAR(d.ID)), 2) THEN 'UPLOADED'     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('30' || TO_CHAR(d.ID)), 2) THEN 'PROCESSED'     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('-10' || TO_CHAR(d.ID)), 2) THEN 'FAILED'     WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('40' || TO_CHAR(d.ID)), 2) THEN 'RESEND PENDING'     ELSE 'TAMPERED'   END statusdisplay, LENGTH (dd.filedata) filesize, d.uploadtrycount, d.senderror, d.receiveerror, d.createdon, d.lastmodifiedon, d.cp, d.signature, d.DxEvents FROM dxsend d, dxsenddata dd, dxsessionlog s1, dxsessionlog s2, admsite st WHERE d.ID = dd.dxsendid AND d.dxcollectionsessionid = s1.ID(+) AND d.dxsendsessionid = s2.ID(+) AND d.receivercuid = st.psite_initial  ) Q ";
        /// <summary>
        /// Received records use the same signature scheme with a smaller code set, and the site is
        /// looked up by the sender's CUID.
        /// </summary>
        private string _dxReceiveSQL = @"SELECT {0} FROM (  SELECT d.ID dxreceiveid, d.webdxid, d.senddxid, d.dxreceivesessionid, d.dxprocesssessionid, s1.starttime receivesessionstarttime, s1.endtime receivesessionendtime, s2.starttime processsessionstarttime,s2.endtime processsessionendtime, d.sendercuid, st.NAME sendername,  CASE    WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('20' || TO_CHAR(d.ID)), 2) THEN 20    WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('30' || TO_CHAR(d.ID)), 2) THEN 30    WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('-10' || TO_CHAR(d.ID)), 2) THEN -10    ELSE  -99  END status,    CASE    WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('20' || TO_CHAR(d.ID)), 2) THEN 'DOWNLOADED'    WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('30' || TO_CHAR(d.ID)), 2) THEN 'PROCESSED'    WHEN d.signature = DBMS_CRYPTO.HASH (UTL_RAW.cast_to_raw ('-10' || TO_CHAR(d.ID)), 2) THEN 'FAILED'    ELSE 'TAMPERED'  END statusdisplay, LENGTH (dd.filedata) filesize, d.receiveerror, d.createdon, d.lastmodifiedon, d.cp, d.signature, d.DxEvents FROM dxreceive d, dxreceivedata dd, dxsessionlog s1, dxsessionlog s2, admsite st WHERE d.ID = dd.dxreceiveid AND d.dxreceivesessionid = s1.ID(+) AND d.dxprocesssessionid = s2.ID(+) AND d.sendercuid = st.psite_initial  ) Q ";
        /// <summary>
        /// Uses SQL Server syntax: HASHBYTES with MD5 over the code and the trimmed DxsendId text,
        /// and READPAST hints so rows locked by other sessions are skipped rather than waited on.
        /// </summary>
        private string _webDataExchangeSQL = @"SELECT {0} FROM  ( SELECT Id  AS DataExchangeId, DxsendId, SenderCUID, DxReceiveId, ReceiverCUID ,CASE WHEN Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 10    WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 30    WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN -10    WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 40    ELSE  -99  END Status ,CASE WHEN  Signature = HASHBYTES('MD5', '10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'UPLOADED'    WHEN  Signature = HASHBYTES('MD5', '30' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'PROCESSED'    WHEN  Signature = HASHBYTES('MD5', '-10' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'FAILED'    WHEN  Signature = HASHBYTES('MD5', '40' + LTRIM(RTRIM(STR(DxsendId)))) THEN 'RESEND PENDING'    ELSE 'TAMPERED'  END  StatusDisplay ,DATALENGTH(df.FileData) FileSize, Error, InternalError, CP, Signature, CreatedOn, LastModifiedOn, DxEvents FROM DataExchange d WITH (READPAST), DataExchangeFile df WITH (READPAST)  WHERE d.Id = df.DataExchangeId  ) Qry ";
        #endregion

        #region --- Public methods ---

        #region --- DX Lookup Queries ---
        #region --- C POS ---
        /// <summary>
        /// selectClause goes right after SELECT, before the column list. The column list, the
        /// criteria and the sort order may each be null.
        /// </summary>
        public string ReadDXSendQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder)
        {
            return GetSQL(selectClause, QuerySourceALMEREL.DXSend, column, criteria, sortOrder);
        }

        /// <summary>
        /// Same as ReadDXSendQuery for received records; sortOrder defaults to null, which adds no
        /// ORDER BY.
        /// </summary>
        public string ReadDXReceiveQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder = null)
        {
            return GetSQL(selectClause, QuerySourceALMEREL.DXReceive, column, criteria, sortOrder);
        }
        #endregion
        #endregion
        #region --- Web Lookup Queries ---
        /// <summary>
        /// Same composition over the web DataExchange template.
        /// </summary>
        public string ReadWebDataExchangeQuery(string selectClause, ColumnList column, FilterCriteria criteria, SortOrder sortOrder = null)
        {
            return GetSQL(selectClause, QuerySourceALMEREL.DXWeb, column, criteria, sortOrder);
        }
        #endregion
        #endregion

        #region --- Private Methods ---
        /// <summary>
        /// Composes the final text in stages. Example: source DXSend, selectClause 'DISTINCT',
        /// columns whose text is 'receivername', criteria text 'status = -99', no sort. The
        /// template's {0} first becomes ' {0} receivername', the second Format turns that into '
        /// DISTINCT receivername', and ' WHERE status = -99' is appended after the alias Q.
        /// </summary>
        private string GetSQL(string selectClause, QuerySourceALMEREL source, ColumnList columnsToFetch, FilterCriteria criteria, SortOrder sortOrder)
        {
            String sql = string.Empty;
            String criteriaClause = string.Empty;
            String orderClause = string.Empty;

            // A null column list is replaced so that ToString can be called below; empty text
            // selects '*', otherwise the listed columns.
            if (columnsToFetch == null) columnsToFetch = new ColumnList(new string[] { string.Empty });
            switch (source)
            {
                #region --- C POS ---
                case QuerySourceALMEREL.DXSend:
                    // The {0} left in the new text is the slot that the second Format pass below
                    // fills.
                    if (String.IsNullOrEmpty(columnsToFetch.ToString()))
                        sql = String.Format(_dxSendSQL, " {0} * ");
                    else
                        sql = String.Format(_dxSendSQL, " {0} " + columnsToFetch.ToString());
                    break;
                case QuerySourceALMEREL.DXReceive:
                    if (String.IsNullOrEmpty(columnsToFetch.ToString()))
                        sql = String.Format(_dxReceiveSQL, " {0} * ");
                    else
                        sql = String.Format(_dxReceiveSQL, " {0} " + columnsToFetch.ToString());
                    break;
                #endregion
                #region --- Web ---
                case QuerySourceALMEREL.DXWeb:
                   
                        if (String.IsNullOrEmpty(columnsToFetch.ToString()))
                            sql = String.Format(_webDataExchangeSQL, " {0} * ");
                        else
                            sql = String.Format(_webDataExchangeSQL, " {0} " + columnsToFetch.ToString());
                   
                    break;
                #endregion
            }

            // The second pass always runs, so the slot is removed even when selectClause is empty.
            // The whole query goes through String.Format twice, so column text must hold no
            // braces.
            if (!String.IsNullOrEmpty(selectClause)) sql = String.Format(sql, selectClause);
            else sql = String.Format(sql, "");

            // A null criteria is replaced so its text can be tested; empty text adds no WHERE.
            if (criteria == null) criteria = new FilterCriteria(string.Empty);
            if (String.IsNullOrEmpty(criteria.ToString())) criteriaClause = string.Empty;
            else criteriaClause = criteria.ToString();

            // A null sort order leaves orderClause empty, so no ORDER BY is added.
            if (sortOrder == null) sortOrder = new SortOrder(new string[] { string.Empty });
            else if (String.IsNullOrEmpty(sortOrder.ToString())) orderClause = string.Empty;
            else orderClause = sortOrder.ToString();

            // The clauses attach to the outer query, so they must use the derived table's column
            // aliases, such as status or receivername, not the base table column names.
            if (!String.IsNullOrEmpty(criteriaClause)) sql += " WHERE " + criteriaClause;
            if (!String.IsNullOrEmpty(orderClause)) sql += " ORDER BY " + orderClause;

            return sql;
        }
        #endregion
    }
}
