namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// Where a config value comes from. The native library's source is cast to this type, so the
    /// order matters.
    /// </summary>
    public enum DTDRemoteConfigSource
    {
        Empty,
        Defaults,
        Server
    }
}
