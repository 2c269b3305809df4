// Stand-in for the native Windows library's analytics entry, which these machines lack. It keeps the
// SDK's state (application key, user id, level, versions, tracking flag, log level and a device id
// made once), adds each event to a buffer that SendBufferedEvents empties, and writes a line for each
// event through the handler given to SetLogMessageEventHandler, filtered by LogLevel. Nothing is sent
// anywhere.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace LansaVan.Analytics.UnityWrapper.Windows
{
    public static class DTDAnalytics
    {
        private static readonly string DeviceId = Guid.NewGuid().ToString();
        private static readonly List<string> BufferedEvents = new List<string>();
        private static Action<DTDLogLevel, object, string> logMessageHandler;
        private static Action initializationCompleteCallback;
        private static Action<string> identifiersListener;
        private static string userId;
        private static int currentLevel;
        private static string applicationVersion;
        private static string sdkVersion;
        private static bool trackingAvailability = true;

        public static DTDLogLevel LogLevel { get; set; } = DTDLogLevel.Info;

        public static void SetLogMessageEventHandler(Action<DTDLogLevel, object, string> handler)
        {
            logMessageHandler = handler;
        }

        internal static void Log(DTDLogLevel level, string message)
        {
            if (LogLevel != DTDLogLevel.No && level >= LogLevel)
            {
                logMessageHandler?.Invoke(level, null, message);
            }
        }

        private static void Track(string eventName, params object[] arguments)
        {
            var line = eventName + " " + JsonConvert.SerializeObject(arguments, new StringEnumConverter());
            lock (BufferedEvents)
            {
                BufferedEvents.Add(line);
            }

            Log(DTDLogLevel.Info, line);
        }

        public static void Initialize(string appKey)
        {
            Initialize(appKey, null);
        }

        public static void Initialize(string appKey, DTDAnalyticsConfiguration configuration)
        {
            if (configuration != null)
            {
                if (configuration.LogLevel != DTDLogLevel.Unknown) LogLevel = configuration.LogLevel;
                currentLevel = configuration.CurrentLevel ?? currentLevel;
                userId = configuration.UserId ?? userId;
                applicationVersion = configuration.ApplicationVersion ?? applicationVersion;
                trackingAvailability = configuration.TrackingAvailability ?? trackingAvailability;
            }

            Log(DTDLogLevel.Info, "Initialized with the application key " + appKey);
            initializationCompleteCallback?.Invoke();
            identifiersListener?.Invoke(DeviceId);
        }

        /// <summary>
        /// Tells the listener Success when the server's experiment holds values, else Empty.
        /// </summary>
        public static void InitializeWithAbTest(string appKey, DTDAnalyticsConfiguration configuration,
            IDTDRemoteConfigListener listener)
        {
            Initialize(appKey, configuration);
            DTDRemoteConfig.Listener = listener;
            listener.OnReceived(DTDRemoteConfig.ServerExperiment?.Count > 0
                ? DTDRemoteConfigReceiveResult.Success
                : DTDRemoteConfigReceiveResult.Empty);
        }

        public static void InitializeWithAbTest(string appKey, IDTDRemoteConfigListener listener)
        {
            InitializeWithAbTest(appKey, null, listener);
        }

        public static void SetInitializationCompleteCallback(Action callback)
        {
            initializationCompleteCallback = callback;
        }

        public static void SetIdentifiersListener(Action<string> listener)
        {
            identifiersListener = listener;
        }

        public static void SetUserId(string value)
        {
            userId = value;
        }

        public static void ReplaceUserId(string fromUserId, string toUserId)
        {
            userId = toUserId;
            Log(DTDLogLevel.Info, "The user id " + fromUserId + " is replaced with " + toUserId);
        }

        public static Task<string> GetUserId()
        {
            return Task.FromResult(userId);
        }

        public static void SetCurrentLevel(int level)
        {
            currentLevel = level;
        }

        public static Task<int> GetCurrentLevel()
        {
            return Task.FromResult(currentLevel);
        }

        public static void SetTrackingAvailability(bool value)
        {
            trackingAvailability = value;
        }

        public static Task<bool> GetTrackingAvailability()
        {
            return Task.FromResult(trackingAvailability);
        }

        public static void SetApplicationVersion(string version)
        {
            applicationVersion = version;
        }

        public static Task<string> GetApplicationVersion()
        {
            return Task.FromResult(applicationVersion);
        }

        public static void SetSdkVersion(string version)
        {
            sdkVersion = version;
        }

        public static string GetSdkVersion()
        {
            return sdkVersion;
        }

        public static Task<string> GetDeviceId()
        {
            return Task.FromResult(DeviceId);
        }

        public static void CustomEvent(string eventName)
        {
            Track(nameof(CustomEvent), eventName);
        }

        public static void CustomEvent(string eventName, DTDCustomEventParameters parameters)
        {
            Track(nameof(CustomEvent), eventName, parameters);
        }

        public static void CurrencyAccrual(string currencyName, int currencyAmount, string source,
            DTDAccrualType accrualType)
        {
            Track(nameof(CurrencyAccrual), currencyName, currencyAmount, source, accrualType);
        }

        public static void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            int purchasePrice, string purchaseCurrency)
        {
            Track(nameof(VirtualCurrencyPayment), purchaseId, purchaseType, purchaseAmount, purchasePrice,
                purchaseCurrency);
        }

        public static void VirtualCurrencyPayment(string purchaseId, string purchaseType, int purchaseAmount,
            Dictionary<string, int> resources)
        {
            Track(nameof(VirtualCurrencyPayment), purchaseId, purchaseType, purchaseAmount, resources);
        }

        public static void CurrentBalance(Dictionary<string, long> balance)
        {
            Track(nameof(CurrentBalance), balance);
        }

        public static void LevelUp(int level)
        {
            currentLevel = level;
            Track(nameof(LevelUp), level);
        }

        public static void LevelUp(int level, Dictionary<string, long> resources)
        {
            currentLevel = level;
            Track(nameof(LevelUp), level, resources);
        }

        public static void StartActivity()
        {
            Track(nameof(StartActivity));
        }

        public static void StopActivity()
        {
            Track(nameof(StopActivity));
        }

        public static void StartProgressionEvent(string eventName)
        {
            Track(nameof(StartProgressionEvent), eventName);
        }

        public static void StartProgressionEvent(string eventName, DTDStartProgressionEventParameters parameters)
        {
            Track(nameof(StartProgressionEvent), eventName, parameters);
        }

        public static void FinishProgressionEvent(string eventName)
        {
            Track(nameof(FinishProgressionEvent), eventName);
        }

        public static void FinishProgressionEvent(string eventName, DTDFinishProgressionEventParameters parameters)
        {
            Track(nameof(FinishProgressionEvent), eventName, parameters);
        }

        public static void RealCurrencyPayment(string orderId, double price, string productId, string currencyCode)
        {
            Track(nameof(RealCurrencyPayment), orderId, price, productId, currencyCode);
        }

        public static void Tutorial(int step)
        {
            Track(nameof(Tutorial), step);
        }

        public static void SocialNetworkConnect(DTDSocialNetwork socialNetwork)
        {
            Track(nameof(SocialNetworkConnect), socialNetwork.Name);
        }

        public static void SocialNetworkPost(DTDSocialNetwork socialNetwork, string reason)
        {
            Track(nameof(SocialNetworkPost), socialNetwork.Name, reason);
        }

        public static void Referrer(IDictionary<DTDReferralProperty, string> referrerData)
        {
            Track(nameof(Referrer), referrerData);
        }

        public static void AdImpression(string network, double revenue, string placement, string unit)
        {
            Track(nameof(AdImpression), network, revenue, placement, unit);
        }

        public static void SendBufferedEvents()
        {
            lock (BufferedEvents)
            {
                Log(DTDLogLevel.Info, "Sent " + BufferedEvents.Count + " buffered events");
                BufferedEvents.Clear();
            }
        }
    }
}
