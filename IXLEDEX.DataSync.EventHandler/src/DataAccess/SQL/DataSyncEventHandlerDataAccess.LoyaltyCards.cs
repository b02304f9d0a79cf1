/*
 * Writes loyalty cards, their benefits, audit plans, audit plan assortments and gift voucher
 * leaves to the local POS database through named stored procedures, and reads audit plans back
 * from a view. Every write method follows the same pattern. It asks POSDB for a stored procedure
 * command, binds one input parameter per argument (text goes through
 * CLRToDBValueConverter.ConvertString, while dates and numbers are bound as given), then runs the
 * command through RunLoggedExecuteNonQuery_Local. Audit plan inserts and updates stamp the acting
 * user from GetSystemUserId. InsertAuditPlan is the only method that reads an output value back
 * after execution. The delete methods are keyed by card number or parent id alone.
 */
using System;
using System.Data;
using System.Data.Common;

using VeldeBex;
using VeldeBex.Core;

using Microsoft.Practices.EnterpriseLibrary.Data;

using NPOS.Types.DataSync;


namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
	public partial class DataSyncEventHandlerDataAccess : VeldeBex.Core.DataAccessBaseSQL, NPOS.Types.DataSync.IDataSyncEventHandlerDataAccess
    {
        public void InsertLPCard(string cardNo, int? sequence, string salutation, string status, string FName, string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks, int? receiveMessage, string communicationMode)
        {
            string procedure = "";

            procedure = "spDxLPCardIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "Seq", DbType.Int32, sequence);
            POSDB.AddInParameter(dbCommand, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
            POSDB.AddInParameter(dbCommand, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCommand, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCommand, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(dbCommand, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime, DOB);
            POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime, DOA);
            POSDB.AddInParameter(dbCommand, "Address", DbType.String, CLRToDBValueConverter.ConvertString(address));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            // The parameter name CIty is written with this capitalisation in both the insert and
            // the update, so the two stay consistent with each other.
            POSDB.AddInParameter(dbCommand, "CIty", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, memberSince);
            POSDB.AddInParameter(dbCommand, "ValidityInMonths", DbType.Int32, validityInMonths);
            POSDB.AddInParameter(dbCommand, "ValidUpto", DbType.DateTime, validUpto);
            // Unlike every other text field in this method, remarks is bound directly without
            // passing through ConvertString, so it reaches the command exactly as the caller
            // supplied it.
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
            // A missing opt-in flag is sent as 0 instead of null. For example, null gives 0, and 1
            // gives 1.
            POSDB.AddInParameter(dbCommand, "ReceiveMessage", DbType.Int32, (receiveMessage == null) ? 0 : receiveMessage);
            // ConvertString runs twice on the same input: once to test the result and once to send
            // it. If it yields null, "A" is sent in its place; any other result is sent unchanged.
            POSDB.AddInParameter(dbCommand, "PrefCommunicationmode", DbType.String, CLRToDBValueConverter.ConvertString(communicationMode) == null ? "A" : CLRToDBValueConverter.ConvertString(communicationMode));

            // The method returns nothing and does not inspect a row count, so any failure can only
            // surface as an exception from the logged execution helper.
            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        public void UpdateLPCard(string cardNo, int? sequence, string salutation, string status, string FName, string MName, string LName, string profession, string religion, string gender, DateTime? DOB, string spouseName, DateTime? DOA, string address, string district, string city, string PIN, string state, string country, string phone1, string phone2, string mobile, string email, DateTime? memberSince, int? validityInMonths, DateTime? validUpto, string remarks, int? receiveMessage, string communicationMode)
        {
            string procedure = "";

            procedure = "spDxLPCardUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "Seq", DbType.Int32, sequence);
            POSDB.AddInParameter(dbCommand, "Salutation", DbType.String, CLRToDBValueConverter.ConvertString(salutation));
            POSDB.AddInParameter(dbCommand, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
            POSDB.AddInParameter(dbCommand, "FName", DbType.String, CLRToDBValueConverter.ConvertString(FName));
            POSDB.AddInParameter(dbCommand, "MName", DbType.String, CLRToDBValueConverter.ConvertString(MName));
            POSDB.AddInParameter(dbCommand, "LName", DbType.String, CLRToDBValueConverter.ConvertString(LName));
            POSDB.AddInParameter(dbCommand, "Profession", DbType.String, CLRToDBValueConverter.ConvertString(profession));
            POSDB.AddInParameter(dbCommand, "Religion", DbType.String, CLRToDBValueConverter.ConvertString(religion));
            POSDB.AddInParameter(dbCommand, "Gender", DbType.String, CLRToDBValueConverter.ConvertString(gender));
            POSDB.AddInParameter(dbCommand, "DOB", DbType.DateTime, DOB);
            POSDB.AddInParameter(dbCommand, "SpouseName", DbType.String, CLRToDBValueConverter.ConvertString(spouseName));
            POSDB.AddInParameter(dbCommand, "DOA", DbType.DateTime, DOA);
            POSDB.AddInParameter(dbCommand, "Address", DbType.String, CLRToDBValueConverter.ConvertString(address));
            POSDB.AddInParameter(dbCommand, "District", DbType.String, CLRToDBValueConverter.ConvertString(district));
            POSDB.AddInParameter(dbCommand, "CIty", DbType.String, CLRToDBValueConverter.ConvertString(city));
            POSDB.AddInParameter(dbCommand, "PIN", DbType.String, CLRToDBValueConverter.ConvertString(PIN));
            POSDB.AddInParameter(dbCommand, "State", DbType.String, CLRToDBValueConverter.ConvertString(state));
            POSDB.AddInParameter(dbCommand, "Country", DbType.String, CLRToDBValueConverter.ConvertString(country));
            POSDB.AddInParameter(dbCommand, "Phone1", DbType.String, CLRToDBValueConverter.ConvertString(phone1));
            POSDB.AddInParameter(dbCommand, "Phone2", DbType.String, CLRToDBValueConverter.ConvertString(phone2));
            POSDB.AddInParameter(dbCommand, "Mobile", DbType.String, CLRToDBValueConverter.ConvertString(mobile));
            POSDB.AddInParameter(dbCommand, "Email", DbType.String, CLRToDBValueConverter.ConvertString(email));
            POSDB.AddInParameter(dbCommand, "Membersince", DbType.DateTime, memberSince);
            POSDB.AddInParameter(dbCommand, "ValidityInMonths", DbType.Int32, validityInMonths);
            POSDB.AddInParameter(dbCommand, "ValidUpto", DbType.DateTime, validUpto);
            // As in the insert, remarks is bound without ConvertString.
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, remarks);
            // Null becomes 0 here, the same as on insert.
            POSDB.AddInParameter(dbCommand, "ReceiveMessage", DbType.Int32, (receiveMessage == null) ? 0 : receiveMessage);
            // Falls back to "A" whenever ConvertString returns null, matching the insert.
            POSDB.AddInParameter(dbCommand, "PrefCommunicationmode", DbType.String, CLRToDBValueConverter.ConvertString(communicationMode) == null ? "A" : CLRToDBValueConverter.ConvertString(communicationMode));

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void InsertLPCardBenefit(string cardNo, string LPBenefitId, string LPCardBenefitDetailId, DateTime effectiveFrom,
            int IsActive)
        {
            string procedure = "";

            procedure = "spDxLPCardBenefitIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(LPBenefitId));
            POSDB.AddInParameter(dbCommand, "LPCardBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(LPCardBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "effectiveFrom", DbType.DateTime, effectiveFrom);
            // The int argument is declared to the database as Int16, so only values inside the
            // Int16 range fit the declared type.
            POSDB.AddInParameter(dbCommand, "ISACTIVE", DbType.Int16, IsActive);
            // Registers an Int32 output named NewId with size 10. The method returns void, so this
            // value is never passed back to callers.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        public void UpdateLPCardBenefit(string cardNo, string LPBenefitId, string LPCardBenefitDetailId, DateTime effectiveFrom,
            int IsActive)
        {
            string procedure = "";

            procedure = "spDxLPCardBenefitUpd";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNo));
            POSDB.AddInParameter(dbCommand, "LPBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(LPBenefitId));
            POSDB.AddInParameter(dbCommand, "LPCardBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(LPCardBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "effectiveFrom", DbType.DateTime, effectiveFrom);
            // IsActive is narrowed to Int16 here as well, matching the insert.
            POSDB.AddInParameter(dbCommand, "ISACTIVE", DbType.Int16, IsActive);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteLPCardBenefit(string cardNumber)
        {
            string procedure = "spDxLPCardBenefitDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "CardNo", DbType.String, CLRToDBValueConverter.ConvertString(cardNumber));
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        /// <summary>
        /// Reads from the v_AuditPlan view with a filter string built by concatenation instead of a
        /// bound parameter. A null parentId becomes an empty string. Single quotes are doubled so
        /// the value stays inside the SQL literal: O'Neil becomes ParentId = 'O''Neil'.
        /// </summary>
        public DataSet GetAuditPlan(string parentId)
        {
            return LoggedGetDataSet("v_AuditPlan", null, new FilterCriteria("ParentId = '" + (parentId ?? string.Empty).Replace("'", "''") + "'"), null);
        }

        public int InsertAuditPlan(string parentId, string auditPlanName, string assortmentType, string auditPlanBasis, string auditPlanMode, int postStock, int isMandatory, DateTime createdOn, out int newId)
        {
            string procedure = "";
            DbCommand dbCommand;

            // The system user id is fetched before the command is built, so a failure in
            // GetSystemUserId stops the method before anything reaches the database.
            int createdById = GetSystemUserId();

            procedure = "spDxAuditPlanIns";
            dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "ParentId", DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            POSDB.AddInParameter(dbCommand, "AuditPlanName", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanName));
            POSDB.AddInParameter(dbCommand, "AssortmentType", DbType.String, CLRToDBValueConverter.ConvertString(assortmentType));
            POSDB.AddInParameter(dbCommand, "AuditPlanBasis", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanBasis));
            POSDB.AddInParameter(dbCommand, "AuditPlanMode", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanMode));
            // postStock and isMandatory are int arguments declared as Int16, so only values in the
            // Int16 range fit the declared type.
            POSDB.AddInParameter(dbCommand, "PostStock", DbType.Int16, postStock);
            POSDB.AddInParameter(dbCommand, "IsMandatory", DbType.Int16, isMandatory);
            POSDB.AddInParameter(dbCommand, "CreatedOn", DbType.DateTime, createdOn);
            POSDB.AddInParameter(dbCommand, "CreatedById", DbType.Int32, createdById);

            // The NewId output must be registered before execution so that the procedure's value
            // can be read back afterwards.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(dbCommand);
            // This read is only meaningful after execution. If NewId comes back as DBNull,
            // ToString yields an empty string and int.Parse throws a FormatException.
            newId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());
            return newId;

        }

        public void UpdateAuditPlan(string parentId, string auditPlanName, string assortmentType, string auditPlanBasis, string auditPlanMode, int postStock, int isMandatory, DateTime lastModifiedOn)
        {
            string procedure = "";
            DbCommand dbCommand;
            int lastModifiedById = GetSystemUserId();

            procedure = "spDxAuditPlanUpd";
            dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "ParentId", DbType.String, CLRToDBValueConverter.ConvertString(parentId));
            POSDB.AddInParameter(dbCommand, "AuditPlanName", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanName));
            POSDB.AddInParameter(dbCommand, "AssortmentType", DbType.String, CLRToDBValueConverter.ConvertString(assortmentType));
            POSDB.AddInParameter(dbCommand, "AuditPlanBasis", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanBasis));
            POSDB.AddInParameter(dbCommand, "AuditPlanMode", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanMode));
            POSDB.AddInParameter(dbCommand, "PostStock", DbType.Int16, postStock);
            POSDB.AddInParameter(dbCommand, "IsMandatory", DbType.Int16, isMandatory);
            // Bound as DbType.Date, whereas CreatedOn in the insert is DbType.DateTime, so the
            // time of day is not part of the declared type for this value.
            POSDB.AddInParameter(dbCommand, "LastModifiedOn", DbType.Date, lastModifiedOn);
            // The modifier id is declared as Int16 here, although the creator id is declared as
            // Int32 on insert, so only user ids within the Int16 range fit this declared type.
            POSDB.AddInParameter(dbCommand, "LastModifiedById", DbType.Int16, lastModifiedById);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteAuditPlanAssortments(string auditPlanParentId)
        {
            string procedure = "spDxAuditPlanAssortmentDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "AuditPlanParentId", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanParentId));

            RunLoggedExecuteNonQuery_Local(dbCommand);

        }

        /// <summary>
        /// Adds one assortment row for an audit plan. The row carries both the numeric plan id, of
        /// the kind InsertAuditPlan returns, and the string parent id, together with the division,
        /// section, department, article, six category values and item id, each passed through
        /// ConvertString.
        /// </summary>
        public void InsertAuditPlanAssortments(int auditPlanId, string auditPlanParentId, string division, string section, string department, string article, string cat1, string cat2, string cat3, string cat4, string cat5, string cat6, string itemId)
        {
            string procedure = "";
            procedure = "spDxAuditPlanAssortmentIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);
            POSDB.AddInParameter(dbCommand, "AuditPlanId", DbType.Int32, auditPlanId);
            POSDB.AddInParameter(dbCommand, "AuditPlanParentId", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanParentId));
            POSDB.AddInParameter(dbCommand, "Division", DbType.String, CLRToDBValueConverter.ConvertString(division));
            POSDB.AddInParameter(dbCommand, "Section", DbType.String, CLRToDBValueConverter.ConvertString(section));
            POSDB.AddInParameter(dbCommand, "Department", DbType.String, CLRToDBValueConverter.ConvertString(department));
            POSDB.AddInParameter(dbCommand, "Article", DbType.String, CLRToDBValueConverter.ConvertString(article));
            POSDB.AddInParameter(dbCommand, "CAT1", DbType.String, CLRToDBValueConverter.ConvertString(cat1));
            POSDB.AddInParameter(dbCommand, "CAT2", DbType.String, CLRToDBValueConverter.ConvertString(cat2));
            POSDB.AddInParameter(dbCommand, "CAT3", DbType.String, CLRToDBValueConverter.ConvertString(cat3));
            POSDB.AddInParameter(dbCommand, "CAT4", DbType.String, CLRToDBValueConverter.ConvertString(cat4));
            POSDB.AddInParameter(dbCommand, "CAT5", DbType.String, CLRToDBValueConverter.ConvertString(cat5));
            POSDB.AddInParameter(dbCommand, "CAT6", DbType.String, CLRToDBValueConverter.ConvertString(cat6));
            POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, CLRToDBValueConverter.ConvertString(itemId));
            // Registers the NewId output just as InsertLPCardBenefit does. The method returns
            // void, so the new assortment id is not passed back to callers.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void DeleteAuditPlan(string auditPlanParentId)
        {
            string procedure = "spDxAuditPlanDel";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);
            POSDB.AddInParameter(dbCommand, "ParentId", DbType.String, CLRToDBValueConverter.ConvertString(auditPlanParentId));
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }

        public void InsertGVLeaves(string GVLeavesId, string GVCategoryName, string GVNo, Int64? seq, 
                                    string GVNoUDF, string GVBookletNo, decimal? value, DateTime? expiresOn, int? validityInDays)
        {
            string procedure = "";

            procedure = "spDxGVLeavesIns";
            DbCommand dbCommand = POSDB.GetStoredProcCommand(procedure);

            POSDB.AddInParameter(dbCommand, "GVLeavesId", DbType.String, CLRToDBValueConverter.ConvertString(GVLeavesId));
            POSDB.AddInParameter(dbCommand, "GVCategoryName", DbType.String, CLRToDBValueConverter.ConvertString(GVCategoryName));
            POSDB.AddInParameter(dbCommand, "GVNo", DbType.String, CLRToDBValueConverter.ConvertString(GVNo));
            POSDB.AddInParameter(dbCommand, "Seq", DbType.Int64, seq);
            POSDB.AddInParameter(dbCommand, "GVNoUDF", DbType.String, CLRToDBValueConverter.ConvertString(GVNoUDF));
            POSDB.AddInParameter(dbCommand, "GVBookletNo", DbType.String, CLRToDBValueConverter.ConvertString(GVBookletNo));
            POSDB.AddInParameter(dbCommand, "Value", DbType.Decimal, value);
            POSDB.AddInParameter(dbCommand, "ExpiresOn", DbType.DateTime, expiresOn);
            // The argument validityInDays is bound to a parameter named ValidityDays, so the C#
            // name and the database name differ.
            POSDB.AddInParameter(dbCommand, "ValidityDays", DbType.Int32, validityInDays);
            
            RunLoggedExecuteNonQuery_Local(dbCommand);
        }
        

  
    }
}
