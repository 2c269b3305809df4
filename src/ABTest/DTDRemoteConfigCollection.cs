/*
 * Wraps a dictionary of remote config values keyed by name. It is built either from a ready value
 * map or from a defaults map, in which case every entry is tagged with the Defaults source. The
 * indexer never returns null: for an absent key it gives a fresh value holding an empty string and
 * tagged Empty.
 */
using System.Collections;
using System.Collections.Generic;

namespace LansaVan.Analytics.ABTest
{
    public sealed class DTDRemoteConfigCollection : IEnumerable
    {
        private readonly Dictionary<string, DTDRemoteConfigValue> localConfig;
        
        internal DTDRemoteConfigCollection(Dictionary<string, DTDRemoteConfigValue> localConfig)
        {
            this.localConfig = localConfig;
        }

        /// <summary>
        /// Each default becomes a value tagged Defaults. The keys come from a dictionary, so Add
        /// never meets a duplicate. A null defaults map leaves an empty dictionary rather than a
        /// null one, so the indexer and HasKey still work.
        /// </summary>
        internal DTDRemoteConfigCollection(Dictionary<string, object> defaults)
        {
            localConfig = new Dictionary<string, DTDRemoteConfigValue>();
            if (defaults == null) return;
            foreach (var keyValuePair in defaults)
            {
               localConfig.Add(keyValuePair.Key, new DTDRemoteConfigValue(keyValuePair.Value, DTDRemoteConfigSource.Defaults));
            }
        }

        public DTDRemoteConfigValue this[string key]
        {
            get
            {
                // Example: looking up a key that was never set yields a value with string.Empty
                // and source Empty, so callers can check Source instead of catching
                // KeyNotFoundException.
                if (localConfig == null) return new DTDRemoteConfigValue(string.Empty, DTDRemoteConfigSource.Empty);
                
                if(!localConfig.TryGetValue(key, out var result))
                {
                    return new DTDRemoteConfigValue(string.Empty, DTDRemoteConfigSource.Empty);
                }

                return result;
            }
        }

        public bool HasKey(string key)
        {
            return localConfig != null && localConfig.ContainsKey(key);
        }
        
        
        /// <summary>
        /// Returns the Dictionary struct enumerator, so a foreach over the collection avoids
        /// boxing; the non-generic interface version below boxes it.
        /// </summary>
        public Dictionary<string, DTDRemoteConfigValue>.Enumerator GetEnumerator()
        {
            return localConfig.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
