/*
 * Combines Bounder, Validator and ValidationLogs into higher-level steps that log an error plus a
 * cancellation notice whenever an operation cannot go ahead.
 */
using System;
using LansaVan.Analytics.Internal.Resources;
using LansaVan.Utils.Logger;

namespace LansaVan.Analytics.Internal.Restrictions
{
    internal static class ValidationRules
    {
        private static void NotifyThatMethodExecutionWasCanceled(string method)
        {
            DTDUnityLogger.Error(ValidationLogs.ExecutionOfMethodWasCanceled(method));
        }

        public static void NotifyThatMethodHasError(string method, Exception e)
        {
            DTDUnityLogger.Error(ValidationLogs.InMethodAnErrorHasOccurredWithException(method, e));
            // The exception message is logged first and the cancellation line second, so each
            // failure produces two error entries.
            NotifyThatMethodExecutionWasCanceled(method);
        }

        public static string ValidateInitializationKey(string appKey)
        {
            // Control characters are stripped before validation, so a key with a leading tab and a
            // trailing newline is reduced to its visible text. A key made only of control
            // characters becomes empty, fails the check below and yields null.
            var newAppKey = Bounder.RemoveRestrictedSymbols(appKey);
            if (Validator.NotNullOrEmpty("Initialize", "The application key argument value", newAppKey) &&
                Validator.NotContainsNullTerminator("Initialize", "The application key argument value", newAppKey))
            {
                return newAppKey;
            }

            NotifyThatMethodExecutionWasCanceled("Initialize");
            return null;
        }

        private static void NotifyThatArgumentHasNullTerminator(string method, string argument)
        {
            DTDUnityLogger.Error($"In the {method} method error has occurred: \n\t{argument} contains null terminator.");
        }
    }
}
