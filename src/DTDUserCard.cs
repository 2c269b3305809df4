using System;

namespace LansaVan.Analytics
{
    /// <summary>
    /// Class provides the API for accessing and managing user cards.
    /// </summary>
    public static class DTDUserCard
    {
        /// <summary>
        /// Specify that the current application version is under testing or not.
        /// </summary>
        /// <param name="value">True - for testing, False - otherwise.</param>
        public static void SetTester(bool value)
        {
            // Every call goes through the shared proxy from CoreModule. That proxy validates the
            // arguments, dispatches the work and logs any failure rather than throwing to the
            // caller.
            Internal.Core.CoreModule.UserCardProxy.SetTester(value);
        }

        /// <summary>
        /// Set a boolean that marks that user is a cheater in a current application version or not..
        /// </summary>
        /// <param name="value">True - cheater, False - otherwise.</param>
        public static void SetCheater(bool value)
        {
            Internal.Core.CoreModule.UserCardProxy.SetCheater(value);
        }

        /// <summary>
        /// Returns the value associated with the specified key.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="onGet">The callback action with a value.</param>
        public static void GetValue(string key, Action<object> onGet)
        {
            // The proxy rejects a null callback or a null key, and a key containing '\0'. When
            // that happens onGet is never invoked, and only an error is logged.
            Internal.Core.CoreModule.UserCardProxy.Get(key, onGet);
        }

        /// <summary>
        /// Adds the specified key and property to the user card. Overwrites a property if it exists.
        /// </summary>
        /// <param name="key">The key of the property to add to the user card.</param>
        /// <param name="value">The value of the property to add to the user card.</param>
        public static void Set(string key, bool value)
        {
            // The key must be non-empty and free of '\0'. Otherwise the call is dropped with a
            // logged error.
            Internal.Core.CoreModule.UserCardProxy.Set(key, value);
        }

        /// <summary>
        /// Adds the specified key and property to the user card. Overwrites a property if it exists.
        /// </summary>
        /// <param name="key">The key of the property to add to the user card.</param>
        /// <param name="value">The value of the property to add to the user card.</param>
        public static void Set(string key, long value)
        {
            Internal.Core.CoreModule.UserCardProxy.Set(key, value);
        }

        /// <summary>
        /// Adds the specified key and property to the user card. Overwrites a property if it exists.
        /// </summary>
        /// <param name="key">The key of the property to add to the user card.</param>
        /// <param name="value">The value of the property to add to the user card.</param>
        public static void Set(string key, double value)
        {
            Internal.Core.CoreModule.UserCardProxy.Set(key, value);
        }

        /// <summary>
        /// Adds the specified key and property to the user card. Overwrites a  property if it exists.
        /// </summary>
        /// <param name="key">The key of the property to add to the user card.</param>
        /// <param name="value">The value of the property to add to the user card.</param>
        public static void Set(string key, string value)
        {
            // The value must also be non-empty and free of '\0'. An empty string is rejected, not
            // stored.
            Internal.Core.CoreModule.UserCardProxy.Set(key, value);
        }

        /// <summary>
        /// Delete the key(s) with the associated value(s) from the user card
        /// </summary>
        /// <param name="keys">keys to be deleted</param>
        public static void Unset(params string[] keys)
        {
            // A null array cancels the call. Null entries inside it are replaced with "" in the
            // caller's own array before they are passed on.
            Internal.Core.CoreModule.UserCardProxy.Unset(keys);
        }

        /// <summary>
        /// Add or subtract the numeric values of properties of user card. 
        /// If a property of user card does not exist at current time, when a new property with name ‘key’ 
        /// will be created and will have a value of ‘value’. To subtract, use a parameter value with negative value.
        /// </summary>
        /// <param name="key">Name of property.</param>
        /// <param name="value">Value to be added to the last property value.</param>
        public static void Increment(string key, long value)
        {
            // A null key is sent as "" and is not rejected. No other validation happens here.
            Internal.Core.CoreModule.UserCardProxy.Increment(key, value);
        }

        /// <summary>
        /// Add or subtract the numeric values of properties of user card. 
        /// If a property of user card does not exist at current time, when a new property with name ‘key’ 
        /// will be created and will have a value of ‘value’. To subtract, use a parameter value with negative value.
        /// </summary>
        /// <param name="key">Name of property.</param>
        /// <param name="value">Value to be added to the last property value.</param>
        public static void Increment(string key, double value)
        {
            Internal.Core.CoreModule.UserCardProxy.Increment(key, value);
        }

        /// <summary>
        /// Clear all user data of the current user.
        /// </summary>
        public static void ClearUser()
        {
            // Any failure is logged by the proxy and is not reported back to the caller.
            Internal.Core.CoreModule.UserCardProxy.ClearUser();
        }

    }
}
