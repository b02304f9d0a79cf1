/*
 * Lets the invoice checks be attached as a validation attribute, creating a new InvoiceValidator
 * for whatever type it marks.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace IXLEDEX.POSBillModification.Business.Validators {
    public class InvoiceValidatorAttribute : ValidatorAttribute {
        protected override Validator DoCreateValidator(Type targetType) {
            return new InvoiceValidator();
        }
    }
}
