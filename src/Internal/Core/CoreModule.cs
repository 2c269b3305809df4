/*
 * Lazily creates and caches one analytics proxy and one user card proxy, so each property returns
 * the same instance on every read after its first.
 */
namespace LansaVan.Analytics.Internal.Core
{
    internal static class CoreModule
    {
        private static Platform.IPlatformAnalytics analytics;
        private static Platform.IPlatformUserCard userCard;

        public static Platform.IPlatformAnalytics AnalyticsProxy
        {
            get { return analytics ?? (analytics = new AnalyticsProxy()); }
        }

        public static Platform.IPlatformUserCard UserCardProxy
        {
            get { return userCard ?? (userCard = new UserCardProxy()); }
        }
    }
}
