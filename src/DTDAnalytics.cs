using System;
using System.Collections.Generic;
using LansaVan.Analytics.ABTest;

namespace LansaVan.Analytics
{
    /// <summary>
    /// Class provides the API for the SDK's analytics: initialization, the user's state and events.
    /// </summary>
    public static class DTDAnalytics
    {
        /// <summary>
        /// The level of the SDK's log messages.
        /// </summary>
        public static DTDLogLevel LogLevel
        {
            // Every call goes through the shared proxy from CoreModule. That proxy validates the
            // arguments, dispatches the work and logs any failure rather than throwing to the
            // caller.
            get { return Internal.Core.CoreModule.AnalyticsProxy.LogLevel; }
            set { Internal.Core.CoreModule.AnalyticsProxy.LogLevel = value; }
        }

        /// <summary>
        /// Destroys the SDK. Accepted and ignored on Windows.
        /// </summary>
        public static void DestroySDK()
        {
            Internal.Core.CoreModule.AnalyticsProxy.DestroySDK();
        }

        /// <summary>
        /// Turns on COPPA control. Accepted and ignored on Windows.
        /// </summary>
        public static void CoppaControlEnable()
        {
            Internal.Core.CoreModule.AnalyticsProxy.CoppaControlEnable();
        }

        /// <summary>
        /// Initializes the SDK.
        /// </summary>
        /// <param name="appKey">The application key.</param>
        public static void Initialize(string appKey)
        {
            Internal.Core.CoreModule.AnalyticsProxy.Initialize(appKey);
        }

        /// <summary>
        /// Initializes the SDK with settings.
        /// </summary>
        /// <param name="appKey">The application key.</param>
        /// <param name="analyticsConfiguration">The settings applied at initialization.</param>
        public static void Initialize(string appKey, DTDAnalyticsConfiguration analyticsConfiguration)
        {
            Internal.Core.CoreModule.AnalyticsProxy.Initialize(appKey, analyticsConfiguration);
        }

        /// <summary>
        /// Initializes the SDK with settings and the A/B test.
        /// </summary>
        /// <param name="appKey">The application key.</param>
        /// <param name="analyticsConfiguration">The settings applied at initialization.</param>
        /// <param name="configListener">Hears of the remote config.</param>
        public static void InitializeWithAbTest(string appKey, DTDAnalyticsConfiguration analyticsConfiguration,
            IDTDRemoteConfigListener configListener)
        {
            Internal.Core.CoreModule.AnalyticsProxy.InitializeWithAbTest(appKey, analyticsConfiguration, configListener);
        }

        /// <summary>
        /// Initializes the SDK with the A/B test.
        /// </summary>
        /// <param name="appKey">The application key.</param>
        /// <param name="configListener">Hears of the remote config.</param>
        public static void InitializeWithAbTest(string appKey, IDTDRemoteConfigListener configListener)
        {
            Internal.Core.CoreModule.AnalyticsProxy.InitializeWithAbTest(appKey, configListener);
        }

        /// <summary>
        /// Sets the user's id.
        /// </summary>
        public static void SetUserId(string userId)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SetUserId(userId);
        }

        /// <summary>
        /// Replaces the user's id.
        /// </summary>
        public static void ReplaceUserId(string fromUserId, string toUserId)
        {
            Internal.Core.CoreModule.AnalyticsProxy.ReplaceUserId(fromUserId, toUserId);
        }

        /// <summary>
        /// Sets the player's current level.
        /// </summary>
        public static void SetCurrentLevel(int level)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SetCurrentLevel(level);
        }

        /// <summary>
        /// Sets whether the user allows tracking.
        /// </summary>
        public static void SetTrackingAvailability(bool trackingValue)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SetTrackingAvailability(trackingValue);
        }

        /// <summary>
        /// Sets the application's version.
        /// </summary>
        public static void SetApplicationVersion(string version)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SetApplicationVersion(version);
        }

        /// <summary>
        /// Gets the device id; the callback runs on the main thread.
        /// </summary>
        public static void GetDeviceId(Action<string> onDeviceIdCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetDeviceId(onDeviceIdCallback);
        }

        /// <summary>
        /// Gets the application's version; the callback runs on the main thread.
        /// </summary>
        public static void GetApplicationVersion(Action<string> onGetApplicationVersionCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetApplicationVersion(onGetApplicationVersionCallback);
        }

        /// <summary>
        /// Gets the SDK's version; the callback runs on the main thread.
        /// </summary>
        public static void GetSdkVersion(Action<string> onGetSdkVersionCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetSdkVersion(onGetSdkVersionCallback);
        }

        /// <summary>
        /// Gets the user's id; the callback runs on the main thread.
        /// </summary>
        public static void GetUserId(Action<string> onGetUserIdCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetUserId(onGetUserIdCallback);
        }

        /// <summary>
        /// Gets the player's current level; the callback runs on the main thread.
        /// </summary>
        public static void GetCurrentLevel(Action<int> onGetCurrentLevelCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetCurrentLevel(onGetCurrentLevelCallback);
        }

        /// <summary>
        /// Gets the player's current level as a long; the callback runs on the main thread.
        /// </summary>
        public static void GetCurrentLevel(Action<long> onGetCurrentLevelCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetCurrentLevel(onGetCurrentLevelCallback);
        }

        /// <summary>
        /// Gets whether the user allows tracking; the callback runs on the main thread.
        /// </summary>
        public static void GetTrackingAvailability(Action<bool> onGetTrackingAvailabilityCallback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.GetTrackingAvailability(onGetTrackingAvailabilityCallback);
        }

        /// <summary>
        /// Sends a custom event with parameters.
        /// </summary>
        public static void CustomEvent(string eventName, DTDCustomEventParameters parameters)
        {
            Internal.Core.CoreModule.AnalyticsProxy.CustomEvent(eventName, parameters);
        }

        /// <summary>
        /// Sends a custom event.
        /// </summary>
        public static void CustomEvent(string eventName)
        {
            Internal.Core.CoreModule.AnalyticsProxy.CustomEvent(eventName);
        }

        /// <summary>
        /// Sends a currency accrual.
        /// </summary>
        public static void CurrencyAccrual(string currencyName, int currencyAmount, string source,
            DTDAccrualType accrualType)
        {
            Internal.Core.CoreModule.AnalyticsProxy.CurrencyAccrual(currencyName, currencyAmount, source, accrualType);
        }

        /// <summary>
        /// Sends a purchase paid in one virtual currency.
        /// </summary>
        public static void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            int purchasePrice, string purchaseCurrency)
        {
            Internal.Core.CoreModule.AnalyticsProxy.VirtualCurrencyPayment(purchaseId, purchaseType, purchaseAmount,
                purchasePrice, purchaseCurrency);
        }

        /// <summary>
        /// Sends a purchase paid in several virtual currencies.
        /// </summary>
        public static void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            Dictionary<string, int> resources)
        {
            Internal.Core.CoreModule.AnalyticsProxy.VirtualCurrencyPayment(purchaseId, purchaseType, purchaseAmount,
                resources);
        }

        /// <summary>
        /// Sends a level up with the balance and the currencies spent, earned and bought. Not
        /// supported on Windows: the call ends in a logged error.
        /// </summary>
        public static void LevelUp(int level, Dictionary<string, long> balance, Dictionary<string, long> spent,
            Dictionary<string, long> earned, Dictionary<string, long> bought)
        {
            Internal.Core.CoreModule.AnalyticsProxy.LevelUp(level, balance, spent, earned, bought);
        }

        /// <summary>
        /// Sends a level up with the player's resources.
        /// </summary>
        public static void LevelUp(int level, Dictionary<string, long> resources)
        {
            Internal.Core.CoreModule.AnalyticsProxy.LevelUp(level, resources);
        }

        /// <summary>
        /// Sends a level up.
        /// </summary>
        public static void LevelUp(int level)
        {
            Internal.Core.CoreModule.AnalyticsProxy.LevelUp(level);
        }

        /// <summary>
        /// Sends the player's current balance.
        /// </summary>
        public static void CurrentBalance(Dictionary<string, long> balance)
        {
            Internal.Core.CoreModule.AnalyticsProxy.CurrentBalance(balance);
        }

        /// <summary>
        /// Starts the user's activity.
        /// </summary>
        public static void StartActivity()
        {
            Internal.Core.CoreModule.AnalyticsProxy.StartActivity();
        }

        /// <summary>
        /// Stops the user's activity.
        /// </summary>
        public static void StopActivity()
        {
            Internal.Core.CoreModule.AnalyticsProxy.StopActivity();
        }

        /// <summary>
        /// Sends the start of a progression event with parameters.
        /// </summary>
        public static void StartProgressionEvent(string eventName, DTDStartProgressionEventParameters parameters)
        {
            Internal.Core.CoreModule.AnalyticsProxy.StartProgressionEvent(eventName, parameters);
        }

        /// <summary>
        /// Sends the start of a progression event.
        /// </summary>
        public static void StartProgressionEvent(string eventName)
        {
            Internal.Core.CoreModule.AnalyticsProxy.StartProgressionEvent(eventName);
        }

        /// <summary>
        /// Sends the finish of a progression event with parameters.
        /// </summary>
        public static void FinishProgressionEvent(string eventName, DTDFinishProgressionEventParameters parameters)
        {
            Internal.Core.CoreModule.AnalyticsProxy.FinishProgressionEvent(eventName, parameters);
        }

        /// <summary>
        /// Sends the finish of a progression event.
        /// </summary>
        public static void FinishProgressionEvent(string eventName)
        {
            Internal.Core.CoreModule.AnalyticsProxy.FinishProgressionEvent(eventName);
        }

        /// <summary>
        /// Sends a purchase paid in real currency.
        /// </summary>
        public static void RealCurrencyPayment(string orderId, double price, string productionId,
            string currencyCode)
        {
            Internal.Core.CoreModule.AnalyticsProxy.RealCurrencyPayment(orderId, price, productionId, currencyCode);
        }

        /// <summary>
        /// Sends a tutorial step.
        /// </summary>
        public static void Tutorial(int step)
        {
            Internal.Core.CoreModule.AnalyticsProxy.Tutorial(step);
        }

        /// <summary>
        /// Sends a connection to a social network.
        /// </summary>
        public static void SocialNetworkConnect(DTDSocialNetwork socialNetwork)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SocialNetworkConnect(socialNetwork);
        }

        /// <summary>
        /// Sends a post to a social network.
        /// </summary>
        public static void SocialNetworkPost(DTDSocialNetwork socialNetwork, string reason)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SocialNetworkPost(socialNetwork, reason);
        }

        /// <summary>
        /// Sends where the user came from.
        /// </summary>
        public static void Referrer(Dictionary<DTDReferralProperty, string> referrerData)
        {
            Internal.Core.CoreModule.AnalyticsProxy.Referrer(referrerData);
        }

        /// <summary>
        /// Sends the events buffered so far.
        /// </summary>
        public static void SendBufferedEvents()
        {
            Internal.Core.CoreModule.AnalyticsProxy.SendBufferedEvents();
        }

        /// <summary>
        /// Sets the callback run on the main thread once initialization is complete.
        /// </summary>
        public static void SetInitializationCompleteCallback(Action callback)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SetInitializationCompleteCallback(callback);
        }

        /// <summary>
        /// Sets the listener that receives the user's identifier.
        /// </summary>
        public static void SetIdentifiersListener(DTDIdentifiersListener listener)
        {
            Internal.Core.CoreModule.AnalyticsProxy.SetIdentifiersListener(listener);
        }

        /// <summary>
        /// Sends an ad impression.
        /// </summary>
        public static void AdImpression(string network, double revenue, string placement, string unit)
        {
            Internal.Core.CoreModule.AnalyticsProxy.AdImpression(network, revenue, placement, unit);
        }
    }
}
