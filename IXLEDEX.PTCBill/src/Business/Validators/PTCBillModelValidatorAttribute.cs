/*
 * Lets the PTCBillModelValidator attribute on PTCBillModel create the validator that runs the
 * whole-bill checks.
 */
using System;
using VeldeBex.Core;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using IXLEDEX.Globalization;
using IXLEDEX.PTCBill.Business;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace IXLEDEX.PTCBill.Business.Validators
{
    public class PTCBillModelValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new PTCBillModelValidator();
        }
    }
}
