using System;
using VeldeBex;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using NPOS.Types.StockPoint;
using IXLEDEX.StockPoint.Business;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.StockPoint.Business.Validators
{
	/// <summary>
	/// Validator checks that the stock point name is unique
	/// among the stored stock points.
	/// </summary>
	public class StockPointNameUnique : Validator<string>
    {
        /// <summary>
        /// Parameterless default constructor 
        /// </summary>
		public StockPointNameUnique()
            : this(null)
        {
		}             
                
        /// <summary>
        /// Message Template constructor 
        /// </summary>
        /// <param name="messageTemplate">Message Template</param>
		public StockPointNameUnique(string messageTemplate)
            : base(messageTemplate, null)
        {
		}   

        /// <summary>
        /// Logs a validation result when another stock point already uses the name
        /// </summary>
        /// <param name="objectToValidate"></param>
        /// <param name="currentTarget"></param>
        /// <param name="key"></param>
        /// <param name="validationResults"></param>
		protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            // The name validator may run with a target that is not the model; it then uses the
            // model registered in Unity as "CurrentStockPointModelInstance".
            IStockPointModel stockPointModel;
            if (currentTarget is IStockPointModel)
                stockPointModel = (IStockPointModel)currentTarget;
            else
            {
                stockPointModel = Unity.Instance.Resolve<IStockPointModel>("CurrentStockPointModelInstance");
            }

            // Passing the model's own Id lets a record keep its current name without being flagged
            // as a duplicate.
            if (!stockPointModel.IsNameUnique(objectToValidate, stockPointModel.Id))
				LogValidationResult(validationResults,
					base.GetMessage(objectToValidate, key),currentTarget, key);
        }
		
		/// <summary>
		/// Note: we cannot change the default template after the validator has been constructed.
		/// See the comments for TemplatedValidatorBase.DefaultMessageTemplate in EntLib
		/// </summary>
		protected override string DefaultMessageTemplate
		{
            // Changing this template after construction does not take effect in the validation
            // block.
            get { return AppContext.ResourceManager.GetString("StockPoint_IsTerminalNameUniqueValidator"); }
		}		
		
		/// <summary>
		/// Overriden GetMessage() to use the Tag of the validator (which is 
		/// handled by ValidatorAttribute). This implementation will override
		/// base.GetMessage() to work properly with Tags.
		/// </summary>		
		protected override string GetMessage(object objectToValidate, string key)
		{
			// Placeholders: {0} is the value, {1} the key, {2} the Tag, for example "Stock Point
			// name" set on the Name attribute.
			return string.Format(System.Globalization.CultureInfo.CurrentCulture,
				this.DefaultMessageTemplate, 
				objectToValidate, key, this.Tag);
		}

	} // public class StockPointNameUnique : Validator<string>


	/// <summary>
	/// The purpose of Unique Attribute is to prevent
	/// the entry of duplicate stock point names.
	/// </summary>
	public class StockPointNameUniqueAttribute : ValidatorAttribute
    {
		/// <summary>
		/// A new validator is created for each request, using the resource-based default template.
		/// </summary>
		protected override Validator DoCreateValidator(Type targetType)
        {
			return new StockPointNameUnique();
        }
    }    
} // namespace IXLEDEX.StockPoint.Business.Validators
