// Stand-in for Microsoft Enterprise Library Validation Application Block: its enumerations.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>How the validators of a member combine.</summary>
    public enum CompositionType
    {
        And,
        Or
    }

    /// <summary>Where validation rules come from.</summary>
    [Flags]
    public enum ValidationSpecificationSource
    {
        Attributes = 1,
        Configuration = 2,
        DataAnnotations = 4,
        Both = Attributes | Configuration,
        All = Attributes | Configuration | DataAnnotations
    }
}
