/*
 * Validates a customer record before it is saved. It checks a unique name, a unique mobile number
 * once the number has changed, a membership number when one is required, an ISD code, mobile
 * length for that code, birth and anniversary dates, PAN, GSTIN with its date and state, and email
 * format. Every check runs: nothing throws and nothing returns early. The duplicate name result is
 * tagged "WARNING" and can be suppressed through IgnoreWarnings. The others are tagged "ERROR" or
 * logged through LogValidationResult. The GST and email results are added with the validator as
 * target and an empty key, instead of currentTarget and key.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using VeldeBex;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.POS.Invoice.Business.Validators
{
    public class POSCustomerValidator : Validator<POSCustomer>
    {
        /// <summary>
        /// Both the message template and the tag passed to the base class are null.
        /// </summary>
        public POSCustomerValidator() : base(null, null) {}

        protected override void DoValidate(POSCustomer objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            string warnings = "";
            string errors = "";

            ValidationResult result;
            // Dates before this lower bound are rejected, and the bound itself is accepted.
            DateTime minDate = new DateTime(1900, 1, 1);
            POSCustomer customer = objectToValidate;

            // Do name unique checking.
            if (customer.IsNameUnique(customer.CustomerId) == false)
            {
                // A duplicate name is only a warning, and it is left out entirely when the
                // customer has IgnoreWarnings set.
                if (customer.IgnoreWarnings == false)
                {
                    result = new ValidationResult
                        (AppContext.ResourceManager.GetString("Customer_Name_Duplicate")
                        , currentTarget, key, "WARNING", this);

                    validationResults.AddResult(result);
                }
            }


            // Do loyalty mobile unique checking, only if the number is changed
            if (string.Compare(customer.Mobile, customer._loadedMobile) != 0)
            {

                // The out text from the uniqueness check becomes the error message itself.
                if (customer.IsMobileNumberUnique(customer.Mobile, customer.CustomerId, out warnings) == false)
                {
                    result = new ValidationResult
                        (warnings, currentTarget, key, "ERROR", this);

                    validationResults.AddResult(result);
                }
            }


            if (customer.IsMembershipNumberMandatory() && string.IsNullOrEmpty(customer.MembershipNumber))
            {
                result = new ValidationResult
                    ("Membership number is mandatory."
                    , currentTarget, key, "ERROR", this);

                validationResults.AddResult(result);
            }

            if (customer.ISDId.HasValue == false)
            {
                result = new ValidationResult
                    ("ISD code selection is mandatory."
                    , currentTarget, key, "ERROR", this);

                validationResults.AddResult(result);
            }

            if (customer.IsMobileNumberLengthValid(customer.ISDId, customer.Mobile, customer.CustomerId, out warnings, out errors) == false)
            {
                // The out list of allowed lengths is made readable, so a list such as "10,12"
                // reads "10 or 12".
                string errors2 = errors.Replace(",", " or ");
                result = new ValidationResult
                    ("Mobile no length is not valid as per ISD code. Length should be = " + errors2
                    , currentTarget, key, "ERROR", this);

                validationResults.AddResult(result);
            }

            if (customer.DOA != null && customer.DOB != null)
            {
                // Equal dates also fail, so DOA must be strictly after DOB.
                if (customer.DOA <= customer.DOB)
                {
                    LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Invoice_DOBGreaterthanDOA"), currentTarget, key);
                }
            }

            // DOA
            if (customer.DOA != null)
            {
                if (customer.DOA < minDate)
                {
                    result = new ValidationResult
                        (string.Format("Anniversary date should not be before {0}.", minDate.ToString("dd-MMM-yyyy"))
                        , currentTarget, key, "ERROR", this);

                    validationResults.AddResult(result);
                }

                // Only a date after the current day fails. The current day itself passes.
                if (customer.DOA > AppContext.CurrentDate.Date)
                {
                    LogValidationResult(validationResults,
                        AppContext.ResourceManager.GetString("Invoice_DOAGreaterThanCurrentDate"),
                        currentTarget, key);
                }
            }

            // DOB
            if (customer.DOB != null)
            {
                if (customer.DOB < minDate)
                {
                    result = new ValidationResult
                        (string.Format("Birth date should not be before {0}.", minDate.ToString("dd-MMM-yyyy"))
                        , currentTarget, key, "ERROR", this);

                    validationResults.AddResult(result);
                }

                if (customer.DOB > AppContext.CurrentDate.Date)
                {
                    LogValidationResult(validationResults,
                        AppContext.ResourceManager.GetString("Invoice_DOBGreaterThanSysDate"),
                        currentTarget, key);
                }
            }

            // PAN Number
            if (!string.IsNullOrEmpty(customer.PAN))
            {
                // A PAN passes only at exactly ten characters, as five uppercase letters, four
                // digits and one uppercase letter. No ignore-case option is given, so lowercase
                // letters fail. Any other length gets the same message.
                if (customer.PAN.Length == 10)
                {
                    if (!Regex.Match(customer.PAN, @"^[A-Z]{5}\d{4}[A-Z]{1}$").Success)
                        LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Customer_PAN_Format"), currentTarget, key);
                }
                else
                {
                    LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Customer_PAN_Format"), currentTarget, key);
                } 
            }

            // GST
            if (string.IsNullOrEmpty(customer.GSTIN))
            {
                // A GST date without a GSTIN is an error.
                if (customer.GSTDate != null)
                {
                    warnings = "";
                    warnings = string.Format("GST date is invalid when GST Identification number is not provided.");

                    validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                }
            }
            else
            {
                // Either pattern accepts exactly fifteen characters in uppercase letters and
                // digits. The first one starts with two digits and five letters, and the second
                // with four digits and three letters.
                if (Regex.Match(customer.GSTIN, @"^\d{2}[A-Z]{5}\d{4}[A-Z]{1}[A-Z0-9]{3}$").Success ||
                    Regex.Match(customer.GSTIN, @"^\d{4}[A-Z]{3}\d{5}[A-Z0-9]{3}$").Success)
                {
                    if (customer.GSTDate != null)
                    {
                        if (customer.GSTDate < minDate)
                        {
                            warnings = "";
                            warnings = string.Format("GST date should not be before {0}.", minDate.ToString("dd-MMM-yyyy"));

                            validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                        }
                    }

                    // State code vs GST state check
                    string stateCode = customer.GSTIN.Substring(0, 2);

                    if (string.IsNullOrEmpty(customer.GSTStateName) || stateCode != customer.GSTState.GSTStateCode)
                    {
                        warnings = "";
                        warnings = string.Format("GST Identification No. should match with the state populated/selected in GST State.");

                        validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                    }

                    // State code is for extinct state
                    if (customer.GSTState.IsExtinct)
                    {
                        warnings = "";
                        warnings = string.Format("Unable to determine State as per the inputted GSTIN Number. State Code is invalid.");

                        validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                    }

                    if (customer.GSTIN.Length != 15)
                    {
                        warnings = "";
                        warnings = string.Format("GST Identification No. should be of exact 15 digits.");

                        validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                    }
                }
                else
                {
                    warnings = string.Format("GST Identification number {0} is invalid as per the Government prescribed format", customer.GSTIN);

                    validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                } 
            }

            // Email validations
            if (!string.IsNullOrEmpty(customer.Email))
            {
                warnings = "";
                // The pattern is applied ignoring case. The domain part is dot-separated labels
                // with a final label of 2 to 24 characters, or a bracketed dotted IPv4 address.
                string pattern = @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";
                // The expression is built again on every call that has an email.
                Regex rEMail = new Regex(pattern, RegexOptions.IgnoreCase);
                if (!rEMail.IsMatch(customer.Email))
                {
                    warnings = string.Format("Email address not in proper format.");

                    validationResults.AddResult(new ValidationResult(warnings, this, "", "ERROR", null));
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            // Read from the resource manager each time it is accessed.
            get { return AppContext.ResourceManager.GetString("CustomerValidator_DefaultMessage"); }
        }

    }

    public class POSCustomerValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // Every call returns a new validator, whatever the target type.
            return new POSCustomerValidator();
        }
    }

}
