// Stand-in for the Unity engine (UnityEngine), which these machines lack. It holds only what the SDK
// calls: Debug's console output, DontDestroyOnLoad, GameObject with AddComponent, MonoBehaviour, and
// Engine.RunFrame, the host's call that runs one frame by calling each live MonoBehaviour's Update().
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public class Object
    {
        /// <summary>
        /// There are no scenes here to unload, so every object already outlives a scene change.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    public class MonoBehaviour : Object
    {
    }

    public class GameObject : Object
    {
        public GameObject(string name)
        {
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T();
            Engine.Add(component);
            return component;
        }
    }

    public static class Engine
    {
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();

        internal static void Add(MonoBehaviour behaviour)
        {
            lock (Behaviours)
            {
                Behaviours.Add(behaviour);
            }
        }

        /// <summary>
        /// Runs one frame on the calling thread, which is the main thread for the code it calls.
        /// </summary>
        public static void RunFrame()
        {
            MonoBehaviour[] behaviours;
            lock (Behaviours)
            {
                behaviours = Behaviours.ToArray();
            }

            foreach (var behaviour in behaviours)
            {
                behaviour.GetType()
                    .GetMethod("Update", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, null);
            }
        }
    }
}
