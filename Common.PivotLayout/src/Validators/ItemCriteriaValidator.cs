/*
 * Checks an item criteria before it is saved: it needs a name and at least one detail row. The
 * criteria is read from currentTarget when that implements IItemCriteria; otherwise it comes from
 * the Unity registration named "CurrentItemCriteriaModelInstance", and objectToValidate is not
 * read. Each failing check adds its own "Error" result, so both can be reported at once.
 */
using VeldeBex;
using Common.Types.Analytics;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;

namespace Common.PivotLayout.Validators
{
    public class ItemCriteriaValidator : Validator<Business.ItemCriteriaModel>
    {
        /// <summary>
        /// Passing null as the template makes the base fall back to DefaultMessageTemplate, though
        /// the checks below use fixed texts.
        /// </summary>
        public ItemCriteriaValidator():base(null,null)
        { }

        #region "Event Closed"
        protected override void DoValidate(Business.ItemCriteriaModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {

            ValidationResult result = null;
            IItemCriteria itemCriteria;

            if (currentTarget is IItemCriteria)
                itemCriteria = (IItemCriteria)currentTarget;
            else
            {
                // Unity throws if nothing is registered under this name.
                itemCriteria = Unity.Instance.Resolve<IItemCriteria>("CurrentItemCriteriaModelInstance", new ResolverOverride[] { });
            }

            #region "Common"
            if (string.IsNullOrEmpty(itemCriteria.Name))
            {
                result = new ValidationResult("Name should not be empty.",
                                                      currentTarget, key, "Error", this);
                validationResults.AddResult(result);
            }

            // Only the row count is checked, so a detail table holding any row at all passes.
            if (itemCriteria.ItemCriteriaDetail.Rows.Count == 0)
            {
                result = new ValidationResult("Criteria detail should be there.",
                                                       currentTarget, key, "Error", this);
                validationResults.AddResult(result);
            }
            #endregion        
        }
        #endregion

        protected override string DefaultMessageTemplate
        {
            // The default text is looked up in the application's resources on each read.
            get { return AppContext.ResourceManager.GetString("ItemCriteriaValidator_DefaultMessage"); }
        }
    }

    public class ItemCriteriaValidatorAttribute : ValidatorAttribute
    {
        protected override Validator DoCreateValidator(System.Type targetType)
        {
            return new ItemCriteriaValidator();
        }
    }
}
