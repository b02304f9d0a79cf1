/*
 * Checks a good receive model as a whole before it is saved. Each rule is tested on its own and
 * logs its own resource message, with no early return, so one call can report several failures.
 * The attribute class lets the validator be attached declaratively and builds it with the default
 * constructor.
 */
using System;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using NPOS.Types.GoodReceive;
using NPOS.Types.MyStore;

namespace IXLEDEX.GoodReceive.Business.Validators
{
    public class GoodReceiveValidator : Validator<GoodReceiveModel>
    {



        public GoodReceiveValidator()
            : this(null)
        { }
        public GoodReceiveValidator(string messageTemplate)
            : base(messageTemplate, null)
        { }

        protected override void DoValidate(GoodReceiveModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {

            GoodReceiveModel grcValidate = (GoodReceiveModel)objectToValidate;

            if (!grcValidate.RefAdvice.HasValue)
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GRC_AdviceRequire"), currentTarget, key);

            // A numbering scheme is required only for a new document; an existing document passes
            // this check without one.
            if (grcValidate.IsNew && string.IsNullOrEmpty(grcValidate.CurrentDocNumberingScheme))
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GRC_DocSchemeRequired"), currentTarget, key);

            // If either stock point is missing, or both are, the result is a single message rather
            // than one per point.
            if (!grcValidate.ReceiveStockPoint.HasValue || !grcValidate.DamageStockPoint.HasValue)
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GRC_StockPointRequire"), currentTarget, key);

            if (! (grcValidate.GRCItems.Count>0))
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("GRC_NoItemsToSave"), currentTarget, key);

            if (grcValidate.IsItemExistsInStockCounting())
                this.LogValidationResult(validationResults, VeldeBex.AppContext.ResourceManager.GetString("Generic_StockCountingProgress"), currentTarget, key);


        }


        /// <summary>
        /// The constructors pass a null template unless given one. Each rule above logs its own
        /// resource text rather than this fixed text.
        /// </summary>
        protected override string DefaultMessageTemplate
        {
            get
            {
                return "Invalid data. Cannot save.";
            }
        }


    }

    public class GoodReceiveValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(Type targetType)
        {
            return new GoodReceiveValidator();
        }

    }
}
