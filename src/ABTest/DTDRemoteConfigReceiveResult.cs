namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// What came of waiting for the server's experiment.
    /// </summary>
    public enum DTDRemoteConfigReceiveResult
    {
        Failure,
        Success,
        Empty
    }
}
