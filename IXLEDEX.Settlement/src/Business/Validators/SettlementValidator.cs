/*
 * Validates a settlement model before it is saved, through the Enterprise Library validation
 * block. The attribute creates the validator, and DoValidate checks only the foot-fall count. A
 * missing foot-fall when policy requires one throws an exception at once and ends validation. A
 * negative foot-fall is only logged as a validation result, so the caller decides what to do with
 * it.
 */
using System;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using NPOS.Types;
using NPOS.Types.Settlement;

namespace IXLEDEX.Settlement.Business.Validators
{
    public class SettlementValidator : Validator<SettlementModel>
    {
        public SettlementValidator() : base(null, null) { }

        protected override void DoValidate(SettlementModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            SettlementModel settlementModel = objectToValidate;

            // The policy value is converted with Convert.ToBoolean, so it must be convertible to
            // true or false. The exception skips the negative check below.
            if (Convert.ToBoolean(PolicySettingReader.Read("FootfallEntryRequired")) &&
                !settlementModel.FootFall.HasValue)
            {
                throw new BLLException(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Settlement_FootfallEntry_Mandatory")));
            }

            // Zero counts as valid; only values below zero are logged.
            if (settlementModel.FootFall.HasValue && settlementModel.FootFall < 0)
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Settlement_Footfall_Negative"), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid settlement data. Cannot save."; }
        }

    }

    public class SettlementValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new SettlementValidator();
        }
    }
}
