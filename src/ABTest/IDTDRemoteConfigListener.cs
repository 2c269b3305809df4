namespace LansaVan.Analytics.ABTest
{
    /// <summary>
    /// What a game implements to hear of the remote config. Both calls come on the main thread.
    /// </summary>
    public interface IDTDRemoteConfigListener
    {
        /// <summary> The server's experiment has been waited for. </summary>
        void OnReceived(DTDRemoteConfigReceiveResult result);

        /// <summary> The config has been applied; error tells why a failed change failed. </summary>
        void OnChanged(DTDRemoteConfigChangeResult result, string error);
    }
}
