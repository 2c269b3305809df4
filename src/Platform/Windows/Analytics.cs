/*
 * Implements the platform analytics interface for Windows by forwarding each call to the native
 * DTDAnalytics wrapper, converting SDK types to native ones through NativeConverter on the way in.
 * The static constructor ensures native dependencies are loaded before any member runs. Value
 * getters hand their result to a callback through AsyncOperationDispatcher on the main thread.
 * Most getters first await a native task with ConfigureAwait(false), so their continuation may
 * resume on a pool thread, which is why the callback is posted back. Listener setters wrap the
 * caller's delegate before handing it to native code.
 */
using System;
using System.Collections.Generic;
using AnalyticsWindows.Analytics.Platform.Windows.Dependencies;
using LansaVan.Analytics;
using LansaVan.Analytics.Platform.Windows.Utils;
using LansaVan.Analytics.UnityWrapper.Windows;
using LansaVan.Utils;

namespace LansaVan.Analytics.Platform.Windows
{
    using DTDAnalytics = LansaVan.Analytics.UnityWrapper.Windows.DTDAnalytics;

    internal class Analytics : IPlatformAnalytics
    {
        /// <summary>
        /// Runs once before the first use of this type, so DependenciesLoader.EnsureLoaded precedes
        /// any call into DTDAnalytics made from here.
        /// </summary>
        static Analytics()
        {
            DependenciesLoader.EnsureLoaded();
        }
        /// <summary>
        /// Translates between the SDK and native log level enums in both directions. A value
        /// outside the six known levels makes the converter throw ArgumentOutOfRangeException.
        /// </summary>
        public DTDLogLevel LogLevel
        {
            get { return NativeConverter.ConvertFromNative(DTDAnalytics.LogLevel); }
            set { DTDAnalytics.LogLevel = NativeConverter.ConvertToNative(value); }
        }

        public void DestroySDK()
        {
            
        }
        public void CoppaControlEnable()
        {
            
        }

        public void Initialize(string appKey)
        {
            DTDAnalytics.Initialize(appKey);
        }

        /// <summary>
        /// A null configuration converts to null, so the native Initialize receives null in that
        /// case.
        /// </summary>
        public void Initialize(string appKey, DTDAnalyticsConfiguration analyticsConfiguration)
        {
            DTDAnalytics.Initialize(appKey, NativeConverter.ConvertToNative(analyticsConfiguration));
        }

        /// <summary>
        /// The listener is wrapped in a new ConfigListenerWrapper on each call, and the native side
        /// calls that wrapper rather than the SDK listener.
        /// </summary>
        public void InitializeWithAbTest(string appKey, DTDAnalyticsConfiguration analyticsConfiguration, ABTest.IDTDRemoteConfigListener configListener)
        {
            DTDAnalytics.InitializeWithAbTest(appKey, NativeConverter.ConvertToNative(analyticsConfiguration), 
                NativeConverter.ConvertToNative(configListener));
        }
        
        public void InitializeWithAbTest(string appKey, ABTest.IDTDRemoteConfigListener configListener)
        {
            DTDAnalytics.InitializeWithAbTest(appKey, NativeConverter.ConvertToNative(configListener));
        }

        public void SetUserId(string userId)
        {
            DTDAnalytics.SetUserId(userId);
        }
        
        public void ReplaceUserId(string fromUserId, string toUserId)
        {
            DTDAnalytics.ReplaceUserId(fromUserId,toUserId);
        }

        public void SetCurrentLevel(int level)
        {
            DTDAnalytics.SetCurrentLevel(level);
        }

        public void SetTrackingAvailability(bool trackingValue)
        {
            DTDAnalytics.SetTrackingAvailability(trackingValue);
        }

        public void SetApplicationVersion(string version)
        {
            DTDAnalytics.SetApplicationVersion(version);
        }

        /// <summary>
        /// Because of ConfigureAwait(false), the code after the await may run on a thread-pool
        /// thread. Dispatching moves the callback back to the main thread, and a null callback is
        /// skipped.
        /// </summary>
        public async void GetDeviceId(Action<string> onDeviceIdCallback)
        {
            var deviceId = await DTDAnalytics.GetDeviceId().ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onDeviceIdCallback?.Invoke(deviceId);
            });
        }

        public async void GetApplicationVersion(Action<string> onGetApplicationVersionCallback)
        {
            var applicationVersion = await DTDAnalytics.GetApplicationVersion().ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGetApplicationVersionCallback?.Invoke(applicationVersion);
            });
        }

        /// <summary>
        /// Unlike the other getters, this one reads the native value synchronously, yet it still
        /// routes the callback through the main-thread dispatcher.
        /// </summary>
        public void GetSdkVersion(Action<string> onGetSdkVersionCallback)
        {
            var sdkVersion = DTDAnalytics.GetSdkVersion();
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGetSdkVersionCallback?.Invoke(sdkVersion);
            });
        }

        public async void GetUserId(Action<string> onGetUserIdCallback)
        {
            var userId = await DTDAnalytics.GetUserId().ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGetUserIdCallback?.Invoke(userId);
            });
        }

        /// <summary>
        /// Both GetCurrentLevel overloads read the same native level; they differ only in the
        /// callback type the caller picks.
        /// </summary>
        public async void GetCurrentLevel(Action<int> onGetCurrentLevelCallback)
        {
            var level = await DTDAnalytics.GetCurrentLevel().ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGetCurrentLevelCallback?.Invoke(level);
            });
        }

        public async void GetCurrentLevel(Action<long> onGetCurrentLevelCallback)
        {
            var currentLevel = await DTDAnalytics.GetCurrentLevel().ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGetCurrentLevelCallback?.Invoke(currentLevel);
            });
        }

        public async void GetTrackingAvailability(Action<bool> onGetTrackingAvailabilityCallback)
        {
            var trackingAvailability = await DTDAnalytics.GetTrackingAvailability().ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGetTrackingAvailabilityCallback?.Invoke(trackingAvailability);
            });
        }

        public void CustomEvent(string eventName, DTDCustomEventParameters parameters)
        {
            DTDAnalytics.CustomEvent(eventName, NativeConverter.ConvertToNative(parameters));
        }

        public void CustomEvent(string eventName)
        {
            DTDAnalytics.CustomEvent(eventName);
        }

        /// <summary>
        /// The accrual type maps only Earned and Bought; any other value throws
        /// ArgumentOutOfRangeException before the native call is made.
        /// </summary>
        public void CurrencyAccrual(string currencyName, int currencyAmount, string source, DTDAccrualType accrualType)
        {
            DTDAnalytics.CurrencyAccrual(currencyName, currencyAmount, source, NativeConverter.ConvertToNative(accrualType));
        }

        public void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount, int purchasePrice,
            string purchaseCurrency)
        {
            DTDAnalytics.VirtualCurrencyPayment(purchaseId, purchaseType, purchaseAmount, purchasePrice, purchaseCurrency);
        }

        public void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            Dictionary<string, int> resources)
        {
            DTDAnalytics.VirtualCurrencyPayment(purchaseId, purchaseType, purchaseAmount, resources);
        }

        public void LevelUp(int level, Dictionary<string, long> balance, Dictionary<string, long> spent, Dictionary<string, long> earned,
            Dictionary<string, long> bought)
        {
            throw new Exception("Not supported for Windows platform.");
        }

        public void LevelUp(int level, Dictionary<string, long> resources)
        {
            DTDAnalytics.LevelUp(level, resources);
        }

        public void CurrentBalance(Dictionary<string, long> balance)
        {
            DTDAnalytics.CurrentBalance(balance);
        }

        public void SetSdkVersion(string version)
        {
            DTDAnalytics.SetSdkVersion(version);
        }

        public void LevelUp(int level)
        {
            DTDAnalytics.LevelUp(level);
        }

        public void OnFocusChanged(bool state)
        {
            throw new Exception("Not supported for Windows platform.");
        }

        public void StartActivity()
        {
            DTDAnalytics.StartActivity();
        }

        public void StopActivity()
        {
            DTDAnalytics.StopActivity();
        }

        public void StartProgressionEvent(string eventName, DTDStartProgressionEventParameters parameters)
        {
            DTDAnalytics.StartProgressionEvent(eventName, NativeConverter.ConvertToNative(parameters));
        }

        public void StartProgressionEvent(string eventName)
        {
            DTDAnalytics.StartProgressionEvent(eventName);
        }

        public void FinishProgressionEvent(string eventName, DTDFinishProgressionEventParameters parameters)
        {
            DTDAnalytics.FinishProgressionEvent(eventName, NativeConverter.ConvertToNative(parameters));
        }

        public void FinishProgressionEvent(string eventName)
        {
            DTDAnalytics.FinishProgressionEvent(eventName);
        }

        public void RealCurrencyPayment(string orderId, double price, string productionId, string currencyCode)
        {
            DTDAnalytics.RealCurrencyPayment(orderId, price, productionId, currencyCode);
        }

        public void Tutorial(int step)
        {
            DTDAnalytics.Tutorial(step);
        }

        /// <summary>
        /// A null social network converts to null and is passed to the native call as is.
        /// </summary>
        public void SocialNetworkConnect(DTDSocialNetwork socialNetwork)
        {
            DTDAnalytics.SocialNetworkConnect(NativeConverter.ConvertToNative(socialNetwork));
        }

        public void SocialNetworkPost(DTDSocialNetwork socialNetwork, string reason)
        {
            DTDAnalytics.SocialNetworkPost(NativeConverter.ConvertToNative(socialNetwork), reason);
        }

        /// <summary>
        /// Each referral property key is translated one to one and values are kept; a null map
        /// passes through as null.
        /// </summary>
        public void Referrer(Dictionary<DTDReferralProperty, string> referrerData)
        {
            DTDAnalytics.Referrer(NativeConverter.ConvertToNative(referrerData));
        }

        public void SendBufferedEvents()
        {
            DTDAnalytics.SendBufferedEvents();
        }

        /// <summary>
        /// The native completion callback is wrapped, so the caller's action is posted to the main
        /// thread rather than run on whichever thread the native SDK raises it on.
        /// </summary>
        public void SetInitializationCompleteCallback(Action callback)
        {
            DTDAnalytics.SetInitializationCompleteCallback(()=>AsyncOperationDispatcher.Instance().DispatchInMainThread(callback));
        }

        /// <summary>
        /// The lambda reads listener each time it is called; a null listener makes each
        /// notification a no-op.
        /// </summary>
        public void SetIdentifiersListener(DTDIdentifiersListener listener)
        {
            DTDAnalytics.SetIdentifiersListener((lansavanId) => listener?.Invoke(lansavanId));
        }

        public void AdImpression(string network, double revenue, string placement, string unit)
        {
            DTDAnalytics.AdImpression(network, revenue, placement, unit);
        }

        /// <summary>
        /// The three native handler arguments are reduced to two: the log level cast to int and the
        /// message. The middle object argument is discarded.
        /// </summary>
        public void OnDebugMessage(Action<int, string> onDebugHandler)
        {
            DTDAnalytics.SetLogMessageEventHandler((logLevel, obj, message) => onDebugHandler?.Invoke((int)logLevel, message));
        }
    }
}
