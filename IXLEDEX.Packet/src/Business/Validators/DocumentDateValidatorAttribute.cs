/*
 * Attribute that makes the validation framework create a DocumentDateValidator with its default
 * message for the marked member.
 */
using System;

using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace IXLEDEX.Packet.Business.Validators
{
    public class DocumentDateValidatorAttribute : Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType) { return new DocumentDateValidator(); }
    }
}
