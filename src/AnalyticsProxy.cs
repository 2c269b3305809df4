/*
 * Validates each public analytics call on the caller's thread, then hands the real work as a
 * closure to AsyncOperationDispatcher.TryToExecute through Execute. A call whose arguments fail a
 * check returns before anything is queued. Inside the closure the platform analytics is fetched
 * lazily from AnalyticsPlatformFactory, and any exception is reported through
 * ValidationRules.NotifyThatMethodHasError under the public method's name instead of reaching the
 * caller. LogLevel is the one member that skips Execute and talks to the platform directly. The
 * closures capture arguments as they are, and only the progression parameters are cloned first.
 */
using System;
using System.Collections.Generic;
using LansaVan.Analytics.ABTest;
using LansaVan.Analytics.Internal.Core;
using LansaVan.Analytics.Internal.Restrictions;
using LansaVan.Utils;

namespace LansaVan.Analytics
{
    internal class AnalyticsProxy : Platform.IPlatformAnalytics
    {
        /// <summary>
        /// Holds the platform once the factory has returned one. A null from the factory is stored
        /// as well, so the ?? in PlatformAnalytics sees null again and calls the factory anew on
        /// the next access; the proxy keeps retrying until it gets an instance and reuses it after
        /// that.
        /// </summary>
        private Platform.IPlatformAnalytics platformAnalytics;

        /// <summary>
        /// The platform analytics is created lazily. If the factory returns null, every operation
        /// below is skipped silently.
        /// </summary>
        private Platform.IPlatformAnalytics PlatformAnalytics =>
            platformAnalytics ?? (platformAnalytics = AnalyticsPlatformFactory.CreateAnalytics());

        /// <summary>
        /// The log level is read and written on the calling thread, so a read sees the last write.
        /// </summary>
        public DTDLogLevel LogLevel
        {
            get
            {
                try
                {
                    // Gives Unknown when no platform could be created, and the catch below gives
                    // Unknown when the platform throws.
                    return PlatformAnalytics?.LogLevel ?? DTDLogLevel.Unknown;
                }
                catch (Exception e)
                {
                    // A throw from the factory or from the platform's getter lands here, so this
                    // getter never passes an exception on.
                    ValidationRules.NotifyThatMethodHasError("LogLevel", e);
                    return DTDLogLevel.Unknown;
                }
            }
            set
            {
                try
                {
                    // Read once into a local, so a null factory result costs one factory call
                    // rather than a second one on the assignment.
                    var platform = PlatformAnalytics;
                    if (platform != null)
                    {
                        // The assignment is skipped when no platform exists, so the level set then
                        // is not kept for a platform created later.
                        platform.LogLevel = value;
                    }
                }
                catch (Exception e)
                {
                    ValidationRules.NotifyThatMethodHasError("LogLevel", e);
                }
            }
        }

        /// <summary>
        /// Takes no arguments, so nothing is checked before the call is queued; CoppaControlEnable
        /// below works the same way.
        /// </summary>
        public void DestroySDK()
        {
            Execute("DestroySDK", platform => platform.DestroySDK());
        }

        public void CoppaControlEnable()
        {
            Execute("CoppaControlEnable", platform => platform.CoppaControlEnable());
        }

        public void Initialize(string appKey)
        {
            // ValidateInitializationKey gives back the key to pass on, or null when appKey is
            // rejected. The returned key, not appKey, is what reaches the platform.
            var key = ValidationRules.ValidateInitializationKey(appKey);
            if (key == null)
            {
                return;
            }

            Execute("Initialize", platform => platform.Initialize(key));
        }

        public void Initialize(string appKey, DTDAnalyticsConfiguration analyticsConfiguration)
        {
            // The configuration is checked before the key, so a null configuration returns before
            // the key is ever validated.
            if (!Validator.NotNull("Initialize", "The configuration argument value", analyticsConfiguration))
            {
                return;
            }

            var key = ValidationRules.ValidateInitializationKey(appKey);
            if (key == null)
            {
                return;
            }

            Execute("Initialize", platform => platform.Initialize(key, analyticsConfiguration));
        }

        /// <summary>
        /// A null listener is allowed; the remote config results are then dropped.
        /// </summary>
        public void InitializeWithAbTest(string appKey, DTDAnalyticsConfiguration analyticsConfiguration,
            IDTDRemoteConfigListener configListener)
        {
            // Checks run in the same order as Initialize with a configuration. configListener is
            // not checked and is captured as is, even when null.
            if (!Validator.NotNull("InitializeWithAbTest", "The configuration argument value", analyticsConfiguration))
            {
                return;
            }

            var key = ValidationRules.ValidateInitializationKey(appKey);
            if (key == null)
            {
                return;
            }

            Execute("InitializeWithAbTest",
                platform => platform.InitializeWithAbTest(key, analyticsConfiguration, configListener));
        }

        /// <summary>
        /// Only the key is validated here, and no configuration object is passed on.
        /// </summary>
        public void InitializeWithAbTest(string appKey, IDTDRemoteConfigListener configListener)
        {
            var key = ValidationRules.ValidateInitializationKey(appKey);
            if (key == null)
            {
                return;
            }

            Execute("InitializeWithAbTest", platform => platform.InitializeWithAbTest(key, configListener));
        }

        public void SetUserId(string userId)
        {
            // IsValidName rejects the id before anything is queued, so nothing reaches the
            // platform for an invalid id.
            if (!IsValidName("SetUserId", "The user id argument value", userId))
            {
                return;
            }

            Execute("SetUserId", platform => platform.SetUserId(userId));
        }

        public void ReplaceUserId(string fromUserId, string toUserId)
        {
            // Both ids must pass. Because of ||, the to id is not checked at all when the from id
            // already fails.
            if (!IsValidName("ReplaceUserId", "The from user id argument value", fromUserId) ||
                !IsValidName("ReplaceUserId", "The to user id argument value", toUserId))
            {
                return;
            }

            Execute("ReplaceUserId", platform => platform.ReplaceUserId(fromUserId, toUserId));
        }

        public void SetCurrentLevel(int level)
        {
            // Any int is accepted, including zero and negatives, because the proxy does no range
            // check; Tutorial and the level-only LevelUp behave the same.
            Execute("SetCurrentLevel", platform => platform.SetCurrentLevel(level));
        }

        public void SetTrackingAvailability(bool trackingValue)
        {
            Execute("SetTrackingAvailability", platform => platform.SetTrackingAvailability(trackingValue));
        }

        public void SetApplicationVersion(string version)
        {
            if (!IsValidName("SetApplicationVersion", "The version argument value", version))
            {
                return;
            }

            // The version must pass the same name rule as the ids and event names.
            Execute("SetApplicationVersion", platform => platform.SetApplicationVersion(version));
        }

        public void GetDeviceId(Action<string> onDeviceIdCallback)
        {
            // Each getter only checks that the callback is not null and then queues the request.
            // The callback itself is handed to the platform, which calls it with the value.
            if (!Validator.NotNull("GetDeviceId", "The callback argument value", onDeviceIdCallback))
            {
                return;
            }

            Execute("GetDeviceId", platform => platform.GetDeviceId(onDeviceIdCallback));
        }

        public void GetApplicationVersion(Action<string> onGetApplicationVersionCallback)
        {
            if (!Validator.NotNull("GetApplicationVersion", "The callback argument value",
                    onGetApplicationVersionCallback))
            {
                return;
            }

            Execute("GetApplicationVersion",
                platform => platform.GetApplicationVersion(onGetApplicationVersionCallback));
        }

        public void GetSdkVersion(Action<string> onGetSdkVersionCallback)
        {
            if (!Validator.NotNull("GetSdkVersion", "The callback argument value", onGetSdkVersionCallback))
            {
                return;
            }

            Execute("GetSdkVersion", platform => platform.GetSdkVersion(onGetSdkVersionCallback));
        }

        public void GetUserId(Action<string> onGetUserIdCallback)
        {
            if (!Validator.NotNull("GetUserId", "The callback argument value", onGetUserIdCallback))
            {
                return;
            }

            Execute("GetUserId", platform => platform.GetUserId(onGetUserIdCallback));
        }

        public void GetCurrentLevel(Action<int> onGetCurrentLevelCallback)
        {
            if (!Validator.NotNull("GetCurrentLevel", "The callback argument value", onGetCurrentLevelCallback))
            {
                return;
            }

            Execute("GetCurrentLevel", platform => platform.GetCurrentLevel(onGetCurrentLevelCallback));
        }

        /// <summary>
        /// The two overloads differ only in the callback's parameter type. A lambda with an untyped
        /// parameter fits both, so a caller has to write the type out to pick one.
        /// </summary>
        public void GetCurrentLevel(Action<long> onGetCurrentLevelCallback)
        {
            if (!Validator.NotNull("GetCurrentLevel", "The callback argument value", onGetCurrentLevelCallback))
            {
                return;
            }

            Execute("GetCurrentLevel", platform => platform.GetCurrentLevel(onGetCurrentLevelCallback));
        }

        public void GetTrackingAvailability(Action<bool> onGetTrackingAvailabilityCallback)
        {
            if (!Validator.NotNull("GetTrackingAvailability", "The callback argument value",
                    onGetTrackingAvailabilityCallback))
            {
                return;
            }

            Execute("GetTrackingAvailability",
                platform => platform.GetTrackingAvailability(onGetTrackingAvailabilityCallback));
        }

        public void CustomEvent(string eventName, DTDCustomEventParameters parameters)
        {
            // The name is checked first, then the parameters. The parameters object is captured by
            // reference and not cloned, so if the queued call runs later, changes the caller makes
            // in between can reach the event.
            if (!IsValidName("CustomEvent", "The event name argument value", eventName) ||
                !Validator.NotNull("CustomEvent", "The parameters argument value", parameters))
            {
                return;
            }

            Execute("CustomEvent", platform => platform.CustomEvent(eventName, parameters));
        }

        public void CustomEvent(string eventName)
        {
            if (!IsValidName("CustomEvent", "The event name argument value", eventName))
            {
                return;
            }

            Execute("CustomEvent", platform => platform.CustomEvent(eventName));
        }

        public void CurrencyAccrual(string currencyName, int currencyAmount, string source,
            DTDAccrualType accrualType)
        {
            // Only the two strings are checked; currencyAmount may be zero or negative, and
            // accrualType is passed as is.
            if (!IsValidName("CurrencyAccrual", "The currency name argument value", currencyName) ||
                !IsValidName("CurrencyAccrual", "The source argument value", source))
            {
                return;
            }

            Execute("CurrencyAccrual",
                platform => platform.CurrencyAccrual(currencyName, currencyAmount, source, accrualType));
        }

        public void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            int purchasePrice, string purchaseCurrency)
        {
            // All three strings must pass the name rule, while purchaseAmount and purchasePrice
            // get no range check.
            if (!IsValidName("VirtualCurrencyPayment", "The purchase id argument value", purchaseId) ||
                !IsValidName("VirtualCurrencyPayment", "The purchase type argument value", purchaseType) ||
                !IsValidName("VirtualCurrencyPayment", "The purchase currency argument value", purchaseCurrency))
            {
                return;
            }

            Execute("VirtualCurrencyPayment", platform => platform.VirtualCurrencyPayment(purchaseId, purchaseType,
                purchaseAmount, purchasePrice, purchaseCurrency));
        }

        public void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            Dictionary<string, int> resources)
        {
            // In this overload the price is a resources dictionary, which must be non-null; its
            // entries are not inspected.
            if (!IsValidName("VirtualCurrencyPayment", "The purchase id argument value", purchaseId) ||
                !IsValidName("VirtualCurrencyPayment", "The purchase type argument value", purchaseType) ||
                !Validator.NotNull("VirtualCurrencyPayment", "The resources argument value", resources))
            {
                return;
            }

            Execute("VirtualCurrencyPayment",
                platform => platform.VirtualCurrencyPayment(purchaseId, purchaseType, purchaseAmount, resources));
        }

        public void LevelUp(int level, Dictionary<string, long> balance, Dictionary<string, long> spent,
            Dictionary<string, long> earned, Dictionary<string, long> bought)
        {
            // This overload checks none of the four dictionaries, so nulls are passed to the
            // platform as they are. The two-argument LevelUp below does reject a null resources
            // dictionary.
            Execute("LevelUp", platform => platform.LevelUp(level, balance, spent, earned, bought));
        }

        public void LevelUp(int level, Dictionary<string, long> resources)
        {
            if (!Validator.NotNull("LevelUp", "The resources argument value", resources))
            {
                return;
            }

            Execute("LevelUp", platform => platform.LevelUp(level, resources));
        }

        public void LevelUp(int level)
        {
            Execute("LevelUp", platform => platform.LevelUp(level));
        }

        public void CurrentBalance(Dictionary<string, long> balance)
        {
            // Only null is checked here; the entries of the balance are not inspected.
            if (!Validator.NotNull("CurrentBalance", "The balance argument value", balance))
            {
                return;
            }

            Execute("CurrentBalance", platform => platform.CurrentBalance(balance));
        }

        /// <summary>
        /// StartActivity and StopActivity are queued with no checks, and nothing in the proxy keeps
        /// them paired.
        /// </summary>
        public void StartActivity()
        {
            Execute("StartActivity", platform => platform.StartActivity());
        }

        public void StopActivity()
        {
            Execute("StopActivity", platform => platform.StopActivity());
        }

        /// <summary>
        /// The parameters are cloned before the call is queued, so later changes by the caller do
        /// not reach the event.
        /// </summary>
        public void StartProgressionEvent(string eventName, DTDStartProgressionEventParameters parameters)
        {
            if (!IsValidName("StartProgressionEvent", "The event name argument value", eventName) ||
                !Validator.NotNull("StartProgressionEvent", "The parameters argument value", parameters))
            {
                return;
            }

            // The clone is taken after validation, so a null parameters object never reaches
            // Clone.
            var snapshot = parameters.Clone();
            Execute("StartProgressionEvent", platform => platform.StartProgressionEvent(eventName, snapshot));
        }

        public void StartProgressionEvent(string eventName)
        {
            if (!IsValidName("StartProgressionEvent", "The event name argument value", eventName))
            {
                return;
            }

            Execute("StartProgressionEvent", platform => platform.StartProgressionEvent(eventName));
        }

        public void FinishProgressionEvent(string eventName, DTDFinishProgressionEventParameters parameters)
        {
            if (!IsValidName("FinishProgressionEvent", "The event name argument value", eventName) ||
                !Validator.NotNull("FinishProgressionEvent", "The parameters argument value", parameters))
            {
                return;
            }

            // The finish parameters are cloned in the same way as the start parameters, so the
            // caller may change or reuse them right after this returns.
            var snapshot = parameters.Clone();
            Execute("FinishProgressionEvent", platform => platform.FinishProgressionEvent(eventName, snapshot));
        }

        public void FinishProgressionEvent(string eventName)
        {
            if (!IsValidName("FinishProgressionEvent", "The event name argument value", eventName))
            {
                return;
            }

            Execute("FinishProgressionEvent", platform => platform.FinishProgressionEvent(eventName));
        }

        public void RealCurrencyPayment(string orderId, double price, string productionId, string currencyCode)
        {
            // The checks run in argument order: order id, product id, then currency code. The
            // price is a double and is not checked, so zero, negative values or NaN pass.
            if (!IsValidName("RealCurrencyPayment", "The order id argument value", orderId) ||
                !IsValidName("RealCurrencyPayment", "The product id argument value", productionId) ||
                !IsValidName("RealCurrencyPayment", "The currency code argument value", currencyCode))
            {
                return;
            }

            Execute("RealCurrencyPayment",
                platform => platform.RealCurrencyPayment(orderId, price, productionId, currencyCode));
        }

        public void Tutorial(int step)
        {
            Execute("Tutorial", platform => platform.Tutorial(step));
        }

        public void SocialNetworkConnect(DTDSocialNetwork socialNetwork)
        {
            if (!Validator.NotNull("SocialNetworkConnect", "The social network argument value", socialNetwork))
            {
                return;
            }

            Execute("SocialNetworkConnect", platform => platform.SocialNetworkConnect(socialNetwork));
        }

        public void SocialNetworkPost(DTDSocialNetwork socialNetwork, string reason)
        {
            // The network is checked before the reason, and the reason must pass the same name
            // rule as event names.
            if (!Validator.NotNull("SocialNetworkPost", "The social network argument value", socialNetwork) ||
                !IsValidName("SocialNetworkPost", "The reason argument value", reason))
            {
                return;
            }

            Execute("SocialNetworkPost", platform => platform.SocialNetworkPost(socialNetwork, reason));
        }

        public void Referrer(Dictionary<DTDReferralProperty, string> referrerData)
        {
            // Only the dictionary itself is checked, so its string values may still be null or
            // empty.
            if (!Validator.NotNull("Referrer", "The referrer data argument value", referrerData))
            {
                return;
            }

            Execute("Referrer", platform => platform.Referrer(referrerData));
        }

        public void SendBufferedEvents()
        {
            Execute("SendBufferedEvents", platform => platform.SendBufferedEvents());
        }

        public void SetInitializationCompleteCallback(Action callback)
        {
            // Unlike the A/B test listener, a null callback is rejected here and nothing is
            // queued; SetIdentifiersListener below rejects a null listener the same way.
            if (!Validator.NotNull("SetInitializationCompleteCallback", "The callback argument value", callback))
            {
                return;
            }

            Execute("SetInitializationCompleteCallback",
                platform => platform.SetInitializationCompleteCallback(callback));
        }

        public void SetIdentifiersListener(DTDIdentifiersListener listener)
        {
            if (!Validator.NotNull("SetIdentifiersListener", "The listener argument value", listener))
            {
                return;
            }

            Execute("SetIdentifiersListener", platform => platform.SetIdentifiersListener(listener));
        }

        public void AdImpression(string network, double revenue, string placement, string unit)
        {
            // Only the network name is validated. Placement and unit may be null or empty, and
            // revenue is passed unchecked.
            if (!IsValidName("AdImpression", "The network argument value", network))
            {
                return;
            }

            Execute("AdImpression", platform => platform.AdImpression(network, revenue, placement, unit));
        }

        private static bool IsValidName(string method, string argument, string value)
        {
            // && runs the null-terminator check only after NotNullOrEmpty has returned true for
            // the value.
            return Validator.NotNullOrEmpty(method, argument, value) &&
                   Validator.NotContainsNullTerminator(method, argument, value);
        }

        /// <summary>
        /// Queues the operation on the platform analytics; an exception is logged against method.
        /// </summary>
        private void Execute(string method, Action<Platform.IPlatformAnalytics> operation)
        {
            // Execute returns as soon as TryToExecute does. Whether the action runs at once or
            // later is up to the dispatcher.
            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        // The platform is fetched inside the action rather than when Execute is
                        // called, so the lazy creation and any factory retry happen wherever
                        // TryToExecute runs the action.
                        var platform = PlatformAnalytics;
                        if (platform != null)
                        {
                            operation(platform);
                        }
                    }
                    catch (Exception e)
                    {
                        // Catching inside the action keeps a platform failure from leaving
                        // TryToExecute. method is the public name each caller passes, so, for
                        // example, all three LevelUp overloads report as LevelUp.
                        ValidationRules.NotifyThatMethodHasError(method, e);
                    }
                }
            );
        }
    }
}
