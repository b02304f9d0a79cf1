using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;

namespace IXLEDEX.Customer.Business.Validators
{
    /// <summary>
    /// Specifies that the target class will be validated by <see cref="CustomerValidator"/>.
    /// </summary>
    public class CustomerValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// Returns the client <see cref ="IXLEDEX.Customer.Business.Validators.CustomerValidator" /> defined in the attribute.
        /// </summary>
        /// <param name="targetType">The type of the property or stored class that is to be validated.</param>
        /// <returns>The client <see cref="Validator"/>.</returns>
        protected override Validator DoCreateValidator(Type targetType)
        {
            // A new validator is built for each request; it holds no state between validations.
            return new CustomerValidator();
        }
    }
}
