/*
 * Implements the user card interface by checking each call's arguments on the calling thread and
 * then handing the work to AsyncOperationDispatcher.TryToExecute, as a lambda that forwards to a
 * platform user card. UserCardPlatformFactory creates the platform object on first use inside a
 * dispatched action, and it is then cached. Exceptions from the platform call are caught inside
 * the lambda and logged, so they never reach the caller; Get returns its result only through its
 * callback. A failed check logs an error and returns without dispatching anything.
 */
using System;
using LansaVan.Analytics.Internal.Restrictions;
using LansaVan.UserCard.Internal.Core;
using LansaVan.Utils;
using LansaVan.Utils.Logger;

namespace LansaVan.Analytics
{
    internal class UserCardProxy: Platform.IPlatformUserCard
    {
        private Platform.IPlatformUserCard platformUserCard;

        /// <summary>
        /// The factory runs only while the cached field is null; if it returns null, every later
        /// access calls it again and the ?. calls below do nothing.
        /// </summary>
        private Platform.IPlatformUserCard PlatformUserCard =>
            platformUserCard ?? (platformUserCard = UserCardPlatformFactory.CreateUserCard());

        public void SetTester(bool value)
        {
            // A bool needs no argument checks, so the value is dispatched at once.
            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        // The null-conditional call makes this a silent no-op when no platform
                        // user card could be created.
                        PlatformUserCard?.SetTester(value);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("SetTester", e);
                    }
                }
            );
        }

        public void SetCheater(bool value)
        {
            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        PlatformUserCard?.SetCheater(value);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("SetCheater", e);
                    }
                }
            );
        }

        public void Get(string key, Action<object> onGet)
        {
            // The callback is checked before the key, so when both are null only the callback
            // error is logged.
            if (!Validator.NotNull("GetValue", "The callback argument value", onGet))
            {
                return;
            }

            // An empty key passes here, unlike in Set, which uses NotNullOrEmpty; only null keys
            // and keys with embedded null characters are rejected.
            if (!Validator.NotNull("GetValue", "The key argument value", key))
            {
                return;
            }

            var isCorrectKey = Validator.NotContainsNullTerminator("GetValue",
                                                                   "The key argument value",
                                                                   key);
            if (!isCorrectKey)
            {
                return;
            }

            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        // onGet is passed to the platform object as it is; this method never
                        // invokes it itself.
                        PlatformUserCard?.Get(key, onGet);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("GetValue", e);
                    }
                }
            );
        }

        public void Set(string key, bool value)
        {
            // The key must be non-null, non-empty and free of null characters before anything is
            // dispatched; these same checks guard every typed Set overload.
            if (!Validator.NotNullOrEmpty("Set",
                                          "The key argument value",
                                          key))
            {
                return;
            }

            var isCorrectKey = Validator.NotContainsNullTerminator("Set",
                                                                   "The key argument value",
                                                                   key);
            if (!isCorrectKey)
            {
                return;
            }

            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        PlatformUserCard?.Set(key, value);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("Set", e);
                    }
                }
            );
        }

        public void Set(string key, long value)
        {
            if (!Validator.NotNullOrEmpty("Set",
                                          "The key argument value",
                                          key))
            {
                return;
            }

            var isCorrectKey = Validator.NotContainsNullTerminator("Set",
                                                                   "The key argument value",
                                                                   key);
            if (!isCorrectKey)
            {
                return;
            }

            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        PlatformUserCard?.Set(key, value);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("Set", e);
                    }
                }
            );
        }

        public void Set(string key, double value)
        {
            if (!Validator.NotNullOrEmpty("Set",
                                          "The key argument value",
                                          key))
            {
                return;
            }

            var isCorrectKey = Validator.NotContainsNullTerminator("Set",
                                                                   "The key argument value",
                                                                   key);
            if (!isCorrectKey)
            {
                return;
            }
            // Only the key is checked; the double value is forwarded without any range check.
            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        PlatformUserCard?.Set(key, value);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("Set", e);
                    }
                }
            );
        }

        public void Set(string key, string value)
        {
            // The string overload also checks the value, and it checks it before the key, so a
            // null value together with a null key logs only the value error.
            if (!Validator.NotNullOrEmpty("Set",
                                          "The value argument value",
                                          value))
            {
                return;
            }

            if (!Validator.NotNullOrEmpty("Set",
                                          "The key argument value",
                                          key))
            {
                return;
            }

            // Null-character checks run only after both null-or-empty checks pass, again value
            // first and then key.
            var isCorrectValue = Validator.NotContainsNullTerminator("Set",
                                                                     "The value argument value",
                                                                     value);
            if (!isCorrectValue)
            {
                return;
            }

            var isCorrectKey = Validator.NotContainsNullTerminator("Set",
                                                                   "The key argument value",
                                                                   key);
            if (!isCorrectKey)
            {
                return;
            }

            AsyncOperationDispatcher.TryToExecute(() =>
                {
                    try
                    {
                        PlatformUserCard?.Set(key, value);
                    }
                    catch (Exception e)
                    {
                        ValidationRules.NotifyThatMethodHasError("Set", e);
                    }
                }
            );
        }

        public void Unset(params string[] keys)
        {
            // A null array, such as from Unset((string[])null), is rejected with two error lines
            // shaped like those from NotifyThatMethodHasError.
            if (keys == null)
            {
                DTDUnityLogger.Error("In the Unset method error has occurred: \n\t Keys is null");
                DTDUnityLogger.Error("Execution of the Unset method was canceled!");
                return;
            }

            // Null entries are replaced with empty strings in place. When the caller passes its
            // own array, params hands over that same array, so the caller sees the change: {"a",
            // null} becomes {"a", ""}.
            for (var i = 0; i < keys.Length; i++)
            {
                if (keys[i] == null)
                {
                    keys[i] = "";
                }
            }

            // The lambda captures the same array, so the platform receives the substituted
            // entries.
            AsyncOperationDispatcher.TryToExecute(() =>
            {
                try
                {
                    PlatformUserCard?.Unset(keys);
                }
                catch (Exception e)
                {
                    // The whole exception, including its type and stack trace through ToString, is
                    // logged here, unlike the Get and Set paths, which log only its message.
                    DTDUnityLogger.Error($"In the Unset method error has occurred: \n\t{e}");
                    DTDUnityLogger.Error("Execution of the Unset method was canceled!");
                }
            });
        }

        public void Increment(string key, long value)
        {
            // A null key becomes an empty string and no other key check is made, so
            // Increment(null, 5) is forwarded as Increment("", 5).
            key = key ?? "";
            AsyncOperationDispatcher.TryToExecute(() =>
            {
                try
                {
                    PlatformUserCard?.Increment(key, value);
                }
                catch (Exception e)
                {
                    DTDUnityLogger.Error($"In the Increment method error has occurred: \n\t{e}");
                    DTDUnityLogger.Error("Execution of the Increment method was canceled!");
                }
            });
        }

        public void Increment(string key, double value)
        {
            // Same null-to-empty key substitution as the long overload; the double value is
            // forwarded without a NaN or infinity check.
            key = key ?? "";
            AsyncOperationDispatcher.TryToExecute(() =>
            {
                try
                {
                    PlatformUserCard?.Increment(key, value);
                }
                catch (Exception e)
                {
                    DTDUnityLogger.Error($"In the Increment method error has occurred: \n\t{e}");
                    DTDUnityLogger.Error("Execution of the Increment method was canceled!");
                }
            });
        }

        public void ClearUser()
        {
            // ClearUser takes no arguments, so it goes straight to the dispatcher.
            AsyncOperationDispatcher.TryToExecute(() =>
            {
                try
                {
                    PlatformUserCard?.ClearUser();
                }
                catch (Exception e)
                {
                    DTDUnityLogger.Error($"In the ClearUser method error has occurred: \n\t{e}");
                    DTDUnityLogger.Error("Execution of the ClearUser method was canceled!");
                }
            });
        }
    }
}
