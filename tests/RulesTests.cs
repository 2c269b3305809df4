/*
 * Calls the SDK's internal helpers directly, with no frames to run: key cleaning, the converters
 * between SDK types and the stub's native types (aliased Native), and the text dump of progression
 * parameters.
 */
using System;
using System.Collections.Generic;
using LansaVan.Analytics.ABTest;
using LansaVan.Analytics.Internal.Restrictions;
using LansaVan.Analytics.Platform.Windows.Utils;
using Xunit;
using Native = LansaVan.Analytics.UnityWrapper.Windows;

namespace LansaVan.Analytics.Tests
{
    public class RulesTests : Host
    {
        [Fact]
        public void InitializationKeyLosesItsControlCharacters()
        {
            // The tab, null character and newline are removed from the key, and nothing is logged
            // while doing so.
            Assert.Equal("app-key", ValidationRules.ValidateInitializationKey("\tapp\0-key\n"));
            Assert.Equal("", Log);
        }

        [Fact]
        public void EveryLogLevelRoundTripsThroughTheNativeLevel()
        {
            foreach (DTDLogLevel level in Enum.GetValues(typeof(DTDLogLevel)))
            {
                var native = NativeConverter.ConvertToNative(level);
                // Each level must map to the native level of the same name and back to itself,
                // Unknown included.
                Assert.Equal(level.ToString(), native.ToString());
                Assert.Equal(level, NativeConverter.ConvertFromNative(native));
            }
        }

        [Fact]
        public void EnumsMapToTheNativeValuesOfTheSameName()
        {
            foreach (DTDReferralProperty property in Enum.GetValues(typeof(DTDReferralProperty)))
            {
                Assert.Equal(property.ToString(), NativeConverter.ConvertToNative(property).ToString());
            }

            Assert.Equal(Native.DTDAccrualType.Earned, NativeConverter.ConvertToNative(DTDAccrualType.Earned));
            Assert.Equal(Native.DTDAccrualType.Bought, NativeConverter.ConvertToNative(DTDAccrualType.Bought));
            // An accrual type outside the enum throws ArgumentOutOfRangeException rather than
            // being mapped.
            Assert.Throws<ArgumentOutOfRangeException>(() => NativeConverter.ConvertToNative((DTDAccrualType)7));
        }

        [Fact]
        public void RemoteConfigResultsMapFromTheNativeLibrary()
        {
            Assert.Equal(DTDRemoteConfigReceiveResult.Success, NativeConverter.ConvertFromNative(Native.DTDRemoteConfigReceiveResult.Success));
            Assert.Equal(DTDRemoteConfigReceiveResult.Empty, NativeConverter.ConvertFromNative(Native.DTDRemoteConfigReceiveResult.Empty));
            // An unknown native receive result, here 9, is turned into Failure instead of
            // throwing, unlike the accrual type above.
            Assert.Equal(DTDRemoteConfigReceiveResult.Failure, NativeConverter.ConvertFromNative((Native.DTDRemoteConfigReceiveResult)9));
            Assert.Equal(DTDRemoteConfigChangeResult.Success, NativeConverter.ConvertFromNative(Native.DTDRemoteConfigChangeResult.Success));
            Assert.Equal(DTDRemoteConfigChangeResult.Failure, NativeConverter.ConvertFromNative(Native.DTDRemoteConfigChangeResult.Failure));

            foreach (Native.DTDRemoteConfigSource source in Enum.GetValues(typeof(Native.DTDRemoteConfigSource)))
            {
                var value = NativeConverter.ConvertFromNative(new Native.DTDRemoteConfigValue(1.5, source));
                Assert.Equal(source.ToString(), value.Source.ToString());
                // The stub turns 1.5 into text with the invariant culture, so "1.5" holds whatever
                // the machine's culture is; the source must keep its name.
                Assert.Equal("1.5", value.StringValue);
            }
        }

        [Fact]
        public void ProgressionParametersDumpTheirFields()
        {
            var start = new DTDStartProgressionEventParameters { Difficulty = 3 };
            var finish = new DTDFinishProgressionEventParameters
            {
                SuccessfulCompletion = true,
                Duration = 40,
                Spent = new Dictionary<string, long> { ["gold"] = 10 },
                Earned = new Dictionary<string, long>()
            };
            // Lines end in Environment.NewLine, so the expected text follows the platform.
            var nl = Environment.NewLine;

            // An unset Source prints as nothing after its label.
            Assert.Equal($"Difficulty: 3{nl}Source: {nl}", start.ToString());
            // Spent lists each pair on a tab-indented line, while the empty Earned map is left out
            // entirely, label included.
            Assert.Equal($"SuccessfulCompletion: True{nl}Duration: 40{nl}Spent:{nl}\tKey: gold Value: 10{nl}", finish.ToString());
        }
    }
}
