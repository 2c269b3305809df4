/*
 * Adjusts string arguments instead of rejecting them: it caps a string at a length limit and
 * strips control characters, returning the changed string.
 */
using LansaVan.Analytics.Internal.Resources;
using LansaVan.Utils.Logger;
using System.Globalization;
using System.Text.RegularExpressions;

namespace LansaVan.Analytics.Internal.Restrictions
{
    internal static class Bounder
    {
        public static string MaxStringLength(string method, string argument, string value, int max)
        {
            if (value == null)
            {
                return null;
            }

            // The test counts UTF-16 code units but the cut counts text elements, so three
            // surrogate-pair emoji (Length 6) with max 4 log the warning yet come back unchanged,
            // because they form only 3 text elements.
            if (value.Length > max)
            {
                DTDUnityLogger.Warning(ValidationLogs.StringWasTruncatedTo(method, argument, value, max));
                var stringInfo = new StringInfo(value);
                return stringInfo.LengthInTextElements > max ? stringInfo.SubstringByTextElements(0, max) : value;
            }

            return value;
        }

        /// <summary>
        /// Remove all restricted symbols from string
        /// </summary>
        /// <param name="value">input string</param>
        /// <returns>string contain only allowed symbols</returns>
        public static string RemoveRestrictedSymbols(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return Regex.Replace(value, @"\p{Cc}+", string.Empty);
        }
    }
}
