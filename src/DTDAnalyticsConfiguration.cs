namespace LansaVan.Analytics
{
    /// <summary>
    /// Settings applied when the SDK is initialized. A property left unset keeps the SDK's own value.
    /// </summary>
    public sealed class DTDAnalyticsConfiguration
    {
        /// <summary> The SDK's log level; Unknown keeps the current one. </summary>
        public DTDLogLevel LogLevel { get; set; }

        /// <summary> The player's current level. </summary>
        public int? CurrentLevel { get; set; }

        /// <summary> The user's id. </summary>
        public string UserId { get; set; }

        /// <summary> The application's version. </summary>
        public string ApplicationVersion { get; set; }

        /// <summary> Whether the user allows tracking. </summary>
        public bool? TrackingAvailability { get; set; }
    }
}
