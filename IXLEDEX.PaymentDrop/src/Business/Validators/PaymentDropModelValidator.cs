/*
 * Validates a whole PaymentDropBase before it is saved. A zero or negative Amount is rejected, and
 * so is a DocDate earlier than the time the current POS session was opened.
 * PaymentDropValidatorAttribute supplies this validator to the type.
 */
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types.MyStore;
using NPOS.Types.PaymentDrop;
using System;
using System.Globalization;
using System.Text;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.PaymentDrop.Business.Validators
{
    public class PaymentDropModelValidator : Validator<PaymentDropBase>
    {

        /// <summary>
        /// This field is kept between calls on the same validator instance. When no SessionInfo
        /// setting exists, it still holds the value from an earlier call, or null.
        /// </summary>
        DateTime? sessionOpenedOn = null;

        public PaymentDropModelValidator() : this(null)
        {
        }

        public PaymentDropModelValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        protected override string DefaultMessageTemplate
        {
            get { return ("Invalid data. Cannot save."); }
        }


        protected override void DoValidate(PaymentDropBase objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            PaymentDropBase paymentDrop = objectToValidate;

            if (paymentDrop.Amount == 0.00M || paymentDrop.Amount < 0.00M)
                LogValidationResult(validationResults, "Amount should be greater than 0.", currentTarget, key);

            if (AppContext.HasSettings<POSSessionInfo>("SessionInfo"))
                sessionOpenedOn = AppContext.GetSetting<POSSessionInfo>("SessionInfo").OpenedOn;

            // If sessionOpenedOn is null, the lifted comparison is false, so no date error is
            // logged. Any DocDate earlier than the opening time, including an earlier time on the
            // same day, fails.
            if ((paymentDrop.DocDate < sessionOpenedOn))
            {
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanSessionStartDate"),
                                                            currentTarget, key);
            }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }
}
