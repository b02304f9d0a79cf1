using System.Collections.Generic;
using Microsoft.Practices.Unity;

namespace VeldeBex
{
    /// <summary>
    /// Helpers for Unity's parameter overrides.
    /// </summary>
    public static class ParameterOverridesExtensions
    {
        /// <summary>The overrides as an array, to pass to Resolve.</summary>
        public static ResolverOverride[] ToArray(this ParameterOverrides overrides)
        {
            return new List<ResolverOverride>(overrides).ToArray();
        }
    }
}
