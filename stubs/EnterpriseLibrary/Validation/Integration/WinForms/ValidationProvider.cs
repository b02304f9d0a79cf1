// Stand-in for Microsoft Enterprise Library Validation Application Block: the Windows Forms
// ValidationProvider extender.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Integration.WinForms
{
    /// <summary>
    /// Validates the value of each control that has PerformValidation set, when the control
    /// validates: the value of the control's ValidatedProperty (default Text), converted to the
    /// type of property SourcePropertyName of type SourceTypeName, is checked by that property's
    /// validator attributes of ruleset RulesetName. Failures show on the ErrorProvider and keep
    /// the focus in the control.
    /// </summary>
    [ProvideProperty("PerformValidation", typeof(Control))]
    [ProvideProperty("SourcePropertyName", typeof(Control))]
    [ProvideProperty("ValidatedProperty", typeof(Control))]
    public class ValidationProvider : Component, IExtenderProvider
    {
        private readonly Dictionary<Control, ValidatedControlItem> items = new Dictionary<Control, ValidatedControlItem>();
        private bool enabled = true;
        private ErrorProvider errorProvider;
        private string rulesetName = string.Empty;
        private string sourceTypeName;
        private ValidationSpecificationSource specificationSource = ValidationSpecificationSource.Attributes;

        public ValidationProvider()
        {
        }

        /// <summary>When false, no control is validated.</summary>
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>Shows the messages of a failed validation beside the control.</summary>
        public ErrorProvider ErrorProvider
        {
            get { return errorProvider; }
            set { errorProvider = value; }
        }

        /// <summary>The error provider of another control suite; the forms leave it null and it is not used.</summary>
        public object DXErrorProvider { get; set; }

        public string RulesetName
        {
            get { return rulesetName; }
            set { rulesetName = value ?? string.Empty; }
        }

        /// <summary>Assembly-qualified name of the type whose property attributes give the rules.</summary>
        public string SourceTypeName
        {
            get { return sourceTypeName; }
            set { sourceTypeName = value; }
        }

        /// <summary>Rules come from attributes only in this stand-in.</summary>
        public ValidationSpecificationSource SpecificationSource
        {
            get { return specificationSource; }
            set { specificationSource = value; }
        }

        /// <summary>True when the last validation of every validated control passed.</summary>
        public bool IsValid
        {
            get
            {
                foreach (ValidatedControlItem item in items.Values)
                {
                    if (!item.IsValid) return false;
                }
                return true;
            }
        }

        public bool CanExtend(object extendee)
        {
            return extendee is Control && !(extendee is Form);
        }

        [DefaultValue(false)]
        public bool GetPerformValidation(Control control)
        {
            ValidatedControlItem item;
            return items.TryGetValue(control, out item) && item.PerformValidation;
        }

        public void SetPerformValidation(Control control, bool value)
        {
            GetItem(control).PerformValidation = value;
        }

        [DefaultValue(null)]
        public string GetSourcePropertyName(Control control)
        {
            ValidatedControlItem item;
            return items.TryGetValue(control, out item) ? item.SourcePropertyName : null;
        }

        public void SetSourcePropertyName(Control control, string value)
        {
            GetItem(control).SourcePropertyName = value;
        }

        [DefaultValue("Text")]
        public string GetValidatedProperty(Control control)
        {
            ValidatedControlItem item;
            return items.TryGetValue(control, out item) ? item.ValidatedPropertyName : "Text";
        }

        public void SetValidatedProperty(Control control, string value)
        {
            GetItem(control).ValidatedPropertyName = value;
        }

        private ValidatedControlItem GetItem(Control control)
        {
            if (control == null) throw new ArgumentNullException("control");
            ValidatedControlItem item;
            if (!items.TryGetValue(control, out item))
            {
                item = new ValidatedControlItem(this, control);
                items.Add(control, item);
            }
            return item;
        }

        /// <summary>The source type by its name; also found among the loaded assemblies by full name.</summary>
        internal Type GetSourceType()
        {
            if (string.IsNullOrEmpty(sourceTypeName))
                return null;
            Type type = Type.GetType(sourceTypeName, false);
            if (type != null)
                return type;
            string fullName = sourceTypeName.Split(',')[0].Trim();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(fullName, false);
                if (type != null)
                    return type;
            }
            throw new InvalidOperationException("The validation source type \"" + sourceTypeName + "\" cannot be found.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (ValidatedControlItem item in items.Values)
                    item.Detach();
                items.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>One validated control; also the target its validators see.</summary>
        internal sealed class ValidatedControlItem
        {
            private readonly ValidationProvider provider;
            private readonly Control control;
            private bool performValidation;
            private string validatedPropertyName = "Text";

            public ValidatedControlItem(ValidationProvider provider, Control control)
            {
                this.provider = provider;
                this.control = control;
                IsValid = true;
            }

            public string SourcePropertyName { get; set; }

            public bool IsValid { get; private set; }

            public string ValidatedPropertyName
            {
                get { return validatedPropertyName; }
                set { validatedPropertyName = string.IsNullOrEmpty(value) ? "Text" : value; }
            }

            public bool PerformValidation
            {
                get { return performValidation; }
                set
                {
                    if (value == performValidation) return;
                    performValidation = value;
                    if (value)
                        control.Validating += OnValidating;
                    else
                        control.Validating -= OnValidating;
                }
            }

            public void Detach()
            {
                PerformValidation = false;
            }

            /// <summary>
            /// This stub raises no events around a check. Enterprise Library's ValidationProvider
            /// raises ValueConvert, where a form can supply its own conversion of the control's
            /// value, and ValidationPerformed after each validation. Here the conversion is always
            /// ValueConversion.TryConvert, and no handler is told the outcome.
            /// </summary>
            private void OnValidating(object sender, CancelEventArgs e)
            {
                if (!provider.Enabled)
                    return;
                ValidationResults results = Validate();
                IsValid = results.IsValid;
                if (provider.ErrorProvider != null)
                    provider.ErrorProvider.SetError(control, FormatMessages(results));
                if (!results.IsValid)
                    e.Cancel = true;
            }

            private ValidationResults Validate()
            {
                ValidationResults results = new ValidationResults();
                Type sourceType = provider.GetSourceType();
                if (sourceType == null || string.IsNullOrEmpty(SourcePropertyName))
                    return results;

                PropertyInfo sourceProperty = sourceType.GetProperty(SourcePropertyName, BindingFlags.Public | BindingFlags.Instance);
                if (sourceProperty == null)
                    throw new InvalidOperationException("Type " + sourceType.FullName + " has no public property " + SourcePropertyName + ".");

                PropertyInfo controlProperty = control.GetType().GetProperty(validatedPropertyName, BindingFlags.Public | BindingFlags.Instance);
                if (controlProperty == null)
                    throw new InvalidOperationException("Control " + control.Name + " has no public property " + validatedPropertyName + ".");

                object convertedValue;
                string conversionError;
                if (!ValueConversion.TryConvert(controlProperty.GetValue(control, null), sourceProperty.PropertyType, out convertedValue, out conversionError))
                {
                    results.AddResult(new ValidationResult(conversionError, this, SourcePropertyName, null, null));
                    return results;
                }

                Validator validator = ValidationFactory.CreatePropertyValidator(sourceProperty, provider.RulesetName);
                if (validator != null)
                    validator.DoValidate(convertedValue, this, SourcePropertyName, results);
                return results;
            }

            private static string FormatMessages(ValidationResults results)
            {
                StringBuilder text = new StringBuilder();
                foreach (ValidationResult result in results)
                {
                    if (text.Length > 0)
                        text.Append(Environment.NewLine);
                    text.Append(result.Message);
                }
                return text.ToString();
            }
        }
    }
}
