/*
 * Implements IDTDRemoteConfig by passing each member straight to the native library's static
 * DTDRemoteConfig. The using alias inside the namespace makes that short name mean the native
 * type, and this class holds no state of its own.
 */
using System.Collections.Generic;

namespace LansaVan.Analytics.ABTest.Platform.Windows
{
    using DTDRemoteConfig = LansaVan.Analytics.UnityWrapper.Windows.DTDRemoteConfig;

    /// <summary>
    /// Windows remote config: every member forwards to the native library's remote config.
    /// </summary>
    internal class PlatformRemoteConfig : IDTDRemoteConfig
    {
        public Dictionary<string, object> Defaults
        {
            get { return DTDRemoteConfig.Defaults; }
            set { DTDRemoteConfig.Defaults = value; }
        }

        /// <summary>
        /// Write-only: the value goes to the native RemoteConfigWaiting property, whose name
        /// differs from this one.
        /// </summary>
        public double ConfigWaiting
        {
            set { DTDRemoteConfig.RemoteConfigWaiting = value; }
        }

        public double GroupDefinitionWaiting
        {
            set { DTDRemoteConfig.GroupDefinitionWaiting = value; }
        }

        public void CacheTestExperiment()
        {
            DTDRemoteConfig.CacheTestExperiment();
        }

        public void ApplyConfig()
        {
            DTDRemoteConfig.ApplyConfig();
        }

        public void ResetConfig()
        {
            DTDRemoteConfig.ResetConfig();
        }
    }
}
