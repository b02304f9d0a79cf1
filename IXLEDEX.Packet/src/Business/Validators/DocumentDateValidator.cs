/*
 * Checks a document date against store and policy limits, and supplies the attribute that attaches
 * PacketValidator to a model. DoValidate runs each check on its own, so one date can log several
 * results. A date fails when it is earlier than the store's operation start date or later than the
 * current application date. It also fails when it is older than the back-dating window from
 * policy, or, for a new packet, when the packet reports its date as settled.
 */
using System;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

using NPOS.Types.Inventory;
using VeldeBex;
using VeldeBex.Security;
using VeldeBex.Security.Business;

namespace IXLEDEX.Packet.Business.Validators
{
    /// <summary>
    /// Applying this attribute makes the validation framework create a PacketValidator for the
    /// target.
    /// </summary>
    public class PacketValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType) { return new PacketValidator(); }
    }

    public class DocumentDateValidator : Validator<DateTime>
    {
        public DocumentDateValidator() : this(null) { }

        public DocumentDateValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            NPOS.Types.Packet.IPacket orderObj;

            //This condition is kept so that existing controls doesn't require modification        
            if (currentTarget is NPOS.Types.GoodReturn.IGoodReturn)
            {
                orderObj = (NPOS.Types.Packet.IPacket)currentTarget;
            }
            else
            {
                // A packet must be registered in the Unity container under the name
                // CurrentPacketModelInstance before validation runs; it drives the IsNew and
                // settled-date checks.
                orderObj = VeldeBex.Unity.Instance.Resolve<NPOS.Types.Packet.IPacket>("CurrentPacketModelInstance");
            }

            NPOS.Types.MyStore.MyStoreInfo store = NPOS.Types.MyStore.MyStoreInfo.Get();
            DateTime operationStartDate = store.OperationStartDate;
            if (objectToValidate.Date < operationStartDate.Date)
            {
                // Dates in messages use a fixed day, month, year pattern rather than the culture's
                // default date format.
                LogValidationResult(validationResults, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"), operationStartDate.ToString("dd/MM/yyyy")), currentTarget, key);
            }

            DateTime currentSysDate = VeldeBex.AppContext.CurrentDate;
            if (objectToValidate.Date > currentSysDate)
            {
                LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeGreaterThanSystemDate"), currentTarget, key);
            }

            // A null setting converts to 0, which leaves no back-dating window.
            int allowBackDatesUpTo = Convert.ToInt32(PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            // With a window of 3 and a current date of the 10th, the limit is the 7th, so the 6th
            // fails with the limited message. With 0, the limit is today, so any earlier date
            // fails with the blocked message.
            DateTime limitDate = currentSysDate.AddDays(-1 * allowBackDatesUpTo);
            if (objectToValidate.Date < limitDate.Date)
            {
                if (allowBackDatesUpTo > 0)
                    LogValidationResult(validationResults, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"), limitDate.ToString("dd/MM/yyyy")), currentTarget, key);
                else
                    LogValidationResult(validationResults, String.Format(VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"), allowBackDatesUpTo.ToString()), currentTarget, key);
            }

            // Existing packets skip the settled-date check; only new ones are tested.
            if (orderObj.IsNew)
            {
                //Validate Entered Date against Date Settled
                if (orderObj.IsPacketDateSettled())
                {
                    LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_DocDate_SettledDateNotAllowed"), currentTarget, key);
                }
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return String.Format(VeldeBex.AppContext.ResourceManager.GetString("Packet_InvalidDocDate")); }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(System.Globalization.CultureInfo.CurrentCulture, this.MessageTemplate, objectToValidate, key);
        }
    }
}
