/*
 * Checks a whole petty cash bill before saving. A head must be selected and its type must be
 * neither empty nor "A". The amount must be positive. Any reference document date must not come
 * after the bill date. Each failed rule logs its own localized message.
 */
using System;
using System.Text;
using VeldeBex.Core;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using IXLEDEX.Globalization;
using System.Globalization;
using IXLEDEX.PTCBill.Business;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using VeldeBex.Security;
using NPOS.Types.MyStore;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.PTCBill.Business.Validators
{
    public class PTCBillModelValidator : Validator<PTCBillModel>
    {
        public PTCBillModelValidator()
            : this(null) { }

        public PTCBillModelValidator(string messageTemplate): base(messageTemplate, null)
        {
        }

        protected override void DoValidate(PTCBillModel objectToValidate, object currentTarget, string key,
                                   ValidationResults validationResults)
        {

            PTCBillModel m = objectToValidate;

            if (!m.PTCHead.HasValue)
                this.LogValidationResult(validationResults, String.Format( AppContext.ResourceManager.GetString("PTCBill_NoPTCHeadSelected"), AppContext.CurrentDate) , currentTarget, key);

            if ((string.IsNullOrEmpty(m.PTCHeadType)) || (m.PTCHeadType == "A"))
                this.LogValidationResult(validationResults, String.Format( AppContext.ResourceManager.GetString("PTCBill_PTCHeadModeRequired"), AppContext.CurrentDate) , currentTarget, key);

            if (m.Amount <= 0)
                this.LogValidationResult(validationResults, String.Format( AppContext.ResourceManager.GetString("PTCBill_InvalidBillAmt"), AppContext.CurrentDate) , currentTarget, key);

            // A missing reference date passes, and only the date parts are compared.
            if (m.RefDocDate.HasValue && m.RefDocDate.Value.Date > m.BillDate.Date)
                this.LogValidationResult(validationResults, String.Format(AppContext.ResourceManager.GetString("PTCBill_RefDocDate_Invalid")), currentTarget, key);

        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        /// <summary>
        /// The default template has no placeholders, so formatting returns it unchanged.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return string.Format(CultureInfo.CurrentCulture, this.DefaultMessageTemplate, objectToValidate, key);
        }
    }
}
