/*
 * Gathers every analytics call behind one interface, so a caller works the same way whatever
 * implementation stands behind it. Setters and event calls return nothing, and several calls come
 * as overloads that differ only in taking extra parameters, a configuration, or dictionaries of
 * amounts keyed by string.
 */
using System;
using System.Collections.Generic;
using LansaVan.Analytics.ABTest;

namespace LansaVan.Analytics.Platform
{
    /// <summary>
    /// The analytics operations that the proxy and each platform implement.
    /// </summary>
    internal interface IPlatformAnalytics
    {
        DTDLogLevel LogLevel { get; set; }
        void DestroySDK();
        void CoppaControlEnable();
        void Initialize(string appKey);
        void Initialize(string appKey, DTDAnalyticsConfiguration analyticsConfiguration);
        void InitializeWithAbTest(string appKey, DTDAnalyticsConfiguration analyticsConfiguration, IDTDRemoteConfigListener configListener);
        void InitializeWithAbTest(string appKey, IDTDRemoteConfigListener configListener);
        void SetUserId(string userId);
        void ReplaceUserId(string fromUserId, string toUserId);
        void SetCurrentLevel(int level);
        void SetTrackingAvailability(bool trackingValue);
        void SetApplicationVersion(string version);
        /// <summary>
        /// From here on each getter hands its value to the callback it is given rather than
        /// returning it, so the value may arrive after the call has returned.
        /// </summary>
        void GetDeviceId(Action<string> onDeviceIdCallback);
        void GetApplicationVersion(Action<string> onGetApplicationVersionCallback);
        void GetSdkVersion(Action<string> onGetSdkVersionCallback);
        void GetUserId(Action<string> onGetUserIdCallback);
        /// <summary>
        /// With an Action&lt;long&gt; overload beside this one, a lambda whose parameter type is
        /// not written fits both, so the caller may have to write int or long to pick one.
        /// </summary>
        void GetCurrentLevel(Action<int> onGetCurrentLevelCallback);
        void GetCurrentLevel(Action<long> onGetCurrentLevelCallback);
        void GetTrackingAvailability(Action<bool> onGetTrackingAvailabilityCallback);
        void CustomEvent(string eventName, DTDCustomEventParameters parameters);
        void CustomEvent(string eventName);
        void CurrencyAccrual(string currencyName, int currencyAmount, string source, DTDAccrualType accrualType);
        void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount, int purchasePrice, string purchaseCurrency);
        /// <summary>
        /// Gives the cost as a dictionary of int amounts instead of the single price and currency
        /// that the overload above takes.
        /// </summary>
        void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount, Dictionary<string, int> resources);
        /// <summary>
        /// Takes four separate dictionaries of long amounts besides the level; the two overloads
        /// below take one dictionary, or only the level.
        /// </summary>
        void LevelUp(int level, Dictionary<string, long> balance, Dictionary<string, long> spent, Dictionary<string, long> earned, Dictionary<string, long> bought);
        void LevelUp(int level, Dictionary<string, long> resources);
        void LevelUp(int level);
        void CurrentBalance(Dictionary<string, long> balance);
        void StartActivity();
        void StopActivity();
        void StartProgressionEvent(string eventName, DTDStartProgressionEventParameters parameters);
        void StartProgressionEvent(string eventName);
        void FinishProgressionEvent(string eventName, DTDFinishProgressionEventParameters parameters);
        void FinishProgressionEvent(string eventName);
        void RealCurrencyPayment(string orderId, double price, string productionId, string currencyCode);
        void Tutorial(int step);
        void SocialNetworkConnect(DTDSocialNetwork socialNetwork);
        void SocialNetworkPost(DTDSocialNetwork socialNetwork, string reason);
        /// <summary>
        /// Referrer data is keyed by the DTDReferralProperty enum rather than by strings, and each
        /// key carries a string value.
        /// </summary>
        void Referrer(Dictionary<DTDReferralProperty, string> referrerData);
        void SendBufferedEvents();
        void SetInitializationCompleteCallback(Action callback);
        void SetIdentifiersListener(DTDIdentifiersListener listener);
        void AdImpression(string network, double revenue, string placement, string unit);
    }
}
