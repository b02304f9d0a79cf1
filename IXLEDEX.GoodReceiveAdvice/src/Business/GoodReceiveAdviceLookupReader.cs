/*
 * Provides the rows for a lookup form that lists goods receive advices whose DocDate is on or
 * before a cut-off date. The cut-off date is fixed when the reader is constructed, and the data
 * access object is resolved from the Unity container at the same time. GetData builds a SQL-style
 * filter that also drops rows whose Status is 'T', and fetches four columns sorted by DocNo. It
 * can optionally put a boolean Selected column first, then tags each column with a caption,
 * visibility, width share and date format for the form to use.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using NPOS.Types.GoodReceiveAdvice;
using Microsoft.Practices.Unity;
using System.Data;

namespace IXLEDEX.GoodReceiveAdvice.Business
{
    public class GoodReceiveAdviceLookupReader : ILookupReader
    {
        #region Private Member Variables
        private IGoodReceiveAdviceDataAccess _DAL;
        /// <summary>
        /// Inclusive upper bound on DocDate for every GetData call made through this instance; it
        /// cannot change after construction.
        /// </summary>
        private DateTime _readAdvicesTillDate;
        #endregion

        #region Constructor
        public GoodReceiveAdviceLookupReader(DateTime readAdvicesTillAdviceDate)
        {
            _readAdvicesTillDate = readAdvicesTillAdviceDate;
            // The container is resolved here, so IGoodReceiveAdviceDataAccess must be registered
            // before the reader is created, not just before GetData runs.
            _DAL = Unity.Instance.Resolve<IGoodReceiveAdviceDataAccess>();

        }
        #endregion

        #region ILookupReader Members

        public int LookupFormHeight
        {
            get
            {
                return 400;
            }
        }

        public int LookupFormWidth
        {
            get
            {
                return 550;
            }

        }

        public string DisplayName
        {
            get
            {
                return "Good Receive Advice Lookup";
            }
        }
        /// <summary>
        /// Same as GetData(false): the result has no Selected column.
        /// </summary>
        public DataSet GetData()
        {
            return GetData(false);
        }

        public DataSet GetData(bool withSelection)
        {
            string filter;
            DataSet dsAdvices =new DataSet();

            // Produces the DocDate <= cut-off clause, so an advice dated exactly on the cut-off
            // date is still listed.
            string filterByAdviceDate = Utilities.CreateSQLDateFilter("DocDate", "<=", _readAdvicesTillDate, false);

            filter = string.Format("Status != 'T' and " + filterByAdviceDate);

            // Only these four columns come back, ordered by DocNo; every step below works on the
            // first table of the returned set.
            dsAdvices = _DAL.GetAdvices(new ColumnList("GRCAdviceDocId", "DocNo", "DocDate", "StoreReplnSourceName")
                                        , new FilterCriteria(filter)
                                        , new SortOrder("DocNo"));

            if (withSelection)
            {
                // SetOrdinal(0) below moves the new column to the front, so the fetched columns
                // shift right by one: GRCAdviceDocId goes from position 0 to 1.
                DataColumn col = new DataColumn("Selected", typeof(bool));
                col.DefaultValue = 0;
                dsAdvices.Tables[0].Columns.Add(col);
                dsAdvices.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            Utilities.AddColumnProperty(dsAdvices.Tables[0], "GRCAdviceDocId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "DocNo", ExtendedColumnProperties.Caption, "Document Number");
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "DocDate", ExtendedColumnProperties.Caption, "Document Date");
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "StoreReplnSourceName", ExtendedColumnProperties.Caption, "Replenishment Source");

            // The Id column stays in every row for the caller, but the form is told to hide it.
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "GRCAdviceDocId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "DocNo", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "DocDate", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "StoreReplnSourceName", ExtendedColumnProperties.Visible, true);

            // The visible data columns share 20 + 20 + 60 = 100 percent; neither the hidden Id nor
            // an added Selected column gets a width.
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "DocNo", ExtendedColumnProperties.WidthInPercentage,20);
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "DocDate", ExtendedColumnProperties.WidthInPercentage,20);
            Utilities.AddColumnProperty(dsAdvices.Tables[0], "StoreReplnSourceName", ExtendedColumnProperties.WidthInPercentage,60);

            // DocDate is shown in the application's short date format instead of the raw DateTime
            // text.
            Utilities.AddColumnProperty(dsAdvices.Tables[0],"DocDate",ExtendedColumnProperties.Format,VeldeBex.AppContext.ShortDateFormat);

            return dsAdvices;
        }
        #endregion
    }
}
