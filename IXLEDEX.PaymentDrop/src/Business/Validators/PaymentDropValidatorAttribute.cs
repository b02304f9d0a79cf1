/*
 * Provides the attribute that attaches PaymentDropModelValidator, plus a separate date validator
 * and its attribute. DocumentDateValidator rejects a date before the store's operation start date,
 * and a date further back than the AllowBackDatedEntryUpto policy permits. Each error message is a
 * resource string formatted with the limiting date as dd/MM/yyyy.
 */
using System;
using System.Globalization;
using System.Text;
using VeldeBex;
using VeldeBex.Security.Business;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using IXLEDEX.POS.Terminal.Business;
using AppContext = VeldeBex.AppContext;


namespace IXLEDEX.PaymentDrop.Business.Validators
{
    public class PaymentDropValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// targetType is ignored; every call returns a new model validator with the default message
        /// template.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new PaymentDropModelValidator();
        }

    }

    public class DocumentDateValidator : Validator<System.DateTime>
    {

        DateTime? sessionOpenedOn = null;

        public DocumentDateValidator() : this(null)
        {
        }

        public DocumentDateValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }
        /// <summary>
        /// The target is taken from currentTarget when it implements IPaymentDrop. Otherwise it is
        /// resolved from Unity under the name "CurrentPayInOutModelInstance".
        /// </summary>
        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            NPOS.Types.PaymentDrop.IPaymentDrop payinout;
            if (currentTarget is NPOS.Types.PaymentDrop.IPaymentDrop)
                payinout = (NPOS.Types.PaymentDrop.IPaymentDrop)currentTarget;
            else
            {
                payinout = Unity.Instance.Resolve<NPOS.Types.PaymentDrop.IPaymentDrop>("CurrentPayInOutModelInstance");
            }

            // check of not earlier than store operation start date
            NPOS.Types.MyStore.MyStoreInfo myStore = NPOS.Types.MyStore.MyStoreInfo.Get();
            DateTime opStartDate = myStore.OperationStartDate;
            // Only the date parts are compared, so any time on the operation start day passes.
            if (objectToValidate.Date < opStartDate.Date)
                LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"),
                                                                opStartDate.ToString("dd/MM/yyyy")),
                                                                currentTarget, key);

            // check for backdated entry not permitted.
            DateTime serverDate = AppContext.CurrentDate;
            // The policy value is the number of days back allowed from the server date. With 3,
            // the minimum date is three days before the server date, and an earlier date gets the
            // "limited" message. With 0, the minimum is the server date itself, and any earlier
            // date gets the "blocked" message.
            int allowedBackDays = Convert.ToInt32(PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            DateTime minAllowedBillDate = serverDate.AddDays(-1 * allowedBackDays);
            if (objectToValidate.Date < minAllowedBillDate.Date)
            {
                if (allowedBackDays > 0)
                    LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"),
                                                                minAllowedBillDate.ToString("dd/MM/yyyy")),
                                                                currentTarget, key);
                else
                    LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"),
                                                                minAllowedBillDate.ToString("dd/MM/yyyy")),
                                                                currentTarget, key);
            }

            return;
        }

        /// <summary>
        /// The default template is the "STF_DocDate_Format" resource string; string.Format with no
        /// arguments returns that string unchanged.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return string.Format(AppContext.ResourceManager.GetString("STF_DocDate_Format")); }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // MessageTemplate is the one given to the constructor, or the default above. The value
            // being checked and the key fill placeholders {0} and {1}.
            return string.Format(CultureInfo.CurrentCulture, this.MessageTemplate, objectToValidate, key);
        }
    }
    public class DocumentDateValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            // A new DocumentDateValidator with the default template is created for each request,
            // whatever the target type.
            return new DocumentDateValidator();
        }

    }
}
