/*
 * Object-level Enterprise Library validator for SalesPersonModel, applied through its attribute,
 * that adds warnings for a duplicate full name and for a mobile number shared with other sales
 * persons. Both checks query the database through the model's own methods, and their results are
 * added only while the model's IgnoreWarnings is false.
 */
using System;
using VeldeBex;
using VeldeBex.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using IXLEDEX.SalesPerson.Business.Validators;
using AppContext = VeldeBex.AppContext;

namespace IXLEDEX.SalesPerson.Business.Validators
    {
    public class SalesPersonValidator : Validator<SalesPersonModel>
        {
        public SalesPersonValidator()
            : base(null, null)
            {
            }
        protected override void DoValidate(SalesPersonModel objectToValidate, object currentTarget, string key, ValidationResults validationResults)
            {
            //Validation Check for unique name here
            string _mobErrorMsg = "";
            ValidationResult _validationResult;
            SalesPersonModel _item = (SalesPersonModel)objectToValidate;

            // Both checks always run, and each failing one adds its own result tagged WARNING, so
            // a record can collect zero, one or two warnings.
            if (!_item.IsNameUnique(_item.SalesPersonId))
                {
                if (!_item.IgnoreWarnings)
                    {
                    _validationResult = new ValidationResult(AppContext.ResourceManager.GetString("SalesPerson_Name_Duplicate"), currentTarget, key, "WARNING", this);
                    validationResults.AddResult(_validationResult);
                    }
                }
            // The mobile message comes from IsMobileNumberUnique and already lists the other sales
            // persons holding the number.
            if (!_item.IsMobileNumberUnique(_item.Mobile, _item.SalesPersonId,out _mobErrorMsg))
                {
                if (!_item.IgnoreWarnings)
                    {
                    _validationResult = new ValidationResult(_mobErrorMsg , currentTarget, key, "WARNING", this);
                    validationResults.AddResult(_validationResult);
                    }
                }
            }

        protected override string DefaultMessageTemplate
            {
            get { return AppContext.ResourceManager.GetString("SalesPersonValidator_DefaultMessage"); }
            }
        }
        public class SalesPersonValidatorAttribute : Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorAttribute
            {
            protected override Validator DoCreateValidator(Type targetType)
                {
                return new SalesPersonValidator();
                }
            }
    }
