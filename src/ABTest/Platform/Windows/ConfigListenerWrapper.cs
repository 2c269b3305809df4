using LansaVan.Analytics.Platform.Windows.Utils;
using LansaVan.Utils;

namespace LansaVan.Analytics.ABTest.Platform.Windows
{
    /// <summary>
    /// Hands the native library's remote config results, converted, to the game's listener on the
    /// main thread. The game's listener may be null, and then the results are dropped.
    /// </summary>
    internal class ConfigListenerWrapper : UnityWrapper.Windows.IDTDRemoteConfigListener
    {
        private readonly IDTDRemoteConfigListener listener;

        public ConfigListenerWrapper(IDTDRemoteConfigListener listener)
        {
            this.listener = listener;
        }

        public void OnReceived(UnityWrapper.Windows.DTDRemoteConfigReceiveResult result)
        {
            var converted = NativeConverter.ConvertFromNative(result);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() => listener?.OnReceived(converted));
        }

        public void OnChanged(UnityWrapper.Windows.DTDRemoteConfigChangeResult result, string error)
        {
            var converted = NativeConverter.ConvertFromNative(result);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() => listener?.OnChanged(converted, error));
        }
    }
}
