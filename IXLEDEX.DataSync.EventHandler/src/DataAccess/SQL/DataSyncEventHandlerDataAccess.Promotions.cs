/*
 * Writes policy settings, pivot report layouts, day-settlement parameters and promotion records
 * into the local database through stored procedures on POSDB. Most methods follow one path: a
 * lookup by the record's key picks an insert or an update procedure, depending on whether the
 * first table of the lookup result has any rows. A command is then built for that procedure, named
 * input parameters are attached, and RunLoggedExecuteNonQuery_Local runs it without returning
 * anything. InsertPromoDetail and InsertPromoSlab skip the lookup and always insert, and
 * DeletePolicy runs one fixed procedure. Only UpsertPolicy and UpsertPivotReportLayout bind the
 * class field _systemUserId as the modifying user.
 */
using NPOS.Types.DataSync;
using System;
using VeldeBex;
using VeldeBex.Core;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
namespace IXLEDEX.DataSync.EventHandler.DataAccess.SQL
{
    public partial class DataSyncEventHandlerDataAccess : DataAccessBaseSQL, IDataSyncEventHandlerDataAccess
    {
        /// <summary>
        /// Writes one policy setting keyed by policySettingCode, choosing between the insert and
        /// the update procedure first. The call makes two database round trips: the GetMasterPolicy
        /// lookup, then the chosen procedure.
        /// </summary>
        public void UpsertPolicy(string policyGroup, int groupDisplayOrder, int displayOrder, string policySettingCode, string policySettingName, string description, string dataType, string type,
                                        int maxLength, decimal maxValue, int precision, string validateFromList, int mandatory, string defaultValue, int canChange, int canDelegate, string value, int isExtinct, DateTime lastModifiedOn)
        {
            string procname = "";

            if (GetMasterPolicy(policySettingCode).Tables[0].Rows.Count == 0)
                procname = "spDxMDMasterPolicyIns";
            else
            {
                procname = "spDxMDMasterPolicyUPD";
            }
            // Both procedures receive exactly the same parameter names below, so a parameter added
            // or renamed here must be accepted by the insert and the update procedure alike.
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);

            // Most string inputs pass through CLRToDBValueConverter.ConvertString before binding.
            // Description is the exception and is bound as received.
            POSDB.AddInParameter(cmd, "PolicyGroup", DbType.String, CLRToDBValueConverter.ConvertString(policyGroup));
            POSDB.AddInParameter(cmd, "GroupDisplayOrder", DbType.Int32, groupDisplayOrder);
            POSDB.AddInParameter(cmd, "DisplayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(cmd, "PolicySettingCode", DbType.String, CLRToDBValueConverter.ConvertString(policySettingCode));
            POSDB.AddInParameter(cmd, "PolicySettingName", DbType.String, CLRToDBValueConverter.ConvertString(policySettingName));
            POSDB.AddInParameter(cmd, "Description", DbType.String, description);
            POSDB.AddInParameter(cmd, "DataType", DbType.String, CLRToDBValueConverter.ConvertString(dataType));
            POSDB.AddInParameter(cmd, "MaxLength", DbType.Int32, maxLength);
            POSDB.AddInParameter(cmd, "Precision", DbType.Int32, precision);
            POSDB.AddInParameter(cmd, "ValidateFromList", DbType.String, CLRToDBValueConverter.ConvertString(validateFromList));
            POSDB.AddInParameter(cmd, "Mandatory", DbType.Int32, mandatory);
            POSDB.AddInParameter(cmd, "DefaultValue", DbType.String, CLRToDBValueConverter.ConvertString(defaultValue));
            POSDB.AddInParameter(cmd, "CanChange", DbType.Int32, canChange);
            POSDB.AddInParameter(cmd, "CanDelegate", DbType.Int32, canDelegate);
            POSDB.AddInParameter(cmd, "Value", DbType.String, CLRToDBValueConverter.ConvertString(value));
            POSDB.AddInParameter(cmd, "Type", DbType.String, CLRToDBValueConverter.ConvertString(type));
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(cmd, "MaxValue", DbType.Decimal, maxValue);          
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.Date, lastModifiedOn);
            // The modifying user comes from the class field, not from the caller, so every policy
            // written here is attributed to that one configured id.
            POSDB.AddInParameter(cmd, "LastModifiedById", DbType.Int32, _systemUserId);
            // The method returns no result, so the caller cannot tell from here whether the insert
            // or the update procedure ran.
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        /// <summary>
        /// Writes one pivot report layout keyed by parentLayoutId, using the same
        /// lookup-then-insert-or-update pattern as the policy method.
        /// </summary>
        public void UpsertPivotReportLayout(int parentLayoutId, string subcategory, string layoutName, string layoutData, string pageOrientation, string pageSize,DateTime lastModifiedOn, int showGraph, string chartLayoutData)
        {
            string procName = "";
            DbCommand cmd;

            // The two branches differ only in the procedure name; each adds the same
            // ParentLayoutId parameter. A new key parameter therefore has to be added in both
            // branches, or the command built in the other branch will lack it.
            if (GetParentReportLayout(parentLayoutId).Tables[0].Rows.Count == 0)
            {
                procName = "spDxPivotReportLayoutIns";
                cmd = POSDB.GetStoredProcCommand(procName);                
                POSDB.AddInParameter(cmd, "ParentLayoutId", DbType.Int32, parentLayoutId);       

            }
            else
            {
                procName = "spDxPivotReportLayoutUpd";

                cmd = POSDB.GetStoredProcCommand(procName);
                POSDB.AddInParameter(cmd, "ParentLayoutId", DbType.Int32, parentLayoutId);

            }

            // These parameters are shared by both branches and are appended after ParentLayoutId
            // to whichever command was built.
            POSDB.AddInParameter(cmd, "SubCategory", DbType.String, CLRToDBValueConverter.ConvertString(subcategory));
            POSDB.AddInParameter(cmd, "LayoutName", DbType.String, CLRToDBValueConverter.ConvertString(layoutName));
            POSDB.AddInParameter(cmd, "LayoutData", DbType.String, CLRToDBValueConverter.ConvertString(layoutData));
            POSDB.AddInParameter(cmd, "pageorientation", DbType.String, CLRToDBValueConverter.ConvertString(pageOrientation));
            POSDB.AddInParameter(cmd, "pagesize", DbType.String, CLRToDBValueConverter.ConvertString(pageSize));
            // The modifier id is again taken from _systemUserId rather than from the caller.
            POSDB.AddInParameter(cmd, "lastmodifiedbyid", DbType.Int32, _systemUserId);
            // The timestamp is bound as DbType.DateTime here, so its time of day is carried along
            // with the date.
            POSDB.AddInParameter(cmd, "lastmodifiedon", DbType.DateTime, lastModifiedOn);
            POSDB.AddInParameter(cmd, "ShowGraph", DbType.Int32, showGraph);
            POSDB.AddInParameter(cmd, "ChartLayoutData", DbType.String, CLRToDBValueConverter.ConvertString(chartLayoutData));
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        /// <summary>
        /// Runs one fixed procedure for the given code with no existence lookup. The code is bound
        /// as received, without ConvertString.
        /// </summary>
        public void DeletePolicy(string policySettingCode)
        {
            string procName = "spPolicyCanDelegateUpdDel";

            DbCommand cmd = POSDB.GetStoredProcCommand(procName);
            POSDB.AddInParameter(cmd, "PolicySettingCode", DbType.String, policySettingCode);
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        /// <summary>
        /// Writes one accounting settlement parameter keyed by dayStlmParamACCId. The id is also
        /// passed to both procedures, so an inserted row takes the caller's id rather than one
        /// produced by the database.
        /// </summary>
        public void UpsertAcctParameter(int dayStlmParamACCId, string dayStlmParamACCName, string sign, int displayOrder, int auto, int isMandatory, int isExtinct, DateTime lastmodifiedOn)
        {
            string procname = "";
            if (GetDayStlmAcctParameter(dayStlmParamACCId).Tables[0].Rows.Count == 0)
                procname = "spDxDayStlmParamACCIns"; else
                procname = "spDxDayStlmParamACCUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);
            POSDB.AddInParameter(cmd, "DayStlmParamACCId", DbType.Int32, dayStlmParamACCId);
            POSDB.AddInParameter(cmd, "DayStlmParamACCName", DbType.String, CLRToDBValueConverter.ConvertString(dayStlmParamACCName));
            POSDB.AddInParameter(cmd, "Sign", DbType.String, CLRToDBValueConverter.ConvertString(sign));
            POSDB.AddInParameter(cmd, "displayOrder", DbType.Int32, displayOrder);
            POSDB.AddInParameter(cmd, "auto", DbType.Int32, auto);
            POSDB.AddInParameter(cmd, "isMandatory", DbType.Int32, isMandatory);
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            // No LastModifiedById is bound for this record, unlike the policy and layout writes.
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.Date, lastmodifiedOn);
            RunLoggedExecuteNonQuery_Local(cmd);
        }

        /// <summary>
        /// Writes one non-accounting settlement parameter keyed by dayStlmParamOTHId. It also binds
        /// list values and a validate-list flag alongside the type, length and precision fields.
        /// </summary>
        public void UpsertOTHRParameter(int dayStlmParamOTHId, string dayStlmParamOTHName, string type, int length, int precision , int isMandatory, int isExtinct, string listValues, int validateList, DateTime lastmodifiedOn)
        {
            string procname = "";
            // The lookup follows the same rule as the accounting parameter: zero rows means
            // insert, and anything else means update. The id is passed to either procedure.
            if (GetDayStlmOthrParameter(dayStlmParamOTHId).Tables[0].Rows.Count == 0)
                procname = "spDxDayStlmParamOTHIns"; else
                procname = "spDxDayStlmParamOTHUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);
            POSDB.AddInParameter(cmd, "DayStlmParamOTHId", DbType.Int32, dayStlmParamOTHId);
            POSDB.AddInParameter(cmd, "DayStlmParamOTHName", DbType.String, CLRToDBValueConverter.ConvertString(dayStlmParamOTHName));
            POSDB.AddInParameter(cmd, "Type", DbType.String, CLRToDBValueConverter.ConvertString(type));
            POSDB.AddInParameter(cmd, "Length", DbType.Int32, length);
            POSDB.AddInParameter(cmd, "precision", DbType.Int32, precision);
            POSDB.AddInParameter(cmd, "isMandatory", DbType.Int32, isMandatory);
            POSDB.AddInParameter(cmd, "IsExtinct", DbType.Int32, isExtinct);
            POSDB.AddInParameter(cmd, "ListValues", DbType.String, CLRToDBValueConverter.ConvertString(listValues));
            POSDB.AddInParameter(cmd, "ValidateList", DbType.Int32, validateList);
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.Date, lastmodifiedOn);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Writes one promotion-applicability record keyed by the string promoApplicableId and
        /// linked to promoMasterId. Priority and the four date and time values are nullable and are
        /// handed to AddInParameter as they are.
        /// </summary>
        public void UpsertPromoApplicable(string promoApplicableId, string promoMasterId, int? priority, string activationType, DateTime? startDate ,DateTime? endDate, DateTime? startTime ,DateTime? endTime, string closureComment, string status, DateTime lastmodifiedOn)
        {
            string procname = "";
            // The lookup uses promoApplicableId alone, so the same id with a different
            // promoMasterId updates the existing record instead of adding a new one.
            if (GetPromoApplicable(promoApplicableId).Tables[0].Rows.Count == 0)
                procname = "spDxPromoApplicableIns"; else
                procname = "spDxPromoApplicableUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);
            POSDB.AddInParameter(cmd, "PromoApplicableId", DbType.String, CLRToDBValueConverter.ConvertString(promoApplicableId));
            POSDB.AddInParameter(cmd, "PromoMasterId", DbType.String, CLRToDBValueConverter.ConvertString(promoMasterId));
            POSDB.AddInParameter(cmd, "Priority", DbType.Int32, priority);
            POSDB.AddInParameter(cmd, "ActivationType", DbType.String, CLRToDBValueConverter.ConvertString(activationType));
            // StartDate and EndDate are bound as DbType.Date, while StartTime and EndTime are
            // bound as DbType.DateTime.
            POSDB.AddInParameter(cmd, "StartDate", DbType.Date, startDate);
            POSDB.AddInParameter(cmd, "EndDate", DbType.Date, endDate);
            POSDB.AddInParameter(cmd, "StartTime", DbType.DateTime, startTime);
            POSDB.AddInParameter(cmd, "EndTime", DbType.DateTime, endTime);
            POSDB.AddInParameter(cmd, "ClosureComment", DbType.String, CLRToDBValueConverter.ConvertString(closureComment));
            POSDB.AddInParameter(cmd, "Status", DbType.String, CLRToDBValueConverter.ConvertString(status));
            POSDB.AddInParameter(cmd, "LastModifiedOn", DbType.DateTime, lastmodifiedOn);
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Writes the header of one promotion keyed by promoMasterId. Unlike the other upserts, it
        /// binds neither a modification timestamp nor a modifying user.
        /// </summary>
        public void UpsertPromoMaster(string promoMasterId, string promoNo, string promoName, string description, string type, string buyAssortmentId, string buyAssortmentName, string BuyPoolType, string basis, int forCardHolders, string advtMedia, string category, int chargeTaxExtra, string buyFactorType, string extraChgBasis, decimal? extraChgFactor, string discApportion)
        {
            string procname = "";
            if (GetPromoMasterData(promoMasterId).Tables[0].Rows.Count == 0)
                procname = "spDxPromoMasterIns"; else
                procname = "spDxPromoMasterUpd";
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);
            POSDB.AddInParameter(cmd, "PromoMasterId", DbType.String, CLRToDBValueConverter.ConvertString(promoMasterId));
            POSDB.AddInParameter(cmd, "PromoNo", DbType.String, CLRToDBValueConverter.ConvertString(promoNo));
            POSDB.AddInParameter(cmd, "PromoName", DbType.String, CLRToDBValueConverter.ConvertString(promoName));
            POSDB.AddInParameter(cmd, "Description", DbType.String, CLRToDBValueConverter.ConvertString(description));
            POSDB.AddInParameter(cmd, "Type", DbType.String, CLRToDBValueConverter.ConvertString(type));
            POSDB.AddInParameter(cmd, "BuyAssortmentId", DbType.String, CLRToDBValueConverter.ConvertString(buyAssortmentId));
            POSDB.AddInParameter(cmd, "BuyAssortmentName", DbType.String, CLRToDBValueConverter.ConvertString(buyAssortmentName));
            POSDB.AddInParameter(cmd, "BuyPoolType", DbType.String, CLRToDBValueConverter.ConvertString(BuyPoolType));
            POSDB.AddInParameter(cmd, "Basis", DbType.String, CLRToDBValueConverter.ConvertString(basis));
            POSDB.AddInParameter(cmd, "ForCardHolders", DbType.Int32, forCardHolders);
            POSDB.AddInParameter(cmd, "AdvtMedia", DbType.String, CLRToDBValueConverter.ConvertString(advtMedia));
            POSDB.AddInParameter(cmd, "Category", DbType.String, CLRToDBValueConverter.ConvertString(category));
            POSDB.AddInParameter(cmd, "ChargeTaxExtra", DbType.Int32, chargeTaxExtra);
            POSDB.AddInParameter(cmd, "BuyFactorType", DbType.String, CLRToDBValueConverter.ConvertString(buyFactorType));
            POSDB.AddInParameter(cmd, "ExtraChgBasis", DbType.String, CLRToDBValueConverter.ConvertString(extraChgBasis));
            // ExtraChgFactor is nullable and is bound as DbType.Decimal without conversion.
            POSDB.AddInParameter(cmd, "ExtraChgFactor", DbType.Decimal, extraChgFactor);
            POSDB.AddInParameter(cmd, "DiscApportion", DbType.String, CLRToDBValueConverter.ConvertString(discApportion));
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Adds one benefit line for a promotion with no existence lookup. Each call runs the
        /// insert procedure, so repeating a call with the same promoMasterId and seq asks the
        /// database for a second insert.
        /// </summary>
        public void InsertPromoDetail(string promoMasterId, int seq, string lineBenefit )
        {
            string procname = "";
         
             procname = "spDxPromoDetailIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);
            // promoMasterId is bound here without ConvertString, whereas InsertPromoSlab converts
            // the same value.
            POSDB.AddInParameter(cmd, "PromoMasterId", DbType.String, promoMasterId);
            POSDB.AddInParameter(cmd, "Seq", DbType.Int32, seq);
            POSDB.AddInParameter(cmd, "LineBenefit", DbType.String, CLRToDBValueConverter.ConvertString(lineBenefit));         
            RunLoggedExecuteNonQuery_Local(cmd);
        }
        /// <summary>
        /// Adds one slab row for a promotion. It holds a range, a benefit, voucher texts, an
        /// assortment and a discount, and like InsertPromoDetail it performs no lookup before
        /// inserting.
        /// </summary>
        public void InsertPromoSlab(string promoMasterId, int? simpleFactor, decimal? slabRangeFrom, decimal? slabRangeTo, int? getBenefitCode,  string getBenefitName, string getVoucherName, string getVoucherShortDesc, string getVoucherTextToPrint , int? getFactor , string getMethod, string getPoolType,  string getAssortmentId, string getAssortmentName,  int getAutoInclude,  string discountType,  decimal? discountFactor, string discountPriceBasis)
        {
            string procname = "";
            procname = "spDxPromoSlabIns";
            DbCommand cmd = POSDB.GetStoredProcCommand(procname);
            POSDB.AddInParameter(cmd, "PromoMasterId", DbType.String, CLRToDBValueConverter.ConvertString(promoMasterId));
            // The numeric slab fields are nullable except getAutoInclude, so a caller can leave
            // the factor, the range bounds, the benefit code or the discount factor unset. Those
            // values go to AddInParameter as they are.
            POSDB.AddInParameter(cmd, "SimpleFactor", DbType.Int32, simpleFactor);
            POSDB.AddInParameter(cmd, "SlabRangeFrom", DbType.Decimal, slabRangeFrom);
            POSDB.AddInParameter(cmd, "SlabRangeTo", DbType.Decimal, slabRangeTo);
            POSDB.AddInParameter(cmd, "GetBenefitCode", DbType.Int32, getBenefitCode);
            POSDB.AddInParameter(cmd, "GetBenefitName", DbType.String, CLRToDBValueConverter.ConvertString(getBenefitName));
            POSDB.AddInParameter(cmd, "GetVoucherName", DbType.String, CLRToDBValueConverter.ConvertString(getVoucherName));
            POSDB.AddInParameter(cmd, "GetVoucherShortDesc", DbType.String, CLRToDBValueConverter.ConvertString(getVoucherShortDesc));
            POSDB.AddInParameter(cmd, "GetVoucherTextToPrint", DbType.String, CLRToDBValueConverter.ConvertString(getVoucherTextToPrint));
            POSDB.AddInParameter(cmd, "GetFactor", DbType.Int32, getFactor);
            POSDB.AddInParameter(cmd, "GetMethod", DbType.String, CLRToDBValueConverter.ConvertString(getMethod));
            POSDB.AddInParameter(cmd, "GetPoolType", DbType.String, CLRToDBValueConverter.ConvertString(getPoolType));
            POSDB.AddInParameter(cmd, "GetAssortmentId", DbType.String, CLRToDBValueConverter.ConvertString(getAssortmentId));
            POSDB.AddInParameter(cmd, "GetAssortmentName", DbType.String, CLRToDBValueConverter.ConvertString(getAssortmentName));
            // getAutoInclude is a plain int, so this parameter always receives a value from the
            // caller.
            POSDB.AddInParameter(cmd, "GetAutoInclude", DbType.Int32, getAutoInclude);
            POSDB.AddInParameter(cmd, "DiscountType", DbType.String, CLRToDBValueConverter.ConvertString(discountType));
            POSDB.AddInParameter(cmd, "DiscountFactor", DbType.Decimal, discountFactor);
            POSDB.AddInParameter(cmd, "DiscountPriceBasis", DbType.String, CLRToDBValueConverter.ConvertString(discountPriceBasis));              
            RunLoggedExecuteNonQuery_Local(cmd);
        }
    }
}
