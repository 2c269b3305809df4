/*
 * Checks the A/B-test remote config against the Windows stub, reached here as NativeRemoteConfig,
 * which stands in for the server. A test puts experiment values into
 * NativeRemoteConfig.ServerExperiment, initializes with a Listener, and runs frames until
 * OnReceived arrives; then it applies or resets the config and reads DTDRemoteConfig.Config back.
 * Defaults set on the SDK side are awaited until the stub holds them, since they may reach it only
 * on a later frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LansaVan.Analytics.ABTest;
using Xunit;
using NativeRemoteConfig = LansaVan.Analytics.UnityWrapper.Windows.DTDRemoteConfig;

namespace LansaVan.Analytics.Tests
{
    public class RemoteConfigTests : Host
    {
        /// <summary>
        /// Records the last receive and change results, where null means that callback has not come
        /// yet; both callbacks must arrive on the thread that built the listener, which is the test
        /// thread.
        /// </summary>
        private class Listener : IDTDRemoteConfigListener
        {
            private readonly int mainThread = Environment.CurrentManagedThreadId;
            public DTDRemoteConfigReceiveResult? Received;
            public DTDRemoteConfigChangeResult? Changed;

            public void OnReceived(DTDRemoteConfigReceiveResult result)
            {
                Assert.Equal(mainThread, Environment.CurrentManagedThreadId);
                Received = result;
            }

            public void OnChanged(DTDRemoteConfigChangeResult result, string error)
            {
                Assert.Equal(mainThread, Environment.CurrentManagedThreadId);
                Changed = result;
            }
        }

        /// <summary>
        /// Sets the defaults and runs frames until the platform config holds them too.
        /// </summary>
        private static void SetDefaults()
        {
            var defaults = new Dictionary<string, object> { ["difficulty"] = "normal", ["lives"] = 3 };
            DTDRemoteConfig.Defaults = defaults;
            // The == operator on dictionaries compares references, so the wait ends only when the
            // very same dictionary object has been handed to the stub.
            RunFramesUntil(() => NativeRemoteConfig.Defaults == defaults);
        }

        private static Listener InitializeWithExperiment(Dictionary<string, object> experiment)
        {
            // Set before initializing, because the receive result depends on it: an empty
            // experiment is reported as Empty.
            NativeRemoteConfig.ServerExperiment = experiment;
            var listener = new Listener();
            DTDAnalytics.InitializeWithAbTest("app-key", new DTDAnalyticsConfiguration(), listener);
            RunFramesUntil(() => listener.Received != null);
            return listener;
        }

        [Fact]
        public void DefaultsFillTheConfig()
        {
            SetDefaults();

            Assert.Equal("normal", DTDRemoteConfig.Config["difficulty"].StringValue);
            Assert.Equal(DTDRemoteConfigSource.Defaults, DTDRemoteConfig.Config["lives"].Source);
            // The keys must come out in the order the defaults were given, difficulty and then
            // lives.
            Assert.Equal(new[] { "difficulty", "lives" }, DTDRemoteConfig.Config.Cast<KeyValuePair<string, DTDRemoteConfigValue>>().Select(pair => pair.Key));
        }

        [Fact]
        public void ApplyConfigLaysTheExperimentOverTheDefaults()
        {
            SetDefaults();
            var listener = InitializeWithExperiment(new Dictionary<string, object> { ["difficulty"] = "hard" });
            Assert.Equal(DTDRemoteConfigReceiveResult.Success, listener.Received);

            DTDRemoteConfig.ApplyConfig();

            Assert.Equal("hard", DTDRemoteConfig.Config["difficulty"].StringValue);
            Assert.Equal(DTDRemoteConfigSource.Server, DTDRemoteConfig.Config["difficulty"].Source);
            // The default 3 was an int and comes back as the string "3"; lives keeps Defaults as
            // its source because the experiment has no such key.
            Assert.Equal("3", DTDRemoteConfig.Config["lives"].StringValue);
            Assert.Equal(DTDRemoteConfigSource.Defaults, DTDRemoteConfig.Config["lives"].Source);
            Assert.False(DTDRemoteConfig.Config.HasKey("missing"));
            // A missing key reports false from HasKey, yet reading it still gives a value, with
            // Source Empty, rather than throwing.
            Assert.Equal("", DTDRemoteConfig.Config["missing"].StringValue);
            Assert.Equal(DTDRemoteConfigSource.Empty, DTDRemoteConfig.Config["missing"].Source);
            // OnChanged is awaited by running frames, and the listener's thread check still
            // applies.
            RunFramesUntil(() => listener.Changed != null);
            Assert.Equal(DTDRemoteConfigChangeResult.Success, listener.Changed);
        }

        [Fact]
        public void NoExperimentValuesAreReceivedAsEmpty()
        {
            var listener = InitializeWithExperiment(new Dictionary<string, object>());

            Assert.Equal(DTDRemoteConfigReceiveResult.Empty, listener.Received);
        }

        [Fact]
        public void ResetConfigBringsBackTheDefaults()
        {
            SetDefaults();
            InitializeWithExperiment(new Dictionary<string, object> { ["difficulty"] = "hard" });
            DTDRemoteConfig.ApplyConfig();

            DTDRemoteConfig.ResetConfig();

            // The reset takes effect over frames, so the test waits for the default value to come
            // back.
            RunFramesUntil(() => DTDRemoteConfig.Config["difficulty"].StringValue == "normal");
            Assert.Equal(DTDRemoteConfigSource.Defaults, DTDRemoteConfig.Config["difficulty"].Source);
        }

        [Fact]
        public void CacheTestExperimentReachesTheNativeLibrary()
        {
            // Here initialization comes before the defaults, the reverse of the other tests.
            InitializeWithExperiment(new Dictionary<string, object>());
            SetDefaults();

            DTDRemoteConfig.CacheTestExperiment();

            WaitForLog("The test experiment is cached");
        }

        [Theory]
        [InlineData(3, 2.5)]
        [InlineData(1.5, 1.0)]
        [InlineData(1.2, 1.2)]
        public void WaitsReachTheNativeLibraryWithTheWindowsOffset(double wait, double nativeWait)
        {
            SetDefaults();

            DTDRemoteConfig.RemoteConfigWaiting = wait;
            DTDRemoteConfig.GroupDefinitionWaiting = wait;

            // Setting the waits takes effect over frames, so the test waits until the public
            // getter reports the new value.
            RunFramesUntil(() => DTDRemoteConfig.GroupDefinitionWaiting == wait);
            Assert.Equal(wait, DTDRemoteConfig.RemoteConfigWaiting);
            // The stub gets the wait shifted for Windows: 3 becomes 2.5 and 1.5 becomes 1.0, yet
            // 1.2 stays 1.2; the public getters keep the value as set, and the native values are
            // compared to six decimal places.
            Assert.Equal(nativeWait, NativeRemoteConfig.RemoteConfigWaiting, 6);
            Assert.Equal(nativeWait, NativeRemoteConfig.GroupDefinitionWaiting, 6);
        }
    }
}
