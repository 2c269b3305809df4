// Stand-in for the native Windows library's types (namespace LansaVan.Analytics.UnityWrapper.Windows),
// which these machines lack: the enums, parameter objects and listener that Platform/Windows and
// ABTest/Platform/Windows hand to it. Its DTDLogLevel and DTDRemoteConfigSource keep the public
// types' order, since the SDK passes a log level as an int and casts a source.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace LansaVan.Analytics.UnityWrapper.Windows
{
    public enum DTDLogLevel
    {
        Unknown,
        No,
        Debug,
        Info,
        Warning,
        Error
    }

    public enum DTDAccrualType
    {
        Earned,
        Bought
    }

    public enum DTDReferralProperty
    {
        Country,
        LinkedLansaVanId,
        Montage,
        State,
        Test
    }

    public enum DTDRemoteConfigReceiveResult
    {
        Failure,
        Success,
        Empty
    }

    public enum DTDRemoteConfigChangeResult
    {
        Success,
        Failure
    }

    public enum DTDRemoteConfigSource
    {
        Empty,
        Defaults,
        Server
    }

    public interface IDTDRemoteConfigListener
    {
        void OnReceived(DTDRemoteConfigReceiveResult result);

        void OnChanged(DTDRemoteConfigChangeResult result, string error);
    }

    public class DTDAnalyticsConfiguration
    {
        public DTDLogLevel LogLevel { get; set; }
        public int? CurrentLevel { get; set; }
        public string UserId { get; set; }
        public string ApplicationVersion { get; set; }
        public bool? TrackingAvailability { get; set; }
    }

    public class DTDStartProgressionEventParameters
    {
        public int? Difficulty { get; set; }
        public string Source { get; set; }
    }

    public class DTDFinishProgressionEventParameters
    {
        public bool SuccessfulCompletion { get; set; }
        public int Duration { get; set; }
        public Dictionary<string, long> Spent { get; set; }
        public Dictionary<string, long> Earned { get; set; }
    }

    public class DTDSocialNetwork
    {
        public DTDSocialNetwork(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class DTDCustomEventParameters
    {
        [JsonProperty]
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Add(string key, bool value)
        {
            parameters[key] = value;
        }

        public void Add(string key, long value)
        {
            parameters[key] = value;
        }

        public void Add(string key, double value)
        {
            parameters[key] = value;
        }

        public void Add(string key, string value)
        {
            parameters[key] = value;
        }
    }

    public class DTDRemoteConfigValue
    {
        public DTDRemoteConfigValue(object value, DTDRemoteConfigSource source)
        {
            StringValue = Convert.ToString(value, CultureInfo.InvariantCulture);
            Source = source;
        }

        public string StringValue { get; }
        public DTDRemoteConfigSource Source { get; }
    }
}
