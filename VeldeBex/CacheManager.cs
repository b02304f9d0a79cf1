using System.Collections.Generic;

namespace VeldeBex
{
    /// <summary>
    /// Loads the data of one cached item (resolved from Unity by the cache's name).
    /// </summary>
    public interface ICacheLoader
    {
        object GetData();
        void Cleanup(object currentData);
        void Refresh(object currentData);
    }

    /// <summary>
    /// The program's in-memory cache of objects by key (e.g. list configurations).
    /// </summary>
    public class CacheManager
    {
        private static readonly CacheManager _instance = new CacheManager();
        private readonly Dictionary<string, object> _items = new Dictionary<string, object>();

        public static CacheManager Instance
        {
            get { return _instance; }
        }

        public bool IsInCache(string key)
        {
            lock (_items)
                return key != null && _items.ContainsKey(key);
        }

        public object GetFromCache(string key)
        {
            lock (_items)
            {
                object value;
                return key != null && _items.TryGetValue(key, out value) ? value : null;
            }
        }

        /// <summary>
        /// Stores the value under the key, replacing an earlier one.
        /// </summary>
        public void AddToCache(string key, object value)
        {
            lock (_items)
                _items[key] = value;
        }

        public void RemoveFromCache(string key)
        {
            lock (_items)
                _items.Remove(key);
        }
    }
}
