/*
 * Builds the text of validation and error log messages; nothing here logs or throws, because
 * callers such as Validator and ValidationRules pass the returned string to DTDUnityLogger. Most
 * error messages start with the shared prefix from InMethodAnErrorHasOccurred and then add a
 * tab-indented detail line, so related entries read alike in the log.
 */
using System;

namespace LansaVan.Analytics.Internal.Resources
{
    internal static class ValidationLogs
    {
        /// <summary>
        /// Shared prefix: for method "Set" it yields "In the Set method an error has occurred:"
        /// with a trailing colon and no newline, so each caller adds its own separator.
        /// </summary>
        private static string InMethodAnErrorHasOccurred(string method)
        {
            return "In the " + method + " method an error has occurred:";
        }

        public static string InMethodAnErrorHasOccurredWithException(string method, Exception e)
        {
            // Only the exception's Message goes into the text, not its type or stack trace.
            return "In the " + method + " method an error has occurred:\n\t" + e.Message;
        }

        public static string SdkIsAlreadyInitialized(string method)
        {
            // Joined with a single space rather than a newline, unlike the argument messages
            // below; for "Initialize" it reads "In the Initialize method an error has occurred:
            // The SDK is already initialized".
            return InMethodAnErrorHasOccurred(method) + " The SDK is already initialized";
        }

        public static string SdkIsNotInitializedYet(string method)
        {
            return InMethodAnErrorHasOccurred(method) + " The SDK is not initialized yet!";
        }

        public static string AllEventsAreExcluded()
        {
            return "All events are excluded by project configuration";
        }
        
        public static string EventWithCodeIsExcluded(string code)
        {
            return "Event '" + code + "' is excluded by project configuration";
        }
        
        public static string EventWithCodeAndArgumentIsExcluded<T>(string code, T argument)
        {
            // The argument is formatted by string interpolation, so a null argument shows up as
            // empty quotes.
            return $"Event '{code}' with '{argument}' argument is excluded by project configuration";
        }

        public static string ValueOfReservedKeyMustBe<T>(string key, T value, string type)
        {
            return $"Invalid value! The [{value}] value of the reserved key [{key}] must be {type}";
        }

        public static string ValueOfReservedKeyMustBeInRange<T>(string key, string type, T min, T max)
        {
            return $"Invalid value! The value of the reserved key [{key}] must be of {type} type in the range [{min}, {max}]";
        }

        public static string StringWasTruncatedTo(string method, string argument, string value, long max)
        {
            // The full, untruncated value goes into the message, and max is printed as the limit
            // the string was cut to; Bounder.MaxStringLength supplies all four values.
            return $"{InMethodAnErrorHasOccurred(method)}\n\t{argument}: {value} is longer than it is permitted.\n\tThe string was truncated to '{max}'!";
        }

        public static string ExecutionOfMethodWasCanceled(string method)
        {
            return "Execution of the " + method + " method was canceled!";
        }

        public static string ValuesIsLessThanMinPermittedValue<T>(string method, string argument, T value, T min)
        {
            // Used by each Validator.InInterval overload; for argument "Level", value 0 and min 1
            // the detail line reads "Level [0] is less than the min [1] permitted value!".
            return $"{InMethodAnErrorHasOccurred(method)}\n\t{argument} [{value}] is less than the min [{min}] permitted value!";
        }
        
        public static string ValuesIsGreaterThanMaxPermittedValue<T>(string method, string argument, T value, T max)
        {
            return $"{InMethodAnErrorHasOccurred(method)}\n\t{argument} [{value}] is greater than the max [{max}] permitted value!";
        }
        
        public static string ArgumentIsNull(string method, string argument)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\t " + argument + " is null!";
        }

        public static string ArgumentContainsNullTerminator(string method, string argument)
        {
            // The escaped backslash prints a literal backslash followed by 0 in the text, not an
            // actual null character.
            return InMethodAnErrorHasOccurred(method) + "\n\t " + argument + " contains \\0 symbol!";
        }
        
        public static string ArgumentIsEmpty(string method, string argument)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\t" + argument + " is empty!";
        }
        
        public static string ArgumentMustBeOfValidType(string method, string argument, string type)
        {
            // The detail text names a fixed list of accepted kinds: Bool, Int, Double and String.
            return InMethodAnErrorHasOccurred(method) + "\n\t" + argument + "\n\tParameter must be of valid type (Bool, Int, Double, String).";
        }

        public static string ArgumentCannotBeNan(string method, string argument)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\t" + argument + "\n\tParameter cannot be NaN.";
        }
        
        public static string ArgumentCannotBeInfinity(string method, string argument)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\t" + argument + "\n\tParameter cannot be Infinity.";
        }
        
        public static string ArgumentLengthMustBeEqualTo(string method, string argument, string value, long size)
        {
            // Both the offending value and the required length appear;
            // Validator.NotNullAndLengthIsEqual supplies them.
            return $"{InMethodAnErrorHasOccurred(method)}\n\t{argument} is invalid\n\tParameter [{value}] length must be equal to [{size}].";
        }

        public static string SessionIsAlreadyActive(string method)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\tThe session is already active!";
        }

        public static string SessionIsAlreadyInactive(string method)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\tThe session is already inactive!";
        }

        /// <summary>
        /// This message and the two after it leave out the error prefix and state why the call was
        /// refused rather than which argument was wrong.
        /// </summary>
        public static string TrackingIsNotAvailable(string method)
        {
            return "The method " + method + " cannot be executed because tracking is not available!";
        }

        public static string SessionIsNotActive(string method)
        {
            return "The method " + method + " cannot be executed because session is not active!";
        }

        public static string MethodRestrictedByBackend(string method)
        {
            return "The method " + method + " cannot be executed because SDK was restricted by backend!";
        }

        public static string MethodRestrictedByBackend<T>(string method, T parameter)
        {
            // This generic overload also names the blocked parameter, formatted by interpolation.
            return $"The method {method} cannot be executed because parameter [{parameter}] was restricted by backend!";
        }

        public static string KeyRestricted(string method, string key)
        {
            return InMethodAnErrorHasOccurred(method) + "\n\tThe [" + key + "] key is restricted!";
        }

        public static string EventWithCodeAndKeyIsExcluded(string code, string key)
        {
            return "Event '" + code + "' with '" + key + "' key is excluded by project configuration";
        }
    }
}
