/*
 * Argument checks for the public API. Each method logs a specific error through DTDUnityLogger and
 * returns false when the value breaks its rule, otherwise true; the caller decides whether to
 * stop, and the value is never changed. Callers chain checks with && or early returns, so the
 * first failing check decides the single error that is logged.
 */
using System;
using System.Collections;
using System.Linq;
using LansaVan.Analytics.Internal.Resources;
using LansaVan.Utils.Logger;

namespace LansaVan.Analytics.Internal.Restrictions
{
    internal static class Validator
    {
        public static long? NumberOfCurrencies { get ; set ; }

        
        /// <summary>
        /// Bounds are inclusive: with min 1 and max 10, both 1 and 10 pass, while 0 logs the
        /// less-than-min message.
        /// </summary>
        public static bool InInterval(string method, string argument, int value, int min, int max)
        {
            if (value < min)
            {
                DTDUnityLogger.Error(ValidationLogs.ValuesIsLessThanMinPermittedValue(method, argument, value, min));
                return false;
            }

            if (value > max)
            {
                DTDUnityLogger.Error(ValidationLogs.ValuesIsGreaterThanMaxPermittedValue(method, argument, value, max));
                return false;
            }

            return true;
        }

        public static bool InInterval(string method, string argument, long value, long min, long max)
        {
            if (value < min)
            {
                DTDUnityLogger.Error(ValidationLogs.ValuesIsLessThanMinPermittedValue(method, argument, value, min));
                return false;
            }

            if (value > max)
            {
                DTDUnityLogger.Error(ValidationLogs.ValuesIsGreaterThanMaxPermittedValue(method, argument, value, max));
                return false;
            }

            return true;
        }

        public static bool InInterval(string method, string argument, double value, double min, double max)
        {
            // NaN is tested first because every comparison with NaN is false, so it would
            // otherwise pass both range checks and return true.
            if (double.IsNaN(value))
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentCannotBeNan(method, argument));
                return false;
            }

            // Positive and negative infinity are both caught here, ahead of the range checks, so
            // they get their own message instead of a min or max one.
            if (double.IsInfinity(value))
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentCannotBeInfinity(method, argument));
                return false;
            }

            if (value < min)
            {
                DTDUnityLogger.Error(ValidationLogs.ValuesIsLessThanMinPermittedValue(method, argument, value, min));
                return false;
            }

            if (value > max)
            {
                DTDUnityLogger.Error(ValidationLogs.ValuesIsGreaterThanMaxPermittedValue(method, argument, value, max));
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null value passes this check; pair it with a null check where null is not allowed.
        /// </summary>
        public static bool NotContainsNullTerminator(string method, string argument, string value)
        {
            if (value != null && value.Contains('\0'))
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentContainsNullTerminator(method, argument));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Generic so it accepts any argument; for a non-nullable value type the comparison with
        /// null is false, so the check always passes.
        /// </summary>
        public static bool NotNull<TValue>(string method, string argument, TValue value)
        {
            if (value == null)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsNull(method, argument));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null counts as valid here, and only a non-null zero-length string fails; use
        /// NotNullOrEmpty when null must also be rejected.
        /// </summary>
        public static bool NotEmpty(string method, string argument, string value)
        {
            if (value == null)
            {
                return true;
            }

            if (value.Length == 0)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsEmpty(method, argument));
                return false;
            }

            return true;
        }

        /// <summary>
        /// The same rule for collections: null passes, and a collection with Count 0 fails.
        /// </summary>
        public static bool NotEmpty(string method, string argument, ICollection collection)
        {
            if (collection == null)
            {
                return true;
            }

            if (collection.Count == 0)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsEmpty(method, argument));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Null and empty are rejected with different messages; a whitespace-only string such as "
        /// " still passes.
        /// </summary>
        public static bool NotNullOrEmpty(string method, string argument, string value)
        {
            if (value == null)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsNull(method, argument));
                return false;
            }

            if (value.Length == 0)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsEmpty(method, argument));
                return false;
            }

            return true;
        }

        public static bool NotNullOrEmpty(string method, string argument, ICollection collection)
        {
            if (collection == null)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsNull(method, argument));
                return false;
            }

            if (collection.Count == 0)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsEmpty(method, argument));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Length is counted in UTF-16 code units, so the value must have exactly that many chars;
        /// null is rejected before Length is read.
        /// </summary>
        public static bool NotNullAndLengthIsEqual(string method, string argument, string value, long length)
        {
            if (value == null)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentIsNull(method, argument));
                return false;
            }

            if (value.Length != length)
            {
                DTDUnityLogger.Error(ValidationLogs.ArgumentLengthMustBeEqualTo(method, argument, value, length));
                return false;
            }

            return true;
        }
    }
}
