/*
 * Translates the SDK's public types into their counterparts in the native Windows wrapper, and
 * translates native results back. Most enum translations are explicit switches that throw
 * ArgumentOutOfRangeException for an unmatched value; the remote config result converters fall
 * back to Failure instead. Object converters return null for null input and otherwise copy fields
 * into a new native object. The static constructor loads native dependencies before any conversion
 * runs.
 */
using System;
using System.Collections.Generic;
using AnalyticsWindows.Analytics.Platform.Windows.Dependencies;
using LansaVan.Analytics;
using LansaVan.Analytics.ABTest;
using LansaVan.Analytics.ABTest.Platform.Windows;
using NativeLogLevel = LansaVan.Analytics.UnityWrapper.Windows.DTDLogLevel;
using NativeDTDAnalyticsConfiguration = LansaVan.Analytics.UnityWrapper.Windows.DTDAnalyticsConfiguration;
using NativeDTDStartProgressionEventParameters = LansaVan.Analytics.UnityWrapper.Windows.DTDStartProgressionEventParameters;
using NativeDTDFinishProgressionEventParameters = LansaVan.Analytics.UnityWrapper.Windows.DTDFinishProgressionEventParameters;
using NativeDTDSocialNetwork = LansaVan.Analytics.UnityWrapper.Windows.DTDSocialNetwork;
using NativeDTDReferralProperty = LansaVan.Analytics.UnityWrapper.Windows.DTDReferralProperty;
using NativeDTDCustomEventParameters = LansaVan.Analytics.UnityWrapper.Windows.DTDCustomEventParameters;
using NativeAccrualType = LansaVan.Analytics.UnityWrapper.Windows.DTDAccrualType;

namespace LansaVan.Analytics.Platform.Windows.Utils
{
    internal static class NativeConverter
    {
        static NativeConverter()
        {
            DependenciesLoader.EnsureLoaded();
        }
        /// <summary>
        /// Each SDK log level maps to the native level of the same name, Unknown and No included,
        /// so only a value outside the declared members reaches the default.
        /// </summary>
        public static NativeLogLevel ConvertToNative(DTDLogLevel logLevel)
        {
            switch (logLevel)
            {
                case DTDLogLevel.Unknown:
                    return NativeLogLevel.Unknown;
                case DTDLogLevel.No:
                    return NativeLogLevel.No;
                case DTDLogLevel.Debug:
                    return NativeLogLevel.Debug;
                case DTDLogLevel.Info:
                    return NativeLogLevel.Info;
                case DTDLogLevel.Warning:
                    return NativeLogLevel.Warning;
                case DTDLogLevel.Error:
                    return NativeLogLevel.Error;
                default:
                    throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
            }
        }

        /// <summary>
        /// Always returns a new wrapper, even for a null listener, so the native side receives a
        /// non-null listener object.
        /// </summary>
        public static UnityWrapper.Windows.IDTDRemoteConfigListener ConvertToNative(IDTDRemoteConfigListener configListener)
        {
            return new ConfigListenerWrapper(configListener);
        }

        public static DTDLogLevel ConvertFromNative(NativeLogLevel logLevel)
        {
            switch (logLevel)
            {
                case NativeLogLevel.Unknown:
                    return DTDLogLevel.Unknown;
                case NativeLogLevel.No:
                    return DTDLogLevel.No;
                case NativeLogLevel.Debug:
                    return DTDLogLevel.Debug;
                case NativeLogLevel.Info:
                    return DTDLogLevel.Info;
                case NativeLogLevel.Warning:
                    return DTDLogLevel.Warning;
                case NativeLogLevel.Error:
                    return DTDLogLevel.Error;
                default:
                    throw new ArgumentOutOfRangeException(nameof(logLevel), logLevel, null);
            }
        }

        /// <summary>
        /// Copies each field one to one, passing the log level through the switch above, so an
        /// invalid level in the configuration throws here rather than at native initialization.
        /// </summary>
        public static NativeDTDAnalyticsConfiguration ConvertToNative(DTDAnalyticsConfiguration config)
        {
            if (config == null) return null;
            return new NativeDTDAnalyticsConfiguration()
            {
                LogLevel = ConvertToNative(config.LogLevel),
                CurrentLevel = config.CurrentLevel,
                UserId = config.UserId,
                ApplicationVersion = config.ApplicationVersion,
                TrackingAvailability = config.TrackingAvailability
            };
        }

        /// <summary>
        /// Values are matched by runtime type. For example, a map holding score 10L, mode "hard",
        /// ratio 0.5 and count 3 yields three native entries: the boxed int 3 matches none of the
        /// cases and is skipped without an error.
        /// </summary>
        public static NativeDTDCustomEventParameters ConvertToNative(DTDCustomEventParameters parameters)
        {
            if (parameters == null) return null;
            var nativeParam = new NativeDTDCustomEventParameters();
            foreach (var keyValuePair in parameters.GetAllParameters())
            {
                switch (keyValuePair.Value)
                {
                    case bool b:
                        nativeParam.Add(keyValuePair.Key, b);
                        break;
                    case long l:
                        nativeParam.Add(keyValuePair.Key, l);
                        break;
                    case string s:
                        nativeParam.Add(keyValuePair.Key, s);
                        break;
                    case double d:
                        nativeParam.Add(keyValuePair.Key, d);
                        break;
                }
            }
            return nativeParam;
        }

        /// <summary>
        /// Only Earned and Bought are mapped; any other value throws.
        /// </summary>
        public static NativeAccrualType ConvertToNative(DTDAccrualType accrualType)
        {
            switch (accrualType)
            {
                case DTDAccrualType.Earned:
                    return NativeAccrualType.Earned;
                case DTDAccrualType.Bought:
                    return NativeAccrualType.Bought;
                default:
                    throw new ArgumentOutOfRangeException(nameof(accrualType), accrualType, null);
            }
        }

        public static NativeDTDStartProgressionEventParameters ConvertToNative(DTDStartProgressionEventParameters parameters)
        {
            if (parameters == null) return null;
            return new NativeDTDStartProgressionEventParameters
            {
                Difficulty = parameters.Difficulty,
                Source = parameters.Source
            };
        }

        /// <summary>
        /// Spent and Earned are copied into new dictionaries, so the native parameters keep the
        /// values as they were at conversion even if the caller later edits its own maps. Null maps
        /// stay null.
        /// </summary>
        public static NativeDTDFinishProgressionEventParameters ConvertToNative(DTDFinishProgressionEventParameters parameters)
        {
            if (parameters == null) return null;
            return new NativeDTDFinishProgressionEventParameters
            {
                SuccessfulCompletion = parameters.SuccessfulCompletion,
                Duration = parameters.Duration,
                Spent = parameters.Spent == null ? null : new Dictionary<string, long>(parameters.Spent),
                Earned = parameters.Earned == null ? null : new Dictionary<string, long>(parameters.Earned)
            };
        }

        /// <summary>
        /// Only the network name is carried over to the native social network.
        /// </summary>
        public static NativeDTDSocialNetwork ConvertToNative(DTDSocialNetwork socialNetwork)
        {
            if (socialNetwork == null) return null;
            return new NativeDTDSocialNetwork(socialNetwork.Name);
        }

        public static NativeDTDReferralProperty ConvertToNative(DTDReferralProperty referralProperty)
        {
            switch (referralProperty)
            {
                case DTDReferralProperty.Country:
                    return NativeDTDReferralProperty.Country;
                case DTDReferralProperty.LinkedLansaVanId:
                    return NativeDTDReferralProperty.LinkedLansaVanId;
                case DTDReferralProperty.Montage:
                    return NativeDTDReferralProperty.Montage;
                case DTDReferralProperty.State:
                    return NativeDTDReferralProperty.State;
                case DTDReferralProperty.Test:
                    return NativeDTDReferralProperty.Test;
                default:
                    throw new ArgumentOutOfRangeException(nameof(referralProperty), referralProperty, null);
            }
        }

        /// <summary>
        /// Builds a new map in which each key is translated by the switch above and each value is
        /// kept. An unmapped property throws partway through the loop.
        /// </summary>
        public static IDictionary<NativeDTDReferralProperty, string> ConvertToNative(IDictionary<DTDReferralProperty, string> referrerData)
        {
            if (referrerData == null) return null;
            var nativeReferrerData = new Dictionary<NativeDTDReferralProperty, string>();
            foreach (var keyValuePair in referrerData)
            {
                nativeReferrerData.Add(ConvertToNative(keyValuePair.Key), keyValuePair.Value);
            }
            return nativeReferrerData;
        }

        /// <summary>
        /// Starts from Failure, so a native result outside the three known cases comes back as
        /// Failure instead of throwing, unlike the other enum converters.
        /// </summary>
        public static DTDRemoteConfigReceiveResult ConvertFromNative(UnityWrapper.Windows.DTDRemoteConfigReceiveResult native)
        {
            var result = DTDRemoteConfigReceiveResult.Failure;
            switch (native)
            {
                case UnityWrapper.Windows.DTDRemoteConfigReceiveResult.Failure:
                    result = DTDRemoteConfigReceiveResult.Failure;
                    break;
                case UnityWrapper.Windows.DTDRemoteConfigReceiveResult.Success:
                    result = DTDRemoteConfigReceiveResult.Success;
                    break;
                case UnityWrapper.Windows.DTDRemoteConfigReceiveResult.Empty:
                    result = DTDRemoteConfigReceiveResult.Empty;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Any native value other than Success, including an unknown one, becomes Failure.
        /// </summary>
        public static DTDRemoteConfigChangeResult ConvertFromNative(UnityWrapper.Windows.DTDRemoteConfigChangeResult native)
        {
            return native == UnityWrapper.Windows.DTDRemoteConfigChangeResult.Success ? DTDRemoteConfigChangeResult.Success : DTDRemoteConfigChangeResult.Failure;
        }

        /// <summary>
        /// Only the string form and the source are carried over. The source is converted by numeric
        /// cast, so both enums must keep the same numeric value for each source.
        /// </summary>
        public static DTDRemoteConfigValue ConvertFromNative(UnityWrapper.Windows.DTDRemoteConfigValue native)
        {
            return new DTDRemoteConfigValue(native.StringValue, (DTDRemoteConfigSource)native.Source);
        }
    }
}
