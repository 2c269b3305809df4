using System.Collections.Generic;
using LansaVan.Analytics.ABTest.Platform.Windows;
using LansaVan.Utils;

namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// RemoteConfiguration(ABTest), which allow you to use a single ABTest for all users.
    /// This option reduces the number of code writing options by your app.
    /// </summary>
    public static class DTDRemoteConfig
    {
        /// <summary>
        /// Created on the main thread by the static constructor; stays null until that dispatch
        /// runs, and the members below must tolerate that.
        /// </summary>
        private static IDTDRemoteConfig PlatformConfig;
        private static IDTDRemoteConfigCollectionProvider CollectionProvider;
        private static DTDRemoteConfigCollection localConfig;
        private static Dictionary<string, object> defaults;
        private static double remoteConfigWaiting;

        private static double groupDefinitionWaiting;
        
        /// <summary>
        /// Seconds subtracted from waits of at least MIN_TIME on Windows, e.g. 10 becomes 9.5 and
        /// 1.2 stays 1.2.
        /// </summary>
        private const double TIME_OFFSET = 0.5;
        private const double MIN_TIME = 1.5;
        
        static DTDRemoteConfig()
        {
            remoteConfigWaiting = 0;
            // Matches the documented default group-definition wait of 10 seconds.
            groupDefinitionWaiting = 10;
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                PlatformConfig = new PlatformRemoteConfig();
                CollectionProvider = new RemoteConfigCollectionProvider();
            });

        }

        public static DTDRemoteConfigCollection Config => localConfig;

        public static Dictionary<string, object> Defaults
        {
            get => defaults;
            // The local collection is rebuilt at once, so Config reflects new defaults before the
            // platform config receives them on the main thread.
            set
            {
                defaults = value;
                localConfig = new DTDRemoteConfigCollection(defaults);
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    if (PlatformConfig == null) return;
                    PlatformConfig.Defaults = defaults;
                });
            }
        }

        public static void CacheTestExperiment()
        {
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                PlatformConfig?.CacheTestExperiment();
            });
        }

        /// <summary>
        ///  Config waiting time. The default value is 0. Time is set in seconds.
        /// </summary>
        public static double RemoteConfigWaiting
        {
            get => remoteConfigWaiting;
            // The stored value stays as given; only the value passed to the platform is offset,
            // e.g. 3 is stored as 3 and sent as 2.5.
            set
            {
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    remoteConfigWaiting = value;
                    if (PlatformConfig == null) return;
                    //Windows specific condition
                    PlatformConfig.ConfigWaiting =  value < MIN_TIME ? value : value - TIME_OFFSET;
                });
            }
        }

        /// <summary>
        /// Group definition waiting time. The default value is 10. Time is set in seconds.
        /// </summary>
        public static double GroupDefinitionWaiting
        {
            get => groupDefinitionWaiting;
            set
            {
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    groupDefinitionWaiting = value;
                    if (PlatformConfig == null) return;
                    //Windows specific condition
                    PlatformConfig.GroupDefinitionWaiting = value < MIN_TIME ? value : value - TIME_OFFSET;
                });
            }
        }

        /// <summary>
        /// Requests a new ABTest config, accordingly to all users groups.
        /// </summary>
        public static void ApplyConfig()
        {
            // Runs on the calling thread, not dispatched; before platform setup completes this
            // returns without applying anything.
            if (PlatformConfig == null || CollectionProvider == null) return;
            PlatformConfig.ApplyConfig();
            localConfig = CollectionProvider.Collection();
        }

        /// <summary>
        /// The method clears the contents of remote config.
        /// </summary>
        public static void ResetConfig()
        {
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                PlatformConfig?.ResetConfig();
                // Defaults are reloaded from the platform after the reset, so they become null if
                // the platform config was never created.
                defaults = PlatformConfig?.Defaults;
                localConfig = new DTDRemoteConfigCollection(defaults);
            });
        }
    }
}
