/*
 * Stores item criteria as a header in pivot_itemcriteria with a name and description, plus detail
 * rows in pivot_itemcriteria_detail linked through ITEMCRITERIACODE. Reads go through the
 * V_PIVOT_ITEMCRITERIA and v_PIVOT_ITEMCRITERIA_DETAIL views. Saving updates or inserts the header
 * and then replaces all detail rows inside one transaction. Deletion removes the detail rows
 * before the header.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using System.Transactions;
using Common.Types.Analytics;
using VeldeBex;
using VeldeBex.Core;

namespace Common.PivotLayout.DataAccess.Oracle
{
    public class ItemCriteriaDataAccess :DataAccessBaseOracle, IItemCriteriaDataAccess
    {
		private const int OracleBufferLength = 4096;

        /// <summary>
        /// Returns all columns of the header view, filtered by the caller's FilterCriteria and in
        /// no set order.
        /// </summary>
        public DataSet GetItemCriteriaHeader(VeldeBex.Core.FilterCriteria criteria)
        {
            return GetDataSet("V_PIVOT_ITEMCRITERIA", (ColumnList)null, criteria, (SortOrder)null);
            
        }
        
        /// <summary>
        /// With an id, returns only that criteria's detail rows, each with a leading selected
        /// column set to 0. With null, returns the whole detail view without that column.
        /// </summary>
        public DataSet GetItemCriteriaDetail(int? itemCriteriaId)
        {
            if (itemCriteriaId != null)
            {
                return GetDataSet("select 0 as selected, pv.*  from v_PIVOT_ITEMCRITERIA_DETAIL pv where pv.ITEMCRITERIAID = " + itemCriteriaId);
            }
            else
            {
                return GetDataSet("V_PIVOT_ITEMCRITERIA_DETAIL", (ColumnList)null, (VeldeBex.Core.FilterCriteria)null, (SortOrder)null);
            }
        }
        
        /// <summary>
        /// A code above 0 updates that header, and 0 or less inserts a new one. Example: code 0
        /// inserts, RETURNING gives 7, the details are saved under 7 and 7 is returned.
        /// </summary>
        public int SaveItemCriteria(int code, string name, string description, PivotReportManagerCollection.PivotItemCriteriaDetailDataTable dtPivotItemCriteriaDetail)
        {
            string query;
			int itemCriteriaId = 0;
			DataSet ds=null;

            ds = new DataSet();

            try
            {
                
                // Required runs the header and detail statements in one transaction, so a
                // failure in the detail rows rolls back the whole save.
                using (TransactionScope scope = new TransactionScope(System.Transactions.TransactionScopeOption.Required))
                {
                    if (code > 0)
                    {
                        query = string.Format("Update pivot_itemcriteria set name = :p_name, description = :p_description where code = {0}", code);
                        DbCommand pcmd = POSDB.GetSqlStringCommand(query);
                        POSDB.AddInParameter(pcmd, "p_name", DbType.String, name);
                        POSDB.AddInParameter(pcmd, "p_description", DbType.String, description);
                        POSDB.ExecuteNonQuery(pcmd);

                    }
                    else
                    {
                        query = "INSERT into pivot_itemcriteria (name, description) VALUES (:p_name, :p_description) RETURNING Code INTO :p_code";
                        DbCommand pcmd = POSDB.GetSqlStringCommand(query);
                        POSDB.AddInParameter(pcmd, "p_name", DbType.String, name);
                        POSDB.AddInParameter(pcmd, "p_description", DbType.String, description);
                        POSDB.AddOutParameter(pcmd, "p_code", DbType.Int32, 0);
                        POSDB.ExecuteNonQuery(pcmd);
                        // The new code is returned by the insert statement itself.
                        itemCriteriaId = DBValueToCLRConverter.ToInt(POSDB.GetParameterValue(pcmd, "p_code"), 0);
                    }
					// The update branch leaves itemCriteriaId at 0, so the caller's code is used
					// for the detail rows and the return value.
					if (code > 0)
						itemCriteriaId = code;

                    // Runs after the header step because the detail rows need the final header
                    // code.
                    SaveItemCriteriaDetail(itemCriteriaId, dtPivotItemCriteriaDetail);
                    
                    scope.Complete();
                }
				return itemCriteriaId;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes the detail rows and then the header.
        /// </summary>
        public void DeleteItemCriteria(int itemCriteriaId)
        {
            DeleteItemCriteriaDetail(itemCriteriaId);
            string query = string.Format("Delete from pivot_itemcriteria where code = {0}", itemCriteriaId);
            var sp = POSDB.GetSqlStringCommand(query);
            POSDB.ExecuteNonQuery(sp);
        }
        
        /// <summary>
        /// Deletes the existing detail rows for the code and then inserts one row per DataTable
        /// row. Each new row gets a Code one above the current table-wide maximum. Example:
        /// MAX(Code) 40 and three rows give 41, 42 and 43. On an empty table MAX is NULL, ToInt
        /// yields 0, and numbering starts at 1.
        /// </summary>
        private void SaveItemCriteriaDetail(int code, PivotReportManagerCollection.PivotItemCriteriaDetailDataTable dtPivotItemCriteriaDetail)
        {
            
            try
            {   
                DataSet ds = null;
                DbCommand pcmd;
                
                int maxCriteriaCode = 0;
                string query = "";
                
                query = string.Format("Delete from pivot_itemcriteria_detail where ITEMCRITERIACODE = {0}", code);
                pcmd = POSDB.GetSqlStringCommand(query);
                POSDB.ExecuteNonQuery(pcmd);
                query = "";
                // MAX is taken after the delete, so codes freed by this criteria's old rows can be
                // reused.
                ds = GetDataSet("pivot_itemcriteria_detail", new ColumnList(new string[] { "MAX(Code) AS Code" }), (VeldeBex.Core.FilterCriteria)null, (SortOrder)null);
                if (ds.Tables[0].Rows.Count > 0)
                    maxCriteriaCode = DBValueToCLRConverter.ToInt(ds.Tables[0].Rows[0]["Code"],0);
                else
                    maxCriteriaCode = 0;

                foreach (PivotReportManagerCollection.PivotItemCriteriaDetailRow rw in dtPivotItemCriteriaDetail.Rows)
                {
                    query = "";
                    // Numeric ids are formatted into the SQL text, and a null id becomes the
                    // literal NULL. Barcode and the six category strings are bound as parameters,
                    // with null for null fields.
                    query = string.Format("INSERT into pivot_itemcriteria_detail (Code,itemcriteriacode, barcode, articlecode,cat1, cat2,cat3, cat4, cat5, cat6, divisioncode, sectioncode, departmentcode) VALUES ({0}, {1}, :p_barcode, {2}, :p_cat1, :p_cat2, :p_cat3, :p_cat4, :p_cat5, :p_cat6, {3}, {4}, {5})",
                                        ++maxCriteriaCode, code,
                                        rw.IsArticleIdNull() ? "NULL" : rw.ArticleId.ToString(),
                                        rw.IsDivisionIdNull() ? "NULL" : rw.DivisionId.ToString(),
                                        rw.IsSectionIdNull() ? "NULL" : rw.SectionId.ToString(),
                                        rw.IsDepartmentIdNull() ? "NULL" : rw.DepartmentId.ToString()
                                        );

                    pcmd = POSDB.GetSqlStringCommand(query);
                    POSDB.AddInParameter(pcmd, "p_barcode", DbType.String, rw.IsBarcodeNull() ? null : rw.Barcode);
                    POSDB.AddInParameter(pcmd, "p_cat1", DbType.String, rw.IsCat1Null() ? null : rw.Cat1);
                    POSDB.AddInParameter(pcmd, "p_cat2", DbType.String, rw.IsCat2Null() ? null : rw.Cat2);
                    POSDB.AddInParameter(pcmd, "p_cat3", DbType.String, rw.IsCat3Null() ? null : rw.Cat3);
                    POSDB.AddInParameter(pcmd, "p_cat4", DbType.String, rw.IsCat4Null() ? null : rw.Cat4);
                    POSDB.AddInParameter(pcmd, "p_cat5", DbType.String, rw.IsCat5Null() ? null : rw.Cat5);
                    POSDB.AddInParameter(pcmd, "p_cat6", DbType.String, rw.IsCat6Null() ? null : rw.Cat6);
                    POSDB.ExecuteNonQuery(pcmd);

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Removes every detail row for one header code. DeleteItemCriteria calls it before
        /// deleting the header.
        /// </summary>
        private void DeleteItemCriteriaDetail(int itemCriteriaCode)
        {
            string query = string.Format("Delete from pivot_itemcriteria_detail where itemcriteriacode = {0}", itemCriteriaCode);
            var sp = POSDB.GetSqlStringCommand(query);
            POSDB.ExecuteNonQuery(sp);
        }
    }
}
