/*
 * Applies a synced transfer order payload. It inserts advice documents, upserts the division,
 * section and department hierarchy, bulk-upserts articles and items, and finally bulk-inserts the
 * advice items. HandleEvent fixes this order, so advice items are written after their documents
 * and after the item master rows that arrive with them. Every named table must be present in the
 * data set, because each table's row count is read for logging before it is processed. The per-row
 * methods make one data access call per row, while the bulk methods hand a whole table over in one
 * call.
 */
using System;
using System.Transactions;
using System.Data;
using Microsoft.Practices.Unity;
using Common.DataSync.Business;
using Common.Types.DataSync;
using VeldeBex;
using NPOS.Types.DataSync;
using IXLEDEX.Inventory.Business;
using NPOS.Types.Inventory;
using NPOS.Types;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.DataSync.EventHandler.Business
{
    public class DXTransferOrderHandler : DXEventHandlerBase
    {
        #region Variable Declaration ...

        private IDataSyncEventHandlerDataAccess _DAL;

        #endregion Variable Declaration

        #region Constructor ...

        public DXTransferOrderHandler()
        {
            _DAL = Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
        }

        #endregion Contructor

        /// <summary>
        /// Runs the writes in sequence; an exception in any step stops the later steps, and the
        /// finally block still restores the log indent.
        /// </summary>
        protected override void HandleEvent(IDataExchangeEvent dxEvent)
        {
            try
            {
                Logger.IndentLevel++;
                #region Declarations ...
                var dataSet = dxEvent.Data;
                #endregion Declarations

                Logger.Log(Common.LogLevel.DEBUG, "DXTransferOrderHandler: Inserting GRT Advice Documents. Records = " + dataSet.Tables["GRTAdviceDoc"].Rows.Count + "...", true);
                InsertTransferOrder(dataSet.Tables["GRTAdviceDoc"]);
                Logger.Log(Common.LogLevel.DEBUG, "DXTransferHandler: Updating Division. Records = " + dataSet.Tables["Division"].Rows.Count + "...", true);
                // Divisions come before sections, and sections before departments, since each
                // section row names a division id and each department row names a section id.
                UpsertDivision(dataSet.Tables["Division"]);
                Logger.Log(Common.LogLevel.DEBUG, "DXTransferHandler: Updating Section. Records = " + dataSet.Tables["Section"].Rows.Count + "...", true);
                UpsertSection(dataSet.Tables["Section"]);
                Logger.Log(Common.LogLevel.DEBUG, "DXTransferHandler: Updating Department. Records = " + dataSet.Tables["Department"].Rows.Count + "...", true);
                UpsertDepartment(dataSet.Tables["Department"]);
                Logger.Log(Common.LogLevel.DEBUG, "DXTransferHandler : Updating Section. Records = " + dataSet.Tables["Article"].Rows.Count + "...", true);
                UpsertArticleInBulk(dataSet.Tables["Article"]);
                Logger.Log(Common.LogLevel.DEBUG, "DXTransferHandler: Updating Item. Records = " + dataSet.Tables["Item"].Rows.Count + "...", true);
                UpdateItemInBulk(dataSet.Tables["Item"]);
                Logger.Log(Common.LogLevel.DEBUG, "DXTransferOrderHandler: Inserting GRT Advice Document items. Records = " + dataSet.Tables["GRTAdviceItem"].Rows.Count + "...", true);
                // Runs last, so the advice documents and the item rows in this payload have
                // already been written.
                InsertGRTAdviceItemInBulk(dataSet.Tables["GRTAdviceItem"]);
            }
            finally
            {
                Logger.IndentLevel--;
            }
        }

        #region Update Methods

        /// <summary>
        /// Inserts each advice document with order status "O". Order date, processing date and the
        /// user and quantity values are never read from the row, so they are always the current
        /// application date and zero. Missing document and due dates also default to the current
        /// application date.
        /// </summary>
        private void InsertTransferOrder(DataTable transferOrder)
        {
            var grtAdviceDocId = string.Empty;
            var docNumber = string.Empty;
            var currentDate = AppContext.CurrentDate;
            var docDate = currentDate;
            var dueDate = currentDate;
            var storeReplnSourceId = string.Empty;
            var remarks = string.Empty;
            var orderStatus = string.Empty;
            var orderDate = currentDate;
            var processingDate = currentDate;
            var securityUserId = 0;
            var packetQty = 0.0M;
            var transferredQty = 0.0M;
            var cancelledQty = 0.0M;

            // currentDate is read once before the loop, so every row in one call gets the same
            // order date and processing date.
            foreach (DataRow r in transferOrder.Rows)
            {
                grtAdviceDocId = DBValueToCLRConverter.ToString(r["GRTADVICEDOCID"], "");
                docNumber = DBValueToCLRConverter.ToString(r["DOCNO"], "");
                docDate =  DBValueToCLRConverter.ToDateTime(r["DocDate"], currentDate);
                storeReplnSourceId = DBValueToCLRConverter.ToString(r["StoreReplnSourceId"], "");
                dueDate = DBValueToCLRConverter.ToDateTime(r["DueDate"], currentDate);
                remarks = DBValueToCLRConverter.ToString(r["Remarks"], "");
                
                // The literal status "O" is written for every document, whatever status a row may
                // carry.
                _DAL.InsertGRTAdviceDoc(grtAdviceDocId, docNumber, docDate, dueDate, storeReplnSourceId,
                                        remarks, "O", orderDate, processingDate, securityUserId, 
                                        packetQty, transferredQty, cancelledQty);
            }
        }

        /// <summary>
        /// Upserts one division per row, keyed by DIVISIONID; names and aliases fall back to empty
        /// strings and the display order falls back to 0.
        /// </summary>
        private void UpsertDivision(DataTable division)
        {
            var divisionId = string.Empty;
            var divisionName = string.Empty;
            var divisionAlias = string.Empty;
            var divDisplayOrder = 0;
            var currentDate = AppContext.CurrentDate;

            foreach (DataRow r in division.Rows)
            {
                divisionId = DBValueToCLRConverter.ToString(r["DIVISIONID"], "");
                divisionName = DBValueToCLRConverter.ToString(r["NAME"], "");
                divisionAlias = DBValueToCLRConverter.ToString(r["ALIAS"], "");
                divDisplayOrder = DBValueToCLRConverter.ToInt(r["DISPLAYORDER"], 0);
                                
                _DAL.UpsertDivision(divisionId, divisionName, divisionAlias, divDisplayOrder);
            }
        }

        /// <summary>
        /// Upserts sections row by row in the same way, each with the DIVISIONID of its parent
        /// division.
        /// </summary>
        private void UpsertSection(DataTable section)
        {
            var sectionId = string.Empty;
            var sectioName = string.Empty;
            var sectionAlias = string.Empty;
            var divisionId = string.Empty;
            var displayOrder = 0;
            var currentDate = AppContext.CurrentDate;

            foreach (DataRow r in section.Rows)
            {
                sectionId = DBValueToCLRConverter.ToString(r["SECTIONID"], "");
                sectioName = DBValueToCLRConverter.ToString(r["NAME"], "");
                sectionAlias = DBValueToCLRConverter.ToString(r["ALIAS"], "");
                divisionId = DBValueToCLRConverter.ToString(r["DIVISIONID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(r["DISPLAYORDER"], 0);
                                
                _DAL.UpsertSection(sectionId, sectioName, sectionAlias, divisionId, displayOrder);
            }
        }

        /// <summary>
        /// Upserts departments row by row in the same way, each with its parent SECTIONID plus the
        /// IMG_CONVENTION text.
        /// </summary>
        private void UpsertDepartment(DataTable department)
        {
            var departmentId = string.Empty;
            var departmentName = string.Empty;
            var departmentAlias = string.Empty;
            var imgConvention = string.Empty;
            var sectionId = string.Empty;
            var displayOrder = 0;
            var currentDate = AppContext.CurrentDate;

            foreach (DataRow r in department.Rows)
            {
                departmentId = DBValueToCLRConverter.ToString(r["DEPARTMENTID"], "");
                departmentName = DBValueToCLRConverter.ToString(r["NAME"], "");
                departmentAlias = DBValueToCLRConverter.ToString(r["ALIAS"], "");
                sectionId = DBValueToCLRConverter.ToString(r["SECTIONID"], "");
                displayOrder = DBValueToCLRConverter.ToInt(r["DISPLAYORDER"], 0);
                imgConvention = DBValueToCLRConverter.ToString(r["IMG_CONVENTION"], "");

                _DAL.UpsertDepartment(departmentId, departmentName, departmentAlias, sectionId,
                                      displayOrder, imgConvention);
            }
        }

        /// <summary>
        /// Skips the data access call for an empty table; otherwise the whole table goes over in
        /// one bulk upsert.
        /// </summary>
        private void UpsertArticleInBulk(DataTable article)
        {
            if (article.Rows.Count > 0)
                _DAL.UpsertArticleInBulk(article);
        }


        /// <summary>
        /// Calls the bulk item upsert and, like the article step, does nothing when the table is
        /// empty.
        /// </summary>
        private void UpdateItemInBulk(DataTable item)
        {
            if (item.Rows.Count > 0)
                _DAL.UpsertItemInBulk(item);
        }

        /// <summary>
        /// Unlike the article and item steps, this passes the table on even when it has no rows.
        /// </summary>
        private void InsertGRTAdviceItemInBulk(DataTable transferOrderItem)
        {
            _DAL.InsertGRTAdviceItemInBulk(transferOrderItem);
        }


       
       #endregion
    }
}
