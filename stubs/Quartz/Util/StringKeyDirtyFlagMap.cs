// Stand-in for Quartz.NET 1.x: the string-keyed map behind JobDataMap.
using System;
using System.Collections.Generic;

namespace Quartz.Util
{
    /// <summary>
    /// A map with string keys that remembers whether it changed since it was made or cleaned.
    /// A missing key reads as null.
    /// </summary>
    [Serializable]
    public class StringKeyDirtyFlagMap : ICloneable
    {
        private Dictionary<string, object> map = new Dictionary<string, object>();
        private bool dirty;

        /// <summary>True when the map changed since it was made or last cleaned.</summary>
        public bool Dirty
        {
            get { return dirty; }
        }

        public void ClearDirtyFlag()
        {
            dirty = false;
        }

        public object this[string key]
        {
            get { return Get(key); }
            set { Put(key, value); }
        }

        public object Get(string key)
        {
            object value;
            return map.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>The value as a string (null when missing); a value of another type fails.</summary>
        public string GetString(string key)
        {
            return (string)Get(key);
        }

        public void Put(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            dirty = true;
            map[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return map.ContainsKey(key);
        }

        /// <summary>A shallow copy: the same values in a new map.</summary>
        public virtual object Clone()
        {
            StringKeyDirtyFlagMap copy = (StringKeyDirtyFlagMap)MemberwiseClone();
            copy.map = new Dictionary<string, object>(map);
            return copy;
        }
    }
}
