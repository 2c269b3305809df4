// A game's calls to the SDK. The frame loop at the end is the host's part: Unity would run it.
using System;
using System.Collections.Generic;
using System.Threading;
using LansaVan.Analytics;
using LansaVan.Analytics.ABTest;
using NativeRemoteConfig = LansaVan.Analytics.UnityWrapper.Windows.DTDRemoteConfig;

// The server's experiment, played here since there is no server.
NativeRemoteConfig.ServerExperiment = new Dictionary<string, object> { ["difficulty"] = "hard" };
// Both dictionaries hold difficulty, and only the defaults hold lives, so the config printed in
// OnReceived can show values from either source.
DTDRemoteConfig.Defaults = new Dictionary<string, object> { ["difficulty"] = "normal", ["lives"] = 3 };

DTDAnalytics.SetInitializationCompleteCallback(() => Console.WriteLine("Initialization complete"));
// ConfigListenerWrapper dispatches this listener's calls to the main thread. If the app key fails
// ValidateInitializationKey, nothing is queued.
DTDAnalytics.InitializeWithAbTest("example-app-key", new ConfigListener());

var parameters = new DTDCustomEventParameters();
parameters.Add("score", 1200);
DTDAnalytics.CustomEvent("level_won", parameters);
// The proxy clones these progression parameters, so this object could change after the call
// without affecting the event.
DTDAnalytics.StartProgressionEvent("dungeon", new DTDStartProgressionEventParameters { Difficulty = 2, Source = "map" });

DTDAnalytics.SetUserId("player-1");
DTDAnalytics.SetCurrentLevel(3);
DTDAnalytics.SetApplicationVersion("1.0.0");
DTDAnalytics.GetUserId(userId => Console.WriteLine($"User id: {userId}"));
// The int in the lambda picks the Action<int> overload, because an untyped parameter would fit
// Action<long> too.
DTDAnalytics.GetCurrentLevel((int level) => Console.WriteLine($"Current level: {level}"));
DTDAnalytics.GetApplicationVersion(version => Console.WriteLine($"Application version: {version}"));
DTDAnalytics.GetSdkVersion(version => Console.WriteLine($"SDK version: {version}"));
DTDAnalytics.GetDeviceId(deviceId => Console.WriteLine($"Device id: {deviceId}"));
DTDAnalytics.GetTrackingAvailability(tracking => Console.WriteLine($"Tracking available: {tracking}"));

DTDUserCard.Set("premium", true);
DTDUserCard.Set("coins", 150L);
DTDUserCard.Set("accuracy", 0.75);
DTDUserCard.Set("nickname", "Ann");
DTDUserCard.Increment("coins", 50L);
DTDUserCard.Unset("nickname");
foreach (var key in new[] { "premium", "coins", "accuracy", "nickname" })
{
    // Each pass has its own key variable, so every callback prints the key it asked for. Nickname
    // was unset above, so a null value prints as null.
    DTDUserCard.GetValue(key, value => Console.WriteLine($"User card {key}: {value ?? "null"}"));
}

// Sixty frames with 16 ms pauses give the queued callbacks roughly a second of frames to arrive
// in.
for (var frame = 0; frame < 60; frame++)
{
    UnityEngine.Engine.RunFrame();
    Thread.Sleep(16);
}

internal class ConfigListener : IDTDRemoteConfigListener
{
    public void OnReceived(DTDRemoteConfigReceiveResult result)
    {
        Console.WriteLine($"Remote config received: {result}");
        // Failure and Empty return here, so only a successful receive applies the config.
        if (result != DTDRemoteConfigReceiveResult.Success) return;
        DTDRemoteConfig.ApplyConfig();
        foreach (KeyValuePair<string, DTDRemoteConfigValue> pair in DTDRemoteConfig.Config)
        {
            // StringValue gives an empty string for a null value, and Source tells whether the
            // value is Empty or came from Defaults or the Server.
            Console.WriteLine($"Remote config {pair.Key}: {pair.Value.StringValue} ({pair.Value.Source})");
        }
    }

    public void OnChanged(DTDRemoteConfigChangeResult result, string error)
    {
        Console.WriteLine($"Remote config changed: {result}");
    }
}
