/*
 * Validates a bill date and may log several failures in a single pass. The date must fall no
 * earlier than the store's operation start date and no later than the application's current date.
 * It must also lie inside the AllowBackDatedEntryUpto policy window, and the model's bill date
 * must not be settled. The model comes from the validation target when that target is an
 * IPTCBillModel. Otherwise it comes from a named registration in the Unity container.
 */
using System;
using System.Text;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using IXLEDEX.Globalization;

using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using NPOS.Types.PettyCash;
using VeldeBex.Security;
using VeldeBex.Security.Business;
using NPOS.Types.MyStore;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.PTCBill.Business.Validators
{
    public class DocumentDateValidator : Validator<DateTime>
    {

        public DocumentDateValidator()
            : this(null)
        { }

        public DocumentDateValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        /// <summary>
        /// Each rule logs on its own, so one date can produce several messages.
        /// </summary>
        protected override void DoValidate(DateTime objectToValidate, object currentTarget, string key,
                                           ValidationResults validationResults)
        {
            IPTCBillModel model;

            if (currentTarget is IPTCBillModel)
                model = (currentTarget as IPTCBillModel);
            else
            {
                // Used when validation runs on a target other than the bill model, such as a bare
                // property value.
                model = VeldeBex.Unity.Instance.Resolve<IPTCBillModel>("CurrentPTCBillModelInstance");
            }

            MyStoreInfo storeInfo = MyStoreInfo.Get();
            DateTime operationStartDate = storeInfo.OperationStartDate;
            if (objectToValidate.Date < operationStartDate.Date)
            {
                base.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeLessThanOperationStartDate"), operationStartDate.ToString("dd/MM/yyyy")), currentTarget, key);
            }

            DateTime curSystemDate = AppContext.CurrentDate;
            // The date portion of the value is compared with AppContext.CurrentDate as that value
            // stands.
            if (objectToValidate.Date > curSystemDate)
            {
                base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Generic_DocDate_CannotBeGreaterThanSystemDate"), currentTarget, key);
            }

            // Example: a policy of 3 puts the limit 3 days before the current date. A date 4 days
            // back then gets the "limited" message showing that limit.
            int backDateEntryAllowedInDays = Convert.ToInt32(PolicySettingReader.Read("AllowBackDatedEntryUpto"));
            DateTime backDateLimited = curSystemDate.AddDays(-1 * backDateEntryAllowedInDays);
            if (objectToValidate.Date < backDateLimited.Date)
            {
                // A policy of 0 or less puts the limit at or after today, so any earlier date gets
                // the "blocked" message instead.
                if (backDateEntryAllowedInDays <= 0)
                {
                    base.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryBlocked"), backDateEntryAllowedInDays.ToString()), currentTarget, key);
                }
                else
                {
                    base.LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("Generic_DocDate_BackDateEntryLimited"), backDateLimited.ToString("dd/MM/yyyy")), currentTarget, key);
                }
            }

            // This checks the model's own BillDate through IsPTCBillDateSettled, not
            // objectToValidate.
            if (model.IsPTCBillDateSettled())
            {
                base.LogValidationResult(validationResults, AppContext.ResourceManager.GetString("Generic_DocDate_SettledDateNotAllowed"), currentTarget, key);
            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return string.Format(AppContext.ResourceManager.GetString("GRC_DocDate_Format")); }
        }       
    }
}
