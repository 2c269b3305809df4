using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace LansaVan.Utils
{
    /// <summary>
    /// Runs the SDK's work off the calling thread, one operation after another in the order given,
    /// and hands results back to the main thread, where Unity calls Update once a frame.
    /// </summary>
    internal class AsyncOperationDispatcher : MonoBehaviour
    {
        private static readonly object Sync = new object();
        private static AsyncOperationDispatcher instance;
        private static Task lastOperation = Task.CompletedTask;
        private readonly Queue<Action> mainThreadActions = new Queue<Action>();

        /// <summary>
        /// The single dispatcher; its GameObject is made on first use and kept across scenes.
        /// </summary>
        public static AsyncOperationDispatcher Instance()
        {
            lock (Sync)
            {
                if (instance == null)
                {
                    var gameObject = new GameObject(nameof(AsyncOperationDispatcher));
                    instance = gameObject.AddComponent<AsyncOperationDispatcher>();
                    DontDestroyOnLoad(gameObject);
                }

                return instance;
            }
        }

        /// <summary>
        /// Queues the action behind every earlier one; it runs on a pool thread.
        /// </summary>
        public static void TryToExecute(Action action)
        {
            lock (Sync)
            {
                lastOperation = lastOperation.ContinueWith(_ => action(), TaskScheduler.Default);
            }
        }

        /// <summary>
        /// Queues the action for the main thread; it runs in the next frame's Update.
        /// </summary>
        public void DispatchInMainThread(Action action)
        {
            lock (mainThreadActions)
            {
                mainThreadActions.Enqueue(action);
            }
        }

        /// <summary>
        /// Runs the actions queued before this frame; those that they queue wait for the next one.
        /// </summary>
        private void Update()
        {
            int count;
            lock (mainThreadActions)
            {
                count = mainThreadActions.Count;
            }

            for (; count > 0; count--)
            {
                Action action;
                lock (mainThreadActions)
                {
                    action = mainThreadActions.Dequeue();
                }

                action();
            }
        }
    }
}
