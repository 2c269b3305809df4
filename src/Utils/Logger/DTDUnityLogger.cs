using LansaVan.Analytics;
using UnityEngine;

namespace LansaVan.Utils.Logger
{
    /// <summary>
    /// Writes the SDK's messages to Unity's console, each by its level.
    /// </summary>
    internal static class DTDUnityLogger
    {
        public static void Error(string message)
        {
            Debug.LogError(message);
        }

        public static void Warning(string message)
        {
            Debug.LogWarning(message);
        }

        /// <summary>
        /// Takes the native library's messages; the level is a DTDLogLevel's int value.
        /// </summary>
        public static void OnDebugHandler(int level, string message)
        {
            switch ((DTDLogLevel)level)
            {
                case DTDLogLevel.Error:
                    Debug.LogError(message);
                    break;
                case DTDLogLevel.Warning:
                    Debug.LogWarning(message);
                    break;
                default:
                    Debug.Log(message);
                    break;
            }
        }
    }
}
