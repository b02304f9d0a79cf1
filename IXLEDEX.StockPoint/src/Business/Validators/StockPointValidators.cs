/*
 * Defines a whole-object validator for StockPointModel and the attribute that creates it. The
 * validator does not read the object passed in; it checks the IStockPointModel registered in Unity
 * as "CurrentStockPointModelInstance" and logs a localized saving-not-allowed result when its Type
 * is "L".
 */
using System;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using IXLEDEX.StockPoint.Business;
using NPOS.Types.StockPoint;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPoint.Business.Validators
{
    public class StockPointValidator : Validator<StockPointModel>
	{
        public StockPointValidator()
            : base(null, null)
        {
        }

        /// <summary>
        /// That named registration must exist whenever validation runs, since the Resolve call
        /// below depends on it.
        /// </summary>
        protected override void DoValidate(StockPointModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            IStockPointModel stockPointModel = Unity.Instance.Resolve<IStockPointModel>("CurrentStockPointModelInstance");
            if (stockPointModel.Type == "L")
				LogValidationResult(validationResults, string.Format(AppContext.ResourceManager.GetString("StockPoint_LogisticsStockPointSavingNotAllowed")), currentTarget, key);
        }

        protected override string DefaultMessageTemplate
        {
            get 
            {
                return string.Format("StockPoint validation failed.");
            }
        }
    }


	public class StockPointValidatorAttribute : ValidatorAttribute
	{
        protected override Validator DoCreateValidator(Type targetType)
		{
            return new StockPointValidator();
		}
	}
} // namespace IXLEDEX.StockPoint.Business.Validators
