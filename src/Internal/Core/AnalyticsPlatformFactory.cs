using UnityEngine;

namespace LansaVan.Analytics.Internal.Core
{
    internal static class AnalyticsPlatformFactory
    {
        public static Platform.IPlatformAnalytics CreateAnalytics()
        {
#if UNITY_IOS && !UNITY_EDITOR
            return CreateIOSAnalytics();
#elif UNITY_OSX && !UNITY_EDITOR
            return CreateOSXAnalytics();
#elif UNITY_ANDROID && !UNITY_EDITOR
            return CreateAndroidAnalytics();
#elif WINDOWS_UWP && !UNITY_EDITOR
            return CreateWSAAnalytics();
#elif UNITY_STANDALONE_WIN && !UNITY_EDITOR
            return CreateWindowsAnalytics();
#elif UNITY_WEBGL && !UNITY_EDITOR
            return CreateWebGLAnalytics();
#endif
            return CreateWindowsAnalytics();
        }

        private static Platform.IPlatformAnalytics CreateAndroidAnalytics()
        {
            return null;
        }

        private static Platform.IPlatformAnalytics CreateIOSAnalytics()
        {
            return null;
        }

        private static Platform.IPlatformAnalytics CreateOSXAnalytics()
        {
            return null;
        }

        private static Platform.IPlatformAnalytics CreateWindowsAnalytics()
        {
            var analytics = new LansaVan.Analytics.Platform.Windows.Analytics();
            analytics.OnDebugMessage(Utils.Logger.DTDUnityLogger.OnDebugHandler);
            analytics.SetSdkVersion("3.8.5");
            return analytics;
        }

        private static Platform.IPlatformAnalytics CreateWSAAnalytics()
        {
            return null;
        }

        private static Platform.IPlatformAnalytics CreateWebGLAnalytics()
        {
            return null;
        }
    }
}
