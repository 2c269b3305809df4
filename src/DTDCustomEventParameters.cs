/*
 * Collects a custom event's named bool, long, double and string values in one dictionary, which
 * the SDK's internal code reads back through GetAllParameters.
 */
using System.Collections.Generic;

namespace LansaVan.Analytics
{
    /// <summary>
    /// The parameters of a custom event. Adding a key again overwrites its value.
    /// </summary>
    public sealed class DTDCustomEventParameters
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void Add(string key, bool value)
        {
            parameters[key] = value;
        }

        public void Add(string key, long value)
        {
            parameters[key] = value;
        }

        public void Add(string key, double value)
        {
            parameters[key] = value;
        }

        public void Add(string key, string value)
        {
            parameters[key] = value;
        }

        /// <summary>
        /// Hands out the dictionary itself rather than a copy, so values added after this call
        /// still show in what the caller holds.
        /// </summary>
        internal Dictionary<string, object> GetAllParameters()
        {
            return parameters;
        }
    }
}
