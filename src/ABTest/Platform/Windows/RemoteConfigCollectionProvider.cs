/*
 * Copies the native applied config into a new dictionary on each call, converting every value with
 * NativeConverter, and wraps the result in a DTDRemoteConfigCollection.
 */
using System.Collections.Generic;
using LansaVan.Analytics.Platform.Windows.Utils;

namespace LansaVan.Analytics.ABTest.Platform.Windows
{
    using DTDRemoteConfig = LansaVan.Analytics.UnityWrapper.Windows.DTDRemoteConfig;

    /// <summary>
    /// Hands out the native library's applied config, each value converted by NativeConverter.
    /// </summary>
    internal class RemoteConfigCollectionProvider : IDTDRemoteConfigCollectionProvider
    {
        public DTDRemoteConfigCollection Collection()
        {
            // A new dictionary is built per call, so later native changes do not alter the entries
            // of a collection already handed out.
            var config = new Dictionary<string, DTDRemoteConfigValue>();
            foreach (var keyValuePair in DTDRemoteConfig.Config)
            {
                config.Add(keyValuePair.Key, NativeConverter.ConvertFromNative(keyValuePair.Value));
            }

            return new DTDRemoteConfigCollection(config);
        }
    }
}
