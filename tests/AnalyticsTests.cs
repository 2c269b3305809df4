/*
 * Drives the public DTDAnalytics calls and checks what comes out of them: the console line written
 * for each event, values read back through callbacks, and the error lines logged for bad
 * arguments. Events pairs each call with its expected line, and EventReachesTheNativeLibrary runs
 * one pair per theory case and runs frames until that line appears. Getter checks go through
 * Host.Get, which also asserts that the callback arrives on the test's own thread. Host clears the
 * console for each new test instance, so the Contains and DoesNotContain checks on Log see only
 * the current test's output.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace LansaVan.Analytics.Tests
{
    public class AnalyticsTests : Host
    {
        /// <summary>
        /// Each event call and the line that the native library writes for it to the Unity console.
        /// </summary>
        public static IEnumerable<object[]> Events()
        {
            // Score is added before hard, and the expected line lists them in that order, nested
            // under a "parameters" key.
            var parameters = new DTDCustomEventParameters();
            parameters.Add("score", 10);
            parameters.Add("hard", true);
            // The same resources map serves the CurrentBalance, LevelUp and FinishProgressionEvent
            // cases, so changing it changes all three expected lines.
            var resources = new Dictionary<string, long> { ["gold"] = 5 };
            // Packs a call and its expected line into the object array that MemberData needs for
            // each theory case.
            object[] Event(Action send, string line) => new object[] { send, line };

            // Each expected line is the method name, a space, and then the call's arguments as a
            // JSON array.
            yield return Event(() => DTDAnalytics.CustomEvent("opened"), "CustomEvent [\"opened\"]");
            yield return Event(() => DTDAnalytics.CustomEvent("won", parameters),
                "CustomEvent [\"won\",{\"parameters\":{\"score\":10,\"hard\":true}}]");
            // The accrual type is expected by its name, "Bought", not as a number.
            yield return Event(() => DTDAnalytics.CurrencyAccrual("gold", 3, "chest", DTDAccrualType.Bought),
                "CurrencyAccrual [\"gold\",3,\"chest\",\"Bought\"]");
            yield return Event(() => DTDAnalytics.VirtualCurrencyPayment("sword", "weapon", 1, 20, "gold"),
                "VirtualCurrencyPayment [\"sword\",\"weapon\",1,20,\"gold\"]");
            yield return Event(() => DTDAnalytics.VirtualCurrencyPayment("shield", "armor", 2,
                    new Dictionary<string, int> { ["gold"] = 7, ["gems"] = 1 }),
                "VirtualCurrencyPayment [\"shield\",\"armor\",2,{\"gold\":7,\"gems\":1}]");
            yield return Event(() => DTDAnalytics.CurrentBalance(resources), "CurrentBalance [{\"gold\":5}]");
            yield return Event(() => DTDAnalytics.RealCurrencyPayment("order-1", 1.99, "pack", "USD"),
                "RealCurrencyPayment [\"order-1\",1.99,\"pack\",\"USD\"]");
            yield return Event(() => DTDAnalytics.LevelUp(4), "LevelUp [4]");
            yield return Event(() => DTDAnalytics.LevelUp(5, resources), "LevelUp [5,{\"gold\":5}]");
            yield return Event(() => DTDAnalytics.StartProgressionEvent("cave"), "StartProgressionEvent [\"cave\"]");
            yield return Event(() => DTDAnalytics.StartProgressionEvent("cave",
                    new DTDStartProgressionEventParameters { Difficulty = 2, Source = "map" }),
                "StartProgressionEvent [\"cave\",{\"Difficulty\":2,\"Source\":\"map\"}]");
            yield return Event(() => DTDAnalytics.FinishProgressionEvent("cave"), "FinishProgressionEvent [\"cave\"]");
            // Spent is never set here, yet the expected line holds "Spent":{}, so an unset Spent
            // must reach the console as an empty map.
            yield return Event(() => DTDAnalytics.FinishProgressionEvent("cave",
                    new DTDFinishProgressionEventParameters { SuccessfulCompletion = true, Duration = 30, Earned = resources }),
                "FinishProgressionEvent [\"cave\",{\"SuccessfulCompletion\":true,\"Duration\":30,\"Spent\":{},\"Earned\":{\"gold\":5}}]");
            yield return Event(() => DTDAnalytics.Tutorial(2), "Tutorial [2]");
            yield return Event(() => DTDAnalytics.SocialNetworkConnect(new DTDSocialNetwork("vk")),
                "SocialNetworkConnect [\"vk\"]");
            yield return Event(() => DTDAnalytics.SocialNetworkPost(new DTDSocialNetwork("vk"), "record"),
                "SocialNetworkPost [\"vk\",\"record\"]");
            // Referral properties are expected as JSON keys spelled like their enum names.
            yield return Event(() => DTDAnalytics.Referrer(new Dictionary<DTDReferralProperty, string>
                    { [DTDReferralProperty.Country] = "NL", [DTDReferralProperty.LinkedLansaVanId] = "7" }),
                "Referrer [{\"Country\":\"NL\",\"LinkedLansaVanId\":\"7\"}]");
            yield return Event(() => DTDAnalytics.AdImpression("ads", 0.02, "menu", "banner"),
                "AdImpression [\"ads\",0.02,\"menu\",\"banner\"]");
            // These two take no arguments, so they pass as method groups and their lines end in an
            // empty array.
            yield return Event(DTDAnalytics.StartActivity, "StartActivity []");
            yield return Event(DTDAnalytics.StopActivity, "StopActivity []");
        }

        [Theory]
        [MemberData(nameof(Events))]
        public void EventReachesTheNativeLibrary(Action send, string line)
        {
            send();

            // WaitForLog is the only check here: it runs frames until the line shows up and fails
            // after ten seconds, so an event written on a later frame still passes.
            WaitForLog(line);
        }

        [Fact]
        public void ProgressionParametersAreSnapshotWhenTheEventIsCalled()
        {
            var parameters = new DTDStartProgressionEventParameters { Difficulty = 1, Source = "before" };

            DTDAnalytics.StartProgressionEvent("snapshot", parameters);
            // Changing Source after the call must not reach the line, which still says "before";
            // the call has to take its own copy of the parameters rather than read the object when
            // the line is written later.
            parameters.Source = "after";

            WaitForLog("StartProgressionEvent [\"snapshot\",{\"Difficulty\":1,\"Source\":\"before\"}]");
        }

        [Fact]
        public void InitializeReachesTheNativeLibrary()
        {
            DTDAnalytics.Initialize("app-key");

            WaitForLog("Initialized with the application key app-key");
        }

        [Fact]
        public void InitializeAppliesTheConfiguration()
        {
            DTDAnalytics.Initialize("app-key", new DTDAnalyticsConfiguration { UserId = "configured", CurrentLevel = 9 });

            // Both values come from the configuration object alone, with no setter call in
            // between.
            Assert.Equal("configured", Get<string>(DTDAnalytics.GetUserId));
            Assert.Equal(9, Get<int>(DTDAnalytics.GetCurrentLevel));
        }

        [Theory]
        [InlineData(null, "The application key argument value is null!")]
        [InlineData("", "The application key argument value is empty!")]
        [InlineData("\t\r\n", "The application key argument value is empty!")]
        public void InitializeWithABadKeyIsCanceled(string appKey, string error)
        {
            // The null, empty and whitespace-only keys must each log an error and a cancel line,
            // and no Initialized line may follow.
            DTDAnalytics.Initialize(appKey);
            DTDAnalytics.CustomEvent("after-initialize");

            // Waiting on the later event's line gives the earlier Initialize call's lines time to
            // reach the log before the Contains checks run.
            WaitForLog("CustomEvent [\"after-initialize\"]");
            Assert.Contains(error, Log);
            Assert.Contains("Execution of the Initialize method was canceled!", Log);
            Assert.DoesNotContain("Initialized with", Log);
        }

        [Fact]
        public void InitializationCompleteCallbackRunsOnTheMainThread()
        {
            var mainThread = Environment.CurrentManagedThreadId;
            var callbackThread = 0;
            // A thread id of 0 marks that the callback has not run yet.
            DTDAnalytics.SetInitializationCompleteCallback(() => callbackThread = Environment.CurrentManagedThreadId);

            DTDAnalytics.Initialize("app-key");

            RunFramesUntil(() => callbackThread != 0);
            Assert.Equal(mainThread, callbackThread);
        }

        [Fact]
        public void IdentifiersListenerGetsTheDeviceId()
        {
            string identifier = null;
            // No thread is checked here, so the id is passed through Volatile in case the listener
            // runs off the test thread.
            DTDAnalytics.SetIdentifiersListener(id => Volatile.Write(ref identifier, id));

            DTDAnalytics.Initialize("app-key");

            RunFramesUntil(() => Volatile.Read(ref identifier) != null);
            // The identifier must be the same one that GetDeviceId reports.
            Assert.Equal(Get<string>(DTDAnalytics.GetDeviceId), identifier);
        }

        [Fact]
        public void UserIdIsSetAndReplaced()
        {
            DTDAnalytics.SetUserId("player-1");
            Assert.Equal("player-1", Get<string>(DTDAnalytics.GetUserId));

            DTDAnalytics.ReplaceUserId("player-1", "player-2");
            Assert.Equal("player-2", Get<string>(DTDAnalytics.GetUserId));
        }

        [Fact]
        public void CurrentLevelIsReadAsIntAndLong()
        {
            DTDAnalytics.SetCurrentLevel(12);

            Assert.Equal(12, Get<int>(DTDAnalytics.GetCurrentLevel));
            // Get<long> compiles only if GetCurrentLevel also has an overload taking an
            // Action<long>; both reads must give 12.
            Assert.Equal(12L, Get<long>(DTDAnalytics.GetCurrentLevel));
        }

        [Fact]
        public void TrackingAvailabilityIsReadBack()
        {
            DTDAnalytics.SetTrackingAvailability(false);
            Assert.False(Get<bool>(DTDAnalytics.GetTrackingAvailability));

            DTDAnalytics.SetTrackingAvailability(true);
            Assert.True(Get<bool>(DTDAnalytics.GetTrackingAvailability));
        }

        [Fact]
        public void ApplicationVersionIsReadBack()
        {
            DTDAnalytics.SetApplicationVersion("2.1");

            Assert.Equal("2.1", Get<string>(DTDAnalytics.GetApplicationVersion));
        }

        [Fact]
        public void SdkVersionIsTheFactorysVersion()
        {
            Assert.Equal("3.8.5", Get<string>(DTDAnalytics.GetSdkVersion));
        }

        [Fact]
        public void DeviceIdStaysTheSame()
        {
            var deviceId = Get<string>(DTDAnalytics.GetDeviceId);

            Assert.False(string.IsNullOrEmpty(deviceId));
            // A second read must give the same non-empty id.
            Assert.Equal(deviceId, Get<string>(DTDAnalytics.GetDeviceId));
        }

        [Fact]
        public void LogLevelIsReadBackUnknownIncluded()
        {
            try
            {
                // The log level is static state shared by every test, so the finally block puts
                // Info back even when an assertion fails.
                DTDAnalytics.LogLevel = DTDLogLevel.Error;
                Assert.Equal(DTDLogLevel.Error, DTDAnalytics.LogLevel);

                DTDAnalytics.LogLevel = DTDLogLevel.Unknown;
                Assert.Equal(DTDLogLevel.Unknown, DTDAnalytics.LogLevel);
                // Unknown must be stored as it is, without a LogLevel error line.
                Assert.DoesNotContain("LogLevel method", Log);
            }
            finally
            {
                DTDAnalytics.LogLevel = DTDLogLevel.Info;
            }
        }

        [Fact]
        public void SendBufferedEventsEmptiesTheBuffer()
        {
            DTDAnalytics.CustomEvent("buffered");
            DTDAnalytics.SendBufferedEvents();
            // The first call sends at least the buffered event, so its count matches the regex,
            // which wants a positive number without a leading zero; the second call finds the
            // buffer empty and reports 0.
            DTDAnalytics.SendBufferedEvents();

            WaitForLog("Sent 0 buffered events");
            Assert.Matches("Sent [1-9][0-9]* buffered events", Log);
        }

        [Fact]
        public void DetailedLevelUpIsUnsupportedOnWindows()
        {
            var empty = new Dictionary<string, long>();

            // One empty map stands in for all four resource arguments; this overload is refused on
            // Windows with an error and a cancel line instead of an event.
            DTDAnalytics.LevelUp(3, empty, empty, empty, empty);

            WaitForLog("Execution of the LevelUp method was canceled!");
            Assert.Contains("Error: In the LevelUp method an error has occurred:\n\tNot supported for Windows platform.", Log);
        }

        [Fact]
        public void CoppaControlAndDestroySdkAreAcceptedAndIgnored()
        {
            DTDAnalytics.CoppaControlEnable();
            DTDAnalytics.DestroySDK();
            // The later event proves that neither call stopped sending, and no line may contain
            // "Error:".
            DTDAnalytics.CustomEvent("still-alive");

            WaitForLog("CustomEvent [\"still-alive\"]");
            Assert.DoesNotContain("Error:", Log);
        }

        [Fact]
        public void EventWithABadNameIsNotSent()
        {
            DTDAnalytics.CustomEvent("");
            // A name holding a null character is refused like an empty one; the expected message
            // spells it as a backslash followed by 0.
            DTDAnalytics.CustomEvent("bad\0name");
            DTDAnalytics.CustomEvent("good");

            WaitForLog("CustomEvent [\"good\"]");
            Assert.Contains("In the CustomEvent method an error has occurred:\n\tThe event name argument value is empty!", Log);
            Assert.Contains("The event name argument value contains \\0 symbol!", Log);
            Assert.DoesNotContain("CustomEvent [\"\"]", Log);
            // Neither refused name may show up as a CustomEvent line.
            Assert.DoesNotContain("CustomEvent [\"bad", Log);
        }

        [Fact]
        public void GetterRefusesANullCallback()
        {
            // The expected error text has a space after the tab, unlike the event errors above.
            DTDAnalytics.GetUserId(null);

            Assert.Contains("In the GetUserId method an error has occurred:\n\t The callback argument value is null!", Log);
        }
    }
}
