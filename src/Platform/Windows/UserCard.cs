/*
 * Forwards user card reads and writes to the native DTDUserCard class for Windows, after the
 * static constructor ensures native dependencies are loaded. Set, Unset, Increment and ClearUser
 * pass straight through. Each typed Get awaits the native value and posts it to the main thread
 * only when its runtime type matches the callback's type. The object overload calls back with any
 * value.
 */
using System;
using AnalyticsWindows.Analytics.Platform.Windows.Dependencies;
using LansaVan.Analytics.UnityWrapper.Windows;
using LansaVan.Utils;

namespace LansaVan.Analytics.Platform.Windows
{
    using DTDUserCard = LansaVan.Analytics.UnityWrapper.Windows.DTDUserCard;

    internal class UserCard : IPlatformUserCard
    {
        static UserCard()
        {
            DependenciesLoader.EnsureLoaded();
        }
        public void SetCheater(bool value)
        {
            DTDUserCard.SetCheater(value);
        }

        public void SetTester(bool value)
        {
            DTDUserCard.SetTester(value);
        }

        /// <summary>
        /// This overload invokes the callback with whatever the native store returned, without any
        /// type test.
        /// </summary>
        public async void Get(string key, Action<object> onGet)
        {
            var value = await DTDUserCard.Get(key).ConfigureAwait(false);
            AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
            {
                onGet?.Invoke(value);
            });
        }

        /// <summary>
        /// The value must be boxed exactly as long. A stored int or double fails the type test, and
        /// the callback is then never called, so the caller gets no signal for a missing or
        /// mistyped key.
        /// </summary>
        public async void Get(string key, Action<long> onGet)
        {
            var value = await DTDUserCard.Get(key).ConfigureAwait(false);
            if (value is long longValue)
            {
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    onGet?.Invoke(longValue);
                });
            }
        }

        public async void Get(string key, Action<bool> onGet)
        {
            var value = await DTDUserCard.Get(key).ConfigureAwait(false);
            if (value is bool boolValue)
            {
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    onGet?.Invoke(boolValue);
                });
            }
        }

        public async void Get(string key, Action<string> onGet)
        {
            var value = await DTDUserCard.Get(key).ConfigureAwait(false);
            if (value is string stringValue)
            {
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    onGet?.Invoke(stringValue);
                });
            }
        }

        /// <summary>
        /// The same exact-type rule applies: a value held as long is not an int here, so reading a
        /// long-stored key through this overload produces no callback.
        /// </summary>
        public async void Get(string key, Action<int> onGet)
        {
            var value = await DTDUserCard.Get(key).ConfigureAwait(false);
            if (value is int intValue)
            {
                AsyncOperationDispatcher.Instance().DispatchInMainThread(() =>
                {
                    onGet?.Invoke(intValue);
                });
            }
        }

        public void Set(string key, bool value)
        {
            DTDUserCard.Set(key, value);
        }

        public void Set(string key, long value)
        {
            DTDUserCard.Set(key, value);
        }

        public void Set(string key, double value)
        {
            DTDUserCard.Set(key, value);
        }

        public void Set(string key, string value)
        {
            DTDUserCard.Set(key, value);
        }

        public void Unset(string[] keys)
        {
            DTDUserCard.Unset(keys);
        }

        public void Increment(string key, long value)
        {
            DTDUserCard.Increment(key, value);
        }

        public void Increment(string key, double value)
        {
            DTDUserCard.Increment(key, value);
        }

        public void ClearUser()
        {
            DTDUserCard.ClearUser();
        }
    }
}
