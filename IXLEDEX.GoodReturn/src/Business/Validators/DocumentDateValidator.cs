/*
 * Validates a good return's document date against store, policy and packet limits. It records
 * every failed rule instead of stopping at the first one. DoValidate uses the validation target
 * when it is an IGoodReturn; otherwise it resolves the named "CurrentGoodReturnModelInstance" from
 * Unity. The date is checked against the store's operation start date, the application's current
 * date, the back-dated entry policy window, settlement of the GRT date and the latest packet date.
 * The attribute lets a field or property be marked so that validation creates this validator.
 */
using System;
using System.Linq;
using System.Text;

using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using VeldeBex;
using VeldeBex.Core;
using System.Globalization;
using VeldeBex.Security.Business;
using NPOS.Types.MyStore;
using NPOS.Types.GoodReturn;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.GoodReturn.Business.Validators
{
    public class DocumentDateValidator : Validator<DateTime>
    {
        public DocumentDateValidator() :
            this(null)
        { }

        public DocumentDateValidator(string messageTemplate) :
            base(messageTemplate, null)
        { }

        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // When the target is not an IGoodReturn, the model registered under this name in the
            // container is used instead.
            IGoodReturn grt = (currentTarget as IGoodReturn) != null ? (IGoodReturn)currentTarget
                : Unity.Instance.Resolve<IGoodReturn>("CurrentGoodReturnModelInstance");

            MyStoreInfo store = MyStoreInfo.Get();
            DateTime systemDate = AppContext.CurrentDate;
            DateTime operationStartDate = store.OperationStartDate;
            int numOfDaysForBackDatedEntry = Convert.ToInt32(PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            // The allowed start date is N days before the system date, where N comes from the
            // "AllowBackDatedEntryUpto" policy. For example, a system date of the 10th with N = 3
            // gives the 7th, so any date before the 7th fails. When N is zero the allowed start
            // equals the system date, and earlier dates get the "blocked" message. A positive N
            // gives the "limited" message, quoting the allowed start date.
            DateTime allowedStartDate = systemDate.AddDays(numOfDaysForBackDatedEntry * -1);

            //Checks if the date entered is less than the system start date for the store
            if (objectToValidate.Date < operationStartDate.Date)
                LogValidationResult(validationResults,
                    string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"),
                        operationStartDate.ToString("dd/MM/yyyy"))
                    , currentTarget, key);

            // The document date cannot be later than the application's current date.
            if (objectToValidate.Date > systemDate)
            {
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeGreaterThanSystemDate"),
                    currentTarget, key);
            }

            //Back dated entry check
            if (objectToValidate.Date < allowedStartDate.Date)
                if (numOfDaysForBackDatedEntry > 0)
                    LogValidationResult(validationResults,
                        string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"), allowedStartDate.ToString("dd/MM/yyyy"))
                        , currentTarget, key);
                else
                    LogValidationResult(validationResults,
                        string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"), numOfDaysForBackDatedEntry)
                        , currentTarget, key);

            //Financial transaction date settlement check
            if (grt.IsGRTDateSettled())
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Generic_DocDate_SettledDateNotAllowed"),
                    currentTarget, key);

            // The packet dates may be unsorted, so the row holding the maximum is selected. The
            // document date may not be earlier than that latest packet date.
            if (grt.GRTPackets.Rows.Count > 0)
            {
                //select the max packet date and validate with that, because packet date column may have dates in unsorted order
                System.Data.DataRow[] maxDateRows = grt.GRTPackets.Select("PacketDate = MAX(PacketDate)");
                if (maxDateRows.Length > 0)
                {
                    DateTime maxPacketDate = DBValueToCLRConverter.ToDateTime(maxDateRows[0]["PacketDate"], systemDate);

                    if (objectToValidate.Date < maxPacketDate.Date)
                        LogValidationResult(validationResults,
                            string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanPacketDate"),
                            maxPacketDate.ToString("dd/MM/yyyy"))
                            , currentTarget, key);
                }
            }
        }

        /// <summary>
        /// Read from the GRT_InvalidDocDate resource.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get { return string.Format(AppContext.ResourceManager.GetString("GRT_InvalidDocDate")); }
        }

        /// <summary>
        /// Fills the template with the validated value as {0} and the key as {1}, using the current
        /// culture.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture, MessageTemplate, objectToValidate, key);
        }
    }

    /// <summary>
    /// Marking a field or property with this attribute makes the validation framework create a
    /// DocumentDateValidator for it. The attribute may be applied more than once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class DocumentDateValidatorAttribute : ValidatorAttribute
    {

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new DocumentDateValidator();
        }
    }
}
