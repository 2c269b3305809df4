using System.Collections.Generic;

namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// The platform's remote config, as DTDRemoteConfig drives it.
    /// </summary>
    internal interface IDTDRemoteConfig
    {
        Dictionary<string, object> Defaults { get; set; }

        double ConfigWaiting { set; }

        double GroupDefinitionWaiting { set; }

        void CacheTestExperiment();

        void ApplyConfig();

        void ResetConfig();
    }
}
