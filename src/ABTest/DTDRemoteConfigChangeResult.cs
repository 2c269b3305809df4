namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// What came of applying the config.
    /// </summary>
    public enum DTDRemoteConfigChangeResult
    {
        Success,
        Failure
    }
}
