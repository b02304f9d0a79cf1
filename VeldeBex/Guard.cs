/*
 * Argument checks for method entry: each throws ArgumentNullException or ArgumentException naming
 * the argument, and returns normally when the value is acceptable.
 */
using System;

namespace VeldeBex
{
    /// <summary>
    /// Argument checks that throw ArgumentException (or ArgumentNullException).
    /// </summary>
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
        }

        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
            // Only the empty string is rejected; whitespace such as " " passes.
            if (argumentValue.Length == 0)
                throw new ArgumentException(string.Format("'{0}' must not be empty.", argumentName), argumentName);
        }

        public static void ArgumentMustBePositiveInteger(int argumentValue, string argumentName)
        {
            // Zero counts as not positive.
            if (argumentValue <= 0)
                throw new ArgumentException(string.Format("'{0}' must be a positive number.", argumentName), argumentName);
        }

        /// <summary>
        /// For an id held as text: it must be a whole number greater than zero.
        /// </summary>
        public static void ArgumentMustBePositiveInteger(string argumentValue, string argumentName)
        {
            int value;
            // Text must parse as an int with the current culture's integer rules: " 7 " passes,
            // "7.0" fails, and null fails here with ArgumentException rather than
            // ArgumentNullException; "0" parses but then fails the range check.
            if (!int.TryParse(argumentValue, out value))
                throw new ArgumentException(string.Format("'{0}' must be a positive number.", argumentName), argumentName);
            ArgumentMustBePositiveInteger(value, argumentName);
        }

        public static void ArgumentMustBePositiveInteger(int? argumentValue, string argumentName)
        {
            // A missing value is reported as null before the range check.
            if (!argumentValue.HasValue)
                throw new ArgumentNullException(argumentName);
            ArgumentMustBePositiveInteger(argumentValue.Value, argumentName);
        }
    }
}
