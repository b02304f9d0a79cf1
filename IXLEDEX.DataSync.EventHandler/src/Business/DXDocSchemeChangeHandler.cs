/*
 * Applies a document-scheme-change event by upserting every row of the DocNumberScheme table
 * through the data access object resolved from Unity in the constructor. The batch shares a single
 * timestamp. Stored schemes absent from the event are left untouched, and most columns fall back
 * to "" or 0 when DBNull.
 */
using System;
using System.Data;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXDocSchemeChangeHandler : DXEventHandlerBase
    {
        IDataSyncEventHandlerDataAccess _DAL;

        public DXDocSchemeChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        override protected void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                this.Logger.IndentLevel++;

                DataSet dxEventData = dxEvent.Data;

                //Step 1: Write the Document numbering Schemes to the DB
                this.Logger.Log(LogLevel.Debug, $"DXDocSchemeChangeHandler: Updating Document Scheme. Records = {dxEventData.Tables["DocNumberScheme"].Rows.Count}...");
                // The only step; logger indentation is restored in finally even if the upsert
                // throws.
                UpdateDocScheme(dxEventData.Tables["DocNumberScheme"]);
            }
            finally
            {
                this.Logger.IndentLevel--;
            }
        }

        #region Empty database with adding

        // Document Numbering Schemes
        private void UpdateDocScheme(DataTable docScheme)
        {
            // A null table writes nothing.
            if (docScheme == null) return;
            string docSchemeId = string.Empty;
            string name = string.Empty;
            string prefixFormat = string.Empty;
            string suffixFormat = string.Empty;
            int seqStartFrom = 0;
            int seqSegmentLen = 0;
            string seqPaddingChar = string.Empty;
            string resetType = string.Empty;
            int resetDay = 0;
            int resetMonth = 0;
            int isExtinct = 0;
            string sampleNo = string.Empty;
            string menuName = string.Empty;
            // The timestamp is taken once before the loop, so every scheme in this event carries
            // the same last-exchange time.
            DateTime LastDataExchangeDateTime = AppContext.CurrentDate;
            int isGlobalUnique = 0;

            // Insert Records
            foreach (DataRow row in docScheme.Rows)
            {
                docSchemeId = DBValueToCLRConverter.ToString(row["DocSchemeId"], "");
                name = DBValueToCLRConverter.ToString(row["Name"], "");
                prefixFormat = DBValueToCLRConverter.ToString(row["PrefixFormat"], "");
                suffixFormat = DBValueToCLRConverter.ToString(row["SuffixFormat"], "");
                // The value read from SeqStartFrom is held in seqStartFrom and passed in that position
                // to the data access call.
                seqStartFrom = DBValueToCLRConverter.ToInt(row["SeqStartFrom"], 0);
                seqSegmentLen = DBValueToCLRConverter.ToInt(row["SeqSegmentLength"], 0);
                seqPaddingChar = DBValueToCLRConverter.ToString(row["SeqPaddingChar"], "");
                resetType = DBValueToCLRConverter.ToString(row["ResetType"], "");
                resetDay = DBValueToCLRConverter.ToInt(row["ResetDay"], 0);
                resetMonth = DBValueToCLRConverter.ToInt(row["ResetMonth"], 0);
                isExtinct = DBValueToCLRConverter.ToInt(row["IsExtinct"], 0);
                sampleNo = DBValueToCLRConverter.ToString(row["SampleNo"], "");
                menuName = DBValueToCLRConverter.ToString(row["MenuName"], "");
                // Values for ResetDay, ResetMonth and the flags fall back to 0, so a DBNull column
                // is written as 0 rather than left unchanged.
                isGlobalUnique = DBValueToCLRConverter.ToInt(row["IsGlobalUnique"], 0);

                // One upsert per row; whether it inserts or updates is decided in the data access
                // layer, keyed by docSchemeId.
                _DAL.UpsertDocScheme(docSchemeId, name, prefixFormat,
                                        suffixFormat, seqStartFrom, seqSegmentLen,
                                        seqPaddingChar, resetType, resetDay,
                                        resetMonth, isExtinct, sampleNo, menuName, LastDataExchangeDateTime,
                                        isGlobalUnique);
            }
        }
        #endregion
    }
}
