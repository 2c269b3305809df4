// Stand-in for the native Windows library's remote config, which these machines lack. It keeps the
// defaults and the waits; the experiment's values come from ServerExperiment, which a caller that
// plays the server (the example or a test) fills; ApplyConfig makes Config the defaults overlaid by
// those values, each with its source.
using System.Collections.Generic;

namespace LansaVan.Analytics.UnityWrapper.Windows
{
    public static class DTDRemoteConfig
    {
        internal static IDTDRemoteConfigListener Listener;

        public static Dictionary<string, object> ServerExperiment { get; set; } = new Dictionary<string, object>();

        public static Dictionary<string, object> Defaults { get; set; }

        public static Dictionary<string, DTDRemoteConfigValue> Config { get; private set; } =
            new Dictionary<string, DTDRemoteConfigValue>();

        public static double RemoteConfigWaiting { get; set; }

        public static double GroupDefinitionWaiting { get; set; }

        public static void CacheTestExperiment()
        {
            DTDAnalytics.Log(DTDLogLevel.Info, "The test experiment is cached");
        }

        public static void ApplyConfig()
        {
            Config = Overlay(ServerExperiment);
            Listener?.OnChanged(DTDRemoteConfigChangeResult.Success, null);
        }

        public static void ResetConfig()
        {
            Config = Overlay(null);
        }

        private static Dictionary<string, DTDRemoteConfigValue> Overlay(Dictionary<string, object> experiment)
        {
            var config = new Dictionary<string, DTDRemoteConfigValue>();
            foreach (var pair in Defaults ?? new Dictionary<string, object>())
            {
                config[pair.Key] = new DTDRemoteConfigValue(pair.Value, DTDRemoteConfigSource.Defaults);
            }

            foreach (var pair in experiment ?? new Dictionary<string, object>())
            {
                config[pair.Key] = new DTDRemoteConfigValue(pair.Value, DTDRemoteConfigSource.Server);
            }

            return config;
        }
    }
}
