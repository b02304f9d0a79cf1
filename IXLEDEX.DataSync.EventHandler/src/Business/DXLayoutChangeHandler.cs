/*
 * Stores pivot report layouts from a layout-change event, upserting each PivotReportLayout row
 * through the data access object and refusing any row whose layout data is empty.
 */
using System;
using System.Data;
using Common.DataSync;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types;
using NPOS.Types.DataSync;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using VeldeBex.Core;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXLayoutChangeHandler : DXEventHandlerBase
    {
        private IDataSyncEventHandlerDataAccess _DAL;

        public DXLayoutChangeHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel += 1;
                var dsLayoutChange = dxEvent.Data;

                Logger.Log(5, string.Format("DXLayoutChangeHandler: Updating Report Layout Records = {0}...",
                    dsLayoutChange.Tables["PivotReportLayout"].Rows.Count), true);
                UpdateReportLayouts(dsLayoutChange.Tables["PivotReportLayout"]);
            }
            finally
            {
                Logger.IndentLevel -= 1;
            }
        }

        /// <summary>
        /// Every row in one call shares a single lastModifiedOn value taken from the application's
        /// current date before the loop, so all layouts from the same event get the same timestamp.
        /// ParentLayoutId and ShowGraph fall back to 0 when null.
        /// </summary>
        private void UpdateReportLayouts(DataTable reportLayouts)
        {
            int parentLayoutId = 0;
            var subCategory = string.Empty;
            var layoutName = string.Empty;
            var layoutData = string.Empty;
            var pageOrientation = string.Empty;
            var pageSize = string.Empty;
            var showGraph = 0;
            var chartLayoutData = "";
            var lastModifiedOn = VeldeBex.AppContext.CurrentDate;
            foreach (DataRow layoutRow in reportLayouts.Rows)
            {
                parentLayoutId = DBValueToCLRConverter.ToInt(layoutRow["ParentLayoutId"], 0);
                subCategory = DBValueToCLRConverter.ToString(layoutRow["SubCategory"], "");
                layoutName = DBValueToCLRConverter.ToString(layoutRow["LayoutName"], "");
                layoutData = DBValueToCLRConverter.ToString(layoutRow["LayoutData"], "");
                pageOrientation = DBValueToCLRConverter.ToString(layoutRow["PageOrientation"], "");
                pageSize = DBValueToCLRConverter.ToString(layoutRow["PageSize"], "");
                showGraph = DBValueToCLRConverter.ToInt(layoutRow["ShowGraph"], 0);
                chartLayoutData = DBValueToCLRConverter.ToString(layoutRow["ChartLayoutData"], "");

                // A null or empty LayoutData throws a BLLException whose localized message is
                // formatted with the sub-category and layout name. This ends the loop: rows after
                // it are not upserted, while rows before it have already been sent to the data
                // access object.
                if (string.IsNullOrEmpty(layoutData))
                    throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_LayoutDataNotAvailable"), subCategory, layoutName));
                // Chart layout data may be empty; LayoutData is the only required field.
                _DAL.UpsertPivotReportLayout(parentLayoutId, subCategory, layoutName, layoutData
                    , pageOrientation, pageSize, lastModifiedOn, showGraph, chartLayoutData);

            }
        }
    }
}
