// Stand-in for Microsoft Enterprise Library Validation Application Block: ValidationResults.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>Whether FindAll keeps or drops the results with the given tags.</summary>
    public enum TagFilter
    {
        Include,
        Ignore
    }

    /// <summary>The results of a validation; valid when empty.</summary>
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> validationResults = new List<ValidationResult>();

        public void AddResult(ValidationResult validationResult)
        {
            validationResults.Add(validationResult);
        }

        /// <summary>The results whose tag is (Include) or is not (Ignore) one of the given tags.</summary>
        public ValidationResults FindAll(TagFilter tagFilter, params string[] tags)
        {
            if (tags == null)
                tags = new string[] { null };
            ValidationResults filtered = new ValidationResults();
            foreach (ValidationResult result in validationResults)
            {
                bool matches = Array.IndexOf(tags, result.Tag) >= 0;
                if (matches == (tagFilter == TagFilter.Include))
                    filtered.AddResult(result);
            }
            return filtered;
        }

        public bool IsValid
        {
            get { return validationResults.Count == 0; }
        }

        public int Count
        {
            get { return validationResults.Count; }
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return validationResults.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
