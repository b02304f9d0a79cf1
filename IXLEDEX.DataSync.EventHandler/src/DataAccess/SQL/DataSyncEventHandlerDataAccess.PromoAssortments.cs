/*
 * Writes synchronised reference data into the point-of-sale database through stored procedures,
 * one command per call. Each method builds a stored-procedure command from POSDB, adds named input
 * parameters and runs it through RunLoggedExecuteNonQuery_Local. The covered tables are promotion
 * assortments (include and exclude), promotion master, slab, detail and applicability rows,
 * charges, reasons, and the division, section and department hierarchy. Upserts first read the
 * record through a Get method and then choose an insert or an update procedure. The DeleteAll and
 * lookup-based delete methods first read rows through a Get method and then issue one delete per
 * row.
 */
#region NameSpaces

using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using VeldeBex;
using VeldeBex.Core;
using Microsoft.Practices.EnterpriseLibrary.Data;
using NPOS.Types.DataSync;
using NPOS.Types;

#endregion

namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{  /// <summary>
   /// This class has the methods to access the database for
   /// DataSyncEventHandler functionalities, all the methods are concerned with data
   /// access.
   /// </summary>
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {




        #region Promotion Data


        /// <summary>
        /// This method inserts a new record in the PromoAssmtInclude table.
        /// </summary>
        /// <param name="assortmentId">Assortment Identification</param>
        /// <param name="priceRangeFrom">Lower bound of the price range</param>
        /// <param name="priceRangeTo">Upper bound of the price range</param>
        /// <param name="qty">Quantity</param>
        /// <param name="itemRewardValue">Item reward value</param>
        public void InsertPromoAssmtInclude(string assortmentId, string division, string section, string department, string article,
                                            string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string cat7, string cat8,
                                            string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string itemId,
                                            string priceRangeBasis, decimal? priceRangeFrom, decimal? priceRangeTo, decimal? qty, int? itemRewardValue)
        {

            string spName = "";
            spName = "spDxPromoAssmtIncludeIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            // The parameter names given here are the names the procedure receives. Renaming a
            // parameter on one side without the other breaks the call, because the C# argument
            // order plays no part once a name is set.
            POSDB.AddInParameter(dbCommand, "AssortmentId", DbType.String, CLRToDBValueConverter.ConvertString(assortmentId));
            POSDB.AddInParameter(dbCommand, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
            POSDB.AddInParameter(dbCommand, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
            POSDB.AddInParameter(dbCommand, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
            POSDB.AddInParameter(dbCommand, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
            POSDB.AddInParameter(dbCommand, "Cat1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
            POSDB.AddInParameter(dbCommand, "Cat2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
            POSDB.AddInParameter(dbCommand, "Cat3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
            POSDB.AddInParameter(dbCommand, "Cat4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
            POSDB.AddInParameter(dbCommand, "Cat5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
            POSDB.AddInParameter(dbCommand, "Cat6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
            POSDB.AddInParameter(dbCommand, "Cat7", DbType.String, CLRToDBValueConverter.ConvertString(cat7));
            POSDB.AddInParameter(dbCommand, "Cat8", DbType.String, CLRToDBValueConverter.ConvertString(cat8));
            POSDB.AddInParameter(dbCommand, "Desc1", DbType.String, CLRToDBValueConverter.ConvertString(desc1));
            POSDB.AddInParameter(dbCommand, "Desc2", DbType.String, CLRToDBValueConverter.ConvertString(desc2));
            POSDB.AddInParameter(dbCommand, "Desc3", DbType.String, CLRToDBValueConverter.ConvertString(desc3));
            POSDB.AddInParameter(dbCommand, "Desc4", DbType.String, CLRToDBValueConverter.ConvertString(desc4));
            POSDB.AddInParameter(dbCommand, "Desc5", DbType.String, CLRToDBValueConverter.ConvertString(desc5));
            POSDB.AddInParameter(dbCommand, "Desc6", DbType.String, CLRToDBValueConverter.ConvertString(desc6));
            POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            POSDB.AddInParameter(dbCommand, "PriceRangeBasis", DbType.String, CLRToDBValueConverter.ConvertString(priceRangeBasis));
            // The nullable decimals are handed to AddInParameter as they are. What reaches the
            // database when one has no value is therefore decided by POSDB, not by a converter in
            // this method.
            POSDB.AddInParameter(dbCommand, "PriceRangeFrom", DbType.Decimal, priceRangeFrom);
            POSDB.AddInParameter(dbCommand, "PriceRangeTo", DbType.Decimal, priceRangeTo);
            POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, qty);
            // itemRewardValue is an int? but is declared with DbType.Decimal. The declared DbType,
            // not the argument's CLR type, describes the parameter sent to the provider.
            POSDB.AddInParameter(dbCommand, "ItemRewardValue", DbType.Decimal, itemRewardValue);
            // Returns nothing, so a caller gets no row count or generated key back from this
            // insert.
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        ///
        /// <summary>
        /// This method inserts list of records in the PromoAssmtInclude table in bulk.
        /// </summary>
        ///
        /// <param name="promoAssmtInclude"> This holds the field values</param>
        ///

        public void InsertPromoAssmtIncludeInBulk(DataTable promoAssmtInclude)
        {
            String spName = "";
            spName = "spDxPromoAssmtIncludeInsBatch";
            // Get an instance of the command object from the stored procedure.
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);

            // The DataTable goes in as a single SqlDbType.Structured (table-valued) parameter. Its
            // columns have to line up with the table type that the procedure declares for
            // PromoAssmtIncludeTableVar. An empty DataTable still produces one call, with no rows
            // in it.
            POSDB.AddInParameter(dbCommand, "PromoAssmtIncludeTableVar", SqlDbType.Structured, promoAssmtInclude);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }



        /// <summary>
        /// This method inserts a new record in the PromoAssmtExclude table.
        /// </summary>
        /// <param name="assortmentId">Assortment Identification</param>
        /// <param name="priceRangeFrom">Lower bound of the price range</param>
        /// <param name="priceRangeTo">Upper bound of the price range</param>
        /// <param name="creationDateFrom">Lower bound of the creation date</param>
        /// <param name="creationDateTo">Upper bound of the creation date</param>
        public void InsertPromoAssmtExclude(string assortmentId, string division, string section, string department, string article,
                                    string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string cat7, string cat8,
                                    string desc1, string desc2, string desc3, string desc4, string desc5, string desc6, string itemId,
                                    string priceRangeBasis, decimal? priceRangeFrom, decimal? priceRangeTo, DateTime? creationDateFrom, DateTime? creationDateTo)
        {

            string spName = "";
            spName = "spDxPromoAssmtExcludeIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "AssortmentId", DbType.String, CLRToDBValueConverter.ConvertString(assortmentId));
            POSDB.AddInParameter(dbCommand, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
            POSDB.AddInParameter(dbCommand, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
            POSDB.AddInParameter(dbCommand, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
            POSDB.AddInParameter(dbCommand, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
            POSDB.AddInParameter(dbCommand, "Cat1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
            POSDB.AddInParameter(dbCommand, "Cat2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
            POSDB.AddInParameter(dbCommand, "Cat3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
            POSDB.AddInParameter(dbCommand, "Cat4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
            POSDB.AddInParameter(dbCommand, "Cat5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
            POSDB.AddInParameter(dbCommand, "Cat6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
            POSDB.AddInParameter(dbCommand, "Cat7", DbType.String, CLRToDBValueConverter.ConvertString(cat7));
            POSDB.AddInParameter(dbCommand, "Cat8", DbType.String, CLRToDBValueConverter.ConvertString(cat8));
            POSDB.AddInParameter(dbCommand, "Desc1", DbType.String, CLRToDBValueConverter.ConvertString(desc1));
            POSDB.AddInParameter(dbCommand, "Desc2", DbType.String, CLRToDBValueConverter.ConvertString(desc2));
            POSDB.AddInParameter(dbCommand, "Desc3", DbType.String, CLRToDBValueConverter.ConvertString(desc3));
            POSDB.AddInParameter(dbCommand, "Desc4", DbType.String, CLRToDBValueConverter.ConvertString(desc4));
            POSDB.AddInParameter(dbCommand, "Desc5", DbType.String, CLRToDBValueConverter.ConvertString(desc5));
            POSDB.AddInParameter(dbCommand, "Desc6", DbType.String, CLRToDBValueConverter.ConvertString(desc6));
            POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            POSDB.AddInParameter(dbCommand, "PriceRangeBasis", DbType.String, CLRToDBValueConverter.ConvertString(priceRangeBasis));
            POSDB.AddInParameter(dbCommand, "PriceRangeFrom", DbType.Decimal, priceRangeFrom);
            POSDB.AddInParameter(dbCommand, "PriceRangeTo", DbType.Decimal, priceRangeTo);
            // DbType.Date carries only the date part. Any time of day on creationDateFrom or
            // creationDateTo is not part of what these two parameters carry.
            POSDB.AddInParameter(dbCommand, "CreationDateFrom", DbType.Date, creationDateFrom);
            POSDB.AddInParameter(dbCommand, "CreationDateTo", DbType.Date, creationDateTo);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteAllPromoApplicable()
        {

            string spName = "";
            foreach (DataRow drow in GetAllPromoApplicable().Tables[0].Rows)
            {
                spName = "spDxPromoApplicableDel";
                // A fresh command is built inside the loop, so each delete carries only its own
                // parameter rather than ones added on an earlier pass.
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                // The id comes from the row's PromoApplicableId column through
                // DBValueToCLRConverter.ToString, rather than a direct cast of the column value.
                POSDB.AddInParameter(dbCommand, "PromoApplicableId ", DbType.String, DBValueToCLRConverter.ToString(drow["PromoApplicableId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }

        public void DeleteAllPromoMasterData()
        {

            string spName = "";
            foreach (DataRow drow in GetAllPromoMasterData().Tables[0].Rows)
            {
                spName = "spDxPromoMasterDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "PromoMasterId ", DbType.String, DBValueToCLRConverter.ToString(drow["PromoMasterId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }
        public void DeleteAllPromoSlab()
        {

            string spName = "";
            foreach (DataRow drow in GetAllPromoSlab().Tables[0].Rows)
            {
                spName = "spDxPromoSlabDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "PromoMasterId ", DbType.String, DBValueToCLRConverter.ToString(drow["PromoMasterId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }

        public void DeleteAllPromoDetail()
        {

            string spName = "";
            // Reads through GetAllPromoDetailData and deletes by each row's PromoMasterId. As with
            // slabs, rows sharing a master id repeat the same delete call.
            foreach (DataRow drow in GetAllPromoDetailData().Tables[0].Rows)
            {
                spName = "spDxPromoDetailDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "PromoMasterId ", DbType.String, DBValueToCLRConverter.ToString(drow["PromoMasterId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }
        }

        public void DeleteAllPromoAssmtInclude()
        {

            string spName = "";
            foreach (DataRow drow in GetAllPromoAssmtInclude().Tables[0].Rows)
            {
                spName = "spDxPromoAssmtIncludeDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "AssortmentId ", DbType.String, DBValueToCLRConverter.ToString(drow["AssortmentId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }

        public void DeleteAllPromoAssmtExclude()
        {

            string spName = "";
            foreach (DataRow drow in GetAllPromoAssmtExclude().Tables[0].Rows)
            {
                spName = "spDxPromoAssmtExcludeDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "AssortmentId ", DbType.String, DBValueToCLRConverter.ToString(drow["AssortmentId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }

        public void DeletePromoApplicable(string promoApplicableId)
        {

            string spName = "";
            // Looks the id up first through GetPromoApplicable and deletes only what that lookup
            // returns. If it returns no rows, no delete is sent. The id passed to the procedure is
            // the one read back from each row, not the argument itself.
            foreach (DataRow drow in GetPromoApplicable(promoApplicableId).Tables[0].Rows)
            {
                spName = "spDxPromoApplicableDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "PromoApplicableId ", DbType.String, DBValueToCLRConverter.ToString(drow["PromoApplicableId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }
        public void DeletePromoMasterData(string promoMasterId)
        {

            string spName = "";
            foreach (DataRow drow in GetPromoMasterData(promoMasterId).Tables[0].Rows)
            {
                spName = "spDxPromoMasterDel";
                DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
                POSDB.AddInParameter(dbCommand, "PromoMasterId ", DbType.String, DBValueToCLRConverter.ToString(drow["PromoMasterId"], ""));

                RunLoggedExecuteNonQuery_Local(dbCommand);
            }

        }
        public void DeletePromoSlab(string promoMasterId)
        {

            string spName = "";

            spName = "spDxPromoSlabDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            // The caller's id passes through DBValueToCLRConverter.ToString, the converter used
            // elsewhere in this file for row values. The inserts use
            // CLRToDBValueConverter.ConvertString instead.
            POSDB.AddInParameter(dbCommand, "PromoMasterId ", DbType.String, DBValueToCLRConverter.ToString(promoMasterId, ""));

            RunLoggedExecuteNonQuery_Local(dbCommand);


        }
        public void DeletePromoDetail(string promoMasterId)
        {

            string spName = "";

            spName = "spDxPromoDetailDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "PromoMasterId ", DbType.String, DBValueToCLRConverter.ToString(promoMasterId, ""));

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        public void DeletePromoAssmtInclude(string assortmentId)
        {

            string spName = "";

            // Deletes by the given assortmentId in one call, with no lookup. This is the single-id
            // counterpart of DeleteAllPromoAssmtInclude.
            spName = "spDxPromoAssmtIncludeDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "AssortmentId ", DbType.String, DBValueToCLRConverter.ToString(assortmentId, ""));

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        public void DeletePromoAssmtExclude(string assortmentId)
        {

            string spName = "";

            // Single-call delete for the exclude table, keyed by the caller's assortmentId and
            // sent without a prior lookup.
            spName = "spDxPromoAssmtExcludeDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "AssortmentId ", DbType.String, DBValueToCLRConverter.ToString(assortmentId, ""));

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }
        #endregion
        #region Charges Type
        public void UpsertCharge(string chargeId, string chargeName, string basis, decimal factor, string sign, int isRoundOff, int isTax, string operationLevel, string source, int isExtinct, DateTime lastModifiedOn, string gstcomponent)
        {


            string spName = "";
            if (GetCharge(chargeId).Tables[0].Rows.Count == 0)
                spName = "spDxChargeIns";
            else
                spName = "spDxChargeUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "ChargeId", DbType.String, CLRToDBValueConverter.ConvertString(chargeId));
            POSDB.AddInParameter(dbCommand, "ChargeName", DbType.String, CLRToDBValueConverter.ConvertString(chargeName));
            POSDB.AddInParameter(dbCommand, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            // factor is a non-nullable decimal, so a value is always supplied here. The flag
            // arguments isRoundOff, isTax and isExtinct are sent as Int32, exactly as the caller
            // passes them.
            POSDB.AddInParameter(dbCommand, "Factor", DbType.Decimal, factor);
            POSDB.AddInParameter(dbCommand, "Sign", DbType.String, CLRToDBValueConverter.ConvertString(sign));
            POSDB.AddInParameter(dbCommand, "IsRoundOff", DbType.Int32, isRoundOff);
            POSDB.AddInParameter(dbCommand, "IsTax", DbType.Int32, isTax);
            POSDB.AddInParameter(dbCommand, "OperationLevel", DbType.String, CLRToDBValueConverter.ConvertString(operationLevel));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "Source", DbType.String, CLRToDBValueConverter.ConvertString(source));
            // lastModifiedOn is the caller's value. This method does not stamp the current time.
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(dbCommand, "GSTComponent", DbType.String, CLRToDBValueConverter.ConvertString(gstcomponent));
            RunLoggedExecuteNonQuery_Local(dbCommand);

        }
        #endregion

        #region Reason Type
        public void UpsertReason(string reasonId, string reason, string type, int isExtinct, DateTime lastModifiedOn)
        {


            string spName = "";
            if (GetReason(reasonId).Tables[0].Rows.Count == 0)
                spName = "spDxReasonIns";
            else
                spName = "spDxReasonUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "ReasonId", DbType.String, CLRToDBValueConverter.ConvertString(reasonId));
            POSDB.AddInParameter(dbCommand, "Reason", DbType.String, CLRToDBValueConverter.ConvertString(reason));
            POSDB.AddInParameter(dbCommand, "Type", DbType.String, CLRToDBValueConverter.ConvertString(type));
            POSDB.AddInParameter(dbCommand, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.DateTime, lastModifiedOn);
            RunLoggedExecuteNonQuery_Local(dbCommand);

        }
        #endregion

        #region ItemMaster Type

        #region Divison Data

        /// <summary>
        /// This method inserts a new record or updates an existing record in the DivisionMaster table.
        /// </summary>
        /// <param name="divisionId">Identification of the Division</param>
        /// <param name="divisionName">Name of the Division</param>
        /// <param name="divisionAlias">Alias of the Division</param>
        /// <param name="displayOrder">Display Order</param>
        public void UpsertDivision(string divisionId, string divisionName, string divisionAlias, int displayOrder)
        {


            string spName = "";
            if (GetDivision(divisionId).Tables[0].Rows.Count == 0)
                spName = "spDxDivisionIns";
            else
                spName = "spDxDivisionUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "DivisionId", DbType.String, CLRToDBValueConverter.ConvertString(divisionId));
            POSDB.AddInParameter(dbCommand, "DivisionName", DbType.String, CLRToDBValueConverter.ConvertString(divisionName));
            POSDB.AddInParameter(dbCommand, "DivisionAlias", DbType.String, CLRToDBValueConverter.ConvertString(divisionAlias));
            // DisplayOrder is declared here as DbType.Int32, matching the int argument.
            POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.Int32, displayOrder);

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        /// <summary>
        /// This method deletes a record from the DivisionMaster table.
        /// </summary>
        /// <param name="divisionId">Identification of the Division</param>
        public void DeleteDivision(string divisionId)
        {
            string spName = "";
            spName = "spDxDivisionDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            // divisionId is passed directly, without the ConvertString step that UpsertDivision
            // applies to the same id.
            POSDB.AddInParameter(dbCommand, "DivisionId", DbType.String, divisionId);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        #endregion


        #region Section Data

        /// <summary>
        /// This method inserts a new record or updates an existing record in the SectionMaster table.
        /// </summary>
        /// <param name="sectionId">Identification of the Section</param>
        /// <param name="sectionName">Name of the Section</param>
        /// <param name="sectionAlias">Alias of the Section</param>
        /// <param name="divisionId">Division Identification</param>
        /// <param name="displayOrder">Display Order</param>
        public void UpsertSection(string sectionId, string sectionName, string sectionAlias, string divisionId, int displayOrder)
        {


            string spName = "";
            // Insert-or-update chosen by whether GetSection finds the sectionId. The divisionId
            // argument is stored as the section's parent and is not looked up or checked by this
            // method.
            if (GetSection(sectionId).Tables[0].Rows.Count == 0)
                spName = "spDxSectionIns";
            else
                spName = "spDxSectionUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "SectionId", DbType.String, CLRToDBValueConverter.ConvertString(sectionId));
            POSDB.AddInParameter(dbCommand, "SectionName", DbType.String, CLRToDBValueConverter.ConvertString(sectionName));
            POSDB.AddInParameter(dbCommand, "SectionAlias", DbType.String, CLRToDBValueConverter.ConvertString(sectionAlias));
            POSDB.AddInParameter(dbCommand, "DivisionId", DbType.String, CLRToDBValueConverter.ConvertString(divisionId));
            // DisplayOrder is declared as DbType.String here, whereas UpsertDivision declares it
            // Int32. The int argument is described to the provider with the declared type.
            POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.String, displayOrder);

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        /// <summary>
        /// This method deletes a record from the SectionMaster table.
        /// </summary>
        /// <param name="sectionId">Identification of the Section</param>
        public void DeleteSection(string sectionId)
        {
            string spName = "";
            spName = "spDxSectionDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);
            POSDB.AddInParameter(dbCommand, "SectionId", DbType.String, sectionId);
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        #endregion

        #region Departmnet Data

        /// <summary>
        /// This method inserts a new record or updates an existing record in the DepartmentMaster table.
        /// </summary>
        /// <param name="departmentId">Identification of the department</param>
        /// <param name="Name">Name of the department</param>
        /// <param name="departmentAlias">Alias of the department</param>
        /// <param name="sectionId">Section Identification</param>
        /// <param name="displayOrder">Display Order</param>
        public void UpsertDepartment(string departmentId, string Name, string departmentAlias, string sectionId, int displayOrder, string imageConvention)
        {


            string spName = "";
            // Insert-or-update chosen by whether GetDepartment returns rows for departmentId.
            // sectionId is passed as the parent reference without a lookup here.
            if (GetDepartment(departmentId).Tables[0].Rows.Count == 0)
                spName = "spDxDepartmentIns";
            else
                spName = "spDxDepartmentUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(spName);

            POSDB.AddInParameter(dbCommand, "DepartmentId", DbType.String, CLRToDBValueConverter.ConvertString(departmentId));
            // The argument called Name is sent under the parameter name DepartmentName.
            POSDB.AddInParameter(dbCommand, "DepartmentName", DbType.String, CLRToDBValueConverter.ConvertString(Name));
            POSDB.AddInParameter(dbCommand, "DepartmentAlias", DbType.String, CLRToDBValueConverter.ConvertString(departmentAlias));
            POSDB.AddInParameter(dbCommand, "SectionId", DbType.String, CLRToDBValueConverter.ConvertString(sectionId));
            POSDB.AddInParameter(dbCommand, "DisplayOrder", DbType.String, displayOrder);
            // imageConvention is sent under the name ImgConvention and, unlike the other strings
            // in this method, without going through ConvertString.
            POSDB.AddInParameter(dbCommand, "ImgConvention", DbType.String, imageConvention);

            // Both the insert and the update path end here with one logged execution, so exactly
            // one of the two procedures runs per call.
            RunLoggedExecuteNonQuery_Local(dbCommand);

        }
        #endregion

        #endregion
    }
}
