// Stand-in for the native Windows library's dependency loader. The real one loads the library's own
// files; the stand-in library in stubs/UnityWrapper.Windows has none, so there is nothing to load.
namespace AnalyticsWindows.Analytics.Platform.Windows.Dependencies
{
    public static class DependenciesLoader
    {
        public static void EnsureLoaded()
        {
        }
    }
}
