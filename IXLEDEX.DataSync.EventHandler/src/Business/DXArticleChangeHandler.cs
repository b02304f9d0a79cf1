/*
 * Applies an article-change event to local data. It reads the event's DataSet and writes the
 * Division, Section, Department and Article tables through the data-access object resolved from
 * the Unity container. HandleEvent walks the tables in that fixed order and logs each row count
 * first. The first three tables are upserted one row at a time, while the Article table goes over
 * in a single bulk call. Sections carry a DIVISIONID and departments a SECTIONID, so this order
 * writes each level before the rows that point to it.
 */
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using Microsoft.Practices.Unity;
using NPOS.Types.DataSync;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    internal class DXArticleChangeHandler : DXEventHandlerBase
    {
        /// <summary>
        /// Data-access object used by every write in this handler; it is set once in the
        /// constructor.
        /// </summary>
        IDataSyncEventHandlerDataAccess _DAL;
        public DXArticleChangeHandler()
        {
            // Unity resolves the data-access implementation here, when the handler is built. A
            // missing registration therefore throws at construction rather than when an event
            // arrives.
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            DataSet dxdata;
            try
            {
                // Raises the log indent for this event's messages. The finally block lowers it
                // again even when an update throws, so later log lines keep their indent.
                Logger.IndentLevel = Logger.IndentLevel + 1;
                dxdata = dxEvent.Data;

                // DataSet.Tables returns null for a name it does not hold, so an event without a
                // Division table throws here before any write. If a later table is missing, it
                // throws only after the earlier tables have already been written.
                Logger.Log(LogLevel.Debug, string.Format("DXArticleChangeHandler: Updating Division. Records = {0}...", dxdata.Tables["Division"].Rows.Count), true);
                UpdateDivision(dxdata.Tables["Division"]);

                Logger.Log(LogLevel.Debug, string.Format("DXArticleChangeHandler: Updating Section. Records = {0}...", dxdata.Tables["Section"].Rows.Count), true);
                UpdateSection(dxdata.Tables["Section"]);

                Logger.Log(LogLevel.Debug, string.Format("DXArticleChangeHandler: Updating Department. Records = {0}...", dxdata.Tables["Department"].Rows.Count), true);
                UpdateDepartment(dxdata.Tables["Department"]);

                Logger.Log(LogLevel.Debug, string.Format("DXArticleChangeHandler: Upserting Article. Records = {0}...", dxdata.Tables["Article"].Rows.Count), true);
                UpsertArticleInBulk(dxdata.Tables["Article"]);

            }
            finally
            {
                Logger.IndentLevel = Logger.IndentLevel - 1;
            }
        }

        /// <summary>
        /// Makes one UpsertDivision call per row, in row order. With 3 rows the loop makes 3 calls,
        /// and an empty table makes none.
        /// </summary>
        private void UpdateDivision(System.Data.DataTable division)
        {
            //reset the object
            var tempdivisionID = string.Empty;
            var tempdivisionName = string.Empty;
            var tempaddressAlias = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            // The locals above are reassigned on every pass, so no value carries over from the
            // previous row.
            foreach (DataRow rowdivision in division.Rows)
            {
                //populate the object for each row
                tempdivisionID = DBValueToCLRConverter.ToString(rowdivision["DIVISIONID"], "");
                tempdivisionName = DBValueToCLRConverter.ToString(rowdivision["NAME"], "");
                tempaddressAlias = DBValueToCLRConverter.ToString(rowdivision["ALIAS"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdivision["DISPLAYORDER"], 0);

                _DAL.UpsertDivision(tempdivisionID, tempdivisionName, tempaddressAlias, tempdisplayOrder);
            }
        }

        /// <summary>
        /// Uses the same per-row pattern for sections. Each call passes the row's DIVISIONID as its
        /// parent link, read from the same row.
        /// </summary>
        private void UpdateSection(System.Data.DataTable section)
        {
            //reset the object
            var tempsectionID = string.Empty;
            var tempsectionName = string.Empty;
            var tempAlias = string.Empty;
            var tempdivisionID = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowsection in section.Rows)
            {
                //populate the object for each row
                tempsectionID = DBValueToCLRConverter.ToString(rowsection["SECTIONID"], "");
                tempsectionName = DBValueToCLRConverter.ToString(rowsection["NAME"], "");
                tempAlias = DBValueToCLRConverter.ToString(rowsection["ALIAS"], "");
                tempdivisionID = DBValueToCLRConverter.ToString(rowsection["DIVISIONID"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowsection["DISPLAYORDER"], 0);

                _DAL.UpsertSection(tempsectionID, tempsectionName, tempAlias, tempdivisionID, tempdisplayOrder);
            }
        }

        /// <summary>
        /// Uses the same per-row pattern for departments, with SECTIONID as the parent link.
        /// IMG_CONVENTION is read last and also goes as the last UpsertDepartment argument.
        /// </summary>
        private void UpdateDepartment(System.Data.DataTable department)
        {
            //reset the object
            var tempdepartmentID = string.Empty;
            var tempdepartmentName = string.Empty;
            var tempconvention = string.Empty;
            var tempAlias = string.Empty;
            var tempsectionID = string.Empty;
            var tempdisplayOrder = 0;
            var tempServerDateTime = AppContext.CurrentDate;

            foreach (DataRow rowdepartment in department.Rows)
            {
                //populate the object for each row
                tempdepartmentID = DBValueToCLRConverter.ToString(rowdepartment["DEPARTMENTID"], "");
                tempdepartmentName = DBValueToCLRConverter.ToString(rowdepartment["NAME"], "");
                tempAlias = DBValueToCLRConverter.ToString(rowdepartment["ALIAS"], "");
                tempsectionID = DBValueToCLRConverter.ToString(rowdepartment["SECTIONID"], "");
                tempdisplayOrder = DBValueToCLRConverter.ToInt(rowdepartment["DISPLAYORDER"], 0);
                tempconvention = DBValueToCLRConverter.ToString(rowdepartment["IMG_CONVENTION"], "");

                _DAL.UpsertDepartment(tempdepartmentID, tempdepartmentName, tempAlias, tempsectionID, tempdisplayOrder, tempconvention);
            }
        }

        private void UpsertArticleInBulk(DataTable article)
        {
            // Skips the bulk call when the table has no rows. Otherwise the whole DataTable is
            // passed to the data layer in one call, with its columns exactly as the event supplied
            // them.
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }
    }
}
