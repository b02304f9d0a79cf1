/*
 * Checks a whole transfer model before saving. A new document needs a numbering scheme, and both
 * stock points must be set and must differ. There must be at least one item line, and no item may
 * be in a stock count that is in progress. All checks run and each failure logs its own result.
 * The attribute lets Enterprise Library validation create this validator for a decorated member.
 */
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using NPOS.Types.Inventory;
using NPOS.Types.StockPointTransfer;
using System;
using System.Globalization;

namespace IXLEDEX.StockPointTransfer.Business.Validators
{
    public class StockPointTransferValidatorAttribute : ValidatorAttribute
    {
        /// <summary>
        /// The target type is ignored.
        /// </summary>
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new StockPointTransferValidator();
        }
    }

    public class StockPointTransferValidator : Validator<StockPointTransferModel>
    {
        public StockPointTransferValidator()
            : this(null)
        {
        }

        public StockPointTransferValidator(string messageTemplate)
            : base(messageTemplate, null)
        {
        }

        protected override void DoValidate(StockPointTransferModel objectToValidate,
          object currentTarget, string key, ValidationResults validationResults)
        {

            StockPointTransferModel item = objectToValidate;
            // Only new documents need a numbering scheme; existing documents skip this check.
            if (item.IsNew && string.IsNullOrEmpty(item.CurrentDocNumberingScheme))
            {
                base.LogValidationResult(validationResults,
                    VeldeBex.AppContext.ResourceManager.GetString("STF_DocSchemeRequired"),
                    currentTarget, key);
            }

            // A missing source, a missing destination, or both produce a single message.
            if (!item.STFFromStockPoint.HasValue ||  !item.STFToStockPoint.HasValue)
            {
                // Stock points not specified
                base.LogValidationResult(validationResults,
                    VeldeBex.AppContext.ResourceManager.GetString("STF_StockPointRequire"),
                    currentTarget, key);
            }

            // Runs only when both are set, so a missing stock point is not also reported as a
            // same-point transfer.
            if (item.STFFromStockPoint.HasValue && item.STFToStockPoint.HasValue) 
            {
                // Compares by StockPointId, so two separate objects for the same stock point still
                // fail.
                if (item.STFFromStockPoint.StockPointId == item.STFToStockPoint.StockPointId)
                {
                    // Invalid trasfer stockpoint
                    base.LogValidationResult(validationResults,
                        VeldeBex.AppContext.ResourceManager.GetString("STF_InvalidTransferStockPoint"),
                        currentTarget, key);
                }
            }

            if (item.STFItems.Count <= 0)
            {
                // No items to save
                base.LogValidationResult(validationResults,
                    VeldeBex.AppContext.ResourceManager.GetString("STF_NoItemsToSave"),
                    currentTarget, key);
            }

            // The model performs the stock-count lookup itself; the validator only logs its
            // answer.
            bool isItemInStockCounting = item.IsItemExsistsInStockCounting();
            if (isItemInStockCounting)
                base.LogValidationResult(validationResults,
                    VeldeBex.AppContext.ResourceManager.GetString("Generic_StockCountingProgress"),
                    currentTarget, key);
        }

            /// <summary>
            /// Gets the default message template.
            /// </summary>
            /// <value>The default message template.</value>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return "Invalid data. Cannot save.";
            }
        }

        protected override string GetMessage(object objectToValidate, string key)
        {
            // Formats DefaultMessageTemplate directly, so a template passed to the constructor
            // does not change this text. The fixed template has no placeholders, so the value and
            // key never appear in it.
            return string.Format(CultureInfo.CurrentCulture, DefaultMessageTemplate, objectToValidate, key);
        }
    }
}
