using System;
using System.Globalization;

namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// One remote config value and where it comes from.
    /// </summary>
    public sealed class DTDRemoteConfigValue
    {
        private readonly object value;

        public DTDRemoteConfigValue(object value, DTDRemoteConfigSource source)
        {
            this.value = value;
            Source = source;
        }

        public DTDRemoteConfigSource Source { get; }

        /// <summary> The value as text; a null value gives an empty string. </summary>
        public string StringValue => Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
