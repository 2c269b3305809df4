namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// Reads the platform's applied config as a collection.
    /// </summary>
    internal interface IDTDRemoteConfigCollectionProvider
    {
        DTDRemoteConfigCollection Collection();
    }
}
