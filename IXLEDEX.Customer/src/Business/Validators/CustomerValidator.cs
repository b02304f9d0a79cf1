/*
 * Checks a customer record against business rules and adds one error result for each rule it
 * breaks, so a single pass can report many problems. It checks mobile uniqueness and length, the
 * membership number, names and the ISD selection, then the anniversary and birth dates, the PAN,
 * the GSTIN with its date and state, and the email address. Uniqueness, name, membership and
 * length checks are delegated to methods on the model itself, which return their messages through
 * out parameters. Errors are collected into the caller's results object and never thrown.
 */
using IXLEDEX.Common;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System;
using System.Text.RegularExpressions;
using System.Text;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.Customer.Business.Validators
{
    /// <summary>
    /// Validator for the customer model; the attribute in this namespace creates a new instance of
    /// it from DoCreateValidator.
    /// </summary>
    internal class CustomerValidator : Validator<CustomerModel>
    {
        /// <summary>
        /// Passing a null message template and tag makes the base validator fall back to
        /// DefaultMessageTemplate for its message.
        /// </summary>
        public CustomerValidator()
            : base(null, null)
        { }

        /// <summary>
        /// No check returns early, so every rule is evaluated and each failure adds its own result.
        /// </summary>
        protected override void DoValidate(CustomerModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            string message = "";
            string length = "";
            ValidationResult val;
            // Lower bound shared by the anniversary, birth and GST dates; the "dd-MMM-yyyy" format
            // shows it as something like 01-Jan-1900.
            DateTime minDate = new DateTime(1900, 01, 01);
            CustomerModel model = objectToValidate;

            // A return of 0 means the two strings are equal, and two nulls also count as equal.
            // The uniqueness lookup runs only when the mobile differs from the value captured at
            // load, so resaving an unchanged customer skips it.
            if (String.Compare(model.Mobile, model._loadedMobile) != 0)
            {
                if (!model.IsMobileNumberUnique(model.Mobile, model.CustomerId.ToString(), out message))
                {
                    val = new ValidationResult(message, currentTarget, key, "ERROR", this);
                    validationResults.AddResult(val);
                }
            }
            // An empty string counts as missing, just like null.
            if (model.IsMembershipNumberMandatory() && string.IsNullOrEmpty(model.MembershipNumber))
            {
                val = new ValidationResult("Membership number is mandatory.", currentTarget, key, "ERROR", this);
                validationResults.AddResult(val);
            }
            if (!model.IsValidName(model.CustomerFName, "first name", out message))
            {
                val = new ValidationResult(message, currentTarget, key, "ERROR", this);
                validationResults.AddResult(val);
            }
            if (!model.IsValidName(model.CustomerLName, "last name", out message))
            {
                val = new ValidationResult(message, currentTarget, key, "ERROR", this);
                validationResults.AddResult(val);
            }

            if (!model.ISDId.HasValue)
            {
                val = new ValidationResult("ISD selection is mandatory.", currentTarget, key, "ERROR", this);
                validationResults.AddResult(val);
            }

            if (!model.IsMobileNumberLengthValid(model.ISDId, model.Mobile, model.CustomerId, out message, out length))
            {
                // The allowed lengths come back comma-separated, so "10,12" is shown to the user
                // as "10 or 12".
                string NLength = length.Replace(",", " or ");
                val = new ValidationResult("Mobile no length is not valid as per ISD code. Length should be = " + NLength, currentTarget, key, "ERROR", this);
                validationResults.AddResult(val);
            }


            if (model.DOA != null)
            {
                if (model.DOA.Value < minDate)
                {
                    message = "";
                    message = string.Format("Anniversary date should not be before {0}.", minDate.ToString("dd-MMM-yyyy"));
                    // Unlike the checks above, date, GST and email results use this validator as
                    // the target, with an empty key and a null validator.
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
                // A negative result means the anniversary is later than the application's current
                // date. Equal values pass, and the time portion takes part in the comparison.
                if (DateTime.Compare(AppContext.CurrentDate, model.DOA.Value) < 0)
                {
                    message = "";
                    message = "Anniversary date should not be greater than the current date .";
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
            }
            if (model.DOB != null)
            {
                if (model.DOB.Value < minDate)
                {
                    message = "";
                    message = string.Format("Birth date should not be before {0}.", minDate.ToString("dd-MMM-yyyy"));
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
                if (DateTime.Compare(AppContext.CurrentDate, model.DOB.Value) < 0)
                {
                    message = "";
                    message = "Birth date should not be greater than the current date .";
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
            }
            if (model.DOA != null && model.DOB != null)
            {
                // Only an anniversary strictly earlier than the birth date is flagged, so the same
                // day is allowed.
                if (DateTime.Compare(model.DOA.Value, model.DOB.Value) < 0)
                {
                    message = "";
                    message = "Anniversary date should be greater than the date of birth .";
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
            }

            if (!String.IsNullOrEmpty(model.PAN))
            {
                // The pattern needs five uppercase letters, four digits and one uppercase letter,
                // for example ABCDE1234F. Lowercase input fails because the match is
                // case-sensitive. Any other length gets the same format message.
                if (model.PAN.Length == 10)
                {
                    if (!Regex.Match(model.PAN, @"^[A-Z]{5}\d{4}[A-Z]{1}$").Success)
                        LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Customer_PAN_Format"), currentTarget, key);
                }
                else
                {
                    LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Customer_PAN_Format"), currentTarget, key);
                }
            }
            // A GST date is accepted only alongside a GSTIN.
            if (String.IsNullOrEmpty(model.GSTIN))
            {
                if (model.GSTDate != null)
                {
                    message = "";
                    message = "GST date is invalid when GST Identification number is not provided.";
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
            }
            else
            {

                // The first accepted shape is 2 digits, 5 letters, 4 digits, 1 letter and 3
                // letters or digits. The second is 4 digits, 3 letters, 5 digits and 3 letters or
                // digits. Both are anchored at each end.
                if (Regex.Match(model.GSTIN, @"^\d{2}[A-Z]{5}\d{4}[A-Z]{1}[A-Z0-9]{3}$").Success || Regex.Match(model.GSTIN, @"^\d{4}[A-Z]{3}\d{5}[A-Z0-9]{3}$").Success)
                {
                    //check gst date not less than 1900
                    if (model.GSTDate != null)
                    {
                        if (model.GSTDate.Value < minDate)
                        {
                            message = "";
                            message = string.Format("GST date should not be before {0}.", minDate.ToString("dd-MMM-yyyy"));
                            validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                        }
                    }
                    // gstin first two digit should be selected as state
                    var gstid = model.GSTIN.Substring(0, 2);
                    // The first two characters of the GSTIN must equal the selected state's code.
                    // An empty state name is reported without reading the state object, because
                    // the || operator stops at the first true test.
                    if (String.IsNullOrEmpty(model.GSTStateName) || gstid != model.GSTState.GSTStateCode)
                    {
                        message = "";
                        message = "GST Identification No. should match with the state populated/selected in GST State.";
                        validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                    }
                    // A state marked extinct is reported on top of any mismatch error.
                    if (model.GSTState.IsExtinct)
                    {
                        message = "";
                        message = "Unable to determine State as per the inputted GSTIN Number. State Code is invalid.";
                        validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                    }
                    // gstin should have exact 15 characters
                    if (!(model.GSTIN.Length == 15))
                    {
                        message = "";
                        message = "GST Identification No. should be of exact 15 digits.";
                        validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                    }
                }
                else
                {
                    // The entered GSTIN is passed to string.Format as an argument of the message
                    // text.
                    message = string.Format("GST Identification number {0} is invalid as per the Government prescribed format", model.GSTIN);
                    // When neither shape matches, only this message is added, and the GST date and
                    // state checks are skipped.
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
            }

            // Email is optional; only a non-empty value is checked. The pattern lists lowercase
            // letters and is matched ignoring case.
            if (!string.IsNullOrEmpty(model.Email))
            {
                message = "";
                // The local part is either quoted or a run of dot-separated characters with no two
                // dots in a row, and it must end in a letter, digit or underscore before the @.
                // The domain is either a bracketed dotted-number literal or labels ending in a
                // final part of 2 to 24 characters.
                string pattern = @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$";
                Regex reg = new Regex(pattern, RegexOptions.IgnoreCase);
                if (!reg.IsMatch(model.Email))
                {
                    message = string.Format("Email address not in proper format.");
                    validationResults.AddResult(new ValidationResult(message, this, "", "ERROR", null));
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            // The message template is read from the application resources each time it is
            // requested.
            get { return AppContext.ResourceManager.GetString("CustomerValidator_DefaultMessage"); }
        }
    }
}
