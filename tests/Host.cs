using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// The SDK keeps static state, and the console is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LansaVan.Analytics.Tests
{
    /// <summary>
    /// Plays the engine for the tests: captures the Unity console and runs frames until a result
    /// comes. Each test starts with an empty console.
    /// </summary>
    public abstract class Host
    {
        private static readonly StringWriter Console = new StringWriter();
        private static readonly TextWriter SyncConsole = TextWriter.Synchronized(Console);

        static Host()
        {
            System.Console.SetOut(SyncConsole);
        }

        protected Host()
        {
            lock (SyncConsole)
            {
                Console.GetStringBuilder().Clear();
            }
        }

        protected static string Log
        {
            get
            {
                lock (SyncConsole)
                {
                    return Console.ToString();
                }
            }
        }

        protected static void RunFramesUntil(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "Timed out waiting for the SDK. Console:\n" + Log);
                Engine.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
        }

        protected static void WaitForLog(string text)
        {
            RunFramesUntil(() => Log.Contains(text));
        }

        /// <summary>
        /// Makes the request and runs frames until its callback comes, which must be on this, the
        /// main, thread.
        /// </summary>
        protected static T Get<T>(Action<Action<T>> request)
        {
            var mainThread = Environment.CurrentManagedThreadId;
            var received = false;
            var result = default(T);
            request(value =>
            {
                Assert.Equal(mainThread, Environment.CurrentManagedThreadId);
                result = value;
                received = true;
            });
            RunFramesUntil(() => received);
            return result;
        }
    }
}
