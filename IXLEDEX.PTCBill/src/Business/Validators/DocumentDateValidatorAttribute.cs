/*
 * Attaches DocumentDateValidator to a property, as on PTCBillModel.BillDate.
 */
using System;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace IXLEDEX.PTCBill.Business.Validators
{
    public class DocumentDateValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DocumentDateValidator();
        }
    }
}
