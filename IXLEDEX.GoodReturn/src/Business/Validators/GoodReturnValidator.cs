/*
 * Checks a whole GoodReturnModel before it is saved. It covers required header values, presence of
 * items, a non-negative net amount, consistency between the return rate basis and the price list,
 * mandatory user-defined fields, store GST setup and e-way bill details. Most failures are added
 * to the validation results, so all problems are reported together. A store without document
 * scheme 1000000 instead throws BLLException, which ends validation before the e-way bill checks
 * run. Store and document-scheme data are read through data access resolved from Unity on each
 * call.
 */
using System;
using System.Linq;
using System.Text;

using Microsoft.Practices.Unity;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.GoodReturn;
using System.Globalization;
using System.Data;
using NPOS.Types.MyStore;
using VeldeBex.Security.Business;
using NPOS.Types.ItemMaster;
using System.Text.RegularExpressions;
using NPOS.Types.DocNumberingScheme;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.GoodReturn.Business.Validators
{
    public class GoodReturnValidator : Validator<GoodReturnModel>
    {
        public GoodReturnValidator() :
            this(null)
        { }

        public GoodReturnValidator(string messageTemplate) :
            base(messageTemplate, null)
        { }

        protected override void DoValidate(GoodReturnModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            GoodReturnModel grt = objectToValidate;

            // Replenishment source, stock point and return reason are always required. A document
            // numbering scheme is required only for a new return.
            if (!grt.ReplenishmentSource.HasValue)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_ReplSourceRequire"), currentTarget, key);

            if (grt.IsNew && string.IsNullOrEmpty(grt.CurrentDocNumberingScheme))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRC_DocSchemeRequired"), currentTarget, key);

            if (!grt.FromStockPoint.HasValue)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_StockPointRequire"), currentTarget, key);

            if (!grt.ReturnReason.HasValue)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_ReasonRequire"), currentTarget, key);

            // A return with no item rows cannot be saved.
            if (!(grt.GRTItems.Count > 0))
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_NoItemsToSave"), currentTarget, key);

            if (grt.NetAmount < decimal.Zero)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_NetAmtNegative"), currentTarget, key);

            // Bases "L" and "N" must have no price list, and basis "P" must have one. Other bases
            // are not checked against the price list.
            if ((grt.ReturnRateBasis == "L" || grt.ReturnRateBasis == "N") && grt.ReturnPriceListId.HasValue)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_PriceListNotAllowed"), currentTarget, key);

            if (grt.ReturnRateBasis == "P" && !grt.ReturnPriceListId.HasValue)
                LogValidationResult(validationResults, AppContext.ResourceManager.GetString("GRT_NoPriceListFound"), currentTarget, key);

            // This failure message is a literal string rather than a resource.
            if (grt.IsUDFEntryRequired())
                LogValidationResult(validationResults, "One or more mandatory user defined field entry is required. Cannot proceed.", currentTarget, key);

            Logger.LogToFile("Checking if Store.SiteDocIn is null and bill date is >= '1st July,2017'...");
            IMyStoreDataAccess dalMyStore = Unity.Instance.Resolve<IMyStoreDataAccess>();
            // Only the SiteDocIN column is read, and only the first row is examined.
            DataSet dsSite = dalMyStore.GetMyStore(new ColumnList("SiteDocIN"), null, null);
            if (dsSite.Tables[0].Rows.Count > 0)
            {
                string IsSiteDocIn = DBValueToCLRConverter.ToString(dsSite.Tables[0].Rows[0]["SiteDocIN"], "");
                // The cutoff is compared with the machine's current date, not the document date.
                // Once that date is reached, an empty or null SiteDocIN adds a validation failure.
                DateTime BillDateAfterJun2017 = DateTime.ParseExact("20170701", "yyyyMMdd", CultureInfo.InvariantCulture);

                if (System.DateTime.Today.Date >= BillDateAfterJun2017)
                {
                    if (string.IsNullOrEmpty(IsSiteDocIn))
                    {
                        Logger.LogToFile("'SiteDocIN' can not be null from 1st July, 2017 for GST implementation.");
                        string Message = "'SiteDocIN' can not be null from 1st July, 2017 for GST implementation.";

                        LogValidationResult(validationResults, Message, currentTarget, key);
                    }
                }
            }

            //Check for DocSchemeId 1000000
            Logger.LogToFile("Checking if DocSchemeId '1000000' is present at store...");
            // Only the DocSchemeId column of the schemes is needed.
            IDocNumberingSchemeDataAccess dalDocNumberingScheme = Unity.Instance.Resolve<IDocNumberingSchemeDataAccess>();
            DataSet dsDocNumberingScheme = dalDocNumberingScheme.GetDocSchemes(new ColumnList("DocSchemeId"), null, null);

            // The check runs only when the store has at least one scheme. If scheme 1000000 is
            // among none of them, validation stops with an exception instead of a logged result.
            if (dsDocNumberingScheme.Tables[0].Rows.Count > 0)
            {
                if (dsDocNumberingScheme.Tables[0].Select("DocSchemeId = '1000000'").Length == 0)
                {
                    Logger.LogToFile("DocSchemeId '1000000' is mandatory from 1st July, 2017 for GST implementation.");
                    string MessageDocSchemeId1000000IsMandatory = "DocSchemeId '1000000' is mandatory from 1st July, 2017 for GST implementation.";

                    throw new BLLException(MessageDocSchemeId1000000IsMandatory);
                }
            }

            // E-way bill details validation
            if (!string.IsNullOrEmpty(grt.EWayBillNo) || grt.EWayGeneratedOn.HasValue || grt.EWayValidUpto.HasValue)
            {
                // E-way bill details are all or nothing. For example, a bill number entered
                // without its generated-on and valid-upto dates triggers this message.
                if (!(!string.IsNullOrEmpty(grt.EWayBillNo) && grt.EWayGeneratedOn.HasValue && grt.EWayValidUpto.HasValue))
                {
                    string MessageEnterEwaySurrogate = "Please complete e-way bill details entry. E-way bill number, generated on & valid upto is mandatory if any of the e-way bill information is provided.";
                    LogValidationResult(validationResults, MessageEnterEwaySurrogate, currentTarget, key);
                }
            }

            // A valid-upto earlier than generated-on fails; equal dates pass.
            if (grt.EWayValidUpto.HasValue && grt.EWayGeneratedOn.HasValue)
            {
                if (DateTime.Compare(grt.EWayValidUpto.Value, grt.EWayGeneratedOn.Value) < 0)
                {
                    string MessageEWayValidUpTo = "E-way valid upto cannot be less than E-way Generated on.";
                    LogValidationResult(validationResults, MessageEWayValidUpTo, currentTarget, key);
                }
            }

            // The pattern accepts only ASCII letters and digits, so spaces or hyphens fail. An
            // empty value never reaches this point.
            if (!string.IsNullOrEmpty(grt.EWayBillNo))
            {
                Regex Result = new Regex("^[a-zA-Z0-9]*$");
                if (!Result.IsMatch(grt.EWayBillNo))
                    LogValidationResult(validationResults, "Only alphanumeric characters are allowed in E-Way Bill Number.", currentTarget, key);

            }
        }

        protected override string DefaultMessageTemplate
        {
            get { return "Invalid data. Cannot save."; }
        }

        /// <summary>
        /// Builds the message from DefaultMessageTemplate, passing the value as {0} and the key as
        /// {1}.
        /// </summary>
        protected override string GetMessage(object objectToValidate, string key)
        {
            return String.Format(CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }

    /// <summary>
    /// Unlike the date attribute, this one can also be placed on a class, and it may be applied
    /// more than once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class GoodReturnValidatorAttribute : ValidatorAttribute
    {

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new GoodReturnValidator();
        }
    }
}
