// Stand-in for the native Windows library's user card, which these machines lack: a key/value store
// of the current user's properties. The tester and cheater marks are kept in it under the keys
// "tester" and "cheater".
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LansaVan.Analytics.UnityWrapper.Windows
{
    public static class DTDUserCard
    {
        private static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static void SetTester(bool value)
        {
            Values["tester"] = value;
        }

        public static void SetCheater(bool value)
        {
            Values["cheater"] = value;
        }

        /// <summary>
        /// Yields null for a key that the card does not hold.
        /// </summary>
        public static Task<object> Get(string key)
        {
            Values.TryGetValue(key, out var value);
            return Task.FromResult(value);
        }

        public static void Set(string key, bool value)
        {
            Values[key] = value;
        }

        public static void Set(string key, long value)
        {
            Values[key] = value;
        }

        public static void Set(string key, double value)
        {
            Values[key] = value;
        }

        public static void Set(string key, string value)
        {
            Values[key] = value;
        }

        public static void Unset(string[] keys)
        {
            foreach (var key in keys)
            {
                Values.Remove(key);
            }
        }

        /// <summary>
        /// Adds to a stored number; a missing or non-numeric property becomes the value itself.
        /// </summary>
        public static void Increment(string key, long value)
        {
            Values.TryGetValue(key, out var old);
            Values[key] = old is double d ? (object)(d + value) : (old is long l ? l : 0) + value;
        }

        public static void Increment(string key, double value)
        {
            Values.TryGetValue(key, out var old);
            Values[key] = (old is long l ? l : old is double d ? d : 0) + value;
        }

        public static void ClearUser()
        {
            Values.Clear();
        }
    }
}
