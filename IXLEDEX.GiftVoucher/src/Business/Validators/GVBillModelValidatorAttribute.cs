/*
 * Lets GVBillModelValidator be attached as an attribute. Each DoCreateValidator call returns a new
 * validator with the default template, whatever the target type.
 */
namespace IXLEDEX.GiftVoucher.Business.Validators
{
    using System;

    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
    using NPOS.Types.GiftVoucher;

    public class GVBillModelValidatorAttribute : ValidatorAttribute
    {        
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new GVBillModelValidator();
        }
    }
}
